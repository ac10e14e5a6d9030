/*
 * Each frame, pins an assigned Item to this point when LockPosition is set, making its collider a
 * trigger and locking its rotation, and deactivates the Item when HideItem is set.
 */
using UnityEngine.Events;
using UnityEngine;

public class Point : MonoBehaviour
{

    [Header("Settings")]
    public bool LockPosition;
    public bool HideItem;

    [Header("Connections")]
    public BeansObject Master;
    public GameObject Item;

    void Update() {
        if (Item) {
            if (LockPosition) {
                Item.GetComponent<Collider>().isTrigger = true;
                Item.transform.position = transform.position;
                Item.GetComponent<Item>().LockRotation();
            }
            if (HideItem) {
                Item.SetActive(false);
            }
        }
    }
}
