/*
 * Toggles pause on the Escape button, setting Time.timeScale to 0 or 1 together with
 * GM.State.Paused. Update also restores timeScale when something else clears Paused, such as the
 * pause window's Continue button.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class pauseController : MonoBehaviour {
	private GameController GM;
	void Start () {
		GM = GetComponent<GameController>();

	}

    void Update() {
		if(Input.GetButtonDown("Escape")){
			Pause();
		}

		if (Time.timeScale == 0 && !GM.State.Paused) {
			Time.timeScale = 1;
		}
	}

    public void Pause() {
		if (GM.State.Paused) {
			Time.timeScale = 1;
			GM.State.Paused = false;
		} else {
			Time.timeScale = 0;
			GM.State.Paused = true;
		}
    }


}
