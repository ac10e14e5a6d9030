/*
 * Base for stations that hold items. At start it gathers its child interactionPoint slots and
 * links each one back to itself. Each frame it shows the slot meshes only while itargeted is set
 * and copies its state string to the optional status light. addObject fills the first empty slot
 * and getObjects lists the filled ones; subclasses call baseStart and baseUpdate from their own
 * Start and Update.
 */
using UnityEngine;
using UnityEngine.AI;
using System.Collections.Generic;

public class interactController : MonoBehaviour {
	public string state = "idle";
	public bool itargeted;
	public statusLightController statusLight;
    public Component[] interactionPoints;
    public bool itemLocked = false;
    private GameObject hasObject;
    private List<GameObject> hasObjects = new List<GameObject>();
	public Material outlineMaterial;

    void Start() {
        baseStart();
    }

    public void baseStart () {
        interactionPoints = GetComponentsInChildren(typeof(interactionPoint));
        foreach(interactionPoint i in interactionPoints){
            // This link is what each slot compares its item's rootObject against when deciding
            // whether to keep the item.
            i.ct = GetComponent<interactController>();
        }
    }

	void Update () {
        baseUpdate();
	}

    public void baseUpdate() {
        if(itargeted){
            foreach(interactionPoint i in interactionPoints){
                if(i.GetComponent<MeshRenderer>()){
                    i.GetComponent<MeshRenderer>().enabled = true;
                }
            }
        }else{
            foreach(interactionPoint i in interactionPoints){
                if(i.GetComponent<MeshRenderer>()){
                    i.GetComponent<MeshRenderer>().enabled = false;
                }
            }
        }
        
        if(statusLight){
            statusLight.state = state;
        }
    }

    /// <summary>
    /// Returns false when every slot is taken or there are no slots. The chosen slot snaps the
    /// object into place on its next Update.
    /// </summary>
    public bool addObject (GameObject obj) {
        foreach(interactionPoint i in interactionPoints){
            if(!i.item){
                i.item = obj;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Builds a new list on each call, so a list returned earlier is not changed by later calls.
    /// </summary>
    public List<GameObject> getObjects () {
        hasObjects = new List<GameObject>();
        foreach(interactionPoint i in interactionPoints){
            if(i.item){
                hasObjects.Add(i.item);
            }
        }
        return hasObjects;
    }

}
