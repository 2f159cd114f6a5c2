/*
 * Plays the animator's Show or Hide state on request.
 */
using UnityEngine;

public class Fever : MonoBehaviour {
	[SerializeField] Animator anim;

	public void Show(){
		anim.Play("Show");
	}
	public void Hide(){
		anim.Play("Hide");
	}
}
