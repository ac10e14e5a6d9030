using UnityEngine;

/// <summary>
/// Mouse look: turns the object about its up axis by Mouse X and pitches it by Mouse Y. An axis
/// with a sensitivity of 0 does nothing, so the player turns and its camera pitches.
/// </summary>
public class MouseController : MonoBehaviour {
	public float sensitivityX;
	public float sensitivityY;
	public bool InvertY;

	private float rotationY;

	void Update () {
		if (sensitivityX != 0) {
			float rotationX = transform.localEulerAngles.y + Input.GetAxis ("Mouse X") * sensitivityX;
			transform.localEulerAngles = new Vector3 (transform.localEulerAngles.x, rotationX, 0);
		}
		if (sensitivityY != 0) {
			float delta = Input.GetAxis ("Mouse Y") * sensitivityY;
			if (InvertY) {
				delta = -delta;
			}
			// Kept between straight down and straight up.
			rotationY = Mathf.Clamp (rotationY + delta, -90f, 90f);
			transform.localEulerAngles = new Vector3 (-rotationY, transform.localEulerAngles.y, 0);
		}
	}
}
