/*
 * Tracks one drag of mouse button 0. dx and dy hold the latest frame's movement multiplied by
 * frame time, while sumDx and sumDy total the raw pixel movement. A release zeroes all values and
 * turns the component off, so SetOnOff(true) is needed before another drag is read. While off, the
 * outputs stay zero.
 */
using UnityEngine;

public class SimpleSwipe : MonoBehaviour
{
    private static SimpleSwipe instance;

    /// <summary>
    /// Returns the cached instance, else the first one found in the scene, else a new object named
    /// Swipe carrying a fresh component.
    /// </summary>
    public static SimpleSwipe Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<SimpleSwipe>();
                if (instance == null)
                {
                    GameObject container = new GameObject("Swipe");
                    instance = container.AddComponent<SimpleSwipe>();
                }
            }
            return instance;
        }
    }

    public bool isOn = true;
    public float dx;
    public float dy;
    public float sumDx;
    public float sumDy;
    public bool isUnscaledDeltaTime;

    public float mouseCurrX;
    public float mousePrevX;
    public float mouseCurrY;
    public float mousePrevY;

    bool b;
    float dt;

    /// <summary>
    /// Sets GameController's isFly to the opposite of flag.
    /// </summary>
    public void SetOnOff(bool flag)
    {
        isOn = flag;
        GameController.Instance.isFly = !flag;
    }


    void Update()
    {
        if (isOn == true)
        {
            if (Input.GetMouseButtonDown(0))
            {
                // Both positions take the press point, so the first frame's dx and dy are zero; dt
                // opens a 1000-second sampling window.
                dt = 1000;
                b = true;
                dy = 0;
                mouseCurrX = Input.mousePosition.x;
                mousePrevX = mouseCurrX;
                mouseCurrY = Input.mousePosition.y;
                mousePrevY = mouseCurrY;
            }

            if (Input.GetMouseButtonUp(0))
            {
                isOn = false;
                b = false;
                dy = 0;
                dx = 0;
                sumDx = 0;
                sumDy = 0;
            }

            // Once dt falls below zero, sampling stops until the next press resets dt and b.
            if (dt < 0)
            {
                dt = 0;
                b = false;
            }
            else
            {
                if (isUnscaledDeltaTime == true)
                {
                    dt -= Time.unscaledDeltaTime;
                }
                else
                {
                    dt -= Time.deltaTime;
                }

                if (b == true)
                {
                    mousePrevX = mouseCurrX;
                    mouseCurrX = Input.mousePosition.x;
                    dx = mouseCurrX - mousePrevX;

                    mousePrevY = mouseCurrY;
                    mouseCurrY = Input.mousePosition.y;
                    dy = mouseCurrY - mousePrevY;

                    sumDx += dx;
                    sumDy += dy;
                }
            }

            // Example: a 20-pixel move in a 0.02-second frame gives dx 0.4, while sumDx grows by
            // 20.
            if (isUnscaledDeltaTime == true)
            {
                dx *= Time.unscaledDeltaTime;
                dy *= Time.unscaledDeltaTime;
            }
            else
            {
                dx *= Time.deltaTime;
                dy *= Time.deltaTime;
            }
        }
        else
        {
            dx = 0f;
            dy = 0f;
            sumDx = 0f;
            sumDy = 0f;
        }
    }
}
