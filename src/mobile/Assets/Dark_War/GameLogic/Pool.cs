using System.Collections.Generic;
using UnityEngine;

public class Pool : MonoBehaviour
{
	public PoolItem[] prefabs;

	private readonly List<PoolItem> free = new List<PoolItem>();

	public int Size
	{
		get { return prefabs.Length; }
	}

	public T GetRandomItem<T>() where T : Component
	{
		PoolItem item;
		if (free.Count > 0)
		{
			int i = Random.Range(0, free.Count);
			item = free[i];
			free.RemoveAt(i);
		}
		else
		{
			item = Instantiate(prefabs[Random.Range(0, prefabs.Length)]) as PoolItem;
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
