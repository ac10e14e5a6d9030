/*
 * Button handlers: loadGame switches to the scene at build index 1, and each of the others opens a
 * fixed web page.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class eventController : MonoBehaviour {


    public void loadGame()
    {
        SceneManager.LoadScene(1);
    }
    public void TwitchUrl()
    {
        Application.OpenURL("http://www.twitch.tv/dravanex");
    }
    public void TwitterUrl()
    {
        Application.OpenURL("http://twitter.com/dravanex");
    }
    public void ItchUrl()
    {
        Application.OpenURL("https://dravanex.itch.io/beansinc");
    }
}
