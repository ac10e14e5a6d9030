/*
 * Declares a BeansObject subclass that adds no members of its own.
 */
using UnityEngine;

public class Furniture : BeansObject {
}
