using UnityEngine;

public class flapDoor : MonoBehaviour {

    // Use this for initialization
    void Start ()
    {
        // Global setting: layer 28 ignores layers 27 and 0 everywhere.
        Physics.IgnoreLayerCollision(27, 28);
        Physics.IgnoreLayerCollision(0, 28);
    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}
