/*
 * Base behaviour for machines that have buttons. Awake collects the child status lights, and Start
 * applies DefaultState and, when a ResourcePoint with a ResourceDisplay is found, shows
 * BuildStats.Contents on it. Each UpdateMachine call polls the buttons and sends clicks to the
 * virtual Btn handlers, which are empty here for subclasses to override. SetState updates a light
 * and, on Done, starts IsDone, which announces completion, waits CoolDown seconds and resets to
 * DefaultState if nothing changed the state in the meantime.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Machine : Interactable
{
    public StatusLight[] Lights;
    public ResourcePoint ResourcePoint;
    public ResourceDisplay ResourceDisplay;

    [Header("States")]
    public MachineState DefaultState;
    /// <summary>
    /// Subclasses read this to decide what a button press does. Change it through SetState so the
    /// lights and the cooldown follow.
    /// </summary>
    protected MachineState State;
    public float CoolDown = 10;

    public override void Awake()
    {
        base.Awake();
        Lights = GetComponentsInChildren<StatusLight>();
    }

    public override void Start()
    {
        base.Start();
        SetState(DefaultState);

        ResourcePoint = GetComponentInChildren<ResourcePoint>();

        if (ResourcePoint != null)
        {
            ResourceDisplay = ResourcePoint.GetComponent<ResourceDisplay>();

            if (ResourceDisplay != null)
            {
                ResourceDisplay.SetLevel(BuildStats.Contents);
            }
        }
    }

    protected override void UpdateMachine()
    {
        CheckButtons();
    }

    protected virtual IEnumerator DoMachine()
    {
        print("No Machine behaviour available");
        yield return new WaitForSeconds(0);
    }

    protected virtual IEnumerator IsDone()
    {
        GameController.DoNotification(new Notification((GetType().Name) + " is done", NotificationType.Message, 5, 0.8f));

        // The state is checked again after the wait, so a change during the cooldown cancels the
        // reset.
        if(State == MachineState.Done)
        {
            if(State != MachineState.Error)
            {
                yield return new WaitForSeconds(CoolDown);

                if (State == MachineState.Done)
                {
                    ResetMachine();
                }
            }
        }
    }

    protected virtual void SetState(MachineState NewState, int Light = 0)
    {
        State = NewState;

        // Only the chosen light changes. With no lights, the state is still stored and Done still
        // starts the cooldown.
        if(Lights.Length >= 1)
        {
            Lights[Light].Set(State);
        }

        if (State == MachineState.Done)
        {
            StartCoroutine(IsDone());
        }
    }

    protected virtual void ResetMachine()
    {
        print("Resetting Machine");

        // This stops every coroutine on this component, including a running DoMachine or IsDone,
        // before returning to DefaultState.
        StopAllCoroutines();

        SetState(DefaultState);
    }

    void CheckButtons()
    {
        foreach(var Button in Buttons)
        {
            if (Button.Clicked == true)
            {
                // Clicked is cleared before dispatch, so each click is handled once.
                Button.Clicked = false;
                DoButton(Button);
            }
        }
    }

    void DoButton(GameButton Button)
    {
        switch(Button.ButtonType)
        {
            case ButtonType.Power:
                BtnPower(Button);
                break;
            case ButtonType.Start:
                BtnStart(Button);
                break;
            case ButtonType.Increase:
                BtnIncrease(Button);
                break;
            case ButtonType.Decrease:
                BtnDecrease(Button);
                break;
            case ButtonType.Screen:
                BtnScreen(Button);
                break;
            // Tab buttons are ignored, and unlisted types go to BtnNothing.
            case ButtonType.Tab:
                break;
            case ButtonType.Door:
                BtnDoor(Button);
                break;
            default:
                BtnNothing(Button);
                break;
        }
    }

    #region Resources

    protected bool HasResource(int Needed)
    {
        // Example: Contents 12 covers Needed 12 but Contents 11 does not, because equality counts
        // as enough.
        if(Needed > BuildStats.Contents)
        {
            return false;
        }

        return true;
    }

    #endregion

    #region Buttons

    protected virtual void BtnNothing(GameButton Button)
    { }

    protected virtual void BtnPower(GameButton Button)
    { }

    protected virtual void BtnStart(GameButton Button)
    { }

    protected virtual void BtnIncrease(GameButton Button)
    { }

    protected virtual void BtnDecrease(GameButton Button)
    { }

    protected virtual void BtnScreen(GameButton Button)
    { }

    protected virtual void BtnDoor(GameButton Button)
    { }

    #endregion

    #region Interactions

    protected internal override void Steal(GameObject Other)
    {
        base.Steal(Other);
        // Taking something from the machine aborts any work in progress and returns the machine to
        // DefaultState.
        ResetMachine();
    }

    #endregion
}
