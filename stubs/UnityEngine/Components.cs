// Stand-in for the Unity engine's (4.x) components: physics queries, camera, rendering and audio,
// with only the members the scripts call. No rendering and no physics simulation: bounds are set by
// the host. Part of the plain engine stand-in, not the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public Bounds bounds;
		public Rigidbody attachedRigidbody => rigidbody;
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public Vector3 velocity;

		/// <summary>
		/// Applies the force for one fixed step of 0.02 seconds on a mass of 1.
		/// </summary>
		public void AddForce(Vector3 force) => velocity += force * 0.02f;
	}

	public class CharacterController : Component
	{
		public void Move(Vector3 motion) => transform.position += motion;
	}

	public class Collision
	{
		public Vector3 relativeVelocity;
		public GameObject gameObject;
	}

	public class ControllerColliderHit
	{
		public Collider collider;
		public Vector3 moveDirection;
		public Rigidbody rigidbody => collider.attachedRigidbody;
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
		public Vector2 textureCoord;
	}

	public static class Physics
	{
		/// <summary>
		/// Nearest hit of the ray on the live colliders' bounds; a ray starting inside a collider
		/// does not hit it. The texture coordinate is the hit's place across the bounds in x and z.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit)
		{
			hit = new RaycastHit();
			float nearest = float.PositiveInfinity;
			foreach (GameObject g in Engine.objects)
			{
				Collider collider = g.GetComponent<Collider>();
				if (collider == null)
				{
					continue;
				}
				Vector3 min = collider.bounds.min, max = collider.bounds.max;
				float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
				for (int axis = 0; axis < 3; axis++)
				{
					if (direction[axis] == 0)
					{
						exit = origin[axis] < min[axis] || origin[axis] > max[axis] ? -1 : exit;
						continue;
					}
					float a = (min[axis] - origin[axis]) / direction[axis], b = (max[axis] - origin[axis]) / direction[axis];
					enter = Math.Max(enter, Math.Min(a, b));
					exit = Math.Min(exit, Math.Max(a, b));
				}
				if (enter < 0 || enter > exit || enter >= nearest)
				{
					continue;
				}
				nearest = enter;
				hit.point = origin + direction * enter;
				hit.collider = collider;
				hit.textureCoord = new Vector2((hit.point.x - min.x) / collider.bounds.size.x, (hit.point.z - min.z) / collider.bounds.size.z);
			}
			return hit.collider != null;
		}
	}

	public class Camera : Behaviour
	{
		public Matrix4x4 projectionMatrix;

		/// <summary>
		/// The live camera tagged MainCamera.
		/// </summary>
		public static Camera main => Array.Find(GameObject.FindGameObjectsWithTag("MainCamera"), g => g.camera != null)?.camera;
		public int pixelWidth => Screen.width;
		public int pixelHeight => Screen.height;
		public Vector3 ViewportToScreenPoint(Vector3 position) => new Vector3(position.x * pixelWidth, position.y * pixelHeight, position.z);

		/// <summary>
		/// Pinhole projection with a 60 degree vertical field of view; z is the depth in front.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = transform.InverseTransformPoint(position);
			float focal = pixelHeight / 2f / MathF.Tan(MathF.PI / 6);
			return new Vector3(pixelWidth / 2f + local.x / local.z * focal, pixelHeight / 2f + local.y / local.z * focal, local.z);
		}
	}

	public class Renderer : Behaviour
	{
		public Bounds bounds;
		public Material material = new Material();
		public bool isVisible => enabled;
	}

	public class Material : Object
	{
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public void SetTextureOffset(string propertyName, Vector2 offset) => offsets[propertyName] = offset;
		public Vector2 GetTextureOffset(string propertyName) { Vector2 offset; offsets.TryGetValue(propertyName, out offset); return offset; }
		public bool SetPass(int pass) => true;
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Color[] colors = new Color[0];
	}

	public class MeshFilter : Component
	{
		public Mesh mesh = new Mesh();
	}

	/// <summary>
	/// A texture of a size; missing art is a blank one.
	/// </summary>
	public class Texture2D : Object
	{
		public int width, height;

		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class GUITexture : Behaviour
	{
		public Texture2D texture;
		public Rect pixelInset;

		/// <summary>
		/// True inside the rectangle at the position times the screen size plus the pixel inset.
		/// </summary>
		public bool HitTest(Vector3 screenPosition)
		{
			float left = transform.position.x * Screen.width + pixelInset.x, bottom = transform.position.y * Screen.height + pixelInset.y;
			return screenPosition.x >= left && screenPosition.x < left + pixelInset.width && screenPosition.y >= bottom && screenPosition.y < bottom + pixelInset.height;
		}
	}

	/// <summary>
	/// Immediate-mode layout; nothing is drawn here.
	/// </summary>
	public static class GUILayout
	{
		public static void BeginArea(Rect screenRect) { }
		public static void Box(string text) { }
		public static void EndArea() { }
	}

	/// <summary>
	/// Low-level drawing; nothing is drawn here.
	/// </summary>
	public static class GL
	{
		public const int QUADS = 7;
		public static void PushMatrix() { }
		public static void PopMatrix() { }
		public static void LoadOrtho() { }
		public static void Begin(int mode) { }
		public static void End() { }
		public static void Color(Color color) { }
		public static void TexCoord2(float x, float y) { }
		public static void Vertex3(float x, float y, float z) { }
	}

	public class AudioClip : Object
	{
		public float length;
	}

	/// <summary>
	/// Plays from Play until the clip's length has passed, or on while it loops.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		bool played;
		float playedAt;

		public void Play() { played = true; playedAt = Time.time; }
		public bool isPlaying => played && (loop || (clip != null && Time.time - playedAt < clip.length));
	}
}
