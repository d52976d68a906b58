// Builds scene objects in code, as a Unity scene file would hold them: objects, components and
// their serialized fields, prefabs, clips and materials. Art is blank: materials are plain
// colours, clips have only a name and a length.
using System;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public static class SceneBuilder
{
	/// <summary>Pixels to world units under a UI root, as NGUI's root scales them.</summary>
	public const float UIScale = 2f / 720f;

	public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
		return go;
	}

	public static GameObject Obj(string name, GameObject parent, float x = 0, float y = 0, float z = 0)
	{
		return Obj(name, parent.transform, x, y, z);
	}

	public static T Add<T>(this GameObject go) where T : Component { return go.AddComponent<T>(); }

	/// <summary>Sets a serialized field (private too, in the class chain) or a property.</summary>
	public static T Set<T>(this T target, string member, object value)
	{
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		for (Type t = target.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(member, flags);
			if (f != null)
			{
				f.SetValue(target, value);
				return target;
			}
			PropertyInfo p = t.GetProperty(member, flags);
			if (p != null && p.CanWrite)
			{
				p.SetValue(target, value);
				return target;
			}
		}
		throw new MissingMemberException(target.GetType().Name, member);
	}

	public static object Get(object target, string member)
	{
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		for (Type t = target.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(member, flags);
			if (f != null) return f.GetValue(target);
		}
		throw new MissingMemberException(target.GetType().Name, member);
	}

	public static T Prefab<T>(T obj) where T : Object { return EngineHost.MakePrefab(obj); }

	public static BoxCollider Box(this GameObject go, float size = 1, bool trigger = false)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = Vector3.one * size;
		box.isTrigger = trigger;
		return box;
	}

	public static ParticleSystem Particles(GameObject go, bool playOnAwake)
	{
		ParticleSystem particles = go.AddComponent<ParticleSystem>();
		particles.playOnAwake = playOnAwake;
		return particles;
	}

	public static AudioClip Sound(string name, float length = 0.5f) { return new AudioClip(name, length); }

	public static AnimationClip Clip(string name, float length) { return new AnimationClip(name, length); }

	/// <summary>An Animation holding these clips, the first as its default.</summary>
	public static Animation Anim(this GameObject go, params AnimationClip[] clips)
	{
		Animation anim = go.AddComponent<Animation>();
		foreach (AnimationClip clip in clips) anim.AddClip(clip, clip.name);
		if (clips.Length > 0) anim.clip = clips[0];
		return anim;
	}

	public static Material Mat(string name, Color color)
	{
		Material m = new Material();
		m.name = name;
		m.color = color;
		return m;
	}

	public static Renderer Rend(this GameObject go, Material material)
	{
		Renderer r = go.AddComponent<Renderer>();
		r.sharedMaterial = material;
		return r;
	}

	public static Camera Cam(this GameObject go, bool orthographic = false, float size = 5, string tag = "Untagged")
	{
		Camera cam = go.AddComponent<Camera>();
		cam.orthographic = orthographic;
		cam.orthographicSize = size;
		go.tag = tag;
		return cam;
	}

	public static AnimationCurve Curve(params float[] timeValuePairs)
	{
		Keyframe[] keys = new Keyframe[timeValuePairs.Length / 2];
		for (int i = 0; i < keys.Length; i++) keys[i] = new Keyframe(timeValuePairs[2 * i], timeValuePairs[2 * i + 1]);
		return new AnimationCurve(keys);
	}

	/// <summary>A UI root far from the world, with its orthographic camera as the child "Camera".</summary>
	public static GameObject UIRootObj(string name, out Camera camera)
	{
		GameObject root = Obj(name, (Transform)null, 0, 1000, 0);
		root.transform.localScale = Vector3.one * UIScale;
		root.Add<UIRoot>();
		GameObject camObj = Obj("Camera", root, 0, 0, -1000);
		camera = camObj.Cam(true, 1);
		return root;
	}

	/// <summary>A UI button: a sprite with a collider, placed in pixels.</summary>
	public static GameObject Button(string name, Transform parent, float x, float y)
	{
		GameObject go = Obj(name, parent, x, y);
		go.Add<UISprite>();
		go.Box(100);
		return go;
	}
}
