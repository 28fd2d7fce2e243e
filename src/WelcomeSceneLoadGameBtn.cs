/*
 * Button handler that loads MapScene by name, replacing the current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class WelcomeSceneLoadGameBtn : MonoBehaviour {
    public void OnClickLoadGameBtn()
    {
        SceneManager.LoadScene("MapScene");
    }
	
}
