/*
 * Stores items on a set of Points (Pointz). An item given through Get goes to the first empty
 * point, or is dropped if none is free. Fetch hands the first stored item to another object.
 * Outlines are shown by toggling the points' renderers when targeting changes, and LockItems sets
 * every stored item's Locked flag to stop or allow pickups.
 */
using System.Collections.Generic;
using UnityEngine;

public class Interactable : BeansObject {
	[Header ("Settings")]

	[Header ("Interactable State")]
	public bool OutlineSet;

	public virtual void Awake () {
		// Settings
		OutlineSet = true;

		InitPoints ();
		InitButtons ();

	}

	protected override void UpdateInteractable() {
	}

	public override void Get(GameObject Other) {
		GetItem (Other);
	}

	public virtual void Fetch(GameObject Other) {
		print ("Fetch Interactable");
		GameObject FetchedItem = FetchFirstItem();
		if (FetchedItem) {
			// The item is activated and its velocity cleared before Get passes it to Other.
			FetchedItem.SetActive (true);
			FetchedItem.GetComponent<Rigidbody> ().velocity = Vector3.zero;
			FetchedItem.GetComponent<BeansObject> ().Get (Other);
		}
	}

	// Inventory
	private void GetItem(GameObject Item) {
		Point Destination = GetPosition ();
		if (Destination) {
			// If no point is free, Drop leaves the item unheld with gravity on.
			SetToPosition (Item, Destination);
		} else {
			print ("No space :(");
			Item.GetComponent<Item> ().Drop ();
		}
	}

	public bool HasPosition() {
		// Goes through GetPosition, so a full interactable also posts the "No Empty point"
		// notification.
		if (GetPosition () == null) {
			return false;
		}
		return true;
	}

	private Point GetPosition() {
		foreach (Point p in Pointz) {
			// Point.Item is a GameObject; Unity's bool conversion treats a missing or destroyed
			// one as empty.
			if (p.Item == false) {
				return p;
			}
		}

		GameController.DoNotification(new Notification("No Empty point", NotificationType.Message, 5.0f, 0.8f));
		return null;
	}

	private void SetToPosition(GameObject Item, Point Destination) {
		Item.GetComponent<Item> ().LockRotation ();
		Item.transform.position = Destination.transform.position;
		// Item.Get with the point registers the item there and makes the point its Root; a locked
		// item refuses this but keeps the position set just above.
		Item.GetComponent<Item> ().Get (Destination.gameObject);
	}

	// Outline - Interactable Specific
	protected override void UpdateOutline () {
		if (Pointz != null) {
			if (Pointz.Length > 0) {
				
				// OutlineSet tracks the last applied state, so renderers are only touched when
				// Targeted changes.
				if (Targeted && !OutlineSet) {
					OutlineSet = LoopOutline (true);
				} else if (!Targeted && OutlineSet) {
					OutlineSet = LoopOutline (false);
				}
			}
		}
	}


	private bool LoopOutline(bool SetTo) {
		foreach (Point p in Pointz) {
			if (p.GetComponent<Renderer> ()) {
				p.GetComponent<Renderer> ().enabled = SetTo;
			}
		}

		return SetTo;
	}

	protected virtual bool LockItems(bool SetTo) {
		foreach (Point p in Pointz) {
			if (p.Item) {
				p.Item.GetComponent<Item> ().Locked = SetTo;
			}
		}

		return SetTo;
	}

	public GameObject[] ShowItems() {
		List<GameObject> ItemList = new List<GameObject> ();

		for (int i = 0; i < Pointz.Length; i++) {
			if (Pointz[i].Item) {
				ItemList.Add (Pointz [i].Item);
			}
		}

		return ItemList.ToArray ();
	}

	public Item[] ShowItems(bool GetItemComponent) {
		List<Item> ItemList = new List<Item> ();

		for (int i = 0; i < Pointz.Length; i++) {
			if (Pointz[i].Item) {
				ItemList.Add (Pointz [i].Item.GetComponent<Item>());
			}
		}

		return ItemList.ToArray ();
	}

	private GameObject FetchFirstItem() {
		GameObject[] Items = ShowItems ();
		for (int i = 0; i < Items.Length; i++) {
			if (Items [i]) {
				return Items[i];
			}
		}

		return null;
	}
}
