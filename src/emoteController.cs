/*
 * When active becomes true, Update runs one emote cycle. It gives every cached child Image the
 * material for emotion, shows the Canvas, and shakes and raises the object with DOTween. After two
 * seconds it hides the canvas, lowers the object and clears active. isEmoting keeps a second cycle
 * from starting while one runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class emoteController : MonoBehaviour {
    [HideInInspector]
    public bool active;
    /// <summary>
    /// Set when a cycle starts and cleared only at the end of doEmotes, so Update starts the
    /// coroutine once per activation.
    /// </summary>
    bool isEmoting;
    public string emotion;

    public Material emMatHappy;
    public Material emMatAngry;
    public Material emMatSad;

    Component[] images;

    IEnumerator doEmotes() {
        GetComponent<Canvas>().enabled = true;
        print("Emoting..");
        transform.DOShakeScale(2F, 0.2F, 2, 45, true);
        transform.DOMoveY(transform.position.y + 1F, 1F);
        yield return new WaitForSeconds(2);
        GetComponent<Canvas>().enabled = false;
        // The rise has finished by now, so y is start+1 and this returns the object to its start
        // height.
        transform.DOMoveY(transform.position.y - 1F, 1F);
        active = false;
        isEmoting = false;
    }

    private void Awake() {
        GetComponent<Canvas>().enabled = false;
        // Cached once, so Images added later never get the emotion material.
        images = GetComponentsInChildren(typeof(Image));
        DOTween.Init(true, true, LogBehaviour.ErrorsOnly).SetCapacity(200, 10);
    }

    private void Update() {
        if (active && !isEmoting) {
            isEmoting = true;
            setEmotes(emotion);
            StartCoroutine(doEmotes());
        }
    }

    void setEmotes(string emotion) {
        Material material;
        switch (emotion) {
            case "angry":
                material = emMatAngry;
                break;
            case "happy":
                material = emMatHappy;
                break;
            case "sad":
                material = emMatSad;
                break;
            // An unknown or null emotion falls back to the happy material.
            default:
                material = emMatHappy;
                break;
        }

        foreach (Image image in images) {
            image.material = material;
        }

    }
}
