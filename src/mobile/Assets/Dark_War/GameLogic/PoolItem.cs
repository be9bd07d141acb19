/*
 * The pooled object's side: it remembers its pool and returns itself once per take, since Init
 * clears the guard.
 */
using UnityEngine;

public class PoolItem : MonoBehaviour
{
	private Pool pool;
	private bool inPool;

	public void Init(Pool owner)
	{
		pool = owner;
		inPool = false;
	}

	public void Remove()
	{
		if (inPool) return;
		inPool = true;
		pool.Return(this);
	}
}
