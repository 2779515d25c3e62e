/*
 * Plays the configured audio item at the point where the downward ray hit.
 */
using UnityEngine;

public class FootstepSound : MonoBehaviour {
	public string audioItemName;
	
	public virtual void PlayFootstep(RaycastHit hit){
		AudioController.Play(audioItemName, hit.point);
	}

}
