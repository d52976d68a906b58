// Stand-in for the GoKit tween library (Go, GoTween, GoTweenConfig, GoTweenChain, GoSpline and
// its enums), written from the calls the game makes: tweens that the engine's frame loop advances
// and that really move their targets, with easing, delay, iterations, ping-pong and handlers.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public enum GoEaseType { Linear, SineIn, SineOut, SineInOut, QuadIn, CubicIn, CubicOut, ExpoIn, ExpoOut, ExpoInOut, ElasticOut, BackOut, BackInOut, BounceOut }
public enum GoLoopType { RestartFromBeginning, PingPong }
public enum GoLookAtType { None, NextPathNode, TargetTransform }
public enum GoShakeType { Position = 1 }
public enum GoUpdateType { Update, TimeScaleIndependentUpdate }

public static class Go
{
	static readonly List<AbstractGoTween> tweens = new List<AbstractGoTween>();

	static Go()
	{
		EngineHost.Updated += Update;
		EngineHost.Resetting += tweens.Clear;
	}

	public static GoTween to(object target, float duration, GoTweenConfig config)
	{
		GoTween tween = new GoTween(target, duration, config);
		Add(tween);
		return tween;
	}

	/// <summary>Runs from the config's values to the target's current ones.</summary>
	public static GoTween from(object target, float duration, GoTweenConfig config)
	{
		GoTween tween = new GoTween(target, duration, config, true);
		Add(tween);
		return tween;
	}

	public static void killAllTweensWithTarget(object target)
	{
		tweens.RemoveAll(t => t is GoTween && ReferenceEquals(((GoTween)t).target, target));
	}

	internal static void Add(AbstractGoTween tween)
	{
		if (!tweens.Contains(tween)) tweens.Add(tween);
	}

	static void Update()
	{
		foreach (AbstractGoTween tween in tweens.ToArray())
		{
			if (!tweens.Contains(tween)) continue;
			float dt = tween.updateType == GoUpdateType.TimeScaleIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime;
			if (!tween.Advance(dt)) tweens.Remove(tween);
		}
	}

	internal static float Ease(GoEaseType ease, float t)
	{
		const float s = 1.70158f;
		switch (ease)
		{
			case GoEaseType.SineIn: return 1 - Mathf.Cos(t * Mathf.PI / 2);
			case GoEaseType.SineOut: return Mathf.Sin(t * Mathf.PI / 2);
			case GoEaseType.SineInOut: return -0.5f * (Mathf.Cos(Mathf.PI * t) - 1);
			case GoEaseType.QuadIn: return t * t;
			case GoEaseType.CubicIn: return t * t * t;
			case GoEaseType.CubicOut: return (t - 1) * (t - 1) * (t - 1) + 1;
			case GoEaseType.ExpoIn: return t <= 0 ? 0 : Mathf.Pow(2, 10 * (t - 1));
			case GoEaseType.ExpoOut: return t >= 1 ? 1 : 1 - Mathf.Pow(2, -10 * t);
			case GoEaseType.ExpoInOut:
				if (t <= 0 || t >= 1) return t <= 0 ? 0 : 1;
				return t < 0.5f ? 0.5f * Mathf.Pow(2, 10 * (2 * t - 1)) : 0.5f * (2 - Mathf.Pow(2, -10 * (2 * t - 1)));
			case GoEaseType.ElasticOut:
				if (t <= 0 || t >= 1) return t <= 0 ? 0 : 1;
				return Mathf.Pow(2, -10 * t) * Mathf.Sin((t - 0.075f) * (2 * Mathf.PI) / 0.3f) + 1;
			case GoEaseType.BackOut: return (t - 1) * (t - 1) * ((s + 1) * (t - 1) + s) + 1;
			case GoEaseType.BackInOut:
				float s2 = s * 1.525f, u = t * 2;
				if (u < 1) return 0.5f * (u * u * ((s2 + 1) * u - s2));
				u -= 2;
				return 0.5f * (u * u * ((s2 + 1) * u + s2) + 2);
			case GoEaseType.BounceOut:
				if (t < 1 / 2.75f) return 7.5625f * t * t;
				if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
				if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
				t -= 2.625f / 2.75f;
				return 7.5625f * t * t + 0.984375f;
			default: return t;
		}
	}
}

public abstract class AbstractGoTween
{
	internal GoUpdateType updateType;
	internal bool paused;

	public void pause() { paused = true; }

	/// <summary>Starts over from that time and plays, also after it had completed.</summary>
	public void goToAndPlay(float time)
	{
		// The time argument is ignored here: the tween always starts over from zero. GoKit's
		// goToAndPlay instead jumps to the given time before playing.
		Restart();
		paused = false;
		Go.Add(this);
	}

	internal abstract void Restart();

	/// <summary>False once complete.</summary>
	internal abstract bool Advance(float deltaTime);
}

public class GoTween : AbstractGoTween
{
	internal readonly object target;
	readonly float duration, delay;
	readonly int iterations;
	readonly GoLoopType loopType;
	readonly GoEaseType easeType;
	readonly bool isFrom;
	readonly List<GoTweenConfig.Property> properties = new List<GoTweenConfig.Property>();
	Action<AbstractGoTween> onComplete, onIterationStart;
	float delayLeft, elapsed;
	int iteration;
	bool prepared;

	public GoTween(object target, float duration, GoTweenConfig config) : this(target, duration, config, false) { }

	internal GoTween(object target, float duration, GoTweenConfig config, bool isFrom)
	{
		// Settings are copied now: configs are reused and changed between tweens.
		this.target = target;
		this.duration = Mathf.Max(duration, 1e-4f);
		this.isFrom = isFrom;
		delay = config.delay;
		iterations = config.iterations;
		loopType = config.loopType;
		easeType = config.easeType;
		updateType = config.updateType;
		onComplete = config.onCompleteHandler;
		onIterationStart = config.onIterationStartHandler;
		foreach (GoTweenConfig.Property p in config.properties) properties.Add(p.Copy());
		Restart();
		if (isFrom) Prepare();
	}

	public GoTween setOnCompleteHandler(Action<AbstractGoTween> handler)
	{
		onComplete += handler;
		return this;
	}

	internal override void Restart()
	{
		delayLeft = delay;
		elapsed = 0;
		iteration = 0;
		prepared = isFrom && prepared;
	}

	void Prepare()
	{
		prepared = true;
		foreach (GoTweenConfig.Property p in properties) p.Prepare(target, isFrom);
		Apply(0);
	}

	void Apply(float t)
	{
		float eased = Go.Ease(easeType, t);
		foreach (GoTweenConfig.Property p in properties) p.Apply(target, eased, t);
	}

	internal override bool Advance(float deltaTime)
	{
		UnityEngine.Object unityTarget = target as UnityEngine.Object;
		if (!ReferenceEquals(unityTarget, null) && unityTarget == null) return false;
		if (paused) return true;
		if (delayLeft > 0)
		{
			delayLeft -= deltaTime;
			if (delayLeft > 0) return true;
			deltaTime = -delayLeft;
		}
		if (!prepared)
		{
			Prepare();
			if (onIterationStart != null) onIterationStart(this);
		}
		elapsed += deltaTime;
		while (elapsed >= duration)
		{
			if (iterations >= 0 && iteration + 1 >= iterations)
			{
				Apply(Forward ? 1 : 0);
				if (onComplete != null) onComplete(this);
				return false;
			}
			elapsed -= duration;
			iteration++;
			if (onIterationStart != null) onIterationStart(this);
		}
		float t = elapsed / duration;
		Apply(Forward ? t : 1 - t);
		return true;
	}

	bool Forward { get { return loopType != GoLoopType.PingPong || iteration % 2 == 0; } }
}

/// <summary>Plays its tweens one after another.</summary>
public class GoTweenChain : AbstractGoTween
{
	readonly List<AbstractGoTween> items = new List<AbstractGoTween>();
	int index;

	public GoTweenChain append(AbstractGoTween tween)
	{
		items.Add(tween);
		return this;
	}

	internal override void Restart()
	{
		index = 0;
		foreach (AbstractGoTween item in items) item.Restart();
	}

	internal override bool Advance(float deltaTime)
	{
		if (paused) return true;
		while (index < items.Count)
		{
			if (items[index].Advance(deltaTime)) return true;
			index++;
			deltaTime = 0;
		}
		return false;
	}
}

public class GoTweenConfig
{
	internal readonly List<Property> properties = new List<Property>();
	internal float delay;
	internal int iterations = 1;
	internal GoLoopType loopType;
	internal GoEaseType easeType = GoEaseType.Linear;
	internal GoUpdateType updateType;
	internal Action<AbstractGoTween> onCompleteHandler;
	public Action<AbstractGoTween> onIterationStartHandler;

	GoTweenConfig With(Property p)
	{
		properties.Add(p);
		return this;
	}

	public GoTweenConfig position(Vector3 endValue, bool isRelative = false)
	{
		return With(new VectorProperty(endValue, isRelative, t => ((Transform)t).position, (t, v) => ((Transform)t).position = v));
	}

	public GoTweenConfig localPosition(Vector3 endValue, bool isRelative = false)
	{
		return With(new VectorProperty(endValue, isRelative, t => ((Transform)t).localPosition, (t, v) => ((Transform)t).localPosition = v));
	}

	public GoTweenConfig scale(float endValue, bool isRelative = false) { return scale(Vector3.one * endValue, isRelative); }

	public GoTweenConfig scale(Vector3 endValue, bool isRelative = false)
	{
		return With(new VectorProperty(endValue, isRelative, t => ((Transform)t).localScale, (t, v) => ((Transform)t).localScale = v));
	}

	public GoTweenConfig vector3Prop(string propertyName, Vector3 endValue, bool isRelative = false)
	{
		return With(new VectorProperty(endValue, isRelative, t => (Vector3)Member.Get(t, propertyName), (t, v) => Member.Set(t, propertyName, v)));
	}

	public GoTweenConfig rotation(Vector3 endValue, bool isRelative = false)
	{
		return With(new RotationProperty(Quaternion.Euler(endValue), isRelative, false));
	}

	public GoTweenConfig localRotation(Vector3 endValue, bool isRelative = false)
	{
		return With(new RotationProperty(Quaternion.Euler(endValue), isRelative, true));
	}

	public GoTweenConfig localRotation(Quaternion endValue, bool isRelative = false)
	{
		return With(new RotationProperty(endValue, isRelative, true));
	}

	public GoTweenConfig positionPath(GoSpline path, bool isRelative = false, GoLookAtType lookAtType = GoLookAtType.None, Transform lookTarget = null)
	{
		return With(new PathProperty(path, isRelative, lookAtType, lookTarget));
	}

	public GoTweenConfig shake(Vector3 shakeMagnitude, GoShakeType shakeType = GoShakeType.Position, int frameMod = 1, bool useLocalProperties = false)
	{
		return With(new ShakeProperty(shakeMagnitude, frameMod, useLocalProperties));
	}

	public GoTweenConfig floatProp(string propertyName, float endValue, bool isRelative = false)
	{
		return With(new FloatProperty(propertyName, endValue, isRelative));
	}

	public GoTweenConfig colorProp(string propertyName, Color endValue, bool isRelative = false)
	{
		// isRelative is ignored in this stub, so the end colour is always absolute. In GoKit, a
		// relative colour tween adds the value to the current colour.
		return With(new ColorProperty(endValue, t => (Color)Member.Get(t, propertyName), (t, c) => Member.Set(t, propertyName, c)));
	}

	public GoTweenConfig materialColor(Color endValue, string colorName = "_Color")
	{
		return With(new ColorProperty(endValue, t => ((Material)t).GetColor(colorName), (t, c) => ((Material)t).SetColor(colorName, c)));
	}

	public GoTweenConfig setDelay(float seconds)
	{
		delay = seconds;
		return this;
	}

	/// <summary>-1 repeats for ever.</summary>
	public GoTweenConfig setIterations(int iterations, GoLoopType loopType = GoLoopType.RestartFromBeginning)
	{
		this.iterations = iterations;
		this.loopType = loopType;
		return this;
	}

	public GoTweenConfig setEaseType(GoEaseType easeType)
	{
		this.easeType = easeType;
		return this;
	}

	public GoTweenConfig setUpdateType(GoUpdateType updateType)
	{
		this.updateType = updateType;
		return this;
	}

	public GoTweenConfig onComplete(Action<AbstractGoTween> onComplete)
	{
		onCompleteHandler += onComplete;
		return this;
	}

	static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }

	/// <summary>A property or field set by name through reflection.</summary>
	static class Member
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		public static object Get(object target, string name)
		{
			PropertyInfo p = target.GetType().GetProperty(name, Flags);
			return p != null ? p.GetValue(target) : target.GetType().GetField(name, Flags).GetValue(target);
		}

		public static void Set(object target, string name, object value)
		{
			PropertyInfo p = target.GetType().GetProperty(name, Flags);
			if (p != null) p.SetValue(target, value);
			else target.GetType().GetField(name, Flags).SetValue(target, value);
		}
	}

	internal abstract class Property
	{
		/// <summary>A fresh copy for one tween; start values are its own.</summary>
		public Property Copy() { return (Property)MemberwiseClone(); }
		public abstract void Prepare(object target, bool isFrom);
		public abstract void Apply(object target, float eased, float linear);
	}

	sealed class VectorProperty : Property
	{
		readonly Vector3 value;
		readonly bool relative;
		readonly Func<object, Vector3> get;
		readonly Action<object, Vector3> set;
		Vector3 start, end;

		public VectorProperty(Vector3 value, bool relative, Func<object, Vector3> get, Action<object, Vector3> set)
		{
			this.value = value;
			this.relative = relative;
			this.get = get;
			this.set = set;
		}

		public override void Prepare(object target, bool isFrom)
		{
			Vector3 current = get(target), other = relative ? current + value : value;
			start = isFrom ? other : current;
			end = isFrom ? current : other;
		}

		public override void Apply(object target, float eased, float linear) { set(target, Lerp(start, end, eased)); }
	}

	sealed class RotationProperty : Property
	{
		readonly Quaternion value;
		readonly bool relative, local;
		Quaternion start, end;

		public RotationProperty(Quaternion value, bool relative, bool local)
		{
			this.value = value;
			this.relative = relative;
			this.local = local;
		}

		public override void Prepare(object target, bool isFrom)
		{
			// isFrom is ignored for rotations, so a from-tween still turns from the current
			// rotation to the given one. GoKit's from-tweens run from the given value back to the
			// current one.
			Transform t = (Transform)target;
			start = local ? t.localRotation : t.rotation;
			end = relative ? start * value : value;
		}

		public override void Apply(object target, float eased, float linear)
		{
			Transform t = (Transform)target;
			Quaternion q = eased >= 1 ? end : Quaternion.Slerp(start, end, eased);
			if (local) t.localRotation = q;
			else t.rotation = q;
		}
	}

	sealed class PathProperty : Property
	{
		readonly GoSpline path;
		readonly bool relative;
		readonly GoLookAtType lookAtType;
		readonly Transform lookTarget;
		Vector3 offset;

		public PathProperty(GoSpline path, bool relative, GoLookAtType lookAtType, Transform lookTarget)
		{
			this.path = path;
			this.relative = relative;
			this.lookAtType = lookAtType;
			this.lookTarget = lookTarget;
		}

		public override void Prepare(object target, bool isFrom)
		{
			path.buildPath();
			offset = relative ? ((Transform)target).position : Vector3.zero;
		}

		public override void Apply(object target, float eased, float linear)
		{
			Transform t = (Transform)target;
			t.position = path.getPointOnPath(eased) + offset;
			if (lookAtType == GoLookAtType.TargetTransform && lookTarget != null) t.LookAt(lookTarget);
			else if (lookAtType == GoLookAtType.NextPathNode) t.LookAt(path.getPointOnPath(eased + 0.01f) + offset, Vector3.up);
		}
	}

	sealed class ShakeProperty : Property
	{
		readonly Vector3 magnitude;
		readonly int frameMod;
		readonly bool local;
		Vector3 origin;
		int calls;

		public ShakeProperty(Vector3 magnitude, int frameMod, bool local)
		{
			this.magnitude = magnitude;
			this.frameMod = Math.Max(1, frameMod);
			this.local = local;
		}

		public override void Prepare(object target, bool isFrom)
		{
			Transform t = (Transform)target;
			origin = local ? t.localPosition : t.position;
		}

		/// <summary>Random offsets that die down; the end puts the target back.</summary>
		public override void Apply(object target, float eased, float linear)
		{
			Transform t = (Transform)target;
			Vector3 p = origin;
			if (linear < 1 && calls++ % frameMod == 0) p += Vector3.Scale(UnityEngine.Random.insideUnitSphere, magnitude) * (1 - linear);
			else if (linear < 1) return;
			if (local) t.localPosition = p;
			else t.position = p;
		}
	}

	sealed class FloatProperty : Property
	{
		readonly string name;
		readonly float value;
		readonly bool relative;
		float start, end;

		public FloatProperty(string name, float value, bool relative)
		{
			this.name = name;
			this.value = value;
			this.relative = relative;
		}

		public override void Prepare(object target, bool isFrom)
		{
			float current = (float)Member.Get(target, name), other = relative ? current + value : value;
			start = isFrom ? other : current;
			end = isFrom ? current : other;
		}

		public override void Apply(object target, float eased, float linear) { Member.Set(target, name, start + (end - start) * eased); }
	}

	sealed class ColorProperty : Property
	{
		readonly Color value;
		readonly Func<object, Color> get;
		readonly Action<object, Color> set;
		Color start, end;

		public ColorProperty(Color value, Func<object, Color> get, Action<object, Color> set)
		{
			this.value = value;
			this.get = get;
			this.set = set;
		}

		public override void Prepare(object target, bool isFrom)
		{
			start = isFrom ? value : get(target);
			end = isFrom ? get(target) : value;
		}

		public override void Apply(object target, float eased, float linear)
		{
			set(target, new Color(start.r + (end.r - start.r) * eased, start.g + (end.g - start.g) * eased, start.b + (end.b - start.b) * eased, start.a + (end.a - start.a) * eased));
		}
	}
}

/// <summary>A path through its nodes: straight segments, or a Catmull-Rom curve through every node,
/// walked at an even speed once built.</summary>
public class GoSpline
{
	const int Samples = 200;
	readonly Vector3[] nodes;
	readonly bool straight;
	Vector3[] points;
	float[] lengths;

	public GoSpline(Vector3[] nodes, bool useStraightLines = false)
	{
		this.nodes = nodes;
		straight = useStraightLines || nodes.Length < 3;
	}

	public void buildPath()
	{
		if (points != null) return;
		points = new Vector3[Samples + 1];
		lengths = new float[Samples + 1];
		for (int i = 0; i <= Samples; i++)
		{
			points[i] = Raw((float)i / Samples);
			if (i > 0) lengths[i] = lengths[i - 1] + Vector3.Distance(points[i - 1], points[i]);
		}
	}

	public Vector3 getPointOnPath(float t)
	{
		buildPath();
		float total = lengths[Samples], d = Mathf.Clamp01(t) * total;
		if (total <= 0) return points[0];
		int i = Array.BinarySearch(lengths, d);
		if (i >= 0) return points[i];
		i = ~i;
		if (i > Samples) return points[Samples];
		float seg = lengths[i] - lengths[i - 1];
		return Vector3.Lerp(points[i - 1], points[i], seg > 0 ? (d - lengths[i - 1]) / seg : 0);
	}

	Vector3 Raw(float u)
	{
		int segments = nodes.Length - 1;
		if (segments < 1) return nodes[0];
		float f = u * segments;
		int s = Math.Min((int)f, segments - 1);
		float t = f - s;
		if (straight) return Vector3.Lerp(nodes[s], nodes[s + 1], t);
		Vector3 p0 = nodes[Math.Max(s - 1, 0)], p1 = nodes[s], p2 = nodes[s + 1], p3 = nodes[Math.Min(s + 2, segments)];
		float t2 = t * t, t3 = t2 * t;
		return (p1 * 2f + (p2 - p0) * t + (p0 * 2f - p1 * 5f + p2 * 4f - p3) * t2 + (-p0 + p1 * 3f - p2 * 3f + p3) * t3) * 0.5f;
	}
}
