/*
 * Changes its layer every frame based on the player's hands. It is Default while held, so the
 * player's ray passes through it; Button while something else is held, so it can be clicked; and
 * Item when the hands are empty, so it can be picked up.
 */
using UnityEngine.Events;
using UnityEngine;

public class ServeTab : Item
{
    protected override void Update() {
        base.Update();
        if (GM.Catalog.Master.Player.GetComponent<Player>().HoldObj) {
            if (GM.Catalog.Master.Player.GetComponent<Player>().HoldObj == gameObject) {
                gameObject.layer = LayerMask.NameToLayer("Default");
            }
            else {
                gameObject.layer = LayerMask.NameToLayer("Button");
            }
        }
        else {
            gameObject.layer = LayerMask.NameToLayer("Item");
        }
    }
}
