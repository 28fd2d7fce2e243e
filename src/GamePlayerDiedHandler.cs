/*
 * Handles the end of a run. A death notice opens the lose dialog and stops listening for more
 * death notices. Reviving in the safe house costs 100 coins and counts the revive. It refills
 * blood, energy and hunger, moves the player to the first building flagged as safe house and
 * reloads MainScene. Game over adds reward boxes by day reached, marks the game data as invalid,
 * saves and returns to Welcome. Both of these paths re-register the death listener, removing it
 * first so it is never registered twice.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GamePlayerDiedHandler : CEMediatorBasic
{
    public GamePlayerDiedHandler()
    {
    }

    public override void RegisterEvent()
    {
        CopyEngineFacade.NOTIFY.AddListener("notify::CallToHandlerPlayerDied",this.OnReceivePlayerDied);
        CopyEngineFacade.NOTIFY.AddListener("notfy::cthgo", this.OnReceiveGameOver);
        CopyEngineFacade.NOTIFY.AddListener("notify::cthrish", this.OnReceiveRebornInSafeHouse);
    }

    private void OnReceivePlayerDied()
    {
        // Listening stops until the run goes on (revive or restart), so repeated death notices
        // open only one lose dialog.
        CopyEngineFacade.NOTIFY.RemoveListener("notify::CallToHandlerPlayerDied", this.OnReceivePlayerDied);
        CEDialogManger.instance.PopDialog("GameLoseDialog");
        CopyEngineFacade.NOTIFY.Broadcast("notify::InGameNotifyPlayerDied");
    }


    private void OnReceiveRebornInSafeHouse()
    {
        VoManger.instance.appVo.coins -= 100;
        VoManger.instance.gameVo.rebornTime++;
        CopyEngineFacade.NOTIFY.RemoveListener("notify::CallToHandlerPlayerDied", this.OnReceivePlayerDied);
        CopyEngineFacade.NOTIFY.AddListener("notify::CallToHandlerPlayerDied", this.OnReceivePlayerDied);
        VoManger.instance.playerVo.property.currentBlood = VoManger.instance.playerVo.property.maxBlood;
        VoManger.instance.playerVo.property.currentEnergy = VoManger.instance.playerVo.property.maxEnergy;
        VoManger.instance.playerVo.property.currentHungry = VoManger.instance.playerVo.property.maxHungry;

        //遍历地图数据，找到安全屋然后放下主角
        foreach (var buildVo in VoManger.instance.mapVo.allBuildingVoList)
        {
            // Only the first flagged building is used; if none is flagged, the player's position
            // and current building keep their old values.
            if (buildVo.isSetAsSafeHouse)
            {
                VoManger.instance.mapVo.currentEnterBuildVo = buildVo;
                VoManger.instance.mapVo.player.x = buildVo.x;
                VoManger.instance.mapVo.player.y = buildVo.y;
                break;
            }
        }

        SceneManager.LoadScene("MainScene");
    }

    /// <summary>
    /// Reward boxes by day reached: up to 4 gives 0, 5 to 9 gives 1, 10 to 19 gives 2, 20 to 49
    /// gives 3, later gives 4. The lose dialog shows the same number.
    /// </summary>
    public static int GetBoxNumByDay(int day)
    {
        var boxLevel = 0;
        if (day <= 4)
        {
            boxLevel = 0;
        }
        else if (day <= 9)
        {
            boxLevel = 1;
        }
        else if (day <= 19)
        {
            boxLevel = 2;
        }
        else if (day <= 49)
        {
            boxLevel = 3;
        }
        else
        {
            boxLevel = 4;
        }
        return boxLevel;
    }

    private void OnReceiveGameOver()
    {
        // Example: ending on day 12 adds 2 boxes, and ending on day 3 adds none.
        VoManger.instance.appVo.boxNum += GetBoxNumByDay(VoManger.instance.gameVo.date.day);
        CopyEngineFacade.NOTIFY.RemoveListener("notify::CallToHandlerPlayerDied", this.OnReceivePlayerDied);
        CopyEngineFacade.NOTIFY.AddListener("notify::CallToHandlerPlayerDied", this.OnReceivePlayerDied);
        // Set before Save, so the stored game data carries the invalid flag.
        VoManger.instance.gameVo.isValidData = false;
        VoManger.instance.Save();
        SceneManager.LoadScene("Welcome");

        // Sent after LoadScene is requested; Unity finishes a scene load on a later frame, so
        // these values still come from the run that just ended.
        GameStatistics.instance.CustomEvent("gameOver", new Dictionary<string, string>()
        {
            { "day" , string.Empty + VoManger.instance.gameVo.date.day },
            { "hour" , string.Empty+ VoManger.instance.gameVo.date.hour},
            { "min" , string.Empty+ VoManger.instance.gameVo.date.min},
            { "foodWorkshopLevel" , string.Empty + VoManger.instance.gameVo.foodWorkshopLevel },
            { "toolWorkshopLevel" , string.Empty+ VoManger.instance.gameVo.toolWorkshopLevel},
            { "bedWorkshopLevel" , string.Empty+ VoManger.instance.gameVo.bedWorkshopLevel},
            { "rebornTime" , string.Empty+ VoManger.instance.gameVo.rebornTime}
        });

    }

}
