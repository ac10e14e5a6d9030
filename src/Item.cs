/*
 * A pickable object whose Root records what holds it: a Character, a Point, or nothing when free.
 * Get runs Steal when the item already has a Root, and otherwise goes straight to Pickup. Drop
 * clears the holder's reference and restores physics. Throw pushes the item along the camera's
 * view before dropping it. Locked blocks every Get, and the Outline object follows targeting.
 */
using UnityEngine;

public class Item : BeansObject {
	[Header ("Settings")]
	public ItemEnum ItemName;
	public bool isTool;
	public bool isConsumable;

	[Header ("Item State")]
	public GameObject Root;
	public ItemStats Stats;
	public bool IsPopup; // Good for UI Objects

	[Header ("Connections")]
	public GameObject Outline;
	public GameObject ParticleObject;
	public LineRenderer Gravline;
	public Rigidbody RB;

	public bool Locked; // This item can't be picked up while true

	// Use this for initialization
	public virtual void Awake () {
		RB = GetComponent<Rigidbody> ();
	}
	
	// Use this for initialization
	public override void Start () {
		base.Start ();

		if (IsPopup) {
			gameObject.layer = LayerMask.NameToLayer ("Default");
		}
	}

	public override void Get (GameObject Other) {
		if (Locked) {
			print ("Pickup prevented");
			return;
		}

		if (Root != null) {
			Steal (Other);
		} else {
			Pickup (Other);
		}
	}

	protected internal override void Steal (GameObject Other) {
		// Taking an item off a machine's point tells the machine, so it resets.
		if (Root.GetComponent<Point> () && Root.GetComponent<Point> ().Master is Machine) {
			Root.GetComponent<Point> ().Master.Steal (Other);
		}
		// Drop must come first so the old holder's reference is cleared before Pickup sets the new
		// Root.
		Drop ();
		Pickup (Other);
	}

	protected override void Pickup (GameObject Other) {
		if (Other.GetComponent<Character> ()) {
			Other.GetComponent<Character> ().HoldObj = gameObject;
			RB.useGravity = false;
			Root = Other;
		} else if (Other.GetComponentInChildren<Interactable> ()) {
			Other.GetComponentInChildren<Interactable> ().Get (gameObject);
		} else if (Other.GetComponent<Point> ()) {
			Other.GetComponent<Point> ().Item = gameObject;
			Root = Other;

			// Gravity stays on for points without LockPosition.
			if (Other.GetComponent<Point> ().LockPosition) {
				RB.useGravity = false;
			}
		} else {
			print (Other.name);
			print ("Something unknown tried to pick it up");
			print (this.gameObject.name);
		}
	}

	public override void Drop() {
		if (Root) {
			if (Root.GetComponent<Character> ()) {
				Root.GetComponent<Character>().HoldObj = null;
			}
			if (Root.GetComponent<Point> ()) {
				Root.GetComponent<Point> ().Item = null;
			}
		}

		Root = null;
		// Also makes the collider solid again and turns gravity back on, undoing Pickup's gravity
		// change.
		GetComponent<Collider> ().isTrigger = false;
		RB.useGravity = true;
	}

	public void Throw(float Force) {
		// 10N is about 2 pounds
		Force *= 30.0f;
		// Force is scaled by 300 in total, so Throw(1) pushes with 300 along the camera's forward
		// direction before Drop turns gravity back on.
		RB.AddForce (Camera.main.transform.forward * (Force * 10.0f));
		Drop ();
	}

	// Actions
	public override void Use () {
		if (isConsumable) {
			Consume ();
		} else if (isTool) {
			useTool ();
		}
	}

	protected void Consume () {
		print("Nomnomnom");
	}

	protected void useTool() {
		print("Swing it, or whatever...");
	}

	public void OnCollisionEnter (Collision collision) {
		if (Time.timeSinceLevelLoad > 1.0f) {
		}
	}

	// Misc Functions 
	public void LockRotation () {
		// Takes the holder's local rotation, or resets to identity when nothing holds the item.
		if (Root) {
			transform.localRotation = Root.transform.localRotation;
		} else {
			transform.localRotation = Quaternion.identity;
		}
		if (RB) {
			RB.freezeRotation = true;
			RB.freezeRotation = false;
		}
	}

	// Outline - Item Specific
	protected override void UpdateOutline () {
		if (Outline != null) {
			// Outline is only switched when its active state differs from Targeted.
			if (Targeted && !Outline.activeSelf) {
				Outline.SetActive (true);
			} else if (!Targeted && Outline.activeSelf) {
				Outline.SetActive (false);
			}
		}
	}
}
