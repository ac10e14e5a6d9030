/*
 * Slides the tray along world Z by swing (0.7) on doInteract: out when it is in and the oven door
 * is open, back in when it is out. Each request is consumed by resetting the object's state to
 * idle.
 */
using UnityEngine;

public class ovenTray : buttonController {
    ovenController oven;
    private float swing = .7f;
    void Start () {
        baseStart();
        oven = Obj.rootObject.GetComponent<ovenController>();
    }

	// Update is called once per frame
	void Update () {
		if(Obj.state == "doInteract"){
            Obj.state = "idle";
            if(!opened && oven.door.opened){
                // The move is relative to the current position, so opened must stay in step with
                // where the tray actually is or repeated presses drift it.
                this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z + swing);
                opened = true;
            }else if(opened) {
                this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z - swing);
                opened = false;
            }
        }
	}
}
