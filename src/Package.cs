/*
 * Item subtype that adds nothing of its own to Item.
 */
using Dranetra;
using UnityEngine;

public class Package : Item
{
}
