/*
 * Simulates a dropped item bouncing on the line yGround. It is launched upward at random and
 * pulled down by grav each fixed step. On each bounce it is reflected by bounciness and slowed by
 * friction, and it is destroyed once its squared speed drops below stopMag.
 */
using UnityEngine;

public class Loot : MonoBehaviour 
{
	public float yGround;
	public float grav;
	public float stopMag;
	[Range(0f, 1f)] public float bounciness;
	[Range(0f, 1f)] public float friction;

	private Vector3 vel;

	void Start () 
	{
		vel.x = Random.Range(-2f, 2f);
		vel.y = Random.Range(8f, 10f);
	}
	
	void Update () 
	{
	}

	void FixedUpdate()
	{
		float next = vel.y * Time.fixedDeltaTime;

		if(transform.position.y + next < yGround)
		{
			Vector2 pos = transform.position;
			pos.y = yGround - next * bounciness;
			transform.position = pos;

			vel.y = -vel.y * bounciness;
			vel.x = vel.x * (1f - friction);

			if(vel.sqrMagnitude < stopMag)
				Destroy(this.gameObject);
		}
		else
			transform.position += vel * Time.fixedDeltaTime;

		vel.y -= Time.fixedDeltaTime * grav;
	}
}
