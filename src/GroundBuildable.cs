/*
 * Ground-level buildable: on Start it replaces its item with the catalog entry of the same name.
 * It builds onto a location's ground when CanBuild allows, and otherwise posts a wrong-zone
 * notification. It also sets the item's allowed zones as the game state's build zones.
 */
using UnityEngine;

public class GroundBuildable : Buildable {

	// Use this for initialization
	public override void Start () {
		base.Start ();

		// Set Data
		BuildType = BuildType.Ground;

		// Set Ground Item
		GroundItem = GM.Catalog.GetGroundItem (GroundItem.ItemName);
	}

	public override void Build (LocationController Location) {
		base.Build (Location);

		if (CanBuild) {
			Location.AddGround (GroundItem.ItemName, BuildStats);
		} else {
			GameController.DoNotification (new Notification ("Couldn't build, wrong zone", NotificationType.Message, 5.0f, 0.8f));
		}
	}

	public override void SetGMBuild() {
		base.SetGMBuild ();
		GM.State.BuildZones = GroundItem.Zones;
	}
}
