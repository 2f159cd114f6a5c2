using UnityEngine;

/// <summary>
/// Shows one step object at a time, the first at Start; Next moves on, and past the last does nothing.
/// </summary>
public class Tutorial : MonoBehaviour {
	[SerializeField] GameObject[] goSteps;

	int stepCurr;

	void Start(){
		for(int i=0; i<goSteps.Length; i++){
			goSteps[i].SetActive(i == 0);
		}
		stepCurr = 0;
	}

	public void Next(){
		if(stepCurr + 1 >= goSteps.Length){
			return;
		}
		goSteps[stepCurr].SetActive(false);
		stepCurr++;
		goSteps[stepCurr].SetActive(true);
	}
}
