/*
 * Button handler that asks CEDialogManger's shared instance to show StartGameDialog.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class WelcomeSceneNewGameBtn : MonoBehaviour {
    
    public void OnClickNewGameBtn()
    {
        CEDialogManger.instance.PopDialog("StartGameDialog");
    }
    
}
