/*
 * Opens and closes the oven door on doInteract. Opening swings the door to 175 degrees about Y and
 * sets the oven's doorOpen flag; closing is refused while the oven's tray is out.
 */
using UnityEngine;

public class ovenDoor : buttonController {
    public GameObject theDoor;
    ovenController oven;
    // Start is called before the first frame update
    void Start () {
        baseStart();
        // The oven comes from rootObject, so this part must sit under an object that carries
        // ovenController; the tray link is read from that oven.
        oven = Obj.rootObject.GetComponent<ovenController>();
    }

	// Update is called once per frame
	void Update () {
        if(Obj.state == "doInteract"){
            // The request is consumed before any check, so a refused close is dropped rather than
            // retried.
            Obj.state = "idle";
            if(!opened){
                theDoor.transform.rotation = Quaternion.Euler(new Vector3(0,175,0));
                opened = true;
                oven.doorOpen = true;
            }else if(!oven.tray.opened) {
                theDoor.transform.rotation = Quaternion.Euler(new Vector3(0,0,0));
                opened = false;
                oven.doorOpen = false;
            }
            
        }
	}
}
