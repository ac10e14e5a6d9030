/*
 * Destroys its cloud once it drifts more than 500 units from the origin along z.
 */
using UnityEngine;
using UnityEngine.UI;

public class Cloud : MonoBehaviour {

	private void Update () {
		if (transform.position.z > 500 || transform.position.z < -500) {
			Destroy(gameObject);
		}
	}
}
