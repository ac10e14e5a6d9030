/*
 * A GameButton whose type is set to Screen after the base Start runs.
 */
using UnityEngine.Events;
using UnityEngine;

public class ScreenButton : GameButton
{

    public Vector2 Coordinates;

    public override void Start() {
        base.Start();
        ButtonType = ButtonType.Screen;
    }

}
