/*
 * Instantiates a template under a parent at a local position, then copies the template's local
 * rotation and scale, since reparenting keeps world values instead.
 */
using UnityEngine;

public static class CreationHelper
{
	public static void SpawnLocal(GameObject template, Transform parent, Vector3 localPosition)
	{
		GameObject go = Object.Instantiate(template) as GameObject;
		go.transform.parent = parent;
		go.transform.localPosition = localPosition;
		go.transform.localRotation = template.transform.localRotation;
		go.transform.localScale = template.transform.localScale;
	}
}
