/*
 * Places bosses on the big map by game day: boss B001 from day 10, and also B002 from day 20. A
 * boss is skipped if an actor for it is already in the scene list, or if its saved data shows zero
 * blood. Otherwise its saved data is fetched or created at a random tile, its sleep rounds are
 * set, and a prefab actor is spawned, initialized and appended to the list. The manager calls this
 * at start and after every finished round; the duplicate check keeps a boss from spawning twice.
 */
using Code.InGame.BigMap.Actor.Boss;
using System.Collections.Generic;
using UnityEngine;

namespace Code.InGame.BigMap.Manger.Sub
{
    public class BigMapSceneBossInitHelper
    {
        public static void TryToPutBossOnMap(List<BigMapActorBasic> _allSceneActorList, BigMapLogicManger _logicManger)
        {
            GameDateTime currentDate = VoManger.instance.gameVo.date;
            if (currentDate.day >= 10)
            {
                TryPutBossOnMap("B001", _allSceneActorList, _logicManger);
            }
            if (currentDate.day >= 20)
            {
                TryPutBossOnMap("B002", _allSceneActorList, _logicManger);
            }
        }

        private static void TryPutBossOnMap(string _bossMetaID, List<BigMapActorBasic> _allSceneActorList, BigMapLogicManger _logicManger)
        {
            //如果场景上已经有了这个Boss，那就不用再放一份了
            if (_allSceneActorList.Find(boss => { return boss.Vo.metaID == _bossMetaID; }) != null)
            {
                return;
            }

            //能够走到这里，说明场景上还没有这个Boss,查找数据上有没有，没有的话，就创建一份新的
            BigMapActorVo bossVo = GetOrCreateBossVo(_bossMetaID);
            //如果Boss的Vo数据显示他已经死了，就无需再处理逻辑。
            if (bossVo.bossVo.blood <= 0)
            {
                return;
            }

            //没死就可以让Boss休息一下
            BigMapActorVo playerVo = VoManger.instance.mapVo.player;
            // Reset on every spawn. A boss placed on the player's own tile gets 3 sleep rounds;
            // any other starts at 0.
            bossVo.bossRemainSleepRoundNum = 0;
            if (bossVo.x == playerVo.x && bossVo.y == playerVo.y)
            {
                bossVo.bossRemainSleepRoundNum = 3;
            }

            //判断完毕后，生成新的场景角色
            CretaeBossActor(bossVo, _allSceneActorList, _logicManger);
        }

        private static BigMapActorVo GetOrCreateBossVo(string _bossMetaID)
        {
            // Reusing the saved entry keeps the boss's position, blood and CG flag across scene
            // loads.
            BigMapActorVo bossVo = VoManger.instance.mapVo.bossList.Find(boss => { return boss.metaID == _bossMetaID; });
            if (bossVo != null)
            {
                return bossVo;
            }

            ActorVo bossHolderVo = new ActorVo();
            MetaActorInfo metaBossInfo = MetaActorConfig.instance.GetActorInfo(_bossMetaID);
            bossHolderVo.blood = metaBossInfo.blood;
            bossHolderVo.prefabID = _bossMetaID;

            bossVo = new BigMapActorVo()
            {
                metaID = _bossMetaID,
                x = Random.Range(0, 30),
                y = Random.Range(0, 20),
                bossVo = bossHolderVo
            };
            //加入到Vo数据表中
            VoManger.instance.mapVo.bossList.Add(bossVo);
            return bossVo;
        }

        private static void CretaeBossActor(BigMapActorVo _bossVo, List<BigMapActorBasic> _allSceneActorLis, BigMapLogicManger _logicManger)
        {
            //生成Boss角色实体
            GameObject prefabObj = CopyEngineFacade.RES.GetRes<GameObject>("Prefab/BigMap/Boss/BigMapBossIcon_" + _bossVo.metaID);
            GameObject bossGo = GameObject.Instantiate(prefabObj, _logicManger.transform);
            BigMapActorBasic bossActor = bossGo.GetComponent<BigMapActorBasic>();
            bossActor.Initialize(_logicManger, _bossVo);

            //Boss第一次被放在大地图上时需要播放一段CG动画，是2D剪影的boss走路那种，这里就是把那个动画挂载上去
            if (_bossVo.isPlayedShowTimeCG == false)
            {
                // The flag is set in the saved data before the component is added, so the CG plays
                // only on a boss's first placement.
                _bossVo.isPlayedShowTimeCG = true;
                BigMapBossShowTime bossShowTimeCom = bossGo.AddComponent<BigMapBossShowTime>();
                bossShowTimeCom.SetMetaID(_bossVo.metaID);
            }

            _allSceneActorLis.Add(bossActor);
        }
    }
}
