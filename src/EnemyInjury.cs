/*
 * Reveals up to four injury objects in random order without repeats, until Reset hides them and
 * refills the pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyInjury : MonoBehaviour {
	[SerializeField] GameObject[] goInjuries;

	List<int> numList = new List<int>();

	void Start () {
		Reset();	
	}
	
	void Update () {
	}
	
	public void Reset(){
		numList.Clear();
		// Only the first four entries are used, so goInjuries needs at least four.
		for(int i=0; i<4; i++){
			goInjuries[i].SetActive(false);
			numList.Add(i);
		}
	}
	
	public void TurnOnRandom(){ 
		int max = numList.Count;
		if(max == 0){
			return;
		}
		
		int randidx = Random.Range(0,max);
		int iy = numList[randidx];
		numList.RemoveAt(randidx); 
		goInjuries[iy].SetActive(true);
	}
}
