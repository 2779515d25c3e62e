// Stand-in for an audio toolkit's AudioController: the scene holds one with the clips it knows, and
// each Play starts the named one through an AudioSource on a new GameObject.
using UnityEngine;

/// <summary>
/// Plays the audio items of the scene's controller by name; an unknown name plays nothing.
/// </summary>
public class AudioController : MonoBehaviour
{
	/// <summary>
	/// The items this controller knows, each under its clip's name.
	/// </summary>
	public AudioClip[] items = new AudioClip[0];

	public static void Play(string audioID, Vector3 worldPosition)
	{
		PlayItem(audioID, 1.0f, worldPosition);
	}

	/// <summary>
	/// Plays at the controller's position. This stand-in starts at once from the clip's start.
	/// </summary>
	public static void Play(string audioID, float volume, float delay, float startTime)
	{
		PlayItem(audioID, volume, null);
	}

	static void PlayItem(string audioID, float volume, Vector3? worldPosition)
	{
		foreach (GameObject owner in Engine.objects)
		{
			AudioController controller = owner.GetComponent<AudioController>();
			AudioClip clip = controller == null ? null : System.Array.Find(controller.items, c => c.name == audioID);
			if (clip != null)
			{
				GameObject player = new GameObject();
				player.name = audioID;
				player.transform.position = worldPosition ?? owner.transform.position;
				AudioSource source = player.AddComponent<AudioSource>();
				source.clip = clip;
				source.volume = volume;
				source.Play();
				Debug.Log("AudioController: playing " + audioID + " at " + player.transform.position);
				return;
			}
		}
		Debug.LogWarning("AudioController: no audio item named " + audioID);
	}
}
