using UnityEngine;

public class UiPlayerBoost : MonoBehaviour {
	[SerializeField] GameObject[] goPhaseCont;

	/// <summary>
	/// 0 to 4; only the object of that phase shows.
	/// </summary>
	public void SetPhase(int phase){
		for(int i=0; i<goPhaseCont.Length; i++){
			goPhaseCont[i].SetActive(i == phase);
		}
	}
}
