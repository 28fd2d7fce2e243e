/*
 * Shows an ordinary building on the big map. Each Refresh hides the finish marker, picks the gray
 * or normal sprite from the fog state, and shows the star group that matches the building's level.
 * The base class calls Refresh on setup and again on every fog change.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;
using CreativeSpore.SuperTilemapEditor;


// 普通建筑
public class BigMapBuildingIcon : BigMapBuildingIconBasic
{
    public SpriteRenderer buildingIcon;
    public GameObject finishIcon;
    public Sprite normalIcon;
    public Sprite grayIcon;
    public GameObject[] starGroupArray;

    protected override void Refresh()
    {
        if (finishIcon != null)
        {
            finishIcon.SetActive(false);
        }
        buildingIcon.sprite = mIsCurrentUnderFog ? grayIcon : normalIcon;

        //刷新星星
        if (starGroupArray != null && starGroupArray.Length > 0)
        {
            // The level comes from the building's meta info, looked up by metaBuildingType.
            MetaSceneGenerateBuildingInfo buildingInfo = MetaSceneGenerate.instance.GetBuildingInfoByID(mVo.metaBuildingType);
            RefreshStarByLevle(buildingInfo.level);
        }
    }

    protected override Transform GetIconTransform()
    {
        return buildingIcon.transform;
    }

    private void RefreshStarByLevle(int _level)
    {
        for (int i = 0; i < starGroupArray.Length; i++)
        {
            // Only the group at index level minus one stays active. Level 3 shows
            // starGroupArray[2]. A level of 0, or one above the array length, hides every group.
            starGroupArray[i].SetActive(i == (_level - 1));
        }
    }
}
