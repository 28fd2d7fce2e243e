/*
 * Holds two startup components. BigMapStartHelper builds the big map: it creates one icon per
 * building vo under sceneRoot, switches the music and saves. One second later it either loads
 * GameOverScene from day 30, or pops the vote dialog once from day 4. CopyEngineInitHelper does
 * one-time engine setup on its first Awake: it registers the game mediators, loads the Chinese
 * text table and creates the sound manager. DEV_IS_ALREADY_INIT keeps later scene loads from
 * repeating this setup.
 */
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;
using Code.GUI.Dialogs.ChestList.Handler;
using Code.GUI.Dialogs.ChoiceTools.Handler;
using Code.InGame.Handler.NPC;


public class BigMapStartHelper : MonoBehaviour
{

    public Transform sceneRoot;
    void Start()
    {
        //生成大场景节点
        var mapVo = VoManger.instance.mapVo;
        foreach (var buidlingVo in mapVo.allBuildingVoList)
        {
            var info = MetaSceneGenerate.instance.GetBuildingInfoByID(buidlingVo.metaBuildingType);
            // The icon prefab path comes from the prefab name configured for the building type.
            var buildingIconPath = "Prefab/BigMap/Building/" + info.prefab;
                
            var prefab = CopyEngineFacade.RES.GetRes<GameObject>(buildingIconPath);
            
            var icon = GameObject.Instantiate<GameObject>(prefab);
            icon.transform.SetParent(this.sceneRoot);

            var buildIcon = icon.GetComponent<BigMapBuildingIconBasic>();
            buildIcon.Initialize(buidlingVo);
        }
        SoundManger.instance.SwitchBgMusic(SoundManger.BG.BigMap);
       
        VoManger.instance.Save();
        // Runs one second after the map is built and saved.
        this.Invoke("OnTimeUp", 1f);
    }

    private void OnTimeUp()
    {
        if (VoManger.instance.gameVo.date.day >= 30)
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene("GameOverScene");
            // Removes only this component, leaving the map objects in place.
            GameObject.Destroy(this);
        }
        else if (!VoManger.instance.gameVo.isAlreadyPopVoteForAsk && VoManger.instance.gameVo.date.day >= 4)
        {
            // Set before the dialog pops, so the vote dialog appears at most once for this game
            // data.
            VoManger.instance.gameVo.isAlreadyPopVoteForAsk = true;
            CEDialogManger.instance.PopDialog("AskVoteDialog");
            GameObject.Destroy(this);
            return;
        }
    }
}
public class CopyEngineInitHelper : MonoBehaviour
{
    public CopyEngineInitHelper()
    {
    }

    void Awake()
    {
        if (CopyEngineFacade.DEV_IS_ALREADY_INIT == false)
        {
            this.InitMediator();
            this.InitI18N();
            CopyEngineFacade.DEV_IS_ALREADY_INIT = true;
            var prefab = Resources.Load<GameObject>("Prefab/Sound/SoundManger");
            var soundManager = Instantiate(prefab);
            

        }
        // The helper removes itself whether or not setup ran, so each scene's copy does its work
        // at most once.
        Destroy(this);
    }

    private void InitI18N()
    {
        var jsonStr = Resources.Load<TextAsset>("Config/I18N_ZH_CN").text;
        var jsonDic = MiniJSON.Json.Deserialize(jsonStr) as Dictionary<string, object>;

        // Text must sit under a top-level I18N object with string values; a missing key or a
        // non-string value throws here.
        var i18NData = jsonDic["I18N"] as Dictionary<string, object>;
        var textDic = new Dictionary<string, string>();
        foreach (var item in i18NData)
        {
            textDic.Add(item.Key, (string)item.Value);
        }
        CopyEngineFacade.I18N.SetTextDic(textDic);

    }

    private void InitMediator()
    {
        this.DoRegisterMediator(new BagDialogMediator());
        this.DoRegisterMediator(new WorkshopDialogMediator());
        this.DoRegisterMediator(new ItemSwitchDialogMediator());
        this.DoRegisterMediator(new GameScenLogicMediator());
        this.DoRegisterMediator(new GamePlayerDiedHandler());
        this.DoRegisterMediator(new TreasureBoxListDialogMediator());
        this.DoRegisterMediator(new ChoiceToolsDialogMediator());
        this.DoRegisterMediator(new GameNPCHandler());

    }

    private void DoRegisterMediator(CEMediatorBasic _mediator)
    {
        CopyEngineFacade.MEDIATOR_HOLDER.Registor(_mediator);
    }
}
