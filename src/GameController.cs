/*
 * Sets up and drives the running game. Awake loads saved Game data or keeps the inspector data.
 * Start then spawns one location object per saved location and finds the order and consume
 * stations by zone tag. Update handles the save key, the editor debug keys and cursor locking by
 * pause state. Notifications and shipping orders go into static queues that any code can fill
 * through DoNotification and DoShippingOrder. nowTime, set in Awake, is read in InitLoad to report
 * how long the map took to build.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Dranetra;

public class GameController : MonoBehaviour {
	public State State;
	public Game Game;
	public Catalog Catalog;
	public Actions Actions;

	[Header ("Connections")]
	public GuiController GUI;
	public GameObject[] OrderStations;
	public GameObject[] ConsumeStations;

	/// <summary>
	/// Static, so these queues are shared by every GameController and reachable without an
	/// instance; entries stay queued until something dequeues them.
	/// </summary>
	public static Queue<Notification> NotificationList = new Queue<Notification>();
	public static Queue<ShippingOrder> ShippingOrderList = new Queue<ShippingOrder> ();
	public List<LocationController> ActiveLocations;

	private float nowTime;
	private BuildControl BC;

	public static void DoNotification(Notification Notification) {
		NotificationList.Enqueue (Notification);
	}

	public static void DoShippingOrder(ShippingOrder ShippingOrder) {
		ShippingOrderList.Enqueue (ShippingOrder);
	}

	void Awake () {
		DG.Tweening.DOTween.Init ();

		GUI = GetComponent<GuiController> ();

		// This list is replaced in InitLoad, which runs from Start, by the objects tagged with the
		// Restaurant zone name.
		ConsumeStations = GameObject.FindGameObjectsWithTag ("Consume");

		Catalog.Master.Player = GameObject.FindGameObjectWithTag ("Player");
		if (GameObject.FindGameObjectWithTag ("BUILDCONTROL")) {
			BC = GameObject.FindGameObjectWithTag ("BUILDCONTROL").GetComponent<BuildControl> ();
		}

		nowTime = Time.realtimeSinceStartup ;

		// DebugLoad skips the save file entirely and uses the inspector data.
		if (State.DebugLoad == false) {
			// A null load keeps the inspector Game data and sets up its rating array.
			Game tGame = SaveLoad.Load ("savedGame", false);
			if (tGame == null) {
				Game.Status.InitRatingArray ();
				DoNotification (new Notification ("Loaded Unity Editor Data", NotificationType.Message, 5.0f, 0.8f));
			} else {
				DoNotification (new Notification ("Loaded Save File", NotificationType.Message, 5.0f, 0.8f));
				// Replacing Game discards the inspector data; the loaded RatingArray is used as
				// loaded, without InitRatingArray.
				Game = tGame;
			}
		} else {
			Game.Status.InitRatingArray ();
			DoNotification (new Notification ("Loaded Unity Editor Data", NotificationType.Message, 5.0f, 0.8f));
		}

		// Runs after loading, so the build control's RunAsStable overrides the Stable flag from
		// any save, which in turn decides whether F2 saving works outside the editor.
		if (BC) {
			print ("Stable set to " + BC.RunAsStable);
			Game.Stable = BC.RunAsStable;
		}
	}

	// Use this for initialization
	void Start () {
		// Load game data
		InitLoad ();
		State.GameTime.SetTime (State.StartTime);
		State.Init = false;
	}

	void InitLoad() {
		// Each location's Index stores its zone and location loop counters, so it knows its place
		// in Zones.
		for (int zone = 0; zone < Game.Shop.Zones.Length; zone++) {
			for (int loc = 0; loc < Game.Shop.Zones [zone].Locations.Length; loc++) {
				// Init Data
				Game.Shop.Zones [zone].Locations [loc].Index = vTools.V2Int (new Vector2 (zone, loc));

				// Create the point
				GameObject tPlaceHolder = Instantiate (Catalog.Master.Location, (Game.Shop.Zones [zone].Locations [loc].GetPosition()), Quaternion.identity);
				// The controller is given the same Location object held in Game, so Build and
				// later changes act on the game data directly.
				tPlaceHolder.GetComponent<LocationController> ().Location = Game.Shop.Zones [zone].Locations [loc];
				tPlaceHolder.GetComponent<LocationController> ().Location.Zone = Game.Shop.Zones [zone].ZoneName;
				tPlaceHolder.GetComponent<LocationController> ().Build ();
				// The zone-name tag is what the FindGameObjectsWithTag calls below use to find
				// order and consume stations.
				tPlaceHolder.tag = Game.Shop.Zones [zone].ZoneName.ToString ();
				ActiveLocations.Add (tPlaceHolder.GetComponent<LocationController> ());
			}
		}

		// Customer Point Find
		OrderStations = GameObject.FindGameObjectsWithTag (ZoneNameEnum.CustomerBar.ToString());
		ConsumeStations = GameObject.FindGameObjectsWithTag (ZoneNameEnum.Restaurant.ToString());

		// Measured in real time from Awake, so it covers loading plus map building and ignores
		// time scale.
		float loadTime = Time.realtimeSinceStartup - nowTime;
		DoNotification (new Notification ("Build map in: " + loadTime.ToString(), NotificationType.System, 5.0f, 0.8f));
	}

	// Update is called once per frame
	void Update () {
		// Save game data
		if ((Game.Stable == false) || (Application.isEditor)) {
			// F2 saving always works in the editor; in builds it works only when Game.Stable is
			// false.
			if (Input.GetKeyDown (KeyCode.F2)) {
				SaveLoad.Save (Game);	
			}
		}
		if (Application.isEditor) {
			if (Input.GetKeyDown (KeyCode.F9)) {
				if (State.guiDisabled) {
					State.guiDisabled = false;
				} else {
					State.guiDisabled = true;
				}
			}
			if (Input.GetKeyDown (KeyCode.Keypad7)) {
				State.GameTime.GetClockTime ();
			}
			if (Input.GetKeyDown (KeyCode.Keypad8)) {
				print ("What day?");
				print (Game.Status.GetDay (0));
			}
			if (Input.GetKeyDown (KeyCode.Keypad9)) {
				print ("Print Rating");
				// RatingArray is indexed by weekday; offsets 1 and 2 step one and two days back
				// from today.
				print (Game.Status.RatingArray [(int)Game.Status.GetDay (0)] [0]);
				print (Game.Status.RatingArray [(int)Game.Status.GetDay (1)] [0]);
				print (Game.Status.RatingArray [(int)Game.Status.GetDay (2)] [0]);
			}
			if (Input.GetKeyDown (KeyCode.Keypad5)) {
				print ("Calc Rating");
			}
			if (Input.GetKeyDown (KeyCode.Keypad1)) {
				print ("Do Rating");
				Game.Status.AddRating (30.0f);
			}
			if (Input.GetKeyDown (KeyCode.Keypad2)) {
				print ("Do Rating");
				Game.Status.AddRating (50.0f);
			}
			if (Input.GetKeyDown (KeyCode.Keypad3)) {
				print ("Do Rating");
				Game.Status.AddRating (90.0f);
			}


		}

		// Pause Game
		if (State.Paused) {
			// Paused confines the cursor to the window; otherwise it is locked, and this is
			// reassigned every frame.
			if (Cursor.lockState != CursorLockMode.Confined) {
				Cursor.lockState = CursorLockMode.Confined;
			}
		} else {
			Cursor.lockState = CursorLockMode.Locked;
		}
	}

	public void AddMoney(int Value) {
		// Every payment is raised by half and rounded: 10 gives 15, 5 gives 7.5 rounded to 8, and
		// 3 gives 4.5 rounded to 4, since RoundToInt rounds halves to even. Earned grows by the
		// same bonus amount.
		int tMoneyBonus = Mathf.RoundToInt(Value * 1.5f);
		Game.Status.Money += tMoneyBonus;
		Game.Statistics.Money.Earned += tMoneyBonus;
	}
}
