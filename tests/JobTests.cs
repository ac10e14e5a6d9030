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
		Do ("click Play", "wait 0.5");
		Assert.Equal (1, Engine.SceneIndex);
		Assert.Equal (14, GM.ActiveLocations.Count);
		Assert.All (GM.ActiveLocations, l => Assert.Equal (l.Location.GroundItem != GroundItemEnum.Empty, l.GroundObject != null));
		Assert.NotNull (Spot (-3, 3).TableObject.GetComponent<CoffeeMachine> ());
		Assert.NotNull (Spot (3, 3).WallObject.GetComponent<BarTop> ());
		Assert.Contains ("Loaded Unity Editor Data", Screen ());
		Assert.Contains ("Build map in: ", Log.ToString ());
		Assert.Empty (Engine.Exceptions);
	}

	[Fact]
	public void SavedGameIsRestoredOnTheNextStart () {
		Start ();
		Do ("wait 1", "hold Vertical 0.7", "hold Horizontal 0.5", "look DispenserStart", "press Fire1", "wait 2.5");
		Assert.Equal (95, GM.Game.Status.Money);
		GM.Game.Status.AddRating (80);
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
		Do ("wait 4", "press Escape", "wait 0.5");
		Assert.Equal (0, Time.timeScale);
		Assert.Equal (CursorLockMode.Confined, Cursor.lockState);
		Assert.Equal (960, Find ("Pause").transform.position.x, 1);
		Assert.Equal (600, Find ("Options").transform.position.x, 1);
		Assert.Equal (0.8f, Find ("BlackImage").GetComponent<RawImage> ().color.a, 2);
		Assert.Contains ("window: Paused", Screen ());
		Do ("click Resume", "wait 0.5");
		Assert.Equal (1, Time.timeScale);
		Assert.Equal (CursorLockMode.Locked, Cursor.lockState);
		Assert.True (Find ("Pause").transform.position.x > 1920);
		Assert.DoesNotContain ("window: Paused", Screen ());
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
		Input.SetButton ("Crouch", true);
		Do ("hold Horizontal 0.5");
		Assert.Equal (0.5f, Player.transform.localScale.y);
		Assert.InRange (Player.transform.position.x, 0.7f, 1.2f);
		Input.SetButton ("Crouch", false);
		Do ("hold Jump 0.2");
		Assert.True (Player.transform.position.y > 1);
		Do ("wait 2");
		Assert.Equal (0.5f, Player.transform.position.y, 2);
		Do ("hold Mouse X 0.1 1");
		Assert.Equal (42.5f, Player.transform.eulerAngles.y, 1);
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
		Do ("look BarTopBody", "hold Mouse ScrollWheel 0.1 1");
		Assert.Equal (1.5f, Player.HoldDistance, 2);
		Do ("press Fire1", "wait 0.3");
		Assert.Null (Player.HoldObj);
		BarTop bar = Spot (3, 3).WallObject.GetComponent<BarTop> ();
		Assert.Same (cup, bar.Pointz[0].Item);
		Do ("press Use", "wait 0.3");
		Assert.Same (cup, Player.HoldObj);
		Do ("hold Fire2 1", "wait 1");
		Assert.Null (Player.HoldObj);
		Assert.True (cup.GetComponent<Rigidbody> ().useGravity);
		Do ("look BarTopBody", "press Fire1");
		Assert.Contains ("Tried to interact without an holdobj", Log.ToString ());
	}

	/// <summary>Takes a cup from the cup dispenser's container and puts it into the machine.</summary>
	void CupInto (string machine) {
		Vector3 back = Player.transform.position;
		Player.transform.position = new Vector3 (1, 0.5f, 2);
		Do ("look Cup", "press Fire1", "wait 0.2");
		Player.transform.position = back;
		Do ("look " + machine + "Body", "press Fire1", "wait 0.2");
	}

	[Fact]
	public void CoffeeMachineBrewsIntoAnEmptyCup () {
		Start ();
		Player.transform.position = new Vector3 (-3, 0.5f, 2);
		Do ("wait 1", "look CoffeeMachineStart", "press Fire1");
		Assert.True (Notified ("No cup found"));
		CupInto ("CoffeeMachine");
		CoffeeMachine machine = Spot (-3, 3).TableObject.GetComponent<CoffeeMachine> ();
		CupNormal cup = machine.Pointz[0].Item.GetComponent<CupNormal> ();
		Do ("look CoffeeMachineStart", "press Fire1", "wait 0.5", "look CoffeeMachineEspresso", "press Fire1");
		Assert.Equal ("lightWorking", machine.Lights[0].GetComponent<MeshRenderer> ().sharedMaterial.name);
		Assert.True (machine.SND.Running.isPlaying);
		Assert.Equal (38, machine.BuildStats.Contents);
		Assert.True (Notified ("Machine is working"));
		Do ("wait 11", "press Fire1");
		Assert.Equal (LiquidEnum.Coffee, cup.CurrentLiquid);
		Assert.Equal ("flCoffee", cup.Filling[2].GetComponent<MeshRenderer> ().sharedMaterial.name);
		Assert.True (cup.ParticleObject.GetComponent<ParticleSystem> ().emission.enabled);
		Assert.Equal ("lightDone", machine.Lights[0].GetComponent<MeshRenderer> ().sharedMaterial.name);
		Assert.True (Notified ("Machine is on cooldown"));
		Do ("look Cup", "press Fire1", "wait 0.2");
		Assert.Same (cup.gameObject, Player.HoldObj);
		Assert.Equal ("lightReady", machine.Lights[0].GetComponent<MeshRenderer> ().sharedMaterial.name);
		Do ("look CoffeeMachineBody", "press Fire1", "look CoffeeMachineStart", "press Fire1");
		Assert.True (Notified ("Cup not Empty"));
	}

	[Fact]
	public void MilkMachineTurnsCoffeeIntoCafeAuLait () {
		Start ();
		Player.transform.position = new Vector3 (-3, 0.5f, 2);
		Do ("wait 1");
		CupInto ("CoffeeMachine");
		Do ("look CoffeeMachineStart", "press Fire1", "wait 11", "look Cup", "press Fire1");
		Player.transform.position = new Vector3 (-2, 0.5f, 2);
		Do ("look MilkMachineBody", "press Fire1", "look MilkMachineStart", "press Fire1", "wait 11");
		MilkMachine machine = Spot (-2, 3).TableObject.GetComponent<MilkMachine> ();
		Assert.Equal (LiquidEnum.CafeAuLait, machine.Pointz[0].Item.GetComponent<CupNormal> ().CurrentLiquid);
		Assert.Equal (42, machine.BuildStats.Contents);
	}

	[Fact]
	public void OvenBakesCookiesBehindItsClosedDoor () {
		Start ();
		Player.transform.position = new Vector3 (-2, 0.5f, -4);
		Do ("wait 1.5", "look OvenDoorButton", "press Fire1", "wait 0.2");
		Oven oven = Spot (-3, -3).GroundObject.GetComponent<Oven> ();
		Assert.Equal (225, oven.Door.transform.eulerAngles.y, 1);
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
		Do ("wait 1", "look DispenserStart", "press Fire1", "wait 1.5");
		Assert.Equal (95, GM.Game.Status.Money);
		Assert.Equal (4, Engine.SceneObjects.Count (g => g.name == "Cup(Clone)"));
		GM.Game.Status.Money = 4;
		Do ("press Fire1", "wait 2.5");
		Assert.Equal (4, GM.Game.Status.Money);
		Assert.True (Notified ("Not enough money"));
	}

	[Fact]
	public void BeanBagRefillsTheCoffeeMachine () {
		Start ();
		Player.transform.position = new Vector3 (-2.5f, 0.5f, 0.7f);
		Do ("wait 1", "look BeanBag", "press Fire1", "wait 0.2", "look CoffeeMachineBody", "press Fire1");
		Assert.Equal (100, Spot (-3, 3).TableObject.GetComponent<CoffeeMachine> ().BuildStats.Contents);
		Assert.Equal (0, Player.HoldObj.GetComponent<ResourceItem> ().Stats.Contents);
		Do ("look MilkMachineBody", "press Fire1");
		Assert.True (Notified ("Wrong resource, add Milk instead"));
	}
}
