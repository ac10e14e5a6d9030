using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The string state drives everything. "held" lasts one tick: it registers this object with its
/// holder and then becomes "heldTool", "heldItem" or "heldNPC". Dropping or throwing returns it to
/// "idle".
/// </summary>
public class objController : MonoBehaviour {
	public string state = "idle";
	public bool chocolated;
	public GameObject outline;
	public GameObject rootObject;
	public GameObject childObject;
	public GameObject particleObject;
	public bool interactSet = false;
	public AudioSource sndPickup;
	public AudioSource sndPlace;
	public bool isTool;
	public bool alwaysLock = false;
	public bool isServeTab;
	public string itemName;

	[HideInInspector]
	public GuiController gamegui;

	private LineRenderer gravLine;
	private string lastState;
	private float dropCounter = 0f;

	public float smoothTime = 0.1f;
	private Vector3 holdVelocity = Vector3.zero;

	public float objDistance = 1f;
	private float objDistanceMin = 0.5f;
	private float objDistanceMax = 1.8f;

	public float itemHealth = 100;
	public float itemContents = 100;
	public float itemSpec = 100;
	public float itemQuality = 1;
	public float itemValue = 1;
	public float itemXP = 1;

	void Start () {
		baseStart ();
	}

	void baseStart(){
		gamegui = GameObject.FindGameObjectWithTag ("GameController").GetComponent<GuiController> ();
		gravLine = GetComponent<LineRenderer> ();
	}
	
	void FixedUpdate () {
		if (state == "idle") {
			if (outline) {
				outline.GetComponent<MeshRenderer> ().enabled = false;
			}
		} else if (state == "held") {
			
			//Nested to check if the parent is a PlayerController type or an NPC Type

			if (rootObject) {

				if (rootObject.GetComponent<Player> ()) {
					rootObject.GetComponent<Player> ().HoldObj = gameObject;

				} else if (rootObject.GetComponent<npcController> ()) {
					rootObject.GetComponent<npcController> ().holdObj = gameObject;

				} else {
					print ("Init without playerController nor npcController!");
				}

			} else {
				print ("Init without rootObject!");
			}


			if (sndPickup && !sndPickup.isPlaying) {
				sndPickup.Play ();
			}

			// If rootObject has neither controller, the state stays "held" and this branch runs
			// again every tick.
			if (isTool) {
				state = "heldTool";
			} else {
				if (rootObject) {
					if (rootObject.GetComponent<Player> ()) {
						state = "heldItem";
					}

					if (rootObject.GetComponent<npcController> ()) {
						state = "heldNPC";
					}
				}
			}

			interactSet = false;
		} else if (state == "heldItem") {
			
			if (GetComponent<Rigidbody>()) {
				GetComponent<Rigidbody>().useGravity = false;
			}

			RaycastHit hit;
			if (gravLine && Physics.Raycast (transform.position, Vector3.down, out hit)) {
				Debug.DrawLine (transform.position, hit.point, Color.red, 2.0f);
				gravLine.enabled = true;

				gravLine.SetPosition (0, transform.position);
				gravLine.SetPosition (1, hit.point);
			}

			//Set the hold position to the proper location for items

			Vector3 itemHoldPosition = rootObject.transform.position + Camera.main.transform.forward * objDistance + new Vector3(0f,Camera.main.transform.position.y - rootObject.transform.position.y - 0.25f,0f);

			// The target is the holder's position plus objDistance along the camera's forward,
			// raised to the camera's height minus 0.25. For example, a camera at y 1.6 gives 1.35,
			// wherever the holder stands.
			transform.position = Vector3.SmoothDamp (transform.position, itemHoldPosition, ref holdVelocity, smoothTime);
			//Ensure the object is facing the player

			Vector3 fixCamPos = Camera.main.transform.position;
			// Looking at a point at a fixed height of 1.5 means camera pitch does not tilt the
			// object.
			fixCamPos.y = 1.5f;

			transform.LookAt (fixCamPos);


			if (Input.GetMouseButton (1)) {
				// Inside FixedUpdate, Time.deltaTime is the fixed step, so this adds up how long
				// the right button has been held.
				dropCounter += Time.deltaTime;
			}

			if (dropCounter > 0f && !Input.GetMouseButton (1)) {
				// A release under 0.5 s drops the item. A longer hold throws it, with the seconds
				// held passed on as the force. The release is read from the button's state, which
				// a physics step sees even when the release frame had none.
				if (dropCounter < 0.5f) {
					dropItem ();
				}else {
					throwItem (dropCounter);
				}

				dropCounter = 0f;
			}

			//Zooming in and out

			if (Input.GetAxis ("Mouse ScrollWheel") > 0) {
				objDistance += 0.1f;
			}

			if (Input.GetAxis ("Mouse ScrollWheel") < 0) {
				objDistance -= 0.1f;
			}

			// Each scroll notch moves the item 0.1, kept between 0.5 and 1.8.
			objDistance = Mathf.Clamp (objDistance, objDistanceMin, objDistanceMax);

			if (Input.GetKey (KeyCode.F) || alwaysLock) {
				lockRotate ();
			}

		} else if (state == "heldNPC") {
			if (GetComponent<Rigidbody>()) {
				GetComponent<Rigidbody>().useGravity = false;
			}

			// NPC holds use the holder's own facing and a fixed 1.5 up, not the camera.
			Vector3 npcHoldPosition = rootObject.transform.position + rootObject.transform.forward * objDistance + Vector3.up * 1.5f;

			transform.position = Vector3.SmoothDamp (transform.position, npcHoldPosition, ref holdVelocity, smoothTime);
			lockRotate ();
		} else if (state == "interacting") {
			// interactSet makes this setup run once per entry into "interacting". The "held" state
			// resets it.
			if (rootObject && !interactSet) {
				lockRotate ();
				if (GetComponent<Rigidbody> ()) {
					GetComponent<Rigidbody> ().useGravity = true;
				}
				interactSet = true;
			}
		} else if (state == "doInteract") {
		} else if (state == "interacted") {
		}



		// This overrides the idle branch, so the outline shows whenever chocolated is set.
		if (chocolated && outline) {
			outline.GetComponent<MeshRenderer> ().enabled = true;
		} else if (outline) {
			outline.GetComponent<MeshRenderer> ().enabled = false;
		}

		if (gravLine && gravLine.enabled == true)
		if (state != "heldItem") {
			gravLine.enabled = false;
		}

		//Detect when and object is dropped

		if (lastState != null && lastState != state) {
			// Leaving a player-held state clears the player's holdObj and this rootObject. NPC
			// holders are not cleared here.
			if (lastState == "heldTool" || lastState == "heldItem") {
				if (rootObject) {
					if (rootObject.GetComponent<Player> ()) {
						rootObject.GetComponent<Player> ().HoldObj = null;
						rootObject = null;
					}
				}
			}
		}

		// This is compared on the next tick. It is null on the first tick, so no release is
		// detected then.
		lastState = state;
	}

	public void OnCollisionEnter(Collision collision) {
		// Play sound when object collides with something
		if (Time.timeSinceLevelLoad > 1 && sndPlace && !sndPlace.isPlaying) {
			// No sound plays in the first second after a level load. When the holder is another
			// objController, it plays only if that holder is not a serve tab.
			if (rootObject && rootObject.GetComponent<objController> () && !rootObject.GetComponent<objController> ().isServeTab) {
				sndPlace.Play ();
			} else if (!rootObject) {
				sndPlace.Play ();
			}
		}
	}

	public void lockRotate() {
		transform.localRotation = Quaternion.identity;

		if (GetComponent<Rigidbody> ()) {
			GetComponent<Rigidbody> ().freezeRotation = true;
			GetComponent<Rigidbody> ().freezeRotation = false;
		}
	}

	// Handle dropping an item
	public void dropItem() {
		// Set the state of the object to idle
		state = "idle";
		print ("Dropping");
		// Enable gravity
		if (GetComponent<Rigidbody>()) {
			GetComponent<Rigidbody>().useGravity = true;
		}

		//Nested to check if the parent is a PlayerController type or an NPC Type
		if (rootObject.GetComponent<Player> ()) {
			rootObject.GetComponent<Player> ().HoldObj = null;
		} else if (rootObject.GetComponent<npcController> ()) {
			rootObject.GetComponent<npcController> ().holdObj = null;
		}

		rootObject = null;
	}

	// Handle throwing an object
	// force: how long the mouse button has been held down
	public void throwItem(float force) {
		// Set the state of the object to idle
		state = "idle";
		print ("Throwing");
		// Enable gravity
		if (GetComponent<Rigidbody>()) {
			GetComponent<Rigidbody>().useGravity = true;
		}

		// The seconds held are scaled by 30, so 1.2 s gives 36. The push is along -forward, away
		// from the point the item was turned to face.
		force *= 30f;
		// Throw the object based on how long the player held the mouse button
		GetComponent<Rigidbody> ().AddForce (transform.forward * -1f * force);

		//Nested to check if the parent is a PlayerController type or an NPC Type
		if (rootObject.GetComponent<Player> ()) {
			rootObject.GetComponent<Player> ().HoldObj = null;
		} else if (rootObject.GetComponent<npcController> ()) {
			rootObject.GetComponent<npcController> ().holdObj = null;
		}

		rootObject = null;
	}

	public void bake(float temp) {
		print("nothingbake" + Time.deltaTime);
	}
}
