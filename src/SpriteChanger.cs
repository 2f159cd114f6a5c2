using UnityEngine;

/// <summary>
/// Puts a random sprite of its normal set, or of its boss set, on its renderer.
/// </summary>
public class SpriteChanger : MonoBehaviour {
	[SerializeField] SpriteRenderer sprRndr;
	[SerializeField] Sprite[] sprCont;
	[SerializeField] Sprite[] sprContBoss;

	public void Randomize(){
		sprRndr.sprite = sprCont[Random.Range(0, sprCont.Length)];
	}

	public void RandomizeBoss(){
		sprRndr.sprite = sprContBoss[Random.Range(0, sprContBoss.Length)];
	}
}
