/*
 * Boss actor that spends each round's steps first sleeping and then chasing the player one tile
 * per step, with each tween starting the next step from its completion callback. On every frame of
 * movement it re-derives its tile and tells the logic manager when that tile matches the player's.
 * When the steps run out, the round ends through OnRoundLogicFinish.
 */
using DG.Tweening;
using UnityEngine;

public class BigMapBoss : BigMapActorBasic
{
    private DG.Tweening.Tween mCurrentTween;

    public float speed = 0.7f;
    

    //剩余的移动回合数
    private int mRemainMoveRound;

    protected override void DoInitialzie()
    {
    }
    
    public override void StartRoundLogic(int _roundStep)
    {
        mRemainMoveRound = _roundStep;

        if (Vo.bossRemainSleepRoundNum > 0)
        {
            // Sleep rounds are paid out of the step budget. With 3 steps and 2 sleep rounds, 2 are
            // consumed, 1 move remains and sleep drops to 0. The chase then starts after 0.7 * 0.7
            // * 2 = 0.98 s at the default speed.
            int reduceNum = Mathf.Min(mRemainMoveRound, Vo.bossRemainSleepRoundNum);
            mRemainMoveRound -= reduceNum;
            Vo.bossRemainSleepRoundNum -= reduceNum;

            Invoke("TryToChasePlayerForOneRound", 0.7f * speed * reduceNum);
        }
        else
        {
            TryToChasePlayerForOneRound();
        }
        
    }

    private void TryToChasePlayerForOneRound()
    {
        if (mRemainMoveRound > 0)
        {
            mRemainMoveRound--;
            //更新玩家坐标
            BigMapActorVo playerVo = VoManger.instance.mapVo.player;
            //计算路线
            CEPathFindResult result = CEPathFind.FindPath(Vo.x, Vo.y, playerVo.x, playerVo.y, mPathFindEngine);
            // paths[0] is the boss's own tile, so a usable path needs at least two entries, and
            // paths[1] is the next tile to step onto.
            if (result.isHavePath && result.paths.Length > 1)
            {
                //从寻路返回结果中提取的目标点
                Vector3 tilePos = BigMapUtils.GetTileCenterPos(result.paths[1].x, result.paths[1].y);
                mCurrentTween = transform.DOMove(tilePos, speed * 0.7f)
                    .SetEase(DG.Tweening.Ease.Linear)
                    .OnUpdate(UpdateDuringChase)
                    .OnComplete(TryToChasePlayerForOneRound);
            }
            else
            {
                Debug.LogError("BigMap Boss can't find path should not happen");
                // The step is counted before the path search, so this recursion ends once
                // mRemainMoveRound reaches zero.
                TryToChasePlayerForOneRound();
            }
        }
        else
        {
            mCurrentTween = null;
            OnRoundLogicFinish();
        }
    }


    //追踪时, 每一frame刷新
    private void UpdateDuringChase()
    {
        //更新坐标
        UpdateVoTileIndexByCurrentPos();
        //和玩家的坐标进行比较
        BigMapActorVo playerVo = VoManger.instance.mapVo.player;
        // While the tiles match, this can fire on every frame of the tween.
        if (Vo.x == playerVo.x && Vo.y == playerVo.y)
        {
            mLogicManger.OnBossChaseOnPlayer();
        }
    }

    protected override void DoStopRound()
    {
        // Cancels a pending delayed chase start as well as the running tween.
        CancelInvoke();
        if (mCurrentTween != null)
        {
            mCurrentTween.Kill();
        }
    }
}
