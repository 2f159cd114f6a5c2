using UnityEngine;

public class Shaker : MonoBehaviour {

	[SerializeField]
	private Transform transCached;

	[SerializeField]
	AnimationCurve curveY;//we are going to use vector2 because its a 2d game :)

	[SerializeField]
	float rate;

	float val;

	bool isShake = false;

	Vector2 pos = Vector2.zero;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if (isShake == false)
			return;

		val+=Time.deltaTime*rate;

		// The Y curve moves only x; y stays zero.
		pos.x = curveY.Evaluate (val);

		// Once shaking, this overwrites localPosition every frame; isShake is never cleared.
		transCached.localPosition = pos;

	}

	public void Shake(){
		isShake = true;
		val = 0f;
	}

}
