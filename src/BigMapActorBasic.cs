/*
 * Shared base for big-map actors: it ties the actor's transform to the tile coordinates held in
 * its Vo, gives each actor its own path-finding engine, and reports the end of each round to the
 * logic manager. Subclasses override the hooks for their own round behaviour and call
 * OnRoundLogicFinish when they are done.
 */
using UnityEngine;

public class BigMapActorBasic : MonoBehaviour
{
    /// <summary>
    /// 逻辑管理器
    /// </summary>
    protected BigMapLogicManger mLogicManger;

    /// <summary>
    /// 寻路计算器
    /// </summary>
    protected BigMapPathFindEngine mPathFindEngine;

    public BigMapActorVo Vo { get; private set; }

    /// <summary>
    /// Order matters here: the manager, the Vo and the path engine are set before the subclass hook
    /// runs, and the transform is placed on the Vo's tile only after the hook.
    /// </summary>
    public void Initialize(BigMapLogicManger _logicManger, BigMapActorVo _vo)
    {
        mLogicManger = _logicManger;
        Vo = _vo;
        mPathFindEngine = new BigMapPathFindEngine();
        DoInitialzie();

        //设置位置
        SetPosByTile();
    }

    protected virtual void DoInitialzie()
    {

    }

    //开始执行当前角色的回合逻辑, 每一个角色的行为会有所不同
    public virtual void StartRoundLogic(int _roundStep)
    {

    }

    
    //回合逻辑被打断
    public void StopRound()
    {
        DoStopRound();
        // Runs after the subclass hook so the Vo holds the tile at the point where the actor was
        // stopped mid-move.
        UpdateVoTileIndexByCurrentPos();
    }

    protected virtual void DoStopRound()
    {

    }

    /// <summary>
    /// 获取角色当前逻辑坐标
    /// </summary>
    public CEIntVector2 GetActorPos()
    {
        return new CEIntVector2(Vo.x, Vo.y);
    }

    protected void OnRoundLogicFinish()
    {
        // The Vo is synced before the manager is told, so the manager reads the tile the actor
        // actually ended on.
        UpdateVoTileIndexByCurrentPos();
        mLogicManger.OnActorRoundLogicFinish();
    }

    //根据当前的tile位置参数, 设置角色在游戏中的位置
    protected void SetPosByTile()
    {
        Vector3 tileCenterPos = BigMapUtils.GetTileCenterPos(Vo.x, Vo.y);
        transform.localPosition = tileCenterPos;
    }

    /// <summary>
    /// 根据当前位置刷新VO的Tile索引数据
    /// </summary>
    protected void UpdateVoTileIndexByCurrentPos()
    {
        CEIntVector2 tileIndex = BigMapUtils.GetTileIndexByPos(transform.localPosition);
        Vo.x = tileIndex.x;
        Vo.y = tileIndex.y;
    }
}
