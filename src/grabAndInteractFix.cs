using UnityEngine;

public class grabAndInteractFix : MonoBehaviour {
    Player player;
    LayerMask interactable;
    LayerMask objInteraction;

    // Use this for initialization
    void Start () {
        // Needs a Player-tagged object with a Player when Start runs.
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        interactable = LayerMask.NameToLayer("Interactable");
        objInteraction = LayerMask.NameToLayer("objInteractions");
    }
	
	// Update is called once per frame
	void Update () {
        // Rechecked each frame, so this object sits in objInteractions only while something is
        // held.
        if (player.HoldObj) {
            gameObject.layer = objInteraction;
        }
        else {
            gameObject.layer = interactable;
        }
	}
}
