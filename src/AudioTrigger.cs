/*
 * Plays the attached AudioSource when a collider enters, unless it is already playing; it loops
 * until a collider exits, and with oneShot it plays only once, ever.
 */
using UnityEngine;

public class AudioTrigger : MonoBehaviour
{
	public bool oneShot;
	private bool played;
	
	void Start()
	{
		played = false;
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (!played && !audio.isPlaying)
		{
			gameObject.audio.Play();
			if (oneShot)
			{
				played = true;
				gameObject.audio.loop = false;
			}
			else
			{
				gameObject.audio.loop = true;
			}
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		gameObject.audio.loop = false;
	}
}
