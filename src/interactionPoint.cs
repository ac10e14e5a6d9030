/*
 * One item slot on a station. Each frame it drops its item if the item's rootObject is no longer
 * the owning station; otherwise it moves the item to this point and locks its rotation. It also
 * sets itemLocked once the station is working.
 */
using UnityEngine;

public class interactionPoint : MonoBehaviour {
    public GameObject item;
	public bool itemLocked;
    public bool enableGrav = false;
    public interactController ct;
    private bool itemSet = false;

	void Start () {
	}

	void Update () {
        if(item){
            if(item.GetComponent<objController>().rootObject != ct.gameObject){
                item = null;
                itemSet = false;
            }else{
                if(!itemSet){
                    item.transform.position = this.transform.position;
                    item.GetComponent<objController>().lockRotate();
                    if(enableGrav){
                        item.GetComponent<Rigidbody>().useGravity = true;
                        // itemSet becomes true only when enableGrav is set; without it, the item
                        // is moved back to this point and its rotation is locked again on every
                        // frame.
                        itemSet = true;
                    }
                    
                }
            }
        }

        if (ct.state == "working"){
            // itemLocked is only set here and is not cleared in this class.
            itemLocked = true;
        }
	}
}
