using UnityEngine;

/// <summary>
/// Base for placeable furniture; state is a string compared by literal values.
/// </summary>
public class furnitureController : MonoBehaviour {
    public GameObject npcLocation;
    public GameObject reservedBy;
    public GameObject isThere;
    public interactController interactController;
    public string state = "idle";
    // Start is called before the first frame update
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }
}
