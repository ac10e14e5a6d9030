/*
 * Shows notifications from the shared GameController queue as stacked panels. Each one holds,
 * fades and is destroyed. A coroutine tracks every live panel in ActiveNotifications and restacks
 * the survivors when one goes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UINotifications : UIBeans
{
    public GameObject Panel;
    Queue<GameObject> ActiveNotifications = new Queue<GameObject>();

    private void OnGUI()
    {
        if (GameController.NotificationList.Count > 0)
        {
            // The count is checked before the new panel is enqueued, so up to four panels can be
            // visible at once. OnGUI takes at most one entry per call.
            if (ActiveNotifications.Count <= 3)
            {
                Notification(GameController.NotificationList.Dequeue());
            }
        }
    }

    private void Notification(Notification Notification)
    {
        GameObject P = Instantiate(Panel);
        if (Notification.Type == NotificationType.System)
        {
            print(Notification.Text);
        }
        SetNotif(P, Notification);
        // The current count becomes the slot index, so the new panel appears below the existing
        // ones.
        SetNotifPos(P, ActiveNotifications.Count); //new position
        StartCoroutine(FadeNotif(P, Notification));
    }

    private void SetNotif(GameObject Panel, Notification Notif)
    {
        Panel.GetComponentInChildren<Text>().text = Notif.Text;
        Panel.transform.SetParent(this.transform);
    }

    private void SetNotifPos(GameObject Panel, int Position)
    {
        // Each slot sits 50 units below the container's anchored position, so slot 2 is offset by
        // (0, -100).
        Panel.GetComponent<RectTransform>().anchoredPosition = this.GetComponent<RectTransform>().anchoredPosition + new Vector2(0,-(Position*50));
    }

    private void ResetPositions()
    {
        GameObject[] Temp = ActiveNotifications.ToArray();
        for (int i = 0; i < Temp.Length; i++)
        {
            SetNotifPos(Temp[i], i); //reposition after destroyed notifs
        }
    }

    /// <summary>
    /// The enqueue runs as soon as StartCoroutine is called, before the first yield.
    /// </summary>
    IEnumerator FadeNotif(GameObject Panel, Notification Notification)
    {
        //enqueue to positions
        ActiveNotifications.Enqueue(Panel);
        //Hold Time
        yield return new WaitForSeconds(Notification.HoldTime);
        //Fade out
        Panel.GetComponent<Image>().CrossFadeAlpha(0f, Notification.FadeTime, false);
        Panel.GetComponentInChildren<Text>().CrossFadeAlpha(0f, Notification.FadeTime, false);
        //Destroy
        yield return new WaitForSeconds(Notification.FadeTime);
        // Takes the front entry off the queue, then ResetPositions moves the rest into slots
        // starting from zero.
        ActiveNotifications.Dequeue();
        Destroy(Panel);
        ResetPositions();
    }
}
