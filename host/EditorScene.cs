using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>Scene 2: the NPC pattern editor.</summary>
static class EditorScene {
	public static void Build () {
		Make.Obj ("EventSystem").AddComponent<EventSystem> ();
		GameObject root = Make.Ui ("PatternEditor", null);
		root.AddComponent<Canvas> ();
		PatternEditor editor = root.AddComponent<PatternEditor> ();

		GameObject files = Make.Ui ("FilesPanel", root.transform, 100, 900);
		editor.FilesContent = Make.Ui ("FilesContent", files.transform);
		editor.TextLoadedVersion = Make.Label ("LoadedVersion", files.transform, "", 0, 0);
		editor.TextCurrentDay = Make.Label ("CurrentDay", files.transform, "", 0, -30);
		editor.TextIsDefault = Make.Label ("IsDefault", files.transform, "", 0, -60);
		editor.LoadedPatternField = Make.Ui ("PatternID", files.transform, 0, -90).AddComponent<InputField> ();
		editor.SaveButton = Make.Btn ("Save", files.transform, "Save", null, 0, -120);

		string[] days = Enum.GetNames (typeof (Weekdays));
		editor.DayButtons = days.Select ((d, i) => Make.Btn ("Day" + d, root.transform, d, null, 400 + i * 150, 1040)).ToArray ();
		editor.SettingsButton = Make.Btn ("Settings", root.transform, "Settings", null, 1500, 1040);

		editor.HoursPanel = Make.Ui ("HoursPanel", root.transform, 250, 1000);
		editor.HoursContent = Make.Ui ("HoursContent", editor.HoursPanel.transform);
		GameObject hour = Make.Ui ("HourDetail", null);
		HourDetail detail = hour.AddComponent<HourDetail> ();
		detail.TextTime = Make.Label ("HourText", hour.transform);
		detail.DropDownState = Make.Ui ("HourState", hour.transform, 200).AddComponent<Dropdown> ();
		detail.SliderCustomerChance = Make.Slide ("HourChance", hour.transform, 0, 1, 0, 400);
		editor.HourDetailUI = Make.Prefab (hour);

		editor.SettingsPanel = Make.Ui ("SettingsPanel", root.transform, 1980, 1000);
		editor.SettingsContent = Make.Ui ("SettingsContent", editor.SettingsPanel.transform);
		GameObject map = Make.Ui ("PatternMap", editor.SettingsContent.transform, 500, 0);
		map.AddComponent<PatternMap> ();
		NPCPattern pattern = new NPCPattern ();
		string[] places = Enum.GetNames (typeof (PatternLocations));
		pattern.Locations = new PatternLocation[places.Length];
		for (int i = 0; i < places.Length; i++) {
			pattern.Locations[i] = new PatternLocation ((PatternLocations)i);
			LocationPanel panel = Make.Ui (places[i] + "Panel", editor.SettingsContent.transform, 0, -60 * i).AddComponent<LocationPanel> ();
			panel.SLX = Make.Slide (places[i] + "X", panel.transform, -100, 100, 0, 100);
			panel.SLY = Make.Slide (places[i] + "Y", panel.transform, -100, 100, 0, 300);
			Make.Ui (places[i] + "Marker", map.transform).AddComponent<MapMarker> ();
		}
		Make.Field (editor, "Pattern", pattern);
	}
}
