/*
 * Remembers the last two straight segments the player entered and destroys the older one when a
 * third is entered: after A, B, C only B and C remain.
 */
using UnityEngine;

public class StraightRoadTrigger : MonoBehaviour
{
	private static StraightRoadTrigger last;
	private static StraightRoadTrigger beforeLast;

	public static void Reset()
	{
		last = null;
		beforeLast = null;
	}

	void OnTriggerEnter(Collider c)
	{
		if (!c.CompareTag("Player") || this == last || this == beforeLast) return;
		if (beforeLast) Destroy(beforeLast.gameObject);
		beforeLast = last;
		last = this;
	}
}
