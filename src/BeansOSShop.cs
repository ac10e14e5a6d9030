/*
 * Builds a scrolling list of panels from the catalog's web items, lets the arrow keys move the
 * selection and change each panel's amount, and turns those amounts into a shipping order. Awake
 * reads the item list from the GameController's Catalog. Render fills ItemPanels, which DoControl
 * indexes, so Render has to run before input is handled. Order charges the summed total against
 * the game's money, adds each item once per unit, zeroes the panels and posts a notification.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BeansOSShop : MonoBehaviour
{
    private GameController GM;
    private Catalog Cat;

    /// <summary>
    /// Filled once in Awake; Render builds one panel per entry in the same order, so ItemPanels[i]
    /// shows WebstoreItems[i].
    /// </summary>
    private List<GeneralizedItem> WebstoreItems;

    [SerializeField]
    private int SelectedFrame = 0;

    public GameObject ItemPanel;
    public GameObject ScrollContent;

    private List<BeansOSShopItem> ItemPanels;

    private float ScreenStepSize = 0.02f;

    void Awake()
    {
        GM = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
        Cat = GM.Catalog;
        WebstoreItems = Cat.GetWebItems();
        ItemPanels = new List<BeansOSShopItem>();
    }

    public void DoControl()
    {
        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            // With 5 panels at index 4, Down gives Clamp(5, 0, 4) = 4, so the selection stops at
            // the last panel.
            SelectedFrame = Mathf.Clamp(SelectedFrame + 1, 0, ItemPanels.Count - 1);
            SetSelected(SelectedFrame);
        }

        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            SelectedFrame = Mathf.Clamp(SelectedFrame - 1, 0, ItemPanels.Count - 1);
            SetSelected(SelectedFrame);
        }

        // Left lowers the amount only while it is above zero, so amounts never go negative; Right
        // has no upper limit.
        if (Input.GetKeyDown(KeyCode.LeftArrow) && ItemPanels[SelectedFrame].Amount > 0)
        {
            ItemPanels[SelectedFrame].Amount--;
            ItemPanels[SelectedFrame].RefreshAmount();
        }

        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            ItemPanels[SelectedFrame].Amount++;
            ItemPanels[SelectedFrame].RefreshAmount();
        }
    }

    public void Render()
    {
        for(int i = 0; i < WebstoreItems.Count; i++)
        {
            GameObject Pnl =  Instantiate(ItemPanel);
            Pnl.transform.SetParent(ScrollContent.transform);
            Pnl.transform.localPosition = new Vector3(140.5f, 190f * i * -1,0); //a kind of magic, very important, DO NOT CHANGE
            // Each panel is 180 tall and the step between panels is 190, which leaves a 10-unit
            // gap.
            Pnl.GetComponent<RectTransform>().sizeDelta = new Vector2(-21,180);
            // Rotation and scale are reset after SetParent so the panel lines up with the scroll
            // content.
            Pnl.transform.localEulerAngles = Vector3.zero;
            Pnl.transform.localScale = Vector3.one;
            BeansOSShopItem Item = Pnl.GetComponent<BeansOSShopItem>();
            Item.SetPanel(WebstoreItems[i]);
            ItemPanels.Add(Item);
        }
        // Highlights the stored selection once the panels exist.
        SetSelected(SelectedFrame);
    }

    private void SetSelected(int Index)
    {
        // All highlights are cleared first, so only the chosen panel stays lit.
        foreach(BeansOSShopItem Panel in ItemPanels)
        {
            Panel.Selected(false);
        }

        ItemPanels[Index].Selected(true);
        float YPos = ItemPanels[Index].transform.localPosition.y;
        float YScrollPos = ScrollContent.transform.localPosition.y;
        // Both branches move the content to minus the panel's y. For example, a panel at -380 sets
        // the content y to 380.
        if(YPos < YScrollPos)
        {
            ScrollContent.transform.localPosition = new Vector3(ScrollContent.transform.localPosition.x, YPos * -1, ScrollContent.transform.localPosition.z);
        }
        else if(YPos + 180 > YScrollPos)
        {
            ScrollContent.transform.localPosition = new Vector3(ScrollContent.transform.localPosition.x, YPos * -1, ScrollContent.transform.localPosition.z);
        }
    }

    private int TotalOrderValue()
    {
        int value = 0;
        // Each panel adds its amount times its unit value.
        foreach(BeansOSShopItem item in ItemPanels)
        {
            value += item.GetOrderValue();
        }
        return value;
    }

    public void Order()
    {
        if (GM.Game.Status.Money >= TotalOrderValue())
        {
            GM.Game.Status.Money -= TotalOrderValue();

            ShippingOrder Order = new ShippingOrder();

            foreach (BeansOSShopItem item in ItemPanels)
            {
                // An amount of 3 adds the same item three times. Reset then zeroes the panel so it
                // does not count toward the next order.
                int amount = item.GetOrderAmount();
                for (int i = 0; i < amount; i++)
                {
                    Order.AddToOrder(item.GetItem());
                }
                item.Reset();
            }

            GameController.DoShippingOrder(Order);
            GameController.DoNotification(new Notification("Order placed", NotificationType.Message, 5, 0.8f));
        }
        else
        {
            // Nothing is charged or reset here, so the chosen amounts stay.
            GameController.DoNotification(new Notification("Not enough money", NotificationType.Message, 5, 0.8f));
        }
    }
}
