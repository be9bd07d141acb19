/*
 * Runs one spawning coroutine and keeps every spawned zombie in a list that Update walks forward
 * and that targeting, pausing, resuming and clearing go over. Spawn delays count down only while
 * the spawner is unpaused, the game is playing and the weapon is running, so paused time never
 * brings the next zombie closer. The targeted list marks zombies already picked, so later picks
 * prefer others until ClearTargetedZombieList empties it. Restart stops the coroutine, destroys
 * the live zombies and starts again from the first wave.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// Spawns the zombies of the chapter's waves at the ZombieSets' positions (ahead of Bruce) and walks them at him.
public class ZombieSpawner : MonoBehaviour
{
	public static ZombieSpawner instance;
	public static bool survivalMode;

	[Tooltip("Bruce; zombies walk at him and are targeted from him")]
	public Transform player;

	private readonly List<ZombieAI> zombies = new List<ZombieAI>();
	private readonly List<DWEnemy> targeted = new List<DWEnemy>();
	private bool paused;
	private bool special;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		StartCoroutine(SpawnC());
	}

	// Stage: the selected chapter's waves once. Survival: the story stages' waves in map order from stage 1 on, endlessly.
	private IEnumerator SpawnC()
	{
		while (!GameController.instance.IsPlaying()) yield return null;
		// Survival joins, in GetAllChapters order, the waves of every chapter from the one with ID
		// 1 onward into one list; stage mode needs DWChapters.selectedChapter to be set.
		WaveParams[] waves = survivalMode
			? DWChapters.GetAllChapters().SkipWhile(c => c.ID != 1).SelectMany(c => c.waves).ToArray()
			: DWChapters.selectedChapter.waves;
		// In survival the condition stays true and the modulo repeats the list: with 6 waves, w =
		// 7 plays wave 1 again. In stage mode a chapter with no waves spawns nothing.
		for (int w = 0; w < waves.Length || survivalMode; w++)
		{
			WaveParams wave = waves[w % waves.Length];
			for (int i = 0; i < wave.zombieCount; i++)
			{
				float t = Random.Range(wave.minDelay, wave.maxDelay);
				while (t > 0)
				{
					yield return null;
					// The yield comes before the countdown, so even a zero delay leaves one frame
					// between spawns.
					if (!paused && GameController.instance.IsPlaying() && GameController.instance.weapon.running) t -= Time.deltaTime;
				}
				Spawn(wave);
			}
		}
	}

	private void Spawn(WaveParams wave)
	{
		ZombieSet set = ZombieSet.GetZombieSetById(wave.zombieSetID);
		Vector3 position = set.transform.position + Vector3.right * Random.Range(-GameParams.laneWidth, GameParams.laneWidth);
		// A spawn past the end of the road is dropped but still counts toward the wave's
		// zombieCount.
		if (GameController.instance.townBuilder.RoadEndsBefore(position.z)) return;
		GameObject go = set.GetZombie();
		go.transform.position = position;
		go.transform.parent = GameController.instance.town.spawnablesAnchor;
		ZombieAI zombie = go.GetComponent<ZombieAI>();
		zombie.Init(wave.zombieTier, player);
		zombies.Add(zombie);
	}

	// The zombies' walk: each body moves along its forward, as its walk animation would carry it.
	void Update()
	{
		if (paused) return;
		// Unity's null check also catches destroyed zombies, so they leave the list here.
		zombies.RemoveAll(z => z == null);
		foreach (ZombieAI z in zombies)
		{
			// Dead zombies and those within 1 unit of Bruce do not move.
			if (z.isDead || Vector3.Distance(z.transform.position, player.position) <= 1f) continue;
			Transform body = z.transform.parent;
			Vector3 forward = body.forward;
			// Zeroing y and normalizing keeps the walk level and at z.speed units per second,
			// whatever the tilt of the body.
			forward.y = 0;
			body.position += forward.normalized * z.speed * Time.deltaTime;
		}
	}

	private IEnumerable<ZombieAI> Alive()
	{
		// Returns a snapshot list of live zombies, so changes to the zombies list during a
		// caller's loop do not affect that loop.
		return zombies.Where(z => z != null && !z.isDead).ToList();
	}

	/// <summary>
	/// Picks the nearest live zombie that is not behind and lies within the weapon's max fire
	/// angle, preferring zombies not yet targeted. With an unmarked zombie at 30 units and a marked
	/// one at 10, the unmarked one is returned and marked unless keepUnmarked is set. Only when
	/// every candidate is marked is the nearest marked one returned; with no candidate the result
	/// is null.
	/// </summary>
	public DWEnemy GetTargetedZombie(Vector3 forward, bool keepUnmarked)
	{
		float maxAngle = Weapon.instance.GetMaxFireAngle();
		DWEnemy best = null, bestMarked = null;
		float bestDistance = float.MaxValue, bestMarkedDistance = float.MaxValue;
		foreach (ZombieAI z in Alive())
		{
			if (z.IsBehind()) continue;
			Vector3 d = z.transform.position - player.position;
			if (Angle(forward, d) > maxAngle) continue;
			float distance = d.magnitude;
			if (targeted.Contains(z))
			{
				if (distance < bestMarkedDistance) { bestMarked = z; bestMarkedDistance = distance; }
			}
			else if (distance < bestDistance) { best = z; bestDistance = distance; }
		}
		if (best == null) return bestMarked;
		if (!keepUnmarked) targeted.Add(best);
		return best;
	}

	private static float Angle(Vector3 a, Vector3 b)
	{
		// Compares only the headings of the two vectors on the x-z plane, folded into 0 to 180
		// degrees: headings of 170 and -170 give a raw 340, which is returned as 20.
		float angle = Mathf.Abs(Mathf.Atan2(b.x, b.z) - Mathf.Atan2(a.x, a.z)) * Mathf.Rad2Deg;
		return angle > 180 ? 360 - angle : angle;
	}

	public static Vector3 GetFireDirection(Vector3 forward, bool keepUnmarked)
	{
		DWEnemy target = instance.GetTargetedZombie(forward, keepUnmarked);
		// With no target, the given forward comes back as passed; a target's direction is
		// flattened to the ground and normalized.
		if (target == null) return forward;
		Vector3 d = target.transform.position - instance.player.position;
		d.y = 0;
		return d.normalized;
	}

	public void ClearTargetedZombieList()
	{
		targeted.Clear();
	}

	public static void ZombieGotBehind(DWEnemy zombie)
	{
		// Dropping the zombie from the list stops its walk here and takes it out of targeting,
		// pausing and clearing.
		instance.zombies.Remove(zombie as ZombieAI);
	}

	public void Pause()
	{
		paused = true;
		foreach (ZombieAI z in Alive()) z.Pause();
	}

	public void Resume()
	{
		// A Resume after ResumeSpecial first clears the zombies that came at the downed Bruce.
		if (special) ClearZombies();
		special = false;
		paused = false;
		foreach (ZombieAI z in Alive()) z.Resume();
	}

	// Bruce is down: the zombies come to eat him.
	public void ResumeSpecial()
	{
		special = true;
		paused = false;
		foreach (ZombieAI z in Alive()) z.ResumeSpecial();
	}

	public void Stop()
	{
		// Stopping all coroutines ends SpawnC, so no more zombies appear until Restart.
		StopAllCoroutines();
		ClearZombies();
	}

	public void Restart()
	{
		Stop();
		paused = false;
		special = false;
		DWLoot.OnReset();
		StartCoroutine(SpawnC());
	}

	private void ClearZombies()
	{
		foreach (ZombieAI z in Alive())
		{
			z.Stop();
			// Only live zombies are stopped and destroyed; clearing the list drops dead ones
			// without destroying them here.
			Destroy(z.gameObject);
		}
		zombies.Clear();
		targeted.Clear();
	}
}
