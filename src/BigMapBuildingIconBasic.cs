/*
 * Shared base for building icons on the big map. Initialize must run once with the building's
 * data. It records whether the tile is fogged, subscribes to the fog-change notification, sets the
 * localized name, draw order and position, then calls the subclass Refresh. On each fog change the
 * fog flag may be re-read and Refresh runs again. A subclass-provided icon transform is shaken
 * when the tile is revealed.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;

public class BigMapBuildingIconBasic : MonoBehaviour
{
    protected bool mIsCurrentUnderFog = false;
    protected BuildingVo mVo = null;

    public void Initialize(BuildingVo _vo)
    {
        mVo = _vo;
        mIsCurrentUnderFog = VoManger.instance.mapVo.isUnderGrayTile(mVo.x, mVo.y);

        // The listener stays registered until OnDestroy removes it.
        CopyEngineFacade.NOTIFY.AddListener("NotifyConfig::BigMapFogVoChange", OnReceveFogVoChange);

        TextMeshPro nameTf = transform.Find("NameTF").GetComponent<TextMeshPro>();
        string buildingName = CopyEngineFacade.I18N.GetText(_vo.metaBuildingType + "_Name");
        nameTf.text = buildingName;

        UnityEngine.Rendering.SortingGroup sortingGroup = GetComponent<UnityEngine.Rendering.SortingGroup>();
        // Negating the tile row makes icons lower on the map draw over icons above them. For
        // example, y=3 gets order -3 and draws above y=5 at order -5.
        sortingGroup.sortingOrder = -mVo.y;

        transform.localPosition = BigMapUtils.GetTileCenterPos(mVo.x, mVo.y);

        Refresh();
    }

    private void OnDestroy()
    {
        CopyEngineFacade.NOTIFY.RemoveListener("NotifyConfig::BigMapFogVoChange", OnReceveFogVoChange);
    }

    private void OnReceveFogVoChange()
    {
        bool needShowUpAnimation = false;
        // Fog is re-read only while the icon is still fogged. Once revealed it never turns gray
        // again, and the shake plays only on that fogged-to-clear transition.
        if (mIsCurrentUnderFog)
        {
            mIsCurrentUnderFog = VoManger.instance.mapVo.isUnderGrayTile(mVo.x, mVo.y);
            needShowUpAnimation = !mIsCurrentUnderFog;
        }
        Refresh();

        if (needShowUpAnimation)
        {
            PlayShowUpAnimation();
        }
    }

    protected virtual void Refresh() { }

    /// <summary>
    /// Subclasses return the sprite transform to shake; the base returns null.
    /// </summary>
    protected virtual Transform GetIconTransform() { return null; }

    private void PlayShowUpAnimation()
    {
        Transform iconTf = GetIconTransform();
        iconTf.DOShakeScale(0.5f, Vector3.up * 0.3f, 10, -1f, true);
    }
}
