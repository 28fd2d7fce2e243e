/*
 * Player actor on the big map: SetDestination computes a path, and StartRoundLogic tweens along it
 * at 0.7 s per tile while a per-frame callback detects arrival at each new tile centre. Each
 * arrival clears fog around the tile and charges energy, hunger or blood, and game time. Unless
 * that tile is the goal, it may also randomly trigger entering a street. Death or the end of the
 * tween hands control back to the logic manager.
 */
using UnityEngine;
using DG.Tweening;

public class BigMapPlayer : BigMapActorBasic
{
    private DG.Tweening.Tween mCurrentTween; //当前的动画

    /// <summary>
    /// Last tile whose arrival costs were applied; it keeps the same tile from being charged twice.
    /// </summary>
    private CEIntVector2 mLastCheckPlayerTile; //最后一次玩家所在

    private CEPathFindResult mPathFindResult; //寻路结果

    //绘制线条的渲染组件
    public BigMapPlayerPathRender pathRender;


    /// <summary>
    /// Goal tile from the last SetDestination call, used to skip the street roll on arrival there.
    /// </summary>
    private int mGloalTileX;
    private int mGloalTileY;

    protected override void DoStopRound()
    {
        if (mCurrentTween != null)
        {
            mCurrentTween.Kill();
            mCurrentTween = null;
        }
    }

    /// <summary>
    /// 设置目的地, 返回路径长度
    /// </summary>
    public int SetDestination(int _tileX, int _tileY)
    {
        mGloalTileX = _tileX;
        mGloalTileY = _tileY;
        mPathFindResult = CEPathFind.FindPath(Vo.x, Vo.y, _tileX, _tileY, mPathFindEngine);
        if (mPathFindResult.isHavePath)
        {
            // Step count excluding the starting tile; -1 means no path was found.
            return mPathFindResult.paths.Length - 1;
        }
        else
        {
            return -1;
        }
    }

    public override void StartRoundLogic(int _roundStep)
    {
        //把寻路信息转化为移动点信息
        Vector3[] movePosList = new Vector3[mPathFindResult.paths.Length - 1];
        for (int i = 1; i < mPathFindResult.paths.Length; ++i)
        {
            Vector3 targetPos = BigMapUtils.GetTileCenterPos(mPathFindResult.paths[i].x, mPathFindResult.paths[i].y);
            movePosList[i - 1] = targetPos;
        }

        mLastCheckPlayerTile = BigMapUtils.GetTileIndexByPos(transform.localPosition);

        mCurrentTween = transform.DOPath(movePosList, movePosList.Length * 0.7f, PathType.Linear, PathMode.Ignore, 1, Color.green)
            .SetEase(Ease.Linear)
            .OnUpdate(OnPlayerMoveUpdate)
            .OnComplete(OnPlayerMoveFinish);

        //渲染路径
        pathRender.RenderPath(transform, mPathFindResult.paths);
    }

    private void OnPlayerMoveUpdate()
    {
        CEIntVector2 tilePosNow = BigMapUtils.GetTileIndexByPos(transform.localPosition);

        //如果走到了下一份tile
        if (tilePosNow != mLastCheckPlayerTile)
        {
            //更新当前tile
            UpdateVoTileIndexByCurrentPos();
            //如果玩家接近下一路径
            Vector3 currentTilePos = BigMapUtils.GetTileCenterPos(tilePosNow.x, tilePosNow.y);

            //如果和tile中心距离差距小于0.2, 那么认为到达了这个中心
            if (Vector3.Distance(currentTilePos, transform.localPosition) <= 0.2f)
            {
                //除去雾气
                MapVo mapVo = VoManger.instance.mapVo;
                mapVo.MarkTileAroundNoForgOfWar(tilePosNow.x, tilePosNow.y);

                mLastCheckPlayerTile = tilePosNow;
                PlayerMoveToNextTile(tilePosNow.x, tilePosNow.y);
            }
        }
    }

    private void OnPlayerMoveFinish()
    {
        mCurrentTween = null;
        pathRender.Stop();

        OnRoundLogicFinish();
    }

    //玩家处于新地点时
    private void PlayerMoveToNextTile(int _tileX, int _tileY)
    {
        //增加消耗

        PlayerProperty rp = VoManger.instance.playerVo.property;
        rp.SubEnergy(5);

        //如果饥饿值足够, 那么直接减少饥饿值, 否则不足的部分减少生命值
        if (rp.currentHungry >= 5)
        {
            rp.SubHungry(5);
        }
        else
        {
            //计算AP受伤的部分, 并且扣除血量
            float failNum = (5-(int)rp.currentHungry) * 1.0f;
            rp.SubHungry(5);
            rp.SubBlood(Mathf.FloorToInt(failNum));

            //如果没有生命值了, 弹窗并且返回最后一个出生点
            if (rp.currentBlood <= 0)
            {
                mLogicManger.OnPlayerDiedOnRoad();
                // Returning here skips the time cost and the street roll once the player has died.
                return;
            }
        }
        //增加时间
        int spendTime = 3600;

        //当前推进时间
        GameDateTime date = VoManger.instance.gameVo.date;

        date.AddSecond(spendTime);


        //检查当前玩家推动的点是否为目的地点, 如果不是目的地点, 那么有一定概率进入城中
        if (mGloalTileX == _tileX && mGloalTileY == _tileY)
        {
            //如果抵达了最终目的地, 不做判断, 后续该判断由地图触发
            return;
        }

        // Range(0, 101) yields 0 to 100, and the branch runs for the values 0 through 10.
        if (UnityEngine.Random.Range(0, 101) <= 10) //10%概率进入城中
        {
            //触发进入游戏场景, 判定是否遭遇
            mLogicManger.OnPlayerWantEnterStreet();
        }
    }
}
