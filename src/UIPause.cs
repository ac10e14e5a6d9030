using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class UIPause : UIBeans
{
    public Button QuitButton;
    public Button ResumeButton;
    public Button RestartButton;

    // Start is called before the first frame update
    void Start()
    {
        QuitButton.onClick.AddListener(QuitGame);
        ResumeButton.onClick.AddListener(ResumeGame);
        RestartButton.onClick.AddListener(RestartGame);
        // Sends the panel off to the left at start without animation of pause state; Update then
        // slides it out to the right.
        TweenItX(isPaused, BaseX, 0.2f, false);
    }

    // Update is called once per frame
    void Update()
    {
        // Tweens only when the pause state changes, not every frame.
        if(GM.State.Paused != isPaused)
        {
            isPaused = GM.State.Paused;
            TweenItX(isPaused, BaseX, 0.2f, true);
        }
    }
}
