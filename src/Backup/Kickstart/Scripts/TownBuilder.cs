/*
 * Lays out the road as rows of straight segment prefabs. Each street ends in a turn with one
 * random open side or, on the last street of a limited stage, in the scene's final segment. All
 * pieces are parented to the town so they move with it, and streets are kept oldest first, so
 * CleanupLastStreet removes the oldest one. Items come from RoadItemSpawner only after RunStarted,
 * and Reset tears everything down and rebuilds the first street.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TownBuilder : MonoBehaviour
{
	[NonSerialized] public bool limitedLengthMode;
	[NonSerialized] public int totalSegments;

	public RoadItemSpawner roadItemSpawner;
	[Tooltip("Straight road segment, pivot in its centre")]
	public StraightRoadTrigger straightPrefab;
	[Tooltip("Turn segment, pivot in its centre, anchors on its left and right edges facing out")]
	public TurnRoadSegment turnPrefab;
	[Tooltip("Scene object holding the WinTrigger, inactive until the last street of a stage is built")]
	public GameObject finalSegment;
	public float segmentLength = 60;

	private Town town;
	private int streetsBuilt;
	private bool runStarted;
	private readonly List<List<GameObject>> streets = new List<List<GameObject>>();
	private readonly List<GameObject> turns = new List<GameObject>();

	public void Init(Town town)
	{
		this.town = town;
	}

	// The first street is long enough for the tutorial's first pages (GameController.TutorialC) before its turn.
	public void BuildFirstStreet()
	{
		Transform t = town.transform;
		// Starts one segment behind the town origin, with 2 × (5..9) + 1, so 11 to 19, segments.
		BuildStreet(t.position - t.forward * segmentLength, t.rotation, 2 * GameParams.GetRandomStreetLength() + 1, false);
	}

	// A stage's length counts its turns: the street after the last one ends in the final segment.
	public void BuildStreetFrom(Transform anchor, int length)
	{
		streetsBuilt++;
		// With totalSegments 3, the first and second calls end in turns and the third in the final
		// segment; BuildFirstStreet is not counted.
		BuildStreet(anchor.position, anchor.rotation, length, limitedLengthMode && streetsBuilt >= totalSegments);
	}

	private void BuildStreet(Vector3 start, Quaternion rotation, int length, bool last)
	{
		Vector3 forward = rotation * Vector3.forward;
		List<GameObject> street = new List<GameObject>();
		for (int i = 0; i < length; i++)
		{
			// Centres sit half a segment in: length 3 with segmentLength 60 gives 30, 90 and 150,
			// and the street ends at 180.
			street.Add(Place(straightPrefab.gameObject, start + forward * (segmentLength * (i + 0.5f)), rotation));
		}
		Vector3 end = start + forward * (segmentLength * length);
		if (last)
		{
			finalSegment.transform.position = end + forward * (segmentLength * 0.5f);
			finalSegment.transform.rotation = rotation;
			finalSegment.transform.parent = town.transform;
			finalSegment.SetActive(true);
		}
		else
		{
			// The turn's centre sits past the street end by the right anchor's local x.
			GameObject turn = Place(turnPrefab.gameObject, end + forward * turnPrefab.rightAnchor.localPosition.x, rotation);
			TurnRoadSegment segment = turn.GetComponent<TurnRoadSegment>();
			// Exactly one way out, each side with even odds.
			segment.left = UnityEngine.Random.value < 0.5f;
			segment.right = !segment.left;
			turns.Add(turn);
		}
		streets.Add(street);
		// On streets built during a run, segment 0 gets no items.
		if (runStarted) roadItemSpawner.Spawn(street, 1, town.spawnablesAnchor);
	}

	private GameObject Place(GameObject prefab, Vector3 position, Quaternion rotation)
	{
		GameObject go = Instantiate(prefab, position, rotation) as GameObject;
		go.transform.parent = town.transform;
		return go;
	}

	public void RunStarted()
	{
		runStarted = true;
		// The street already laid when the run begins skips its first two segments.
		roadItemSpawner.Spawn(streets[streets.Count - 1], 2, town.spawnablesAnchor);
	}

	// Zombies must not be spawned past the road's end, where they would walk into the WinTrigger.
	public bool RoadEndsBefore(float z)
	{
		// With the final segment at z 900 and segmentLength 60, this is true for any z above 840.
		return finalSegment.activeSelf && finalSegment.transform.position.z - segmentLength < z;
	}

	public void CleanupLastStreet()
	{
		foreach (GameObject segment in streets[0])
		{
			if (segment) Destroy(segment);
		}
		streets.RemoveAt(0);
	}

	public void Reset()
	{
		foreach (List<GameObject> street in streets) Remove(street);
		Remove(turns);
		streets.Clear();
		turns.Clear();
		finalSegment.SetActive(false);
		roadItemSpawner.ClearAll();
		streetsBuilt = 0;
		runStarted = false;
		BuildFirstStreet();
	}

	private static void Remove(List<GameObject> objects)
	{
		foreach (GameObject go in objects)
		{
			if (!go) continue;
			go.SetActive(false);
			Destroy(go);
		}
	}
}
