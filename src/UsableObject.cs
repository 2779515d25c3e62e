/*
 * Base for objects a player can use; the default Use logs who used what.
 */
using UnityEngine;

public class UsableObject : MonoBehaviour
{
	public virtual void Use(GameObject other)
	{
		Debug.Log(other.name + " used " + this.name);
	}
}
