// Stands in for iTween (the tweening library): moves, scales and fades a GameObject over time.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum LoopType { none, loop }
	public enum EaseType { easeOutExpo, easeOutCubic }

	enum Kind { Move, Scale, Fade }

	static readonly List<iTween> running = new List<iTween>();

	Kind kind;
	Hashtable args;
	Vector3 from, to;
	float elapsed;
	bool started, paused;

	public static Hashtable Hash(params object[] args) {
		var h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	/// <summary>
	/// Only the y key is read here, unlike iTween, which also takes x, z and position.
	/// </summary>
	public static void MoveFrom(GameObject target, Hashtable args) {
		var end = Get(target, Kind.Move, args);
		var start = end;
		start.y = F(args, "y", end.y);
		From(target, Kind.Move, args, start, end);
	}

	public static void ScaleFrom(GameObject target, Hashtable args) {
		From(target, Kind.Scale, args, (Vector3)args["scale"], Get(target, Kind.Scale, args));
	}

	public static void FadeFrom(GameObject target, Hashtable args) {
		float a = F(args, "alpha", F(args, "amount", 0f));
		From(target, Kind.Fade, args, new Vector3(a, 0, 0), Get(target, Kind.Fade, args));
	}

	public static void FadeTo(GameObject target, Hashtable args) {
		Launch(target, Kind.Fade, args, new Vector3(F(args, "amount", 0f), 0, 0));
	}

	public static void Stop(GameObject target) {
		foreach (var t in running.ToArray()) {
			if (t.gameObject != target) continue;
			running.Remove(t);
			t.paused = true;
			Destroy(t);
		}
	}

	public static void Pause() {
		foreach (var t in running) t.paused = true;
	}

	public static void Resume() {
		foreach (var t in running) t.paused = false;
	}

	static void From(GameObject target, Kind kind, Hashtable args, Vector3 start, Vector3 end) {
		Set(target, kind, args, start);
		Launch(target, kind, args, end);
	}

	static void Launch(GameObject target, Kind kind, Hashtable args, Vector3 to) {
		var t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = args;
		t.to = to;
		running.Add(t);
	}

	static float F(Hashtable args, string key, float otherwise) {
		return args.Contains(key) ? Convert.ToSingle(args[key]) : otherwise;
	}

	static bool B(Hashtable args, string key) {
		return args.Contains(key) && (bool)args[key];
	}

	static Vector3 Get(GameObject go, Kind kind, Hashtable args) {
		var tf = go.transform;
		if (kind == Kind.Move) return B(args, "islocal") ? tf.localPosition : tf.position;
		if (kind == Kind.Scale) return tf.localScale;
		var r = tf.GetComponentInChildren<Renderer>();
		return new Vector3(r != null ? r.material.color.a : 1f, 0, 0);
	}

	static void Set(GameObject go, Kind kind, Hashtable args, Vector3 v) {
		var tf = go.transform;
		if (kind == Kind.Move) {
			if (B(args, "islocal")) tf.localPosition = v;
			else tf.position = v;
		} else if (kind == Kind.Scale) {
			tf.localScale = v;
		} else {
			foreach (var r in tf.GetComponentsInChildren<Renderer>()) {
				var c = r.material.color;
				c.a = v.x;
				r.material.color = c;
			}
		}
	}

	float Ease(float p) {
		// Only easeOutCubic and the default easeOutExpo curve exist here, and easetype must be an
		// EaseType, unlike iTween, which has many more curves and also accepts a curve's name as a
		// string.
		if (args.Contains("easetype") && (EaseType)args["easetype"] == EaseType.easeOutCubic) {
			p -= 1;
			return p * p * p + 1;
		}
		return p >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * p);
	}

	void Update() {
		if (paused) return;
		elapsed += B(args, "ignoretimescale") ? Time.unscaledDeltaTime : Time.deltaTime;
		float delay = F(args, "delay", 0f);
		if (elapsed < delay) return;
		if (!started) {
			started = true;
			from = Get(gameObject, kind, args);
		}
		float p = Math.Min(1f, (elapsed - delay) / F(args, "time", 1f));
		Set(gameObject, kind, args, from + (to - from) * Ease(p));
		if (p < 1) return;
		if (args.Contains("looptype") && (LoopType)args["looptype"] == LoopType.loop) {
			elapsed = 0;
			return;
		}
		// No oncomplete or other callback is sent here, unlike iTween, which messages its target
		// when a tween ends.
		running.Remove(this);
		Destroy(this);
	}

	void OnDestroy() {
		running.Remove(this);
	}
}
