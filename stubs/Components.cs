// Stand-in for the Unity engine's built-in components and their data types (physics 2D, renderers,
// text, animator, audio, camera): only the members that the game's scripts call, plus the few
// that the example uses to build its scenes.
using System.Collections.Generic;
using Stubs;

namespace UnityEngine
{
	public enum ForceMode2D { Force, Impulse }

	/// <summary>
	/// Its velocity moves the object each fixed step; no gravity and no collision solving.
	/// </summary>
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity;

		public void AddForce(Vector2 force) { AddForce(force, ForceMode2D.Force); }

		public void AddForce(Vector2 force, ForceMode2D mode)
		{
			velocity = velocity + (mode == ForceMode2D.Impulse ? force : force * Engine.FixedStep);
		}
	}

	/// <summary>
	/// A one-unit box around the object, scaled by its localScale, for Physics2D.Raycast.
	/// </summary>
	public class Collider2D : Component { }

	public class Collision2D
	{
		internal Collision2D(GameObject other) { gameObject = other; }

		public GameObject gameObject { get; }
	}

	public struct RaycastHit2D
	{
		public Transform transform;
	}

	public static class Physics2D
	{
		/// <summary>
		/// With a zero direction: the active object with a Collider2D under the point, the nearest
		/// centre first.
		/// </summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			return new RaycastHit2D { transform = Engine.ColliderAt(origin) };
		}

		/// <summary>Nothing collides by itself here, so there is nothing to ignore.</summary>
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore) { }
	}

	public class Material
	{
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public Color color = Color.white;

		public Vector2 mainTextureOffset
		{
			get { return GetTextureOffset("_MainTex"); }
			set { SetTextureOffset("_MainTex", value); }
		}

		public Vector2 GetTextureOffset(string propertyName)
		{
			Vector2 offset;
			return offsets.TryGetValue(propertyName, out offset) ? offset : Vector2.zero;
		}

		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }

		internal Material Copy()
		{
			Material copy = new Material { color = color };
			foreach (KeyValuePair<string, Vector2> pair in offsets) copy.offsets[pair.Key] = pair.Value;
			return copy;
		}
	}

	public struct Bounds
	{
		public Vector3 size;
	}

	/// <summary>
	/// material is this renderer's own copy of its shared material, made when first read; from
	/// then on sharedMaterial is that copy too, as in the engine.
	/// </summary>
	public class Renderer : Component
	{
		Material own;
		Material shared = new Material();

		public int sortingOrder;

		public Material sharedMaterial { get { return own ?? shared; } }

		public Material material
		{
			get
			{
				if (own == null) own = shared.Copy();
				return own;
			}
		}

		public virtual Bounds bounds { get { return new Bounds(); } }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;

		public override Bounds bounds
		{
			get
			{
				Vector3 scale = transform.localScale;
				Vector2 size = sprite != null ? sprite.size : Vector2.zero;
				return new Bounds { size = new Vector3(size.x * scale.x, size.y * scale.y, 0) };
			}
		}
	}

	/// <summary>
	/// Its size in world units is its image's size in pixels over 100.
	/// </summary>
	public class Sprite : Object
	{
		internal Vector2 size;
	}

	public enum TextAnchor { MiddleLeft, MiddleCenter }

	public enum TextAlignment { Left, Center }

	public class TextMesh : Component
	{
		public string text = "";
		public TextAnchor anchor;
		public TextAlignment alignment;
		public Color color = Color.white;
	}

	/// <summary>
	/// Keeps bools by name or by hash; no clips run.
	/// </summary>
	public class Animator : Component
	{
		readonly Dictionary<int, bool> bools = new Dictionary<int, bool>();

		public static int StringToHash(string name)
		{
			unchecked
			{
				int hash = (int)2166136261;
				foreach (char c in name) hash = (hash ^ c) * 16777619;
				return hash;
			}
		}

		public void SetBool(string name, bool value) { SetBool(StringToHash(name), value); }

		public void SetBool(int id, bool value) { bools[id] = value; }

		public bool GetBool(string name) { return GetBool(StringToHash(name)); }

		internal bool GetBool(int id)
		{
			bool value;
			return bools.TryGetValue(id, out value) && value;
		}
	}

	public class AudioClip : Object
	{
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name };
		}
	}

	/// <summary>
	/// Plays nothing: a one-shot is written to the log and ends at once.
	/// </summary>
	public class AudioSource : Component
	{
		public bool isPlaying { get { return false; } }

		public void PlayOneShot(AudioClip clip)
		{
			Debug.Log("[audio] " + gameObject.name + " plays " + (clip != null ? clip.name : "nothing"));
		}

		public void Stop() { }
	}

	/// <summary>
	/// Maps screen to world one to one; the viewport is one unit wide, centred on the camera.
	/// </summary>
	public class Camera : Component
	{
		public static Camera main { get { return Engine.MainCamera(); } }

		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			return new Vector3(position.x - c.x + 0.5f, position.y - c.y + 0.5f, position.z - c.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + position.x - 0.5f, c.y + position.y - 0.5f, c.z + position.z);
		}
	}
}
