/*
 * Loads saved mute flags and volumes at startup, applies them to the music source and every sound
 * source, and swaps the toggle buttons' sprites to match; the toggle methods flip a flag, store it
 * in PlayerPrefs and reapply it.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioSettings : MonoBehaviour {
	[System.Serializable]
	struct ButtonData{
		public Image img;
		public Sprite sprOn;
		public Sprite sprOff;
	}
	
	[SerializeField] ButtonData btnSound;
	[SerializeField] ButtonData btnMusic;
	[SerializeField] AudioSource audioBgm;
	[SerializeField] AudioSource[] audioSounds;

	float volumeSound;
	float volumeMusic;

	/// <summary>
	/// Mute flags use 0 for muted and 1 for audible, and both default to 1 when nothing is saved.
	/// </summary>
	int muteSound;
	int muteMusic;

	void Awake () {
		muteSound = PlayerPrefs.GetInt("muteSound", 1);
		muteMusic = PlayerPrefs.GetInt("muteMusic", 1);
		volumeSound = PlayerPrefs.GetFloat("volumeSound", 1.0f);
		volumeMusic = PlayerPrefs.GetFloat("volumeMusic", 1.0f);

		SetSoundVolume();
		SetMusicVolume();
	}

	public void ToggleMuteSound(){
		muteSound = (muteSound == 0) ? 1 : 0;
		PlayerPrefs.SetInt("muteSound", muteSound);
		SetSoundVolume();
	}
	public void ToggleMuteMusic(){
		muteMusic = (muteMusic == 0) ? 1 : 0;
		PlayerPrefs.SetInt("muteMusic", muteMusic);
		SetMusicVolume();
	}
	void SetMusicVolume(){
		if(muteMusic == 0){
			if(audioBgm){
				audioBgm.volume = 0.0f;
			}
			// Unassigned images or sprites are skipped, so either button may be left empty in the
			// inspector.
			if(btnMusic.img && btnMusic.sprOff){
				btnMusic.img.sprite = btnMusic.sprOff;
			}
		}
		else{
			if(audioBgm){
				audioBgm.volume = volumeMusic;
			}
			if(btnMusic.img && btnMusic.sprOn){
				btnMusic.img.sprite = btnMusic.sprOn;
			}
		}
	}
	void SetSoundVolume(){
		if(muteSound == 0){
			// Null entries in the sound array are skipped rather than failing.
			for(int i=0; i<audioSounds.Length; i++){
				if(audioSounds[i]){
					audioSounds[i].volume = 0.0f;
				}
			}
			if(btnSound.img && btnSound.sprOff){
				btnSound.img.sprite = btnSound.sprOff;
			}
		}
		else{
			for(int i=0; i<audioSounds.Length; i++){
				if(audioSounds[i]){
					audioSounds[i].volume = volumeSound;
				}
			}
			if(btnSound.img && btnSound.sprOn){
				btnSound.img.sprite = btnSound.sprOn;
			}
		}
	}

}
