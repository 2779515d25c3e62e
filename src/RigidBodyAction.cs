/*
 * Base hit handler that PushRigidBody calls on touched bodies; it only logs both names.
 */
using UnityEngine;

public class RigidBodyAction : MonoBehaviour
{
	public virtual void Action(GameObject other)
	{
		Debug.Log(this.name + " was hit by " + other.name);
	}
}
