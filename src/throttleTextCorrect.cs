using System;
using UnityEngine;

[Serializable]
public class throttleTextCorrect : MonoBehaviour
{
    public virtual void Start()
    {
        // On screens 480 px wide or narrower, the label is shifted 6 px left and 70 px down, once,
        // at start.
        if (Screen.width <= 480)
        {
            Vector2 tempVar = new Vector2();
            tempVar.x = ((Component)this).guiText.pixelOffset.x - 6;
            tempVar.y = ((Component)this).guiText.pixelOffset.y - 70;
            ((Component)this).guiText.pixelOffset = tempVar;
        }
    }
}
