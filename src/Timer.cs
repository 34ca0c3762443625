/*
 * Countdown that sets IsReady once timeSpan seconds of unscaled time pass, so it keeps running
 * while Time.timeScale is 0. Reset restarts it, and SetDuration takes effect only at the next
 * Reset.
 */
using UnityEngine;

public class Timer : MonoBehaviour
{
    public string timerName = "Timer";
    public float timeSpan = 1;

    private float currentTime;

    private bool isready = false;

    public bool IsReady
    {
        get
        {
            return isready;
        }
    }

    private void Awake()
    {
        Reset();
    }

    private void Update()
    {
        if (currentTime > 0)
        {
            Tick(Time.unscaledDeltaTime);
        }
        else
        {
            // A timeSpan of zero or less makes the timer ready on its first frame.
            isready = true;
        }
    }

    public void Reset()
    {
        currentTime = timeSpan;
        isready = false;
    }

    public void SetDuration(float duration)
    {
        timeSpan = duration;
    }

    public void Tick(float delta)
    {
        currentTime -= delta;
        if (currentTime <= 0)
        {
            isready = true;
            currentTime = 0;
        }
    }
}
