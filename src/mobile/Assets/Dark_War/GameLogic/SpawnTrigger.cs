/*
 * An empty marker component whose attribute makes Unity keep a Collider on the same object.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class SpawnTrigger : MonoBehaviour {
}
