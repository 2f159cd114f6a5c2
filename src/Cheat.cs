/*
 * Keyboard shortcuts for testing that edit saved player data: Space adds 100 money, W marks items
 * bought, and Q clears money, purchases and equipment.
 */
using UnityEngine;

using UnityEngine.UI;

public class Cheat : MonoBehaviour {

	PlayerData playerData;
	MoneyToUi moneyToUi;

	void Start () {
		playerData = FindObjectOfType<PlayerData>();
		moneyToUi = FindObjectOfType<MoneyToUi>();
	}
	
	void Update () {
		if(Input.GetKeyDown(KeyCode.Space)){ 
			int addmoney = playerData.GetMoney() + 100;
			playerData.SetMoney(addmoney);
			MoneyToUiRefresh(); 
		}
		//NOTE: Buy all
		if(Input.GetKeyDown(KeyCode.W)){ 
			// 2^5-1 = 31, so the first five flag positions are set.
			playerData.SetBoughtFlag( (int)(Mathf.Pow(2,5)-1) );
		}
		if(Input.GetKeyDown(KeyCode.Q)){ 
			playerData.SetMoney(0); 
			playerData.SetBoughtFlag(0);
			playerData.SetEquippedId(-1);
			MoneyToUiRefresh();
		}
	}

	void MoneyToUiRefresh (){
		// Searched again because no MoneyToUi may have existed when Start ran.
		if(moneyToUi == null){
			moneyToUi = FindObjectOfType<MoneyToUi>();
		}
		
		if(moneyToUi != null){
			moneyToUi.Refresh();
		}
	}
}
