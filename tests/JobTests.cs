/*
 * Plays the game as a user would and checks what follows. Each test calls Start: index 0 opens the
 * menu, 2 the pattern editor, and no index the shop, as its 14 locations show. Do then runs text
 * steps such as wait, press, hold, look, click, set and mouse in order, and the asserts read scene
 * objects, the Screen text, the Log and GM state. Start can run again within one test, and what an
 * earlier run saved in Data is found by the next one: the saved game, the options and an NPC
 * pattern. Process-wide settings that a test changes, Time.fixedDeltaTime and HOME, are put back
 * in finally blocks.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One short test for each job of the design, played as a player would.</summary>
public class JobTests : Play {
	[Fact]
	public void StartOpensTheMenuAndPlayBuildsTheSavedShop () {
		Start (0);
		Assert.Contains ("text PlayLabel: Play", Screen ());
		// The half-second wait gives the scene change time to happen, since LoadScene only ends
		// the running scene at the end of a frame.
		Do ("click Play", "wait 0.5");
		Assert.Equal (1, Engine.SceneIndex);
		Assert.Equal (14, GM.ActiveLocations.Count);
		Assert.All (GM.ActiveLocations, l => Assert.Equal (l.Location.GroundItem != GroundItemEnum.Empty, l.GroundObject != null));
		Assert.NotNull (Spot (-3, 3).TableObject.GetComponent<CoffeeMachine> ());
		Assert.NotNull (Spot (3, 3).WallObject.GetComponent<BarTop> ());
		// With no saved game the editor data is loaded; once F2 has saved, the next start shows
		// the save-file message instead.
		Assert.Contains ("Loaded Unity Editor Data", Screen ());
		Assert.Contains ("Build map in: ", Log.ToString ());
		Assert.Contains ("Stable set to False", Log.ToString ());
		Assert.Empty (Engine.Exceptions);
	}

	[Fact]
	public void SavedGameIsRestoredOnTheNextStart () {
		Start ();
		// Walks to the dispenser and buys once: at 5 a purchase the money goes from 100 to 95.
		Do ("wait 1", "hold Vertical 0.7", "hold Horizontal 0.5", "look DispenserStart", "press Fire1", "wait 2.5");
		Assert.Equal (95, GM.Game.Status.Money);
		// The rating is raised by hand so that the restored game has a second value to check.
		GM.Game.Status.AddRating (80);
		// F2 writes savedGame.txt into Data, and the second Start must read it back.
		Do ("press F2");
		Assert.True (File.Exists (Path.Combine (Data, "savedGame.txt")));
		Start ();
		Do ("wait 0.5");
		Assert.Equal (95, GM.Game.Status.Money);
		Assert.Equal (80, GM.Game.Status.Rating);
		Assert.Equal (14, GM.ActiveLocations.Count);
		Assert.Contains ("Loaded Save File", Screen ());
	}

	[Fact]
	public void EscapePausesAndResumeGoesOn () {
		Start ();
		// With the time scale at 0, game time stands still, so the pause panels reaching their
		// places within this half second means they move on unscaled time.
		Do ("wait 4", "press Escape", "wait 0.5");
		Assert.Equal (0, Time.timeScale);
		Assert.Equal (CursorLockMode.Confined, Cursor.lockState);
		// 960 is the middle of the engine's 1920-pixel screen; after Resume the panel is pushed
		// past the right edge.
		Assert.Equal (960, Find ("Pause").transform.position.x, 1);
		Assert.Equal (600, Find ("Options").transform.position.x, 1);
		Assert.Equal (0.8f, Find ("BlackImage").GetComponent<RawImage> ().color.a, 2);
		Assert.Contains ("window: Paused", Screen ());
		Do ("click Resume", "wait 0.5");
		Assert.Equal (1, Time.timeScale);
		Assert.Equal (CursorLockMode.Locked, Cursor.lockState);
		Assert.True (Find ("Pause").transform.position.x > 1920);
		Assert.DoesNotContain ("window: Paused", Screen ());
		// Restart and Quit are each reached from a fresh pause; Quit only sets
		// Engine.QuitRequested here.
		Do ("press Escape", "click Restart");
		Assert.False (GM.State.Paused);
		Do ("press Escape", "click Quit");
		Assert.True (Engine.QuitRequested);
	}

	[Fact]
	public void PlayerWalksCrouchesJumpsAndLooks () {
		Start ();
		Do ("wait 1", "hold Vertical 0.5");
		Assert.InRange (Player.transform.position.z, 1, 2);
		// Crouch stays held through the sideways walk, so the half-height scale and the distance
		// covered are checked together.
		Input.SetButton ("Crouch", true);
		Do ("hold Horizontal 0.5");
		Assert.Equal (0.5f, Player.transform.localScale.y);
		Assert.InRange (Player.transform.position.x, 0.7f, 1.2f);
		Input.SetButton ("Crouch", false);
		Do ("hold Jump 0.2");
		Assert.True (Player.transform.position.y > 1);
		// Two seconds after the jump the player is back at its standing height of 0.5.
		Do ("wait 2");
		Assert.Equal (0.5f, Player.transform.position.y, 2);
		Do ("hold Mouse X 0.1 1");
		Assert.Equal (42.5f, Player.transform.eulerAngles.y, 1);
		// Options only change while paused, so Escape opens the menu to invert Y and drop the
		// sensitivity to its lowest, and Escape closes it before the mouse moves.
		Do ("press Escape", "click InvertYToggle", "set SensitivitySlider 0", "press Escape", "hold Mouse Y 0.1 1");
		Assert.Equal (10, Camera.main.transform.localEulerAngles.x, 1);
	}

	[Fact]
	public void ItemIsCarriedPutOnAFreePointAndFetched () {
		Start ();
		Player.transform.position = new Vector3 (1, 0.5f, 2);
		Do ("wait 1", "look Cup", "press Fire1", "wait 0.3");
		GameObject cup = Player.HoldObj;
		Assert.Equal ("Cup(Clone)", cup.name);
		Assert.Contains ("text RMBText: Drop / Throw [Hold]", Screen ());
		Player.transform.position = new Vector3 (3, 0.5f, 2);
		// Scrolling while holding sets the hold distance to 1.5 before the cup goes onto the bar
		// top's first point.
		Do ("look BarTopBody", "hold Mouse ScrollWheel 0.1 1");
		Assert.Equal (1.5f, Player.HoldDistance, 2);
		Do ("press Fire1", "wait 0.3");
		Assert.Null (Player.HoldObj);
		BarTop bar = Spot (3, 3).WallObject.GetComponent<BarTop> ();
		Assert.Same (cup, bar.Pointz[0].Item);
		// Use takes the item on the bar top back into the hand.
		Do ("press Use", "wait 0.3");
		Assert.Same (cup, Player.HoldObj);
		// Holding Fire2 for a second throws: the cup leaves the hand and falls under gravity.
		Do ("hold Fire2 1", "wait 1");
		Assert.Null (Player.HoldObj);
		Assert.True (cup.GetComponent<Rigidbody> ().useGravity);
		Do ("look Cup", "press Fire1", "wait 0.3");
		Assert.NotNull (Player.HoldObj);
		// A short Fire2 press drops the item, even when its release falls between two physics
		// steps.
		ReleaseFire2BetweenPhysicsSteps ();
		Assert.Null (Player.HoldObj);
		// Clicking with an empty hand only logs this message.
		Do ("look BarTopBody", "press Fire1");
		Assert.Contains ("Tried to interact without an holdobj", Log.ToString ());
	}

	/// <summary>Holds the right button with one physics step every other frame; it comes up on a frame without one.</summary>
	void ReleaseFire2BetweenPhysicsSteps () {
		// With 0.02 s frames, a 0.04 s fixed step runs FixedUpdate every second frame. A button-up
		// edge lasts one frame, so a release that is checked only in FixedUpdate would be lost.
		Time.fixedDeltaTime = 0.04f;
		try {
			Do ("hold Fire2 0.12", "wait 0.1");
		} finally {
			// Restored even if a step throws, or the tests after this one would run with the
			// slower physics step.
			Time.fixedDeltaTime = 0.02f;
		}
	}

	/// <summary>Takes a cup from the cup dispenser's container and puts it into the machine.</summary>
	void CupInto (string machine) {
		// Take is given another position, so the caller's position is kept and restored before the
		// machine is looked at.
		Vector3 back = Player.transform.position;
		Take ("Cup", new Vector3 (1, 0.5f, 2));
		Player.transform.position = back;
		Do ("look " + machine + "Body", "press Fire1", "wait 0.2");
	}

	[Fact]
	public void CoffeeMachineBrewsIntoAnEmptyCup () {
		Start ();
		Player.transform.position = new Vector3 (-3, 0.5f, 2);
		// Starting the machine with no cup in it only gives a notification.
		Do ("wait 1", "look CoffeeMachineStart", "press Fire1");
		Assert.True (Notified ("No cup found"));
		CupInto ("CoffeeMachine");
		CoffeeMachine machine = Spot (-3, 3).TableObject.GetComponent<CoffeeMachine> ();
		CupNormal cup = machine.Pointz[0].Item.GetComponent<CupNormal> ();
		// After the espresso button, the working light, the running sound, contents of 38 and the
		// notification show a brew under way.
		Do ("look CoffeeMachineStart", "press Fire1", "wait 0.5", "look CoffeeMachineEspresso", "press Fire1");
		Assert.Equal ("lightWorking", machine.Lights[0].GetComponent<MeshRenderer> ().sharedMaterial.name);
		Assert.True (machine.SND.Running.isPlaying);
		Assert.Equal (38, machine.BuildStats.Contents);
		Assert.True (Notified ("Machine is working"));
		// After 11 s the cup holds coffee, its third filling mesh shows it and its steam emits.
		Do ("wait 11", "press Fire1");
		Assert.Equal (LiquidEnum.Coffee, cup.CurrentLiquid);
		Assert.Equal ("flCoffee", cup.Filling[2].GetComponent<MeshRenderer> ().sharedMaterial.name);
		Assert.True (cup.ParticleObject.GetComponent<ParticleSystem> ().emission.enabled);
		// Another cup in the scene still has Spec 0, so only the cup in the machine was brewed
		// into.
		Assert.Equal (0, Engine.SceneObjects.First (g => g.name == "Cup(Clone)" && g != cup.gameObject).GetComponent<CupNormal> ().Stats.Spec);
		Assert.Equal ("lightDone", machine.Lights[0].GetComponent<MeshRenderer> ().sharedMaterial.name);
		Assert.True (Notified ("Machine is on cooldown"));
		// Taking the cup out turns the light from done to ready.
		Do ("look Cup", "press Fire1", "wait 0.2");
		Assert.Same (cup.gameObject, Player.HoldObj);
		Assert.Equal ("lightReady", machine.Lights[0].GetComponent<MeshRenderer> ().sharedMaterial.name);
		// A full cup put back gets Cup not Empty, so a brew needs an empty cup.
		Do ("look CoffeeMachineBody", "press Fire1", "look CoffeeMachineStart", "press Fire1");
		Assert.True (Notified ("Cup not Empty"));
	}

	[Fact]
	public void MilkMachineTurnsCoffeeIntoCafeAuLait () {
		Start ();
		Player.transform.position = new Vector3 (-3, 0.5f, 2);
		Do ("wait 1");
		CupInto ("CoffeeMachine");
		// Coffee is brewed first because the milk machine is then given this cup of coffee.
		Do ("look CoffeeMachineStart", "press Fire1", "wait 11", "look Cup", "press Fire1");
		Player.transform.position = new Vector3 (-2, 0.5f, 2);
		Do ("look MilkMachineBody", "press Fire1", "look MilkMachineStart", "press Fire1", "wait 11");
		MilkMachine machine = Spot (-2, 3).TableObject.GetComponent<MilkMachine> ();
		Assert.Equal (LiquidEnum.CafeAuLait, machine.Pointz[0].Item.GetComponent<CupNormal> ().CurrentLiquid);
		Assert.Equal (42, machine.BuildStats.Contents);
		// A second start on the finished cup is refused, and neither the cup nor the machine's
		// contents of 42 change.
		Do ("wait 10", "press Fire1");
		Assert.True (Notified ("Did you place a cup of coffee?"));
		Assert.Equal (LiquidEnum.CafeAuLait, machine.Pointz[0].Item.GetComponent<CupNormal> ().CurrentLiquid);
		Assert.Equal (42, machine.BuildStats.Contents);
	}

	[Fact]
	public void OvenBakesCookiesBehindItsClosedDoor () {
		Start ();
		Player.transform.position = new Vector3 (-2, 0.5f, -4);
		// The door button swings the oven door open to 225 degrees about y.
		Do ("wait 1.5", "look OvenDoorButton", "press Fire1", "wait 0.2");
		Oven oven = Spot (-3, -3).GroundObject.GetComponent<Oven> ();
		Assert.Equal (225, oven.Door.transform.eulerAngles.y, 1);
		// A cookie put inside is locked once the door button shuts the door back to 0 degrees.
		Do ("look Cookie", "press Fire1", "wait 0.2", "look OvenBody", "press Fire1", "look OvenDoorButton", "press Fire1", "wait 0.2");
		Cookie cookie = oven.Pointz[0].Item.GetComponent<Cookie> ();
		Assert.True (cookie.Locked);
		Assert.Equal (0, oven.Door.transform.eulerAngles.y, 1);
		Do ("look OvenStart", "press Fire1", "wait 11");
		Assert.Equal ("cookieBaked", cookie.GetComponent<Renderer> ().sharedMaterial.name);
		Assert.True (Notified ("Oven is done"));
	}

	[Fact]
	public void DispenserSellsItsItem () {
		Start ();
		Player.transform.position = new Vector3 (1, 0.5f, 2);
		// One purchase costs 5 (100 − 5 = 95) and leaves four cups in the scene.
		Do ("wait 1", "look DispenserStart", "press Fire1", "wait 1.5");
		Assert.Equal (95, GM.Game.Status.Money);
		Assert.Equal (4, Engine.SceneObjects.Count (g => g.name == "Cup(Clone)"));
		// With 4 in hand the price of 5 can't be paid, so the money stays at 4.
		GM.Game.Status.Money = 4;
		Do ("press Fire1", "wait 2.5");
		Assert.Equal (4, GM.Game.Status.Money);
		Assert.True (Notified ("Not enough money"));
	}

	[Fact]
	public void BeanBagRefillsTheCoffeeMachine () {
		Start ();
		Find ("MilkCartonLevel").SetActive (false);
		Player.transform.position = new Vector3 (-2.5f, 0.5f, 0.7f);
		// Emptying the bean bag into the coffee machine brings the machine to 100 and the bag to
		// 0.
		Do ("wait 1", "look BeanBag", "press Fire1", "wait 0.2", "look CoffeeMachineBody", "press Fire1");
		Assert.Equal (100, Spot (-3, 3).TableObject.GetComponent<CoffeeMachine> ().BuildStats.Contents);
		Assert.Equal (0, Player.HoldObj.GetComponent<ResourceItem> ().Stats.Contents);
		// The empty bag is refused by the milk machine for being the wrong resource, not for being
		// empty.
		Do ("look MilkMachineBody", "press Fire1");
		Assert.True (Notified ("Wrong resource, add Milk instead"));
		// Fire2 drops the bag so that the milk carton can be taken.
		Do ("press Fire2", "wait 0.5");
		Take ("MilkCarton", new Vector3 (-1.5f, 0.5f, 0.7f));
		Player.transform.position = new Vector3 (-2, 0.5f, 2);
		Do ("look MilkMachineBody", "press Fire1");
		Assert.Equal (100, Spot (-2, 3).TableObject.GetComponent<MilkMachine> ().BuildStats.Contents);
		Assert.Equal (0, Player.HoldObj.GetComponent<ResourceItem> ().Stats.Contents);
	}

	[Fact]
	public void WebShopOrderArrivesInABag () {
		Start ();
		Player.transform.position = new Vector3 (-1, 0.5f, 2.1f);
		// The arrow presses move the selection until the action reads ORDER with a row total of
		// 10.
		Do ("wait 1", "look ComputerBody", "press DownArrow", "press RightArrow", "press RightArrow", "press RightArrow", "press LeftArrow");
		Assert.Equal ("text ACTIONText: ORDER", Screen ().Split ('\n').First (l => l.StartsWith ("text ACTIONText")));
		Assert.Contains ("text RowTotal: 10", Screen ());
		// Use orders: 100 − 10 = 90, and the row total resets to 0.
		Do ("press Use");
		Assert.Equal (90, GM.Game.Status.Money);
		Assert.Contains ("text RowTotal: 0", Screen ());
		// A second order costs 5, bringing the money to 85; 15 s later one bag is in the scene.
		Do ("press RightArrow", "press Use", "wait 15");
		Assert.Equal (85, GM.Game.Status.Money);
		Assert.Single (Engine.SceneObjects, g => g.name == "Bag(Clone)");
		// After 25 s more the bag is at height 1.6 with two items, and its arrival is notified.
		Do ("wait 25");
		GameObject bag = Find ("Bag(Clone)");
		Assert.Equal (1.6f, bag.transform.position.y);
		Assert.Equal (2, bag.GetComponent<BagInteractable> ().ShowItems ().Length);
		Assert.True (Notified ("Order Arrived"));
		// Use on the bag hands over a cup that is active again.
		Do ("look Bag", "press Use", "wait 0.3");
		Assert.Equal (ItemEnum.Cup, Player.HoldObj.GetComponent<Item> ().ItemName);
		Assert.True (Player.HoldObj.activeSelf);
		// Ten seconds later a second bag is there, making one bag for each of the two orders.
		Do ("wait 10");
		Assert.Equal (2, Engine.SceneObjects.Count (g => g.name == "Bag(Clone)"));
	}

	[Fact]
	public void HeldItemIsPutOnTheClickedServeTab () {
		Start ();
		Player.transform.position = new Vector3 (0.6f, 0.5f, 2.1f);
		// Clicking a serve tab with a cup in hand puts the cup on it and empties the hand.
		Do ("wait 1", "look Cup", "press Fire1", "wait 0.2", "look ServeTab", "press Fire1", "wait 0.2");
		Assert.Null (Player.HoldObj);
		Assert.Equal ("Cup(Clone)", Find ("ServeTab").GetComponent<Interactable> ().ShowItems ().Single ().name);
	}

	[Fact]
	public void CustomerOrdersIsServedPaysEatsAndGoesBackToItsPattern () {
		// The test depends on seed 1, under which Anna orders a single cup.
		Start (seed: 1);
		Player.transform.position = new Vector3 (4, 0.5f, 2.1f);
		Do ("wait 4");
		Customer anna = Find ("Customer Anna").GetComponent<Customer> ();
		// Before she is spoken to, an arrow above her head (higher than 0.7) marks her.
		Assert.True (Find ("Anna Arrow").GetComponent<SpriteRenderer> ().enabled);
		Assert.True (Find ("Anna Arrow").transform.localPosition.y > 0.7f);
		// Clicking her starts the order: the arrow hides, the ordered cup is shown and her
		// patience is green.
		Do ("look Customer Anna", "press Fire1", "wait 1");
		Assert.True (anna.IsOrdering ());
		Assert.False (Find ("Anna Arrow").GetComponent<SpriteRenderer> ().enabled);
		CustomerOrder order = (CustomerOrder)Field (anna, "Order");
		Assert.Equal (ItemEnum.Cup, order.OrderItems.Single ().Name);
		Assert.Equal ("Cup(Clone)", Find ("Anna Order").GetComponentInChildren<CupNormal> ().name);
		Assert.Equal ("patienceGreen", Find ("Anna Patience").GetComponent<MeshRenderer> ().sharedMaterial.name);
		// Two seconds later the bar top at (4, 3) shows an arrow.
		Do ("wait 2");
		Assert.True (Spot (4, 3).WallObject.GetComponentInChildren<ArrowIndicator> ().IsActive ());
		Take ("Cup", new Vector3 (1, 0.5f, 2));
		Player.transform.position = new Vector3 (4, 0.5f, 2.1f);
		// Serving pays 8 (100 + 8 = 108) and raises the rating from 0 to 80; the order display
		// then hides.
		Do ("look BarTopBody", "press Fire1", "wait 2.5");
		Assert.Equal (108, GM.Game.Status.Money);
		Assert.Equal (80, GM.Game.Status.Rating);
		Assert.False (Find ("Anna Order").activeSelf);
		Do ("wait 1");
		// A second later her z is about 6.8 (8 − 1.2) and she is consuming.
		Assert.Equal (8, anna.transform.position.z + 1.2f, 1);
		Assert.Equal (CustomerState.Consuming, Field (anna, "CustomerState"));
		// Ten seconds on she is back on her pattern, and the cup left on a ground object's
		// interactable is empty.
		Do ("wait 10");
		Assert.Equal (NPCState.Pattern, Field (anna, "NPCState"));
		Assert.Equal (LiquidEnum.Empty, GM.ActiveLocations.Select (l => l.GroundObject).First (g => g && g.GetComponentInChildren<Interactable> () is Interactable t && t.ShowItems ().Length > 0)
			.GetComponentInChildren<Interactable> ().ShowItems ()[0].GetComponent<CupNormal> ().CurrentLiquid);
		Assert.Equal (PatternState.WanderTown, Field (anna, "CurPatternState"));
	}

	[Fact]
	public void FurnitureGivesItsPackageThatBuildsOnAFreeAllowedSpot () {
		Start ();
		Player.transform.position = new Vector3 (1, 0.5f, -1.8f);
		// Use on the furniture puts its package in hand and clears the spot at (1, -3).
		Do ("wait 1", "look BlockBody", "press Use", "wait 0.2");
		Assert.Null (Spot (1, -3).GroundObject);
		Assert.NotNull (Player.HoldObj.GetComponent<GroundBuildable> ());
		// While the package is held, the marker shows at (-1, -3) but not at (-2, 8).
		Assert.True (Spot (-1, -3).Ground.GetComponent<MeshRenderer> ().enabled);
		Assert.False (Spot (-2, 8).Ground.GetComponent<MeshRenderer> ().enabled);
		Player.transform.position = new Vector3 (-1, 0.5f, -1.8f);
		// Clicking the marker builds a Block there, empties the hand and hides the markers again,
		// including the one at the old spot.
		Do ("look GroundMarker", "press Fire1", "wait 0.2");
		Assert.Equal (GroundItemEnum.Block, Spot (-1, -3).Location.GroundItem);
		Assert.NotNull (Spot (-1, -3).GroundObject.GetComponent<Furniture> ());
		Assert.Null (Player.HoldObj);
		Assert.False (Spot (1, -3).Ground.GetComponent<MeshRenderer> ().enabled);
	}

	[Fact]
	public void ShopStateShowsStarsDayClockMoneyAndVersion () {
		Start ();
		// A rating of 70 gives star alphas 1, 1, 1, 0.5 and 0, which is 3.5 of 5 stars at 20
		// points each.
		GM.Game.Status.AddRating (70);
		GM.Game.Status.Money = 1500;
		Do ("wait 1");
		float[] stars = Enumerable.Range (1, 5).Select (i => Find ("Star" + i).GetComponent<Image> ().color.a).ToArray ();
		Assert.Equal (new[] { 1f, 1f, 1f, 0.5f, 0f }, stars.Select (a => (float)System.Math.Round (a, 2)));
		Assert.Equal (194.4f, Find ("HourHand").transform.eulerAngles.z, 1);
		Assert.Equal (172.8f, Find ("MinuteHand").transform.eulerAngles.z, 1);
		Assert.Equal (new Vector2 (210, 50), ((RectTransform)Find ("Money").transform).sizeDelta);
		string screen = Screen ();
		Assert.Contains ("text DayText: 0", screen);
		Assert.Contains ("text MoneyText: 1500", screen);
		Assert.Contains ("text VersionText: N 1.0.1", screen);
	}

	[Fact]
	public void NotificationsShowFourPanelsThatFadeAndMoveUp () {
		Start ();
		Do ("wait 6");
		// Six notifications are sent at once, with a third argument of 1 + i that grows with each
		// one.
		for (int i = 0; i < 6; i++) GameController.DoNotification (new Notification ("Note " + i, NotificationType.Message, 1 + i, 0.5f));
		Do ("wait 0.2");
		// Only four panels exist at a time, though six notifications were sent.
		Assert.Equal (4, Engine.SceneObjects.Count (g => g.name == "NotificationPanel(Clone)"));
		// After 1.7 s in all, Note 0 is gone and Note 1 is at the top; the four panels stand 50
		// apart, from 980 down to 830.
		Do ("wait 1.5");
		GameObject[] panels = Engine.SceneObjects.Where (g => g.name == "NotificationPanel(Clone)").ToArray ();
		Assert.Equal (4, panels.Length);
		Assert.Equal (new[] { 980f, 930f, 880f, 830f }, panels.Select (p => ((RectTransform)p.transform).anchoredPosition.y));
		Assert.Equal ("Note 1", panels[0].GetComponentInChildren<Text> ().text);
		// At 2.4 s Note 1 has begun to fade.
		Do ("wait 0.7");
		Assert.True (panels[0].GetComponent<Image> ().color.a < 1);
	}

	[Fact]
	public void OptionsChangeOnlyWhilePausedAndLast () {
		Start ();
		// Unpaused, the FOV slider has no effect and the camera keeps 75.
		Do ("wait 0.5", "set FOVSlider 1");
		Assert.Equal (75, Camera.main.fieldOfView);
		// Paused, the slider at 1 gives a field of view of 100, the toggle hides the controls and
		// a sensitivity of 1 gives 15.
		Do ("press Escape", "set FOVSlider 1", "click ShowControlsToggle", "set SensitivitySlider 1");
		Assert.Equal (100, Camera.main.fieldOfView);
		Assert.False (Find ("Controls").activeSelf);
		Assert.Equal (15, Player.GetComponent<MouseController> ().sensitivityX);
		// A new start reads the saved options back; the Y sensitivity on the camera matches the X
		// sensitivity set on the player.
		Start ();
		Do ("wait 0.5");
		Assert.Equal (100, Camera.main.fieldOfView);
		Assert.False (Find ("Controls").activeSelf);
		Assert.Equal (15, Camera.main.GetComponent<MouseController> ().sensitivityY);
	}

	[Fact]
	public void HudShowsPromptsAndHints () {
		Start ();
		Player.transform.position = new Vector3 (1, 0.5f, 2);
		Do ("wait 1", "look Cup");
		Assert.Contains ("text LMBText: Pickup", Screen ());
		Assert.Contains ("box: XP: 0", Screen ());
		Do ("press Fire1", "wait 0.2");
		string screen = Screen ();
		Assert.Contains ("box: RMB - Drop Item [Hold = Throw]", screen);
		Assert.Contains ("box: F - Reset/Hold rotation", screen);
		Assert.DoesNotContain ("box: LMB - Interact item with", screen);
		// The interact hint appears only once the held cup is aimed at the bar top.
		Player.transform.position = new Vector3 (3, 0.5f, 2);
		Do ("look BarTopBody");
		Assert.Contains ("box: LMB - Interact item with", Screen ());
		Assert.Contains ("text LMBText: Put", Screen ());
	}

	[Fact]
	public void F10SavesAScreenshot () {
		// HOME points at Data so that the screenshot folder is made under Data/Desktop; it is put
		// back in finally because the variable is process-wide.
		string home = System.Environment.GetEnvironmentVariable ("HOME");
		System.Environment.SetEnvironmentVariable ("HOME", Data);
		Directory.CreateDirectory (Path.Combine (Data, "Desktop"));
		try {
			Start ();
			Do ("wait 0.2", "press F10");
		} finally {
			System.Environment.SetEnvironmentVariable ("HOME", home);
		}
		// The name carries the engine's fixed 1920 by 1080 screen size, and the first bytes match
		// the signature that EncodeToPNG writes.
		string png = Directory.GetFiles (Path.Combine (Data, "Desktop", "EvdaNor")).Single ();
		Assert.EndsWith ("_1920x1080.png", png);
		Assert.Equal (new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes (png).Take (4));
	}

	[Fact]
	public void NightlyOnlyObjectsAreRemoved () {
		Start ();
		Do ("wait 0.1");
		Assert.DoesNotContain (Engine.SceneObjects, g => g.name == "NightlyBanner");
	}

	[Fact]
	public void MenuLinksDemoModeParallaxAndClouds () {
		Start (0);
		// OpenURL only prints here, so the links show in the log; moving the mouse to the
		// top-right corner shifts the parallax layers.
		Do ("click Twitch", "click Twitter", "click Itch", "mouse 1920 1080", "wait 2");
		Assert.Contains ("OpenURL: http://www.twitch.tv/dravanex", Log.ToString ());
		Assert.Contains ("OpenURL: https://dravanex.itch.io/beansinc", Log.ToString ());
		Assert.Contains ("text BuildText: Demo Mode", Screen ());
		// At the corner, the middle layer is 20 up and the front layer 40 across.
		Assert.Equal (20, ((RectTransform)Find ("Mid").transform).anchoredPosition.y, 2);
		Assert.Equal (40, ((RectTransform)Find ("Front").transform).anchoredPosition.x, 2);
		// About 8 s in, a cloud has spawned below z 450; 190 s later it is destroyed, so the
		// reference tests false.
		Do ("wait 8.1");
		GameObject cloud = Find ("Cloud(Clone)");
		Assert.True (cloud.transform.position.z < 450);
		Do ("wait 190");
		Assert.False (cloud);
	}

	[Fact]
	public void PatternEditorEditsAnNpcsPatternThatTheShopThenFollows () {
		Start ();
		// Starting the shop logs Saved 1 before the editor is opened.
		Do ("wait 0.1");
		Assert.Contains ("Saved 1", Log.ToString ());
		Start (2);
		// Pattern 1 is picked and day button 2 selects Wednesday; day 0 is then opened, and its
		// sixth hour slider reads 1.
		Do ("wait 0.1", "set PatternID 1", "click 2");
		Assert.Contains ("text CurrentDay: Selected day: Wednesday", Screen ());
		Do ("click 0");
		Assert.Contains ("slider HourChance: 1", Screen ().Split ('\n').Where (l => l.StartsWith ("slider HourChance")).ElementAt (5));
		// Hour 5 becomes Sleeping with chance 0, the bed moves to (12, -5), and Save stores the
		// result as version 1, no longer the default.
		Do ("set HourState[5] Sleeping", "set HourChance[5] 0", "click Settings", "set BedX 12", "set BedY -5", "click Save");
		string screen = Screen ();
		Assert.Contains ("text LoadedVersion: Currently Loaded: 1", screen);
		Assert.Contains ("text IsDefault: Is Default file: False", screen);
		Assert.Equal (12, Find ("BedMarker").transform.localPosition.x);
		// Reopening day 0 shows the saved Sleeping state in the sixth dropdown.
		Do ("click 0");
		Assert.Contains ("dropdown HourState: Sleeping", Screen ().Split ('\n').Where (l => l.StartsWith ("dropdown")).ElementAt (5));
		// The shop started next follows the edit: Anna sleeps and heads for the bed, and the
		// editor's BedY became the target's z.
		Start ();
		Customer anna = Find ("Customer Anna").GetComponent<Customer> ();
		Do ("wait 2");
		Assert.Equal (NPCState.Pattern, Field (anna, "NPCState"));
		Assert.Equal (PatternState.Sleeping, Field (anna, "CurPatternState"));
		Assert.Equal (new Vector3 (12, 0, -5), Field (anna, "Target"));
		Assert.True (anna.transform.position.x > -1);
	}

	[Fact]
	public void EditorDebugKeysDoNothingInAPlayer () {
		Start ();
		// Application.isEditor is false here, so F9 and Keypad3 leave the GUI on and the rating at
		// 0.
		Do ("wait 0.2", "press F9", "press Keypad3");
		Assert.False (Application.isEditor);
		Assert.False (GM.State.guiDisabled);
		Assert.Equal (0, GM.Game.Status.Rating);
	}

	[Fact]
	public void OlderPrototypeComponentsRunTheirRulesWhenTheirStateIsSet () {
		Start ();
		Do ("wait 0.1");
		GameObject npc = new GameObject ("OldNpc");
		// The NPC stays inactive until charmodels is assigned; in Unity, a component added to an
		// inactive object gets Awake only on activation.
		npc.SetActive (false);
		npc.transform.position = new Vector3 (5, 0, 5);
		GameObject model = new GameObject ("OldModel");
		model.transform.SetParent (npc.transform);
		model.SetActive (false);
		npc.AddComponent<npcController> ().charmodels = new[] { model };
		npc.SetActive (true);
		GameObject cup = new GameObject ("OldCup");
		cup.AddComponent<Rigidbody> ();
		cupController held = cup.AddComponent<cupController> ();
		held.particleObject = new GameObject ("OldSteam");
		held.rootObject = npc;
		// Setting the state is enough: it turns held into heldNPC and the cup goes to the NPC set
		// as its root.
		held.state = "held";

		GameObject maker = new GameObject ("OldMaker");
		maker.SetActive (false);
		// The interaction point is made a child while the maker is still inactive, before the
		// coffee maker is added.
		new GameObject ("OldPoint").AddComponent<interactionPoint> ().transform.SetParent (maker.transform);
		objCoffeemaker coffee = maker.AddComponent<objCoffeemaker> ();
		coffee.empty = new Material ("empty");
		coffee.CoffeeRegular = new Material ("coffee");
		coffee.statusLight = new GameObject ("OldLight").AddComponent<statusLightController> ();
		coffee.statusLight.gameObject.AddComponent<MeshRenderer> ();
		coffee.statusLight.mats = new[] { "idle", "error", "done", "ready", "working" }.Select (m => new Material (m)).ToArray ();
		maker.SetActive (true);
		GameObject mug = new GameObject ("OldMug");
		objController mugState = mug.AddComponent<objController> ();
		mugState.rootObject = maker;
		mugState.childObject = new GameObject ("OldFill");
		mugState.childObject.AddComponent<MeshRenderer> ().sharedMaterial = coffee.empty;
		// The button is another objController on the maker; setting its state to doInteract starts
		// a brew.
		GameObject button = new GameObject ("OldButton");
		button.AddComponent<objController> ().rootObject = maker;
		button.AddComponent<coffeemakerButton> ();

		GameObject emote = new GameObject ("OldEmote");
		emote.AddComponent<Canvas> ();
		emoteController face = emote.AddComponent<emoteController> ();
		Do ("wait 0.1");
		Assert.True (coffee.addObject (mug));
		face.active = true;
		Do ("wait 0.5");
		// The NPC holds the cup at z 6, one past its own 5, with steam on; the maker is ready and
		// the emote canvas is on.
		Assert.Equal ("heldNPC", held.state);
		Assert.Same (cup, npc.GetComponent<npcController> ().holdObj);
		Assert.Equal (6, cup.transform.position.z, 1);
		Assert.True (held.particleObject.activeSelf);
		Assert.True (Notified ("Drink: Coffee"));
		Assert.Equal ("ready", coffee.state);
		Assert.Equal ("ready", coffee.statusLight.GetComponent<MeshRenderer> ().sharedMaterial.name);
		Assert.True (emote.GetComponent<Canvas> ().enabled);
		button.GetComponent<objController> ().state = "doInteract";
		Do ("wait 0.1");
		Assert.Equal ("working", coffee.state);
		// When the brew is done the mug's fill shows coffee, and the emote has switched itself
		// off.
		Do ("wait 5.5");
		Assert.Equal ("done", coffee.state);
		Assert.Equal ("coffee", mugState.childObject.GetComponent<MeshRenderer> ().sharedMaterial.name);
		Assert.False (emote.GetComponent<Canvas> ().enabled);
		Assert.False (face.active);
		// The state and fill are set back by hand so that a second brew can start.
		coffee.state = "ready";
		mugState.childObject.GetComponent<MeshRenderer> ().sharedMaterial = coffee.empty;
		button.GetComponent<objController> ().state = "doInteract";
		Do ("wait 1");
		Assert.Equal ("working", coffee.state);

		// The player is lifted and made kinematic so that it stays put while the carried object is
		// checked.
		Player.transform.position = new Vector3 (0, 2.5f, 0);
		Player.GetComponent<Rigidbody> ().isKinematic = true;
		GameObject carried = new GameObject ("OldCarried");
		carried.AddComponent<Rigidbody> ();
		objController carriedState = carried.AddComponent<objController> ();
		carriedState.rootObject = Player.gameObject;
		carriedState.state = "heldItem";
		Do ("wait 1");
		Transform eye = Camera.main.transform;
		// In height, the carried item sits 0.25 below the eye plus the camera forward's y, as if
		// one unit ahead.
		Assert.Equal (eye.position.y - 0.25f + eye.forward.y, carried.transform.position.y, 1);
		// A short Fire2 press between physics steps puts it back to idle.
		ReleaseFire2BetweenPhysicsSteps ();
		Assert.Equal ("idle", carriedState.state);

		GameObject prop = new GameObject ("OldProp");
		prop.transform.position = new Vector3 (5, 0, -1);
		prop.AddComponent<Rigidbody> ().isKinematic = true;
		prop.AddComponent<BoxCollider> ().isTrigger = true;
		prop.AddComponent<PickupObject> ().player = Player.transform;
		// Fire1 from a distance doesn't pick the prop up; standing at its position, the player
		// makes it a child.
		Do ("wait 0.1", "press Fire1");
		Assert.Null (prop.transform.parent);
		Player.transform.position = new Vector3 (5, 0.5f, -1);
		Do ("wait 0.1", "press Fire1");
		Assert.Same (Player.transform, prop.transform.parent);
	}
}
