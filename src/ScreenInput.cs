/*
 * Supplies axis values that replace Unity's input axes on mobile. In mobile mode GetAxis maps
 * "Horizontal" and "Vertical" to the left axes and "Mouse X" and "Mouse Y" to the right ones;
 * otherwise it passes through to Input.GetAxis. The left axes come from the thumbpad setters or,
 * with mobile controls on, from drags of the finger that owns the left half of the screen. The
 * right axes pass through a dead zone. Every static member uses instance, which Start assigns.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScreenInput : MonoBehaviour {
    public static ScreenInput instance;
    public float cameraSensitivity = 0.1f;
    public float inputSensitivity = 0.1f;

    /// <summary>
    /// -1 means no finger owns that half; a new touch claims a half only while it is free.
    /// </summary>
    private int leftFingerID = -1;
    private int rightFingerID = -1;

    float lhAxis;
    float lvAxis;

    float rhAxis;
    float rvAxis;

    public float deadZone = 0.3f;

    private static Dictionary<string, int> bn;

    // Use this for initialization
    void Start()
    {
        instance = this;
        Input.multiTouchEnabled = true;
    }

    // Update is called once per frame
    void Update ()
    {
        if(GameManager.UseMobileControls)
        {
            MobileInput();
        }
	}

    void MobileInput()
    {
        if (Input.touchCount > 0) //if there is any touch
        {
            foreach (var touch in Input.touches)
            {
                if (touch.phase == TouchPhase.Began)
                {
                    if (touch.position.x < Screen.width/2) //if it's located in the left screen half  
                        if (leftFingerID == -1)
                            leftFingerID = touch.fingerId;
                }
                if (touch.phase == TouchPhase.Began)
                {
                    if (touch.position.x >= Screen.width / 2) //if it's located in the right screen half  
                        if (rightFingerID == -1)
                            rightFingerID = touch.fingerId;
                }
                // Lifting or cancelling the owning finger frees its half for the next touch.
                if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                {
                    if (touch.fingerId == leftFingerID)
                        leftFingerID = -1;
                    if(touch.fingerId == rightFingerID)
                        rightFingerID = -1;
                }
            }
        }

        if (leftFingerID != -1) //if there is currently controlling finger
        {
            foreach (var touch in Input.touches)
            {
                if (touch.fingerId != instance.leftFingerID)
                    continue;

                // Drag deltas accumulate instead of mapping to position: with inputSensitivity
                // 0.1, a 5-pixel move adds 0.5, and the clamp keeps the axis within -1 to 1.
                lhAxis += touch.deltaPosition.x * inputSensitivity;
                lhAxis = Mathf.Clamp(lhAxis, -1, 1);

                lvAxis += touch.deltaPosition.y * inputSensitivity;
                lvAxis = Mathf.Clamp(lvAxis, -1, 1);
            }
        }
        else
        {
            // With no left finger, the left axes snap back to zero each frame.
            lhAxis = 0;
            lvAxis = 0;
        }
    }

    public static float DeadZoneValue(float val)
    {
        if (Mathf.Abs(val) > instance.deadZone)
        {
            // Rescales the part outside the dead zone to 0..1: with deadZone 0.3, 0.65 becomes
            // (0.65 − 0.3) / 0.7 = 0.5, and anything within ±0.3 becomes 0.
            return (Mathf.Abs(val) - instance.deadZone) / (1 - instance.deadZone) * Mathf.Sign(val);
        }
        return 0;
    }

    public static void SetLHAxis(float value)
    {
        instance.lhAxis = value;
    }

    public static void SetLVAxis(float value)
    {
        instance.lvAxis = value;
    }

    public static void SetRHAxis(float value)
    {
        instance.rhAxis = DeadZoneValue(value);
    }

    public static void SetRVAxis(float value)
    {
        instance.rvAxis = DeadZoneValue(value);
    }

    public static void SetLeftThumbAxis(Vector2 value)
    {
        SetLHAxis(value.x);
        SetLVAxis(value.y);
    }

    public static void SetRightThumbAxis(Vector2 value)
    {
        SetRHAxis(value.x);
        SetRVAxis(value.y);
    }

    public static float GetAxis(string axisName)
    {
        if ((Application.isMobilePlatform || GameManager.UseMobileControls) == false)
            return Input.GetAxis(axisName);
        else
        {
            switch (axisName)
            {
                case "Horizontal":
                    return instance.lhAxis;
                case "Vertical":
                    return instance.lvAxis;
                case "Mouse X":
                    return instance.rhAxis;
                case "Mouse Y":
                    return instance.rvAxis;
            }
            // Unrecognised axis names read as 0 in mobile mode.
            return 0;
        }
    }
}
