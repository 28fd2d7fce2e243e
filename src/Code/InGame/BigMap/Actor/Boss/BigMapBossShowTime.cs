/*
 * Plays the boss intro on the big map. On Start it blocks touch input and moves the camera from
 * the player onto this boss. After two seconds it spawns the boss's intro prefab under the GUI
 * effect root, waits five more seconds, then returns the camera to the player and re-enables
 * touch. SetMetaID must be called before the prefab is loaded, which happens after the first wait.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Code.InGame.BigMap.Actor.Boss
{
    /// <summary>
    /// 大地图一开始的boss出场动画
    /// </summary>
    public class BigMapBossShowTime : MonoBehaviour
    {
        private string mBossMetaID;



        private const float FORCE_TO_BOSS_TIME = 1f;
        private const float WAIT_FOR_SHOW_TIME_TIME = 1f;
        private const float FORCE_TO_PLAYER_TIME = 1f;
        private const float SHOW_TIME_PLAY_TIME = 5f;


        // Use this for initialization
        void Start()
        {
            StartCoroutine(RunShowTimeLogic());
        }


        //先摄像头对准boss, 然后播放动画, 镜头回到玩家
        private IEnumerator RunShowTimeLogic()
        {
            //禁用用户输入
            CopyEngineFacade.NOTIFY.Broadcast("notify::GUIDisableTouch");

            //设置摄像头跟随boss, 一段时间后, 镜头回到玩家, 
            ProCamera2D.Instance.AddCameraTarget(transform, FORCE_TO_BOSS_TIME, 1, 1);
            // Requires a BigMapPlayer object under SceneRoot; its transform is reused when the
            // camera returns.
            GameObject playerGo = GameObject.Find("SceneRoot/BigMapPlayer");
            Transform playerTrans = playerGo.transform;
            ProCamera2D.Instance.RemoveCameraTarget(playerTrans, 1);

            // Covers the 1 s camera move plus a 1 s hold before the intro plays.
            yield return new WaitForSeconds(FORCE_TO_BOSS_TIME + WAIT_FOR_SHOW_TIME_TIME);

            //通知启动动画
            GameObject prefab = CopyEngineFacade.RES.GetRes<GameObject>("Prefab/GUI/BossShowTime/" + mBossMetaID + "_ShowTime");
            Transform rootTrans = GameObject.Find("Canvas/GUIEffectRoot").transform;
            GameObject.Instantiate(prefab, rootTrans);

            yield return new WaitForSeconds(SHOW_TIME_PLAY_TIME);

            // The boss target is removed and the player added with the same 1 s transition, so the
            // camera pans back in one move.
            ProCamera2D.Instance.RemoveCameraTarget(transform, FORCE_TO_PLAYER_TIME);
            ProCamera2D.Instance.AddCameraTarget(playerTrans, FORCE_TO_PLAYER_TIME, 1, 1);

            CopyEngineFacade.NOTIFY.Broadcast("notify::GUIEnableTouch");
        }

        public void SetMetaID(string _metaID)
        {
            mBossMetaID = _metaID;
        }
    }

}
