/*
 * Lets the player carry an object while in trigger range and throw it with the left mouse button.
 */
using UnityEngine;

public class PickupObject : MonoBehaviour {

	public Transform player;

	private bool hasPlayer;
	private bool beingCarried;

	public float throwForce = 10.0f;



	/// <summary>
	/// The player entering the trigger puts it in range, and the player leaving clears it.
	/// </summary>
	void OnTriggerEnter(Collider other){
		if (other.CompareTag ("Player")) {
			hasPlayer = true;
		}
	}

	void OnTriggerExit(Collider other){
		if (other.CompareTag ("Player")) {
			hasPlayer = false;
		}
	}

	void Update(){

		// A click while carrying throws along the player's forward at throwForce; because of the
		// else-if chain, one click never both picks up and throws.
		if (beingCarried) {
			if (Input.GetMouseButtonDown (0)) {
				GetComponent<Rigidbody> ().isKinematic = false;
				transform.parent = null;
				beingCarried = false;
				GetComponent<Rigidbody> ().AddForce (player.forward * throwForce);
			}
		} else if (Input.GetMouseButtonDown (0)) {
			if (hasPlayer) {
				GetComponent<Rigidbody> ().isKinematic = true;
				transform.parent = player;
				beingCarried = true;
			}
		}
	}
}
