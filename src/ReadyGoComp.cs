/*
 * Plays the RdyGo animation; ReadyGoFinished starts the game through EnterStartGame.
 */
using UnityEngine;

public class ReadyGoComp : MonoBehaviour {
	public Game game;

	public Animator animator;

	void ReadyGoFinished(){
		game.EnterStartGame ();
	}

	public void BeginReadyGo(){
		animator.Play ("RdyGo");
	}
}
