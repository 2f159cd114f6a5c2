/*
 * Writes a level number and a loot amount into two texts, then opens the game-over panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiGameOver : MonoBehaviour {
	[SerializeField] Text txtLevel;
	[SerializeField] Text txtLoot;
	[SerializeField] UiPanel uiPnlGameOver;

	public void Show(int level, int amount){
		txtLevel.text = level.ToString();
		txtLoot.text = amount.ToString();
		uiPnlGameOver.Show();
	}
}
