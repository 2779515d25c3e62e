/*
 * Tests the audio components against a fresh AudioController whose items hold the clips step,
 * grass and wind. Each test builds its objects with the World helpers, advances them with
 * Engine.Frame or fires trigger messages through SendMessage, and then checks either the captured
 * log lines or the isPlaying state of an AudioSource.
 */
using UnityEngine;
using Xunit;

public class AudioTests : World
{
	/// <summary>
	/// The constructor runs before each test, after World has reset the engine, so every test
	/// starts with its own controller; "rain" is not among these items.
	/// </summary>
	public AudioTests() => Make("Audio").AddComponent<AudioController>().items = new[] { Clip("step", 1), Clip("grass", 1), Clip("wind", 1) };

	[Fact]
	public void FootstepsPlayTheSurfaceItemBelowOrTheDefault()
	{
		GameObject grass = Make("Grass"), bare = Make("Bare");
		// This collider spans x from -5 to 5 with its top at y=0, while the bare one spans x from
		// 15 to 25 and has no FootstepSound.
		grass.AddComponent<Collider>().bounds = new Bounds(new Vector3(0, -0.5f, 0), new Vector3(10, 1, 10));
		grass.AddComponent<FootstepSound>().audioItemName = "grass";
		bare.AddComponent<Collider>().bounds = new Bounds(new Vector3(20, -0.5f, 0), new Vector3(10, 1, 10));
		GameObject walker = Make("Walker", new Vector3(0, 1, 0));
		walker.AddComponent<FootstepController>().defaultAudioItemName = "step";
		Engine.Frame(0.1f);
		// The walker starts at x=0, then moves to x=3, 4.5 and 20, with one frame at each stop.
		foreach (float x in new[] { 3, 4.5f, 20 })
		{
			walker.transform.position = new Vector3(x, 1, 0);
			Engine.Frame(0.1f);
		}
		Assert.DoesNotContain("at (3.0", Log);
		// Footsteps are logged at y=0, the top of the surface, not at the walker's height of 1.
		Assert.Contains("playing grass at (4.5, 0.0, 0.0)", Log);
		// At x=20 only the bare collider is below, so the default item name "step" is played.
		Assert.Contains("playing step at (20.0, 0.0, 0.0)", Log);
	}

	[Fact]
	public void AmbientAudioPlaysTheNamedItemOnly()
	{
		AmbientAudio ambient = Make("Ambient").AddComponent<AmbientAudio>();
		ambient.audioItemName = "wind";
		ambient.Play();
		// Playing again under a name the controller does not hold must log nothing for that name.
		ambient.audioItemName = "rain";
		ambient.Play();
		Assert.Contains("playing wind", Log);
		Assert.DoesNotContain("playing rain", Log);
	}

	[Fact]
	public void OneShotTriggerPlaysOnceEverAndALoopingOneUntilExit()
	{
		AudioSource once = Make("Once").AddComponent<AudioSource>(), looping = Make("Looping").AddComponent<AudioSource>();
		once.clip = looping.clip = Clip("birds", 1);
		once.gameObject.AddComponent<AudioTrigger>().oneShot = true;
		looping.gameObject.AddComponent<AudioTrigger>();
		Engine.Frame(0.1f);
		once.gameObject.SendMessage("OnTriggerEnter", null);
		looping.gameObject.SendMessage("OnTriggerEnter", null);
		// Both clips last 1 second, so after 1.5 seconds only the looping source can still be
		// playing.
		Engine.Frame(1.5f);
		Assert.False(once.isPlaying);
		Assert.True(looping.isPlaying);
		once.gameObject.SendMessage("OnTriggerExit", null);
		looping.gameObject.SendMessage("OnTriggerExit", null);
		// Once a one-shot trigger has played, entering it again does not restart it.
		once.gameObject.SendMessage("OnTriggerEnter", null);
		Assert.False(once.isPlaying);
		Assert.False(looping.isPlaying);
	}

	[Fact]
	public void UseLogsAndTheCarRadioDoesNotRestartWhilePlaying()
	{
		GameObject user = Make("User");
		Make("Door").AddComponent<UsableObject>().Use(user);
		Assert.Contains("User used Door", Log);
		AudioSource radio = Make("Radio").AddComponent<AudioSource>();
		radio.clip = Clip("song", 1);
		CarRadioUsable usable = radio.gameObject.AddComponent<CarRadioUsable>();
		usable.Use(user);
		Assert.True(radio.isPlaying);
		Engine.Frame(0.6f);
		// The second Use comes 0.6 seconds into the 1-second song and does not restart it, so 0.6
		// + 0.6 = 1.2 seconds passes the clip's end and the radio has stopped.
		usable.Use(user);
		Engine.Frame(0.6f);
		Assert.False(radio.isPlaying);
	}
}
