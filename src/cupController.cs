/*
 * While the cup has contents, has health and has a positive itemSpec, it shows its particle object
 * and lowers itemSpec by 2 per second, so a value of 100 lasts 50 seconds. The first time this
 * happens it sends a single coffee notification.
 */
using UnityEngine;

public class cupController : objController {
    public Material matEmpty;
    public Material CoffeeRegular;
    private bool readyMsgSnd;

    void Update() {
        if(itemContents > 0 && itemHealth > 0 && itemSpec > 0){
            particleObject.SetActive(true);
            itemSpec -= 2 * Time.deltaTime;
            if(!readyMsgSnd){
                gamegui.GetNotification("Drink", "Coffee");
                readyMsgSnd = true;
            }
        }else{
            particleObject.SetActive(false);
        }
    }
}
