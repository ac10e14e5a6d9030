/*
 * Drives a first-person rigidbody player. FixedUpdate turns input axes into clamped velocity
 * changes, applies its own gravity and handles jumps. Update chooses a raycast layer mask from
 * what is held and casts from the main camera. DoRaycast stores the hit in CachedHit, clearing
 * Targeted flags on whatever it leaves, and DoControl then acts on that hit from mouse, Use and
 * scroll input. DoScan reads the same CachedHit to fill the LMB, RMB and ACTION prompt strings; it
 * runs before the cast, so it sees the previous frame's target. Grounded is shared between the
 * collision callback and FixedUpdate.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;

public class Player : Character
{

    [Header("Player settings")]
    public bool CanJump = true;
    public float JumpHeight = 2f;
    public bool MoveInAir;
    public bool CanCrouch;
    [Header("Player state")]
    public bool Grounded;

    /// <summary>
    /// Horizontal input direction in world space, scaled by speed; it is only refreshed while
    /// steering is allowed, and a zero value is what the animator treats as standing still.
    /// </summary>
    public Vector3 TargetVelocity;
    private bool InteractLocked = false;

    [Header("Other stuff")]
    public int ItemLayer;
    public int ButtonLayer;
    public int InteractLayer;
    public int NPCLayer;
    public int BuildLayer;
    public int ScreenLayer;
    public int BlockLayer;
    public int CastLayers;

    public BeansHit CachedHit;

    /// <summary>
    /// Prompt texts for left mouse, right mouse and the Use action, written by DoScan; LMB and
    /// ACTION are also cleared on a raycast miss.
    /// </summary>
    public string LMB;
    public string RMB;
    public string ACTION;

    /// <summary>
    /// Blocks repeat item pickups and NPC talks for 0.2 s after one fires; DoControl checks
    /// InteractLocked before starting it.
    /// </summary>
    IEnumerator interactDelay()
    {
        InteractLocked = true;
        yield return new WaitForSeconds(0.2f);
        InteractLocked = false;
    }

    void Start() {
        // Rotation is frozen so collisions don't tip the body over, and built-in gravity is off
        // because FixedUpdate applies gravity itself.
        GetComponent<Rigidbody>().freezeRotation = true;
        GetComponent<Rigidbody>().useGravity = false;
        ItemLayer = LayerMask.GetMask("Item");
        ButtonLayer = LayerMask.GetMask("Button");
        InteractLayer = LayerMask.GetMask("Interactable");
        BuildLayer = LayerMask.GetMask("Build");
        ScreenLayer = LayerMask.GetMask("Screen");
        NPCLayer = LayerMask.GetMask("NPC");
        BlockLayer = LayerMask.GetMask("BlockRaycast");
    }

    void Update() {
        PlayerAnimator();
        DoScan();
        // With empty hands only items are targetable and building mode is cleared; holding
        // something switches the base mask to interactables instead.
        if (HoldObj == null) {
            GM.State.Building = false;
            GM.State.BuildType = BuildType.None;
            CastLayers = ItemLayer;
        }
        else {
            CastLayers = InteractLayer;
            if (HoldObj) {
                HoldObj.GetComponent<Item>().LockRotation();
            }
            // Outside the stable game mode, a held Buildable turns on building and adds the build
            // layer so the ray can land on build locations; any other held object responds to Use.
            if (!GM.Game.Stable) {
                if (HoldObj.GetComponent<Buildable>()) {
                    HoldObj.GetComponent<Buildable>().SetGMBuild();
                    GM.State.Building = true;
                    CastLayers = CastLayers | BuildLayer;
                }
                else {
                    GM.State.Building = false;
                    if (Input.GetButtonDown("Use")) {
                        HoldObj.GetComponent<BeansObject>().Use();
                    }
                }
            }
        }
        // Buttons, NPCs, screens and BlockRaycast are always in the mask; a BlockRaycast collider
        // in front of a target takes the hit instead.
        CastLayers = CastLayers | ButtonLayer;
        CastLayers = CastLayers | NPCLayer;
        CastLayers = CastLayers | ScreenLayer;
        CastLayers = CastLayers | BlockLayer;
        if (!GM.State.Paused) {
            DoRaycast();
        }
        if (TargetVelocity == new Vector3(0,0,0)){
            Animator.SetFloat ("Speed_f", 0f);
        }else if (Input.GetAxis("Fire3") == 1f){
            Animator.SetFloat ("Speed_f", 1);
        }else{
            Animator.SetFloat ("Speed_f", .5f);
        }
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
        // Input only steers while grounded or when air control is allowed; otherwise the body
        // keeps its momentum.
        if (Grounded || MoveInAir)
        {
            TargetVelocity = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
            TargetVelocity = transform.TransformDirection(TargetVelocity);
            // Crouching halves the height and moves at speed/3, while walking moves at speed/2:
            // with speed 6 that is 2 or 3. Holding Fire3 cancels the crouch.
            if (Input.GetButton("Crouch") && !Input.GetButton("Fire3") && CanCrouch)
            {
                transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                TargetVelocity *= speed / 3;
            }
            else
            {
                transform.localScale = new Vector3(0.5f, 1f, 0.5f);
                TargetVelocity *= (speed / 2);
            }

            Vector3 velocity = GetComponent<Rigidbody>().velocity;
            // Only the horizontal gap to the target is applied, clamped per axis: at rest with
            // target x 3 and maxVelocityChange 1, each step adds at most 1. y is zeroed so
            // steering never cancels falling or a jump.
            Vector3 velocityChange = (TargetVelocity - velocity);
            velocityChange.x = Mathf.Clamp(velocityChange.x, -maxVelocityChange, maxVelocityChange);
            velocityChange.z = Mathf.Clamp(velocityChange.z, -maxVelocityChange, maxVelocityChange);
            velocityChange.y = 0;
            GetComponent<Rigidbody>().AddForce(velocityChange, ForceMode.VelocityChange);

            if ((CanJump) && (Input.GetButton("Jump")) && (Grounded))
            {
                // The jump sets vertical speed directly and keeps the horizontal speed read before
                // this step's force.
                GetComponent<Rigidbody>().velocity = new Vector3(velocity.x, CalculateJumpVerticalSpeed(), velocity.z);
            }
        }
        // Manual gravity, applied every step even in the air: a force of gravity.y times mass
        // gives the same acceleration as built-in gravity.
        GetComponent<Rigidbody>().AddForce(new Vector3(0, Physics.gravity.y * GetComponent<Rigidbody>().mass, 0));
        // Cleared after use, so the player counts as grounded only if OnCollisionStay with a Floor
        // object sets it again during the next physics step.
        Grounded = false;
    }

    void OnTriggerStay(Collider Collider) {
        if (Collider.gameObject.CompareTag("Water")) {
            // The player can't sink lower than 1 unit below the water object's position and is put
            // back at that height.
            if (transform.position.y <= Collider.gameObject.transform.position.y - 1f) {
                transform.position = new Vector3(transform.position.x, Collider.gameObject.transform.position.y - 1f, transform.position.z);
            }
        }
    }

    void OnCollisionStay(Collision collisionInfo)
    {
        if (collisionInfo.gameObject.CompareTag("Floor"))
        {
            Grounded = true;
        }
    }

    float CalculateJumpVerticalSpeed()
    {
        // v = sqrt(2gh) reaches JumpHeight: with JumpHeight 2 and gravity -9.81 this gives
        // sqrt(39.24) ≈ 6.26.
        return Mathf.Sqrt(2 * JumpHeight * -Physics.gravity.y);
    }

    /// <summary>
    /// Speed_f is 0 when idle, 1 while Fire3 is fully pressed and 0.5 otherwise.
    /// </summary>
    void PlayerAnimator(){
        if (TargetVelocity == new Vector3(0,0,0)){
            Animator.SetFloat ("Speed_f", 0f);
        }else if (Input.GetAxis("Fire3") == 1f){
            Animator.SetFloat ("Speed_f", 1);
        }else{
            Animator.SetFloat ("Speed_f", .5f);
        }
    }

    void DoRaycast() {
        RaycastHit Hit;
        // Casts forward from the main camera up to interactionDistance, hitting only layers in
        // CastLayers.
        if (Physics.Raycast(Camera.main.transform.position, Camera.main.transform.forward, out Hit, interactionDistance, CastLayers)) {
            // Clears Targeted flags on the old target before CachedHit is pointed at the new
            // object; DoControl only runs when something is hit.
            ResetCachedHit(Hit);
            CachedHit.Set(Hit.transform.gameObject);
            if (CachedHit.Object) {
                if (CachedHit.Item) {
                }
                if (HoldObj) {
                    if (CachedHit.Interactable) {
                    }
                }
            }
            else if (CachedHit.NPC) {

            }
            else if (CachedHit.Location) {

            }
            DoControl();
        }
        else {
            // On a miss the old target is untargeted and the LMB and ACTION prompts are cleared;
            // RMB is left to DoScan.
            ResetCachedHit();
            LMB = string.Empty;
            ACTION = string.Empty;
        }
    }

    /// <summary>
    /// Resets only when the ray has moved to a different object, so a steady aim keeps its flags.
    /// </summary>
    void ResetCachedHit(RaycastHit Hit) {
        if (CachedHit.GameObject != null) {
            if (CachedHit.GameObject != Hit.transform.gameObject) {
                DoResetCachedHit();
            }
        }
        else {

        }
    }

    void ResetCachedHit() {
        if (CachedHit.GameObject != null) {
            DoResetCachedHit();
        }
    }

    /// <summary>
    /// Undoes targeting on whichever of item, interactable and location the cached hit holds.
    /// </summary>
    void DoResetCachedHit() {
        if (CachedHit.Item) {
            CachedHit.Item.Targeted = false;
        }
        if (CachedHit.Interactable) {
            CachedHit.Interactable.Targeted = false;
        }
        if (CachedHit.Location) {
            CachedHit.Location.Targeted = false;
        }
    }

    /// <summary>
    /// Checked in order: item, button, interactable, NPC, then build location only while building;
    /// the first match sets the prompt.
    /// </summary>
    void DoScan() {
        if (CachedHit.Item) {
            LMB = "Pickup";
        }
        else if (CachedHit.Button) {
            LMB = "Click";
        }
        else if (CachedHit.Interactable) {
            // A computer gets only the ORDER action; other interactables get Put and Fetch.
            if (CachedHit.Object.GetComponent<Computer>()) {
                ACTION = "ORDER";
            }
            else {
                LMB = "Put"; ACTION = "Fetch";
            }
        }
        else if (CachedHit.NPC) {
            LMB = "Talk";

            if (CachedHit.NPC.IsOrdering()) {
                ACTION = "Force accept order";
            }
        }
        else if (CachedHit.Location && GM.State.Building) {
            LMB = "Build";
        }
        else {

        }

        if (HoldObj) {
            RMB = "Drop / Throw [Hold]";
        }
        else {
            RMB = string.Empty;
        }
    }

    void DoControl() {
        // Left click acts on the first match in order: item, button, interactable, NPC, build
        // location. Item and NPC clicks are throttled by interactDelay.
        if (Input.GetButtonDown("Fire1")) {
            if (CachedHit.Item && !InteractLocked){
                StartCoroutine(interactDelay());
                if (HoldObj){
                    // When something is held and the targeted item is also a button, it is clicked
                    // instead of picked up.
                    if (CachedHit.Button){
                        CachedHit.Button.Click();
                    }else{
                        CachedHit.Object.Get(gameObject);
                    }
                }else{
                    CachedHit.Object.Get(gameObject);
                }
            }else if (CachedHit.Button){
                CachedHit.Button.Click();
            }else if (CachedHit.Interactable){
                if (HoldObj){
                    // The held object is handed to the interactable; an empty-handed click raises
                    // a notification unless the target is a computer.
                    HoldObj.GetComponent<BeansObject>().Get(CachedHit.GameObject);
                }else{
                    if (!CachedHit.Object.GetComponent<Computer>()){
                        GameController.DoNotification(new Notification("Tried to interact without an holdobj", NotificationType.System, 5f));
                    }
                }
            }else if (CachedHit.NPC && !InteractLocked) {  
                StartCoroutine(interactDelay());
                print("Talking");
                CachedHit.NPC.Talk();
            }else if (CachedHit.Location && HoldObj) {
                // Building consumes the held object except in creative mode.
                HoldObj.GetComponent<Buildable>().Build(CachedHit.Location);
                if (!GM.State.Creative) {
                    Destroy(HoldObj);
                }
            }
        }
        // Use fetches from an interactable with empty hands or triggers an NPC action. Outside
        // stable mode it turns a machine or furniture back into a package and hands that to the
        // player.
        if (Input.GetButtonDown("Use")) {
            if (CachedHit.Interactable) {
                if (!HoldObj) {
                    CachedHit.Interactable.Fetch(gameObject);
                }
            }
            else if (CachedHit.NPC) {
                CachedHit.NPC.Action();
            }
            else if (CachedHit.Machine || CachedHit.Furniture) {
                if (!GM.Game.Stable) {
                    GameObject Pickup = CachedHit.Object.DeBuild();
                    if (!Pickup) {
                        GameController.DoNotification(new Notification("No package - Interaction failed", NotificationType.System, 5f));
                    }
                    else {
                        Pickup.GetComponent<BeansObject>().Get(gameObject);
                    }

                }
            }
        }

        // Each frame with scroll input moves the held object 0.1 nearer or farther, and
        // HoldDistance stays between 0.5 and 1.8.
        if (Input.GetAxis("Mouse ScrollWheel") > 0f) {
            HoldDistance += .1f;
        }
        if (Input.GetAxis("Mouse ScrollWheel") < 0f) {
            HoldDistance -= .1f;
        }
        HoldDistance = Mathf.Clamp(HoldDistance, .5f, 1.8f);
    }
}
