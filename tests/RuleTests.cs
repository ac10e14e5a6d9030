/*
 * Checks the game's rules by starting a fresh shop, moving the player to fixed spots and sending
 * key, look and wait commands, then reading state from the scene's controllers and components.
 * Several helpers chain into one another: OrderFromAnna starts a game and opens an order, and
 * Take, PutOnBar and PourBeanBag set the player's position before each look so the aimed object is
 * the expected one. Money starts at 100, so an unchanged 100 after a wait means nothing was served
 * or bought. Fixed seeds make the customer orders and test outcomes repeatable.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests : Play {
	[Fact]
	public void RatingIsTheWeightedMeanOfTheWeekAndDaysWrap () {
		Start ();
		Status status = GM.Game.Status;
		// The two GetDay checks pin down how days wrap: day 1 plus three is Saturday, and day 7
		// with no offset is Monday.
		Assert.Equal (Weekdays.Saturday, new Status { Day = 1 }.GetDay (3));
		Assert.Equal (Weekdays.Monday, new Status { Day = 7 }.GetDay (0));
		status.AddRating (50);
		Assert.Equal (50, status.Rating);
		// Each Day change makes the next AddRating land on another day of the week, so the rating
		// follows the expected values 50, 72, 45 and then 67 on day 8, past the first week.
		status.Day = 1;
		status.AddRating (90);
		Assert.Equal (72, status.Rating);
		status.Day = 3;
		status.AddRating (30);
		Assert.Equal (45, status.Rating);
		status.Day = 8;
		status.AddRating (100);
		Assert.Equal (67, status.Rating);
	}

	[Fact]
	public void GameClockHourFollowsTheTimeOfDay () {
		Start ();
		// The short wait lets the first update run, after which the clock reads hour 5.
		Do ("wait 0.1");
		Assert.Equal (5, GM.State.GameTime.GetClockHour ());
		GM.State.GameTime.SetTime (TimeType.Night);
		Assert.Equal (18, GM.State.GameTime.GetClockHour ());
		// After switching to night the clock hour is 18 and the clock time's y is 0.4, checked to
		// three decimal places.
		Assert.Equal (0.4f, GM.State.GameTime.GetClockTime ().y, 3);
	}

	[Fact]
	public void SaveKeysWorkOnlyWhenTheGameIsNotStable () {
		Start ();
		GM.Game.Stable = true;
		// With Stable set, F2 writes no save file.
		Do ("wait 0.1", "press F2");
		Assert.False (File.Exists (Path.Combine (Data, "savedGame.txt")));
		// The pause menu's Save still writes one.
		Do ("press Escape", "gui Save");
		Assert.True (File.Exists (Path.Combine (Data, "savedGame.txt")));
		Do ("gui Continue");
		Assert.False (GM.State.Paused);
		// Restarting on the same data folder brings Stable back as true, while starting from scene
		// 0 and choosing Play gives a game with Stable false.
		Start ();
		Assert.True (GM.Game.Stable);
		Start (0);
		Do ("click Play", "wait 0.1");
		Assert.False (GM.Game.Stable);
	}

	[Fact]
	public void EachDeliveredBeanBagPoursOnlyItsOwnBeans () {
		Start ();
		Player.transform.position = new Vector3 (-1, 0.5f, 2.1f);
		// The arrow presses pick a row and amount on the computer's shop screen, and the 40 second
		// wait covers the delivery of the bag.
		Do ("wait 1", "look ComputerBody", "press DownArrow", "press DownArrow", "press DownArrow", "press DownArrow", "press RightArrow", "press RightArrow", "press Use", "wait 40");
		BagInteractable bag = Find ("Bag(Clone)").GetComponent<BagInteractable> ();
		CoffeeMachine machine = Spot (-3, 3).TableObject.GetComponent<CoffeeMachine> ();
		Do ("look Bag", "press Use", "wait 0.3");
		PourBeanBag ();
		// The first bean bag tops the machine up to 100, and the bag's other bean item still holds
		// its full 50.
		Assert.Equal (100, machine.BuildStats.Contents);
		ResourceItem second = bag.ShowItems ().Single ().GetComponent<ResourceItem> ();
		Assert.Equal (50, second.Stats.Contents);
		machine.BuildStats.Contents = 70;
		Do ("press Fire2", "wait 0.5");
		Player.transform.position = new Vector3 (-1, 0.5f, 2.1f);
		Do ("look Bag", "press Use", "wait 0.3");
		// With the machine set to 70, pouring the second item moves only 30, so 20 stays in it and
		// the player is still holding it.
		PourBeanBag ();
		Assert.Same (second.gameObject, Player.HoldObj);
		Assert.Equal (100, machine.BuildStats.Contents);
		Assert.Equal (20, second.Stats.Contents);
	}

	[Fact]
	public void CustomerOrdersHoldOneToFourItemsWithAtMostTheFirstADrink () {
		Start ();
		// 400 orders are enough for every length from one to four to appear at least once.
		CustomerOrder[] orders = Enumerable.Range (0, 400).Select (i => new CustomerOrder (GM.Catalog)).ToArray ();
		Assert.Equal (new[] { 1, 2, 3, 4 }, orders.Select (o => o.OrderItems.Length).Distinct ().OrderBy (n => n));
		// Only the first item may be a drink; every later item is an apple or a cookie, and a
		// drink always carries some liquid.
		Assert.All (orders.SelectMany (o => o.OrderItems.Skip (1)), i => Assert.Contains (i.Name, new[] { ItemEnum.Apple, ItemEnum.Cookie }));
		Assert.All (orders.Select (o => o.OrderItems[0]).Where (i => i.IsDrink), i => Assert.NotEqual (LiquidEnum.Empty, i.Liquid));
		Assert.Contains (orders, o => o.OrderItems[0].IsDrink);
	}

	/// <summary>Starts the shop and talks to Anna once she stands at her order station.</summary>
	void OrderFromAnna (int seed) {
		Start (seed: seed);
		Player.transform.position = new Vector3 (4, 0.5f, 2.1f);
		Do ("wait 4", "look Customer Anna", "press Fire1");
	}

	/// <summary>
	/// From this spot the coffee machine is in view, so Fire1 pours the held bag into it.
	/// </summary>
	void PourBeanBag () {
		Player.transform.position = new Vector3 (-2.5f, 0.5f, 0.7f);
		Do ("look CoffeeMachineBody", "press Fire1");
	}

	/// <summary>
	/// x selects the bar segment; z 2.1 keeps the player just in front of the bar.
	/// </summary>
	void PutOnBar (int x) {
		Player.transform.position = new Vector3 (x, 0.5f, 2.1f);
		Do ("look BarTopBody", "press Fire1", "wait 0.2");
	}

	[Fact]
	public void ASingleItemOnTheBarServesOnlyAOneItemOrderOfThatItem () {
		OrderFromAnna (8);
		Do ("wait 0.5");
		// Seed 8 makes Anna order a cup and a cookie.
		Assert.Equal (new[] { ItemEnum.Cup, ItemEnum.Cookie }, ((CustomerOrder)Field (Find ("Customer Anna").GetComponent<Customer> (), "Order")).OrderItems.Select (i => i.Name));
		Take ("Cup", new Vector3 (1, 0.5f, 2));
		PutOnBar (4);
		Do ("wait 2.5");
		// A lone cup does not match the two-item order, so money stays at 100.
		Assert.Equal (100, GM.Game.Status.Money);
	}

	[Fact]
	public void AServeTabMustHoldExactlyTheOrderedItems () {
		OrderFromAnna (8);
		Do ("wait 0.5");
		Take ("ServeTab", new Vector3 (0, 0.5f, 2.1f));
		PutOnBar (4);
		GameObject tab = Find ("ServeTab");
		for (int i = 0; i < 2; i++) {
			Take ("Cup", new Vector3 (1, 0.5f, 2));
			Player.transform.position = new Vector3 (4, 0.5f, 2.1f);
			Do ("look ServeTab", "press Fire1", "wait 0.2");
		}
		// Two cups on the tab are still the wrong items, so the wait pays nothing.
		Assert.Equal (2, tab.GetComponent<Interactable> ().ShowItems ().Length);
		Do ("wait 2.5");
		Assert.Equal (100, GM.Game.Status.Money);
		GameObject second = tab.GetComponent<Interactable> ().ShowItems ()[1];
		// With one cup left the tab is still short of the cookie, and money stays the same.
		Object.Destroy (second);
		Do ("wait 2.5");
		Assert.Equal (100, GM.Game.Status.Money);
		Take ("Cookie", new Vector3 (-2, 0.5f, -4));
		Player.HoldObj.GetComponent<Item> ().Stats.Quality = 71;
		Player.transform.position = new Vector3 (4, 0.5f, 2.1f);
		Do ("look ServeTab", "press Fire1", "wait 2.5");
		// Once cup and cookie are both on the tab the order pays: (5 + 4) * 1.5 is 13.5, which
		// RoundToInt makes 14, giving 114, and the rating becomes 76.
		Assert.Equal (100 + Mathf.RoundToInt ((5 + 4) * 1.5f), GM.Game.Status.Money);
		Assert.Equal (76, GM.Game.Status.Rating);
	}

	[Fact]
	public void AFourItemOrderShowsOneItemInEachCornerOfThePopup () {
		// Seed 36 gives a four-item order.
		OrderFromAnna (36);
		Do ("wait 0.5");
		Item[] shown = Find ("Anna Order").GetComponentsInChildren<Item> ();
		Assert.Equal (4, shown.Length);
		// The fourth item sits at (-0.25, -0.25), the lower left corner of the popup.
		Assert.Equal (new Vector3 (-0.25f, -0.25f, 0), shown[3].transform.localPosition);
	}

	[Fact]
	public void CustomerLosesPatienceAndStopsCheckingTheBar () {
		OrderFromAnna (1);
		Do ("wait 40");
		Customer anna = Find ("Customer Anna").GetComponent<Customer> ();
		// After 40 seconds the patience bar is orange.
		Assert.Equal ("patienceOrange", Find ("Anna Patience").GetComponent<MeshRenderer> ().sharedMaterial.name);
		Do ("wait 20");
		// The red check runs only if Anna is still ordering at 60 seconds.
		if (anna.IsOrdering ()) Assert.Equal ("patienceRed", Find ("Anna Patience").GetComponent<MeshRenderer> ().sharedMaterial.name);
		Do ("wait 22");
		// By 82 seconds she has given up and gone back to her pattern.
		Assert.False (anna.IsOrdering ());
		Assert.Equal (NPCState.Pattern, Field (anna, "NPCState"));
		Take ("Cup", new Vector3 (1, 0.5f, 2));
		PutOnBar (4);
		Do ("wait 4");
		// A cup put on the bar after she left earns nothing.
		Assert.Equal (100, GM.Game.Status.Money);
	}

	[Fact]
	public void NpcFollowsTheScheduleOfTheDay () {
		Start ();
		GM.Game.Status.Day = 2;
		Customer anna = Find ("Customer Anna").GetComponent<Customer> ();
		((NPCPattern)Field (anna, "Pattern")).Schedule[0].Activities[5].ChanceToCustomer = 0;
		// The chance to become a customer is zeroed only in the first schedule, yet on day 2 Anna
		// still becomes a customer, which shows a different schedule is used on that day.
		Do ("wait 0.1");
		Assert.Equal (NPCState.Customer, Field (anna, "NPCState"));
	}

	[Fact]
	public void NpcHoldsItsItemHoldDistanceAhead () {
		Start ();
		Do ("wait 1");
		Take ("Cup", new Vector3 (1, 0.5f, 2));
		Customer anna = Find ("Customer Anna").GetComponent<Customer> ();
		Do ("wait 3");
		// With HoldDistance set to 2, the held cup's horizontal offset from Anna must be 2 after
		// she takes it, checked to one decimal place.
		anna.HoldDistance = 2;
		Player.HoldObj.GetComponent<Item> ().Get (anna.gameObject);
		Do ("wait 1");
		Vector3 offset = anna.HoldObj.transform.position - anna.transform.position;
		Assert.Equal (2, new Vector3 (offset.x, 0, offset.z).magnitude, 1);
	}

	[Fact]
	public void SurfacesFillTheirFirstFreePoint () {
		Start ();
		Do ("wait 1");
		Interactable table = Spot (2, 8).GroundObject.GetComponentInChildren<Interactable> ();
		void PutOnTable () {
			Player.transform.position = new Vector3 (2, 0.5f, 6.5f);
			Do ("look TableTopBody", "press Fire1", "wait 0.2");
		}
		Take ("Cup", new Vector3 (1, 0.5f, 2));
		GameObject first = Player.HoldObj;
		PutOnTable ();
		Take ("Cup", new Vector3 (1, 0.5f, 2));
		PutOnTable ();
		// Use takes the first cup back off point 0, which leaves point 0 empty while point 1 stays
		// filled.
		Do ("press Use", "wait 0.2");
		Assert.Same (first, Player.HoldObj);
		Assert.Null (table.Pointz[0].Item);
		Assert.NotNull (table.Pointz[1].Item);
		PutOnTable ();
		// The next item goes into the freed point 0 rather than after the last filled one.
		Assert.Same (first, table.Pointz[0].Item);
		Take ("Cup", new Vector3 (1, 0.5f, 2));
		PutOnTable ();
		Take ("BeanBag", new Vector3 (-2.5f, 0.5f, 0.7f));
		PutOnTable ();
		// Two more items fill the remaining points.
		Assert.All (table.Pointz, p => Assert.NotNull (p.Item));
		Take ("MilkCarton", new Vector3 (-1.5f, 0.5f, 0.7f));
		GameObject carton = Player.HoldObj;
		PutOnTable ();
		// With no free point the carton is refused, drops out of the player's hands and falls
		// under gravity.
		Assert.True (Notified ("No Empty point"));
		Assert.Null (Player.HoldObj);
		Assert.True (carton.GetComponent<Rigidbody> ().useGravity);
	}

	[Fact]
	public void MachinesNeedTheirWholeCostInStock () {
		Start ();
		Do ("wait 1");
		CoffeeMachine machine = Spot (-3, 3).TableObject.GetComponent<CoffeeMachine> ();
		Take ("Cup", new Vector3 (1, 0.5f, 2));
		Player.transform.position = new Vector3 (-3, 0.5f, 2);
		Do ("look CoffeeMachineBody", "press Fire1", "wait 0.2");
		// At 11 the machine refuses to start; at 12 it starts and uses up all 12.
		machine.BuildStats.Contents = 11;
		Do ("look CoffeeMachineStart", "press Fire1");
		Assert.True (Notified ("Not enough resources"));
		machine.BuildStats.Contents = 12;
		Do ("press Fire1");
		Assert.Equal (0, machine.BuildStats.Contents);
		// The wait lets the coffee finish before the cup moves on to the milk machine.
		Do ("wait 21");
		MilkMachine milk = Spot (-2, 3).TableObject.GetComponent<MilkMachine> ();
		milk.BuildStats.Contents = 7;
		Do ("look Cup", "press Fire1", "wait 0.2");
		Player.transform.position = new Vector3 (-2, 0.5f, 2);
		Do ("look MilkMachineBody", "press Fire1", "look MilkMachineStart", "press Fire1");
		// The milk machine needs 8; at 7 it keeps its stock untouched.
		Assert.Equal (7, milk.BuildStats.Contents);
		Assert.True (Notified ("Not enough resources"));
		milk.BuildStats.Contents = 8;
		Do ("press Fire1");
		Assert.Equal (0, milk.BuildStats.Contents);
	}

	[Fact]
	public void PouringMovesNoMoreThanTheMachineHasRoomFor () {
		Start ();
		Do ("wait 1");
		Spot (-3, 3).TableObject.GetComponent<CoffeeMachine> ().BuildStats.Contents = 70;
		Take ("BeanBag", new Vector3 (-2.5f, 0.5f, 0.7f));
		PourBeanBag ();
		// Starting from 70, the bag pours only the 30 that fit, leaving 20 of its 50.
		Assert.Equal (100, Spot (-3, 3).TableObject.GetComponent<CoffeeMachine> ().BuildStats.Contents);
		Assert.Equal (20, Player.HoldObj.GetComponent<ResourceItem> ().Stats.Contents);
	}

	[Fact]
	public void BuildingIsRefusedInTheWrongZoneOnOccupiedSpotsAndUnderATable () {
		Start ();
		Player.transform.position = new Vector3 (-3, 0.5f, 2.1f);
		// The bar at (-3, 3) carries the coffee machine, so removing it is refused and its ground
		// object stays.
		Do ("wait 1", "look BarBody", "press Use");
		Assert.True (Notified ("Cannot be removed"));
		Assert.NotNull (Spot (-3, 3).GroundObject);
		Player.transform.position = new Vector3 (0, 0.5f, 2.1f);
		// The bar at (0, 3) has nothing on it, so Use removes it and its spot becomes empty.
		Do ("look BarBody", "press Use", "wait 0.2");
		Assert.Equal (GroundItemEnum.Empty, Spot (0, 3).Location.GroundItem);
		Assert.True (Spot (4, 3).Ground.GetComponent<MeshCollider> ().enabled == false);
		Player.transform.position = new Vector3 (2, 0.5f, 5.5f);
		Do ("look TableBody", "press Fire1", "wait 0.2");
		// Placing the table here is refused for the wrong zone, and it stays at (2, 8).
		Assert.True (Notified ("Couldn't build, wrong zone"));
		Assert.Equal (GroundItemEnum.Table, Spot (2, 8).Location.GroundItem);
		Player.transform.position = new Vector3 (1, 0.5f, -1.8f);
		Do ("look BlockBody", "press Use", "wait 0.2");
		Player.transform.position = new Vector3 (-2, 0.5f, -4);
		Do ("look ItemContainerBody", "press Fire1", "wait 0.2");
		// The item container cannot be built on an occupied spot and stays at (-3, -5).
		Assert.True (Notified ("There is already something on the ground"));
		Assert.Equal (GroundItemEnum.ItemContainer, Spot (-3, -5).Location.GroundItem);
	}

	[Fact]
	public void DebuildingAWallItemFreesItsSpot () {
		Start ();
		Player.transform.position = new Vector3 (3, 0.5f, -1.8f);
		Do ("wait 1", "look ClockBody", "press Use", "wait 0.2");
		// Removing the clock clears the spot's wall item and object, takes the clock out of the
		// scene and puts a package in the player's hands.
		Assert.Equal (WallItemEnum.Empty, Spot (3, -3).Location.WallItem);
		Assert.Null (Spot (3, -3).WallObject);
		Assert.DoesNotContain (Engine.SceneObjects, g => g.name == "Clock(Clone)");
		Assert.Equal ("Package(Clone)", Player.HoldObj.name);
	}

	[Fact]
	public void ShopKeepsAmountsAtZeroOrMoreAndRefusesAShortfall () {
		Start ();
		Player.transform.position = new Vector3 (-1, 0.5f, 2.1f);
		Do ("wait 1", "look ComputerBody", "press UpArrow", "press LeftArrow");
		// Pressing left at amount 0 keeps the amount at 0 instead of going to -1.
		Assert.Contains ("text RowAmount: 0", Screen ());
		Assert.DoesNotContain ("text RowAmount: -1", Screen ());
		for (int i = 0; i < 6; i++) Do ("press DownArrow");
		Do ("press RightArrow", "press RightArrow", "press RightArrow", "press Use");
		Assert.True (Notified ("Not enough money"));
		Assert.Equal (100, GM.Game.Status.Money);
		// A total of 150 is more than the 100 on hand, so the purchase is refused, money stays at
		// 100 and no shipping order is added.
		Assert.Contains ("text RowTotal: 150", Screen ());
		Assert.Empty (GameController.ShippingOrderList);
	}

	[Fact]
	public void DispenserTakesExactlyTheLastCoins () {
		Start ();
		GM.Game.Status.Money = 5;
		Player.transform.position = new Vector3 (1, 0.5f, 2);
		Do ("wait 1", "look DispenserStart", "press Fire1", "wait 1");
		// With exactly 5 the dispenser still works and leaves the balance at 0.
		Assert.Equal (0, GM.Game.Status.Money);
	}

	[Fact]
	public void PatternFallsBackToTheBundledDefaultThenToTheNpcsOwn () {
		string resources = Path.Combine (Data, "Resources");
		Directory.CreateDirectory (Path.Combine (resources, "Patterns"));
		// The bundled default for pattern 7 has a single activity whose state 6 reads back as
		// Sleeping.
		File.WriteAllText (Path.Combine (resources, "Patterns", "pattern_7.txt"), "{\"IsDefault\":true,\"Schedule\":[{\"Activities\":[{\"State\":6}]}]}");
		string before = Engine.ResourcesPath;
		Start ();
		// ResourcesPath is static, so the finally block puts it back for the tests that follow.
		Engine.ResourcesPath = resources;
		try {
			Customer ben = Find ("Customer Ben").GetComponent<Customer> ();
			ben.SetPattern (7);
			Assert.Equal (PatternState.Sleeping, ((NPCPattern)Field (ben, "Pattern")).Schedule[0].Activities[0].State);
			// Loading the bundled default writes no copy to the data folder.
			Assert.False (File.Exists (Path.Combine (Data, "pattern_7.txt")));
			ben.SetPattern (8);
			// Pattern 8 has no bundled file, so the NPC's own pattern is saved to the data folder.
			Assert.True (File.Exists (Path.Combine (Data, "pattern_8.txt")));
			Assert.Equal (PatternState.Sleeping, SaveLoad.LoadPattern (7).Schedule[0].Activities[0].State);
			// With the fallback turned off, an unknown pattern loads as null.
			Assert.Null (SaveLoad.LoadPattern (9, false));
		} finally {
			Engine.ResourcesPath = before;
		}
	}
}
