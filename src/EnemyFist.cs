/*
 * Scales the assigned transform equally in x and y along a curve, by the time elapsed since
 * updates began.
 */
using UnityEngine;

public class EnemyFist : MonoBehaviour {
	[SerializeField] Transform transCached;
	[SerializeField] AnimationCurve curveScale;
	float timer;

	Vector2 scale;

	void Update () {
		timer += Time.deltaTime;
		float scaleValue = curveScale.Evaluate (timer);

		scale.x = scaleValue;
		scale.y = scaleValue;
				transCached.transform.localScale = scale;
	}
}
