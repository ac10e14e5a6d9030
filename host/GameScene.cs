using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Scene 1: the shop. The GameController's data holds the shop's zones and locations; its catalog
/// holds the prefabs that InitLoad builds them from.
/// </summary>
static class GameScene {
	public static void Build () {
		GameObject controller = Make.Obj ("GameController", tag: "GameController");
		GameController gm = controller.AddComponent<GameController> ();
		controller.AddComponent<GuiController> ();
		controller.AddComponent<ShippingController> ();
		controller.AddComponent<pauseController> ();
		gm.State = new State { StartTime = TimeType.Morning, MaxCustomers = 4, SpawnCustomers = true };
		gm.Game = new Game { Shop = new Shop { ShopName = "Beans", Zones = Zones () }, Status = new Status { Money = 100 } };
		gm.Catalog = Catalog ();

		Make.Obj ("EventSystem").AddComponent<EventSystem> ();
		Make.Solid ("Floor", null, new Vector3 (0, -0.5f, 0), new Vector3 (60, 1, 60), "Default").tag = "Floor";
		Make.Obj ("Exit", null, new Vector3 (0, 0, 20), tag: "Finish");
		Make.Obj ("Screenshot").AddComponent<screenshot> ();
		Make.Obj ("NightlyBanner").AddComponent<RemoveInNightly> ();
		ServeTab ().transform.position = new Vector3 (0, 1.2f, 3);
		Resource ("BeanBag", ItemEnum.BeanBag, ResourceEnum.Beans).transform.position = new Vector3 (-2.5f, 0.2f, 1.5f);
		Resource ("MilkCarton", ItemEnum.MilkCarton, ResourceEnum.Milk).transform.position = new Vector3 (-1.5f, 0.2f, 1.5f);
		Player ();
		Customer ("Anna", -2, 1f, 1);
		Customer ("Ben", 2, 0f, 2);
		Interface ();
	}

	// Shop data --------------------------------------------------------------------------------

	static Location Spot (int x, int z, GroundItemEnum ground = GroundItemEnum.Empty, TableItemEnum table = TableItemEnum.Empty,
		WallItemEnum wall = WallItemEnum.Empty, ItemEnum item = ItemEnum.Empty, int contents = 0) =>
		new Location {
			Position = new[] { x, z }, GroundItem = ground, TableItem = table, WallItem = wall,
			GroundStats = new LocationStat { Item = item, Contents = ground == GroundItemEnum.ItemContainer ? contents : 0 },
			TableStats = new LocationStat { Contents = contents },
			WallStats = new LocationStat { Item = item }
		};

	static Zone[] Zones () => new[] {
		new Zone { ZoneName = ZoneNameEnum.WorkBar, Locations = new[] {
			Spot (-3, 3, GroundItemEnum.Bar, TableItemEnum.CoffeeMachine, contents: 50),
			Spot (-2, 3, GroundItemEnum.Bar, TableItemEnum.MilkStirrer, contents: 50),
			Spot (-1, 3, GroundItemEnum.Bar, TableItemEnum.Computer),
			Spot (0, 3, GroundItemEnum.Bar),
			Spot (1, 3, GroundItemEnum.ItemContainer, wall: WallItemEnum.Dispenser, item: ItemEnum.Cup, contents: 3) } },
		new Zone { ZoneName = ZoneNameEnum.CustomerBar, Locations = new[] {
			Spot (3, 3, GroundItemEnum.Bar, wall: WallItemEnum.BarTop),
			Spot (4, 3, GroundItemEnum.Bar, wall: WallItemEnum.BarTop) } },
		new Zone { ZoneName = ZoneNameEnum.Restaurant, Locations = new[] {
			Spot (-2, 8, GroundItemEnum.Table),
			Spot (2, 8, GroundItemEnum.Table) } },
		new Zone { ZoneName = ZoneNameEnum.Kitchen, Locations = new[] {
			Spot (-3, -3, GroundItemEnum.Oven),
			Spot (-1, -3),
			Spot (1, -3, GroundItemEnum.Block),
			Spot (3, -3, wall: WallItemEnum.Clock),
			Spot (-3, -5, GroundItemEnum.ItemContainer, item: ItemEnum.Cookie, contents: 2) } }
	};

	// Catalog ----------------------------------------------------------------------------------

	static Catalog Catalog () {
		Material empty = Make.Mat ("flEmpty"), coffee = Make.Mat ("flCoffee"), espresso = Make.Mat ("flEspresso"), milk = Make.Mat ("flMilk");
		GameObject bag = Make.Prefab (Make.Solid ("Bag", null, Vector3.zero, Vector3.one * 0.4f, "Item", "bag"));
		bag.AddComponent<BagInteractable> ();
		bag.AddComponent<Rigidbody> ().isKinematic = true;
		ZoneNameEnum[] anywhere = (ZoneNameEnum[])Enum.GetValues (typeof (ZoneNameEnum));
		return new Catalog {
			Master = new MasterObjects {
				Location = LocationPrefab (), Package = Make.Prefab (Item<Package> ("Package", ItemEnum.Empty, 0.4f)), Bag = bag,
				Home = Make.Obj ("Home", null, new Vector3 (-10, 0, 20)).transform,
				Town = Make.Obj ("Town", null, new Vector3 (6, 0, 16)).transform,
				Off = Make.Obj ("Off", null, new Vector3 (20, 0, 25)).transform
			},
			Liquids = new[] {
				new CatLiquid { LiquidName = LiquidEnum.Empty, Recipe = new[] { empty, empty, empty } },
				new CatLiquid { LiquidName = LiquidEnum.Coffee, Recipe = new[] { coffee, coffee, coffee } },
				new CatLiquid { LiquidName = LiquidEnum.Espresso, Recipe = new[] { espresso, empty, empty } },
				new CatLiquid { LiquidName = LiquidEnum.Capuccino, Recipe = new[] { espresso, milk, milk } },
				new CatLiquid { LiquidName = LiquidEnum.CafeAuLait, Recipe = new[] { coffee, coffee, milk } }
			},
			Materials = new[] { new CatMaterial { MaterialName = MaterialEnum.Wood, Material = Make.Mat ("wood") } },
			LightTypes = ((MachineState[])Enum.GetValues (typeof (MachineState)))
				.Select (s => new CatLightType { LightName = s, Material = Make.Mat ("light" + s) }).ToArray (),
			Items = new[] {
				CatItem (ItemEnum.Apple, Make.Prefab (Item<Apple> ("Apple", ItemEnum.Apple)), 3, 60, web: true, customer: true),
				CatItem (ItemEnum.Cup, Make.Prefab (Cup ()), 5, 80, web: true, customer: true),
				CatItem (ItemEnum.ServeTab, Make.Prefab (ServeTab ()), 2, 0, web: true),
				CatItem (ItemEnum.Cookie, Make.Prefab (Cookie ()), 4, 70, web: true, customer: true),
				CatItem (ItemEnum.Bag, bag, 0, 0),
				CatItem (ItemEnum.BeanBag, Make.Prefab (Resource ("BeanBag", ItemEnum.BeanBag, ResourceEnum.Beans)), 10, 0, web: true, contents: 50, resource: ResourceEnum.Beans),
				CatItem (ItemEnum.MilkCarton, Make.Prefab (Resource ("MilkCarton", ItemEnum.MilkCarton, ResourceEnum.Milk)), 8, 0, web: true, contents: 50, resource: ResourceEnum.Milk)
			},
			GroundItems = new[] {
				Ground (GroundItemEnum.Oven, Oven (), 50, true, ZoneNameEnum.Kitchen, ZoneNameEnum.WorkBar),
				Ground (GroundItemEnum.Bar, Furniture ("Bar", new Vector3 (0, 0.45f, 0), new Vector3 (1, 0.9f, 0.8f)), 20, false, ZoneNameEnum.WorkBar, ZoneNameEnum.CustomerBar, ZoneNameEnum.Kitchen),
				Ground (GroundItemEnum.Table, Table (), 20, false, ZoneNameEnum.Restaurant),
				Ground (GroundItemEnum.Block, Furniture ("Block", new Vector3 (0, 0.5f, 0), Vector3.one), 5, false, anywhere),
				Ground (GroundItemEnum.ItemContainer, Furniture ("ItemContainer", new Vector3 (0, 0.4f, 0), new Vector3 (1, 0.8f, 1)), 10, false, ZoneNameEnum.WorkBar, ZoneNameEnum.Kitchen)
			},
			TableItems = new[] {
				Table (TableItemEnum.CoffeeMachine, BrewMachine<CoffeeMachine> ("CoffeeMachine", ResourceEnum.Beans)),
				Table (TableItemEnum.MilkStirrer, BrewMachine<MilkMachine> ("MilkMachine", ResourceEnum.Milk)),
				Table (TableItemEnum.Computer, Computer ())
			},
			WallItems = new[] {
				Wall (WallItemEnum.BarTop, BarTop (), ZoneNameEnum.CustomerBar),
				Wall (WallItemEnum.Dispenser, Dispenser (), ZoneNameEnum.WorkBar, ZoneNameEnum.Kitchen),
				Wall (WallItemEnum.Clock, Furniture ("Clock", new Vector3 (0, 2, 0.45f), new Vector3 (0.4f, 0.4f, 0.05f)), anywhere)
			}
		};
	}

	static CatItem CatItem (ItemEnum name, GameObject prefab, float value, float quality, bool web = false, bool customer = false,
		int contents = 0, ResourceEnum resource = ResourceEnum.None) =>
		new CatItem {
			ItemName = name, Object = prefab, PopupScale = prefab.transform.localScale,
			Availability = new Availability { Unlocked = true, WebProduct = web, StoreProduct = web, CustomerProduct = customer, CustomerAvailable = customer },
			Stats = new ItemStats { Value = value, Quality = quality, Contents = contents, ResourceType = resource, Health = 100 }
		};

	static CatItemObjects Objects (GameObject prefab, GameObject package) => new CatItemObjects (new CatItem { Object = prefab }) { Package = package };

	static CatGroundItem Ground (GroundItemEnum name, GameObject prefab, float value, bool web, params ZoneNameEnum[] zones) {
		GameObject package = Package<GroundBuildable> (name + "Package");
		package.GetComponent<GroundBuildable> ().GroundItem = new CatGroundItem { ItemName = name };
		return new CatGroundItem {
			ItemName = name, Objects = Objects (Make.Prefab (prefab), package), Zones = new ZoneLimits { Allowed = zones },
			Stats = new ItemStats { Value = value }, Availability = new Availability { Unlocked = true, WebProduct = web }
		};
	}

	static CatTableItem Table (TableItemEnum name, GameObject prefab) {
		GameObject package = Package<TableBuildable> (name + "Package");
		package.GetComponent<TableBuildable> ().TableItem = new CatTableItem { ItemName = name };
		return new CatTableItem {
			ItemName = name, Objects = Objects (Make.Prefab (prefab), package), Stats = new ItemStats { Value = 40 },
			Zones = new ZoneLimits { Allowed = new[] { ZoneNameEnum.WorkBar, ZoneNameEnum.Kitchen } }, Availability = new Availability { Unlocked = true }
		};
	}

	static CatWallItem Wall (WallItemEnum name, GameObject prefab, params ZoneNameEnum[] zones) => new CatWallItem {
		ItemName = name, Objects = Objects (Make.Prefab (prefab), null), Zones = new ZoneLimits { Allowed = zones },
		Stats = new ItemStats { Value = 10 }, Availability = new Availability { Unlocked = true }
	};

	// Prefabs ----------------------------------------------------------------------------------

	static GameObject Item<T> (string name, ItemEnum item, float size = 0.15f) where T : Item {
		GameObject g = Make.Solid (name, null, Vector3.zero, Vector3.one * size, "Item", name.ToLower ());
		g.AddComponent<T> ().ItemName = item;
		g.AddComponent<Rigidbody> ();
		return g;
	}

	static GameObject Package<T> (string name) where T : Buildable {
		GameObject g = Item<T> (name, ItemEnum.Empty, 0.4f);
		g.GetComponent<T> ().BuildStats = new LocationStat ();
		return Make.Prefab (g);
	}

	static GameObject Cup () {
		GameObject g = Item<CupNormal> ("Cup", ItemEnum.Cup, 0.12f);
		CupNormal cup = g.GetComponent<CupNormal> ();
		cup.HotTemp = 50;
		cup.Filling = Enumerable.Range (0, 3).Select (i => {
			GameObject layer = Make.Obj ("Filling" + i, g.transform, new Vector3 (0, -0.3f + 0.3f * i, 0));
			layer.AddComponent<MeshRenderer> ().sharedMaterial = Make.Mat ("flEmpty");
			return layer;
		}).ToArray ();
		cup.ParticleObject = Make.Obj ("Steam", g.transform, new Vector3 (0, 0.6f, 0));
		cup.ParticleObject.AddComponent<ParticleSystem> ();
		return g;
	}

	static GameObject Cookie () {
		GameObject g = Item<Cookie> ("Cookie", ItemEnum.Cookie, 0.1f);
		g.GetComponent<MeshRenderer> ().sharedMaterial = Make.Mat ("cookieRaw");
		g.GetComponent<Cookie> ().Baked = Make.Mat ("cookieBaked");
		g.GetComponent<Cookie> ().Burned = Make.Mat ("cookieBurned");
		return g;
	}

	static GameObject Resource (string name, ItemEnum item, ResourceEnum resource) {
		GameObject g = Item<ResourceItem> (name, item, 0.25f);
		g.GetComponent<ResourceItem> ().Stats = new ItemStats { Contents = 50, ResourceType = resource, Value = 10 };
		Level (Make.Obj (name + "Level", g.transform));
		return g;
	}

	static void Level (GameObject holder) {
		ResourceDisplay display = holder.AddComponent<ResourceDisplay> ();
		display.Indicator = Make.Obj (holder.name + "Indicator", holder.transform);
		display.TotalHeight = 1;
	}

	static GameObject ServeTab () {
		GameObject g = Item<ServeTab> ("ServeTab", ItemEnum.ServeTab, 1);
		g.transform.localScale = new Vector3 (0.4f, 0.04f, 0.3f);
		g.AddComponent<Interactable> ();
		g.AddComponent<GameButton> ().ButtonType = ButtonType.Tab;
		Points (g.transform, new Vector3 (-0.25f, 2.5f, 0), new Vector3 (0.25f, 2.5f, 0));
		return g;
	}

	static void Points (Transform parent, params Vector3[] positions) {
		for (int i = 0; i < positions.Length; i++) Make.Obj ("Point" + i, parent, positions[i]).AddComponent<Point> ().LockPosition = true;
	}

	static GameButton Button (string name, Transform parent, Vector3 position, ButtonType type) {
		GameButton b = Make.Solid (name, parent, position, new Vector3 (0.08f, 0.05f, 0.08f), "Button", "button").AddComponent<GameButton> ();
		b.ButtonType = type;
		return b;
	}

	static void Light (Transform parent, Vector3 position) => Make.Obj ("StatusLight", parent, position).AddComponent<MeshRenderer> ().gameObject.AddComponent<StatusLight> ();

	static GameObject LocationPrefab () {
		GameObject g = Make.Obj ("Location");
		LocationController c = g.AddComponent<LocationController> ();
		GameObject Marker (string name, Vector3 position, Vector3 scale) {
			GameObject m = Make.Obj (name, g.transform, position, scale, "Build");
			m.AddComponent<MeshRenderer> ().sharedMaterial = Make.Mat ("buildMarker");
			m.AddComponent<MeshCollider> ().isTrigger = true;
			return m;
		}
		c.Ground = Marker ("GroundMarker", new Vector3 (0, 0.05f, 0), new Vector3 (1, 0.1f, 1));
		c.Table = Marker ("TableMarker", new Vector3 (0, 0.95f, 0), new Vector3 (0.9f, 0.1f, 0.9f));
		c.Wall = Marker ("WallMarker", new Vector3 (0, 1.6f, 0.45f), new Vector3 (1, 1, 0.1f));
		c.NPCLocation = Marker ("NPCLocation", new Vector3 (0, 0, -1.2f), new Vector3 (0.3f, 0.1f, 0.3f));
		c.NPCWallLocation = Marker ("NPCWallLocation", new Vector3 (0, 0, 1.3f), new Vector3 (0.3f, 0.1f, 0.3f));
		return Make.Prefab (g);
	}

	static GameObject Furniture (string name, Vector3 body, Vector3 size) {
		GameObject g = Make.Obj (name);
		g.AddComponent<Furniture> ();
		Make.Body (g, body, size, "BlockRaycast");
		return g;
	}

	static GameObject Table () {
		GameObject g = Furniture ("Table", new Vector3 (0, 0.35f, 0), new Vector3 (1.2f, 0.7f, 1.2f));
		GameObject top = Make.Obj ("TableTop", g.transform);
		top.AddComponent<Interactable> ();
		Make.Body (top, new Vector3 (0, 0.75f, 0), new Vector3 (1.2f, 0.1f, 1.2f), "BlockRaycast");
		Points (top.transform, new Vector3 (-0.3f, 0.9f, -0.3f), new Vector3 (0.3f, 0.9f, -0.3f), new Vector3 (-0.3f, 0.9f, 0.3f), new Vector3 (0.3f, 0.9f, 0.3f));
		return g;
	}

	static GameObject BarTop () {
		GameObject g = Make.Obj ("BarTop");
		g.AddComponent<BarTop> ();
		Make.Body (g, new Vector3 (0, 0.95f, 0), new Vector3 (1, 0.1f, 0.8f), "BlockRaycast");
		Points (g.transform, new Vector3 (-0.3f, 1.1f, 0), new Vector3 (0, 1.1f, 0), new Vector3 (0.3f, 1.1f, 0));
		GameObject arrow = Make.Obj ("BarArrow", g.transform, new Vector3 (0, 1.6f, 0));
		arrow.AddComponent<SpriteRenderer> ();
		arrow.AddComponent<ArrowIndicator> ();
		return g;
	}

	/// <summary>A machine that starts ready, with the body the player's ray hits.</summary>
	static T Machine<T> (string name, Vector3 body, Vector3 size, string layer = "Interactable") where T : Machine {
		GameObject g = Make.Obj (name);
		T machine = g.AddComponent<T> ();
		machine.DefaultState = MachineState.Ready;
		Make.Body (g, body, size, layer);
		return machine;
	}

	static GameObject BrewMachine<T> (string name, ResourceEnum resource) where T : Machine {
		T machine = Machine<T> (name, new Vector3 (0, 1.2f, 0.15f), new Vector3 (0.5f, 0.5f, 0.4f));
		GameObject g = machine.gameObject;
		Points (g.transform, new Vector3 (0, 1.0f, -0.15f));
		Button (name + "Start", g.transform, new Vector3 (0.15f, 1.47f, 0.05f), ButtonType.Start);
		if (typeof (T) == typeof (CoffeeMachine)) {
			Button (name + "Espresso", g.transform, new Vector3 (-0.15f, 1.47f, 0.05f), ButtonType.Decrease);
			machine.SND = new SoundPool { Running = Make.Sound (g.transform, "CoffeeRunning", 10) };
		}
		Light (g.transform, new Vector3 (0, 1.47f, 0.25f));
		GameObject point = Make.Obj (name + "Resource", g.transform, new Vector3 (0.2f, 1.2f, 0.15f));
		point.AddComponent<ResourcePoint> ().ResourceType = resource;
		Level (point);
		return g;
	}

	static GameObject Computer () {
		Computer pc = Machine<Computer> ("Computer", new Vector3 (0, 1.2f, 0), new Vector3 (0.6f, 0.4f, 0.1f), "Screen");
		GameObject g = pc.gameObject;
		pc.InitialPCState = ComputerState.Shop;
		pc.Mail = Make.Ui ("MailScreen", g.transform);
		pc.Twitch = Make.Ui ("TwitchScreen", g.transform);
		pc.Shop = Make.Ui ("ShopScreen", g.transform);
		BeansOSShop shop = pc.Shop.AddComponent<BeansOSShop> ();
		shop.ScrollContent = Make.Ui ("ScrollContent", pc.Shop.transform);
		GameObject row = Make.Ui ("ShopRow", null);
		row.AddComponent<Image> ();
		BeansOSShopItem item = row.AddComponent<BeansOSShopItem> ();
		item.TextName = Make.Label ("RowName", row.transform);
		item.TextPrice = Make.Label ("RowPrice", row.transform);
		item.TextAmount = Make.Label ("RowAmount", row.transform);
		item.TextTotal = Make.Label ("RowTotal", row.transform);
		shop.ItemPanel = Make.Prefab (row);
		return g;
	}

	static GameObject Oven () {
		Oven oven = Machine<Oven> ("Oven", new Vector3 (0, 0.5f, 0), new Vector3 (1, 1, 0.9f));
		GameObject g = oven.gameObject;
		oven.Door = Make.Obj ("OvenDoor", g.transform, new Vector3 (0, 0.5f, -0.46f));
		Button ("OvenDoorButton", g.transform, new Vector3 (0.3f, 1.03f, -0.3f), ButtonType.Door);
		Button ("OvenStart", g.transform, new Vector3 (-0.3f, 1.03f, -0.3f), ButtonType.Start);
		Points (g.transform, new Vector3 (-0.2f, 0.5f, 0), new Vector3 (0.2f, 0.5f, 0));
		Light (g.transform, new Vector3 (0, 1.05f, 0.3f));
		return g;
	}

	static GameObject Dispenser () {
		Dispenser d = Machine<Dispenser> ("Dispenser", new Vector3 (0, 1.8f, 0.3f), new Vector3 (0.6f, 0.6f, 0.3f));
		GameObject g = d.gameObject;
		Button ("DispenserStart", g.transform, new Vector3 (0.2f, 1.55f, 0.1f), ButtonType.Start);
		d.TextName = Make.Label ("DispenserName", g.transform);
		d.TextValue = Make.Label ("DispenserPrice", g.transform);
		Light (g.transform, new Vector3 (0, 2.15f, 0.3f));
		return g;
	}

	// Player, customers and interface --------------------------------------------------------

	static void Player () {
		GameObject g = Make.Obj ("Player", null, new Vector3 (0, 0.5f, 0), new Vector3 (0.5f, 1, 0.5f), tag: "Player");
		Player player = g.AddComponent<Player> ();
		g.AddComponent<MouseController> ();
		g.AddComponent<Rigidbody> ();
		g.AddComponent<BoxCollider> ();
		player.CharacterModel = Make.Obj ("PlayerModel", g.transform);
		player.CharacterModel.AddComponent<Animator> ();
		player.speed = 6;
		player.CanCrouch = true;
		GameObject camera = Make.Obj ("MainCamera", g.transform, new Vector3 (0, 0.8f, 0), tag: "MainCamera");
		camera.AddComponent<Camera> ();
		camera.AddComponent<MouseController> ();
	}

	static void Customer (string name, float x, float chance, int patternID) {
		GameObject g = Make.Solid ("Customer " + name, null, new Vector3 (x, 0.9f, 12), new Vector3 (0.6f, 1.8f, 0.6f), "NPC");
		g.tag = "Customer";
		Customer customer = g.AddComponent<Customer> ();
		g.AddComponent<NavMeshAgent> ();
		customer.Charmodels = new[] { "ModelA", "ModelB" }.Select (m => {
			GameObject model = Make.Obj (name + m, g.transform);
			model.AddComponent<Animator> ();
			model.SetActive (false);
			return model;
		}).ToArray ();
		popupController popup = Make.Obj (name + " Order", g.transform, new Vector3 (0, 0.6f, 0)).AddComponent<popupController> ();
		popup.Indicator = Make.Obj (name + " Patience", popup.transform, new Vector3 (0, 0.2f, 0));
		popup.Indicator.AddComponent<MeshRenderer> ();
		popup.matGreen = Make.Mat ("patienceGreen");
		popup.matOrange = Make.Mat ("patienceOrange");
		popup.matRed = Make.Mat ("patienceRed");
		GameObject arrow = Make.Obj (name + " Arrow", g.transform, new Vector3 (0, 0.7f, 0));
		arrow.AddComponent<SpriteRenderer> ();
		arrow.AddComponent<ArrowIndicator> ();
		NPCPattern pattern = new NPCPattern {
			Locations = ((PatternLocations[])Enum.GetValues (typeof (PatternLocations))).Select (l => new PatternLocation (l)).ToArray ()
		};
		int startHour = Mathf.FloorToInt ((int)TimeType.Morning / 100f * 23);
		for (int day = 0; day < 7; day++) {
			pattern.Schedule[day] = new PatternDay ();
			for (int hour = 0; hour < 24; hour++) {
				pattern.Schedule[day].Activities[hour] = new PatternHour { State = PatternState.WanderTown, ChanceToCustomer = hour == startHour ? chance : 0 };
			}
		}
		Make.Field (customer, "Pattern", pattern);
		Make.Field (customer, "PatternID", patternID);
	}

	static void Interface () {
		GameObject canvas = Make.Ui ("Canvas", null);
		canvas.AddComponent<Canvas> ();
		Transform ui = canvas.transform;

		UIMoney money = Make.Ui ("Money", ui, 150, 1030).AddComponent<UIMoney> ();
		money.Coin = Make.Ui ("Coin", money.transform).AddComponent<Image> ();
		money.Text = Make.Label ("MoneyText", money.transform);

		GameObject panel = Make.Ui ("NotificationPanel", null);
		panel.AddComponent<Image> ();
		Make.Label ("NotificationText", panel.transform);
		Make.Ui ("Notifications", ui, 960, 980).AddComponent<UINotifications> ().Panel = Make.Prefab (panel);

		UIControls controls = Make.Ui ("Controls", ui, 1700, 150).AddComponent<UIControls> ();
		controls.LMBText = Make.Label ("LMBText", controls.transform);
		controls.RMBText = Make.Label ("RMBText", controls.transform, "", 0, -30);
		controls.ACTIONText = Make.Label ("ACTIONText", controls.transform, "", 0, -60);

		UIPause pause = Make.Ui ("Pause", ui, 960, 540).AddComponent<UIPause> ();
		pause.ResumeButton = Make.Btn ("Resume", pause.transform, "Resume", null, 0, 60);
		pause.RestartButton = Make.Btn ("Restart", pause.transform, "Restart");
		pause.QuitButton = Make.Btn ("Quit", pause.transform, "Quit", null, 0, -60);

		GameObject black = Make.Ui ("Black", ui, 960, 540);
		black.AddComponent<UIBlack> ();
		Make.Ui ("BlackImage", black.transform).AddComponent<RawImage> ().color = new Color (0, 0, 0, 1);

		GameObject options = Make.Ui ("Options", ui, 600, 540);
		options.AddComponent<UIOptions> ();
		Option (options.transform, Prefs.FOV, Make.Slide ("FOVSlider", null, 0, 1, 0.5f));
		Option (options.transform, Prefs.InvertY, Make.Tog ("InvertYToggle", null, false));
		Option (options.transform, Prefs.SensContr, Make.Slide ("SensitivitySlider", null, 0, 1, 0.5f));
		Option (options.transform, Prefs.ShowControls, Make.Tog ("ShowControlsToggle", null, true));

		UIShopState state = Make.Ui ("ShopState", ui, 1750, 1030).AddComponent<UIShopState> ();
		state.Stars = Enumerable.Range (1, 5).Select (i => Make.Ui ("Star" + i, state.transform, -200 + 40 * i).AddComponent<Image> ()).ToArray ();
		state.ClockText = Make.Label ("DayText", state.transform);
		state.ClockHandHour = (RectTransform)Make.Ui ("HourHand", state.transform).transform;
		state.ClockHandMinute = (RectTransform)Make.Ui ("MinuteHand", state.transform).transform;

		Make.Ui ("Version", ui).AddComponent<UIVersion> ().Text = Make.Label ("VersionText", ui, "", 1800, 30);
	}

	static void Option (Transform options, Prefs pref, Selectable control) {
		GameObject row = Make.Ui (pref + "Option", options, 0, -50 * options.childCount);
		UIPlayerPref option = row.AddComponent<UIPlayerPref> ();
		Make.Field (option, "Prefs", pref);
		control.transform.SetParent (row.transform, false);
		control.interactable = false;
	}
}
