/*
 * Plain data for one on-screen message, with its type, text, hold time and fade time; by default
 * it holds for 5 seconds and fades over 0.8.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Notification
{
    public NotificationType Type;
    public string Text;
    public float HoldTime;
    public float FadeTime;

    public Notification(string Message, NotificationType NotifType = NotificationType.Message,
        float Hold = 5f, float Fade = 0.8f)
    {
        Type = NotifType;
        Text = Message;
        HoldTime = Hold;
        FadeTime = Fade;
    }
}
