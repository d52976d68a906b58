// Stand-in for the Unity engine's player loop: the scene's objects, the lifecycle messages called
// by reflection, coroutines, Invoke, SendMessage, Instantiate, Destroy, levels, time, input,
// PlayerPrefs, Debug and Application. EngineHost holds the hooks that the example host calls
// (levels, frames, input); nothing here renders or plays sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>What the engine itself does in Unity; the example host and the tests drive it.</summary>
	public static class EngineHost
	{
		public const float FrameTime = 1f / 60f;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Component> simulated = new List<Component>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Object> pendingDestroy = new List<Object>();
		static readonly List<Action> pendingLoads = new List<Action>();
		static readonly List<KeyValuePair<string, Action>> levels = new List<KeyValuePair<string, Action>>();
		static readonly Dictionary<string, MethodInfo[]> methodCache = new Dictionary<string, MethodInfo[]>();
		static List<GameObject> building;
		static long serialCounter;

		internal static float time, unscaledTime, fixedAccumulator, levelLoadTime, timeScale = 1;
		internal static int frameCount;
		internal static bool inFixedStep;
		internal static string loadedLevelName = string.Empty;

		/// <summary>Script execution order by type, lower first (Unity's project setting).</summary>
		public static readonly Dictionary<Type, int> ExecutionOrder = new Dictionary<Type, int>();

		/// <summary>Every line the engine printed since the last Reset.</summary>
		public static readonly List<string> Lines = new List<string>();

		/// <summary>Exceptions thrown by scripts since the last Reset; Unity logs them and goes on.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();

		/// <summary>Where printed lines go besides Lines; null prints nothing.</summary>
		public static Action<string> Output;

		public static bool QuitRequested { get; private set; }

		/// <summary>Runs once a frame after the scripts' Update (the tween library hooks in here).</summary>
		public static event Action Updated;

		/// <summary>Runs on Reset, so static state outside the engine starts over too.</summary>
		public static event Action Resetting;

		public static void Print(string line)
		{
			Lines.Add(line);
			if (Output != null) Output(line);
		}

		// ---------------------------------------------------------------- levels

		public static void RegisterLevel(string name, Action build)
		{
			levels.RemoveAll(l => l.Key == name);
			levels.Add(new KeyValuePair<string, Action>(name, build));
		}

		public static string[] LevelNames
		{
			get { return levels.ConvertAll(l => l.Key).ToArray(); }
		}

		/// <summary>Loads a level at once, as the player does with the first one.</summary>
		public static void StartLevel(string name) { DoLoad(name, false, null); }

		internal static string LevelName(int index)
		{
			return index >= 0 && index < levels.Count ? levels[index].Key : null;
		}

		internal static void QueueLoad(string name, bool additive, AsyncOperation op)
		{
			pendingLoads.Add(() => DoLoad(name, additive, op));
		}

		static void DoLoad(string name, bool additive, AsyncOperation op)
		{
			int index = levels.FindIndex(l => l.Key == name);
			if (index < 0)
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			if (!additive)
			{
				foreach (GameObject go in objects.ToArray())
				{
					if (go.transform.parentTransform == null && !go.kept) DestroyNow(go);
				}
				loadedLevelName = name;
				levelLoadTime = time;
			}
			Print("level " + name + (additive ? " (additive)" : string.Empty));
			Build(levels[index].Value);
			if (op != null)
			{
				// progress here jumps straight from 0 to 1 in the frame the level is built.
				// Unity's additive async load reports progress in steps and finishes over one or
				// more frames.
				op.progress = 1;
				op.isDone = true;
			}
		}

		/// <summary>Builds objects as a scene: Awake runs only after the whole build.</summary>
		public static void Build(Action build)
		{
			List<GameObject> outer = building;
			List<GameObject> made = new List<GameObject>();
			building = made;
			try { build(); }
			finally { building = outer; }
			if (building != null)
			{
				building.AddRange(made);
				return;
			}
			Wake(made, true);
		}

		/// <summary>Awake for the active objects' scripts, then OnEnable for the enabled ones.</summary>
		static void Wake(List<GameObject> made, bool inScriptOrder)
		{
			List<MonoBehaviour> scripts = new List<MonoBehaviour>();
			foreach (GameObject go in made)
			{
				if (!go.isPrefab) foreach (Component c in go.components) if (c is MonoBehaviour) scripts.Add((MonoBehaviour)c);
			}
			if (inScriptOrder) scripts.Sort(CompareOrder);
			foreach (MonoBehaviour mb in scripts) Awaken(mb);
			foreach (MonoBehaviour mb in scripts)
			{
				if (mb.awoken && mb.enabled && !mb.destroyed && mb.go.activeInHierarchy) Call(mb, "OnEnable");
			}
		}

		/// <summary>Marks an object and its children as a template that never runs.</summary>
		public static T MakePrefab<T>(T obj) where T : Object
		{
			GameObject root = obj as GameObject ?? ((Component)(Object)obj).gameObject;
			foreach (Transform t in root.GetComponentsInChildren<Transform>(true))
			{
				t.go.isPrefab = true;
				objects.Remove(t.go);
				foreach (Component c in t.go.components)
				{
					if (c is MonoBehaviour) behaviours.Remove((MonoBehaviour)c);
					simulated.Remove(c);
				}
			}
			return obj;
		}

		// ---------------------------------------------------------------- frames

		public static void Frame()
		{
			frameCount++;
			unscaledTime += FrameTime;
			float dt = FrameTime * timeScale;
			time += dt;

			foreach (Action load in pendingLoads.ToArray())
			{
				pendingLoads.Remove(load);
				load();
			}
			RunStarts();

			fixedAccumulator += dt;
			while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
			{
				fixedAccumulator -= Time.fixedDeltaTime;
				inFixedStep = true;
				CallAll("FixedUpdate");
				Physics.Step();
				inFixedStep = false;
			}

			RunStarts();
			CallAll("Update");
			if (Updated != null) Updated();
			RunInvokes();
			RunCoroutines();
			foreach (Component c in simulated.ToArray())
			{
				Animation anim = c as Animation;
				if (anim != null && anim.enabled && anim.go.activeInHierarchy) anim.Advance(Time.deltaTime);
			}
			CallAll("LateUpdate");

			while (pendingDestroy.Count > 0)
			{
				Object o = pendingDestroy[0];
				pendingDestroy.RemoveAt(0);
				if (o is GameObject) DestroyNow((GameObject)o);
				else RemoveComponent((Component)o);
			}
			Input.EndFrame();
		}

		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / FrameTime);
			for (int i = 0; i < frames && !QuitRequested; i++) Frame();
		}

		/// <summary>Sends OnApplicationPause to every script, as the player does when sent to the background.</summary>
		public static void ApplicationPause(bool paused) { Broadcast("OnApplicationPause", paused); }

		internal static void Quit()
		{
			Broadcast("OnApplicationQuit", null);
			PlayerPrefs.Save();
			QuitRequested = true;
			Print("quit");
		}

		/// <summary>Destroys everything and starts time, input, output and PlayerPrefs over.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (go.transform.parentTransform == null) DestroyNow(go);
			}
			objects.Clear();
			behaviours.Clear();
			simulated.Clear();
			coroutines.Clear();
			invokes.Clear();
			pendingDestroy.Clear();
			pendingLoads.Clear();
			ExecutionOrder.Clear();
			Lines.Clear();
			Errors.Clear();
			time = unscaledTime = fixedAccumulator = levelLoadTime = 0;
			timeScale = 1;
			frameCount = 0;
			loadedLevelName = string.Empty;
			QuitRequested = false;
			Physics.Reset();
			Input.Reset();
			PlayerPrefs.Open(null);
			if (Resetting != null) Resetting();
		}

		// ---------------------------------------------------------------- input hooks

		public static void SetTouches(params Touch[] touches) { Input.touchList = touches; }
		public static void KeyDown(KeyCode key) { Input.Press(key); }
		public static void KeyUp(KeyCode key) { Input.Release(key); }
		public static void SetMouse(bool down, Vector3 position)
		{
			Input.mouseDown = down;
			Input.mousePositionValue = position;
		}

		// ---------------------------------------------------------------- objects

		internal static void Register(GameObject go)
		{
			objects.Add(go);
			if (building != null) building.Add(go);
		}

		static void Attach(GameObject go, Component c)
		{
			c.go = go;
			go.components.Add(c);
			if (go.isPrefab) return;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				mb.order = OrderOf(mb.GetType());
				mb.serial = ++serialCounter;
				int i = behaviours.Count;
				while (i > 0 && behaviours[i - 1].order > mb.order) i--;
				behaviours.Insert(i, mb);
			}
			if (c is Animation || c is Collider || c is ParticleSystem) simulated.Add(c);
		}

		static int OrderOf(Type t)
		{
			for (; t != null; t = t.BaseType)
			{
				int order;
				if (ExecutionOrder.TryGetValue(t, out order)) return order;
			}
			return 0;
		}

		static int CompareOrder(MonoBehaviour a, MonoBehaviour b)
		{
			return a.order != b.order ? a.order.CompareTo(b.order) : a.serial.CompareTo(b.serial);
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				foreach (Type needed in req.types)
				{
					if (Array.Find(go.components.ToArray(), c => needed.IsInstanceOfType(c) && !c.destroyed) == null) AddComponent(go, needed);
				}
			}
			Component comp = (Component)Activator.CreateInstance(type, true);
			Attach(go, comp);
			MonoBehaviour mb = comp as MonoBehaviour;
			if (mb != null && building == null && !go.isPrefab && go.activeInHierarchy)
			{
				Awaken(mb);
				if (mb.enabled && !mb.destroyed) Call(mb, "OnEnable");
			}
			return comp;
		}

		static void Awaken(MonoBehaviour mb)
		{
			if (mb.awoken || mb.destroyed || !mb.go.activeInHierarchy) return;
			mb.awoken = true;
			Call(mb, "Awake");
		}

		internal static void SetActive(GameObject go, bool value)
		{
			if (go.activeSelfFlag == value) return;
			bool was = go.activeInHierarchy;
			go.activeSelfFlag = value;
			ActivityChanged(go, was);
		}

		static void ActivityChanged(GameObject go, bool was)
		{
			bool now = go.activeInHierarchy;
			if (was == now || go.isPrefab || building != null) return;
			Propagate(go.transform, now);
		}

		static void Propagate(Transform t, bool active)
		{
			if (!t.go.activeSelfFlag) return;
			if (active) Wake(new List<GameObject> { t.go }, false);
			else
			{
				foreach (MonoBehaviour mb in t.go.components.FindAll(c => c is MonoBehaviour).ConvertAll(c => (MonoBehaviour)c))
				{
					if (mb.awoken && mb.enabled) Call(mb, "OnDisable");
					StopCoroutines(mb, null);
				}
			}
			foreach (Transform child in t.children.ToArray()) Propagate(child, active);
		}

		internal static void OnEnabledChanged(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null || !mb.awoken || mb.destroyed || !mb.go.activeInHierarchy) return;
			Call(mb, mb.enabled ? "OnEnable" : "OnDisable");
		}

		internal static void SetParent(Transform t, Transform parent)
		{
			Vector3 pos = t.position, scale = t.lossyScale;
			Quaternion rot = t.rotation;
			bool was = t.go.activeInHierarchy;
			t.Attach(parent);
			t.position = pos;
			t.rotation = rot;
			Vector3 ps = parent == null ? Vector3.one : parent.lossyScale;
			if (ps.x != 0 && ps.y != 0 && ps.z != 0) t.localScale = new Vector3(scale.x / ps.x, scale.y / ps.y, scale.z / ps.z);
			ActivityChanged(t.go, was);
		}

		internal static void Destroy(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.destroyed) return;
			if (obj is GameObject || obj is Component)
			{
				if (!pendingDestroy.Contains(obj)) pendingDestroy.Add(obj);
			}
			else obj.destroyed = true;
		}

		static void DestroyNow(GameObject go)
		{
			if (go.destroyed) return;
			foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.go);
			bool active = go.activeInHierarchy;
			foreach (Component c in go.components.ToArray())
			{
				if (c is MonoBehaviour) EndScript((MonoBehaviour)c, active);
			}
			foreach (Component c in go.components)
			{
				c.destroyed = true;
				simulated.Remove(c);
			}
			go.transform.Attach(null);
			go.destroyed = true;
			objects.Remove(go);
		}

		static void EndScript(MonoBehaviour mb, bool active)
		{
			if (mb.awoken)
			{
				if (active && mb.enabled) Call(mb, "OnDisable");
				Call(mb, "OnDestroy");
			}
			StopCoroutines(mb, null);
			invokes.RemoveAll(i => i.target == mb);
			behaviours.Remove(mb);
		}

		static void RemoveComponent(Component c)
		{
			if (c.destroyed) return;
			if (c is MonoBehaviour) EndScript((MonoBehaviour)c, c.go.activeInHierarchy);
			c.destroyed = true;
			c.go.components.Remove(c);
			simulated.Remove(c);
		}

		internal static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components)
				{
					if (type.IsInstanceOfType(c) && !c.destroyed) return c;
				}
			}
			return null;
		}

		internal static GameObject Find(string name)
		{
			return objects.Find(go => go.name == name && go.activeInHierarchy);
		}

		/// <summary>Every live object, in the order it was made.</summary>
		public static GameObject[] AllObjects { get { return objects.ToArray(); } }

		// ---------------------------------------------------------------- Instantiate

		internal static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>();
			List<GameObject> made = new List<GameObject>();
			building = building ?? made;
			bool ownBuild = building == made;
			GameObject copy;
			try
			{
				copy = CopyTree(source.transform, map);
				foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
				{
					if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map, pair.Key is MonoBehaviour);
				}
			}
			finally
			{
				if (ownBuild) building = null;
			}
			copy.name = source.name + "(Clone)";
			copy.transform.localScale = source.transform.localScale;
			copy.transform.position = place ? position : source.transform.position;
			copy.transform.rotation = place ? rotation : source.transform.rotation;
			if (ownBuild) Wake(made, false);
			return (Object)map[original];
		}

		static GameObject CopyTree(Transform source, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(source.go.name);
			go.tag = source.go.tag;
			go.layer = source.go.layer;
			go.activeSelfFlag = source.go.activeSelfFlag;
			map[source.go] = go;
			map[source] = go.transform;
			go.transform.localPosition = source.localPosition;
			go.transform.localRotation = source.localRotation;
			go.transform.localScale = source.localScale;
			foreach (Component c in source.go.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				Attach(go, copy);
				map[c] = copy;
			}
			foreach (Transform child in source.children)
			{
				CopyTree(child, map).transform.Attach(go.transform);
			}
			return go;
		}

		static void CopyFields(object source, object target, Dictionary<object, object> map, bool serializedOnly)
		{
			for (Type t = source.GetType(); t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					if (serializedOnly && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
					f.SetValue(target, CopyValue(f.GetValue(source), map));
				}
			}
		}

		static object CopyValue(object value, Dictionary<object, object> map)
		{
			if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum) return value;
			object mapped;
			if (map.TryGetValue(value, out mapped)) return mapped;
			if (value is Object || value is Delegate) return value;
			Type type = value.GetType();
			if (type.IsArray)
			{
				Array src = (Array)value;
				Array dst = Array.CreateInstance(type.GetElementType(), src.Length);
				for (int i = 0; i < src.Length; i++) dst.SetValue(CopyValue(src.GetValue(i), map), i);
				return dst;
			}
			if (value is IList && type.IsGenericType)
			{
				IList dst = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value) dst.Add(CopyValue(item, map));
				return dst;
			}
			if (type.IsValueType && type.Namespace == "UnityEngine") return value;
			// A plain serializable class (or a struct holding references) is copied field by field.
			object copy = type.IsValueType ? Activator.CreateInstance(type) : Activator.CreateInstance(type, true);
			if (!type.IsValueType) map[value] = copy;
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!f.IsInitOnly) f.SetValue(copy, CopyValue(f.GetValue(value), map));
				}
			}
			return copy;
		}

		// ---------------------------------------------------------------- messages

		static MethodInfo[] Methods(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo[] found;
			if (methodCache.TryGetValue(key, out found)) return found;
			found = new MethodInfo[0];
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
			{
				MethodInfo[] declared = Array.FindAll(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly), m => m.Name == name);
				if (declared.Length > 0)
				{
					found = declared;
					break;
				}
			}
			methodCache[key] = found;
			return found;
		}

		/// <summary>Calls the named method (private too, nearest in the class chain); false when there is none.</summary>
		internal static bool TryInvoke(object target, string name, object arg, bool hasArg, out object result)
		{
			result = null;
			MethodInfo[] candidates = Methods(target.GetType(), name);
			MethodInfo method = Array.Find(candidates, m => m.GetParameters().Length == (hasArg ? 1 : 0))
				?? Array.Find(candidates, m => m.GetParameters().Length == 0);
			if (method == null) return false;
			try
			{
				result = method.Invoke(target, method.GetParameters().Length == 1 ? new[] { arg } : null);
			}
			catch (TargetInvocationException e)
			{
				LogException(e.InnerException);
			}
			return true;
		}

		internal static object Invoke(object target, string name, object arg, bool hasArg)
		{
			object result;
			TryInvoke(target, name, arg, hasArg, out result);
			return result;
		}

		static void Call(MonoBehaviour mb, string message)
		{
			object result;
			TryInvoke(mb, message, null, false, out result);
			if (result is IEnumerator && message == "Start") StartCoroutine(mb, (IEnumerator)result, null);
		}

		static void CallAll(string message)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
			{
				if (mb.started && mb.enabled && !mb.destroyed && mb.go.activeInHierarchy && Methods(mb.GetType(), message).Length > 0) Call(mb, message);
			}
		}

		static void RunStarts()
		{
			for (int pass = 0; pass < 10; pass++)
			{
				bool any = false;
				foreach (MonoBehaviour mb in behaviours.ToArray())
				{
					if (mb.awoken && !mb.started && mb.enabled && !mb.destroyed && mb.go.activeInHierarchy)
					{
						mb.started = any = true;
						Call(mb, "Start");
					}
				}
				if (!any) return;
			}
		}

		static void Broadcast(string message, object arg)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
			{
				if (mb.awoken && !mb.destroyed && mb.go.activeInHierarchy)
				{
					object result;
					TryInvoke(mb, message, arg, arg != null, out result);
				}
			}
		}

		internal static void SendMessage(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
		{
			bool received = false;
			if (go.activeInHierarchy)
			{
				foreach (Component c in go.components.ToArray())
				{
					object result;
					if (c is MonoBehaviour && !c.destroyed && TryInvoke(c, name, value, hasValue, out result)) received = true;
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + name + " has no receiver!");
			}
		}

		internal static void LogException(Exception e)
		{
			Errors.Add(e);
			Print("Exception: " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		// ---------------------------------------------------------------- coroutines and Invoke

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (!owner.go.activeInHierarchy || owner.destroyed)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, routine = routine, name = name };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			c.lastFrame = frameCount;
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e)
			{
				LogException(e);
				more = false;
			}
			if (!more)
			{
				c.done = true;
				coroutines.Remove(c);
				return;
			}
			c.wait = c.routine.Current;
			WaitForSeconds seconds = c.wait as WaitForSeconds;
			if (seconds != null) c.resumeAt = time + seconds.seconds;
		}

		static bool Ready(Coroutine c)
		{
			if (c.wait is WaitForSeconds) return time >= c.resumeAt - 1e-5f;
			if (c.wait is AsyncOperation) return ((AsyncOperation)c.wait).isDone;
			if (c.wait is Coroutine) return ((Coroutine)c.wait).done;
			if (c.wait is WWW) return ((WWW)c.wait).isDone;
			return true;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done || c.lastFrame >= frameCount) continue;
				if (c.owner.destroyed || !c.owner.go.activeInHierarchy)
				{
					c.done = true;
					coroutines.Remove(c);
					continue;
				}
				if (Ready(c)) Step(c);
			}
		}

		internal static void StopCoroutines(MonoBehaviour owner, string name)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.owner == (object)owner && (name == null || c.name == name))
				{
					c.done = true;
					coroutines.Remove(c);
				}
			}
		}

		class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public float at;
		}

		internal static void AddInvoke(MonoBehaviour target, string method, float delay)
		{
			invokes.Add(new Invocation { target = target, method = method, at = time + delay });
		}

		static void RunInvokes()
		{
			foreach (Invocation i in invokes.ToArray())
			{
				if (time < i.at - 1e-5f || !invokes.Contains(i)) continue;
				invokes.Remove(i);
				if (!i.target.destroyed) Invoke(i.target, i.method, null, false);
			}
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string name;
		internal object wait;
		internal float resumeAt;
		internal int lastFrame;
		internal bool done;
	}

	/// <summary>Waits in scaled time.</summary>
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
	}

	/// <summary>Reads local files only ("file://"); other addresses report an error.</summary>
	public sealed class WWW
	{
		readonly int startFrame = Time.frameCount;
		public string error { get; private set; }
		/// <summary>
		/// isDone here turns true on the frame after the object is made, whatever is being loaded.
		/// In Unity, it stays false until the download or cache load has finished.
		/// </summary>
		public bool isDone { get { return Time.frameCount > startFrame; } }

		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			WWW www = new WWW();
			const string scheme = "file://";
			if (!url.StartsWith(scheme)) www.error = "Cannot connect to destination host";
			else if (!File.Exists(url.Substring(scheme.Length))) www.error = "Couldn't open file " + url.Substring(scheme.Length);
			else EngineHost.Print("loaded " + url);
			return www;
		}
	}

	public static class Time
	{
		static float fixedStep = 0.02f;

		/// <summary>A fixed 1/60 s frame, scaled; inside FixedUpdate the fixed step.</summary>
		public static float deltaTime { get { return EngineHost.inFixedStep ? fixedStep : EngineHost.FrameTime * EngineHost.timeScale; } }
		/// <summary>
		/// In this stub, unscaledDeltaTime is always the fixed 1/60 s frame. Unity measures the
		/// real time the last frame took, so there it varies from frame to frame.
		/// </summary>
		public static float unscaledDeltaTime { get { return EngineHost.FrameTime; } }
		public static float fixedDeltaTime { get { return fixedStep; } set { fixedStep = value; } }
		public static float time { get { return EngineHost.time; } }
		/// <summary>
		/// realtimeSinceStartup here grows by exactly 1/60 s for each Frame call and stops between
		/// calls. Unity reads a real clock, which keeps running even when no frames run.
		/// </summary>
		public static float realtimeSinceStartup { get { return EngineHost.unscaledTime; } }
		public static float timeSinceLevelLoad { get { return EngineHost.time - EngineHost.levelLoadTime; } }
		public static int frameCount { get { return EngineHost.frameCount; } }
		public static float timeScale { get { return EngineHost.timeScale; } set { EngineHost.timeScale = value; } }
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
	}

	/// <summary>Input as the host sets it: keys pressed and released, touches, the mouse.</summary>
	public static class Input
	{
		internal static Touch[] touchList = new Touch[0];
		internal static bool mouseDown;
		internal static Vector3 mousePositionValue;
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

		public static Touch[] touches { get { return touchList; } }
		public static Vector3 mousePosition { get { return mousePositionValue; } }
		/// <summary>
		/// Only button 0 can ever be down in this stub. Unity also reports button 1 (right) and
		/// button 2 (middle).
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && mouseDown; }
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }

		internal static void Press(KeyCode key)
		{
			held.Add(key);
			down.Add(key);
		}

		internal static void Release(KeyCode key)
		{
			held.Remove(key);
			up.Add(key);
		}

		internal static void EndFrame()
		{
			down.Clear();
			up.Clear();
		}

		internal static void Reset()
		{
			held.Clear();
			EndFrame();
			touchList = new Touch[0];
			mouseDown = false;
		}
	}

	public static class Application
	{
		/// <summary>
		/// targetFrameRate is only stored in this stub, and frames still come only when the host
		/// calls Frame. In Unity, the player tries to run at that rate.
		/// </summary>
		public static int targetFrameRate { get; set; }
		public static string loadedLevelName { get { return EngineHost.loadedLevelName; } }

		public static void LoadLevel(int index) { LoadLevel(EngineHost.LevelName(index)); }
		public static void LoadLevel(string name) { EngineHost.QueueLoad(name, false, null); }

		/// <summary>The level is built next frame beside what is there.</summary>
		public static AsyncOperation LoadLevelAdditiveAsync(string name)
		{
			AsyncOperation op = new AsyncOperation();
			EngineHost.QueueLoad(name, true, op);
			return op;
		}

		/// <summary>
		/// This stub only prints the address. Unity hands the address to the system, which opens
		/// it, for example in a browser.
		/// </summary>
		public static void OpenURL(string url) { EngineHost.Print("open " + url); }

		/// <summary>Sends OnApplicationQuit, saves PlayerPrefs and ends the run.</summary>
		public static void Quit() { EngineHost.Quit(); }
	}

	public static class Screen
	{
		/// <summary>
		/// width and height are fixed at 1280 by 720 here. Unity returns the real size of the
		/// screen or window, which can change while the game runs.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		/// <summary>
		/// sleepTimeout is only stored in this stub. In Unity, it controls whether the device may
		/// dim and sleep its screen.
		/// </summary>
		public static int sleepTimeout { get; set; }
	}

	public static class Resources
	{
		/// <summary>
		/// This stub unloads nothing and returns an operation that is already finished. In Unity,
		/// the unloading runs over later frames, and isDone becomes true only when it ends.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true, progress = 1 }; }
	}

	public static class Debug
	{
		public static void Log(object message) { EngineHost.Print(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { EngineHost.Print("Warning: " + message); }
		public static void LogError(object message) { EngineHost.Print("Error: " + message); }
	}

	/// <summary>Kept in a file that the host names (none: memory only), so a second run sees the first.</summary>
	public static class PlayerPrefs
	{
		sealed class Store
		{
			public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> Floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
		}

		static Store store = new Store();
		static string path;

		/// <summary>Reads the file at that path (null: start empty, in memory).</summary>
		public static void Open(string file)
		{
			path = file;
			store = file != null && File.Exists(file)
				? System.Text.Json.JsonSerializer.Deserialize<Store>(File.ReadAllText(file))
				: new Store();
		}

		public static bool HasKey(string key)
		{
			return store.Ints.ContainsKey(key) || store.Floats.ContainsKey(key) || store.Strings.ContainsKey(key);
		}

		public static int GetInt(string key, int defaultValue)
		{
			int v;
			return store.Ints.TryGetValue(key, out v) ? v : defaultValue;
		}

		public static string GetString(string key, string defaultValue)
		{
			string v;
			return store.Strings.TryGetValue(key, out v) ? v : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Remove(key);
			store.Ints[key] = value;
		}

		public static void SetString(string key, string value)
		{
			Remove(key);
			store.Strings[key] = value;
		}

		static void Remove(string key)
		{
			store.Ints.Remove(key);
			store.Floats.Remove(key);
			store.Strings.Remove(key);
		}

		public static void Save()
		{
			if (path == null) return;
			string dir = Path.GetDirectoryName(Path.GetFullPath(path));
			Directory.CreateDirectory(dir);
			File.WriteAllText(path, System.Text.Json.JsonSerializer.Serialize(store));
		}
	}
}
