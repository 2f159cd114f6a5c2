/*
 * Loads promo codes from a JSON text asset at start and redeems the code typed into the input
 * field: a matching code is refused if it was already used or is disabled, otherwise its flag and
 * any linked purchase are saved and its info text is shown.
 */
using UnityEngine;
using System.Collections.Generic;

using UnityEngine.UI;
using SimpleJSON;

public class PromoCode : MonoBehaviour {
	struct Promo{
		public string title;
		public string password;
		public string info;

		public int boughtId;

		public bool enabled;
	}

	[SerializeField] InputField ifPromo; 
	[SerializeField] TextAsset jsonPromo; 
	[SerializeField] PromoError promoError;
	[SerializeField] UiPanel uiPnlPromoSuccess; 
	[SerializeField] Text txtUnlockedItem; 

	PlayerData playerData;
	int nPromoFlag;
	int nBoughtFlag;
	List<Promo> listPromo = new List<Promo>();
		
	void Start () {
		playerData = FindObjectOfType<PlayerData>();
		nPromoFlag = playerData.GetPromoFlag();
		nBoughtFlag = playerData.GetBoughtFlag();

		string json = jsonPromo.text;
		JSONNode jsonNode = JSON.Parse(json);

		JSONNode jsonNodePromo = jsonNode["Promo"];

		//Parse the Json jsonNodePromo
		for(int i=0; i<jsonNodePromo.Count; i++){
			Promo promo = new Promo();
			promo.title = (string) jsonNodePromo[i]["Title"];
			promo.password = (string) jsonNodePromo[i]["Password"];
			promo.info = (string) jsonNodePromo[i]["Info"];
			promo.enabled = jsonNodePromo[i]["Enabled"].AsBool;
			promo.boughtId =  jsonNodePromo[i]["BoughtId"].AsInt;
			listPromo.Add (promo);
		}
	}

	public void CheckPromo(){
		// Input is uppercased and compared case-sensitively, so a stored password matches only if
		// it is written in uppercase.
		string uiInput = ifPromo.text.ToUpper();
		for(int i=0; i<listPromo.Count; i++){
			string lpw = listPromo[i].password;
			int val = string.Compare(uiInput, lpw);
			if(val == 0){
				if(PlayerData.IsFlagged(nPromoFlag, i)){
					promoError.ShowCollected();
				}
				else{
					if(listPromo[i].enabled){
						PlayerData.OnFlag(ref nPromoFlag, i);
						playerData.SetPromoFlag(nPromoFlag);

						int bid = listPromo[i].boughtId;
						// A BoughtId of -1 unlocks no item.
						if(bid != -1){
							// Items bought since Start are kept.
							nBoughtFlag = playerData.GetBoughtFlag();
							PlayerData.OnFlag(ref nBoughtFlag, bid);
							playerData.SetBoughtFlag(nBoughtFlag);
						}

						print (nPromoFlag);
						playerData.Save();
						txtUnlockedItem.text = listPromo[i].info;
						uiPnlPromoSuccess.Show();
					}
					else{
						promoError.ShowInvalid();
					}
				}
				// The first matching code ends the search; reaching the end of the list means no
				// code matched.
				return;
			}
		}
		promoError.ShowInvalid();
	}

}
