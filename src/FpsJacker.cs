/*
 * Asks the engine to run at 60 frames per second from the start.
 */
using UnityEngine;

public class FpsJacker : MonoBehaviour {

	void Start () {
		Application.targetFrameRate = 60;
	}
}
