/*
 * Puts an empty string or one of two strings set in the inspector on one Text; the latest call
 * wins.
 */
using UnityEngine;
using UnityEngine.UI;

public class SuperText : MonoBehaviour {
	[SerializeField] Text txtSuper;
	[SerializeField] string strSuperCombo;
	[SerializeField] string strUppercut;

	public void ChangeToEmpty(){
		txtSuper.text = string.Empty;
	}

	public void ChangeToSuperCombo(){
		txtSuper.text = strSuperCombo;
	}

	public void ChangeToUppercut(){
		txtSuper.text = strUppercut;
	}
}
