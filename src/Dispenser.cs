/*
 * Machine that sells one item. Start labels it with its BuildStats item and that item's price.
 * Pressing start charges the price of the location's ground item and spawns that item when there
 * is enough money.
 */
using System.Collections;
using System.Collections.Generic;
using Dranetra;
using UnityEngine;
using UnityEngine.UI;

public class Dispenser : Machine {
	private ItemStats ItemStats;
	public Text TextName;
	public Text TextValue;

	public override void Start() {
		base.Start();
		ItemStats = GM.Catalog.GetItemStats(BuildStats.Item);
		TextName.text = BuildStats.Item.ToString();
		if (Location) {
			TextValue.text = ItemStats.Value.ToString();
		}
	}

	protected override void BtnStart(GameButton Button) {
		base.BtnStart(Button);
		StartCoroutine(DoMachine());
	}

	protected override IEnumerator DoMachine () {
		// The value is truncated to an int; without enough money nothing is charged or spawned.
		int ItemValue = (int)GM.Catalog.GetItemStats(this.Location.Location.GroundStats.Item).Value;
		if (ItemValue <= GM.Game.Status.Money) {
			GM.Game.Status.Money -= ItemValue;
			this.Location.SpawnItem(this.Location.Location.GroundStats.Item);
		} else {
			GameController.DoNotification(new Notification ("Not enough money", NotificationType.Message, 5, 0.8f));
		}
		yield return new WaitForSeconds(2);
	}
}
