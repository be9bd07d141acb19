/*
 * Base of things in a run that can be hit or touched. Static events report collisions and kills to
 * any listener, and Kill calls Die only while isDead is false, so the killed event fires once per
 * life until Init clears isDead.
 */
using System;
using UnityEngine;

public abstract class DWEnemy : MonoBehaviour
{
	public static event Action<DWEnemy> zombieCollided;
	public static event Action<DWEnemy> zombieKilled;

	[NonSerialized] public bool isDead;
	protected bool behind;

	public static void FireZombieCollided(DWEnemy enemy)
	{
		if (zombieCollided != null) zombieCollided(enemy);
	}

	public static void FireZombieKilled(DWEnemy enemy)
	{
		if (zombieKilled != null) zombieKilled(enemy);
	}

	public virtual void Init(int tier, Transform player)
	{
		isDead = false;
		behind = false;
	}

	// An enemy without hit points dies from any hit.
	public virtual void Damage(float dmg)
	{
		Kill();
	}

	public virtual void Kill()
	{
		if (!isDead) Die();
	}

	protected virtual void Die()
	{
		// The event fires before isDead is set, so listeners still see the enemy as alive.
		FireZombieKilled(this);
		isDead = true;
	}

	public virtual DWReward GetReward()
	{
		// By default an enemy is worth zero coins.
		return new DWReward(RewardType.Coins, 0);
	}

	public virtual void SetBehind(bool isBehind)
	{
		behind = isBehind;
	}

	public virtual bool IsBehind()
	{
		return behind;
	}

	public virtual Transform GetBodyAnchor()
	{
		return transform;
	}
}
