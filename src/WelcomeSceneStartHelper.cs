/*
 * Runs once at the start of the Welcome scene. It loads or creates the save, reports registration
 * on the first launch and login on every launch, and offers the load button only when a valid
 * saved game exists. It then starts the login check and removes itself.
 */
using UnityEngine;

public class WelcomeSceneStartHelper : MonoBehaviour
{
    public GameObject loadGameBtn;
    public LoginVerifyLogic loginVerify;

    private void Start()
    {
        // The save must be loaded before any VoManger.instance data is read below.
        VoManger.LoadOrInitNew();
        
        // Register is reported only once per save, because the flag is stored right after.
        if (!VoManger.instance.appVo.isNotBrandNew)
        {
            GameStatistics.instance.Register();
            VoManger.instance.appVo.isNotBrandNew = true;
            VoManger.instance.Save();
        }
        GameStatistics.instance.Login();

        if (VoManger.instance.gameVo.isValidData)
        {
            loadGameBtn.SetActive(true);
            //进入安全屋
            foreach (var eachBuildingVo in VoManger.instance.mapVo.allBuildingVoList)
            {
                // Resuming enters the first building flagged isSetAsSafeHouse, which is the
                // starting safe house set during map generation.
                if (eachBuildingVo.isSetAsSafeHouse)
                {
                    VoManger.instance.mapVo.currentEnterBuildVo = eachBuildingVo;
                    break;
                }
            }
        }
        else
        {
            loadGameBtn.SetActive(false);
        }
        
        loginVerify.Run();
        Destroy(gameObject);
    }
}
