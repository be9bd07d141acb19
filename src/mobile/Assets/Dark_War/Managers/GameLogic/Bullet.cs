/*
 * Has no members, so it only marks the GameObject that carries it.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
}
