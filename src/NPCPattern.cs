/*
 * Serializable routine data for an NPC: a seven-day schedule of 24 hourly activities, each with a
 * state and a chance to become a customer, plus typed locations that NPC looks up by type.
 */
using System;
using UnityEngine;
[Serializable]
public class NPCPattern
{
    public PatternState CurrentState;
    public PatternLocation[] Locations;
    public bool IsDefault = true;
    public PatternDay[] Schedule = new PatternDay[7];

    /// <summary>
    /// Returns the first location of the given type, or null when none matches.
    /// </summary>
    public PatternLocation GetLocation(PatternLocations Type)
    {
        foreach (PatternLocation p in Locations)
        {
            if (p.Type == Type)
            {
                return p;
            }
        }
        return null;
    }
}

[Serializable]
public class PatternDay
{
    public PatternHour[] Activities = new PatternHour[24];
}

[Serializable]
public class PatternHour
{
    public PatternState State;

    [Range(0f, 1f)]
    public float ChanceToCustomer;
}

[Serializable]
public class PatternLocation
{
    public PatternLocations Type;
    public int[] Location;

    public PatternLocation(PatternLocations Type)
    {
        this.Type = Type;
        // The location is stored as a two-element integer array.
        this.Location = new int[2];
    }
}
