/*
 * Menu button script: clicking the object runs the command named in action against the
 * GameController held in game. Ending the game deletes the round save and records the result
 * before opening the result scene. Returning to the menu keeps the save, so Load can restore the
 * round on the next start.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class pause : MonoBehaviour
{

    public GameObject game;
    public string action;
    void Start()
    {

    }

    void Update()
    {
       

    }
    /// <summary>
    /// Unity calls this only when press and release both land on the same collider. action has to
    /// match one of the case labels exactly, otherwise the click does nothing.
    /// </summary>
    public void OnMouseUpAsButton()
    {
        switch (action)
        {
            case "pause":
                game.GetComponent<GameController>().Pause(true);
                break;
            case "Continue":
                game.GetComponent<GameController>().Pause(false);
                break;
            case "End the game":
                if (File.Exists(Application.persistentDataPath + "/saves/save.sv"))
                {
                    File.Delete(Application.persistentDataPath + "/saves/save.sv");
                }
                if (GameObject.Find("Banner"))
                {
                    var banner = GameObject.Find("Banner");
                    banner.GetComponent<BannerResult>().End();
                }
                game.GetComponent<GameController>().SaveResults();
                SceneManager.LoadScene("Result", LoadSceneMode.Single);
                break;
            case "Menu":
                if (GameObject.Find("Banner"))
                {
                    var banner = GameObject.Find("Banner");
                    banner.GetComponent<BannerResult>().End();
                }
                SceneManager.LoadScene("Menu", LoadSceneMode.Single);
                break;
        }
    }
}
