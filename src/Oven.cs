/*
 * Oven machine gated by a door. BtnDoor swings the door and unlocks items while it is open.
 * BtnStart runs a bake only when the machine is idle and the door is closed. DoMachine locks
 * items, waits ten seconds, bakes the item on each point, unlocks them and marks the machine Done.
 * Get accepts items only while the door is open.
 */
using System.Collections;
using UnityEngine;

public class Oven : Machine
{
    public GameObject Door;
    bool DoorOpen;

    protected override void BtnDoor(GameButton Button)
    {
        // The door cannot move during a bake, so items stay locked for the whole wait.
        if (State != MachineState.Working)
        {
            if (!DoorOpen)
            {
                //Open the door
                Door.transform.rotation = Quaternion.Euler(new Vector3(0, -135, 0));
                DoorOpen = true;
                //Unlock all objects
                LockItems(false);
            }
            else
            {
                //Close the door
                Door.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
                DoorOpen = false;
                //Lock all objects
                LockItems(true);
            }
        }
    }

    protected override void BtnStart(GameButton Button)
    {
        base.BtnStart(Button); //Input, estop, etc
        // Checked after the base start handling, so that handling runs even when the oven then
        // declines to start.
        if (State != MachineState.Working && !DoorOpen)
        {
            StartCoroutine(DoMachine()); //Whatever else it does.
        }
        else print("We didnt start");
    }

    protected override IEnumerator DoMachine()
    {
        SetState(MachineState.Working);
        LockItems(true); //Lock them again to make sure
        print("locked items");
        float waitTime = 10f;
        yield return new WaitForSeconds(waitTime);
        foreach(Point p in Pointz)
        {
            // Each item on a point must carry a BeansObject component to be baked.
            if (p.Item) p.Item.GetComponent<BeansObject>().DoBake();
        }
        LockItems(false);
        print("unlocked items");
        SetState(MachineState.Done);
    }

    public override void Get(GameObject Other)
    {
        if (DoorOpen)
        {
            base.Get(Other);
        }
        else GameController.DoNotification(new Notification("Open the door first"));
    }
}
