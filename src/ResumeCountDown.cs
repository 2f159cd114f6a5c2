/*
 * Counts down on screen from 3, then resumes the game and hides itself; BeginCountdown restarts it
 * and Update ticks it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResumeCountDown : MonoBehaviour {

	public Text txtCountDown;
	public Game game;

	[SerializeField]
	UiPanel uiPnlCountDown;

	public float rate=1f;
	float timer = 3f;

	// Use this for initialization
	void Awake () {
		enabled = false;
	}

	// Update is called once per frame
	void Update () {

		// Unscaled time keeps it ticking even when timeScale is 0.
		timer -= Time.unscaledDeltaTime * rate;
		txtCountDown.text = Mathf.CeilToInt (timer).ToString ();

		if (timer < 0f) {
			enabled = false;
			game.ResumeGame ();
			gameObject.SetActive (false);
		}

	}

	public void BeginCountdown(){
		enabled = true;
		timer = 3f;
		gameObject.SetActive (true);
		uiPnlCountDown.Show ();

	}

}
