using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;

/// <summary>
/// Shows one item of the "Shop Items" JSON at a time; its button buys it, then equips it.
/// </summary>
public class Shop : MonoBehaviour {
	[SerializeField] TextAsset jsonShop;
	[SerializeField] Text txtName;
	[SerializeField] Text txtPrice;
	[SerializeField] LayeredButton layeredButton;
	[SerializeField] MoneyToUi moneyToUi;

	PlayerData playerData;
	JSONNode items;
	int idCurr;

	void Start(){
		playerData = FindObjectOfType<PlayerData>();
		items = JSON.Parse(jsonShop.text)["Shop Items"];
		Select(0);
	}

	public void Select(int id){
		idCurr = id;
		txtName.text = (string) items[id]["Name"];
		txtPrice.text = items[id]["Price"].AsInt.ToString();
		RefreshLayer();
	}

	/// <summary>
	/// Buys the current item when the money covers its price, or equips it once bought.
	/// </summary>
	public void Action(){
		int boughtFlag = playerData.GetBoughtFlag();

		if(PlayerData.IsFlagged(boughtFlag, idCurr)){
			playerData.SetEquippedId(idCurr);
		}
		else{
			int price = items[idCurr]["Price"].AsInt;
			if(playerData.GetMoney() < price){
				return;
			}
			playerData.SetMoney(playerData.GetMoney() - price);
			PlayerData.OnFlag(ref boughtFlag, idCurr);
			playerData.SetBoughtFlag(boughtFlag);
			playerData.SetItemsBought(playerData.GetItemsBought() + 1);
			moneyToUi.Refresh();
		}

		playerData.Save();
		RefreshLayer();
	}

	/// <summary>
	/// Layer 0 buy, 1 equip, 2 equipped.
	/// </summary>
	void RefreshLayer(){
		int layer = 0;
		if(PlayerData.IsFlagged(playerData.GetBoughtFlag(), idCurr)){
			layer = (playerData.GetEquippedId() == idCurr) ? 2 : 1;
		}
		layeredButton.ChangeLayer(layer);
	}
}
