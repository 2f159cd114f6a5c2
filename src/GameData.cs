/*
 * Counts this session's punches and play time, then UpdatePlayerData adds them, together with
 * loot, supers and knockouts, onto the persistent PlayerData totals and saves.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameData : MonoBehaviour {
	
	int money;
	public int punches;
	[SerializeField] LootController lootcontr;
	float playTime;
	[SerializeField] Player player;
	[SerializeField] Game game;

	void Start () {
	}

	void Update () {
		playTime += Time.deltaTime;
	}

	public void UpdatePlayerData(){
		PlayerData playerData = FindObjectOfType<PlayerData>();
		if(playerData){
			// Session values are not cleared here, so each call adds the full session amounts
			// again.
			int pPunch = punches + playerData.GetPunches();
			playerData.SetPunches(pPunch);

			int pMoney = lootcontr.GetAmount() + playerData.GetMoney();
			playerData.SetMoney(pMoney);

			int pMoneyTotal = lootcontr.GetAmount() + playerData.GetMoneyCollected();
			playerData.SetMoneyCollected(pMoneyTotal);

			// Play time is truncated to whole seconds, e.g. 95.8 becomes 95.
			int pPlaytime = (int)playTime + playerData.GetOverallPlayTime();
			playerData.SetOverallPlayTime(pPlaytime);

			int pSuperCount = player.GetSuperCount() + playerData.GetSupersUsed();
			playerData.SetSupersUsed(pSuperCount);
			
			int pKoCount = game.GetKoCount() + playerData.GetEnemiesDefeated();
			playerData.SetEnemiesDefeated(pKoCount);
			
			playerData.Save ();
		}
	}
	public void AddPunchCount(){
		punches++;
	}
}
