using UnityEngine;

/// <summary>
/// Has no behaviour of its own and only inherits the furniture fields.
/// </summary>
public class tableController : furnitureController
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
