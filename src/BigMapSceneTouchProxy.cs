/*
 * Forwards map taps to BigMapLogicManger. After Initialize it listens to EasyTouch touch-up events
 * and, while enabled, turns each touch into a tile index. It calls ClickAtEmptyTile only for taps
 * inside the 30 by 20 grid that picked no object.
 */
using HedgehogTeam.EasyTouch;
using UnityEngine;

public class BigMapSceneTouchProxy
{
    private bool mIsEnable = false;
    private BigMapLogicManger mLogicManger;

    public BigMapSceneTouchProxy()
    {

    }

    /// <summary>
    /// Write-only; the manager switches it off and on around rounds.
    /// </summary>
    public bool isEnable { set { this.mIsEnable = value; } }

    public void Initialize(BigMapLogicManger _logicManger)
    {
        this.mLogicManger = _logicManger;

        EasyTouch.On_TouchUp += ClickOnScreen;
        mIsEnable = true;
    }

    public void Destory()
    {
        // Must be called before the manager goes away, since the static event keeps this handler
        // until it is removed.
        EasyTouch.On_TouchUp -= ClickOnScreen;
        mIsEnable = false;
    }

    private void ClickOnScreen(Gesture gesture)
    {
        if (mIsEnable == false)
        {
            return;
        }
        Vector3 point = gesture.GetTouchToWorldPoint(0);
        CEIntVector2 tileInfo = BigMapUtils.GetTileIndexByPos(point);

        // For example, world point (13.5, 7.3) gives tile (11, 6), which passes. Negative
        // positions floor to negative indices and are dropped.
        if (tileInfo.x >= 0 && tileInfo.x < 30 && tileInfo.y >= 0 && tileInfo.y < 20)
        {
            if (gesture.pickedObject == null)
            {
                this.mLogicManger.ClickAtEmptyTile(tileInfo.x, tileInfo.y);
            }
        }
    }
}
