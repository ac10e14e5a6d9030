/*
 * An item holding a resource that shows its fill level on a child ResourceDisplay. When handed to
 * a machine it pours its contents into that machine; any other target falls back to normal item
 * handling.
 */
using UnityEngine.Events;
using UnityEngine;

public class ResourceItem : Item
{

    ResourceDisplay Display;

    public override void Start() {
        base.Start();
        Display = this.GetComponentInChildren<ResourceDisplay>();
        if (!Display) {
            print("I dont have a display");
        }
        else {
            Display.SetLevel(Stats.Contents);
        }
    }

    void SetMaterial() {
        GM.Catalog.GetMaterial(Stats.ResourceType);
    }

    /// <summary>
    /// Moves the lesser of the item's contents and the machine's free space below 100. A machine at
    /// 70 with an item at 50 takes 30, leaving the item at 20 and the machine at 100. Both displays
    /// are updated afterwards, and a resource type mismatch only shows a notification.
    /// </summary>
    public override void Get(GameObject Other) {
        if (Other.GetComponent<Machine>()) {
            Machine machine = Other.GetComponent<Machine>();
            if (machine.ResourcePoint.ResourceType == Stats.ResourceType) {
                float energyFreeSpace = 100 - machine.BuildStats.Contents;
                float energyToTransport;
                if (energyFreeSpace < Stats.Contents) {
                    energyToTransport = energyFreeSpace;
                }
                else {
                    energyToTransport = Stats.Contents;
                }
                Stats.Contents -= Mathf.RoundToInt(energyToTransport);
                if (Display) {
                    Display.SetLevel(Stats.Contents);
                }
                machine.BuildStats.Contents += Mathf.RoundToInt(energyToTransport);
                machine.ResourceDisplay.SetLevel(machine.BuildStats.Contents);
            }
            else {
                GameController.DoNotification(new Notification("Wrong resource, add " + machine.ResourcePoint.ResourceType.ToString() + " instead", NotificationType.Message, 5f));
            }
        }
        else {
            base.Get(Other);
        }
    }

}
