/*
 * Collects ordered items as pairs of catalog objects and optional stats.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine;

[Serializable]
public class ShippingOrder
{
    List<ShippingItem> Items;

    public ShippingOrder() {
        Items = new List<ShippingItem>();
    }

    /// <summary>
    /// Returns each item's catalog Object in list order, one entry per item.
    /// </summary>
    public GameObject[] GetObjects() {
        GameObject[] Objects = new GameObject[Items.Count];
        for (int i = 0; i < Objects.Length; i++) {
            Objects[i] = Items[i].Objects.Object;
        }
        return Objects;
    }

    /// <summary>
    /// Returns a new array, so changing it leaves the order's list unchanged.
    /// </summary>
    public ShippingItem[] GetItems() {
        return Items.ToArray();
    }

    public void AddToOrder(GeneralizedItem Item) {
        Items.Add(new ShippingItem(Item.Objects, Item.Stats));
    }
}

[Serializable]
public class ShippingItem
{
    public CatItemObjects Objects;
    public ItemStats Stats;

    /// <summary>
    /// Stats may be left null.
    /// </summary>
    public ShippingItem(CatItemObjects Objects, ItemStats Stats = null) {
        this.Objects = Objects;
        this.Stats = Stats;
    }
}
