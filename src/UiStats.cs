/*
 * Reads each figure once, at Start, and writes it as text; later changes in PlayerData are not
 * shown by this instance.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the lifetime figures kept in PlayerData.
/// </summary>
public class UiStats : MonoBehaviour {
	[SerializeField] Text txtEnemiesDefeated;
	[SerializeField] Text txtMoneyCollected;
	[SerializeField] Text txtSupersUsed;
	[SerializeField] Text txtItemsBought;
	[SerializeField] Text txtPunches;
	[SerializeField] Text txtPlayTime;

	void Start(){
		// Takes the first active PlayerData; with none in the scene this is null and the next line
		// throws.
		PlayerData playerData = FindObjectOfType<PlayerData>();
		txtEnemiesDefeated.text = playerData.GetEnemiesDefeated().ToString();
		txtMoneyCollected.text = playerData.GetMoneyCollected().ToString();
		txtSupersUsed.text = playerData.GetSupersUsed().ToString();
		txtItemsBought.text = playerData.GetItemsBought().ToString();
		txtPunches.text = playerData.GetPunches().ToString();
		txtPlayTime.text = playerData.GetOverallPlayTime().ToString();
	}
}
