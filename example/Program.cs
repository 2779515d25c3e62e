using System;
using UnityEngine;

/// <summary>
/// The host's part: builds the menu scene and Level1 in code, as the scene files would, then runs
/// frames with touches and the messages the engine's physics and the scene's events would send, and
/// prints what came of each job.
/// </summary>
static class Program
{
	static GameObject player, throwable, mine, crate, radio, trigger, ambient, quad;

	static void Main()
	{
		Screen.width = 800;
		Screen.height = 480;
		GameObject audio = Make("Audio", Vector3.zero);
		audio.AddComponent<DontDestroyOnLoad>();
		audio.AddComponent<AudioController>().items = new[] { Clip("footstep", 0.3f), Clip("grass", 0.3f), Clip("wind", 10) };
		GameObject menu = Make("Menu", Vector3.zero);
		menu.AddComponent<MainMenu>();
		Engine.scenes["Level1"] = BuildLevel1;
		Engine.Frame(0.05f);
		Show("Menu loaded Level1; audio kept: " + Engine.objects.Contains(audio) + ", menu kept: " + Engine.objects.Contains(menu));
		Engine.Frame(0.05f);

		DCWController controller = player.GetComponent<DCWController>();
		Touch(0, TouchPhase.Began, 100, 100, 0, 0);
		Touch(0, TouchPhase.Moved, 100, 200, 0, 100);
		Show("Stick shown while dragging: " + controller.vjsBackgroundGUITexture.enabled);
		for (int i = 0; i < 10; i++)
		{
			Touch(0, TouchPhase.Stationary, 100, 200, 0, 0);
		}
		Touch(0, TouchPhase.Ended, 100, 200, 0, 0);
		Show("Walked to " + player.transform.position + "; stick shown after lifting: " + controller.vjsBackgroundGUITexture.enabled);

		Touch(1, TouchPhase.Began, 580, 60, 0, 0);
		Show("Pressed the action button: throwable kinematic " + throwable.rigidbody.isKinematic + ", held at " + throwable.transform.position);
		Touch(1, TouchPhase.Ended, 580, 60, 0, 0);
		Show("Lifted: thrown with velocity " + throwable.rigidbody.velocity + ", kinematic " + throwable.rigidbody.isKinematic);

		Touch(1, TouchPhase.Began, 600, 300, 0, 0);
		for (int i = 0; i < 5; i++)
		{
			Touch(1, TouchPhase.Moved, 600, 300, 2, -5);
		}
		Touch(1, TouchPhase.Ended, 600, 300, 0, 0);
		Show("Looked: player yaw " + player.transform.rotation.eulerAngles.y + ", camera pitch " + Camera.main.transform.localEulerAngles.x);

		player.transform.position = new Vector3(0, -10, 6);
		Engine.Frame(0.05f);
		Show("Fell below the terrain, put back at " + player.transform.position);

		trigger.SendMessage("OnTriggerEnter", null);
		Show("Entered the audio trigger: playing " + trigger.audio.isPlaying + ", looping " + trigger.audio.loop);
		trigger.SendMessage("OnTriggerExit", null);
		mine.SendMessage("OnCollisionEnter", new Collision { relativeVelocity = new Vector3(0, 0, 8), gameObject = throwable });
		player.SendMessage("OnControllerColliderHit", new ControllerColliderHit { collider = mine.GetComponent<Collider>(), moveDirection = Vector3.forward });
		player.SendMessage("OnControllerColliderHit", new ControllerColliderHit { collider = throwable.GetComponent<Collider>(), moveDirection = Vector3.forward });
		player.SendMessage("OnControllerColliderHit", new ControllerColliderHit { collider = crate.GetComponent<Collider>(), moveDirection = new Vector3(1, -0.2f, 0) });
		Show("Pushed the crate: velocity " + crate.rigidbody.velocity);
		ambient.GetComponent<AmbientAudio>().Play();
		crate.GetComponent<UsableObject>().Use(player);
		radio.GetComponent<CarRadioUsable>().Use(player);
		Show("Used the car radio: playing " + radio.audio.isPlaying);

		for (int i = 0; i < 20; i++)
		{
			Engine.Frame(0.0625f);
		}
		Show("Static overlay offset " + Camera.main.GetComponent<GLEffects>().mat.GetTextureOffset("_Texture0") + "; static quad shown " + quad.renderer.enabled
			+ ", vertex alpha " + quad.GetComponent<MeshFilter>().mesh.colors[0].a);
		Show("Camera wobble: shear " + Camera.main.projectionMatrix.m01 + " about the saved 0; " + Camera.main.GetComponent<FPSIndicator>().fpsString);

		Vector3 placed;
		DCWUtils.PlaceObject(crate, new Vector3(20, 3, 20), out placed);
		Show("Utilities: crate placed at " + placed + "; radio in the 90 degree frustum " + DCWUtils.isPointInSimpleFrustum90(Camera.main.transform, radio.transform.position)
			+ "; nearest quad vertex " + DCWUtils.NearestVertexTo(quad.transform, new Vector3(3, 2, 9)) + "; terrain " + DCWUtils.GetRendererBoundsOfObjectByTag("Terrain"));
	}

	/// <summary>
	/// Stands for the Level1 scene file.
	/// </summary>
	static void BuildLevel1()
	{
		GameObject terrain = Make("Terrain", new Vector3(0, -0.5f, 0), "Terrain");
		Bounds ground = new Bounds(terrain.transform.position, new Vector3(200, 1, 200));
		terrain.AddComponent<Collider>().bounds = ground;
		terrain.AddComponent<Renderer>().bounds = ground;
		FootstepSoundTerrain surface = terrain.AddComponent<FootstepSoundTerrain>();
		surface.audioItemName = "grass";
		surface.textureMap = new Texture2D(256, 256);

		player = Make("Player", new Vector3(0, 1, 0));
		player.AddComponent<CharacterController>();
		DCWController controller = player.AddComponent<DCWController>();
		controller.gameManager = Make("GameManager", Vector3.zero).AddComponent<GameManager>();
		controller.vjsBackground = new Texture2D(128, 128);
		controller.vjs = new Texture2D(64, 64);
		controller.actionButton = new Texture2D(64, 64);
		controller.upDnLimit = 10;
		controller.min = -30;
		controller.max = 40;
		player.AddComponent<FootstepController>().defaultAudioItemName = "footstep";
		player.AddComponent<PushRigidBody>();

		GameObject camera = Make("Camera", Vector3.zero, "MainCamera");
		camera.transform.parent = player.transform;
		camera.transform.localPosition = new Vector3(0, 0.6f, 0);
		camera.AddComponent<Camera>().projectionMatrix.m11 = 1.7f;
		camera.AddComponent<WobbleCamera>().on = true;
		GLEffects effects = camera.AddComponent<GLEffects>();
		effects.on = true;
		effects.intensity = 1;
		effects.mat = new Material();
		camera.AddComponent<FPSIndicator>();

		throwable = Body("Throwable", new Vector3(0, 1.6f, 10), "Throwable");
		throwable.AddComponent<RigidBodyAction>();
		mine = Body("LandMine", new Vector3(5, 0.1f, 5), "Untagged");
		mine.AddComponent<LandMineAction>();
		crate = Body("Crate", new Vector3(-5, 0.5f, 5), "Untagged");
		crate.AddComponent<UsableObject>();
		radio = Make("CarRadio", new Vector3(10, 1, 0));
		radio.AddComponent<AudioSource>().clip = Clip("radio", 30);
		radio.AddComponent<CarRadioUsable>();
		trigger = Make("AudioTrigger", new Vector3(-10, 1, 0));
		trigger.AddComponent<AudioSource>().clip = Clip("birds", 2);
		trigger.AddComponent<AudioTrigger>();
		ambient = Make("Ambient", new Vector3(0, 5, 0));
		ambient.AddComponent<AmbientAudio>().audioItemName = "wind";
		quad = Make("StaticQuad", new Vector3(0, 2, 9));
		quad.AddComponent<MeshFilter>().mesh.vertices = new[] { new Vector3(-1, -1, 0), new Vector3(1, -1, 0), new Vector3(1, 1, 0), new Vector3(-1, 1, 0) };
		quad.AddComponent<Renderer>();
		StaticTexture staticTexture = quad.AddComponent<StaticTexture>();
		staticTexture.on = true;
		staticTexture.intensity = 1;
	}

	static GameObject Make(string name, Vector3 position, string tag = "Untagged")
	{
		GameObject made = new GameObject();
		made.name = name;
		made.tag = tag;
		made.transform.position = position;
		return made;
	}

	static GameObject Body(string name, Vector3 position, string tag)
	{
		GameObject body = Make(name, position, tag);
		body.AddComponent<Rigidbody>();
		body.AddComponent<Collider>().bounds = new Bounds(position, new Vector3(1, 1, 1));
		body.AddComponent<Renderer>().bounds = new Bounds(position, new Vector3(1, 1, 1));
		return body;
	}

	static AudioClip Clip(string name, float length)
	{
		AudioClip clip = new AudioClip();
		clip.name = name;
		clip.length = length;
		return clip;
	}

	/// <summary>
	/// One frame of 0.05 seconds with a single touch.
	/// </summary>
	static void Touch(int finger, TouchPhase phase, float x, float y, float dx, float dy)
	{
		Input.touches = new[] { new UnityEngine.Touch { fingerId = finger, phase = phase, position = new Vector2(x, y), deltaPosition = new Vector2(dx, dy) } };
		Engine.Frame(0.05f);
		Input.touches = new UnityEngine.Touch[0];
	}

	static void Show(string result) => Console.WriteLine("== " + result);
}
