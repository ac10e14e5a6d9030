/*
 * Mirrors the player's current LMB, RMB and ACTION labels into three UI texts every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIControls : UIBeans
{
    public Text LMBText;
    public Text RMBText;
    public Text ACTIONText;

    Player Player;
    
    void Start()
    {
        // The player is found in Start, after base Awake has set GM.
        Player = GM.Catalog.Master.Player.GetComponent<Player>();
    }
    
    void Update()
    {
        LMBText.text = Player.LMB;
        RMBText.text = Player.RMB;
        ACTIONText.text = Player.ACTION;

    }
}
