/*
 * Sets the static triggered to 1 when a collider enters this trigger and to 0 when one leaves.
 */
using System;
using UnityEngine;

[Serializable]
public class sensorrear : MonoBehaviour
{
    [NonSerialized]
    public static int triggered;

    public virtual void OnTriggerEnter(Collider other)
    {
        triggered = 1;
    }

    public virtual void OnTriggerExit(Collider other)
    {
        triggered = 0;
    }
}
