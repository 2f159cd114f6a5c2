/*
 * Applies the equipped item's hand sprite once at start, then removes this component.
 */
using UnityEngine;

public class PlayerHandSkin : MonoBehaviour {

	[SerializeField]
	SpriteRenderer sprRendr;

	[SerializeField]
	Sprite[] sprCont;

	[SerializeField]
	bool isTutorial;

	void Start(){

		if (isTutorial == false) {
			PlayerData pd;
			pd = FindObjectOfType<PlayerData> ();
			int i = pd.GetEquippedId ();
			// -1 or an out-of-range id keeps the current sprite.
			if (i != -1) {
				if (sprCont.Length > i) {
					if (sprRendr) {
						sprRendr.sprite = sprCont [i];
					}
				}
			}
		}

		Destroy (this);

	}

	void Update(){
	}

}
