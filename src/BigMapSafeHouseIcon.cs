/*
 * Shows a safe house on the big map in one of two states. When the building data marks it as a
 * safe house, the full icon is shown; otherwise the empty icon is shown. Either icon uses its gray
 * sprite while the tile is fogged.
 */
using UnityEngine;

public class BigMapSafeHouseIcon : BigMapBuildingIconBasic
{
    public SpriteRenderer emptyIcon;
    public Sprite emptyNormal;
    public Sprite emptyGray;

    public SpriteRenderer fullIcon;
    public Sprite fullIconNormal;
    public Sprite fullIconGray;

    /// <summary>
    /// Holds the renderer made visible by the last Refresh. GetIconTransform shakes it, so Refresh
    /// must run first, which Initialize ensures.
    /// </summary>
    private SpriteRenderer mCurrentIcon;

    protected override void Refresh()
    {
        if (mVo.isSetAsSafeHouse)
        {
            mCurrentIcon = this.fullIcon;
            fullIcon.gameObject.SetActive(true);
            this.emptyIcon.gameObject.SetActive(false);

            mCurrentIcon.sprite = mIsCurrentUnderFog ? fullIconGray : fullIconNormal;
        }
        else
        {
            mCurrentIcon = this.emptyIcon;
            this.fullIcon.gameObject.SetActive(false);
            this.emptyIcon.gameObject.SetActive(true);

            mCurrentIcon.sprite = mIsCurrentUnderFog ? emptyGray : emptyNormal;
        }
    }

    protected override Transform GetIconTransform()
    {
        return mCurrentIcon.transform;
    }
}
