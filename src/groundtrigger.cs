using System;
using UnityEngine;

[Serializable]
public class groundtrigger : MonoBehaviour
{
    /// <summary>
    /// Shared across instances: 1 while touching the ground, 0 after any exit.
    /// </summary>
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
