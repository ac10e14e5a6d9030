/*
 * Baking swaps the renderer's shared material to the Baked one.
 */
using UnityEngine;
using UnityEngine.UI;

public class Cookie : Item {
	public Material Baked;
	public Material Burned;

	public override void DoBake () {
		GetComponent<Renderer>().sharedMaterial = Baked;	
	}
}
