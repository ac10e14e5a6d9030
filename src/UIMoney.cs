/*
 * Shows the current money and widens its panel to fit the number of digits.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMoney : UIBeans
{
    public Image Coin;
    public Text Text;
    
    /// <summary>
    /// With -1 as the start value, the first Update refreshes for any non-negative amount.
    /// </summary>
    private int Value = -1;
    private RectTransform Panel;

    private void Start()
    {
        Panel = this.GetComponent<RectTransform>();
    }

    void Update()
    {
        if (Value != GM.Game.Status.Money)
        {
            Value = GM.Game.Status.Money;
            Text.text = Value.ToString();
            // Widths step by digit count: 99 gives 150, 999 gives 180, and 1000 or more gives 210.
            if (Value < 100)
            {
                Panel.sizeDelta = new Vector2(150,50);
            }
            else if (Value < 1000)
            {
                Panel.sizeDelta = new Vector2(180,50);
            }
            else
            {
                Panel.sizeDelta = new Vector2(210,50);
            }
        }
    }
}
