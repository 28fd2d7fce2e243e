/*
 * Shows a random tip and a random picture on the loading screen, then after three seconds loads
 * MainScene or StreetScene depending on the blackboard's enterSceneType.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingFacade : MonoBehaviour
{
    public Image loadingImg;
    public CETextField loadingTipsTF;
    public int tipsMaxKey;

    public Sprite[] loadingImgArray;
    
    private void Start()
    {
        // The key is drawn from 0 up to tipsMaxKey − 1, so tipsMaxKey 5 picks one of LoadingTips_0
        // to LoadingTips_4.
        var randomTipsKey = Random.Range(0, tipsMaxKey);
        loadingTipsTF.text = CopyEngineFacade.I18N.GetText("LoadingTips_" + randomTipsKey);

        loadingImg.sprite = loadingImgArray[Random.Range(0, loadingImgArray.Length)];
        // The image is resized to the chosen sprite's native size, because the sprites can differ
        // in size.
        loadingImg.SetNativeSize();
        
        StartCoroutine(StartLoading());
    }


    private System.Collections.IEnumerator StartLoading()
    {
        yield return new WaitForSeconds(3);
        // Only GAME_NORMAL leads to MainScene, and every other entry type goes to StreetScene.
        if (VoManger.instance.blackBoard.enterSceneType == Code.Data.Vo.BlackBoard.BlackBoardVo.LOADING_ENTER_MAIN_SCENE.GAME_NORMAL)
        {
            SceneManager.LoadScene("MainScene");
        }
        else
        {
            SceneManager.LoadScene("StreetScene");
        }
    }
}
