/*
 * Adds up run time while running, tells the controller at each whole minute, and fires one-shot
 * actions at given seconds. Run clears pending actions, so AddEvent belongs after Run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RunTimer : MonoBehaviour {
	public float time;

	private GameController controller;
	private bool running;
	private int minutesPassed;
	private readonly List<KeyValuePair<int, Action>> events = new List<KeyValuePair<int, Action>>();

	public void Init(GameController controller) {
		this.controller = controller;
	}

	public void Run() {
		time = 0;
		minutesPassed = 0;
		events.Clear();
		running = true;
	}

	public void Pause() {
		running = false;
	}

	public void Unpause() {
		running = true;
	}

	public void Stop() {
		running = false;
		events.Clear();
	}

	public void AddEvent(int second, Action action) {
		events.Add(new KeyValuePair<int, Action>(second, action));
	}

	void Update() {
		if (!running) return;
		time += Time.deltaTime;
		// Reports at most one minute per frame; a longer frame catches up over the frames that
		// follow.
		if ((int)(time / 60) > minutesPassed) {
			minutesPassed++;
			controller.MinutePassed();
		}
		List<Action> due = null;
		// Walking backward lets due entries be removed in place. Inserting at the front keeps the
		// order they were added. Running them after the loop lets an action add new events safely.
		for (int i = events.Count - 1; i >= 0; i--) {
			if (time < events[i].Key) continue;
			if (due == null) due = new List<Action>();
			due.Insert(0, events[i].Value);
			events.RemoveAt(i);
		}
		if (due != null) foreach (Action a in due) a();
	}
}
