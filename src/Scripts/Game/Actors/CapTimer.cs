/*
 * One-shot countdown that calls an action once the given seconds have passed, using the
 * component's enabled flag so Update runs only while counting. Pause only disables it; Resume
 * re-enables it only while a countdown is pending, since on survives a pause but not Finish or
 * Cancel.
 */
using System;
using UnityEngine;

public class CapTimer : MonoBehaviour
{
    Action CompletionAction;
    float currentTime;
    float targetTime;
    bool on;

    void Awake()
    {
        enabled = false;
    }

    public void StartTimer(float time, Action action)
    {
        CompletionAction = action;
        on = true;
        currentTime = 0;
        targetTime = time;
        enabled = true;
    }

    void Update()
    {
        currentTime += Time.deltaTime;
        // The test is strictly greater, so it fires on the first frame after the target is
        // exceeded.
        if (currentTime > targetTime)
        {
            Finish();
        }
    }

    void Finish()
    {
        enabled = false;
        on = false;
        CompletionAction();
    }

    public void Cancel()
    {
        CompletionAction = null;
        enabled = false;
        on = false;
    }

    public void Pause()
    {
        enabled = false;
    }

    public void Resume()
    {
        enabled = on;
    }
}
