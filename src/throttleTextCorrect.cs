/*
 * Once at start, on screens 480 pixels wide or narrower, shifts this GUIText's pixel offset 6
 * pixels left and 70 down.
 */
using System;
using UnityEngine;

[Serializable]
public class throttleTextCorrect : MonoBehaviour
{
    public virtual void Start()
    {
        if (Screen.width <= 480)
        {
            Vector2 offset = new Vector2();
            offset.x = guiText.pixelOffset.x - 6;
            offset.y = guiText.pixelOffset.y - 70;
            guiText.pixelOffset = offset;
        }
    }
}
