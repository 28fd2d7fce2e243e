/*
 * Handles the open-chest notification: with at least one box held, it spends one, rolls rewards
 * from a drop table, adds each to the app data, shows them in an info dialog, announces the box
 * count change and saves.
 */
using UnityEngine;

namespace Code.GUI.Dialogs.ChestList.Handler
{
    public class TreasureBoxListDialogMediator : CEMediatorBasic
    {
        public override void RegisterEvent()
        {
            CopyEngineFacade.NOTIFY.AddListener("notify::ClickToOpenTreasureBox", OnReceiveOpenTreasureBoxEvent);
        }

        private void OnReceiveOpenTreasureBoxEvent()
        {
            // With no boxes this does nothing, so repeated clicks cannot push the count below
            // zero.
            if (VoManger.instance.appVo.boxNum > 0)
            {
                VoManger.instance.appVo.boxNum--;
                System.Collections.Generic.List<ItemVo> rewardList = MetaItemDropConfig.instance.CreateNewDropList("OutChestDrop");
                foreach(ItemVo vo in rewardList)
                {
                    VoManger.instance.appVo.AddItemByVo(vo);
                }

                CEDialogManger.instance.PopDialog<System.Collections.Generic.List<ItemVo>>("TreasureBoxInfoDialog", rewardList);
                CopyEngineFacade.NOTIFY.Broadcast("notify::OutGameTreasureBoxVoChange");
                VoManger.instance.Save();
            }
        }
    }
}
