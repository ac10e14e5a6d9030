/*
 * One row of the shop list. It shows an item's name, unit price, chosen amount and line total, and
 * fades its image to mark selection. SetPanel has to run before RefreshAmount or GetOrderValue,
 * because both read the item's stats.
 */
using UnityEngine;
using UnityEngine.UI;

public class BeansOSShopItem : MonoBehaviour
{
    [SerializeField]
    private Image Panel;
    public Text TextName;
    public Text TextPrice;
    public Text TextAmount;
    public Text TextTotal;

    public int Amount;

    private GeneralizedItem Item;

    void Awake()
    {
        // Replaces any inspector value with the Image on this GameObject.
        Panel = GetComponent<Image>();
    }

    

    public void SetPanel(GeneralizedItem NewItem)
    {
        Item = NewItem;

        TextName.text = Item.ItemName;
        TextPrice.text = Item.Stats.Value.ToString();
        RefreshAmount();
    }

    public void Reset()
    {
        Amount = 0;
        RefreshAmount();
    }

    public void Selected(bool Selected)
    {
        if (Selected)
        {
            // Selected rows fade to full opacity over 0.3s; the others fade to 30% alpha over
            // 0.1s.
            Panel.CrossFadeColor(new Color(1, 1, 1, 1), 0.3f, true, true);
        }
        else
        {
            Panel.CrossFadeColor(new Color(1, 1, 1, 0.3f), 0.1f, true, true);
        }
    }

    public void RefreshAmount()
    {
        TextAmount.text = Amount.ToString();
        TextTotal.text = GetOrderValue().ToString();
    }

    public int GetOrderValue()
    {
        // The unit value is cast to int before multiplying, so a value of 2.5 counts as 2.
        return Amount * (int)Item.Stats.Value;
    }

    public int GetOrderAmount()
    {
        return Amount;
    }

    public GeneralizedItem GetItem()
    {
        return Item;
    }
}
