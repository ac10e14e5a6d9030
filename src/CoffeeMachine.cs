/*
 * Brews coffee or espresso into an empty cup on the machine. The Start button picks coffee and the
 * Decrease button picks espresso. Each handler stores the drink in ToCreate and its price in
 * ResourceCosts, checks the stock and starts DoMachine, which reads both fields. DoMachine finds
 * the cup on the interaction points, heats and fills it, deducts the price, waits ten seconds and
 * sets Done, after which the base class runs the cooldown and the reset.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CoffeeMachine : Machine
{
    public int CoffeeCosts = 12;
    private int ResourceCosts;
    private LiquidEnum ToCreate;
    public int EspressoCosts = 8;

    /// <summary>
    /// This is the coffee path. Any state other than Ready gives the same message here, while
    /// BtnDecrease tells cooldown and work apart.
    /// </summary>
    protected override void BtnStart(GameButton Button)
    {
        base.BtnStart(Button);

        if (State == MachineState.Ready)
        {
            ToCreate = LiquidEnum.Coffee;
            ResourceCosts = CoffeeCosts;

            // The stock is checked before DoMachine knows whether a usable cup exists. Nothing is
            // deducted if DoMachine then aborts, because the deduction comes after the cup checks.
            if (HasResource(ResourceCosts))
            {
                StartCoroutine(DoMachine());
            }
            else
            {
                GameController.DoNotification(new Notification("Not enough resources", NotificationType.Message, 5, 0.8f));
            }

        }
        else
        {
            GameController.DoNotification(new Notification("We didn't start", NotificationType.Message, 5, 0.8f));
        }
    }

    protected override void BtnDecrease(GameButton Button)
    {
        base.BtnDecrease(Button);

        if(State == MachineState.Ready)
        {
            ToCreate = LiquidEnum.Espresso;
            ResourceCosts = EspressoCosts;

            if(HasResource(ResourceCosts))
            {
                StartCoroutine(DoMachine());
            }else
            {
                GameController.DoNotification(new Notification("Not enough resources", NotificationType.Message, 5, 0.8f));
            }
            
        }else if (State == MachineState.Done)
        {
            GameController.DoNotification(new Notification("Machine is on cooldown", NotificationType.Message, 5, 0.8f));
        }
        else if (State == MachineState.Working)
        {
            GameController.DoNotification(new Notification("Machine is working", NotificationType.Message, 5, 0.8f));
        }
        else
        {
            GameController.DoNotification(new Notification("We didn't start", NotificationType.Message, 5, 0.8f));
        }
    }

    protected override IEnumerator DoMachine()
    {
        CupNormal Cup = null;

        // Cup ends up as the last CupNormal in Pointz order. A non-empty cup on any point aborts
        // the whole run before the state changes.
        foreach (Point Point in Pointz)
        {
            if(Point.Item != null)
            {
                if(Point.Item.GetComponent<CupNormal>() != null)
                {
                    Cup = Point.Item.GetComponent<CupNormal>();

                    if(Cup.CurrentLiquid != LiquidEnum.Empty)
                    {
                        GameController.DoNotification(new Notification("Cup not Empty", NotificationType.Message, 5, 0.8f));
                        yield break;
                    }
                }
            }
        }

        if(Cup == null)
        {
            GameController.DoNotification(new Notification("No cup found", NotificationType.Message, 5, 0.8f));
            yield break;
        }

        

        //Building process
        GameController.DoNotification(new Notification("Started " + ToCreate.ToString(), NotificationType.Message, 5, 0.8f));
        SetState(MachineState.Working);

        LockItems(true);

        //Process here
        float waitTime = 10;

        SND.Running.Play();

        //Coffeemachine
        Cup.Heat(100);
        Cup.DoLiquid(ToCreate);

        //use resource
        BuildStats.Contents = BuildStats.Contents - ResourceCosts;
        // Example: Contents 20 minus a coffee at 12 leaves 8. That is enough for one espresso at 8
        // but not for another coffee.
        ResourceDisplay.SetLevel(BuildStats.Contents);

        yield return new WaitForSeconds(waitTime);
        //End of process

        SND.Running.Stop();
        LockItems(false);
        // Done starts the base IsDone coroutine, which resets the machine to DefaultState after
        // CoolDown seconds.
        SetState(MachineState.Done);
        
    }


}
