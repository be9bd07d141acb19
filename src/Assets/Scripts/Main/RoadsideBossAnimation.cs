/*
 * Plays a boss animation when something enters the trigger, then puts the object back where it
 * began. Awake records the local pose and the renderer, and the coroutine waits for the
 * animation's length before restoring the pose and hiding the mesh again.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(SphereCollider))]
[RequireComponent(typeof(Animator))]
public sealed class RoadsideBossAnimation : MonoBehaviour
{
    private Quaternion startRotation;
    private Vector3 startPosition;
    private Animator anim;
    private int triggerHash;
    private Renderer rend;
    private float length;

    private void Awake()
    {
        startPosition = transform.localPosition;
        startRotation = transform.localRotation;
        anim = GetComponent<Animator>();
        triggerHash = Animator.StringToHash("Start");
        rend = GetComponentInChildren<SkinnedMeshRenderer>();
    }

    private void OnTriggerEnter()
    {
        rend.enabled = true;
        anim.SetTrigger(triggerHash);
        StartCoroutine(WaitAnimationFinished());
    }

    private IEnumerator WaitAnimationFinished()
    {
        // Waiting one frame lets the Start trigger begin its transition, so the next state's
        // length can be read and used as the wait time.
        yield return null;
        length = anim.GetNextAnimatorStateInfo(0).length;
        yield return new WaitForSeconds(length);
        transform.localPosition = startPosition;
        transform.localRotation = startRotation;
        rend.enabled = false;
    }
}
