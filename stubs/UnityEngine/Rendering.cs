// Stand-in of the Unity engine: renderers, materials, textures, text meshes, animators, animations, particles, audio (keep values, draw nothing).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }
	public class Sprite : Object { }

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		Dictionary<string, float> floats = new Dictionary<string, float>();
		internal Material() { }
		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			mainTexture = source.mainTexture;
			floats = new Dictionary<string, float>(source.floats);
		}
		public void SetFloat(string property, float value) => floats[property] = value;
		public float GetFloat(string property) => floats.TryGetValue(property, out float v) ? v : 0;
		internal override Object CloneAsset() => new Material(this) { name = name + "(Clone)" };
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		internal Material mat;
		internal bool instanced;
		public Material material
		{
			get
			{
				if (mat == null) mat = new Material { name = name };
				if (!instanced) { mat = new Material(mat) { name = mat.name + " (Instance)" }; instanced = true; }
				return mat;
			}
			set { mat = value; instanced = true; }
		}
		/// <summary>
		/// A unit cube scaled by lossyScale, ignoring rotation and any mesh, unlike Unity, which
		/// bounds the mesh in world space; a TextMesh counts each character as 0.1 of characterSize
		/// wide, so "abc" at size 1 is 0.3 wide.
		/// </summary>
		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				if (GetComponent<TextMesh>() is TextMesh tm)
				{
					float w = tm.MeasureWidth() * tm.characterSize * 0.1f;
					return new Bounds(transform.position, new Vector3(w * Math.Abs(s.x), tm.characterSize * Math.Abs(s.y), 0));
				}
				return new Bounds(transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
			}
		}
		internal override void AfterClone() { instanced = false; }
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	[RequireComponent(typeof(MeshRenderer))]
	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public float characterSize = 1;
		internal float MeasureWidth()
		{
			float m = 0;
			foreach (string line in (text ?? "").Split('\n')) m = Math.Max(m, line.Length);
			return m;
		}
	}

	public struct AnimatorStateInfo
	{
		public float length;
		/// <summary>
		/// Always false in this stub, unlike Unity, which compares the state's tag.
		/// </summary>
		public bool IsTag(string tag) => false;
	}

	public class RuntimeAnimatorController : Object { public AnimationClip[] animationClips = new AnimationClip[0]; }

	// A trigger takes the animator toward the state of the trigger's name, which plays its controller's clip of that name.
	public class Animator : Behaviour
	{
		public float speed = 1;
		public RuntimeAnimatorController runtimeAnimatorController;
		Dictionary<int, object> values = new Dictionary<int, object>();
		AnimationClip next;
		public static int StringToHash(string name)
		{
			uint h = 2166136261;
			foreach (char c in name) h = (h ^ c) * 16777619;
			return (int)h;
		}
		T Get<T>(int id) => values.TryGetValue(id, out object v) && v is T t ? t : default;
		public void SetInteger(int id, int v) => values[id] = v;
		public void SetInteger(string name, int v) => values[StringToHash(name)] = v;
		public int GetInteger(int id) => Get<int>(id);
		public int GetInteger(string name) => Get<int>(StringToHash(name));
		public void SetFloat(int id, float v) => values[id] = v;
		public void SetFloat(string name, float v) => values[StringToHash(name)] = v;
		public float GetFloat(int id) => Get<float>(id);
		public float GetFloat(string name) => Get<float>(StringToHash(name));
		public void SetBool(int id, bool v) => values[id] = v;
		public void SetBool(string name, bool v) => values[StringToHash(name)] = v;
		public bool GetBool(int id) => Get<bool>(id);
		public bool GetBool(string name) => Get<bool>(StringToHash(name));
		/// <summary>
		/// The trigger stays set until ResetTrigger, unlike Unity, where a transition that uses it
		/// consumes it.
		/// </summary>
		public void SetTrigger(int id)
		{
			values[id] = true;
			if (runtimeAnimatorController != null) next = Array.Find(runtimeAnimatorController.animationClips, c => StringToHash(c.name) == id);
		}
		public void SetTrigger(string name) => SetTrigger(StringToHash(name));
		public void ResetTrigger(int id) => values[id] = false;
		public void ResetTrigger(string name) => ResetTrigger(StringToHash(name));
		/// <summary>
		/// Always default here, so its length is 0, unlike Unity, which describes the playing
		/// state.
		/// </summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => default;
		public AnimatorStateInfo GetNextAnimatorStateInfo(int layer) => new AnimatorStateInfo { length = next != null ? next.length : 0 };
	}

	public enum WrapMode { Once = 1, Default = 0, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public class AnimationClip : Object { public float length; }

	public class AnimationState
	{
		internal double started;
		internal bool playing;
		public string name;
		public AnimationClip clip;
		public int layer;
		public float speed = 1;
		public float length => clip != null ? clip.length : 0;
		public float time => playing ? (float)(Time.timeD - started) * speed : 0;
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public WrapMode wrapMode;
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name] => State(name);
		AnimationState State(string name)
		{
			if (!states.TryGetValue(name, out AnimationState s))
				states[name] = s = new AnimationState { name = name, clip = clip != null && clip.name == name ? clip : new AnimationClip { name = name } };
			return s;
		}
		public bool Play() => clip != null && Play(clip.name, PlayMode.StopSameLayer);
		public bool Play(string name, PlayMode mode)
		{
			// Any name gets a state, with an empty clip of length 0 if unknown, so Play always
			// returns true, unlike Unity, which returns false when there is no such animation.
			AnimationState s = State(name);
			if (name == clip?.name) s.clip = clip;
			foreach (AnimationState o in states.Values)
				if (o != s && (mode == PlayMode.StopAll || o.layer == s.layer)) o.playing = false;
			s.playing = true;
			s.started = Time.timeD;
			return true;
		}
		/// <summary>
		/// No fade: fadeLength is ignored and the animation starts at once.
		/// </summary>
		public void CrossFade(string name, float fadeLength, PlayMode mode = PlayMode.StopSameLayer) => Play(name, mode);
		public void Stop() { foreach (AnimationState s in states.Values) s.playing = false; }
		public void Rewind() { foreach (AnimationState s in states.Values) s.started = Time.timeD; }
		public void Rewind(string name) { State(name).started = Time.timeD; }
		public bool isPlaying
		{
			get
			{
				foreach (AnimationState s in states.Values)
					if (s.playing && (wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong || wrapMode == WrapMode.ClampForever || s.time < s.length)) return true;
				return false;
			}
		}
		internal override void AfterClone() { states = new Dictionary<string, AnimationState>(); }
	}

	public struct Keyframe
	{
		public float time, value;
		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	[Serializable]
	public class AnimationCurve
	{
		public Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; }
		public int length => keys.Length;
		/// <summary>
		/// Linear between keys, with no tangents, unlike Unity's Hermite curves; keys (0,0) and
		/// (2,4) at t = 0.5 give 1.
		/// </summary>
		public float Evaluate(float t)
		{
			if (keys.Length == 0) return 0;
			if (t <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
				if (t <= keys[i].time)
				{
					Keyframe a = keys[i - 1], b = keys[i];
					return b.time == a.time ? b.value : a.value + (b.value - a.value) * (t - a.time) / (b.time - a.time);
				}
			return keys[keys.Length - 1].value;
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() => Play(true);
		public void Play(bool withChildren) { isPlaying = true; if (withChildren) foreach (var p in GetComponentsInChildren<ParticleSystem>()) p.isPlaying = true; }
		public void Stop() => Stop(true);
		public void Stop(bool withChildren) { isPlaying = false; if (withChildren) foreach (var p in GetComponentsInChildren<ParticleSystem>()) p.isPlaying = false; }
	}

	public class AudioClip : Object { public float length; }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		internal AudioClip lastPlayed, lastOneShot;
		double started = double.NegativeInfinity;
		bool playing;
		public bool isPlaying => playing && (loop || clip == null || Time.timeD - started < clip.length);
		double pausedAt = double.NaN;
		public void Play() { playing = true; started = Time.timeD; lastPlayed = clip; pausedAt = double.NaN; }
		public void Stop() { playing = false; pausedAt = double.NaN; }
		public void Pause() { if (playing) { playing = false; pausedAt = Time.timeD; } }
		public void UnPause() { if (double.IsNaN(pausedAt)) return; playing = true; started += Time.timeD - pausedAt; pausedAt = double.NaN; }
		public void PlayOneShot(AudioClip c) => PlayOneShot(c, 1);
		public void PlayOneShot(AudioClip c, float volumeScale) { lastOneShot = c; }
	}
}
