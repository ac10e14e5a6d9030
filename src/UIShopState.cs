/*
 * Redraws the shop HUD every frame: the reputation stars, the day counter and the analog clock
 * hands.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIShopState : UIBeans
{
    public Image[] Stars;
    public Text ClockText;
    public RectTransform ClockHandHour;
    public RectTransform ClockHandMinute;

    // Update is called once per frame
    void Update()
    {
        //Reputation
        float rating = GM.Game.Status.Rating / 20f;
        // The rating is split at 20 per star. For example, 70 gives 3.5, so three stars go full,
        // the fourth goes to alpha 0.5 and the rest go to 0.
        foreach(var star in Stars)
        {
            // rating is more than whole star
            if(rating >= 1)
            {
                star.CrossFadeAlpha(1f, 0.1f, true);
                rating--;
            }
            else
            {
                star.CrossFadeAlpha(rating, 0.1f, true);
                rating -= rating; //0
            }
        }

        // Setting the dayUI
        if (ClockText.text != GM.Game.Status.Day.ToString()) { ClockText.text = GM.Game.Status.Day.ToString(); }

        // Setting time
        float HourAngle = 30;
        Vector2 time = GM.State.GameTime.GetClockTime();
        float hour = time.x;
        float minute = time.y;
        // Folds 24-hour values onto the dial, so hour 15 becomes 3 and turns the hand -90 degrees.
        if (hour > 12) { hour -= 12; }

        float HourRotation = hour * HourAngle * -1f;
        // The minute value is scaled by a full turn, so it is read as a fraction of an hour: 0.25
        // gives -90 degrees.
        float MinuteRotation = minute * 360f * -1f;
        ClockHandHour.rotation = Quaternion.Euler(new Vector3(0,0, HourRotation));
        ClockHandMinute.rotation = Quaternion.Euler(new Vector3(0,0, MinuteRotation));
    }
}
