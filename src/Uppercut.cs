using UnityEngine;

public class Uppercut : MonoBehaviour {
	[SerializeField] Enemy enemy;
	[SerializeField] int damage = 5;
	[SerializeField] float coolDown = 1f;

	float timeReady;

	public void Go(){
		// Flinch first, so a killing hit still sets the enemy dead.
		enemy.EnterFlinch();
		enemy.TakeHit(damage, 0);
		timeReady = Time.time + coolDown;
	}

	public bool IsReady(){
		return Time.time >= timeReady;
	}
}
