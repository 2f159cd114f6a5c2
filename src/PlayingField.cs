using UnityEngine;

public class PlayingField : MonoBehaviour {

	public GameObject prefabEffect;
	public Transform transCanvas;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Empty handler; Unity calls it only when this object has a collider.
	/// </summary>
	void OnMouseDown()
	{
	}
}
