/*
 * Plays the hurt animation by firing the animator's Show trigger.
 */
using UnityEngine;

public class PlayerHurt : MonoBehaviour {

	[SerializeField]
	 Animator animator;

	public void Show(){
		animator.SetTrigger ("Show");
	}

}
