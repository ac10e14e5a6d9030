/*
 * Colors a status light by swapping its mesh material to the catalog light type whose name matches
 * the given machine state.
 */
using UnityEngine;

public class StatusLight : MonoBehaviour
{
    public GameController GM;
    private new MeshRenderer renderer;

    void Awake()
    {
        GM = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
        renderer = this.GetComponent<MeshRenderer>();
    }

    public void Set(MachineState State)
    {
        foreach (CatLightType Type in GM.Catalog.LightTypes)
        {
            // If several entries match, the last one wins. If none match, the current material
            // stays.
            if (Type.LightName == State) 
            {
                renderer.sharedMaterial = Type.Material;
            }
        }
    }
}
