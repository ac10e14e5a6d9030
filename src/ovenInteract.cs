/*
 * Simulates oven heat. temp rises by heatPower per second while working, falls at half coolPower
 * while done, and otherwise cools at coolPower while at or above 18. Unless idle, the oven also
 * acts as a thermostat, and while the door is shut each held item's bake receives temp, with
 * cookieController taking precedence over objController.
 */
using UnityEngine;

public class ovenInteract : interactController {
    public ovenController oven;
    public float temp = 20f;
    public float heatPower = 1f;
    public float coolPower = 2f;
    public float bakeTemp = 80;
    void Start () {
        baseStart();
	}
	
	// Update is called once per frame
	void Update () {
        baseUpdate();
		if(state == "working"){
            temp += Time.deltaTime * heatPower;
        }else if(state == "done") {
            temp -= Time.deltaTime * (coolPower/2);
        }else{
            if(temp >= 18){
                temp -= Time.deltaTime * coolPower;
            }
        }

        // Thermostat example with bakeTemp 80 and coolPower 2: heating reaches 80 and switches to
        // done, cooling at 1 per second down to 70 switches back to working, and the cycle
        // repeats.
        if(state != "idle"){
            if(temp >= bakeTemp){
                state = "done";
            }else if(temp <= bakeTemp - 10){
                state = "working";
            }
        }

        if(!oven.doorOpen && state != "idle"){
            foreach(interactionPoint i in interactionPoints){
                if(i.item){
                    cookieController ci = i.item.GetComponent<cookieController>();
                    if(ci){
                        ci.bake(temp);
                    }else{
                        objController o = i.item.GetComponent<objController>();
                        if(o){
                            o.bake(temp);
                        }
                    }
                }
            }
        }
	}
}
