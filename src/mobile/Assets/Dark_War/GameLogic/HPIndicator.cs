/*
 * Base for anything that displays health as a fraction passed to SetHP.
 */
using UnityEngine;

public abstract class HPIndicator : MonoBehaviour
{
	public abstract void SetHP(float fraction);
}
