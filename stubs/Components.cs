// Stand-in for the Unity engine's built-in components, with no engine behind them: an orthographic Camera
// for coordinate conversions, AudioSource that only records what started, Rigidbody2D that only adds up
// force, and the 2D physics types the scripts name. Nothing is simulated, drawn or heard.
using System;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox, SolidColor, Depth, Nothing }

	public class Camera : Behaviour
	{
		const float HalfHeight = 5f;

		public float depth;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;

		public static Camera main
		{
			get
			{
				foreach (Component c in Engine.Components)
					if (c is Camera && c.tag == "MainCamera" && c.gameObject.activeInHierarchy)
						return (Camera)c;
				return null;
			}
		}

		static float HalfWidth { get { return HalfHeight * Screen.width / Screen.height; } }

		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / (2 * HalfWidth) + 0.5f, (p.y - c.y) / (2 * HalfHeight) + 0.5f, p.z - c.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (v.x - 0.5f) * 2 * HalfWidth, c.y + (v.y - 0.5f) * 2 * HalfHeight, c.z + v.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			return ViewportToWorldPoint(new Vector3(s.x / Screen.width, s.y / Screen.height, s.z));
		}
	}

	public class AudioSource : Behaviour
	{
		public float pitch = 1f;
		public float volume = 1f;
		public bool isPlaying { get; private set; }

		public AudioSource() {}

		public void Play()
		{
			isPlaying = true;
			Engine.SoundsStarted.Add(this);
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;

		// Nothing moves by the velocity: there is no physics here.
		public void AddForce(Vector2 force)
		{
			velocity = new Vector2(velocity.x + force.x * Time.fixedDeltaTime, velocity.y + force.y * Time.fixedDeltaTime);
		}
	}

	public class HingeJoint2D : Behaviour
	{
		public Rigidbody2D connectedBody;
	}

	public class Collider2D : Component {}

	public class Collision2D
	{
		internal Collision2D(GameObject other)
		{
			gameObject = other;
		}

		public GameObject gameObject { get; private set; }
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody2D rigidbody { get { return gameObject.GetComponent<Rigidbody2D>(); } }
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission;
	}

	public static class Physics2D
	{
		public static void IgnoreLayerCollision(int layer1, int layer2) {}
	}

	public static class LayerMask
	{
		static readonly string[] Layers = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "GoalSelectiveWall", "Character" };

		public static int NameToLayer(string layerName)
		{
			return layerName == null ? -1 : Array.IndexOf(Layers, layerName);
		}
	}
}
