using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>Scene 0: the main menu.</summary>
static class MenuScene {
	public static void Build () {
		Make.Obj ("EventSystem").AddComponent<EventSystem> ();
		GameObject canvas = Make.Ui ("MenuCanvas", null);
		canvas.AddComponent<Canvas> ();

		eventController events = Make.Obj ("eventController").AddComponent<eventController> ();
		Make.Btn ("Play", canvas.transform, "Play", events.loadGame, 960, 640);
		Make.Btn ("Twitch", canvas.transform, "Twitch", events.TwitchUrl, 760, 240);
		Make.Btn ("Twitter", canvas.transform, "Twitter", events.TwitterUrl, 960, 240);
		Make.Btn ("Itch", canvas.transform, "itch.io", events.ItchUrl, 1160, 240);

		Make.Obj ("BuildControl", tag: "BUILDCONTROL").AddComponent<BuildControl> ();
		Text buildText = Make.Label ("BuildText", canvas.transform, "", 960, 90);
		buildText.gameObject.AddComponent<BuildContoller> ().AlphaText = buildText;

		GameObject paralax = Make.Ui ("Paralax", canvas.transform, 960, 540);
		Paralax p = paralax.AddComponent<Paralax> ();
		p.Mid = Make.Ui ("Mid", paralax.transform);
		p.Front = Make.Ui ("Front", paralax.transform);

		GameObject cloud = Make.Obj ("Cloud");
		cloud.AddComponent<MeshRenderer> ().sharedMaterial = Make.Mat ("cloud");
		cloud.AddComponent<Cloud> ();
		Make.Obj ("Clouds").AddComponent<Clouds> ().CloudArray = new[] { Make.Prefab (cloud) };
	}
}
