/*
 * Adds nothing to the base UI class beyond what it inherits.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPlayerStatus : UIBeans
{
}
