/*
 * Keeps a single copy of its object alive across scene loads and destroys it once the main or
 * tutorial scene loads.
 */
using UnityEngine;

public class TitleBgm : MonoBehaviour {
	static TitleBgm instance;

	void OnLevelWasLoaded (int level) {
		string name = Application.loadedLevelName;
		if(string.Compare(name, "main") == 0 || string.Compare(name, "tutorial") == 0 ){
			// Clearing the instance lets a copy loaded in a later scene take over.
			instance = null;
			Destroy(gameObject);
		}
	}

	void Awake () {
		if(instance == null){
			instance = this;
			DontDestroyOnLoad(this);
		}
		else{
			Destroy(gameObject);
		}
	}
	
	void Update () {
	
	}
}
