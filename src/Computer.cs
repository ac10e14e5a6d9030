/*
 * Drives an in-game computer with Mail, Shop and Twitch screens, of which only Shop has behaviour.
 * Screens are switched by moving their local z: every screen is pushed back, then the current one
 * is brought forward and rendered. While the computer is targeted, UpdateMachine forwards
 * per-frame control to the shop, and Fetch places an order while the shop is showing.
 */
using UnityEngine;

public class Computer : Machine
{
    public ComputerState InitialPCState;
    /// <summary>
    /// The field starts at the enum's zero value, so if InitialPCState equals it, the SwitchScreen
    /// call in Start leaves the screens as they were placed.
    /// </summary>
    ComputerState ComputerState;
    float InActiveTime;

    [Header("Connections")]
    public GameObject Mail;
    public GameObject Shop;
    BeansOSShop UIShop;
    public GameObject Twitch;
    

    public override void Start()
    {
        base.Start();
        // UIShop must be found before SwitchScreen runs, because rendering the Shop screen calls
        // into it.
        UIShop = GetComponentInChildren<BeansOSShop>();
        SwitchScreen(InitialPCState);
    }

    protected override void UpdateMachine()
    {
        base.UpdateMachine();

        if (Targeted)
        {
            switch(ComputerState)
            {
                case ComputerState.Mail:

                    break;
                case ComputerState.Shop:
                    UIShop.DoControl();
                    break;
                case ComputerState.Twitch:

                    break;
            }
        }
    }

    void SwitchScreen(ComputerState NewState)
    {
        if(NewState != ComputerState)
        {
            ComputerState = NewState;
            SetScreen();
        }
        else
        {
            print("You are switching to the current screen");
        }
    }

    void SetScreen()
    {

        SetScreenTo(Mail);
        SetScreenTo(Shop);
        SetScreenTo(Twitch);

        // A state with no screen returns null, which SetScreenTo ignores, so all screens then stay
        // at the back.
        SetScreenTo(GetScreen(ComputerState), true);

        RenderScreen(ComputerState);
    }

    void RenderScreen(ComputerState State)
    {
        switch(State)
        {
            case ComputerState.Mail:

                break;
            case ComputerState.Shop:
                UIShop.Render();
                break;
            case ComputerState.Twitch:

                break;
        }
    }

    GameObject GetScreen(ComputerState State)
    {
        switch (State)
        {
            case ComputerState.Mail:
                return Mail;
            case ComputerState.Shop:
                return Shop;
            case ComputerState.Twitch:
                return Twitch;
        }

        return null;
    }

    void SetScreenTo(GameObject Object, bool Front = false)
    {
        // Back screens sit at z 0.5 and the front one at -0.05, in the parent's local space; x and
        // y keep their values.
        float ZPos = 0.5f;

        if (Front)
        {
            ZPos = -0.05f;
        }

        if(Object)
        {
            Object.transform.localPosition = new Vector3(Object.transform.localPosition.x, Object.transform.localPosition.y, ZPos);
        }
    }

    public override void Fetch(GameObject Other)
    {
        print("Action Computer");

        switch (ComputerState)
        {
            case ComputerState.Mail:

                break;
            case ComputerState.Shop:
                UIShop.Order();
                break;
            case ComputerState.Twitch:

                break;
        }
    }
}
