/*
 * Gives each child map marker a pattern location based on its hierarchy order.
 */
using UnityEngine;

public class PatternMap : MonoBehaviour {

    public MapMarker[] Markers;

    void Start () {
        Markers = GetComponentsInChildren<MapMarker>();
        for (int i = 0; i < Markers.Length; i++) {
            // The marker's position in the children list becomes its enum value.
            Markers[i].Type = (PatternLocations)i;
        }
    }
}
