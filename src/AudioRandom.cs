/*
 * Plays one clip chosen at random from a serialized list on the object's audio source.
 */
using UnityEngine;

public class AudioRandom : MonoBehaviour {
	[SerializeField] AudioClip[] audioCont;
	int max;

	void Awake () {
		max = audioCont.Length;
	}

	public void Play () {
		if(max == 0){
			return;
		}
		int id = Random.Range(0, max); 
		audio.clip = audioCont [id];
		audio.Play ();
	}
}
