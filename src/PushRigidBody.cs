/*
 * Lets a CharacterController push the non-kinematic rigidbodies it touches, or passes the hit to a
 * RigidBodyAction on that body instead of pushing.
 */
using UnityEngine;

public class PushRigidBody : MonoBehaviour
{
   	public float pushPower = 2.0f;

   	void OnControllerColliderHit(ControllerColliderHit hit) 
   	{
       	Rigidbody body = hit.collider.attachedRigidbody;

       	// no rigidbody
       	if (body == null || body.isKinematic)
           	return;
       	
       	RigidBodyAction rigidBodyAction = (RigidBodyAction)hit.rigidbody.GetComponent(typeof(RigidBodyAction));
       	if (rigidBodyAction != null)
       	{
       		rigidBodyAction.Action(this.gameObject);
       	}
       	else
       	{
	       	// Hits with a downward component below -0.3 don't push; otherwise velocity is set to
	       	// the horizontal move direction times pushPower.
	       	if (hit.moveDirection.y < -0.3)
	           	return;
			
			Vector3 pushDir = new Vector3(hit.moveDirection.x, 0, hit.moveDirection.z);
	
	       	body.velocity = pushDir * pushPower;
	    }
   	}
}
