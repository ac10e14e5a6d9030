/*
 * Slides the options panel to BaseX while paused and off to the left otherwise. It tweens again
 * only when the pause state changes.
 */
using UnityEngine;

public class UIOptions : UIBeans
{
    RectTransform Transform;
    bool SlidIn;

    void Start()
    {
        TweenItX(isPaused, BaseX, 0.2f);
    }

    void Update()
    {
        if(GM.State.Paused != isPaused)
        {
            isPaused =GM.State.Paused;
            TweenItX(isPaused, BaseX, 0.2f);
        }
    }
}
