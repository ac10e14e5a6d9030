/*
 * Defines the serializable save data that SaveLoad writes and reads. Game holds version info plus
 * the Shop, Statistics, Settings, Status, Achievements and Tutorials records. Shop nests zones,
 * and each zone holds locations with their ground, table and wall items. Status keeps money, XP
 * and a weekday table of up to 250 ratings each, with -1 marking a free slot, and folds these into
 * a 0–100 Rating weighted toward recent days. InitRatingArray must run before AddRating, because
 * the seven rows start out null.
 */
using UnityEngine;

[System.Serializable]
public class Game {
	[Header("Game Info")]
	public string GameName = "Beans Inc";
	public int MajorVersion = 1;
	public int MinorVersion = 0;
	public int FixVersion = 1;
	public bool Stable = false;

	[Header ("Game Data")]
	public Shop Shop;
	public Statistics Statistics;
	public Settings Settings;
	public Status Status;
	public Achievements Achievements;
	public Tutorials Tutorials;

	/// <summary>
	/// With the default numbers this gives "1.0.1" when stable and "N 1.0.1" when not.
	/// </summary>
	public string Version() {
		if (Stable == true) {
			return (MajorVersion + "." + MinorVersion + "." + FixVersion);
		} else {
			return ("N " + MajorVersion + "." + MinorVersion + "." + FixVersion);
		}
	}
}

[System.Serializable]
public class Shop {
	public string ShopName;
	public Zone[] Zones;
}

[System.Serializable]
public class Zone {
	public ZoneNameEnum ZoneName;
	public Location[] Locations;
}

[System.Serializable]
public class Location {
	[Header ("Location Data")]
	public ZoneNameEnum Zone;
	/// <summary>
	/// Two grid coordinates, mapped by GetPosition to world x and z with y fixed at 0.
	/// </summary>
	public int[] Position = new int[2];
	public OrientationEnum Orientation;
	/// <summary>
	/// Zone and location indices, filled in by GameController when the map is built.
	/// </summary>
	public int[] Index = new int[2];
	[Header ("Location Contents")]
	[Header ("Table")]
	public GroundItemEnum GroundItem;
	public LocationStat GroundStats;
	[Header("Table")]
	public TableItemEnum TableItem;
	public LocationStat TableStats;
	[Header("Wall")]
	public WallItemEnum WallItem;
	public LocationStat WallStats;

	public Vector3 GetPosition() {
		// In case the point is broken
		if (Position.Length == 0) {
			// An empty array is replaced with a zeroed one, so the reads below don't go out of
			// range and the point sits at the world origin.
			Position = new int[2];
		}

		return new Vector3 (Position [0], 0, Position [1]);
	}
}

[System.Serializable]
public class Statistics {
	public Money Money;
	public Calendar Calendar;
}

[System.Serializable]
public class Money {
	public float Earned;
}

[System.Serializable]
public class Calendar {
	public int DaysPlayed;
}

[System.Serializable]
public class Settings {

}

// Rating is 0-100
[System.Serializable]
public class Status {
	public int Day;
	public float Time;
	public int Money;
	public int Rating;
	public int XP;

	/// <summary>
	/// Seven rows, one per weekday, each of 250 slots once InitRatingArray has run; -1 marks an
	/// unused slot.
	/// </summary>
	public float[][] RatingArray = new float[7][];

	public float GetXP() {
		return (XP * 1.0f);
	}

	public Weekdays GetDay(int Offset = 0) {
		// Adding 7 keeps the value non-negative for offsets up to Day + 7: Day 1 with offset 3
		// gives (1 + 7 - 3) % 7 = 5.
		return (Weekdays)((Day + 7 - Offset) % 7);
	}
		
	public void AddRating(float Rating) {
		// Fills the first free slot of today; when all 250 are used, today's ratings are wiped and
		// the new rating starts the day again.
		for (int i = 0; i < 250; i++) {
			if (RatingArray [(int)GetDay (0)] [i] == -1.0f) {
				RatingArray [(int)GetDay (0)] [i] = Rating;
				CalcRating ();
				return;
			}
		}

		// After the clear, slot 0 of today is free, so the recursive call stores the rating on its
		// first pass.
		GameController.DoNotification (new Notification ("Please notify developer: Rating Overflow", NotificationType.System, 5.0f, 0.8f));
		ClearDayRating (GetDay (0));
		AddRating (Rating);
	}

	private void CalcRating() {
		float tRating = 0.0f;
		float tRatingType = 0;
		float tRatingMultiplier = 0.0f;

		// Each average is NaN (0/0) when its days hold no ratings, and such groups are left out of
		// the weighting below.
		float tTodayRating = CalcDayAvg (GetDay (0));
		float tYesterdayRating = CalcDayAvg (GetDay (1));
		// Two and three days ago
		float tQuickDaysRating = CalcDaysAvg (new int[] {2,3});
		// Four, Five and Six days ago
		float tDaysRating = CalcDaysAvg (new int[] {4,5,6});

		if (!float.IsNaN(tTodayRating)) {
			tRatingType += 1.0f;
			tRating += (tTodayRating * 2.0f); // Today has a 200% modifier
			tRatingMultiplier += (200.0f);

		}
		if (!float.IsNaN(tYesterdayRating)) {
			tRatingType += 1.0f;
			tRating += (tYesterdayRating * 1.6f); // Yesterday has a 160.0% modifier
			tRatingMultiplier += (160.0f);
		}
		if (!float.IsNaN (tQuickDaysRating)) {
			tRatingType += 1.0f;
			tRating += (tQuickDaysRating * 1.2f); // Quick days ago has a 120.0% modifier
			tRatingMultiplier += (120.0f);
		}
		if (!float.IsNaN (tDaysRating)) {
			tRatingType += 1.0f;
			tRating += (tDaysRating * 0.8f); // Older ago has a 80.0% modifier
			tRatingMultiplier += (80.0f);
		}

		// Each present group adds weight*avg and weight*100, so the result is the weighted mean
		// sum(w*avg)/sum(w). E.g. today 90 alone: 180/2 = 90; today 90 and yesterday 50:
		// 260/3.6 = 72. With no ratings this is NaN, and RoundToInt's result is then clamped.
		Rating = Mathf.Clamp ((Mathf.RoundToInt ((tRating / (tRatingMultiplier / 100.0f)))), 0, 100);
	}

	private float CalcDaysAvg(int[] Offsets) {
		int tRatingLength = 0;
		float tRating = 0.0f;

		foreach (int i in Offsets) {
			float tDayRating = CalcDayAvg (GetDay (i));
			if (!float.IsNaN (tDayRating)) {
				tRatingLength += 1;
				tRating += (tDayRating);
			}
		} 

		// Averages the daily averages, so each day counts equally however many ratings it holds;
		// NaN when none of the days have ratings.
		return tRating / tRatingLength;
	}

	private float CalcDayAvg(Weekdays Day) {
		int tRatingLength = 0;
		float tRating = 0.0f;

		for (int i = 0; i < 250; i++) {
			// Any value other than exactly -1, including 0, counts as a rating.
			if (RatingArray [(int)Day] [i] != -1.0f) {
				tRatingLength += 1;
				tRating += (RatingArray [(int)Day] [i]);
			}
		}

		return tRating / tRatingLength;
	}

	public void ClearDayRating(Weekdays Day) {
		for (int i = 0; i < 250; i++) {
			// -1 marks the slot as free for AddRating and makes CalcDayAvg skip it.
			RatingArray[(int)Day][i] = -1.0f;
		}
	}

	public void InitRatingArray() {
		for (int i = 0; i < 7; i++) {
			RatingArray [i] = new float[250];
			ClearDayRating ((Weekdays)i);
		}
		// Recomputes Rating right away, replacing whatever value was loaded or set in the
		// inspector.
		CalcRating();
	}
}

[System.Serializable]
public class LocationStat {
	public int Health;
	public int Contents;
	public MaterialEnum Material;
	public ItemEnum Item;
}

/*
 *
 * Achievement Code
 * 
 * */

[System.Serializable]
public class Achievements {
	public Achievement[] Achievement;
}

[System.Serializable]
public class Achievement {
	public string Name;
	public string Description;

	public bool Validate () {
		return false;
	}
}

/*
 * 
 * Tutorial Code 
 * 
 * */

[System.Serializable]
public class Tutorials {
	public bool GotCustomer;
	public bool GotOrderOnBar;
	public bool GotCoffeeMachine;
	public bool GotOven;
	public bool GotMilkMachine;
	public bool GotResources;
}
