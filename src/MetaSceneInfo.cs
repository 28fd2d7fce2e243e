/*
 * Serializable config entries for scene generation: weighted building templates with an enemy
 * value, weighted room styles, and sub-room prefabs with a size and style.
 */
using UnityEngine;

[System.Serializable]
public class MetaSceneGenerateBuildingTemplateInfo
{
    public string key;
    public int weight = 0;
    /// <summary>
    /// 代表床，箱子的数量，或者当前这个区域的敌人
    /// </summary>
    public int enemyValue = 0;

    public bool IsRandom()
    {
        return key.StartsWith("R");
    }

    /// <summary>
    /// Parses a key of three underscore-separated parts, such as R_4_6, into _xNum 4 and _yNum 6.
    /// Any other shape, such as R_4, sets both to -1 and logs an error.
    /// </summary>
    public void GetRandomTypeBuildingSize(out int _xNum, out int _yNum)
    {
        string[] values = key.Split('_');
        if (values.Length == 3 && int.TryParse(values[1], out _xNum) && int.TryParse(values[2], out _yNum))
        {
            return;
        }
        else
        {
            _xNum = -1;
            _yNum = -1;
            Debug.LogError("Can't get building size with key: " + key);
        }
    }
}

[System.Serializable]
public class MetaSceneGenerateRoomStyleType
{
    public string key;
    public int weight = 0;
}

[System.Serializable]
public class MetaSubRoomInfo
{
    public string prefabID;
    public int weight = 0;
    public int roomSize = 0;
    public string roomStyle;
}
