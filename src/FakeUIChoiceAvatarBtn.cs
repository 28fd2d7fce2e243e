/*
 * Loads whichever scene name the button event passes in.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FakeUIChoiceAvatarBtn : MonoBehaviour
{
    public void OnClickStartGameBtn(string _loadSceneName)
    {
        SceneManager.LoadScene(_loadSceneName);
    }
}
