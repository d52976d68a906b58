// The example host's commands: it does what the engine and the player's fingers do, no more.
//   wait S               run S seconds
//   key K                press and release the KeyCode K
//   tap NAME             a UI object gets OnPress(true), OnClick, OnPress(false) with UICamera's
//                        touch set; any other object is touched at its screen point
//   drag NAME TARGET [S] press NAME, move to TARGET's screen point over S seconds, release
//   slider V             move the shown UISlider to V
// A NAME may end in #n for the n-th active object of that name (copies share a name).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class Host
{
	/// <summary>Runs one command line; false when it could not be understood.</summary>
	public static bool Command(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#")) return true;
		try
		{
			switch (words[0])
			{
				case "wait": EngineHost.Run(Number(words[1])); return true;
				case "key": Key((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true)); return true;
				case "tap": return Tap(words[1]);
				case "drag": return Drag(words[1], words[2], words.Length > 3 ? Number(words[3]) : 0.5f);
				case "slider": return Slider(Number(words[1]));
			}
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
		{
		}
		EngineHost.Print("? " + line.Trim());
		return false;
	}

	static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

	public static void Key(KeyCode key)
	{
		EngineHost.KeyDown(key);
		EngineHost.Frame();
		EngineHost.KeyUp(key);
		EngineHost.Frame();
	}

	/// <summary>The n-th active object named NAME (or NAME(Clone)), for NAME#n.</summary>
	public static GameObject Find(string spec)
	{
		string name = spec;
		int n = 1, hash = spec.LastIndexOf('#');
		if (hash > 0 && int.TryParse(spec.Substring(hash + 1), out n)) name = spec.Substring(0, hash);
		else n = 1;
		foreach (GameObject go in EngineHost.AllObjects)
		{
			if (go.activeInHierarchy && (go.name == name || go.name == name + "(Clone)") && --n == 0) return go;
		}
		EngineHost.Print("no object " + spec);
		return null;
	}

	static Camera UICameraOf(GameObject go)
	{
		Transform root = go.transform.root;
		return root.GetComponent<UIRoot>() == null ? null : root.GetComponentInChildren<Camera>();
	}

	/// <summary>Where the player sees an object: through its UI root's camera, else the main camera.</summary>
	public static Vector3 ScreenPoint(GameObject go)
	{
		Camera cam = UICameraOf(go) ?? Camera.main;
		Vector3 p = cam.WorldToScreenPoint(go.transform.position);
		return new Vector3(p.x, p.y, 0);
	}

	/// <summary>NGUI delivers touches only to objects whose collider is on.</summary>
	static bool TakesTouches(GameObject go)
	{
		Collider c = go.GetComponent<Collider>();
		if (c != null && c.enabled) return true;
		EngineHost.Print(go.name + " takes no touches now");
		return false;
	}

	static void Press(GameObject go, Vector3 screen, bool down)
	{
		UICamera.MouseOrTouch touch = UICamera.GetTouch(0);
		touch.pos = screen;
		UICamera.currentTouchID = 0;
		UICamera.currentTouch = touch;
		go.SendMessage("OnPress", down, SendMessageOptions.DontRequireReceiver);
	}

	public static bool Tap(string name)
	{
		GameObject go = Find(name);
		if (go == null) return false;
		Vector3 screen = ScreenPoint(go);
		if (UICameraOf(go) != null)
		{
			if (!TakesTouches(go)) return false;
			Press(go, screen, true);
			go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
			Press(go, screen, false);
			EngineHost.Frame();
			return true;
		}
		EngineHost.SetTouches(new Touch { fingerId = 0, position = screen });
		EngineHost.Frame();
		EngineHost.SetTouches();
		EngineHost.Frame();
		return true;
	}

	public static bool Drag(string name, string targetName, float seconds)
	{
		GameObject go = Find(name), target = Find(targetName);
		if (go == null || target == null) return false;
		Vector3 from = ScreenPoint(go), to = ScreenPoint(target);
		int frames = Math.Max(1, (int)Math.Round(seconds / EngineHost.FrameTime));
		bool ui = UICameraOf(go) != null;
		if (ui)
		{
			if (!TakesTouches(go)) return false;
			Press(go, from, true);
		}
		for (int i = 0; i <= frames; i++)
		{
			Vector3 p = Vector3.Lerp(from, to, (float)i / frames);
			if (ui) UICamera.GetTouch(0).pos = p;
			else EngineHost.SetTouches(new Touch { fingerId = 0, position = p });
			EngineHost.Frame();
		}
		if (ui) Press(go, to, false);
		else EngineHost.SetTouches();
		EngineHost.Frame();
		return true;
	}

	/// <summary>The first active slider takes the value, unless it ignores input or its collider is off.</summary>
	public static bool Slider(float value)
	{
		foreach (GameObject go in EngineHost.AllObjects)
		{
			UISlider slider = go.activeInHierarchy ? go.GetComponent<UISlider>() : null;
			if (slider == null) continue;
			Collider c = slider.GetComponent<Collider>();
			if (slider.ignoreInput || (c != null && !c.enabled))
			{
				EngineHost.Print("the slider takes no input now");
				return false;
			}
			slider.value = value;
			EngineHost.Frame();
			return true;
		}
		EngineHost.Print("no slider shown");
		return false;
	}

	/// <summary>Time, loaded level, each scene controller's done flag, the main camera's place, coins;
	/// the map's unlocked destinations while it is open.</summary>
	public static string Status()
	{
		StringBuilder s = new StringBuilder();
		s.AppendFormat(CultureInfo.InvariantCulture, "status t={0:F2} level={1}", Time.time, Application.loadedLevelName);
		List<string> scenes = new List<string>();
		foreach (GameObject go in EngineHost.AllObjects)
		{
			BaseSceneController scene = go.GetComponent<BaseSceneController>();
			if (scene != null) scenes.Add(scene.GetType().Name + (scene.IsDone ? ":done" : ":running"));
		}
		s.Append(" scenes=").Append(scenes.Count == 0 ? "-" : string.Join(",", scenes));
		if (Camera.main != null) s.Append(" camera=").Append(Camera.main.transform.position);
		s.Append(" coins=").Append(GeneralDataManager.Instance == null ? "-" : GeneralDataManager.Instance.NumCoins.ToString());
		UIMapPanelController map = UIMapPanelController.Instance;
		if (map != null && map.IsMapActive)
		{
			List<string> unlocked = new List<string>();
			foreach (UIMapDestination d in map.GetComponentsInChildren<UIMapDestination>(true)) if (d.IsUnlocked) unlocked.Add(d.SceneName);
			s.Append(" map=open unlocked=").Append(unlocked.Count == 0 ? "-" : string.Join(",", unlocked));
		}
		return s.ToString();
	}
}
