/*
 * Manages one build location with three slots (ground, table and wall) and an NPC spot. Build, run
 * at start, finds the GameController, sets marker visibility from the debug flag, recreates any
 * items recorded in Location and applies the orientation. In building mode, Update shows the
 * marker of the slot that fits the chosen build type, and it hides the markers when building ends.
 * AddGround, AddTable and AddWall instantiate catalog objects under this transform and record them
 * in Location, and the Remove methods destroy them and clear the record. NPCs reserve the spot
 * through NPCBook and free it with NPCLeave.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LocationController : MonoBehaviour
{
    /// <summary>
    /// This is the record of the spot: the item in each slot, its stats, the zone and the
    /// orientation. The Is*Empty checks read this record, not the spawned objects.
    /// </summary>
    public Location Location;
    [Header("Connections")]
    public GameObject Ground;
    public GameObject Table;
    public GameObject Wall;
    /// <summary>
    /// These hold the spawned instance for each slot and are used by the Remove methods and
    /// GetItem; the Add methods set them alongside the Location record.
    /// </summary>
    public GameObject GroundObject;
    public GameObject TableObject;
    public GameObject WallObject;
    public GameObject NPCLocation;
    public GameObject NPCWallLocation;
    public GameController GM;

    [Header("State")]
    public bool Targeted;
    public BuildType TargetType;
    public bool NPCReserved;
    public bool NPCIsThere;
    public NPC NPCUser;
    /// <summary>
    /// This latch makes Update judge the markers once per building session; it clears one frame
    /// after building ends.
    /// </summary>
    public bool IsRendering = false;

    private void Update()
    {
        if (GM.State.Building)
        {
            // The build type is copied every frame, but the markers are decided only once per
            // latch.
            TargetType = GM.State.BuildType;

            if (TargetType != BuildType.None)
            {
                // IsRendering is set below whatever the outcome, so a spot that shows no marker is
                // not checked again until the latch clears.
                if (IsRendering || !IsValid(GM.State.BuildZones))
                {
                    //Already showing renderer, or zone isn't suited
                    return;
                }

                if (TargetType == BuildType.Ground)
                {
                    if (IsGroundEmpty())
                    {
                        SetRenderer(Ground, true, Targeted);
                    }
                }
                else if (TargetType == BuildType.Table)
                {
                    // A table item needs a ground item under it, so the marker shows only when the
                    // ground is occupied and the table slot is empty.
                    if (IsTableEmpty() && !IsGroundEmpty())
                    {
                        SetRenderer(Table, true, Targeted);
                    }
                }
                else if (TargetType == BuildType.Wall)
                {
                    if (IsWallEmpty())
                    {
                        SetRenderer(Wall, true, Targeted);
                    }
                }

                IsRendering = true;
            }
        }
        else
        {
            if (IsRendering)
            {
                TargetType = GM.State.BuildType;

                // Markers are hidden only once BuildType is also None. UnsetRenderers waits one
                // frame before hiding them and clearing the latch.
                if (TargetType == BuildType.None)
                {
                    StartCoroutine(UnsetRenderers());
                }
            }
        }        
    }

    IEnumerator UnsetRenderers()
    {
        yield return null;
        // All three slot markers are hidden, while the NPC markers set in Build are left as they
        // are.
        SetRenderer(Ground, false, false);
        SetRenderer(Table, false, false);
        SetRenderer(Wall, false, false);
        IsRendering = false;
    }

    /// <summary>
    /// Make Build Locations visible on start
    /// </summary>
    public void Build()
    {
        // GM must be assigned here before Update or any Add method runs, because they all read
        // GM.State.
        GM = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();

        SetRenderer(Ground, GM.State.DebugBuildLocations, false);
        SetRenderer(Table, GM.State.DebugBuildLocations, false);
        SetRenderer(Wall, GM.State.DebugBuildLocations, false);
        SetRenderer(NPCLocation, GM.State.DebugBuildLocations, false);
        SetRenderer(NPCWallLocation, GM.State.DebugBuildLocations, false);

        //Add Objects
        if(Location.GroundItem != GroundItemEnum.Empty)
        {
            // The Add methods reach this point with Location already naming the item, so their
            // empty check fails. They rely on GM.State.Init to pass, which also keeps them from
            // rewriting Location.
            AddGround(Location.GroundItem, Location.GroundStats);
        }

        if(Location.TableItem != TableItemEnum.Empty)
        {
            AddTable(Location.TableItem, Location.TableStats);
        }

        if(Location.WallItem != WallItemEnum.Empty)
        {
            AddWall(Location.WallItem, Location.WallStats);
        }

        // This also runs when every slot is empty, because otherwise only the Add methods set the
        // orientation.
        SetOrientation();
    }

    void SetOrientation()
    {
        // The headings map to yaw 0, 90, 180 and 270 degrees; any other value leaves the rotation
        // as it was.
        if(Location.Orientation == OrientationEnum.North)
        {
            transform.eulerAngles = new Vector3(0, 0, 0);
        }else if (Location.Orientation == OrientationEnum.East)
        {
            transform.eulerAngles = new Vector3(0, 90, 0);
        }
        else if (Location.Orientation == OrientationEnum.South)
        {
            transform.eulerAngles = new Vector3(0, 180, 0);
        }
        else if (Location.Orientation == OrientationEnum.West)
        {
            transform.eulerAngles = new Vector3(0, 270, 0);
        }
    }

    void UnsetOrientation()
    {
        transform.eulerAngles = new Vector3(0, 0, 0);
    }

    /// <summary>
    /// Set the visibility of the debug renderers and the colliders, so the raycast can still pick it up
    /// </summary>
    public void SetRenderer(GameObject BuildLocation, bool Enable, bool Selected = false)
    {
        // Both components are required, because a BuildLocation without a MeshRenderer or
        // MeshCollider makes this throw.
        var Renderer = BuildLocation.GetComponent<MeshRenderer>();
        var Collider = BuildLocation.GetComponent<MeshCollider>();

        if (Enable)
        {
            Renderer.enabled = true;
            Collider.enabled = true;

            // Alpha is 1 when selected and 0 otherwise, and the RGB is kept from the renderer's
            // material.
            if (Selected)
            {
                Renderer.sharedMaterial.color = new Color(Renderer.material.color.r, Renderer.material.color.g, Renderer.material.color.b, 1);
            }
            else
            {
                Renderer.sharedMaterial.color = new Color(Renderer.material.color.r, Renderer.material.color.g, Renderer.material.color.b, 0);
            }
        }
        else
        {
            Renderer.enabled = false;
            Collider.enabled = false;
            // Hiding a marker also drops its selection.
            Targeted = false;
        }
    }

    /// <summary>
    /// Spawn Item at Build Location
    /// </summary>
    /// <param name="ItemName"></param>
    public void SpawnItem(ItemEnum ItemName)
    {
        //Get GO from Catalog
        GameObject GO = GM.Catalog.GetItem(ItemName);

        // The offset is added along world axes and the item spawns with identity rotation, so the
        // spot's orientation does not affect where it appears.
        var pos = Location.GetPosition() + new Vector3(-0.5f, 1.2f, 0.5f);

        //Instantiate Item
        var NewItem = Instantiate(GO, pos, Quaternion.identity);

        //Set Stats
        NewItem.GetComponent<Item>().ItemName = ItemName;
        // Stats are taken from Copy() of the catalog stats rather than from the catalog entry
        // itself.
        NewItem.GetComponent<Item>().Stats = GM.Catalog.GetItemStats(ItemName).Copy();
    }

    IEnumerator SpawnItems()
    {
        // Example: Contents 3 spawns three items at 0, 0.25 and 0.5 seconds, and Contents of 0 or
        // less spawns none.
        for(var i = 0; i < Location.GroundStats.Contents;i++)
        {
            SpawnItem(Location.GroundStats.Item);
            yield return new WaitForSeconds(.25f);
        }
    }

    public void AddGround(GroundItemEnum ObjectName, LocationStat ObjectStats)
    {
        // The Init bypass lets Build recreate an item that Location already records.
        if (IsGroundEmpty() || GM.State.Init)
        {
            // Rotation is zeroed so the new object is placed and parented in an unrotated frame,
            // and SetOrientation below then turns it along with this transform.
            UnsetOrientation();
            CatGroundItem Ground = GM.Catalog.GetGroundItem(ObjectName);

            if (Ground == null)
            {
                GameController.DoNotification(new Notification("GroundItem not in catalog", NotificationType.System, 5, 0.8f));
                return;
            }

            // The zone rule applies only outside Init, so recorded items are restored wherever
            // they stand.
            if (GM.State.Init == false && IsValid(Ground.Zones) == false)
            {
                return;
            }

            // The object is placed at the location's position with identity rotation, and it gets
            // its heading only from the later SetOrientation.
            var NewObject = Instantiate(Ground.Objects.Object, Location.GetPosition(), Quaternion.identity);

            var Controller = NewObject.GetComponent<BeansObject>();

            // Parenting keeps the world position, so turning this transform afterwards rotates the
            // object around the spot.
            NewObject.transform.parent = this.transform;
            GroundObject = NewObject;

            // Ground items look for a BeansObject only on the root object, unlike table and wall
            // items.
            if (Controller){
                Controller.Location = this;
                Controller.BuildStats = ObjectStats;
                Controller.GroundItem = Ground;
                
            }
                

            GM.Catalog.SetMaterial(NewObject, ObjectStats.Material);

            // Location is rewritten only for new builds, because during Init it already holds
            // these values.
            if (!GM.State.Init)
            {
                Location.GroundItem = ObjectName;
                Location.GroundStats = ObjectStats;
            }

            SetRenderer(this.Ground, false);

            SetOrientation();


            // This reads the recorded stats, so during Init the saved Item and Contents decide
            // what spawns.
            if (Location.GroundStats.Item != ItemEnum.Empty)
            {
                //Spawn Items
                StartCoroutine(SpawnItems());
            }
        }
        else
        {
            GameController.DoNotification(new Notification("There is already something on the ground", NotificationType.Message, 5, 0.8f));
        }
    }

    public void AddTable(TableItemEnum ObjectName, LocationStat ObjectStats)
    {
        if(IsTableEmpty() || GM.State.Init)
        {
            UnsetOrientation();
            CatTableItem Table = GM.Catalog.GetTableItem(ObjectName);

            if(Table == null)
            {
                GameController.DoNotification(new Notification("Tableitem not in catalog", NotificationType.System, 5, 0.8f));
                return;
            }

            if (GM.State.Init == false && IsValid(Table.Zones) == false)
            {
                return;
            }

            var NewObject = Instantiate(Table.Objects.Object, Location.GetPosition(), Quaternion.identity);

            var Controller = NewObject.GetComponent<BeansObject>();

            // When the root has no BeansObject, the first one among its children is used.
            if (!Controller)
            {
                Controller = NewObject.GetComponentInChildren<BeansObject>();
            }

            if (Controller)
            {
                Controller.Location = this;
                Controller.BuildStats = ObjectStats;
                Controller.TableItem = Table;
                // Of the three Add methods, only this table path calls the controller's Start
                // directly, after its fields are set.
                Controller.Start();
            }

            NewObject.transform.parent = this.transform;
            TableObject = NewObject;

            GM.Catalog.SetMaterial(NewObject, ObjectStats.Material);

            if (GM.State.Init == false)
            {
                Location.TableItem = ObjectName;
                Location.TableStats = ObjectStats;
            }

            SetRenderer(this.Table, false);

            SetOrientation();
        }
        else 
        {
            GameController.DoNotification(new Notification("There is already something on the table", NotificationType.Message, 5, 0.8f));
        }
    }

    public void AddWall(WallItemEnum ObjectName, LocationStat ObjectStats)
    {
        if (IsWallEmpty() || GM.State.Init)
        {
            UnsetOrientation();
            CatWallItem Wall = GM.Catalog.GetWallItem(ObjectName);

            if (Wall == null)
            {
                GameController.DoNotification(new Notification("WallItem not in catalog", NotificationType.System, 5, 0.8f));
                return;
            }

            if (GM.State.Init == false && IsValid(Wall.Zones) == false)
            {
                return;
            }

            var NewObject = Instantiate(Wall.Objects.Object, Location.GetPosition(), Quaternion.identity);

            var Controller = NewObject.GetComponent<BeansObject>();

            if (!Controller)
            {
                Controller = NewObject.GetComponentInChildren<BeansObject>();
            }

            if (Controller)
            {
                Controller.Location = this;
                Controller.BuildStats = ObjectStats;
                Controller.WallItem = Wall;
            }

            NewObject.transform.parent = transform;
            WallObject = NewObject;

            GM.Catalog.SetMaterial(NewObject, ObjectStats.Material);

            if (GM.State.Init == false)
            {
                Location.WallItem = ObjectName;
                Location.WallStats = ObjectStats;
            }

            SetRenderer(this.Wall, false);

            SetOrientation();
        }
        else
        {
            GameController.DoNotification(new Notification("There is already something on the Wall", NotificationType.Message, 5, 0.8f));
        }
    }

    bool IsValid(ZoneLimits Zones)
    {
        // This is a linear scan of the allowed zones, so an empty list allows nothing.
        foreach (ZoneNameEnum Zone in Zones.Allowed)
        {
            if(Zone == Location.Zone)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Remove Ground item from the location
    /// </summary>
    /// <returns></returns>
    public bool RemoveGround()
    {
        if(!IsGroundEmpty())
        {
            // The ground item can only be removed when the table and wall slots are both empty.
            if(IsTopEmpty())
            {
                // Unity destroys the object at the end of the frame, but the reference and the
                // record are cleared at once, so checks later in the same frame see an empty slot.
                Destroy(GroundObject);
                GroundObject = null;
                // Only the item name is cleared, so GroundStats keeps its old values until the
                // next AddGround.
                Location.GroundItem = GroundItemEnum.Empty;
                return true;
            }
            else
            {
                GameController.DoNotification(new Notification("Cannot be removed", NotificationType.Message, 5, 0.8f));
            }
        }
        else
        {
            GameController.DoNotification(new Notification("You are removing something that isn't there", NotificationType.Message, 5, 0.8f));
        }

        
        return false;
    }

    /// <summary>
    /// Remove Table Item from the location
    /// </summary>
    /// <returns></returns>
    public bool RemoveTable()
    {
        if (!IsTableEmpty())
        {
            
            // Table and wall removal has no dependency check.
            Destroy(TableObject);
            TableObject = null;
            Location.TableItem = TableItemEnum.Empty;
            return true;
        }
        else
        {
            GameController.DoNotification(new Notification("You are removing something that isn't there", NotificationType.Message, 5, 0.8f));
        }

        return false;
    }

    /// <summary>
    /// Remove Wall Item from the location
    /// </summary>
    /// <returns></returns>
    public bool RemoveWall()
    {
        if (!IsWallEmpty())
        {        
            Destroy(WallObject);
            WallObject = null;
            Location.WallItem = WallItemEnum.Empty;
            return true;
        }
        else
        {
            GameController.DoNotification(new Notification("You are removing something that isn't there", NotificationType.Message, 5, 0.8f));
        }

        return false;
    }

    /// <summary>
    /// Retrun true when the Ground ground build location is empty
    /// </summary>
    /// <returns></returns>
    public bool IsGroundEmpty()
    {
        return Location.GroundItem == GroundItemEnum.Empty;
    }

    /// <summary>
    /// Retrun True when the Table build location is empty
    /// </summary>
    /// <returns></returns>
    public bool IsTableEmpty()
    {
        return Location.TableItem == TableItemEnum.Empty;
    }

    /// <summary>
    /// Retrun True when the Wall build location is empty
    /// </summary>
    /// <returns></returns>
    public bool IsWallEmpty()
    {
        return Location.WallItem == WallItemEnum.Empty;
    }

    /// <summary>
    /// Return True when both Table or Wall is Empty
    /// </summary>
    /// <returns></returns>
    public bool IsTopEmpty()
    {
        if(IsWallEmpty() && IsTableEmpty())
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Reserve the Spawn
    /// </summary>
    /// <returns></returns>
    public bool NPCBook(NPC NPC)
    {
        // The first booking wins, and a second call fails even for the NPC that already holds the
        // spot.
        if (!NPCReserved)
        {
            NPCReserved = true;
            NPCUser = NPC;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Leave spawn
    /// </summary>
    public void NPCLeave()
    {
        // This expects a prior successful NPCBook, because NPCUser is dereferenced without a
        // check.
        NPCUser.LeaveLocation();
        NPCUser = null;
        NPCReserved = false;
    }
    
    public GameObject GetItem(BuildType Location)
    {
        // Any other BuildType, None included, returns null.
        switch (Location)
        {
            case BuildType.Ground:
                return CheckLocationForItem(GroundObject);
            case BuildType.Table:
                return CheckLocationForItem(TableObject);
            case BuildType.Wall:
                return CheckLocationForItem(WallObject);          
        }

        return null;
    }


    /// <summary>
    /// Returns the item at the object's first interaction point, or null, also for an empty slot.
    /// Throws if the Interactable has no points.
    /// </summary>
    GameObject CheckLocationForItem(GameObject ParentObj)
       {
        //Get first point, then see if there is an item there.
        if (!ParentObj)
        {
            return null;
        }
        else if (ParentObj.GetComponent<Interactable>())
        {
            return ParentObj.GetComponent<Interactable>().Pointz[0].GetComponent<Point>().Item;
        }
        else if (ParentObj.GetComponentInChildren<Interactable>())
        {
            // The fallback finds an Interactable below the root, for objects whose controller sits
            // on a child.
            return ParentObj.GetComponentInChildren<Interactable>().Pointz[0].GetComponent<Point>().Item;
        }
        else {
            return null;
        }
        

    }
}
