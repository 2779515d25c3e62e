/*
 * Explodes when triggered as a RigidBodyAction or hit at relative speed above 5; exploding only
 * logs the name.
 */
using UnityEngine;

public class LandMineAction : RigidBodyAction
{
	public override void Action (GameObject other) {
		Explode(other);
	}

	void OnCollisionEnter(Collision collision)
	{
		if (collision.relativeVelocity.magnitude > 5)
		{
			Explode(collision.gameObject);
		}
	}
	
	void Explode(GameObject other)
	{
		Debug.Log("Explode " + other.name);
	}
}
