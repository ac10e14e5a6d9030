using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

/// <summary>
/// Base class to make all UI have similar properties.
/// </summary>
public class UIBeans : MonoBehaviour
{
    protected GameController GM;
    protected bool isPaused;
    protected float BaseX;
    
    protected virtual void Awake()
    {
        GM = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
        // Records the on-screen x so panels can slide back to where they were placed.
        BaseX = this.transform.position.x;
    }
    
    /// <summary>
    /// Event to quit game.
    /// Used for UI
    /// </summary>
    public virtual void QuitGame()
    {
        Application.Quit();
    }

    /// <summary>
    /// Event to resume game.
    /// </summary>
    public virtual void ResumeGame()
    {
        GM.State.Paused = false;
    }

    /// <summary>
    /// Event to restart game.
    /// </summary>
    public virtual void RestartGame()
    {
        SceneManager.LoadScene(1);
    }

    /// <summary>
    /// Tween the objects (the UI) according to its state
    /// If isPausing, then moving in, else moving Out from the screen.
    /// </summary>
    protected void TweenItX(bool Paused, float MoveX, float Duration = 0.2f, bool ToRight = false)
    {
        if (Paused)
        {
            // Kills running tweens first so a quick pause and unpause does not leave two moves
            // fighting.
            this.transform.DOKill();
            // SetUpdate(true) runs on unscaled time, so the slide-in still plays if the timescale
            // is zero while paused.
            this.transform.DOMoveX(MoveX, Duration).SetUpdate(true);
        }
        else
        {
            this.transform.DOKill();
            float Dist = Screen.width;
            
            //if panel goes to left
            if(ToRight == false)
            {
                // Off-screen left is negative screen width; to the right is twice the width, past
                // the right edge.
                Dist = -Dist;
            }
            else
            {
                Dist *= 2;
            }
            // Uses scaled time, unlike the slide-in.
            this.transform.DOMoveX(Dist, Duration);
        }

    }
}
