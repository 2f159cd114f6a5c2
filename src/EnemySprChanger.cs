/*
 * Chooses the enemy sprite by set and item: sets 0 and 1 hold the flinch and prime poses, sets
 * from 2 up hold regular looks, and Revert returns to the current regular set.
 */
using UnityEngine;

public class EnemySprChanger : MonoBehaviour {
    [System.Serializable]
    struct Set{
        [SerializeField] string name;
        public Sprite[] sprCont;
        public bool hasNoPrimeFlinch;
    };

	[SerializeField] SpriteRenderer sprRndr; 
    [SerializeField] Set[] setCont;

    int itemId;
	int setId = 2;

	public void ChangeItem(int i){
		itemId = i;
		sprRndr.sprite = setCont[setId].sprCont[itemId];
	}

	public void ChangeSet(int i){
		setId = i;
		sprRndr.sprite = setCont[setId].sprCont[itemId];
	}
	public void Randomize(){
		// Random.Range with ints excludes the maximum, so 2 through Length-1 can be chosen; with
		// three sets the result is always 2.
		int randset = Random.Range(2, setCont.Length);
		setId = randset;
		sprRndr.sprite = setCont[setId].sprCont[itemId];
	}

	public void Prime(){
		if(setCont[setId].hasNoPrimeFlinch){
			return;
		}
		sprRndr.sprite = setCont[1].sprCont[itemId]; 
	}
	public void Flinch(){
        if(setCont[setId].hasNoPrimeFlinch){
            return;
        } 
        sprRndr.sprite = setCont[0].sprCont[itemId];
	}
	public void Revert(){
		sprRndr.sprite = setCont[setId].sprCont[itemId];
	}
}
