/*
 * Shows a cookie's bake level. bake raises itemSpec only while the given temperature is above 60,
 * and Update picks the material from itemSpec, notifying once on first becoming baked and once on
 * first burning.
 */
using UnityEngine;

public class cookieController : objController {
    public Material raw;
    public Material baked;
    public Material burned;
    private bool bakeMsgSend;
    private bool burnedMsgSend ;
    public float bakeness = 1f;

    void Update() {
        // Below 61 is raw, 61 to under 80 is baked, and 80 or more is burned; e.g. 79.9 still
        // counts as baked.
        if(itemSpec < 61){
            this.GetComponent<Renderer>().sharedMaterial = raw;
        }else if(itemSpec < 80){
            this.GetComponent<Renderer>().sharedMaterial = baked;
            if(!bakeMsgSend){
				gamegui.GetNotification("Baked", itemName);
                bakeMsgSend = true;
            }
        }else{
            this.GetComponent<Renderer>().sharedMaterial = burned;
            if(!burnedMsgSend){
				gamegui.GetNotification("Burned", itemName);
                burnedMsgSend = true;
            }
        }
    }

    public void bake (float temp)  {
        if(temp > 60){
            // With bakeness 1, itemSpec rises by one unit per second of baking.
            itemSpec += Time.deltaTime * bakeness;
        }
    }
}
