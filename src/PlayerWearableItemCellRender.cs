/*
 * One row of the wear panel: shows the item's icon, count, localized name and description, and
 * durability for weapons, with the demount or the equip button depending on whether the item is
 * worn. Both buttons broadcast BagChangeWearItem with the clicked slot, which BagDialogMediator
 * handles.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerWearableItemCellRender : MonoBehaviour
{
    public Button demountBtn;
    public CETextField descTF;
    public Button equipmentBtn;
    public ItemIcon icon;
    public Image durableCover;

    private PlayerWearItem mClickTarget;
    private ItemVo mVo;
    
    public void Refresh(ItemVo _vo, PlayerWearItem _clickTarget)
    {
        mVo = _vo;
        mClickTarget = _clickTarget;

        // _vo must be non-null; it is dereferenced straight away.
        icon.SetIconByMetaID(mVo.metaID);
        icon.SetItemNum((int)mVo.num);

        // Localization keys are built as metaID plus "_Name" and metaID plus "_Desc".
        string descText = CopyEngineFacade.I18N.GetText(_vo.metaID + "_Name");
        descText += "\n";
        descText += CopyEngineFacade.I18N.GetText(_vo.metaID + "_Desc");
        descTF.text = descText;

        demountBtn.gameObject.SetActive(_vo.isWear);
        equipmentBtn.gameObject.SetActive(!_vo.isWear);

        // 设置耐久值
        var meta = MetaItemConfig.instance.GetMetaItemByID(mVo.metaID);
        if(meta.type == MetaItem.ITEM_TYPE.WEAPON)
        {
            // Same fill as the wear slot: 1 minus the remaining share of the meta durability.
            durableCover.fillAmount = 1 - (float)_vo.durability / meta.durability;
            durableCover.gameObject.SetActive(true);
        }
        else
        {
            durableCover.gameObject.SetActive(false);
        }
    }

    public ItemVo GetItemVo()
    {
        return mVo;
    }

    public void ClickEquipmentBtn()
    {
        CopyEngineFacade.NOTIFY.Broadcast("notify::BagChangeWearItem", mClickTarget, mVo);
    }

    public void ClickDemounBtn()
    {
        // The cast fixes the generic argument to ItemVo, so the broadcast matches the listener
        // registered for PlayerWearItem and ItemVo; the null item takes the slot's item off.
        CopyEngineFacade.NOTIFY.Broadcast("notify::BagChangeWearItem", mClickTarget, (ItemVo)null);
    }
}
