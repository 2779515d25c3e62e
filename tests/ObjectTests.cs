/*
 * Sends simulated controller hits and collisions from a player carrying PushRigidBody to rigid
 * bodies. It checks which bodies get pushed, and that action components take the place of the push
 * or log an explosion.
 */
using UnityEngine;
using Xunit;

public class ObjectTests : World
{
	readonly GameObject character;

	public ObjectTests()
	{
		character = Make("Player");
		character.AddComponent<PushRigidBody>();
	}

	GameObject Body(string name)
	{
		GameObject body = Make(name);
		body.AddComponent<Rigidbody>();
		body.AddComponent<Collider>();
		return body;
	}

	/// <summary>
	/// Builds a hit against the body's collider in the given direction and delivers it to the
	/// player as if the character controller had touched it.
	/// </summary>
	void Hit(GameObject body, Vector3 direction) => character.SendMessage("OnControllerColliderHit", new ControllerColliderHit { collider = body.GetComponent<Collider>(), moveDirection = direction });

	[Fact]
	public void HitsPushFreeBodiesHorizontallyOnly()
	{
		GameObject crate = Body("Crate"), floor = Body("Floor"), wall = Body("Wall");
		wall.rigidbody.isKinematic = true;
		// The crate hit at y=-0.2 ends with velocity (2, 0, 0). The floor hit at -0.5 and the
		// kinematic wall both stay still.
		Hit(crate, new Vector3(1, -0.2f, 0));
		Hit(floor, new Vector3(1, -0.5f, 0));
		Hit(wall, Vector3.right);
		Near(new Vector3(2, 0, 0), crate.rigidbody.velocity);
		Near(Vector3.zero, floor.rigidbody.velocity);
		Near(Vector3.zero, wall.rigidbody.velocity);
	}

	[Fact]
	public void ActionsReplaceThePushAndALandMineExplodesOnHitsAndFastImpacts()
	{
		GameObject barrel = Body("Barrel"), mine = Body("Mine");
		barrel.AddComponent<RigidBodyAction>();
		mine.AddComponent<LandMineAction>();
		Hit(barrel, Vector3.right);
		Hit(mine, Vector3.right);
		Assert.Contains("Barrel was hit by Player", Log);
		// RigidBodyAction logs the hit, and the barrel gets no push velocity.
		Near(Vector3.zero, barrel.rigidbody.velocity);
		Assert.Contains("Explode Player", Log);
		mine.SendMessage("OnCollisionEnter", new Collision { relativeVelocity = new Vector3(0, 0, 4), gameObject = Make("Slow") });
		// A relative speed of 4 does not set off the mine, while 6 does.
		mine.SendMessage("OnCollisionEnter", new Collision { relativeVelocity = new Vector3(0, 0, 6), gameObject = Make("Fast") });
		Assert.DoesNotContain("Explode Slow", Log);
		Assert.Contains("Explode Fast", Log);
	}
}
