using UnityEngine;

public class PickupObject : MonoBehaviour {

	public Transform player;

	private bool hasPlayer;
	private bool beingCarried;

	public float throwForce = 10.0f;



	/// <summary>
	/// Any collider entering the trigger counts as the player being in range, and any exit clears
	/// it.
	/// </summary>
	void OnTriggerEnter(Collider other){
		hasPlayer = true;
	}

	void OnTriggerExit(Collider other){
		hasPlayer = false;
	}

	void Update(){

		if (beingCarried) {
			if (Input.GetMouseButtonDown (0)) {
				GetComponent<Rigidbody> ().isKinematic = false;
				transform.parent = null;
				beingCarried = false;
				GetComponent<Rigidbody> ().AddForce (player.forward * throwForce);
			}
		} else if (Input.GetMouseButtonDown (0)) {
			if (hasPlayer) {
				// The object stays kinematic while parented, so physics does not fight the
				// carrier. The throw restores physics before the push.
				GetComponent<Rigidbody> ().isKinematic = true;
				transform.parent = player;
				beingCarried = true;
			}
		}
	}
}
