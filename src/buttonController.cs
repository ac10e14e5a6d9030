/*
 * Base for clickable parts. On start it finds its own objController and, unless parentObj was
 * already assigned, takes the interactController from that object's rootObject; subclasses call
 * baseStart from their own Start.
 */
using UnityEngine;

public class buttonController : MonoBehaviour {
    // Start is called before the first frame update
    public objController Obj;
    public interactController parentObj;
    public bool opened = false;
    void Start()
    {
        baseStart();
    }

    public void baseStart () {
        Obj = GetComponent<objController>();
        if(Obj && !parentObj){
            parentObj = Obj.rootObject.GetComponent<interactController>();
        }
    }
    void Update()
    {

    }
}
