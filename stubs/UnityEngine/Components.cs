// Stand-in for the Unity engine, written from the calls of the scripts in src/: the built-in
// components. They keep the state the scripts set; nothing is drawn, heard or simulated.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>An orthographic camera: 2 × orthographicSize high and 16/9 of that wide.</summary>
	public class Camera : Behaviour
	{
		internal const float Aspect = 16f / 9f;

		public float orthographicSize = 5f;

		/// <summary>The active camera tagged "MainCamera".</summary>
		public static Camera main { get { return EngineHost.MainCamera(); } }

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 eye = transform.position;
			return new Vector3(
				(position.x - eye.x) / Width + 0.5f,
				(position.y - eye.y) / Height + 0.5f,
				position.z - eye.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			Vector3 eye = transform.position;
			return new Vector3(
				eye.x + (position.x - 0.5f) * Width,
				eye.y + (position.y - 0.5f) * Height,
				eye.z + position.z);
		}

		float Height { get { return 2f * orthographicSize; } }
		float Width { get { return Height * Aspect; } }
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1f;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		/// <summary>Whether the frame loop counts this renderer as in the camera's view.</summary>
		internal bool seen;

		internal override Component Copy()
		{
			Renderer copy = (Renderer)base.Copy();
			copy.seen = false;
			return copy;
		}
	}

	public class Sprite : Object
	{
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
		public Sprite sprite;
		public bool flipX;
		public bool flipY;
	}

	public class ParticleSystem : Component
	{
		public float startSize = 1f;
		public Color startColor = Color.white;
		public float startLifetime = 1f;
		public bool isPlaying;
		internal bool emissionEnabled = true;

		public EmissionModule emission { get { return new EmissionModule(this); } }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }

		/// <summary>A handle on the system's emission settings.</summary>
		public struct EmissionModule
		{
			readonly ParticleSystem system;

			internal EmissionModule(ParticleSystem system) { this.system = system; }

			public bool enabled
			{
				get { return system.emissionEnabled; }
				set { system.emissionEnabled = value; }
			}
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public float pitch = 1f;
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
			EngineHost.SoundsPlayed.Add(name);
		}

		public void Stop() { isPlaying = false; }
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		readonly HashSet<string> triggers = new HashSet<string>();

		public void SetBool(string name, bool value) { bools[name] = value; }
		public void SetTrigger(string name) { triggers.Add(name); }

		internal override Component Copy() { return new Animator { enabled = enabled }; }
	}

	/// <summary>An axis-aligned box centred on its object, the size of its transform's scale.</summary>
	public class Collider2D : Behaviour
	{
		public bool isTrigger;
	}

	public class BoxCollider2D : Collider2D
	{
	}

	public class PolygonCollider2D : Collider2D
	{
	}

	public enum RigidbodyConstraints2D
	{
		FreezePositionY = 4
	}

	/// <summary>Keeps its settings; there are no forces, gravity or motion.</summary>
	public class Rigidbody2D : Component
	{
		public RigidbodyConstraints2D constraints;
		public bool freezeRotation;
		public bool isKinematic;
	}

	public class Collision2D
	{
		internal Collision2D(GameObject other) { gameObject = other; }

		public GameObject gameObject { get; private set; }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public float distance;
	}

	public static class Physics2D
	{
		/// <summary>The nearest enabled collider box that the segment meets, or a hit with no collider.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
		{
			return EngineHost.Raycast(origin, direction, distance);
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
