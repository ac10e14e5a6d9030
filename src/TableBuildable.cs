/*
 * Table variant of Buildable: on placement it registers a table with the location, or posts a
 * notification when the zone is invalid.
 */
using UnityEngine;

/// <summary>
/// Buildable table, added to the location when built in a valid zone.
/// </summary>
public class TableBuildable : Buildable
{
    public override void Start()
    {
        base.Start();
        BuildType = BuildType.Table;
        // Swaps the inspector item for the catalog entry with the same name, so later calls use
        // catalog data.
        TableItem = GM.Catalog.GetTableItem(TableItem.ItemName);
    }

    override public void Build(LocationController Location)
    {
        base.Build(Location);
        // CanBuild is read after base.Build runs.
        if (CanBuild)
        {
            Location.AddTable(TableItem.ItemName, BuildStats);
        }
        else
        {
            GameController.DoNotification(new Notification("Couldn't build, wrong zone", NotificationType.Message, 5f, 0.8f));
        }
    }

    override public void SetGMBuild()
    {
        base.SetGMBuild();
        // Restricts valid build zones to the ones listed on this table item.
        GM.State.BuildZones = TableItem.Zones;
    }
}
