/*
 * On a doInteract request, moves the parent machine from ready to working or from working to done,
 * then marks its own object interacted so one press acts only once.
 */
using UnityEngine;

public class coffeemakerButton : buttonController {
    void Update() {
        if(Obj && Obj.state == "doInteract"){
            if(parentObj.state == "ready"){
                parentObj.state = "working";
            }else if(parentObj.state == "working") {
                parentObj.state = "done";
            }
            Obj.state = "interacted";
        }
    }
}
