/*
 * Reuses instances of several prefabs. GetRandomItem picks a prefab at random and takes a free
 * instance of it or instantiates a new one. Return deactivates the instance and parents it back
 * under the pool for later reuse.
 */
using System.Collections.Generic;
using UnityEngine;

public class Pool : MonoBehaviour
{
	public PoolItem[] prefabs;

	private readonly List<PoolItem> free = new List<PoolItem>();
	/// <summary>
	/// Maps each instance to its prefab, so a free instance is reused only for the same prefab.
	/// </summary>
	private readonly Dictionary<PoolItem, PoolItem> prefabOf = new Dictionary<PoolItem, PoolItem>();

	public int Size
	{
		// Counts prefabs, not instances.
		get { return prefabs.Length; }
	}

	public T GetRandomItem<T>() where T : Component
	{
		PoolItem prefab = prefabs[Random.Range(0, prefabs.Length)];
		PoolItem item = free.Find(f => prefabOf[f] == prefab);
		if (item != null)
		{
			free.Remove(item);
		}
		else
		{
			item = Instantiate(prefab) as PoolItem;
			prefabOf[item] = prefab;
		}
		item.Init(this);
		item.gameObject.SetActive(true);
		return item.GetComponent<T>();
	}

	public void Return(PoolItem item)
	{
		item.gameObject.SetActive(false);
		item.transform.parent = transform;
		free.Add(item);
	}
}
