/*
 * Opens the shared error panel showing exactly one of two messages: invalid code or already
 * collected.
 */
using UnityEngine;

public class PromoError : MonoBehaviour {
	[SerializeField] UiPanel uiPnlCached;
	[SerializeField] GameObject goInvalid; 
	[SerializeField] GameObject goCollected; 

	public void ShowInvalid(){
		goCollected.SetActive(false);
		goInvalid.SetActive(true);
		uiPnlCached.Show();
	}
	public void ShowCollected(){
		goCollected.SetActive(true);
		goInvalid.SetActive(false);
		uiPnlCached.Show();
	}
}
