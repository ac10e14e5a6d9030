/*
 * Shows a station's state string as a material. Only when state differs from the last applied
 * value does it pick mats[0] to mats[4] for idle, error, done, ready and working, so mats needs at
 * least five entries; any other state is recorded but leaves the material unchanged.
 */
using UnityEngine;

public class statusLightController : MonoBehaviour {
    public Material[] mats;
    public bool isActive = true;
    public string state = "idle";
    /// <summary>
    /// Starts as idle, so the renderer keeps its own material until the state first changes away
    /// from idle.
    /// </summary>
    private string curState = "idle";
    MeshRenderer rend;
    // Start is called before the first frame update
    void Start()
    {
        rend = GetComponent<MeshRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        if(curState != state){
            curState = state;
            if(state == "idle"){
                rend.sharedMaterial = mats[0];
            }else if(state == "error"){
                rend.sharedMaterial = mats[1];
            }else if(state == "done"){
                rend.sharedMaterial = mats[2];
            }else if(state == "ready"){
                rend.sharedMaterial = mats[3];
            }else if(state == "working"){
                rend.sharedMaterial = mats[4];
            }
        }
    }
}
