/*
 * Every 10 seconds, takes the next queued shipping order if no delivery is underway. It builds a
 * bag for the order at y = -20, then moves the bag into the store 30 seconds later with a
 * notification. The Delivering flag keeps to one delivery at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShippingController : MonoBehaviour {
    Catalog Catalog;
    bool Delivering;
    // Start is called before the first frame update
    void Start() {
        Catalog = GetComponent<GameController>().Catalog;
        InvokeRepeating("DoShipping", 0, 10);
    }

    void DoShipping() {
        if (GameController.ShippingOrderList.Count > 0 && !Delivering) {
            Ship(GameController.ShippingOrderList.Dequeue());
        }
    }

    void Ship(ShippingOrder Order) {
        print("Makin bags");
        // The bag stays at this spawn position until ShipToStore moves it.
        GameObject Box = Instantiate(Catalog.Master.Bag, new Vector3(0, -20, 0), Quaternion.identity);
        Box.GetComponent<BagInteractable>().MakeFromOrder(Order);
        StartCoroutine(ShipToStore(Box));
    }

    IEnumerator ShipToStore(GameObject Box) {
        // The flag is set before the first yield, so orders queued during the wait stay in the
        // list for a later DoShipping tick.
        Delivering = true;
        yield return new WaitForSeconds(30);
        Delivering = false;
        Box.transform.position = new Vector3(-1.5f, 1.6f, 1.85f);
        GameController.DoNotification(new Notification("Order Arrived", NotificationType.Message, 5, 0.8f));
    }
}
