/*
 * Toggles the parent station on each doInteract request: idle becomes working, and any other
 * state, including done, goes back to idle. Its own object is then marked interacted.
 */
using UnityEngine;

public class ovenButton : buttonController {
    void Update() {
        if(Obj && Obj.state == "doInteract"){
            if(parentObj){
                if(parentObj.state == "idle"){
                    parentObj.state = "working";
                }else{
                    parentObj.state = "idle";
                }
                
            }
            
            Obj.state = "interacted";
        }
    }
}
