/*
 * Draws the HUD in immediate mode on each OnGUI pass. While the game is paused it shows a
 * draggable window with Continue and Save buttons. Otherwise it stacks the XP box and the
 * held-item hints in the top-right slot, then hands the current notifications to DoNotification.
 * Every box is placed through GetPos, which turns a slot number into screen coordinates and
 * advances that slot's counter so boxes in the same slot stack; OnGUI zeroes all nine counters at
 * the start of each pass.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GuiController : MonoBehaviour {

	private GameController GM;
	private Player Player;
	/// <summary>
	/// One counter per GetPos slot (1 to 9), each holding how many boxes that slot has already
	/// placed in the current pass.
	/// </summary>
	int cntOne;
	int cntTwo;
	int cntThree;
	int cntFour;
	int cntFive;
	int cntSix;
	int cntSeven;
	int cntEight;
	int cntNine;
	private string[] strArr = new string[2];

	/// <summary>
	/// The list handled this pass; after drawing, NotificationsCache replaces it and a fresh cache
	/// is started.
	/// </summary>
	private List<Notification> Notifications = new List<Notification>();
	private List<Notification> NotificationsCache = new List<Notification>();
	
	/// <summary>
	/// Default box size in pixels. GetPos always receives these values, so a box drawn with a
	/// different size is still positioned as if it were 175x25.
	/// </summary>
	int width = 175, height = 25;
	int padding = 5;
	private Vector2 size;
	/// <summary>
	/// Pause window rectangle; a width of 0 means it has not been placed yet.
	/// </summary>
	private Rect PauseRect;

	void Start () {
		GM = this.GetComponent<GameController>();
		Player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
		
		size = new Vector2(width, height);
	}

	/// <summary>
	/// Unity can call OnGUI several times per frame (layout, repaint, input), so the counters are
	/// reset here to make stacking restart on every pass.
	/// </summary>
	void OnGUI () {
		cntOne = 0;
		cntTwo = 0;
		cntThree = 0;
		cntFour = 0;
		cntFive = 0;
		cntSix = 0;
		cntSeven = 0;
		cntEight = 0;
		cntNine = 0;

		if(GM.State.Paused) {
			// Three rows high (75 px) so both pause buttons fit inside the window.
			AddWindowUI(9, new Vector2(width, (height * 3)), "Paused");
		}else{
			AddSimpleUI(2, size, "XP: " + GM.Game.Status.XP);
			// Player is a Unity object, so this check also fails when the component has been
			// destroyed.
			if (Player && Player.HoldObj) {
				if (!string.IsNullOrEmpty(Player.LMB)) {
					AddSimpleUI(2, size, "LMB - Interact item with");
				}
				AddSimpleUI(2, size, "RMB - Drop Item [Hold = Throw]");
				AddSimpleUI(2, size, "F - Reset/Hold rotation");
			}

			if (Notifications != null) {
                foreach (Notification n in this.Notifications) {
					DoNotification(n);
				}

				// After the swap the old list is dropped, so each notification is handled in one
				// pass only unless it is queued again.
				Notifications = NotificationsCache;
				NotificationsCache = new List<Notification>();
			}
		}
		
	}


	void PauseWindow (int windowID) {
		// Button rectangles are relative to the window. Continue only clears the Paused flag;
		// pauseController's Update then sees timeScale 0 with Paused false and sets it back to 1.
		if (GUI.Button (new Rect (10, 20, 100, 20), "Continue")) {
			GM.State.Paused = false;
		}

		if (GUI.Button (new Rect (10, 35, 100, 20), "Save")) {
			SaveLoad.Save(GM.Game);
		}

		// Drag area larger than any window, so the window can be dragged from any point not
		// covered by a button.
		GUI.DragWindow (new Rect (0,0, 10000, 10000));
	}

	/// <summary>
	/// forced draws the box even while guiDisabled is set.
	/// </summary>
	void AddSimpleUI (int pos, Vector2 size, string text, bool forced = false) {
		if (!GM.State.guiDisabled || forced) {
			GUI.Box(new Rect(GetPos(pos, width, height), size), text);
		}
	}

	void AddNotifUI (int pos, Vector2 size, Notification notif) {
		if (!GM.State.guiDisabled) {
            GUI.color = new Color(1, 1, 1, 1);
		}
	}

	IEnumerator FadeGUI(float holdTime, float fadeTime) {
		yield return new WaitForSeconds(holdTime);
	}

	void AddWindowUI (int pos, Vector2 size, string text) {
		if (!GM.State.guiDisabled) {
			// The window is placed once and then keeps where it is dragged to.
			if (PauseRect.width == 0) {
				PauseRect = new Rect(GetPos(pos, width, height), size);
			}
			PauseRect = GUI.Window(0, PauseRect, PauseWindow, "Paused");
		}

	}

	/// <summary>
	/// Builds the text as "type: name", e.g. ("Baked", "Cookie") gives "Baked: Cookie", and passes
	/// it to GameController's static DoNotification.
	/// </summary>
	public void GetNotification (string type, string name) {
		GameController.DoNotification (new Notification (type + ": " + name));
	}

	void DoNotification (Notification notification) {
		AddNotifUI(5, size, notification);
	}

	/* Positions
		1:	Top Left
		2:	Top Right
		3:	Bottom Left
		4:	Bottom Right
		5:	Top Middle
		6:	Middle Left
		7:	Middle Right
		8:	Bottom Middle
		9: 	Center
	*/
	Vector2 GetPos (int pos, int width, int height) {
		// Worked example on a 1920-wide screen: the second box in slot 2 gets x = 1920 - 175 - 5 =
		// 1740 and y = (25 + 5) * 1 + 5 = 35. A slot number outside 1 to 9 returns (0, 0) and
		// advances no counter.
		float x = 0, y = 0;

		switch (pos) {
			case(1):
				x = padding;
				y = ((height + padding) * cntOne) + padding;
				cntOne++;
				break;

			case(2):
				x = Screen.width - width - padding;
				y = ((height + padding) * cntTwo) + padding;
				cntTwo++;
				break;

			case(3):
				x = padding;
				// Bottom slots grow upward: the first box sits at Screen.height - 30, and each
				// later one sits 30 px higher.
				y = Screen.height - ((height + padding) * cntThree) - height - padding;
				cntThree++;
				break;

			case(4):
				x = Screen.width - width - padding;
				y = Screen.height - ((height + padding) * cntFour) - height - padding;
				cntFour++;
				break;

			case(5):
				// Integer division: 175 / 2 gives 87, so on a 1920-wide screen a centred box
				// starts at x = 873.
				x = Screen.width / 2 - width / 2;
				y = ((height + padding) * cntFive) + padding;
				cntFive++;
				break;

			case(6):
				x = padding;
				y = (Screen.height / 2 - height / 2) + ((height + padding) * cntSix) + padding;
				cntSix++;
				break;

			case(7):
				x = Screen.width - width - padding;
				y = (Screen.height / 2 - height / 2) + ((height + padding) * cntSeven) + padding;
				cntSeven++;
				break;

			case(8):
				x = Screen.width / 2 - width / 2;
				y = Screen.height - ((height + padding) * cntEight) - height - padding;
				cntEight++;
				break;

			case(9):
				x = Screen.width / 2 - width / 2;
				y = (Screen.height / 2 - height / 2) + ((height + padding) * cntNine) + padding;
				cntNine++;
				break;

		}
		return new Vector2(x, y);
	}
}
