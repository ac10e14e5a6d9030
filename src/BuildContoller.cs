/*
 * Decides whether the build runs unlocked by checking the itch.io user name against a fixed list
 * once account data is ready.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BuildContoller : MonoBehaviour {

	public BuildControl BC;

	public Text AlphaText;




	private DRMUser User;
	public List<string> Names;




	void Start () {
		BC = GameObject.FindGameObjectWithTag ("BUILDCONTROL").GetComponent<BuildControl> ();

		Names = new List<string> ();
		Names.Add ("alpha_tester_one");
		Names.Add ("alpha_tester_two");
		Names.Add ("alpha_tester_three");
		Names.Add ("alpha_tester_four");


		StartCoroutine (AssignValues());
	}

	void Update(){
		// Editor-only keypad shortcuts force unlocked mode with 7 or demo mode with 9, setting
		// both flags.
		if (Application.isEditor) {
			if (Input.GetKeyDown (KeyCode.Keypad7)) {
				BC.RunAsStable = true;
				BC.DRMUnLocked = true;
				AlphaText.text = "Forced Unlocked mode";
			}

			if (Input.GetKeyDown (KeyCode.Keypad9)) {
				BC.RunAsStable = false;
				BC.DRMUnLocked = false;
				AlphaText.text = "Forced Demo mode";
			}
		}
	}


	private IEnumerator AssignValues(){
		// Checks once per frame until the itch handler reports that its account data is populated.
		while (!Itchworks.ItchHandler.singleton.isPopulated) {
			yield return null;
		}

		Itchworks.ItchDRM.Setup ();

		User = new DRMUser (Itchworks.ItchAccount.GetAccountID(), Itchworks.ItchAccount.GetUserName(), DRMType.Itch);

		Validate (User);
	}



	private void Validate(DRMUser User){
		AlphaText.text = "Demo Mode";

		// Names match case-insensitively; with no match the text stays Demo Mode and DRMUnLocked
		// is left as it was.
		foreach (string B in Names) {
			if (B.ToLower () == User.Name.ToLower ()) {
				BC.DRMUnLocked = true;

				AlphaText.text = "Unlocked Closed Alpha";
			}
		}
	}


}
