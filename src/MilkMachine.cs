/*
 * Adds milk to coffee or espresso cups on the machine, turning Coffee into CafeAuLait and Espresso
 * into Capuccino. BtnStart sums the milk price over every cup and starts DoMachine only when the
 * stock covers the total. DoMachine then converts and charges each cup in turn, waits ten seconds
 * and sets Done, which starts the base cooldown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MilkMachine : Machine
{
    public int CapuchinnoCosts = 12;
    private int ResourceCosts;
    private LiquidEnum ToCreate;
    public int CafeAuLaitCosts = 8;

    protected override void BtnStart(GameButton Button)
    {
        base.BtnStart(Button);

        if(State == MachineState.Ready)
        {
            // The stock must cover what DoMachine charges: the drink of each cup on the machine.
            ResourceCosts = 0;
            foreach (Point Point in Pointz)
            {
                if (Point.Item != null && Point.Item.GetComponent<CupNormal>() != null)
                {
                    ResourceCosts += MilkCosts(Point.Item.GetComponent<CupNormal>().CurrentLiquid);
                }
            }
            // Example: a coffee and an espresso cost 8 + 12 = 20, so Contents 15 refuses to start
            // while Contents 20 starts.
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

    // The milk that a cup's drink takes: coffee and espresso have their costs, any other drink none.
    private int MilkCosts(LiquidEnum Liquid)
    {
        return Liquid == LiquidEnum.Coffee ? CafeAuLaitCosts : (Liquid == LiquidEnum.Espresso ? CapuchinnoCosts : 0);
    }

    protected override IEnumerator DoMachine()
    {
        // No cup check comes before this, so with no coffee or espresso cup the machine still runs
        // the full wait and ends Done without charging anything.
        SetState(MachineState.Working);

        LockItems(true);

        //Process here
        float waitTime = 10;

        // Each cup of coffee or espresso is converted and charged separately; a point with another
        // cup still shows the hint.
        foreach (Point Point in Pointz)
        {
            if(Point.Item != null)
            {
                if(Point.Item.GetComponent<CupNormal>() != null && (Point.Item.GetComponent<CupNormal>().CurrentLiquid == LiquidEnum.Coffee || Point.Item.GetComponent<CupNormal>().CurrentLiquid == LiquidEnum.Espresso))
                {
                    var Liquid = Point.Item.GetComponent<CupNormal>().CurrentLiquid;
                    // ResourceCosts is overwritten for each cup, so each deduction below takes
                    // only that cup's own price.
                    ResourceCosts = MilkCosts(Liquid);

                    if(Liquid == LiquidEnum.Coffee)
                    {
                        ToCreate = LiquidEnum.CafeAuLait;
                    }else if(Liquid == LiquidEnum.Espresso)
                    {
                        ToCreate = LiquidEnum.Capuccino;
                    }

                    GameController.DoNotification(new Notification("Started " + ToCreate.ToString(), NotificationType.Message, 5, 0.8f));

                    //Machine get success
                    Point.Item.GetComponent<BeansObject>().DoLiquid(ToCreate);
                    BuildStats.Contents = BuildStats.Contents - ResourceCosts;
                    ResourceDisplay.SetLevel(BuildStats.Contents);
                }
                else
                {
                    // This hint appears once for each point that holds anything other than a
                    // coffee or espresso cup, while empty points are skipped silently.
                    GameController.DoNotification(new Notification("Did you place a cup of coffee?", NotificationType.Message, 5, 0.8f));
                }

            }
        }

        // The wait is fixed at ten seconds whatever the number of cups converted.
        yield return new WaitForSeconds(waitTime);
        //End of process

        LockItems(false);
        SetState(MachineState.Done);
    }

}
