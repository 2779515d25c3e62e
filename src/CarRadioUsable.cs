/*
 * Using the radio starts its AudioSource; use while it is playing changes nothing.
 */
using UnityEngine;

public class CarRadioUsable : UsableObject 
{
	public override void Use (GameObject other)
	{
		if (!audio.isPlaying)
		{
			audio.Play();
		}
	}
}
