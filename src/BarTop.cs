/*
 * Declares BarTop as an Interactable that adds no behaviour of its own.
 */
using UnityEngine;


public class BarTop : Interactable {
	
}
