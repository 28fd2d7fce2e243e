/*
 * Resets the init flag and fills the data with fake values, then makes the first building marked
 * as a safe house the one the player is in and loads the story scene. If no building is marked,
 * the entered building stays as the fill left it.
 */
using Code.Data.Vo.Building.Stuff;
using Code.Data.Vo.Player;
using UnityEngine;
using UnityEngine.SceneManagement;

public class DevWelcomeBtn : MonoBehaviour
{
    public void OnClickWelcomeBtn()
    {
        VoManger.DEV_IS_ALREADY_INIT = false;
        FillVoMangerWithFakeData.FillData();
        foreach (var buildingVO in VoManger.instance.mapVo.allBuildingVoList)
        {
            if (buildingVO.isSetAsSafeHouse)
            {
                VoManger.instance.mapVo.currentEnterBuildVo = buildingVO;
                break;
            }
        }
        SceneManager.LoadScene("StoryScene");
    }
}
