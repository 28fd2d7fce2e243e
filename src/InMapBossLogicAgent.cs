/*
 * Moves one boss along a path toward the player on the big map, one path step per elapsed hour,
 * and instantiates the boss in the scene once it stands on the player's tile. Initialize finds the
 * path once. Each Tick then sets the boss tile from the hour count, broadcasts the rounds left and
 * checks for the overlap. Once the boss has entered, later Ticks return at once.
 */
using UnityEngine;
using Code.InGame.GamePlay.Actor.Common.ObjectHolder;

public class InMapBossLogicAgent
{
    /// <summary>
    /// 代表一个boss在大地图上需要的的数据对象
    /// </summary>
    BigMapActorVo mBigMapBossVo;

    /// <summary>
    /// boss 当前的路线
    /// </summary>
    CEPathFindResult mPathResult;

    /// <summary>
    /// 当前boss是否已经进入关卡了
    /// </summary>
    bool mIsBossAlreadyEnterScene;

    /// <summary>
    /// boss的在scene的起始位置
    /// </summary>
    Transform mStartTrans;

    /// <summary>
    /// 一回合是一个小时,这是现在的回合
    /// </summary>
    int mCurrentMoveRoundIndex;

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="_bossVo"></param>
    public void Initialize(BigMapActorVo _bossVo, Transform _startTrans)
    {
        mBigMapBossVo = _bossVo;
        mStartTrans = _startTrans;
        BigMapActorVo player = VoManger.instance.mapVo.player;
        // The path leads to where the player stands now; nothing in this class finds the path
        // again later.
        mPathResult = CEPathFind.FindPath(_bossVo.x, _bossVo.y, player.x, player.y, new BigMapPathFindEngine());
    }

    /// <summary>
    /// AI 的Tick函数
    /// </summary>
    /// <param name="_passedHour"></param>
    public void Tick(int _passedHour)
    {
        if (mIsBossAlreadyEnterScene)
            return;
        mCurrentMoveRoundIndex = Mathf.FloorToInt(_passedHour / 1f);
        SetBossPosByCurrentRoundIndex();
        TryToCreateBoss();
    }

    void SetBossPosByCurrentRoundIndex()
    {
        if (mPathResult.isHavePath)
        {
            BigMapActorVo player = VoManger.instance.mapVo.player;
            // Clamped so the boss waits at the last step once the hours pass the path's end. For
            // example, a 4-step path at hour 6 uses index 3 and leaves 0 rounds. With no path, the
            // position stays as it is.
            int targetPathIndex = System.Math.Min(mCurrentMoveRoundIndex, mPathResult.paths.Length - 1);

            mBigMapBossVo.x = mPathResult.paths[targetPathIndex].x;
            mBigMapBossVo.y = mPathResult.paths[targetPathIndex].y;

            int remainRound = (mPathResult.paths.Length - 1) - targetPathIndex;

            CopyEngineFacade.NOTIFY.Broadcast<int>("notfy:bmdpis", remainRound);

            Debug.LogFormat("Boss 目前在 x:{0} y:{1} 玩家目前在 x:{2} y:{3} {4}回合后到达", mBigMapBossVo.x, mBigMapBossVo.y, player.x, player.y, remainRound);
        }
    }

    void TryToCreateBoss()
    {
        /// 判断Boss位置是否于玩家当前位置重叠
        BigMapActorVo player = VoManger.instance.mapVo.player;
        // Only an exact tile match starts the entry; the flag set next stops all later ticks.
        if (mBigMapBossVo.x == player.x && mBigMapBossVo.y == player.y)
        {
            mIsBossAlreadyEnterScene = true;
            Debug.Log("创建Boss");
            // The boss appears at the start transform chosen in Initialize, at unit scale, and its
            // holder rebuilds it from the boss data.
            mBigMapBossVo.bossVo.posV3 = mStartTrans.transform.position;
            mBigMapBossVo.bossVo.localScaleV3 = Vector3.one;
            GameObject prefab = CopyEngineFacade.RES.GetRes<GameObject>(MetaPrefabPath.instance.GetPath(mBigMapBossVo.bossVo.prefabID));
            GameObject bossObj = GameObject.Instantiate<GameObject>(prefab);
            ZombieObjectHolder holder = bossObj.GetComponent<ZombieObjectHolder>();
            holder.ReCreateByVo(mBigMapBossVo.bossVo);
            SoundManger.instance.SwitchBgMusic(SoundManger.BG.InGameBoss);
            CopyEngineFacade.NOTIFY.Broadcast("notfy:baaps");
        }
    }
}
