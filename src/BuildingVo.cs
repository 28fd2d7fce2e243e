/*
 * Describes one building on the map: its tile size and position, safe-house flag, enemy value, two
 * lists of stuff records (active and passive) and a discoveredRate that only grows. UID lookups
 * search the active list first, then the passive list. CalculateDiscoveredRate counts the ChestVo
 * entries in the passive list and raises discoveredRate to the share that are removed.
 * GetNpcActorVoByMetaID scans the passive list for NPC records.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class BuildingVo
{
    public bool isAlreadyGenerate = false;

    public List<BuildingStuffVoBasic> allActiveCreateStuffList;
    //only get when scene loaded
    public List<BuildingStuffVoBasic> allPassiveCreateStuffList;

    public int tileXNum = 0;
    public int tileYNum = 0;

    public bool isSetAsSafeHouse = false;
    public string metaBuildingType;
    public int enemyValue = 0;
    public int x = 0;
    public int y = 0;

    //0-100 : 已经探索到东西的概率，如果 100 一定是探索完了
    //目前就是箱子保存的逻辑，
    public int discoveredRate = 0;

    public BuildingVo()
    {
        allActiveCreateStuffList = new List<BuildingStuffVoBasic>();
        allPassiveCreateStuffList = new List<BuildingStuffVoBasic>();
    }


    /// <summary>
    /// Returns the first record whose UID matches, cast to T. The explicit cast throws
    /// InvalidCastException if the found record is not a T. A UID found in neither list gives
    /// default(T), which is null.
    /// </summary>
    public T GetStuffVoByUID<T>(string _uid) where T: BuildingStuffVoBasic
    {
        BuildingStuffVoBasic vo = null;
        if (allActiveCreateStuffList != null)
        {
            vo = allActiveCreateStuffList.Find((x => x.UID == _uid));
            if (vo != null)
            {
                return (T)vo;
            }
        }

        if (allPassiveCreateStuffList != null)
        {
            vo = allPassiveCreateStuffList.Find((x => x.UID == _uid));
            if (vo != null)
            {
                return (T)vo;
            }
        }


        return default(T);
    }

    /// <summary>
    /// The Add methods create their list if it is null, so a deserialized instance with a missing
    /// list still accepts records.
    /// </summary>
    public void AddActiveCreateStuffVo(BuildingStuffVoBasic _vo)
    {
        if (allActiveCreateStuffList == null)
        {
            allActiveCreateStuffList = new List<BuildingStuffVoBasic>();
        }

        allActiveCreateStuffList.Add(_vo);
    }


    public void AddPassiveCreateStuffVo(BuildingStuffVoBasic _vo)
    {
        if (allPassiveCreateStuffList == null)
        {
            allPassiveCreateStuffList = new List<BuildingStuffVoBasic>();
        }

        allPassiveCreateStuffList.Add(_vo);
    }

    public void TryToRemoveFromActiveStuffVo(BuildingStuffVoBasic _vo)
    {
        // Expects allActiveCreateStuffList to exist. A record that is not in the list is ignored
        // by List.Remove.
        allActiveCreateStuffList.Remove(_vo);
    }

    public void CalculateDiscoveredRate()
    {
        int total = 0;
        int finish = 0;
        // Only ChestVo entries count, so other stuff types never affect the rate.
        allPassiveCreateStuffList.ForEach((vo) =>
        {
            //箱子完成条件为打开
            if (vo is ChestVo)
            {
                total++;
                ChestVo chestVo = (ChestVo)vo;
                if (chestVo.isRemoved)
                {
                    finish++;
                }
            }
        });
        // With no chests there is nothing to measure, and discoveredRate keeps its old value.
        if (total == 0)
        {
            return;
        }
        // For example, 3 chests with 2 removed gives floor(2/3 * 100) = 66. When every chest is
        // removed, the value is set to 100 directly.
        int currentRate = (total == finish) ? 100 : Mathf.FloorToInt((float)finish / (float)total * 100);
        //只能变大
        if (currentRate > discoveredRate)
        {
            discoveredRate = currentRate;
        }
    }

    /// <summary>
    /// 不一定能找到，只能在已经注册的里面查找
    /// </summary>
    /// <param name="_metaID"></param>
    /// <returns></returns>
    public Code.Data.Vo.Building.Stuff.NPCActorVo GetNpcActorVoByMetaID(string _metaID)
    {
        // Returns the first NPCActorVo whose npcMetaID matches. If none matches, it logs an error
        // and returns null.
        foreach (BuildingStuffVoBasic stuffVo in allPassiveCreateStuffList)
        {
            if (stuffVo is Code.Data.Vo.Building.Stuff.NPCActorVo)
            {
                Code.Data.Vo.Building.Stuff.NPCActorVo npcVo = (Code.Data.Vo.Building.Stuff.NPCActorVo)stuffVo;
                if (npcVo.npcMetaID == _metaID)
                {
                    return npcVo;
                }
            }
        }
        Debug.LogError("Can't find NPCActor with metaID " + _metaID + " in current scene");
        return null;
    }
}
