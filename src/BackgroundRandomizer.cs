/*
 * Picks one sky and one building at random when the scene starts, activating only the chosen
 * object in each array and hiding the rest.
 */
using UnityEngine;

public class BackgroundRandomizer : MonoBehaviour {
	[SerializeField] GameObject[] goBgSky;
	[SerializeField] GameObject[] goBgBuilding;

	void Start () {
		// An empty array gives index 0 and a loop that does nothing.
		int randid = Random.Range(0, goBgSky.Length);
		for(int i=0; i<goBgSky.Length; i++){
			if(i == randid){
				goBgSky[i].SetActive(true);
			}
			else{
				goBgSky[i].SetActive(false);
			}
		}

		randid = Random.Range(0, goBgBuilding.Length);
		for(int i=0; i<goBgBuilding.Length; i++){
			if(i == randid){
				goBgBuilding[i].SetActive(true);
			}
			else{
				goBgBuilding[i].SetActive(false);
			}
		}
	}
	
	void Update () {
	
	}
}
