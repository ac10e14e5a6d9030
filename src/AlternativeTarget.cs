/*
 * Links this GameObject to another one, stored in ActualTarget.
 */
using UnityEngine;

public class AlternativeTarget : MonoBehaviour
{

    public GameObject ActualTarget;
	
}
