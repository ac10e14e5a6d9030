/*
 * Writes the game version string into a text field once, at Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIVersion : UIBeans
{
    public Text Text;
    void Start()
    {
        Text.text = GM.Game.Version();
    }
}
