/*
 * Starts the audio item named by audioItemName through AudioController when Play is called.
 */
using UnityEngine;

public class AmbientAudio : MonoBehaviour
{
	public string audioItemName;
	
	public void Play()
	{
		Debug.Log("AmbientAudio: Starting " + audioItemName);
		AudioController.Play(audioItemName, 1.0f, 0f, 0f);
	}
}
