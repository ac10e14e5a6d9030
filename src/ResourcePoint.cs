/*
 * Holds the resource type a machine accepts; ResourceItem compares its own type against it.
 */
using UnityEngine.Events;
using UnityEngine;

public class ResourcePoint : MonoBehaviour
{
    public ResourceEnum ResourceType;
}
