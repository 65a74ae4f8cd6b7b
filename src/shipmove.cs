/*
 * Moves the object each frame along direction in its local axes, scaled by speed (default 5) per
 * second, and stops while MainScript.paused is set.
 */
using System;
using UnityEngine;

[Serializable]
public class shipmove : MonoBehaviour
{
    public float speed;

    public Vector3 direction;

    public shipmove()
    {
        speed = 5F;
    }

    public virtual void Update()
    {
        if (MainScript.paused)
            return;
        // direction is not normalized, so its length scales the motion: (0,0,2) at speed 5 moves
        // 10 units per second.
        transform.Translate(direction * speed * Time.deltaTime, Space.Self);
    }
}
