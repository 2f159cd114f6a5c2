using UnityEngine;

public class SelfDestruct : MonoBehaviour {

	public float lifeTime;

	// Use this for initialization
	void Start () {

		// lifeTime is read once at Start, in scaled seconds.
		Invoke("KillSelf",lifeTime);
	
	}
	
	// Update is called once per frame
	void Update () {

	}

	void KillSelf(){
		Destroy (this.gameObject);
	}
}
