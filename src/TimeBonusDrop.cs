using UnityEngine;

/// <summary>
/// Flies from where it spawned to its target, then gives the enemy rage time and destroys itself.
/// </summary>
public class TimeBonusDrop : MonoBehaviour {
	[SerializeField] float travelTime = 1f;

	Transform transTarget;
	Vector3 posStart;
	float timer;

	public void SetTarget(Transform target){
		transTarget = target;
		posStart = transform.position;
		timer = 0f;
	}

	void Update(){
		timer += Time.deltaTime;
		float t = timer < travelTime ? timer / travelTime : 1f;
		transform.position = posStart + (transTarget.position - posStart) * t;

		if(timer >= travelTime){
			// A prefab holds no scene reference, so the enemy is looked up.
			FindObjectOfType<Enemy>().AddRageTimer();
			Destroy(gameObject);
		}
	}
}
