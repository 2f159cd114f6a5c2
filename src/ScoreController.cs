using UnityEngine;
using UnityEngine.UI;

public class ScoreController : MonoBehaviour {

	int score;

	public Text txtScore;

	// Use this for initialization
	void Start () {
		AddScore (0);
	}

	// Update is called once per frame
	void Update () {

	}

	public void AddScore(int val){
		score += val;

		// Zero-padded to seven digits: 42 shows 0000042; longer scores are not cut.
		txtScore.text = score.ToString ().PadLeft (7, '0');
	}

	public int GetScore(){
		return score;
	}

}
