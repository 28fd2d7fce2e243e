/*
 * Keeps one icon per buff in the player's buff list, refreshing every second and whenever the buff
 * change notice is broadcast. Each refresh reuses the icon already bound to a buff and takes new
 * icons from the pool for new buffs. Icons whose buffs are no longer listed go back to the pool,
 * and children are ordered by sort ID so older buffs stay ahead of newer ones.
 */
using Code.Data.Vo.Player.Buff;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Code.GUI.SceneUI.GameSceneUI.BuffIconBar
{
    public class BuffIconBar : MonoBehaviour
    {
        public GameObject BuffIconPrefab;

        //存储所有Icon, 从上往下
        private List<BuffIconCp> mAllIconList;

        //临时交换列表
        private List<BuffIconCp> mTempSwapList;

        //当前最大排序位置
        private int mMaxSortOrder;

        // Use this for initialization
        void Start()
        {
            mAllIconList = new List<BuffIconCp>();
            mTempSwapList = new List<BuffIconCp>();
            // Sort IDs only grow and are never reused, so an icon keeps its place relative to
            // icons created before and after it.
            mMaxSortOrder = 1; //从1开始吧, 方便排序
            StartCoroutine(OnTimeTick());
            CopyEngineFacade.NOTIFY.AddListener("notify::BuffVoChange", RefreshAllBuffIcon);
            RefreshAllBuffIcon();
        }


        private void OnDestroy()
        {
            CopyEngineFacade.NOTIFY.RemoveListener("notify::BuffVoChange", RefreshAllBuffIcon);
        }


        private IEnumerator OnTimeTick()
        {
            yield return new WaitForSeconds(1);
            RefreshAllBuffIcon();
            // Each tick starts a fresh coroutine for the next second, so the refresh repeats until
            // the GameObject is destroyed or deactivated.
            StartCoroutine(OnTimeTick());
        }

        /// <summary>
        /// 重新刷新所有buff图标
        /// </summary>
        private void RefreshAllBuffIcon()
        {
            List<BuffVo> currentBuffVoList = VoManger.instance.playerVo.buffVoList;

            //复用旧的或者添加新的
            foreach (BuffVo vo in currentBuffVoList)
            {
                // Matched icons are taken out of mAllIconList, so after the loop it holds only
                // icons whose buffs are gone.
                BuffIconCp buffIconCp = GetAndRemoveBuffIconByVo(vo);
                if (buffIconCp != null)
                {
                    buffIconCp.Refresh();
                }
                else
                {
                    GameObject iconGo = GeneralUtils.CECloneFromPool(BuffIconPrefab);
                    buffIconCp = iconGo.GetComponent<BuffIconCp>();
                    buffIconCp.Initialize(vo, mMaxSortOrder);
                    buffIconCp.transform.parent = transform;
                    mMaxSortOrder += 1;
                }
                mTempSwapList.Add(buffIconCp);
            }

            //回收失效的
            mAllIconList.ForEach(x =>
            {
                // Everything still in the old list belongs to a buff no longer present, so it is
                // returned to the pool.
                GeneralUtils.CERecylseToPool(x.gameObject, false);
            });
            mAllIconList.Clear();

            //更新引用
            List<BuffIconCp> tmpList = mAllIconList;
            mAllIconList = mTempSwapList;
            mTempSwapList = tmpList;

            //排序
            foreach (BuffIconCp icon in mAllIconList)
            {
                icon.transform.SetSiblingIndex(icon.sortID);
            }
        }

        //通过vo查找旧的, 并删除
        private BuffIconCp GetAndRemoveBuffIconByVo(BuffVo _vo)
        {
            for (int i = 0; i < mAllIconList.Count; ++i)
            {
                BuffIconCp iconCp = mAllIconList[i];
                // Returns the first icon whose vo compares equal with ==, removing it from the
                // list; null when none does.
                if (iconCp.vo == _vo)
                {
                    mAllIconList.RemoveAt(i);
                    return iconCp;
                }
            }
            return null;
        }
    }
}
