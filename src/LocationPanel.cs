using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UI sliders for a marker's X and Y position, identified by LocationType.
/// </summary>
public class LocationPanel : MonoBehaviour
{
    public Slider SLX;
    public Slider SLY;
    public PatternLocations LocationType;
}
