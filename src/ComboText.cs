/*
 * Shows a combo count and plays a scale pop from a curve whenever the number changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class ComboText : MonoBehaviour {

	float timeCurr;
	[SerializeField] AnimationCurve animCurve;
	[SerializeField] Text text;

	Vector3 scale;

	// Use this for initialization
	void Start () {
		// Starting at the curve's last key keeps the text at its resting scale until the first
		// ChangeText.
		timeCurr = animCurve.keys[animCurve.length-1].time;
	}
	
	// Update is called once per frame
	void Update () {
		timeCurr += Time.deltaTime;
		float scaleValue = animCurve.Evaluate(timeCurr);
		scale.x = scaleValue; scale.y = scaleValue;
		transform.localScale = scale;
	}
	public void ChangeText(int i){
		text.text = i.ToString();
		timeCurr = 0;
	}
}
