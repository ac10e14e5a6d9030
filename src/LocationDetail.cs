using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UI sliders for a marker's X and Y position, identified by MarkerID.
/// </summary>
public class LocationDetail : MonoBehaviour
{
    public Slider PosX;
    public Slider PosY;
    public int MarkerID;
}
