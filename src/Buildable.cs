using UnityEngine;

/// <summary>
/// The package the player carries to build an object. While held it tells the GameController what
/// it builds; Build checks the clicked location's zone against the allowed zones.
/// </summary>
public class Buildable : Item {
	public BuildType BuildType;
	public bool CanBuild;

	public virtual void SetGMBuild () {
		GM.State.BuildType = BuildType;
	}

	public virtual void Build (LocationController Location) {
		CanBuild = false;
		foreach (ZoneNameEnum Zone in GM.State.BuildZones.Allowed) {
			if (Zone == Location.Location.Zone) {
				CanBuild = true;
			}
		}
	}
}
