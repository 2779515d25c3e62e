/*
 * Scales the hit's texture coordinates to texture-map pixels, then plays the single configured
 * audio item at the hit point.
 */
using UnityEngine;

public class FootstepSoundTerrain : FootstepSound {
	
	public Texture2D textureMap;
	
	public override void PlayFootstep(RaycastHit hit){
		Vector2 xy = hit.textureCoord;
		xy.x *= textureMap.width;
		xy.y *= textureMap.height;
		
		AudioController.Play(audioItemName, hit.point);
	}
}
