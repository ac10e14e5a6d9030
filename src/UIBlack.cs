/*
 * Dims the screen with a child RawImage while the game is paused and clears it when play resumes.
 * Changes are skipped while GM.State.Init is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBlack : UIBeans
{
    private RawImage Img;
    private bool Faded;
    private bool Init;

    protected override void Awake()
    {
        base.Awake();
        Img = GetComponentInChildren<RawImage>();
    }

    void Update()
    {
        if (!GM.State.Init)
        {
            // Faded is true when the image is transparent, so each direction fires only once per
            // pause change.
            if (GM.State.Paused && Faded)
            {
                DoFade(false);
            }
            else if (!GM.State.Paused && !Faded)
            {
                DoFade(true);
            }    
        }
    }

    /// <summary>
    /// Fades into black or out from black.
    /// </summary>
    /// <param name="Fade">Describes the type of Fade, false = Black, true = transparent </param>
    private void DoFade(bool Fade, float FadeTime = 0.2f)
    {
        if (Fade)
        {
            // Only the first transparent fade that uses the default time runs over 3 seconds
            // instead of 0.2. This gives a slower opening reveal.
            if (!Init && FadeTime == 0.2f)
            {
                FadeTime = 3;
                Init = true;
            }
            
            Img.CrossFadeAlpha(0f, FadeTime, true);
            Faded = true;
        }
        else
        {
            // A paused screen stays partly see-through at alpha 0.8 rather than fully black.
            Img.CrossFadeAlpha(0.8f, FadeTime, true);
            Faded = false;
        }
    }
}
