/*
 * Shows health by scaling x: a fraction of 0.5 gives half width, and negative values give zero.
 */
using UnityEngine;

public class HPBar : HPIndicator
{
	public override void SetHP(float fraction)
	{
		transform.localScale = new Vector3(Mathf.Max(fraction, 0), 1, 1);
	}
}
