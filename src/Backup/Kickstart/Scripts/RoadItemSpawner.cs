/*
 * Scatters random items over a street's segments, parented to an anchor, and keeps one list per
 * street so whole streets can be removed later.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoadItemSpawner : MonoBehaviour
{
	[Tooltip("Obstacles and props placed along the streets (e.g. a Fireplace with DWObstacle)")]
	public GameObject[] items;
	[Tooltip("Chance of an item on each straight segment")]
	public float chance = 0.3f;

	private readonly List<List<GameObject>> spawned = new List<List<GameObject>>();

	public void Spawn(List<GameObject> segments, int firstSegment, Transform anchor)
	{
		List<GameObject> street = new List<GameObject>();
		for (int i = firstSegment; i < segments.Count; i++)
		{
			// Random.value lies in 0..1, so with chance 0.3 about 30% of segments get an item.
			if (Random.value > chance) continue;
			Transform s = segments[i].transform;
			// Shifted sideways by up to laneWidth (12) either way from the segment centre.
			Vector3 position = s.position + s.right * Random.Range(-GameParams.laneWidth, GameParams.laneWidth);
			GameObject item = Instantiate(items[Random.Range(0, items.Length)], position, s.rotation) as GameObject;
			item.transform.parent = anchor;
			street.Add(item);
		}
		// Added even when empty, so index 0 always stays the oldest street.
		spawned.Add(street);
	}

	public void ClearLast()
	{
		// Removes the oldest street's items; on an empty list the indexer throws.
		Clear(spawned[0]);
		spawned.RemoveAt(0);
	}

	public void ClearAll()
	{
		foreach (List<GameObject> street in spawned) Clear(street);
		spawned.Clear();
	}

	private static void Clear(List<GameObject> street)
	{
		foreach (GameObject item in street)
		{
			if (!item) continue;
			// Hidden at once, because Destroy only takes effect at the end of the frame.
			item.SetActive(false);
			Destroy(item);
		}
	}
}
