/*
 * A base class of empty virtual hooks for game events such as run start, pause, game over, zombie
 * collisions and kills, activation and use. A subclass overrides only the hooks it needs, and
 * IsAvailable defaults to false.
 */
using UnityEngine;

public class DWSupport : MonoBehaviour {

	public DWSupport() { }

	public virtual void RunStart() {}
	public virtual void GameOver() {}

	public virtual void Pause() {}
	public virtual void Unpause() {}
	public virtual void Continue() {}

	public virtual void Reset() {}

	public virtual void Stop() {}

	public virtual void OutOfAmmo(BulletType buttletType) {}
	public virtual void RoadEndHit() {}

	public virtual void ZombieCollided(DWEnemy zombie) {}
	public virtual void ZombieShoot(DWEnemy zombie, Bullet b) {}
	public virtual void ZombieKilled(DWEnemy zombie, Bullet b) {}

	public virtual void Activate() {}
	public virtual void Deactivate() {}
	public virtual void Use() {}

	public virtual bool IsAvailable() { return false; }
}
