/*
 * Applies the tool-list notifications to the shared blackboard and appVo. A slot click changes the
 * selected index and broadcasts a redraw. Equip returns whatever tool sits in the selected slot to
 * inventory, places the new one and removes one unit of it. Demount returns the slot's tool and
 * empties the slot. Buy charges coins or diamonds by the meta's outBuyType and adds one unit, or
 * broadcasts an error text when funds are short.
 */
using UnityEngine;
using Code.Data.Vo.BlackBoard;

namespace Code.GUI.Dialogs.ChoiceTools.Handler
{
  public class ChoiceToolsDialogMediator : CEMediatorBasic
  {
    public override void RegisterEvent ()
    {
      CopyEngineFacade.NOTIFY.AddListener<int> ("notify::ChoiceToolsDialogClickLeftIcon", OnClickLeftSideIcon);
      CopyEngineFacade.NOTIFY.AddListener<string> ("notify::ChoiceToolsDialogClickEquipBtn", OnReceiveClickEquipBtn);
      CopyEngineFacade.NOTIFY.AddListener<string> ("notify::ChoiceToolsDialogClickDemountBtn", OnReceiveClickDemountBtn);
      CopyEngineFacade.NOTIFY.AddListener<string> ("notify::ChoiceToolsDialogClickBuyBtn", OnReceiveClickBuyBtn);
    }

    private void OnClickLeftSideIcon (int _iconIndex)
    {
      // Clicking the already selected slot changes nothing and sends no redraw.
      if (_iconIndex != VoManger.instance.blackBoard.choiceToolSelectIndex) {
        VoManger.instance.blackBoard.choiceToolSelectIndex = _iconIndex;
        CopyEngineFacade.NOTIFY.LaterBroadcast ("notify::OutGameAppVoChange");
      }
    }

    private void OnReceiveClickEquipBtn (string _metaID)
    {
      BlackBoardVo black = VoManger.instance.blackBoard;
      // Example: the slot holds A (0 owned) and B has 2 owned; equipping B returns A to 1, puts B
      // in the slot and leaves B at 1.
      string metaID = black.choiceToolSelectMetaIDs [black.choiceToolSelectIndex];
      if (metaID != null) {
        VoManger.instance.appVo.AddItemNum (1, metaID);
      }
      black.choiceToolSelectMetaIDs [black.choiceToolSelectIndex] = _metaID;
      VoManger.instance.appVo.SubItemNum (1, _metaID);
    }

    private void OnReceiveClickDemountBtn (string _metaID)
    {
      BlackBoardVo black = VoManger.instance.blackBoard;
      string metaID = black.choiceToolSelectMetaIDs [black.choiceToolSelectIndex];
      // _metaID is not used; whatever the selected slot holds goes back to inventory and the slot
      // becomes null.
      if (metaID != null) {
        VoManger.instance.appVo.AddItemNum (1, metaID);
      }
      black.choiceToolSelectMetaIDs [black.choiceToolSelectIndex] = null;
    }

    private void OnReceiveClickBuyBtn (string _metaID)
    {
      MetaItem meta = MetaItemConfig.instance.GetMetaItemByID (_metaID);
      // Example: price 50 with 60 coins adds one item and leaves 10 coins; with 40 coins the
      // Error_05 text is broadcast and nothing changes. An exact balance is enough, since the test
      // is >=.
      if (meta.outBuyType == 1) {
        if (VoManger.instance.appVo.coins >= meta.outBuyPrice) {
          VoManger.instance.appVo.AddItemNum (1, _metaID);
          VoManger.instance.appVo.SubCoins (meta.outBuyPrice);
        } else {
          string desc = CopyEngineFacade.I18N.GetText ("Error_05");
          CopyEngineFacade.NOTIFY.Broadcast ("notify::UICommonShowErrorMsg", desc);
        }
      } else {
        if (VoManger.instance.appVo.diamond >= meta.outBuyPrice) {
          VoManger.instance.appVo.AddItemNum (1, _metaID);
          VoManger.instance.appVo.SubDiamond (meta.outBuyPrice);
        } else {
          string desc = CopyEngineFacade.I18N.GetText ("Error_04");
          CopyEngineFacade.NOTIFY.Broadcast ("notify::UICommonShowErrorMsg", desc);
        }
      }
    }
  }
}
