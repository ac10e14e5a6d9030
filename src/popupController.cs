/*
 * Shows a customer's order as small item models under this panel. ShowOrder activates the panel
 * and, for each order item, spawns either the catalog cup with the ordered liquid or the catalog
 * item matching the food's name. SetItem freezes each copy, flags it as a popup, tags it PopupItem
 * and places it through GetPosition, which gives out the four corner spots in turn. Hide destroys
 * the copies, resets the spot counter and deactivates the panel; ShowOrder does not clear first,
 * so a second call without Hide adds to the existing items.
 */
using UnityEngine;

public class popupController : MonoBehaviour {
    private GameController GM;
    public GameObject Indicator;
    public Material matGreen;
    public Material matOrange;
    public Material matRed;

    private CatItem CupItem;

    private int ItemCount = 0;

    private void Awake () {
        GM = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();

        // The cup catalog entry is looked up once here and reused for every drink.
        CupItem = GM.Catalog.GetCatItem(ItemEnum.Cup);
    }

    public void ShowOrder (CustomerOrder Order) {
        gameObject.SetActive(true);

        foreach(var OrderItem in Order.OrderItems) {
            if (OrderItem.IsDrink) {
                //If it's a drink we want to show a cup with the liquid inside.
                GameObject CupObj = SetItem(CupItem);

                //Now that we've set the cup we can specify the liquid.
                CupNormal Cup = CupObj.GetComponent<CupNormal>();
                // SetItem returns the spawned copy, so the liquid is set on that instance and not
                // on the catalog prefab.
                Cup.CurrentLiquid = OrderItem.Liquid;
            } else {
                //If this is food we want to show whatever food item the customer ordered.
                SetItem(GM.Catalog.GetCatItem(OrderItem.Name));
            }
        }
    }

    private GameObject SetItem (CatItem catItem) {
        // The prefab must carry a Rigidbody, a Collider and an Item, or the following lines throw.
        GameObject NewItem = Instantiate(catItem.Object, gameObject.transform);
        NewItem.GetComponent<Rigidbody>().useGravity = false;
        NewItem.GetComponent<Rigidbody>().isKinematic = true;
        NewItem.GetComponent<Collider>().enabled = false;
        NewItem.GetComponent<Item>().IsPopup = true;
        NewItem.tag = "PopupItem";
        // The position is local to the panel, so the spots move with it.
        NewItem.transform.localPosition = GetPosition(catItem.PopupOffset);
        NewItem.transform.localRotation = Quaternion.Euler(catItem.PopupRotation);
        NewItem.transform.localScale = catItem.PopupScale;

        return NewItem;
    }

    private void ClearPanel () {
        //Clear up the cup/items in the panel.
        Item[] Items = GetComponentsInChildren<Item>();
        foreach(Item Item in Items) {
            GameObject.Destroy(Item.gameObject);
        }

        //Reset Count so items appear on the left again.
        ItemCount = 0;
    }

    /// <summary>
    /// With a zero offset, the first four items land at (0.25, 0.25, 0), (-0.25, 0.25, 0), (0.25,
    /// -0.25, 0) and (-0.25, -0.25, 0). From the fifth item on, the default branch places each one
    /// at (-0.029, 0.246, 0.07) plus its offset.
    /// </summary>
    private Vector3 GetPosition (Vector3 Offset) {
        switch (ItemCount) {
            case 0:
                ItemCount++;
                Offset = new Vector3(0.25f, 0.25f, 0) + Offset;
                return Offset;

            case 1:
                ItemCount++;
                Offset = new Vector3(-0.25f, 0.25f, 0) + Offset;
                return Offset;

            case 2:
                ItemCount++;
                Offset = new Vector3(0.25f, -0.25f, 0) + Offset;
                return Offset;
            case 3:
                ItemCount++;
                Offset = new Vector3(-0.25f, -0.25f, 0) + Offset;
                return Offset;

            default:
                if (ItemCount == 0) {
                    ItemCount++;
                    Offset = new Vector3(0.264f, 0.082f, 0) + Offset;
                    return Offset;
                } else {
                    ItemCount++;
                    Offset = new Vector3(-0.029f, 0.246f, 0.07f) + Offset;
                    return Offset;
                }
        }
    }

    /// <summary>
    /// Clearing runs before deactivation so the next ShowOrder starts with an empty panel and
    /// ItemCount 0.
    /// </summary>
    public void Hide () {
        ClearPanel();

        gameObject.SetActive(false);
    }
}
