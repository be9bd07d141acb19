/*
 * Base for item views that refresh their display through Init when a menu sets them up.
 */
using UnityEngine;

public abstract class DWItemView : MonoBehaviour 
{
	public abstract void Init();
}
