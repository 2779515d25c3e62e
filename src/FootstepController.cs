/*
 * Adds up the distance moved on each physics step. Once that total passes metersPerStep, it casts
 * a ray straight down and lets the surface's FootstepSound play, or falls back to the default
 * audio item.
 */
using UnityEngine;

public class FootstepController : MonoBehaviour {
	
	public string defaultAudioItemName;
	public float metersPerStep = 4;
	
	private float delta;
	private Vector3 lastPosition;
	private RaycastHit hit;
	
	void Start(){
		delta = 0;
		lastPosition = transform.position;
	}
	
	void FixedUpdate() {
		// Summing per-tick distances counts the full path walked, so circling in place still
		// produces steps.
		delta += Vector3.Distance(transform.position, lastPosition);
		lastPosition = transform.position;
		
		// Play a footstep
		if(delta > metersPerStep){
			delta = 0;
			if(Physics.Raycast(transform.position, -Vector3.up, out hit)){
				FootstepSound footstep = hit.collider.gameObject.GetComponent<FootstepSound>();
				if(footstep != null){
					footstep.PlayFootstep(hit);
				}else if(defaultAudioItemName != null){
					AudioController.Play(defaultAudioItemName, hit.point);
				}
			}
		}
	} 
}
