/*
 * Blocks login until the server has approved this install, then remembers the approval in the
 * saved app data. Run first checks the stored flag, and only if it is unset asks the server with
 * /login/open. If the server refuses, the CD-key panel is shown, and OnClickVerifyCDKeyBtn sends
 * the typed key to /login/code. Either successful path saves the flag, destroys this object and
 * records the Android_BetaNewUser event.
 */
using BestHTTP;
using TMPro;
using UnityEngine;

public class LoginVerifyLogic : MonoBehaviour
{
    public GameObject loadingOverlay;
    public GameObject cdKeyPanel;
    public GameObject bg;
    public TextMeshProUGUI cdKeyInputTF;
    public string serverAddress = "http://203.0.113.10:8080";

    public void Run()
    {
        // Both panels start hidden and are shown only by the server's answer.
        loadingOverlay.SetActive(false);
        cdKeyPanel.SetActive(false);

        if (VoManger.instance.appVo.isAllowLogin)
        {
            Debug.Log("Allow login");
            // Destroying the object removes the login blocker for installs that were already
            // approved.
            Destroy(gameObject);
        }
        else
        {
            bg.SetActive(true);
            loadingOverlay.SetActive(true);
            
            new HTTPRequest(new System.Uri(serverAddress + "/login/open"), (request, response) =>
            {
                // Only a response whose body is exactly "ok" counts as approval. A null response,
                // such as a failed request, falls back to the CD-key panel.
                if (response != null && response.DataAsText == "ok")
                {
                    Debug.Log("Server verify ok");
                    VoManger.instance.appVo.isAllowLogin = true;
                    // The flag is saved right away, so later starts skip the server check.
                    VoManger.instance.Save();
                    Destroy(gameObject);
                    
                    GameStatistics.instance.CustomEvent("Android_BetaNewUser", null);
                }
                else
                {
                    loadingOverlay.SetActive(false);
                    cdKeyPanel.SetActive(true);
                }
            }).Send();
        }
    }

    public void OnClickVerifyCDKeyBtn()
    {
        // Zero-width space characters are removed from the typed text before it is appended as the
        // data query value.
        var inputContent = cdKeyInputTF.text.Replace("\u200B", string.Empty);
        var requestURL = serverAddress + "/login/code?data=" + inputContent;
        
        new HTTPRequest(new System.Uri(requestURL), (request, response) =>
        {
            // A null response or any body other than "ok" shows the localized Error_06 message,
            // and the panel stays open for another try.
            if (response != null && response.DataAsText == "ok")
            {
                Debug.Log("Server verify ok");
                VoManger.instance.appVo.isAllowLogin = true;
                VoManger.instance.Save();
                Destroy(gameObject);
                
                GameStatistics.instance.CustomEvent("Android_BetaNewUser", null);
            }
            else
            {
                var i18NText = CopyEngineFacade.I18N.GetText("Error_06");
                CopyEngineFacade.NOTIFY.Broadcast("notify::UICommonShowErrorMsg", i18NText);
                Debug.Log("Not right");
            }
        }).Send();
    }
}
