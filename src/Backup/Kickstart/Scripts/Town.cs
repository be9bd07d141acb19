/*
 * While running and not paused, moves the whole town toward -z at the set speed each frame and
 * reports the distance to the controller. On a direction change it rotates the town around the
 * current turn. That turn comes from TurnRoadSegment's static entered event, subscribed in Init
 * and removed on destroy, so ChangeDirection needs a turn entered first. WaitForTurn lets a
 * coroutine wait for the next ChangeDirection.
 */
using System.Collections;
using UnityEngine;

public class Town : MonoBehaviour
{
	public Transform spawnablesAnchor;
	public float backOffDistance = 30;

	private GameController controller;
	private float speed;
	private bool running;
	private bool paused;
	private int turns;
	private TurnRoadSegment currentTurn;
	private Vector3 startPosition;
	private Quaternion startRotation;

	public void Init(GameController controller)
	{
		this.controller = controller;
		startPosition = transform.position;
		startRotation = transform.rotation;
		TurnRoadSegment.EnteredEvent += TurnEntered;
	}

	void OnDestroy()
	{
		TurnRoadSegment.EnteredEvent -= TurnEntered;
	}

	private void TurnEntered(TurnRoadSegment turn)
	{
		currentTurn = turn;
	}

	public void ChangeSpeed(float newSpeed)
	{
		speed = newSpeed;
	}

	// Keeps the speed tier the run had: a continue starts again at it.
	public void Run()
	{
		running = true;
		controller.SetSpeed(-1);
	}

	public void Stop()
	{
		running = false;
	}

	public void Pause()
	{
		paused = true;
	}

	public void Unpause()
	{
		paused = false;
	}

	/// <summary>
	/// Restores the start pose but keeps the speed, the turn count and the current turn.
	/// </summary>
	public void Reset()
	{
		running = false;
		paused = false;
		transform.position = startPosition;
		transform.rotation = startRotation;
	}

	public void BackOff()
	{
		transform.position += Vector3.forward * backOffDistance;
	}

	public IEnumerator WaitForTurn()
	{
		int turnsBefore = turns;
		while (turns == turnsBefore) yield return null;
	}

	// Turns the whole town around the turn's centre so the new street runs along +z through x = 0.
	public void ChangeDirection(Direction dir)
	{
		Quaternion r = Quaternion.Euler(0, dir == Direction.Left ? 90 : -90, 0);
		Vector3 pivot = currentTurn.transform.position;
		// A turn at (10, 0, 50) stays fixed under the rotation, and the x shift then moves it to
		// (0, 0, 50).
		transform.position = pivot + r * (transform.position - pivot) - new Vector3(pivot.x, 0, 0);
		transform.rotation = r * transform.rotation;
		turns++;
	}

	void Update()
	{
		if (!running || paused) return;
		// At speed 20 and a 0.02 s frame the town moves 0.4 units.
		float distance = speed * Time.deltaTime;
		transform.position -= Vector3.forward * distance;
		controller.AddDistanceTravelled(distance);
	}
}
