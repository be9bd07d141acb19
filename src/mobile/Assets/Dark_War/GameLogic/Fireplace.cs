/*
 * An enemy that reports a collision when a collider tagged Player enters its trigger.
 */
using UnityEngine;

public class Fireplace : DWEnemy
{
	void OnTriggerEnter(Collider c)
	{
		if (c.CompareTag("Player")) FireZombieCollided(this);
	}
}
