/*
 * A trigger volume that calls SetBehind(true) on any entering DWEnemy and then raises
 * zombieBehindEvent for listeners.
 */
using UnityEngine;

public class ZombieBehind : MonoBehaviour
{
    public static event System.Action zombieBehindEvent;
    void OnTriggerEnter(Collider c)
    {
        DWEnemy zombie;
        if ((zombie = c.GetComponent<DWEnemy>()) != null)
        {
            zombie.SetBehind(true);
            if (zombieBehindEvent != null)
            {
                zombieBehindEvent();
            }
        }
    }
}
