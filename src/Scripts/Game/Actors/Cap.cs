/*
 * Moves the runner character sideways, tracks its action state, plays camera turn animations and
 * resets it between runs. Lane changes and ChangePositionBy2 only set a target x, lastPositionX.
 * The UpdateCapPosition coroutine eases currentPosition.x toward that target each frame through
 * ChangePositionBy, which clamps it, writes it to the anchor and yaws the model by the step. A
 * state enum gates Turn and Slide, and FinishTurn schedules the return to Running. Run, Pause,
 * Unpause, Stop, the hit handlers and Reset start or stop that coroutine by name, and ResetCam and
 * Reset restore poses cached in Awake.
 */
using System;
using System.Collections;
using UnityEngine;
using Random = UnityEngine.Random;

public class Cap : MonoBehaviour
{
    private Animator animator;
    public Transform cameraTransform;
    public Transform anchor;

    private Vector3 currentPosition = Vector3.zero;
    private Transform tf;

    private Vector3 initialPosition;
    private Vector3 initialModelPosition;
    private Vector3 initialCameraPosition;
    private Quaternion initialCameraRotation;

    private bool alternateJump;
    private bool alternateSlide;

    public Transform coinCollider;
    /// <summary>
    /// Baseline for ScaleCoinCollider, so scaling factors never compound; it falls back to
    /// Vector3.one when no coin collider is assigned.
    /// </summary>
    private Vector3 initialCoinColliderScale;

    private State currentState = State.Running;
    private bool canAngle = true;

    private Side currentLane = Side.Middle;

    /// <summary>
    /// Target x that UpdateCapPosition eases toward; ChangeLane sets it through ChangePositionTo,
    /// and ChangePositionBy2 sets it too.
    /// </summary>
    private float lastPositionX;

    public Transform headItemAnchor;
    private GameObject headItem;

    public bool invulnerableFromAnim;

    private enum State
    {
        Idle,
        Running,
        Jumping,
        Sliding,
        Turning
    }

    float animatorSpeedFactor = 1;
    private bool shouldGlowOnSpin;
    private CapTimer timer;

    void Awake()
    {
        animator = GetComponent<Animator>();
        tf = transform;
        currentPosition = initialPosition = anchor.position;
        initialCoinColliderScale = coinCollider ? coinCollider.localScale : Vector3.one;
        initialModelPosition = tf.localPosition;
        timer = GetComponent<CapTimer>();
        if (!camInitialized)
        {
            camAnchorLocalPos = cameraAnchor.localPosition;
            camAnchorLocalRot = cameraAnchor.localRotation;
            camLocalPos = cameraTransform.localPosition;
            camLocalRot = cameraTransform.localRotation;
            camInitialized = true;
        }
    }

    /// <summary>
    /// Each call starts another instance of the coroutine by name; Stop, Pause, Reset and the hit
    /// handlers stop it by the same name.
    /// </summary>
    public void Run(bool fromContinue = false)
    {
        currentState = State.Running;
        this.StartCoroutine(UpdateCapPosition);
    }

    public void Turn(Direction direction)
    {
        if (currentState == State.Running || currentState == State.Jumping || currentState == State.Sliding)
            currentState = State.Turning;
    }

    public Animation camAnim;
    public AnimationClip turnLeft;
    public AnimationClip turnRight;
    public AnimationClip runLeft;
    public AnimationClip runRight;

    /// <summary>
    /// Any direction other than Left plays turnRight; Rewind makes the clip restart from its first
    /// frame even if it is already playing.
    /// </summary>
    public void TurnCameraAnim(Direction dir)
    {
        if (dir == Direction.Left)
        {
            if (camAnim != null)
            {
                camAnim.clip = turnLeft;
                camAnim.Rewind();
                camAnim.Play();
            }
        }
        else
        {
            if (camAnim != null)
            {
                camAnim.clip = turnRight;
                camAnim.Rewind();
                camAnim.Play();
            }
        }
    }

    public void FinishTurn()
    {
        if (currentState == State.Turning)
        {
            // Fires AnimFinished after 0.45 s; Reinvoke cancels a pending call first, so repeated
            // calls push the deadline back instead of queuing several.
            this.Reinvoke(AnimFinished, 450 * 1.0f / 1000);
        }
    }

    public bool IsTurning()
    {
        return currentState == State.Turning;
    }

    /// <summary>
    /// Returns whether the slide was accepted; a second Slide while Sliding, or a call while Idle
    /// or Turning, returns false.
    /// </summary>
    public bool Slide()
    {
        if (currentState == State.Running || currentState == State.Jumping)
        {
            currentState = State.Sliding;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Reached only by name through Invoke, so renaming it breaks FinishTurn's delayed call.
    /// </summary>
    void AnimFinished()
    {
        currentState = State.Running;
    }

    public Transform cameraAnchor;
    private Vector3 camAnchorLocalPos;
    private Vector3 camLocalPos;
    private Quaternion camAnchorLocalRot;
    private Quaternion camLocalRot;
    private bool camInitialized;

    public void ResetCam()
    {
        camAnim.Stop();
        cameraAnchor.localPosition = camAnchorLocalPos;
        cameraAnchor.localRotation = camAnchorLocalRot;
        cameraTransform.localPosition = camLocalPos;
        cameraTransform.localRotation = camLocalRot;
    }

    public void ChangePositionBy(float deltaPos)
    {
        currentPosition.x = Mathf.Clamp(currentPosition.x + deltaPos, -GameParams.laneWidth, GameParams.laneWidth);
        anchor.position = currentPosition;
        // Yaw follows this step's size: a step of 0.5 gives 22.5 degrees above speed 1, but 150
        // clamped to 60 at lower speed; a zero step straightens the model.
        if (canAngle)
        {
            if (GameController.instance.GetSpeed() > 1)
                tf.SetLocalEulerY(Mathf.Clamp(deltaPos * 45, -90, 90));
            else
                tf.SetLocalEulerY(Mathf.Clamp(deltaPos * 300.0f, -60, 60));
        }
    }

    IEnumerator UpdateCapPosition()
    {
        while (true)
        {
            // The step is the remaining distance times dt times 20, capped at 120 times dt; with
            // dt 0.02, 3 units to go gives 1.2, while 10 units gives 4, capped to 2.4.
            var currentMoveLimit = 4.0f * TimeManager.deltaTime * 30;
            ChangePositionBy(Mathf.Clamp((-currentPosition.x + lastPositionX) * TimeManager.deltaTime * 20.0f, -currentMoveLimit, currentMoveLimit));
            yield return null;
        }
    }

    /// <summary>
    /// Zeroes both the current and the target x so the coroutine does not pull back; the anchor
    /// itself moves only at the next ChangePositionBy.
    /// </summary>
    public void ResetCapPosition()
    {
        currentPosition.x = 0;
        lastPositionX = 0;
    }

    void DisableInvulnerability()
    {
        invulnerableFromAnim = false;
    }

    private IEnumerator ShopRotate()
    {
        while (true)
        {
            tf.Rotate(0, Time.deltaTime * 50, 0);
            yield return null;
        }
    }

    public void SetAnimatorSpeed(float speedFactor)
    {
        animatorSpeedFactor = speedFactor;
        animator.speed = animatorSpeedFactor;
    }

    public void Pause()
    {
        this.StopCoroutine(UpdateCapPosition);
        SetAnimatorSpeed(0);
        timer.Pause();
    }

    public void Unpause()
    {
        // Restores animator speed to 1, not to any factor set before Pause.
        SetAnimatorSpeed(1);
        this.StartCoroutine(UpdateCapPosition);
        timer.Resume();
    }

    private void MoveForward(float sideDistance, float roadDistance)
    {
        currentPosition.x += sideDistance;
        currentPosition.z += roadDistance;
    }

    private void MoveBackward(float sideDistance, float roadDistance)
    {
        currentPosition.x -= sideDistance;
        currentPosition.z -= roadDistance;
    }

    private void MoveLeft(float sideDistance, float roadDistance)
    {
        currentPosition.y += sideDistance;
        currentPosition.z += roadDistance;
    }

    private void MoveRight(float sideDistance, float roadDistance)
    {
        currentPosition.y -= sideDistance;
        currentPosition.z -= roadDistance;
    }

    /// <summary>
    /// Shifts the target relative to itself; if the clamped result is within 0.1 of the old target,
    /// as when pushing outward at an edge or with a delta under 0.1, the target stays and side
    /// speed is set to 0.
    /// </summary>
    public void ChangePositionBy2(float deltaPos)
    {
        var newPos = Mathf.Clamp(lastPositionX + deltaPos, -GameParams.laneWidth, GameParams.laneWidth);
        if (Mathf.Abs(lastPositionX - newPos) < 0.1f)
        {
            AnimAndFXManager.instance.SetSideSpeed(0);
        }
        else
        {
            lastPositionX = newPos;
            AnimAndFXManager.instance.SetSideSpeed(deltaPos);
        }
    }

    public void ChangePositionTo(float newPos)
    {
        lastPositionX = newPos;
    }

    /// <summary>
    /// Moves at most one lane per call: Left while already in the left lane, or Side.Middle,
    /// changes nothing.
    /// </summary>
    public void ChangeLane(Side side)
    {
        switch (currentLane)
        {
            case Side.Left:
                if (side == Side.Right)
                {
                    ChangePositionTo(0);
                    currentLane = Side.Middle;
                }
                break;
            case Side.Middle:
                if (side == Side.Left)
                {
                    ChangePositionTo(-GameParams.laneWidth);
                    currentLane = Side.Left;
                }
                else if (side == Side.Right)
                {
                    ChangePositionTo(GameParams.laneWidth);
                    currentLane = Side.Right;
                }
                break;
            case Side.Right:
                if (side == Side.Left)
                {
                    ChangePositionTo(0);
                    currentLane = Side.Middle;
                }
                break;
        }
    }

    /// <summary>
    /// Shifts the position by one unit at once, bypassing the easing; lastPositionX is unchanged,
    /// so the coroutine then eases back toward the target. Anything other than Right goes left.
    /// </summary>
    public void Evade(Side side)
    {
        if (side == Side.Right)
            ChangePositionBy(1);
        else
            ChangePositionBy(-1);
    }

    private void TownStart()
    {
        stageRunStart = true;
    }

    public void PlayObstacleHit(Transform atPoint)
    {
        PlayObstacleHit();
        if (atPoint != null)
            anchor.SetPositionZ(atPoint.position.z);
    }

    public void PlayObstacleHit()
    {
        // The camera is reset before coroutines stop; Stop's CancelInvoke also drops a pending
        // AnimFinished, so a hit mid-turn leaves the state Turning.
        ResetCam();
        this.StopAllCoroutines();
        tf.SetLocalEulerY(0);
        Stop();
    }

    public void PlayObstacleTrip(Transform atPoint = null)
    {
        this.StopAllCoroutines();
        tf.SetLocalEulerY(0);
        if (atPoint != null)
            anchor.SetPositionZ(atPoint.position.z);
        Stop();
    }

    public void PlayRoadEnd()
    {
        this.StopAllCoroutines();
        tf.SetLocalEulerY(0);
        Stop();
    }

    void Emerge()
    {
        // Tweens are stopped first; otherwise an active tween could keep moving the model after
        // its y is restored.
        iTween.Stop(gameObject);
        tf.SetLocalPositionY(initialModelPosition.y);
    }

    public void SetHeadItem(GameObject go)
    {
        headItem = go;
        go.transform.parent = headItemAnchor;
        go.transform.ResetLocal();
    }

    public void ClearItems()
    {
        if (headItem != null)
        {
            Destroy(headItem);
            headItem = null;
        }
    }

    public void Stop()
    {
        CancelInvoke();
        this.StopCoroutine(UpdateCapPosition);
    }

    public void Reset(bool withContinue = false)
    {
        // Pending invokes and coroutines go first, so a queued AnimFinished cannot switch the
        // state back to Running after it is set to Idle.
        CancelInvoke();
        StopAllCoroutines();

        currentState = State.Idle;
        AnimAndFXManager.instance.SetIdle();

        ResetCam();
        SetAnimatorSpeed(1);

        currentLane = Side.Middle;
        lastPositionX = 0;

        //everything serves to reset the position if dead was triggered by fall
        tf.localPosition = initialModelPosition;
        anchor.position = currentPosition = initialPosition;

        canAngle = true;

        invulnerableFromAnim = false;
    }

    public void Continue()
    {
        invulnerableFromAnim = false;
        Run(true);
        AnimAndFXManager.instance.SetSpeed(1);
    }

    public void ScaleCoinCollider(float factor)
    {
        // Scales from the Awake baseline, so a factor of 2 followed by 1 returns the collider to
        // its original size.
        coinCollider.localScale = initialCoinColliderScale * factor;
    }

    public void ApproxLane()
    {
        // Thresholds are 5 units either side of center: x of -6 gives Left, 3 gives Middle, and
        // exactly 5 still gives Middle.
        if (currentPosition.x < -5)
        {
            currentLane = Side.Left;
        }
        else if (currentPosition.x > 5)
        {
            currentLane = Side.Right;
        }
        else
        {
            currentLane = Side.Middle;
        }
    }

    public bool stageRunStart;
}
