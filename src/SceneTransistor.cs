using UnityEngine;

public class SceneTransistor : MonoBehaviour {

	public Animator animFader;
	public float timer;

	bool isFadingOut = false;
	string nextSceneName;

	void Start(){


		if (animFader) {//dont use animator if not specified
			animFader.SetTrigger ("In");
		}
	}

	/// <summary>
	/// isUnscaledTime only matters when a fader is assigned.
	/// </summary>
	public void FadeToScene(string inNextScene,bool isUnscaledTime=false)
	{
		// Repeat calls are ignored, so the first requested scene wins.
		if (isFadingOut)
			return;

		isFadingOut = true;
		nextSceneName = inNextScene;

		if (animFader) {//dont use animator if not specified
			if(isUnscaledTime){//if its game over, use unscaledtime instead
				animFader.updateMode = AnimatorUpdateMode.UnscaledTime;
			}
			animFader.SetTrigger ("Out");
		} else if (Time.timeScale == 0f) {
			// Invoke uses scaled time and never fires while the game is paused.
			GoToNextScene ();
		} else {
			Invoke ("GoToNextScene", timer);
		}


	}

	void GoToNextScene(){
		Time.timeScale = 1f;//this will reset the time scale even if the game was paused
		Application.LoadLevel (nextSceneName);
	}
}
