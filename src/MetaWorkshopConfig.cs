/*
 * Workshop config, deserialized by JsonUtility from the Config/WorkshopConfig text asset on the
 * first access to instance. Initialize groups the level entries by type string into a dictionary,
 * which the max-level and level-info lookups read. Sleep entries are scanned linearly by level and
 * index. Lookups that miss log an error and return null or 0.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class MetaWorkshopConfig
{
    public const string WORKSHOP_TYPE_TOOL = "Tool";
    public const string WORKSHOP_TYPE_BED = "Bed";
    public const string WORKSHOP_TYPE_FOOD = "Food";

    public MetaWorkShopLevelInfo[] levelupInfoList = null;
    public MetaWorkshopSleepInfo[] sleepInfoList = null;

    Dictionary<string, List<MetaWorkShopLevelInfo>> mAllWorkshopInfoDic = null;


	static MetaWorkshopConfig mInstance = null;
    public static MetaWorkshopConfig instance
    {
        get
        {
            if (mInstance == null)
			{
				// This object is replaced on the next line by the deserialized one.
				mInstance = new MetaWorkshopConfig();
				TextAsset file = Resources.Load<TextAsset>("Config/WorkshopConfig");
                mInstance = JsonUtility.FromJson<MetaWorkshopConfig>(file.text);
				// Must run before any lookup, because the dictionary is built only here.
				mInstance.Initialize();
			}
            return mInstance;
        }
    }

    public void Initialize()
    {
        mAllWorkshopInfoDic = new Dictionary<string, List<MetaWorkShopLevelInfo>>();
        for (int i = 0; i < levelupInfoList.Length; i++)
        {
            MetaWorkShopLevelInfo info = levelupInfoList[i];
            List<MetaWorkShopLevelInfo> list;
            if (!mAllWorkshopInfoDic.TryGetValue(info.type, out list))
            {
                list = new List<MetaWorkShopLevelInfo>();
                mAllWorkshopInfoDic[info.type] = list;
            }
            // Entries keep their file order within each type.
            list.Add(info);
        }
    }


    public MetaWorkshopSleepInfo GetSleepInfoByLevelAndIndex(int _level, int _index)
    {
        for (int i = 0; i < sleepInfoList.Length; i++)
        {
            MetaWorkshopSleepInfo meta = sleepInfoList[i];
            if (meta.level == _level && meta.index == _index)
            {
                return meta;
            }
        }
        Debug.LogError("Can't find meta with level: " + _level + " index: " + _index);
        return null;
    }

    public int GetWorkshopMaxLevel(string _workshopType)
    {
        List<MetaWorkShopLevelInfo> list;
        if (mAllWorkshopInfoDic.TryGetValue(_workshopType, out list))
        {
            // The max level is the number of entries for the type, so three Tool entries give 3
            // whatever their level values are.
            return list.Count;
        }
        else
        {
            Debug.LogError("Can't get workshop with type: " + _workshopType);
            return 0;
        }
    }

    public MetaWorkShopLevelInfo GetWorkshopLevelInfo(string _workshopType, int _level)
    {

        List<MetaWorkShopLevelInfo> list;
        if (mAllWorkshopInfoDic.TryGetValue(_workshopType, out list))
        {
            // Matches on the level field, not on the position in the list.
            MetaWorkShopLevelInfo info = list.Find(x => x.level == _level);
            if (info == null)
            {
                Debug.LogError("Can't get workshop meta with type : " + _workshopType + " level : " + _level);
            }
            return info;
        }
        else
        {
            Debug.LogError("Can't get workshop with type: " + _workshopType);
            return null;
        }
    }

}
