/*
 * Destroys its own GameObject at start whenever the game controller reports a non-stable game.
 */
using UnityEngine.Events;
using UnityEngine;

public class RemoveInNightly : MonoBehaviour
{
    GameController GM;

    void Start() {
        GM = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
        if (!GM.Game.Stable) {
            Destroy(gameObject);
        }
    }
}
