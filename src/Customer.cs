/*
 * Customer NPC driven by a state machine in Update, which only advances while the customer is not
 * en route, not working and in customer mode. Talking to a new customer moves it to Ordering. It
 * then generates a random order, shows it and polls the bar every two seconds while its patience
 * drains. A matching item on the bar pays money and rating and goes to the customer, who walks to
 * a consume spot, empties or removes what was served and returns to its pattern. Running out of
 * patience skips straight to that reset.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Customer : NPC {
	public GameObject[] Charmodels;

	private CustomerOrder Order;
	private int OrderValue;
	private float RatingValue;

	private bool IsConsuming;
	private float Patience;
	private ArrowIndicator BarIndicator;

	public override void Awake () {
		base.Awake();
		// Int Range excludes the maximum, so every index of Charmodels can come up.
		CharacterModel = Charmodels[UnityEngine.Random.Range(0, Charmodels.Length)];
		CharacterModel.SetActive(true);
	}

	public override void Talk () {
		base.Talk();
		if (CustomerState == CustomerState.New && EnRoute == false) {
			CustomerState = CustomerState.Ordering;
			if (GM.Game.Tutorials.GotCustomer == false) {
				GM.Game.Tutorials.GotCustomer = true;
			}
		}
		// While waiting, talking with something in hand places it on the location's wall object,
		// where CheckOrder looks for it.
		if (CustomerState == CustomerState.Waiting && GM.Catalog.Master.Player.GetComponent<Player>().HoldObj) {
			GM.Catalog.Master.Player.GetComponent<Player>().HoldObj.GetComponent<BeansObject>().Get(CurLocation.GetComponent<LocationController>().WallObject);
		}
	}

	public override void Action () {
		base.Action();
		if (IsOrdering() == true) {
			GameController.DoNotification(new Notification ("Feature Disabled", NotificationType.Message, 5, 0.8f));
		}
	}

	private IEnumerator DoConsume () {
		IsConsuming = true;
		if (HoldObj && CurLocation) {
			// With no free position on the consume spot the state goes back to Received, so the
			// next Update chooses a consume location again.
			if (CurLocation.GroundObject.GetComponentInChildren<Interactable>().HasPosition()) {
				HoldObj.GetComponent<BeansObject>().Get(CurLocation.GroundObject);
			} else {
				CustomerState = CustomerState.Received;
				IsConsuming = false;
				yield break;
			}

			// Cups are emptied in place, followed by a ten-second wait; anything else waits one
			// second and is destroyed, including non-cup items on a serve tab.
			GameObject[] Objects = CurLocation.GroundObject.GetComponentInChildren<Interactable>().ShowItems();
			foreach (GameObject Object in Objects) {
				if (Object) {
					if (Object.GetComponent<Item>().ItemName == ItemEnum.ServeTab) {
						GameObject[] TabObjects = Object.GetComponent<Interactable>().ShowItems();
						foreach (GameObject TabObject in TabObjects) {
							if (TabObject && TabObject.GetComponent<CupNormal>()) {
								TabObject.GetComponent<CupNormal>().DoLiquid(LiquidEnum.Empty, true);
								yield return new WaitForSeconds (10);
							}
							else {
								yield return new WaitForSeconds (1);
								Destroy(TabObject);
							}
						}
					}
					else if (Object.GetComponent<CupNormal>()) {
						Object.GetComponent<CupNormal>().DoLiquid(LiquidEnum.Empty, true);
						yield return new WaitForSeconds (10);
					}
					else {
						yield return new WaitForSeconds (1);
						Destroy(Object);
					}
				}
			}
			CustomerState = CustomerState.Leaving;
		}
		else {
			print ("Consuming without an item or location?");
			CustomerState = CustomerState.Leaving;
		}
	}

	public override void Update () {
		base.Update();

		if (HoldObj) {
			HoldObj.GetComponent<Item>().LockRotation();
		}
		if (EnRoute == false) {
			if (Working == false) {
				if (NPCState == NPCState.Customer) {
					switch (CustomerState) {
						case CustomerState.Spawned:
							ChooseLocation(LocationType.Order, true);
							CustomerState = CustomerState.New;
							break;
						case CustomerState.New:
							LookAtPlayer();
							if (Indicator && !Indicator.IsActive () && GM.Game.Tutorials.GotCustomer == false) {
								Indicator.Activate (true);
							}
							break;
						case CustomerState.Ordering:
							if (Indicator && Indicator.IsActive ()) {
								Indicator.Activate (false);
							}
							GenerateOrder();
							Popup.ShowOrder(Order);
							// Patience starts between 50 and 80 seconds, so the indicator stays
							// green for the first 10 to 40 of them.
							Patience = UnityEngine.Random.Range(50f, 80f);
							CustomerState = CustomerState.Waiting;
							// The order is checked every two seconds from now until accepted or
							// the customer leaves.
							InvokeRepeating("CheckOrder", 0, 2);
							break;
						case CustomerState.Waiting:
							LookAtPlayer();
							DoPatience();
							break;
						case CustomerState.Received:
							Popup.Hide();
							ChooseLocation(LocationType.Consume);
							CustomerState = CustomerState.Consuming;
							break;
						case CustomerState.Consuming:
							// IsConsuming keeps DoConsume from starting again each frame while it
							// runs.
							if (IsConsuming == false) {
								StartCoroutine(DoConsume());
							}
							break;
						case CustomerState.Leaving:
							ResetToPattern ();
							break;
						case CustomerState.Dead:
							break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Used both on leaving and on lost patience; cancelling CheckOrder here stops the polling from
	/// outliving the order.
	/// </summary>
	private void ResetToPattern () {
		if (Indicator && Indicator.IsActive ()) {
			Indicator.Activate (false);
		}
		if (BarIndicator && BarIndicator.IsActive ()) {
			BarIndicator.Activate(false);
		}
		Popup.Hide();
		CancelInvoke("CheckOrder");
		NPCState = NPCState.Pattern;
		DoState (true);
	}

	private void GenerateOrder () {
		Order = new CustomerOrder (GM.Catalog);
	}

	private void CheckOrder () {
		LocationController Place = CurLocation.GetComponent<LocationController>();
		GameObject BarItem = Place.GetItem(BuildType.Wall);
		BeansObject Bar = Place.WallObject ? Place.WallObject.GetComponentInChildren<BeansObject>() : null;
		if (Bar && Bar.Indicator && !Bar.Indicator.IsActive () && GM.Game.Tutorials.GotOrderOnBar == false) {
			BarIndicator = Bar.Indicator;
			BarIndicator.Activate (true);
		}

		if (BarItem != null) {
			if (BarItem.GetComponent<ServeTab>()) {
				GameObject[] Items = BarItem.GetComponent<Interactable>().ShowItems();
				if (Order.OrderItems.Length != Items.Length ) {
					return;
				}

				bool[] OrderContainsItem = new bool[Order.OrderItems.Length];
				bool[] ItemInOrder = new bool[Items.Length];
				for (int i = 0; i < Order.OrderItems.Length; ++i) {
					for (int w = 0; w < Items.Length; ++w) {
						if (!OrderContainsItem[i] && !ItemInOrder[w] && Order.OrderItems[i].Name == Items[w].GetComponent<Item>().ItemName) {
							OrderContainsItem[i] = true;
							ItemInOrder[w] = true;
						}
					}
				}

				foreach (bool Item in OrderContainsItem) {
					if (Item == false) {
						return;
					}
				}
				// With equal counts and every order line claiming a distinct item, all items are
				// already claimed once the loop above passes.
				foreach (bool Item in ItemInOrder) {
					if (Item == false) {
						print ("Itemcheck failed, should never happen");
						return;
					}
				}
			}
			else { // Not a serve tab? Check if it's equal!
				// A single item satisfies only a one-item order of that item.
				if (Order.OrderItems.Length != 1 || BarItem.GetComponent<Item>().ItemName != Order.OrderItems[0].Name) {
					return;
				}
			}

			if (Bar.Indicator && Bar.Indicator.IsActive()) {
				Bar.Indicator.Activate(false);
				GM.Game.Tutorials.GotOrderOnBar = true;
			}

			AcceptOrder(BarItem);
		}
		return;
	}

	private void AcceptOrder (GameObject BarItem = null) {
		// Cancelled first so the two-second poll cannot accept the same order again.
		CancelInvoke("CheckOrder");

		OrderValue = 0;
		RatingValue = 0;
		if (BarItem.GetComponent<ServeTab>()) {
			Item[] Items = BarItem.GetComponent<Interactable>().ShowItems(true);
			foreach (Item Item in Items) {
				// Values add up over the tab, and each rating is rounded before it is divided.
				OrderValue += Mathf.RoundToInt(ValueItem(Item));
				// Each item adds its share, so ratings 3 and 4 on two items give 3.5.
				RatingValue += Mathf.RoundToInt(RateItem(Item))/(float)Items.Length;
			}
		}
		else {
			Item Item = BarItem.GetComponent<Item>();
			OrderValue += Mathf.RoundToInt(ValueItem(Item));
			RatingValue += Mathf.RoundToInt(RateItem(Item));
		}
		print ("Value:  " + OrderValue + " Rating: " + RatingValue);

		GM.AddMoney(OrderValue);
		GM.Game.Status.AddRating(RatingValue);

		if (BarItem) {
			BarItem.GetComponent<BeansObject>().Get(this.gameObject);
		} else {
			GameController.DoNotification (new Notification ("Accepted order without item", NotificationType.System, 5, 0.8f));
		}

		// Received makes Update hide the popup and send the customer to a consume spot.
		CustomerState = CustomerState.Received;
	}

	private float ValueItem (Item Item) {
		return Item.Stats.Value;
	}

	private float RateItem (Item Item) {
		return Item.Stats.Quality;
	}

	/// <summary>
	/// Patience of 40 or more shows green, 15 up to 40 shows orange, and anything lower shows red;
	/// at zero the customer gives up and resets.
	/// </summary>
	private void DoPatience () {
		Patience -= Time.deltaTime;
		if (Popup.isActiveAndEnabled) {
			if (Patience >= 40) {
				Popup.Indicator.GetComponent<MeshRenderer>().sharedMaterial = Popup.matGreen;
			} else if (Patience >= 15) {
				Popup.Indicator.GetComponent<MeshRenderer>().sharedMaterial = Popup.matOrange;
			} else {
				Popup.Indicator.GetComponent<MeshRenderer>().sharedMaterial = Popup.matRed;
			}
		}

		if (Patience <= 0) {
			ResetToPattern ();
		}
	}

	public override bool IsOrdering () {
		if (CustomerState == CustomerState.Waiting && EnRoute == false) {
			return true;
		}
		return false;
	}
}
