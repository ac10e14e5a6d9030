/*
 * Scales the indicator's height by a 0–100 level: Contents 50 with TotalHeight 4 gives a y scale
 * of 2.
 */
using UnityEngine.Events;
using UnityEngine;

public class ResourceDisplay : MonoBehaviour
{

    public GameObject Indicator;
    public float TotalHeight = 4f;

    public void SetLevel(float Contents) {
        Indicator.transform.localScale = new Vector3(Indicator.transform.localScale.x, TotalHeight * (Contents / 100), Indicator.transform.localScale.z);
    }

}
