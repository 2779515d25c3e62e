using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty world on an 800x480 screen, with the log captured.
/// </summary>
public abstract class World : IDisposable
{
	readonly StringWriter log = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected World()
	{
		Engine.Reset();
		Screen.width = 800;
		Screen.height = 480;
		Console.SetOut(log);
	}

	public void Dispose() => Console.SetOut(console);

	protected string Log => log.ToString();

	protected GameObject player;
	protected DCWController controller;

	/// <summary>
	/// Level1 as its scene gives it: a Terrain-tagged ground one unit thick with its top at 0, the
	/// player at (0, 1, 0) with a GameManager, and its camera tagged MainCamera half a unit up.
	/// </summary>
	protected void BuildLevel()
	{
		GameObject terrain = Make("Terrain", new Vector3(0, -0.5f, 0), "Terrain");
		Bounds ground = new Bounds(terrain.transform.position, new Vector3(100, 1, 100));
		terrain.AddComponent<Collider>().bounds = ground;
		terrain.AddComponent<Renderer>().bounds = ground;
		player = Make("Player", new Vector3(0, 1, 0));
		player.AddComponent<CharacterController>();
		controller = player.AddComponent<DCWController>();
		controller.gameManager = Make("GameManager", Vector3.zero).AddComponent<GameManager>();
		controller.vjsBackground = new Texture2D(128, 128);
		controller.vjs = new Texture2D(64, 64);
		controller.actionButton = new Texture2D(64, 64);
		controller.upDnLimit = 10;
		controller.min = -30;
		controller.max = 40;
		GameObject camera = Make("Camera", Vector3.zero, "MainCamera");
		camera.transform.parent = player.transform;
		camera.transform.localPosition = new Vector3(0, 0.5f, 0);
		camera.AddComponent<Camera>();
	}

	/// <summary>
	/// Loads Level1 and runs the frame that starts it.
	/// </summary>
	protected void LoadLevel()
	{
		Engine.scenes["Level1"] = BuildLevel;
		Application.LoadLevelAsync("Level1");
		Engine.Frame(0.1f);
	}

	/// <summary>
	/// One frame of 0.1 seconds with a single touch.
	/// </summary>
	protected static void Touch(int finger, TouchPhase phase, float x, float y, float dx = 0, float dy = 0)
	{
		Input.touches = new[] { new UnityEngine.Touch { fingerId = finger, phase = phase, position = new Vector2(x, y), deltaPosition = new Vector2(dx, dy) } };
		Engine.Frame(0.1f);
		Input.touches = new UnityEngine.Touch[0];
	}

	protected static AudioClip Clip(string name, float length)
	{
		AudioClip clip = new AudioClip();
		clip.name = name;
		clip.length = length;
		return clip;
	}

	protected static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 1e-3f, expected + " != " + actual);

	protected static GameObject Make(string name, Vector3 position = default, string tag = "Untagged")
	{
		GameObject made = new GameObject();
		made.name = name;
		made.tag = tag;
		made.transform.position = position;
		return made;
	}
}
