/*
 * Moves items between the player's bag and a chest in answer to four notifications. Single clicks
 * move one unit: chest to bag only if that unit's weight still fits, and bag to chest only for
 * unworn items. Pick-up-all sorts the chest, then repeatedly moves as many units of the first
 * entry as fit, stopping at the first entry that can't move. Save-all moves every unworn bag stack
 * whole.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemSwitchDialogMediator : CEMediatorBasic
{
  public override void RegisterEvent ()
  {
    CopyEngineFacade.NOTIFY.AddListener<ItemVo, ChestVo> ("notify::SwitchItemClickBagItem", OnReceiveClickBagItem);
    CopyEngineFacade.NOTIFY.AddListener<ItemVo, ChestVo> ("notify::SwitchItemClickSearchChestItem", OnReceiveClickSearchChestItem);
    CopyEngineFacade.NOTIFY.AddListener<ChestVo> ("notify::SwitchItemClickPickUpAllBtn", OnReceiveClickPickUpAll);
    CopyEngineFacade.NOTIFY.AddListener<ChestVo> ("notify::SwitchItemClickSaveAllBtn", OnReceiveClickSaveAllBagItemToChest);
  }

  /// <summary>
  /// Moving from bag to chest has no weight check here and moves one unit per click; worn items
  /// stay in the bag, as with Save-all.
  /// </summary>
  private void OnReceiveClickBagItem (ItemVo _vo, ChestVo _chestVo)
  {
    if (_vo.isWear) return;
    VoManger.instance.playerVo.SubItemVoNumInBag (_vo, 1);
    _chestVo.AddItemVoNumInChest (_vo, 1);
  }

  private void OnReceiveClickSearchChestItem (ItemVo _vo, ChestVo _chestVo)
  {
    
    int currentWeight = VoManger.instance.playerVo.GetBagItemTotalWeight ();
    // Example: bag 18, max 20, item weight 3 gives 21 > 20, so Error_01 is shown and nothing
    // moves; weight 2 gives exactly 20 and is allowed.
    currentWeight += _vo.meta.weight;
    if (currentWeight > VoManger.instance.playerVo.property.maxWeight) {
      string desc = CopyEngineFacade.I18N.GetText ("Error_01");
      CopyEngineFacade.NOTIFY.Broadcast ("notify::UICommonShowErrorMsg", desc);
      return;
    }

    // The chest unit's durability is passed along so the bag copy keeps it.
    VoManger.instance.playerVo.AddItemVoNumInBag (_vo.metaID, 1, _vo.durability);
    _chestVo.SubItemVoNumInChest (_vo, 1);
  }

  private void OnReceiveClickPickUpAll (ChestVo _chestVo)
  {
    // Sorts descending by meta sortOrder, and within the same meta by descending sortIndex, so the
    // highest sortOrder is tried first.
    _chestVo.itemVoList.Sort (delegate(ItemVo _item1, ItemVo _item2) {

      if (_item1.meta.ID == _item2.meta.ID) {
        return _item2.sortIndex.CompareTo (_item1.sortIndex);
      }
      return _item2.meta.sortOrder.CompareTo (_item1.meta.sortOrder);
    }
    );

    //  这个方法类似于, 收取试试直到收取不了为止
    bool hasMovedAny = false;
    // Each pass works on itemVoList[0] only, so a first entry that can't move ends the loop even
    // if later, lighter items would fit.
    while (_chestVo.itemVoList.Count > 0) {
      // hasMovedAny is set on success, so the error shows only when nothing at all was moved.
      if (TryToMoveItemFromChestToBag (_chestVo, _chestVo.itemVoList [0])) {
        hasMovedAny = true;
        continue;
      } else {
        break;
      }
    }

    if (hasMovedAny == false) {
      string desc = CopyEngineFacade.I18N.GetText ("Error_01");
      CopyEngineFacade.NOTIFY.Broadcast ("notify::UICommonShowErrorMsg", desc);
    }
  }

  private void OnReceiveClickSaveAllBagItemToChest (ChestVo _chestVo)
  {
    // 挨个item 取出来吧, 
    List<ItemVo> itemVoList = VoManger.instance.playerVo.bagList;
    // Walks from the end, which keeps unvisited indices valid if an entry is removed from bagList
    // during the loop.
    for (int i = itemVoList.Count - 1; i >= 0; i--) {
      ItemVo vo = itemVoList [i];
      // 没被装备 没穿上才能被收起来
      if (!vo.isWear) {
        // The count is captured before SubItemVoNumInBag, so the chest receives the original
        // amount even if the subtraction changes vo.num.
        int num = vo.num;
        VoManger.instance.playerVo.SubItemVoNumInBag (vo, vo.num);
        _chestVo.AddItemVoNumInChest (vo, num);
      }
    }
  }


  // 尝试移动 chestVo 中的第一个, 成功则返回true
  private bool TryToMoveItemFromChestToBag (ChestVo _chestVo, ItemVo _vo)
  {
    // Example: max 20, bag 13, weight 3, stack 5 gives free 7, fits 2, moves 2 and returns true;
    // the next pass has free 1, fits 0 and returns false.
    int freeWeight = VoManger.instance.playerVo.property.maxWeight - VoManger.instance.playerVo.GetBagItemTotalWeight ();
    // An overweight bag would give a negative value; clamping it to 0 makes the method return
    // false at once.
    freeWeight = Mathf.Max (0, freeWeight);
    if (freeWeight == 0) return false;
    int fitNum = Mathf.FloorToInt ((float)freeWeight / (float)_vo.meta.weight);
    int finalNum = Mathf.Min (fitNum, (int)_vo.num);

    if (finalNum == 0)
      return false;

    VoManger.instance.playerVo.AddItemVoNumInBag (_vo.metaID, finalNum, _vo.durability);
    _chestVo.SubItemVoNumInChest (_vo, finalNum);

    return true;
  }
}
