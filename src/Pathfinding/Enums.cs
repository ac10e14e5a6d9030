using System.Collections.Generic;
using UnityEngine;

#region DRM
/// <summary>
/// Unity serializes enum fields by integer value, so inserting or reordering members in any enum
/// here shifts what existing scenes and prefabs hold.
/// </summary>
public enum BuildType {
    None,
    Ground,
    Table,
    Wall
}

public enum ButtonType {
    Nothing,
    Power,
    Start,
    Increase,
    Decrease,
    Screen,
    Tab,
    Door
}

public enum ComputerState {
    Off,
    Mail,
    Shop,
    Twitch
}

public enum ConnectionType {
    Connection,
    ModifyNode
}

/* Customer's States are:

Spawned,
New, - entering store
Ordering, - went to order
Waiting, - at the Barista station
Received, - at the Barista station
Consuming, - at the Barista station
Leaving, - going back home
Dead
*/
public enum CustomerState {
    Spawned, New, Ordering, Waiting, Received, Consuming, Leaving, Dead
}

public enum DRMType {
    None, Steam, Itch
}

public enum Emotions {
    Default, Happy, Sad, Angry
}

public delegate Vector3[] GetNextTargetDelegate(Pathfinding.Path p, Vector3 currentPosition);

public enum GraphDebugMode {
    Areas,
    G,
    H,
    F,
    Penalty,
    Connections,
    Tags,
}

//The threading behaviour of some updates to the graphs.
//Some graphs (currently only recast graph) can handle
//updating some areas of the graph on a second thread.
//This enum is an option for all GUO-compatible updates that allows
//control over if and when to do so.
public enum GraphUpdateThreading {
    UnityThread,
    SeparateThread,
    SeparateAndUnityInit
}

/// <summary>
/// Empty is member 0, so a field of this type that was never assigned reads as Empty. The same
/// holds for the other item enums below.
/// </summary>
public enum GroundItemEnum {
    Empty, Oven, Bar, Table, Block, ItemContainer
}

public enum Heuristic {
    Manhattan,
    DiagonalManhattan,
    Euclidean,
    None
}

public enum ItemEnum {
    Empty, Apple, Cup, ServeTab, Cookie, Bag, BeanBag, MilkCarton
}

public enum LiquidEnum {
    Empty, Coffee, Espresso, Capuccino, CafeAuLait
}

public enum LocationType {
    Order, Consume
}

public enum MachineState {
    Off, Ready, Working, Error, Done
}


public delegate void NodeDelegate(Pathfinding.GraphNode node);

/// <summary>
/// ShippingController raises delivery notices as Message.
/// </summary>
public enum NotificationType {
    Message, Alert, System
}

public delegate void OnGraphDelegate(Pathfinding.NavGraph graph);

public delegate void OnPathDelegate(Pathfinding.Path p);

public delegate void OnScanDelegate(AstarPath script);

public delegate void OnScanStatus(Pathfinding.Progress progress);

public enum OrientationEnum {
    North, East, South, West
}

public enum PathCompleteState {
    NotCalculated,
    Error,
    Complete,
    Partial,
}

//Admittedly, a lot of different 'levels' of debugging here.
public enum PathLog {
    None,
    Normal,
    Heavy,
    InGame,
    OnlyErrors
}

public enum PathState {
    Created,
    PathQueue,
    Processing,
    ReturnQueue,
    Returned
}

public enum PatternLocations {
    Home, Town, Off, Bed, Waking, Special
}

/// <summary>
/// UIPlayerPref uses each member's name as its PlayerPrefs key. Renaming a member means values
/// saved under the old name are no longer found.
/// </summary>
public enum Prefs {
    Music, SFX, FOV, ShowControls, InvertY, SensContr, SensMouse
}

#region Resources
/// <summary>
/// Beans and Milk sit in swapped positions compared with ResourceMaterialEnum, so an integer cast
/// between the two enums gives the wrong resource.
/// </summary>
public enum ResourceEnum {
    None, Milk, Beans
}

public enum ResourceMaterialEnum {
    Default, Beans, Milk
}
#endregion
public enum SoundType {
    Pickup, Place, Drop, Break, Running, Error
}

public enum TableItemEnum {
    Empty, CoffeeMachine, Computer, MilkStirrer, Cutting
}

/// <summary>
/// The values are explicit, ascending and not contiguous. Casting an int yields a named member only
/// at these exact numbers, and ordering comparisons follow these values.
/// </summary>
public enum TimeType {
    Dawn = 14,
    Morning = 24,
    Midday = 38,
    Afternoon = 56,
    Dusk = 67,
    Evening = 75,
    Night = 80,
}

public enum WallItemEnum {
    Empty, Clock, BarTop, Dispenser, WallShelf
}

public enum Weekdays {
    Monday, Tuesday, Wednesday, Thursday, Friday, Saturday, Sunday
}

public enum ZoneNameEnum {
    Office, Kitchen, WorkBar, CustomerBar, Restaurant, Outside
}

#endregion

#region Pathfinding

namespace Pathfinding {
    /// <summary>Collider type for use with CharacterController</summary>
    public enum ColliderType {
        Sphere,
        Capsule,
        Ray
    }

    public delegate void GraphNodeDelegate(GraphNode node);

    public delegate bool GraphNodeDelegateCancelable(GraphNode node);//!< Graph node delegate with support for premature termination

    public enum HeuristicOptimizationMode {
        None,
        Random,
        RandomSpreadOut,
        Custom
    }

    public interface INavmesh {
        void GetNodes(GraphNodeDelegateCancelable del);
    }

    public interface IPathModifier {
        int Order { get; }
        void Apply(Path p);
        void PreProcess(Path p);
    }

    public interface IRaycastableGraph {
        bool Linecast(Vector3 start, Vector3 end);
        bool Linecast(Vector3 start, Vector3 end, GraphNode hint);
        bool Linecast(Vector3 start, Vector3 end, GraphNode hint, out GraphHitInfo hit);
        bool Linecast(Vector3 start, Vector3 end, GraphNode hint, out GraphHitInfo hit, List<GraphNode> trace);
    }

    public interface IUpdatableGraph {
        void UpdateArea(GraphUpdateObject o);
        void UpdateAreaInit(GraphUpdateObject o);
        GraphUpdateThreading CanUpdateAsync(GraphUpdateObject o);
    }

    public enum NumNeighbours {
        Four,
        Eight,
        Six
    }

    /// <summary>
    /// Direction along which to perform raycasts.
    /// </summary>
    public enum RayDirection {
        /// <summary>Raycast up and down</summary>
        Up,
        /// <summary>Raycast down only</summary>
        Down,
        /// <summary>Raycast in both directions</summary>
        Both
    }
}

#endregion

#region PathFinding.Util

namespace Pathfinding.Util {
    public interface IAstarPooledObject {
        void OnEnterPool();
    }
}

#endregion

#region UnityStandardAssets.ImageEffects

namespace UnityStandardAssets.ImageEffects {
    public enum BloomScreenBlendMode {
        /// <summary>
        /// Explicit values keep these members' integers fixed even if the order changes.
        /// </summary>
        Screen = 0,
        Add = 1,
    }

    public enum HDRBloomMode {
        Auto,
        On,
        Off,
    }

    public enum LensflareStyle34 {
        Ghosting = 0,
        Anamorphic = 1,
        Combined = 2,
    }

    public enum TweakMode34 {
        Basic = 0,
        Complex = 1,
    }
}

#endregion
