/*
 * Makes a bag that is sized to a shipping order and then filled with that order's items.
 * MakeFromOrder resizes the bag, which rebuilds its child Points, and then spawns one object per
 * item and hands each to the bag through BeansObject.Get. Coroutines delay both the Point rebuild
 * and the filling, so the new Points exist before any item is placed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BagInteractable : Interactable {

	
	[SerializeField]
	private int Size;


	private LayerMask InteractLayer;
	private LayerMask ItemLayer;

	public override void Start(){
		base.Start ();

		InteractLayer = LayerMask.NameToLayer ("Interactable");
		ItemLayer = LayerMask.NameToLayer ("Item");
	}

	protected override void Update(){
		base.Update ();

		// While the player holds something the bag is on the Interactable layer; otherwise it is
		// on the Item layer.
		if (GM.Catalog.Master.Player.GetComponent<Player> ().HoldObj) {
			gameObject.layer = InteractLayer;
		} else {
			gameObject.layer = ItemLayer;
		}
	}

	protected override void InitPoints(){
		if (Pointz != null) {
			foreach (Point P in Pointz) {
				Destroy (P.gameObject);
			}
		}

		Pointz = null;

		for (int i = 0; i < Size; i++) {
			GameObject Obj = new GameObject ();
			Obj.transform.parent = this.transform;
			Obj.name = "testing objects";
			Point P = Obj.AddComponent<Point> ();
			P.LockPosition = true;
			P.HideItem = true;
		}

		// Destroy only takes effect later in the frame, so collecting Points now would still find
		// the old ones.
		StartCoroutine (ReInitPoints ());

	}


	private IEnumerator ReInitPoints(){
		yield return new WaitForEndOfFrame ();
		base.InitPoints ();
	}

	private void SetSize(int Size){
		this.Size = Size;
		InitPoints ();
	}

	public void MakeFromOrder(ShippingOrder Order){
		ShippingItem[] Items = Order.GetItems ();

		SetSize (Items.Length);

		StartCoroutine (WaitForPoints (Items));
	}

	private IEnumerator WaitForPoints(ShippingItem[] Items){
		
		// Two frame ends, so the one-frame ReInitPoints started through SetSize has already
		// collected the new Points.
		yield return new WaitForEndOfFrame ();
		yield return new WaitForEndOfFrame ();

		foreach (ShippingItem Item in Items) {
			CreateInBag (Item.Objects, Item.Stats);
		}


	}

	private void CreateInBag(CatItemObjects Objects, ItemStats Stats){
		GameObject Obj;

		if (Objects.Package != null) {
			Obj = Instantiate (Objects.Package);
		} else {
			Obj = Instantiate (Objects.Object);
		}

		if (Obj.GetComponent<Item> ()) {
			// A null Stats stays null instead of being copied.
			Obj.GetComponent<Item> ().Stats = Stats?.Copy ();
		} else {
			print ("Couldnt fetch item, are you sure?");
		}

		BeansObject B = Obj.GetComponentsInChildren <BeansObject>()[0];
		B.Get (gameObject);
		
	}
}
