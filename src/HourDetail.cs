/*
 * Holds a day, an hour and the UI controls linked to them.
 */
using UnityEngine;
using UnityEngine.UI;

public class HourDetail : MonoBehaviour {
	public int Day;
	public int Hour;
	public Text TextTime;
	public Dropdown DropDownState;
	public Slider SliderCustomerChance;
}
