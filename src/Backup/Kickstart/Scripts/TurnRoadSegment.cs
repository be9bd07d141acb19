/*
 * A turn that reacts only to the first Player collider. It raises the entered event, then raises
 * the missed event once its centre is no longer ahead of the player in z. Finally, beyond
 * exitDistance, it disables itself, raises the final-exit event when IsFinal holds, and destroys
 * itself if shouldCleanAfterItself is set.
 */
using System;
using UnityEngine;

public class TurnRoadSegment : MonoBehaviour
{
	public static event Action<TurnRoadSegment> EnteredEvent;
	public static event Action FinalTurnExitedEvent;
	public static event Action TurnMissedEvent;

	public Transform leftAnchor;
	public Transform rightAnchor;
	public float exitDistance = 50;

	[NonSerialized] public bool left;
	[NonSerialized] public bool right;
	[NonSerialized] public bool shouldCleanAfterItself;

	private Transform player;
	private bool thresholdReached;

	public bool CanTurnLeft()
	{
		return left;
	}

	public bool CanTurnRight()
	{
		return right;
	}

	public bool IsFinal()
	{
		// True when exactly one of left and right is open.
		return left != right;
	}

	public Transform GetNextSegmentAnchor(Direction dir)
	{
		// Any direction other than Left gets the right anchor.
		return dir == Direction.Left ? leftAnchor : rightAnchor;
	}

	public Transform GetNextSegmentAnchorLeft()
	{
		return leftAnchor;
	}

	public Transform GetNextSegmentAnchorRight()
	{
		return rightAnchor;
	}

	void OnTriggerEnter(Collider c)
	{
		if (player != null || !c.CompareTag("Player")) return;
		player = c.transform;
		if (EnteredEvent != null) EnteredEvent(this);
	}

	void Update()
	{
		if (player == null) return;
		if (!thresholdReached)
		{
			if (transform.position.z > player.position.z) return;
			thresholdReached = true;
			if (TurnMissedEvent != null) TurnMissedEvent();
		}
		else if (Vector3.Distance(transform.position, player.position) > exitDistance)
		{
			enabled = false;
			if (IsFinal() && FinalTurnExitedEvent != null) FinalTurnExitedEvent();
			if (shouldCleanAfterItself) Destroy(gameObject);
		}
	}
}
