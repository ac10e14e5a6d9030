/*
 * Holds the runtime flags and settings for a session, such as debug, pause, building and customer
 * options. It also holds the GameTime clock, which stores the time of day as a 0–1 fraction.
 */
using UnityEngine;

[System.Serializable]
public class State {
	public bool Debug;
	public bool DebugLoad;
	public bool DebugBuildLocations;
	public bool Creative;
	public bool Paused;
	public bool guiDisabled;
	public bool Init = true; // True if this is the first pass for data

	public bool SpawnCustomers;
	public int MaxCustomers;

	public bool Building;
	public BuildType BuildType;
	public ZoneLimits BuildZones;
	public bool BuildSet;

	public TimeType StartTime;
	public GameTime GameTime;
}

[System.Serializable]
public class GameTime {
	[Range (0.0f, 1.0f)]
	public float TimeOfDay;
	public TimeType TimeType;
	public GameController GM;

	public void SetTime(TimeType TimeType, bool AdvanceDay = false) {
		// TimeType values are read on a 0–100 scale, so a TimeType whose value is 50 gives
		// TimeOfDay 0.5.
		TimeOfDay = (int)TimeType / 100.0f; // Convert to float and then normalize.
		if (AdvanceDay) {
		}
	}

	public Vector2 GetClockTime() {
		// Maps the fraction onto 0–23 hours: 0.5 gives 11.5, so x is 11.5 and y is the fraction of
		// the hour, 0.5.
		float tTime = TimeOfDay * 23.0f;
		return new Vector2 (tTime, (tTime - Mathf.Floor (tTime)));
	}

	public int GetClockHour() {
		return Mathf.FloorToInt (GetClockTime().x);
	}
}
