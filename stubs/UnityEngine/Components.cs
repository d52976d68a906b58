// Stand-in for the Unity engine's built-in components. Plain: no rendering, no audio output and no
// physics engine, but every value the game reads back is computed: camera projection on a fixed
// screen, axis-aligned box colliders with raycasts and enter messages, animation state times,
// audio sources that play for their clip's length. Playing prints a line: "sound <clip>",
// "animation <clip>", "particles <object>".
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public bool orthographic;
		public float orthographicSize = 5;
		public Rect rect = new Rect(0, 0, 1, 1);
		public DepthTextureMode depthTextureMode;

		/// <summary>The first enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in EngineHost.objects)
				{
					if (go.tag != "MainCamera" || !go.activeInHierarchy) continue;
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}

		float Aspect { get { return (float)Screen.width / Screen.height; } }
		float HalfHeightAt(float depth) { return orthographic ? orthographicSize : depth * Mathf.Sin(fieldOfView * 0.5f * Mathf.Deg2Rad) / Mathf.Cos(fieldOfView * 0.5f * Mathf.Deg2Rad); }

		/// <summary>Pixels from the bottom left; z is the depth in front of the camera.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = HalfHeightAt(local.z);
			if (Mathf.Abs(h) < 1e-6f) h = 1e-6f;
			// The viewport rect is ignored here, so x and y always span the whole screen; in
			// Unity, WorldToScreenPoint maps into the camera's pixel rect.
			return new Vector3((local.x / (h * Aspect) * 0.5f + 0.5f) * Screen.width, (local.y / h * 0.5f + 0.5f) * Screen.height, local.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float h = HalfHeightAt(position.z);
			Vector3 local = new Vector3((position.x / Screen.width - 0.5f) * 2f * h * Aspect, (position.y / Screen.height - 0.5f) * 2f * h, position.z);
			return transform.position + transform.rotation * local;
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 near = ScreenToWorldPoint(new Vector3(position.x, position.y, orthographic ? 0 : 1));
			Vector3 origin = orthographic ? near : transform.position;
			return new Ray(origin, orthographic ? transform.forward : near - origin);
		}
	}

	public class Collider : Component
	{
		[NonSerialized] bool enabledFlag = true;
		public bool isTrigger;

		public bool enabled { get { return enabledFlag; } set { enabledFlag = value; } }

		internal Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

		/// <summary>World-space axis-aligned bounds.</summary>
		internal virtual void GetBounds(out Vector3 min, out Vector3 max)
		{
			Box(Vector3.zero, Vector3.one, out min, out max);
		}

		/// <summary>
		/// The collider is reduced to the axis-aligned box around its eight transformed corners. A
		/// rotated box is therefore tested as a larger box, whereas Unity tests raycasts and
		/// contacts against the oriented box itself.
		/// </summary>
		protected void Box(Vector3 center, Vector3 size, out Vector3 min, out Vector3 max)
		{
			Matrix4x4 m = transform.localToWorldMatrix;
			min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			max = -min;
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = center + new Vector3((i & 1) == 0 ? -0.5f : 0.5f, (i & 2) == 0 ? -0.5f : 0.5f, (i & 4) == 0 ? -0.5f : 0.5f).Scaled(size);
				Vector3 p = m.MultiplyPoint(corner);
				min = new Vector3(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y), Mathf.Min(min.z, p.z));
				max = new Vector3(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y), Mathf.Max(max.z, p.z));
			}
		}
	}

	static class VectorExtensions
	{
		public static Vector3 Scaled(this Vector3 a, Vector3 b) { return Vector3.Scale(a, b); }
	}

	public sealed class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override void GetBounds(out Vector3 min, out Vector3 max) { Box(center, size, out min, out max); }
	}

	/// <summary>Moves only where it is told to (MovePosition, MoveRotation); forces do nothing.</summary>
	public sealed class Rigidbody : Component
	{
		public bool isKinematic;

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

		public void MovePosition(Vector3 position) { transform.position = position; }
		public void MoveRotation(Quaternion rotation) { transform.rotation = rotation; }
		public void AddForce(Vector3 force, ForceMode mode) { }
		public void AddRelativeTorque(Vector3 torque, ForceMode mode) { }
		public void AddExplosionForce(float force, Vector3 position, float radius, float upwardsModifier) { }
		public void AddExplosionForce(float force, Vector3 position, float radius, float upwardsModifier, ForceMode mode) { }
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public sealed class Collision
	{
		public Vector3 relativeVelocity;
		public ContactPoint[] contacts;
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		/// <summary>
		/// This always gives the collider's transform; in Unity, a hit on a collider under a
		/// Rigidbody gives the Rigidbody's transform.
		/// </summary>
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public struct LayerMask
	{
		static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null };

		public int value;

		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }

		/// <summary>Each new name gets the next free layer from 8 on.</summary>
		public static int NameToLayer(string layerName)
		{
			// An unknown name is added as a new layer here, unlike Unity, where NameToLayer
			// returns -1 for a name that is not defined.
			int i = names.IndexOf(layerName);
			if (i >= 0) return i;
			names.Add(layerName);
			return names.Count - 1;
		}
	}

	public static class Physics
	{
		static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();
		static readonly Dictionary<Collider, Vector3> lastCenters = new Dictionary<Collider, Vector3>();

		internal static void Reset()
		{
			touching.Clear();
			lastCenters.Clear();
		}

		static List<Collider> Live()
		{
			List<Collider> live = new List<Collider>();
			foreach (Component c in EngineHost.simulated)
			{
				Collider col = c as Collider;
				if (col != null && col.enabled && !col.destroyed && col.gameObject.activeInHierarchy) live.Add(col);
			}
			return live;
		}

		/// <summary>Slab test against the enabled colliders on the mask's layers; the nearest hit wins.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			return Cast(ray, out hitInfo, distance, c => (layerMask & (1 << c.gameObject.layer)) != 0);
		}

		static bool Cast(Ray ray, out RaycastHit hitInfo, float distance, Predicate<Collider> accept)
		{
			hitInfo = new RaycastHit();
			float best = distance;
			foreach (Collider c in Live())
			{
				if (!accept(c)) continue;
				Vector3 min, max;
				c.GetBounds(out min, out max);
				// Because enter starts at 0, a ray that starts inside a box hits it at distance 0.
				// In Unity, Raycast does not report colliders that contain the ray's origin.
				float enter = 0, exit = float.MaxValue;
				float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
				float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
				bool miss = false;
				for (int i = 0; i < 3 && !miss; i++)
				{
					if (Mathf.Abs(d[i]) < 1e-8f)
					{
						miss = o[i] < lo[i] || o[i] > hi[i];
						continue;
					}
					float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
					enter = Mathf.Max(enter, Mathf.Min(t1, t2));
					exit = Mathf.Min(exit, Mathf.Max(t1, t2));
					miss = enter > exit;
				}
				if (miss || enter > best) continue;
				best = enter;
				hitInfo = new RaycastHit { collider = c, distance = enter, point = ray.origin + ray.direction * enter };
			}
			return hitInfo.collider != null;
		}

		static Vector3 Center(Collider c, out Vector3 min, out Vector3 max)
		{
			c.GetBounds(out min, out max);
			return (min + max) * 0.5f;
		}

		/// <summary>One fixed step: enter messages for pairs that start to overlap, then particle hits.</summary>
		internal static void Step()
		{
			List<Collider> live = Live();
			int n = live.Count;
			Vector3[] mins = new Vector3[n], maxs = new Vector3[n], centers = new Vector3[n], velocities = new Vector3[n];
			Rigidbody[] bodies = new Rigidbody[n];
			for (int i = 0; i < n; i++)
			{
				centers[i] = Center(live[i], out mins[i], out maxs[i]);
				Vector3 last;
				velocities[i] = lastCenters.TryGetValue(live[i], out last) ? (centers[i] - last) * (1f / Time.fixedDeltaTime) : Vector3.zero;
				bodies[i] = live[i].attachedRigidbody;
			}
			HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
			List<Action> messages = new List<Action>();
			for (int i = 0; i < n; i++)
			{
				for (int j = i + 1; j < n; j++)
				{
					if ((bodies[i] == null && bodies[j] == null) || (bodies[i] != null && bodies[i] == bodies[j])) continue;
					if (mins[i].x > maxs[j].x || mins[j].x > maxs[i].x || mins[i].y > maxs[j].y || mins[j].y > maxs[i].y || mins[i].z > maxs[j].z || mins[j].z > maxs[i].z) continue;
					Collider a = live[i], b = live[j];
					Rigidbody bodyA = bodies[i], bodyB = bodies[j];
					Tuple<Collider, Collider> pair = Tuple.Create(a, b);
					now.Add(pair);
					// Only pairs that begin to overlap get a message. Unlike Unity, this stub
					// sends no Stay or Exit messages, so a pair that stays in contact is silent
					// until it separates and touches again.
					if (touching.Contains(pair)) continue;
					if (a.isTrigger || b.isTrigger)
					{
						messages.Add(() => Notify(a, bodyA, "OnTriggerEnter", b));
						messages.Add(() => Notify(b, bodyB, "OnTriggerEnter", a));
					}
					else
					{
						Vector3 point = (centers[i] + centers[j]) * 0.5f, va = velocities[i], vb = velocities[j];
						messages.Add(() => Notify(a, bodyA, "OnCollisionEnter", new Collision { collider = b, relativeVelocity = va - vb, contacts = new[] { new ContactPoint { point = point } } }));
						messages.Add(() => Notify(b, bodyB, "OnCollisionEnter", new Collision { collider = a, relativeVelocity = vb - va, contacts = new[] { new ContactPoint { point = point } } }));
					}
				}
			}
			touching = now;
			lastCenters.Clear();
			for (int i = 0; i < n; i++) lastCenters[live[i]] = centers[i];
			foreach (Action message in messages) message();

			foreach (Component c in EngineHost.simulated.ToArray())
			{
				ParticleSystem ps = c as ParticleSystem;
				if (ps == null || !ps.isPlaying || !ps.enableEmission || ps.destroyed || !ps.gameObject.activeInHierarchy) continue;
				RaycastHit hit;
				// A single ray along the system's forward axis, up to 1000 units each step, stands
				// in for the particles. In Unity, OnParticleCollision comes from the particles
				// themselves, and only when the collision module is enabled.
				if (Cast(new Ray(ps.transform.position, ps.transform.forward), out hit, 1000f, col => !IsAncestorOrSelf(col.transform, ps.transform)))
				{
					hit.collider.gameObject.SendMessage("OnParticleCollision", ps.gameObject, SendMessageOptions.DontRequireReceiver);
				}
			}
		}

		static bool IsAncestorOrSelf(Transform candidate, Transform t)
		{
			for (; t != null; t = t.parent) if (t == candidate) return true;
			return false;
		}

		static void Notify(Collider receiver, Rigidbody body, string message, object other)
		{
			if (receiver.destroyed) return;
			receiver.gameObject.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
			if (body != null && body.gameObject != receiver.gameObject) body.gameObject.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>Counts what it emits; plays from the start when playOnAwake is set; Play prints
	/// "particles &lt;object&gt;".</summary>
	public sealed class ParticleSystem : Component
	{
		public float duration = 5;
		public bool enableEmission = true;
		public bool playOnAwake = true;
		public Color startColor = Color.white;
		[NonSerialized] bool? playing;
		[NonSerialized] int count;

		public bool isPlaying { get { return playing ?? playOnAwake; } }
		public int particleCount { get { return count; } }

		/// <summary>
		/// The count only grows until Clear; in Unity, particles die at the end of their lifetime,
		/// so particleCount falls again.
		/// </summary>
		public void Emit(int count) { this.count += count; }
		public void Clear() { count = 0; }

		public void Play()
		{
			playing = true;
			EngineHost.Print("particles " + name);
		}

		public void Stop() { playing = false; }
	}

	public class Renderer : Component
	{
		[NonSerialized] bool enabledFlag = true;
		[NonSerialized] bool instanced;
		public Material sharedMaterial;

		public bool enabled { get { return enabledFlag; } set { enabledFlag = value; } }

		/// <summary>Reading it gives this renderer its own copy of the shared material, as in Unity.</summary>
		public Material material
		{
			get
			{
				if (!instanced && sharedMaterial != null) sharedMaterial = new Material(sharedMaterial);
				instanced = true;
				return sharedMaterial;
			}
			set
			{
				sharedMaterial = value;
				instanced = true;
			}
		}
	}

	public sealed class TrailRenderer : Renderer
	{
		public float time;
	}

	public sealed class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Texture2D mainTexture;
		public Vector2 mainTextureScale = new Vector2(1, 1);
		public Vector2 mainTextureOffset;

		public Material() { name = "Material"; }

		public Material(Material source)
		{
			name = source.name + " (Instance)";
			colors = new Dictionary<string, Color>(source.colors);
			mainTexture = source.mainTexture;
			mainTextureScale = source.mainTextureScale;
			mainTextureOffset = source.mainTextureOffset;
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

		public Color GetColor(string propertyName)
		{
			Color c;
			return colors.TryGetValue(propertyName, out c) ? c : Color.white;
		}

		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
	}

	public sealed class Texture2D : Object
	{
		/// <summary>
		/// Width and height are ignored here, whereas a Unity Texture2D keeps its size.
		/// </summary>
		public Texture2D(int width, int height) { }
	}

	public sealed class Mesh : Object
	{
		public Vector3[] vertices;
		public int[] triangles;
		public Vector3[] normals;
		public Vector2[] uv;
	}

	public sealed class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public sealed class TextMesh : Component
	{
		public string text = string.Empty;
	}

	public sealed class Light : Behaviour { }

	public sealed class AudioListener : Behaviour { }

	public sealed class AudioClip : Object
	{
		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}

		public float length { get; private set; }
	}

	/// <summary>Plays for its clip's length (looping: until stopped), in real time.</summary>
	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1;
		public float pitch { get; set; } = 1;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool playOnAwake { get; set; } = true;
		public float time { get; set; }
		[NonSerialized] float startedAt = -1, endsAt;

		public bool isPlaying
		{
			get
			{
				float now = Time.realtimeSinceStartup;
				return startedAt >= 0 && now >= startedAt - 1e-5f && (loop || now < endsAt);
			}
		}

		public void Play() { PlayDelayed(0); }

		public void PlayDelayed(float delay)
		{
			if (clip == null) return;
			startedAt = Time.realtimeSinceStartup + delay;
			// Pitch is ignored and time is never advanced during playback. In Unity, pitch 2 plays
			// a 4-second clip in 2 seconds.
			endsAt = startedAt + Mathf.Max(0, clip.length - time);
			EngineHost.Print("sound " + clip.name);
		}

		public void PlayOneShot(AudioClip clip) { EngineHost.Print("sound " + clip.name); }

		public void Stop() { startedAt = -1; }
	}

	public sealed class AnimationClip : Object
	{
		public AnimationClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}

		public float length { get; private set; }
	}

	public sealed class AnimationState
	{
		internal bool playing;
		public AnimationClip clip { get; internal set; }
		public string name { get { return clip.name; } }
		public float length { get { return clip.length; } }
		public float time { get; set; }
		public float speed { get; set; } = 1;
	}

	/// <summary>A playing state moves its time by speed each second and stops past its ends; playing
	/// prints "animation &lt;clip&gt;".</summary>
	public sealed class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> states = new List<AnimationState>();

		public AnimationClip clip { get; set; }

		public bool isPlaying { get { return states.Exists(s => s.playing); } }

		public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }

		public int GetClipCount() { return states.Count; }

		public IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }

		public void AddClip(AnimationClip clip, string newName)
		{
			if (this[newName] == null) states.Add(new AnimationState { clip = clip });
		}

		public bool Play()
		{
			if (clip == null) return false;
			AddClip(clip, clip.name);
			return Play(clip.name);
		}

		/// <summary>Stops (and rewinds) every other state.</summary>
		public bool Play(string animation)
		{
			AnimationState state = this[animation];
			if (state == null) return false;
			foreach (AnimationState s in states)
			{
				if (s != state && s.playing)
				{
					s.playing = false;
					s.time = 0;
				}
			}
			state.playing = true;
			EngineHost.Print("animation " + animation);
			return true;
		}

		public void Stop()
		{
			foreach (AnimationState s in states)
			{
				s.playing = false;
				s.time = 0;
			}
		}

		internal void Advance(float deltaTime)
		{
			foreach (AnimationState s in states)
			{
				if (!s.playing || s.speed == 0) continue;
				s.time += s.speed * deltaTime;
				if ((s.speed > 0 && s.time >= s.length) || (s.speed < 0 && s.time <= 0))
				{
					s.playing = false;
					s.time = 0;
				}
			}
		}
	}

	public static class Gizmos
	{
		public static Color color { get; set; }
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}
}
