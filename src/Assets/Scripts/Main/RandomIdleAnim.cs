/*
 * Plays a random idle action on the attached Animator at random intervals between
 * idleActionDelayMin and idleActionDelayMax. Update accumulates time, and on each firing picks a
 * new delay, a random selector value and the trigger.
 */
using UnityEngine;

/// <summary>
/// Triggers a random idle animation after a random delay.
/// </summary>
public class RandomIdleAnim : MonoBehaviour {

  private const string IDLE_ACTION_TRIGGER = "RandomTrigger";
  private const string IDLE_ACTION_SELECT = "RandomVal";

  public float idleActionDelayMin = 0;
  public float idleActionDelayMax = float.MaxValue;

  private float lastRndTime;
  private static int idleActionHash;
  private static int idleSelectHash;

  private Animator thisAnim;

  void Start() {
    thisAnim = GetComponent<Animator>();    
    idleActionHash = Animator.StringToHash(IDLE_ACTION_TRIGGER);
    idleSelectHash = Animator.StringToHash(IDLE_ACTION_SELECT);
    lastRndTime = Random.Range(idleActionDelayMin, idleActionDelayMax);
	}

	private float t;
	void Update() {
		t += Time.deltaTime;
		if(t < lastRndTime)
			return;
		t = 0;
        lastRndTime = Random.Range(idleActionDelayMin, idleActionDelayMax);
		// RandomVal gets a value from 0 to 1 that the Animator can use to pick which idle action
		// plays.
		thisAnim.SetFloat(idleSelectHash, Random.value);
		thisAnim.SetTrigger(idleActionHash);
	}		
}
