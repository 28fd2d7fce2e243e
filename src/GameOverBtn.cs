/*
 * Ends the current game by marking the saved game invalid, saving, and returning to the Welcome
 * scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameOverBtn : MonoBehaviour
{
    public void OnClickGameOverBtn()
    {
        // Once this flag is false, WelcomeSceneStartHelper hides the load-game button on the next
        // start.
        VoManger.instance.gameVo.isValidData = false;
        VoManger.instance.Save();

        SceneManager.LoadScene("Welcome");
    }
}
