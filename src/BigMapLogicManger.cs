/*
 * Drives the big map in turn-based rounds. Taps arrive from the touch proxy. A tap on a building
 * opens a dialog, a tap on a fogged tile shows an error, and any other tap sets a player
 * destination and starts a round. During a round every actor in mAllSceneActorList runs its round
 * logic while touch is disabled, and each actor reports back through OnActorRoundLogicFinish. Once
 * all have reported, OnRoundFinish either loads the scene of the building the player stands on, or
 * re-enables touch and may add bosses; it then saves. Boss and street events stop all actors and
 * open confirm dialogs whose GUIConfirm handlers load the tile's scene.
 */
using System.Collections.Generic;
using UnityEngine;
using HedgehogTeam.EasyTouch;
using Code.Data.Vo.BlackBoard;

public class BigMapLogicManger : MonoBehaviour
{
    /// <summary>
    /// The player is always the first entry; bosses are appended after it by
    /// BigMapSceneBossInitHelper.
    /// </summary>
    private List<BigMapActorBasic> mAllSceneActorList;
    /// <summary>
    /// Counts the actors that have reported finishing the current round; reset at each round start.
    /// </summary>
    private int mCurrentFinishRoundLogicActorNum = 0;

    public BigMapPlayer player;
    public GameObject selectTileFrame;
    protected BigMapPathFindEngine mPathFindEngine;

    private BigMapSceneTouchProxy mTouchProxy = null;

    void Start()
    {
        this.mPathFindEngine = new BigMapPathFindEngine();
        this.mTouchProxy = new BigMapSceneTouchProxy();
        this.mTouchProxy.Initialize(this);

        mAllSceneActorList = new List<BigMapActorBasic>();

        // The player must be added before the boss helper runs, because the helper appends to this
        // same list.
        this.player.Initialize(this, VoManger.instance.mapVo.player);
        mAllSceneActorList.Add(this.player);

        Code.InGame.BigMap.Manger.Sub.BigMapSceneBossInitHelper.TryToPutBossOnMap(mAllSceneActorList, this);
    }
    public void OnDestroy()
    {
        // Unsubscribes the proxy from the touch event so it stops forwarding taps to this manager.
        this.mTouchProxy.Destory();
    }

    public void ClickAtEmptyTile(int _tileX, int _tileY)
    {
        // The frame moves on every tap, even when the tap opens a dialog or is rejected.
        MoveSelectFrame(_tileX, _tileY);

        //在Vo数据表里找找，看看点击的位置是否有建筑
        BuildingVo currentClickBuildVo = VoManger.instance.mapVo.GetBuildingVoAt(_tileX, _tileY);
        if (currentClickBuildVo != null)
        {
            MetaSceneGenerateBuildingInfo buildingInfo = MetaSceneGenerate.instance.GetBuildingInfoByID(currentClickBuildVo.metaBuildingType);
            // Safe houses and NPC buildings both open the safe house dialog; every other building
            // type opens the info dialog.
            if (buildingInfo.buildingType == MetaSceneGenerateBuildingInfo.BUILDING_TYPE.SAFE_HOUSE)
            {
                Debug.Log("Click Safe House");
                CEDialogManger.instance.PopDialog<BigMapLogicManger, BuildingVo>("BigMapBuildingSafeHouseDialog", this, currentClickBuildVo);
            }
            else if (buildingInfo.buildingType == MetaSceneGenerateBuildingInfo.BUILDING_TYPE.NPC_BUILDING)
            {
                CEDialogManger.instance.PopDialog<BigMapLogicManger, BuildingVo>("BigMapBuildingSafeHouseDialog", this, currentClickBuildVo);
            }
            else
            {
                CEDialogManger.instance.PopDialog<BigMapLogicManger, BuildingVo>("BigMapBuildingInfoDialog", this, currentClickBuildVo);
            }
        }
        else if (VoManger.instance.mapVo.isUnderGrayTile(_tileX, _tileY)) 
        {
            string tipStr = CopyEngineFacade.I18N.GetText("Error_02");
            CopyEngineFacade.NOTIFY.Broadcast("notify::UICommonShowErrorMsg", tipStr);
        }
        else
        {
            // SetDestination returns the number of steps for the round. A value of zero or less
            // starts nothing here.
            int roundStep = this.player.SetDestination(_tileX, _tileY);
            if (roundStep > 0)
            {
                StartNewRound(roundStep);
            }
        }
    }

    public void OnBossChaseOnPlayer()
    {
        // Touch stays disabled from the interrupted round, so the flow continues only through the
        // dialog.
        StopAllActor();
        CEDialogManger.instance.PopDialog<BigMapLogicManger>("BossChaseOnDialog", this);
    }

    public void OnPlayerDiedOnRoad()
    {
        StopAllActor();
        CopyEngineFacade.NOTIFY.Broadcast("notify::CallToHandlerPlayerDied");
    }

    public void OnPlayerWantEnterStreet()
    {
        StopAllActor();
        CEDialogManger.instance.PopDialog<BigMapLogicManger>("StartStreetFightDialog", this);
    }

    private void MoveSelectFrame(int _tileX, int _tileY)
    {
        Vector3 selectFramePos = BigMapUtils.GetTileCenterPos(_tileX, _tileY);
        this.selectTileFrame.transform.position = selectFramePos;
    }

    private void StartNewRound(int _roundStep)
    {
        // Disabled before any actor starts, so taps during the round are ignored. Only the
        // no-building branch of OnRoundFinish turns it back on.
        this.mTouchProxy.isEnable = false;
        mCurrentFinishRoundLogicActorNum = 0;
        mAllSceneActorList.ForEach(x => {
            x.StartRoundLogic(_roundStep);
        });
    }

    public void OnActorRoundLogicFinish()
    {
        mCurrentFinishRoundLogicActorNum++;
        // With the player and two bosses, the third report ends the round. Bosses added in
        // OnRoundFinish count from the next round on.
        if (mCurrentFinishRoundLogicActorNum >= mAllSceneActorList.Count)
        {
            OnRoundFinish();
        }
    }

    private void StopAllActor()
    {
        mAllSceneActorList.ForEach(x => 
        {
            x.StopRound();
        });
    }

    private void OnRoundFinish()
    {
        CEIntVector2 playerTile = player.GetActorPos();
        BuildingVo touchBuilding = VoManger.instance.mapVo.GetBuildingVoAt(playerTile.x, playerTile.y);
        if (touchBuilding != null)
        {
            VoManger.instance.blackBoard.enterSceneType = BlackBoardVo.LOADING_ENTER_MAIN_SCENE.GAME_NORMAL;
            VoManger.instance.mapVo.currentEnterBuildVo = touchBuilding;
            // Unity's LoadScene takes effect after the current frame, so the Save below still runs
            // before the map is left.
            UnityEngine.SceneManagement.SceneManager.LoadScene("LoadingScene", UnityEngine.SceneManagement.LoadSceneMode.Single);
        }
        else
        {
            this.mTouchProxy.isEnable = true;
            // Re-checked after each round so a boss appears once the game day reaches its
            // threshold.
            Code.InGame.BigMap.Manger.Sub.BigMapSceneBossInitHelper.TryToPutBossOnMap(mAllSceneActorList, this);
        }

        // Saves after every finished round, in both branches.
        VoManger.instance.Save();
    }

    public void GUIConfirmBossChaseOnPlayer()
    {
        EnterCurrentTileScene();
    }

    public void GUIConfirmEnterStreet()
    {
        EnterCurrentTileScene();
    }

    public void GUIConfirmMoveToTile(CEIntVector2 _tile)
    {
        int roundStep = this.player.SetDestination(_tile.x, _tile.y);
        if (roundStep > 0)
        {
            StartNewRound(roundStep);
        }else if (roundStep == 0)
        {
            // Zero steps means the player is already on the tile, so the round finishes at once
            // and enters any building there.
            OnRoundFinish();
        }
    }

    private void EnterCurrentTileScene()
    {
        CEIntVector2 playerTile = player.GetActorPos();
        BuildingVo touchBuilding = VoManger.instance.mapVo.GetBuildingVoAt(playerTile.x, playerTile.y);
        if (touchBuilding != null)
        {
            VoManger.instance.blackBoard.enterSceneType = BlackBoardVo.LOADING_ENTER_MAIN_SCENE.GAME_NORMAL;
            VoManger.instance.mapVo.currentEnterBuildVo = touchBuilding;
            UnityEngine.SceneManagement.SceneManager.LoadScene("LoadingScene", UnityEngine.SceneManagement.LoadSceneMode.Single);
        }
        else
        {
            // With no building on the tile, a placeholder BuildingVo typed "Street" is stored
            // together with the STREET entry type.
            VoManger.instance.blackBoard.enterSceneType = BlackBoardVo.LOADING_ENTER_MAIN_SCENE.STREET;
            VoManger.instance.mapVo.currentEnterBuildVo = new BuildingVo();
            VoManger.instance.mapVo.currentEnterBuildVo.metaBuildingType = "Street";
            UnityEngine.SceneManagement.SceneManager.LoadScene("LoadingScene", UnityEngine.SceneManagement.LoadSceneMode.Single);
        }
    }
}
