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
}
