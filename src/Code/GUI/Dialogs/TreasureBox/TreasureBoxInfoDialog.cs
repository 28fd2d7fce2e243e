/*
 * Shows opened chest rewards by creating one icon per reward item under a root transform and
 * filling it with the item ID and count.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Code.GUI.Dialogs.TreasureBox
{
    public class TreasureBoxInfoDialog : CEDialogBasic
    {
        public GameObject TreasureBoxIconPrefab;
        public Transform iconRootTrans;

        public override void OnShow<T>(T _arg1)
        {
            // The argument must be a List<ItemVo>; anything else becomes null here.
            List<ItemVo> rewardList = _arg1 as List<ItemVo>;
            foreach(ItemVo vo in rewardList)
            {
                GameObject go = GameObject.Instantiate<GameObject>(TreasureBoxIconPrefab, iconRootTrans);
                TreasureBoxIcon boxIcon = go.GetComponent<TreasureBoxIcon>();
                boxIcon.Refresh(vo.metaID, (int)vo.num);
            }
        }
    }
}
