// Stand-in of the Unity engine: the Driver, the handle through which the host and the tests run the engine.
// Members:
//   Reset()                                  wipe all objects, time, input, prefs (memory), scenes, resources, errors
//   AddScene(name, builder) / LoadScene(name) register a scene builder / load a scene now (first scene)
//   AddResource(path, asset) / Prefab(name)  register a Resources asset / make a GameObject outside the scene (a prefab)
//                                            (prefab children: new GameObject, SetParent(prefab.transform, false), then add components)
//   Step(frames = 1) / Run(seconds)          run frames of 1/30 s
//   TouchDown(p) / TouchMove(p) / TouchUp() / Tap(p) / Swipe(from, to, steps)  queue touch input (one event a frame)
//   ScreenPoint(go) / TapObject(go) / HoldObject(go)  screen point of an object through the camera that sees it; tap / hold it
//   Back()                                   queue the Escape key (the hardware back button)
//   Pause(paused)                            OnApplicationPause(paused) on every active component
//   ClickGui(text) / ClickButton(name)       click an OnGUI button drawn last frame / invoke a UI Button's onClick
//   Screen(touchableType = null)             what a camera shows within the screen: texts, touchables, UI buttons; OnGUI buttons
//   Find(name, includeInactive = false)      an object by name
//   LastPlayed(source) / Quit / Errors / Verbose / Seed(n)
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class Driver
	{
		public struct Item
		{
			public string Kind, Name, Text;
			public override string ToString() => Kind + " " + Name + (Text != null ? ": " + Text.Replace("\n", "\\n") : "");
		}

		public static readonly List<string> Errors = new List<string>();
		public static bool Verbose;
		public static bool Quit => Application.hasQuit;
		static Type touchable;

		public static void Reset()
		{
			Engine.Reset();
			Time.Reset();
			Input.Reset();
			PlayerPrefs.Reset();
			Application.Reset();
			Resources.Reset();
			Physics.Reset();
			GUI.lastButtons = new List<string>();
			GUI.click = null;
			Errors.Clear();
		}
		public static void Seed(int seed) => Random.InitState(seed);

		public static void AddScene(string name, Action builder) => Application.scenes[name] = builder;
		public static void LoadScene(string name) => Engine.LoadScene(name);
		public static void AddResource(string path, Object asset)
		{
			if (asset is GameObject go && !go.asset)
			{
				bool was = go.activeInHierarchy;
				go.asset = true;
				Engine.ActiveChanged(go, was);
			}
			Resources.assets[path] = asset;
		}
		public static GameObject Prefab(string name) => new GameObject(name) { asset = true };

		public static void Step(int frames = 1) { for (int i = 0; i < frames; i++) Engine.Frame(); }
		public static void Run(float seconds) => Step(Math.Max(1, (int)Math.Round(seconds / Time.step)));

		public static void TouchDown(Vector2 p) => Input.Down(p);
		public static void TouchMove(Vector2 p) => Input.Move(p);
		public static void TouchUp() => Input.Up();
		public static void Tap(Vector2 p) { Input.Down(p); Input.Up(); }
		public static void Swipe(Vector2 from, Vector2 to, int steps = 5)
		{
			Input.Down(from);
			for (int i = 1; i <= steps; i++) Input.Move(from + (to - from) * ((float)i / steps));
			Input.Up();
		}
		public static void Back() => Input.Key(KeyCode.Escape);

		public static Vector2? ScreenPoint(GameObject go)
		{
			Collider col = go.GetComponent<Collider>();
			Vector3 w = col != null ? col.bounds.center : go.transform.position;
			Camera best = null;
			foreach (Camera c in Object.FindObjectsOfType<Camera>())
			{
				if (!c.enabled || (c.cullingMask & (1 << go.layer)) == 0) continue;
				Vector3 s = c.WorldToScreenPoint(w);
				if (s.z < 0 || s.x < 0 || s.y < 0 || s.x > UnityEngine.Screen.width || s.y > UnityEngine.Screen.height) continue;
				if (best == null || (c.orthographic && !best.orthographic) || (c.orthographic == best.orthographic && c.depth > best.depth)) best = c;
			}
			return best == null ? (Vector2?)null : (Vector2)best.WorldToScreenPoint(w);
		}
		public static bool TapObject(GameObject go)
		{
			Vector2? p = ScreenPoint(go);
			if (p != null) Tap(p.Value);
			return p != null;
		}
		public static bool HoldObject(GameObject go)
		{
			Vector2? p = ScreenPoint(go);
			if (p != null) TouchDown(p.Value);
			return p != null;
		}

		public static void Pause(bool paused)
		{
			foreach (GameObject go in Engine.Live())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (c is MonoBehaviour mb && !mb.destroyed) Engine.Call(mb, "OnApplicationPause", paused, true);
		}

		public static bool ClickGui(string text)
		{
			if (!GUI.lastButtons.Contains(text)) return false;
			GUI.click = text;
			return true;
		}
		public static bool ClickButton(string name)
		{
			GameObject go = Find(name);
			Button b = go?.GetComponent<Button>();
			if (b == null || !b.isActiveAndEnabled) return false;
			b.onClick.Invoke();
			return true;
		}

		public static List<Item> Screen(Type touchableType = null)
		{
			touchableType ??= touchable ??= AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType("Touchable")).FirstOrDefault(t => t != null);
			var r = new List<Item>();
			foreach (GameObject go in Engine.Live())
			{
				if (!go.activeInHierarchy || ScreenPoint(go) == null) continue;
				foreach (Component c in go.components)
				{
					if (c is TextMesh tm && (c.renderer == null || c.renderer.enabled)) r.Add(new Item { Kind = "text", Name = go.name, Text = tm.text });
					else if (c is Text t && t.enabled) r.Add(new Item { Kind = "text", Name = go.name, Text = t.text });
					else if (c is Button b && b.enabled) r.Add(new Item { Kind = "button", Name = go.name });
					else if (touchableType != null && touchableType.IsInstanceOfType(c) && ((Behaviour)c).enabled) r.Add(new Item { Kind = "touchable", Name = go.name });
				}
			}
			foreach (string s in GUI.lastButtons) r.Add(new Item { Kind = "gui", Name = "", Text = s });
			return r;
		}

		public static GameObject Find(string name, bool includeInactive = false) =>
			Engine.Live().FirstOrDefault(g => g.name == name && (includeInactive || g.activeInHierarchy));

		public static (AudioClip clip, AudioClip oneShot) LastPlayed(AudioSource source) => (source.lastPlayed, source.lastOneShot);
	}
}
