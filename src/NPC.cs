/*
 * Drives a townsperson through a daily routine. Each frame, Update runs DoState, then DoNavigation
 * when a target is set, then DoAnimation. DoState promotes the NPC into pattern mode. Once per
 * change of clock hour, DoPattern looks up that weekday's hourly activity and either rolls the NPC
 * into customer mode, within a cap on concurrent customers, or switches pattern state. A pattern
 * state either sets Target directly or sets a WanderTarget, around which Wander picks random
 * points. Target, WanderTarget, EnRoute and Moving are shared by these methods, and SetPattern
 * must run in Start before the first Update indexes the schedule.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using Dranetra;

/// <summary>
/// Top-level mode: None is promoted to Pattern by DoState, and Customer is entered from DoPattern's
/// customer roll.
/// </summary>
public enum NPCState
{
    None,
    Pattern,
    Retarding,
    Customer
}

/// <summary>
/// The activity that one hour of a schedule assigns. Spawned is the starting value of
/// CurPatternState, so the first scheduled state other than Spawned starts a state change.
/// </summary>
public enum PatternState
{
    Spawned,
    WanderHome,
    WanderTown,
    WanderOff,
    Eating,
    Working,
    Sleeping,
    Waking,
    Special
}

public class NPC : Character
{
    //Animations
    public bool EnRoute;
    /// <summary>
    /// Moving drives the Speed_f animator value, and DoAnimation clears it whenever EnRoute is
    /// false.
    /// </summary>
    public bool Moving;
    /// <summary>
    /// Set during the five-second pause of TalkEnRoute; while it is set and the NPC is not moving,
    /// DoAnimation turns the NPC toward the player.
    /// </summary>
    public bool LookingAtPlayer;
    /// <summary>
    /// While true, DoAnimation does not start a random idle animation.
    /// </summary>
    public bool Working;

    //NPC Variables
    protected NPCState NPCState;
    [SerializeField]
    protected CustomerState CustomerState;
    /// <summary>
    /// Point the agent is sent to. A value with x or z equal to zero counts as unset (see
    /// IsTarget), so Vector3.zero turns navigation off.
    /// </summary>
    protected Vector3 Target;
    /// <summary>
    /// Centre of the square in which Wander picks points, 15 units each way; Vector3.zero means the
    /// NPC is not wandering.
    /// </summary>
    protected Vector3 WanderTarget;
    NavMeshAgent Agent;
    /// <summary>
    /// Found by the Finish tag in Start; LeaveWorld sends the NPC here.
    /// </summary>
    GameObject WorldExit;
    /// <summary>
    /// Station booked through GoToStation; ChooseLocation and LeaveWorld release it through
    /// NPCLeave.
    /// </summary>
    protected LocationController CurLocation;
    [SerializeField]
    protected popupController Popup;

    //Patterns
    [SerializeField]
    protected int PatternID;
    [SerializeField]
    protected NPCPattern Pattern;
    private PatternState CurPatternState = PatternState.Spawned;
    /// <summary>
    /// Clock hour of the last schedule lookup. It starts at 0, so at hour 0 the first lookup waits
    /// for the hour to change unless Reload is passed.
    /// </summary>
    private int LastHour;
    /// <summary>
    /// Kept so DoAnimation can stop the running idle cooldown when the NPC starts moving or
    /// working.
    /// </summary>
    private IEnumerator IdleCooldown;

    /// <summary>
    /// Caches the agent and the child popup; Start calls Popup.Hide, so a popupController must
    /// exist among the children.
    /// </summary>
    public override void Awake()
    {
        base.Awake();
        Agent = GetComponent<NavMeshAgent>();
        Popup = GetComponentInChildren<popupController>();
    }

    /// <summary>
    /// Sets the pattern.
    /// </summary>
    /// <param name="ID">Unique Pattern ID</param>
    public void SetPattern(int ID)
    {
        PatternID = ID;
        // If nothing is stored for ID, the pattern set in the inspector is saved under that ID and
        // kept; otherwise the stored pattern replaces it.
        NPCPattern data = SaveLoad.LoadPattern(ID, true);
        print("Loaded " + ID);
        if (data == null)
        {
            print("Saved " + ID);
            SaveLoad.SavePattern(Pattern, ID);
        }
        else
        {
            print("Set " + ID);
            Pattern = data;
        }
    }

    public override void Start()
    {
        base.Start();
        SetPattern(PatternID);
        // Only one object tagged Finish is used as the exit.
        WorldExit = GameObject.FindGameObjectWithTag("Finish");
        Popup.Hide();
    }

    /// <summary>
    /// Order matters: DoState may change Target before navigation reads it, and DoAnimation reads
    /// the EnRoute value that navigation has just updated.
    /// </summary>
    public virtual void Update()
    {
        DoState();
        if (IsTarget(Target))
        {
            DoNavigation();
        }
        DoAnimation();
    }

    /// <summary>
    /// Picks a point within 15 units of WanderTarget on X and Z. For example, centre (100, 0, 40)
    /// gives x in 85..115 and z in 25..55. Nothing is picked while EnRoute is true, so a walk in
    /// progress is not redirected.
    /// </summary>
    void Wander()
    {
        if (!EnRoute)
        {
            Target = new Vector3(WanderTarget.x + UnityEngine.Random.Range(-15f, 15f), WanderTarget.y, WanderTarget.z + UnityEngine.Random.Range(-15f, 15f));
        }
    }

    /// <summary>
    /// A position counts as set only when both x and z are nonzero, so (0, 0, 5) and (5, 0, 0) both
    /// read as unset; y is ignored.
    /// </summary>
    bool IsTarget(Vector3 Position)
    {
        if (Position.x != 0 && Position.z != 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Clearing WanderTarget stops DoNavigation from picking further wander points. Setting EnRoute
    /// false makes the next DoNavigation send the current Target to the agent again.
    /// </summary>
    void StopWander()
    {
        WanderTarget = Vector3.zero;
        EnRoute = false;
    }

    /// <summary>
    /// Generic talking method
    /// </summary>
    public virtual void Talk()
    {
        // Only a walking NPC is paused; a standing NPC is left as it is.
        if (EnRoute && Moving)
        {
           StartCoroutine(TalkEnRoute());
        }
    }

    public virtual void Action()
    {

    }

    /// <summary>
    /// Halts the agent for five seconds with LookingAtPlayer set, then resumes the path and marks
    /// the NPC as moving.
    /// </summary>
    IEnumerator TalkEnRoute()
    {
        Agent.Stop();
        Moving = false;
        LookingAtPlayer = true;
        yield return new WaitForSeconds(5);
        LookingAtPlayer = false;
        Agent.Resume();
        Moving = true;
    }

    /// <summary>
    /// Reload forces a schedule lookup within the current hour and skips the customer roll for that
    /// lookup. In Customer or Retarding mode this method does nothing, so the schedule no longer
    /// drives the NPC.
    /// </summary>
    protected void DoState(bool Reload = false)
    {
        if (NPCState == NPCState.None)
        {
            if (HasPattern())
            {
                NPCState = NPCState.Pattern;
            }
            else
            {
                print("Retard NPC, oops!");
            }
        }
        if (NPCState == NPCState.Pattern)
        {
            if (HasPattern()) DoPattern(Reload);
            else
            {
                print("No pattern found");
                NPCState = NPCState.Retarding;
            }
        }
    }

    /// <summary>
    /// Returns true without inspecting Pattern.
    /// </summary>
    bool HasPattern()
    {
        return true;
    }

    void DoPattern(bool Reload)//Go along schedule, and on pattern
    {
        if (!HasPattern())
        {
            print("No Pattern?");
            return;
        }

        int Hour = GM.State.GameTime.GetClockHour();

        // Schedule is indexed by weekday; Activities by clock hour and holds 24 entries.
        int index = (int)GM.Game.Status.GetDay(0);
        // Runs once per hour change. For example, with LastHour 9 and the clock at 10, one lookup
        // runs, LastHour becomes 10, and later frames at hour 10 skip it.
        if (LastHour != Hour || Reload)//Changed Hour OR has reloaded
        {
            LastHour = Hour;
            // Requires Schedule to have an entry for the weekday index and Activities to have one
            // for the current hour.
            PatternHour Activity = Pattern.Schedule[index].Activities[LastHour];

            // On the customer branch, CurPatternState is left as it was and wandering stops;
            // DoState no longer calls DoPattern once the NPC is a customer.
            if (GoesCustomer(Activity.ChanceToCustomer) && !Reload)//Chance to be customer
            {
                NPCState = NPCState.Customer;
                CustomerState = CustomerState.Spawned;
                WanderTarget = Vector3.zero;
            }
            else
            {
                PatternState NewState = Activity.State;

                // A repeated activity is not restarted, so an NPC that keeps WanderTown across
                // several hours keeps its current wander centre.
                if (NewState != CurPatternState)
                {
                    ChangePatternState(NewState);
                }
            }
        }
    }

    /// <summary>
    /// DoPatternState runs only if EndPatternState returns true, which every case there does, so
    /// the new state is always started.
    /// </summary>
    void ChangePatternState(PatternState NewState)
    {
        if (EndPatternState(CurPatternState))   DoPatternState(NewState);

        CurPatternState = NewState; //Always set new state.
    }

    /// <summary>
    /// Wandering states are ended by clearing WanderTarget; the other states need no cleanup.
    /// </summary>
    bool EndPatternState(PatternState OldState)
    {
        switch (OldState)
        {
            case PatternState.WanderHome:
                StopWander();
                return true;
            case PatternState.WanderTown:
                StopWander();
                return true;
            case PatternState.WanderOff:
                StopWander();
                return true;
            case PatternState.Sleeping:
                return true;
            case PatternState.Waking:
                return true;
            case PatternState.Special:
                return true;
            case PatternState.Spawned:
                return true;
            default:
                return true;
        }
    }

    /// <summary>
    /// First rolls against Chance, so 0.25 passes about a quarter of the time. Then it caps
    /// concurrent customers by time of day: 2 at Dawn, 3 in Evening and Night, 4 from Morning
    /// through Dusk, and 8 for any other value.
    /// </summary>
    bool GoesCustomer(float Chance)
    {
        if (UnityEngine.Random.Range(0f, 1f) < Chance)
        {
            int customers;
            switch(GM.State.GameTime.TimeType)
            {
                case TimeType.Dawn:
                    customers = 2;
                    break;
                case TimeType.Morning:
                    customers = 4;
                    break;
                case TimeType.Midday:
                    customers = 4;
                    break;
                case TimeType.Afternoon:
                    customers = 4;
                    break;
                case TimeType.Dusk:
                    customers = 4;
                    break;
                case TimeType.Evening:
                    customers = 3;
                    break;
                case TimeType.Night:
                    customers = 3;
                    break;
                default:
                    customers = 8;
                    break;
            }
            // Every object tagged Customer must carry an NPC component. Only those in Customer
            // mode are counted, so at Evening with 3 already counted the roll fails.
            GameObject[] CustomerList = GameObject.FindGameObjectsWithTag("Customer");
            int currentcustomers = 0;
            foreach (GameObject Customer in CustomerList)
            {
                if (Customer.GetComponent<NPC>().NPCState == NPCState.Customer)
                {
                    currentcustomers++;
                }
            }
            if (currentcustomers < customers)
            { 
                return true;
            }
            else return false;
        }
        else return false;
    }

    /// <summary>
    /// Pattern.Locations needs an entry for each type used here, because GetLocation returns null
    /// when no entry matches. The wander states fall back to a master position, while Sleeping,
    /// Waking and Special use the stored location as it is.
    /// </summary>
    void DoPatternState(PatternState NewState)
    {
        switch (NewState)
        {
            case PatternState.WanderHome:
                //Wander around home
                if (Pattern.GetLocation(PatternLocations.Home).Location.Length == 0) Pattern.GetLocation(PatternLocations.Home).Location = new int[2];
                // The empty array was replaced by two elements just above so it can be converted.
                // If the result is still unset, the master Home position is written back into the
                // pattern, and later visits reuse it.
                if (!IsTarget(vTools.Int2V3(Pattern.GetLocation(PatternLocations.Home).Location)))
                {
                    Pattern.GetLocation(PatternLocations.Home).Location = vTools.V3Int2(GM.Catalog.Master.Home.position);
                }
                WanderTarget = vTools.Int2V3(Pattern.GetLocation(PatternLocations.Home).Location);
                Wander();
                break;
            case PatternState.WanderTown:
                //Wander around town
                if (Pattern.GetLocation(PatternLocations.Town).Location.Length == 0) Pattern.GetLocation(PatternLocations.Town).Location = new int[2];
                if (!IsTarget(vTools.Int2V3(Pattern.GetLocation(PatternLocations.Town).Location)))
                {
                    Pattern.GetLocation(PatternLocations.Town).Location = vTools.V3Int2(GM.Catalog.Master.Town.position);
                }
                WanderTarget = vTools.Int2V3(Pattern.GetLocation(PatternLocations.Town).Location);
                Wander();
                break;
            case PatternState.WanderOff:
                //Leave town... wander outskirts
                if (Pattern.GetLocation(PatternLocations.Off).Location.Length == 0) Pattern.GetLocation(PatternLocations.Off).Location = new int[2];
                if (!IsTarget(vTools.Int2V3(Pattern.GetLocation(PatternLocations.Off).Location)))
                {
                    Pattern.GetLocation(PatternLocations.Off).Location = vTools.V3Int2(GM.Catalog.Master.Off.position);
                }
                WanderTarget = vTools.Int2V3(Pattern.GetLocation(PatternLocations.Off).Location);
                Wander();
                break;
            case PatternState.Sleeping:
                //Bed location
                if (Pattern.GetLocation(PatternLocations.Bed).Location.Length == 0) Pattern.GetLocation(PatternLocations.Bed).Location = new int[2];
                // There is no fallback here: an unset bed location goes straight into Target, and
                // IsTarget then treats it as no target.
                Target = vTools.Int2V3(Pattern.GetLocation(PatternLocations.Bed).Location);
                break;
            case PatternState.Waking:
                //Waking location
                if (Pattern.GetLocation(PatternLocations.Waking).Location.Length == 0) Pattern.GetLocation(PatternLocations.Waking).Location = new int[2];
                Target = vTools.Int2V3(Pattern.GetLocation(PatternLocations.Waking).Location);
                break;
            case PatternState.Special:
                //Special activity location
                if (Pattern.GetLocation(PatternLocations.Special).Location.Length == 0) Pattern.GetLocation(PatternLocations.Special).Location = new int[2];
                Target = vTools.Int2V3(Pattern.GetLocation(PatternLocations.Special).Location);
                break;
        }
    }

    /// <summary>
    /// Any station held is released before a new one is booked. For types other than Order and
    /// Consume, the old station is released but Target and CurLocation stay unchanged.
    /// </summary>
    public virtual void ChooseLocation(LocationType Type, bool WallLocation = false)
    {
        if (CurLocation)
        {
            CurLocation.GetComponent<LocationController>().NPCLeave();
        }
        if (Type == LocationType.Order)
        {
            Target = GoToStation(GM.OrderStations, WallLocation);
        }
        else if (Type == LocationType.Consume)
        {
            Target = GoToStation(GM.ConsumeStations, WallLocation);
        }
    }

    /// <summary>
    /// Draws stations at random until one is not reserved, books it for this NPC and returns its
    /// wall or normal standing point. Objects must not be empty, since index 0 is read even then.
    /// </summary>
    Vector3 GoToStation(GameObject[] Objects, bool WallLocation = false)
    {
        bool Chosen = false;
        int Tries = 0;
        while (!Chosen)
        {
            GameObject Station = Objects[UnityEngine.Random.Range(0, Objects.Length)];
            if (Station.GetComponent<LocationController>().NPCReserved == false)
            {
                Chosen = true;
                CurLocation = Station.GetComponent<LocationController>();
                CurLocation.NPCBook(this);
                if (WallLocation)
                {
                    return CurLocation.NPCWallLocation.transform.position;
                }
                else
                {
                    return CurLocation.NPCLocation.transform.position;
                }
            }

            // Gives up after more than five tries per station. With 4 stations, Tries runs 0..21,
            // which is 22 draws, and the caller then gets Vector3.zero, which IsTarget treats as
            // no target.
            if (Tries > Objects.Length * 5)
            { //back up opt
                Chosen = true;
                print("Skipped : Too many tries!");
            }

            Tries++;
        }
        return Vector3.zero;
    }

    /// <summary>
    /// Forgets the station without calling NPCLeave on it, unlike ChooseLocation and LeaveWorld.
    /// </summary>
    public void LeaveLocation()
    {
        if (CurLocation)
        {
            CurLocation = null;
        }
        else
        {
            print("Customer didn't have a location?");
        }
    }

    /// <summary>
    /// Frees the station, drops any held item and hides the popup, then targets the exit found in
    /// Start. CurLocation itself is not cleared.
    /// </summary>
    public void LeaveWorld()
    {
        if (CurLocation)
        {
            CurLocation.NPCLeave();
        }
        if (HoldObj)
        {
            HoldObj.GetComponent<Item>().Drop();
        }
        if (Popup) Popup.Hide();
        Target = WorldExit.transform.position;
    }

    /// <summary>
    /// Pathfinding
    /// </summary>
    void DoNavigation()
    {
        // This branch runs only while both x and z differ from the target. The destination is sent
        // once per walk, when EnRoute turns on, with y flattened to 0. A walk ends within 0.15
        // units on the XZ plane.
        if (transform.position.x != Target.x && transform.position.z != Target.z)
        {
            if (!EnRoute)
            {
                Agent.SetDestination(new Vector3(Target.x, 0, Target.z));
                EnRoute = true;
                Moving = true;
            }
            if (Vector3.Distance(new Vector3(transform.position.x, 0, transform.position.z), new Vector3(Target.x, 0, Target.z)) < 0.15f)
            {
                EnRoute = false;
            }
        }
        else
        {
            if (EnRoute)
            {
                EnRoute = false;
            }
        }
        // Arriving while wandering picks the next random point at once, and the next frame sends
        // it to the agent.
        if (!EnRoute && WanderTarget != Vector3.zero)
        {
            Wander();
        }
        // A customer in its Spawned state is kept from staying en route, so its destination is
        // sent to the agent again every frame.
        if (EnRoute && NPCState == NPCState.Customer && CustomerState == CustomerState.Spawned)
        {
            EnRoute = false;
        }
    }

    public void DoEmote() //emotion based on status and such
    {

    }

    void DoAnimation()
    {
        if (!Animator)
        {
            GetAnimator();
        }

        // Moving is forced off whenever EnRoute is false, so Speed_f is 0.5 only during a walk.
        if (!EnRoute && Moving)
        {
            Moving = false;
        }

        if (Moving)
        {
            Animator.SetFloat("Speed_f", 0.5f);
        }
        else
        {
            Animator.SetFloat("Speed_f", 0f);
            if (LookingAtPlayer)
            {
                LookAtPlayer();
            }
        }

        // Once per idle period, Animation_int is set to a value from 0 to 3 and the cooldown
        // coroutine is started. The coroutine is stored so it can be stopped later.
        if (!EnRoute && !Working)
        {
            if (!Idling)
            {
                Idling = true;
                int Animation = UnityEngine.Random.Range(0, 4);
                Animator.SetInteger("Animation_int", Animation);
                if (Animation == 4)
                {
                    Animator.SetInteger("Animation_int", 0);
                }
                IdleCooldown = CooldownIdle(10f);
                StartCoroutine(IdleCooldown);
            }
        }
        else
        {
            // Leaving idle stops the stored cooldown and resets Animation_int to 0.
            if (Idling)
            {
                StopCoroutine(IdleCooldown);
                Animator.SetInteger("Animation_int", 0);
                Idling = false;
            }
        }
    }

    protected void LookAtPlayer()
    {
        LookAt(GM.Catalog.Master.Player);
    }

    /// <summary>
    /// Both positions are flattened to y 0, so the NPC turns only around the vertical axis. Each
    /// frame it eases 2×deltaTime of the way, about 3% at 60 fps.
    /// </summary>
    protected void LookAt(GameObject Object)
    {
        Quaternion rotation = Quaternion.LookRotation(new Vector3(Object.transform.position.x, 0, Object.transform.position.z) - new Vector3(transform.position.x, 0, transform.position.z));
        transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * 2f);
    }

    /// <summary>
    /// A plain NPC never orders.
    /// </summary>
    public virtual bool IsOrdering()
    {
        return false;
    }
}
