using UnityEngine;

public class ovenController : furnitureController {
    public buttonController door;
    public buttonController tray;
    public bool doorOpen = false;

	// Start is called before the first frame update
	void Start () {
	}

	// Update is called once per frame
	void Update () {
		// State is not changed here, so doInteract stays in effect.
		if(state == "doInteract"){
            print("Switching Oven");
		}
	}
}
