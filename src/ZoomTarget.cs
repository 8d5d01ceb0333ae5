/*
 * While isZoom is set, moves target's local position toward finish when key is "+" and toward
 * start when key is "-". Speed begins as the z distance divided by time, and time grows by one
 * each frame, so every step is shorter than the last. SetSpeed restores the initial speed and time
 * before another zoom.
 */
using System;
using UnityEngine;

public class ZoomTarget : MonoBehaviour
{
    public Transform target;
    public Vector3 start;
    public Vector3 finish;
    public float time;
    public bool isZoom;
    public string key;
    public float speed;
    private float startSpeed;
    private float startTime;
    private float step;

    private void Awake()
    {
        isZoom = false;
        // Only the z difference sets speed, even though MoveTowards moves in all three axes. For
        // example, a z distance of 10 with time 5 gives speed 2, then 10/6 and 10/7 on the
        // following frames.
        speed = Math.Abs((finish - start).z) / time;
        startSpeed = speed;
        startTime = time;
        step = 1;
    }
    void Update()
    {
        if (isZoom)
        {
            if (key == "+")
            {
                if (target.localPosition != finish)
                {
                    target.localPosition = Vector3.MoveTowards(target.localPosition, finish, speed);

                    time += step;
                    speed = Math.Abs((finish - start).z) / time;
                }
                else
                {
                    isZoom = false;
                }
            }
            else if (key == "-")
            {
                if (target.localPosition != start)
                {
                    target.localPosition = Vector3.MoveTowards(target.localPosition, start, speed);

                    time += step;
                    speed = Math.Abs((finish - start).z) / time;
                }
                else
                {
                    isZoom = false;
                }
            }
            else
            {
                // Any other key stops the zoom at once.
                isZoom = false;
            }
        }
    }

    /// <summary>
    /// Jumps straight to finish without animating and leaves isZoom, speed and time unchanged.
    /// </summary>
    public void SetFinishPosition()
    {
        target.localPosition = finish;
    }

    public void SetSpeed()
    {
        speed = startSpeed;
        time = startTime;
    }
}
