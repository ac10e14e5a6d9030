/*
 * Records a click and, for Tab buttons, passes whatever the player holds (unless it is this
 * button) to the Master object through that object's Get.
 */
using UnityEngine;

public class GameButton : BeansObject {
	public ButtonType ButtonType;
	public bool Clicked;
	public GameObject Master;

	public virtual void Click() {
		Clicked = true;

		if (ButtonType == ButtonType.Tab) {
			Player tPlayer = GM.Catalog.Master.Player.GetComponent<Player>();
			if (tPlayer.HoldObj && tPlayer.HoldObj != gameObject) {
				tPlayer.HoldObj.GetComponent<BeansObject>().Get(Master);
			}
		}
	}
}
