using Code.Data.Vo.BlackBoard;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

[System.Serializable]
public class VoManger
{
#if UNITY_EDITOR
    public static bool DEV_IS_ALREADY_INIT = false;
#else
        public static bool DEV_IS_ALREADY_INIT = false;
#endif
    
    public const string SAVE_KEY_NAME = "save0";


    private static VoManger mInstance;
    private static readonly ES3Settings mSetting = new ES3Settings("game.save", ES3.EncryptionType.AES, "YOUR_SAVE_PASSWORD");

    public GameVo gameVo;
    public MapVo mapVo;
    public AppVo appVo;
    public PlayerVo playerVo;
    [System.NonSerialized]
    public BlackBoardVo blackBoard;
    
    public static VoManger instance
    {
        get
        {
            return mInstance ?? (mInstance = new VoManger());
        }
    }

    public VoManger()
    {
        gameVo = new GameVo();
        mapVo = new MapVo();
        appVo = new AppVo();
        playerVo = new PlayerVo();
        blackBoard= new BlackBoardVo();
    }

    public static void LoadOrInitNew()
    {
        if (ES3.KeyExists(SAVE_KEY_NAME, mSetting))
        {
            mInstance = ES3.Load<VoManger>(SAVE_KEY_NAME , mSetting);
        }
        else
        {
            mInstance = new VoManger();
        }
        DEV_IS_ALREADY_INIT = true;
    }

    public void Save()
    {
        ES3.Save<VoManger>(SAVE_KEY_NAME, this , mSetting);
    }
    

    public void CreateNewGameData()
    {
        DEV_IS_ALREADY_INIT = true;
        gameVo = new GameVo();
        gameVo.isValidData = true;

        gameVo.date.secondFromStart = 6 * 60 * 60;
        gameVo.date.Recalculate();

        #region playerVo

        playerVo = new PlayerVo();
        var property = playerVo.property;
        property.maxBlood = property.currentBlood = property.baseMaxBlood = 200;
        property.maxEnergy = property.currentEnergy = property.baseMaxEnergy = 300;
        property.maxHungry = property.currentHungry = property.baseMaxHungry = 300;
        property.baseMaxWeight = property.maxWeight = 100;

        #endregion

        #region mapVo

        var gen = new GenerateMapVoHelper();
        mapVo = gen.GenerateMapVo(3, 2);

        BuildingVo buildingVo = new BuildingVo();
        buildingVo.metaBuildingType = "Tutorial";
        mapVo.currentEnterBuildVo = buildingVo;
        #endregion

        #region stat

        Dictionary<string,string> statParam = new Dictionary<string, string>();

        int index = 0;
        foreach (var metaID in blackBoard.choiceToolSelectMetaIDs)
        {
            if (metaID == null)
            {
                continue;
            }
            statParam.Add("index" + index, metaID);
            index++;

            var meta = MetaItemConfig.instance.GetMetaItemByID(metaID);
            foreach (var boxItemInfo in meta.boxItemInfo)
            {
                ItemVo tempVo = ItemVo.GetNewOne(boxItemInfo.metaID);
                tempVo.num = boxItemInfo.num;
                playerVo.bagList.Add(tempVo);
            }
        }

        blackBoard.choiceToolSelectIndex = 0;
        blackBoard.choiceToolSelectMetaIDs = new string[3];
        #endregion

        GameStatistics.instance.CustomEvent("gameStart", statParam);
    }
}
