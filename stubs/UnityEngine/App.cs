// Stand-in of the Unity engine: Application and scenes, Resources, PlayerPrefs, WWW, Debug, GUI, device info and Android bridge.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public enum ThreadPriority { Low = 0, Normal = 2 }

	public class AsyncOperation : YieldInstruction
	{
		internal string scene;
		public bool allowSceneActivation = true;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
	}

	public static class Application
	{
		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly List<AsyncOperation> loading = new List<AsyncOperation>();
		public static ThreadPriority backgroundLoadingPriority = ThreadPriority.Normal;
		public static string loadedLevelName { get; internal set; } = "";
		internal static bool hasQuit;

		public static AsyncOperation LoadLevelAsync(string name)
		{
			if (!scenes.ContainsKey(name)) { Debug.LogError("Level '" + name + "' couldn't be loaded"); return null; }
			var op = new AsyncOperation { scene = name };
			loading.Add(op);
			return op;
		}
		/// <summary>
		/// Only a flag is set here, unlike a Unity player, which exits.
		/// </summary>
		public static void Quit() { hasQuit = true; }

		internal static void BuildScene(string name) => scenes[name]();
		internal static void EndFrame()
		{
			if (loading.Count == 0) return;
			AsyncOperation op = loading[0];
			// Progress here climbs 0.45 per frame up to 0.9, and the scene loads on the next
			// frame, unlike Unity, where the timing follows the real load.
			if (op.progress < 0.9f) op.progress = Math.Min(0.9f, op.progress + 0.45f);
			else if (op.allowSceneActivation)
			{
				loading.RemoveAt(0);
				Engine.LoadScene(op.scene);
				op.progress = 1;
				op.isDone = true;
			}
		}
		internal static void Reset() { scenes.Clear(); loading.Clear(); loadedLevelName = ""; hasQuit = false; backgroundLoadingPriority = ThreadPriority.Normal; }
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		static readonly Dictionary<(string, Type), Object> blanks = new Dictionary<(string, Type), Object>();
		static readonly Type[] art = { typeof(Texture), typeof(Sprite), typeof(Material), typeof(AudioClip), typeof(AnimationClip) };

		public static Object Load(string path) => assets.TryGetValue(path, out Object o) ? o : null;
		public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
		static Object Load(string path, Type t)
		{
			if (assets.TryGetValue(path, out Object o) && t.IsInstanceOfType(o)) return o;
			// A missing texture, sprite, material, audio clip or animation clip comes back here as
			// a blank object named by its path, unlike Unity, which returns null.
			if (Array.IndexOf(art, t) < 0) return null;
			if (!blanks.TryGetValue((path, t), out o) || o.destroyed)
				blanks[(path, t)] = o = (Object)Activator.CreateInstance(t, true);
			o.name = path;
			return o;
		}
		public static T[] LoadAll<T>(string path) where T : Object
		{
			var r = new List<T>();
			string prefix = path.TrimEnd('/') + "/";
			foreach (var kv in assets)
				if ((path == "" || kv.Key.StartsWith(prefix)) && kv.Value is T t) r.Add(t);
			return r.ToArray();
		}
		/// <summary>
		/// Does nothing here, unlike Unity, which frees the asset.
		/// </summary>
		public static void UnloadAsset(Object asset) { }
		internal static void Reset() { assets.Clear(); blanks.Clear(); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs;
		static Dictionary<string, object> Prefs
		{
			get
			{
				if (prefs != null) return prefs;
				prefs = new Dictionary<string, object>();
				string file = Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS");
				if (!string.IsNullOrEmpty(file) && File.Exists(file))
					foreach (string line in File.ReadAllLines(file))
					{
						string[] p = line.Split('\t');
						if (p.Length != 3) continue;
						string k = Uri.UnescapeDataString(p[1]), v = Uri.UnescapeDataString(p[2]);
						prefs[k] = p[0] == "i" ? int.Parse(v) : p[0] == "f" ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : (object)v;
					}
				return prefs;
			}
		}
		static T Get<T>(string key, T def) => Prefs.TryGetValue(key, out object v) && v is T t ? t : def;
		public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
		public static float GetFloat(string key, float defaultValue = 0) => Get(key, defaultValue);
		public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
		public static void SetInt(string key, int value) => Prefs[key] = value;
		public static void SetFloat(string key, float value) => Prefs[key] = value;
		public static void SetString(string key, string value) => Prefs[key] = value ?? "";
		public static bool HasKey(string key) => Prefs.ContainsKey(key);
		public static void DeleteAll() => Prefs.Clear();
		public static void Save()
		{
			string file = Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS");
			if (string.IsNullOrEmpty(file)) return;
			var lines = new List<string>();
			foreach (var kv in Prefs)
			{
				string t = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string v = kv.Value is float f ? f.ToString("R", System.Globalization.CultureInfo.InvariantCulture) : kv.Value.ToString();
				lines.Add(t + "\t" + Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(v));
			}
			File.WriteAllLines(file, lines);
		}
		internal static void Reset() { prefs = null; }
	}

	public sealed class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };
		readonly Task task;
		public string text { get; private set; }
		public string error { get; private set; }
		public bool isDone => task.IsCompleted;
		/// <summary>
		/// Only 0 or 1 here, unlike Unity, which reports fractional download progress.
		/// </summary>
		public float progress => isDone ? 1 : 0;
		public WWW(string url)
		{
			task = Task.Run(async () =>
			{
				try
				{
					using HttpResponseMessage r = await client.GetAsync(url);
					text = await r.Content.ReadAsStringAsync();
					if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
				}
				catch (Exception e) { error = e.InnerException?.Message ?? e.Message; text = ""; }
			});
		}
	}

	public static class Debug
	{
		/// <summary>
		/// Printed only in verbose mode here, unlike Unity, which always logs it.
		/// </summary>
		public static void Log(object message) { if (Driver.Verbose) Console.Error.WriteLine(message); }
		public static void LogError(object message) { Driver.Errors.Add(message?.ToString()); Console.Error.WriteLine("ERROR: " + message); }
		internal static void LogException(Exception e) => LogError(e.ToString());
	}

	public static class GUI
	{
		internal static List<string> lastButtons = new List<string>(), drawing = new List<string>();
		internal static string click;
		public static Color color = Color.white;
		public static bool Button(Rect position, string text)
		{
			drawing.Add(text);
			if (click != text) return false;
			click = null;
			return true;
		}
		internal static void BeginFrame() { drawing = new List<string>(); }
		internal static void EndFrame() { lastButtons = drawing; }
	}

	public static class SystemInfo
	{
		public static bool supportsShadows => true;
	}

	public static class QualitySettings
	{
		static int level = 2;
		public static void SetQualityLevel(int index) => level = index;
		public static int GetQualityLevel() => level;
	}

	public class AndroidJavaClass
	{
		public AndroidJavaClass(string className) { }
		/// <summary>
		/// Does nothing here, unlike Unity, which calls the Java method on Android.
		/// </summary>
		public void CallStatic(string method, params object[] args) { }
	}
}
