/*
 * Declares Apple as an Item subclass that adds no members.
 */
using UnityEngine;

public class Apple : Item {};
