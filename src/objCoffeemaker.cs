/*
 * Runs a coffee machine through a state string. A held item turns idle into ready, an empty slot
 * turns ready or done back to idle, and a button sets working. While working, the run sound plays
 * and a single workingTime coroutine waits, then fills a cup whose liquid child still has the
 * empty material and sets done, or sets error. Update turns error into done on the following frame
 * and stops the timer once the state leaves working.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class objCoffeemaker : interactController {

    public AudioSource sndRunning;
	public AudioSource sndError;
    public Material CoffeeRegular;
    public Material empty;
    private IEnumerator timer;

    private IEnumerator workingTime () {
        // With a sound, the wait is the clip length minus 5.3 s, e.g. a 12 s clip gives 6.7 s.
        float waitTime = 5f;
        if(sndRunning){
            waitTime = sndRunning.clip.length - 5.3f;
        }
        yield return new WaitForSeconds(waitTime);
        // Slots are checked in order: a filled slot acts only while the state is still working, so
        // after one fill sets done the others are skipped, but an empty slot later in the list
        // sets idle.
        foreach(interactionPoint i in interactionPoints){
            if(i.item){
                if(state == "working"){
                    if(i.item.GetComponent<objController>().childObject && i.item.GetComponent<objController>().childObject.GetComponent<Renderer>().sharedMaterial == empty){
                        i.item.GetComponent<objController>().childObject.GetComponent<Renderer>().sharedMaterial = CoffeeRegular;
                        i.item.GetComponent<objController>().itemSpec = 100;
                        state = "done";
                    }else{
                        state = "error";
                    }
                    
                }
            }else{
                state = "idle";
            }
        }
    }
    
    void Update () {
        baseUpdate();
        foreach(interactionPoint i in interactionPoints){
            // Releases items whose rootObject has moved to another object, such as after being
            // picked up.
            if(i.item && i.item.GetComponent<objController>().rootObject != this.gameObject){
                i.item = null;
            }
        }

        // The result depends on slot order: with several slots, an empty slot checked after a
        // filled one sends ready back to idle.
        foreach(interactionPoint i in interactionPoints){
            if(i.item){
                if(state == "idle"){
                    state = "ready";
                }
            }else{
                if(state == "ready" || state == "done"){
                    state = "idle";
                }
            }
        }


        // Because baseUpdate copies the state to the light before this line, the light shows error
        // for about one frame before done.
        if(state == "error"){
            state = "done";
        }

        if(state == "working"){
            if(sndRunning && !sndRunning.isPlaying){
                sndRunning.Play();
            }
            // One timer runs for each spell in working; it stops when the state moves on.
            if(timer == null){
                timer = workingTime();
                StartCoroutine (timer);
            }
        }else if(timer != null){
            // Stopping the same enumerator cancels the pending wait, so leaving working early
            // means no cup is filled.
            StopCoroutine (timer);
            timer = null;
        }
    }
}
