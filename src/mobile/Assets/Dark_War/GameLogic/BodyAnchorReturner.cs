/*
 * Holds a Transform set in the editor and returns it on request.
 */
using UnityEngine;

public class BodyAnchorReturner : MonoBehaviour
{
	public Transform anchor;

	public Transform GetAnchor()
	{
		return anchor;
	}
}
