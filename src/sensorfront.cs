/*
 * Flags whether anything is inside this trigger: the static triggered and the instance field test
 * become 1 on enter and 0 on exit.
 */
using System;
using UnityEngine;

[Serializable]
public class sensorfront : MonoBehaviour
{
    [NonSerialized]
    public static int triggered;

    public int test = 0;

    public virtual void OnTriggerEnter(Collider other)
    {
        triggered = 1;
        test = 1;
    }

    public virtual void OnTriggerExit(Collider other)
    {
        triggered = 0;
        test = 0;
    }
}
