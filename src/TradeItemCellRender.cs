/*
 * One cell in a trade list. Refresh binds a data copy, the list kind and the logic component, then
 * draws the icon, count and wear bar, or a cover for locked items. Clicks are routed by list kind
 * to the matching TradeLogicCp handler; locked cells only show a message.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TradeItemCellRender : MonoBehaviour
{

    /// <summary>
    /// Public so TradeListCp can sort cells by lock state and item data.
    /// </summary>
    [HideInInspector] public TradeItemData data;
    [HideInInspector] public bool isCanTrade;

    public TextMeshProUGUI numTF;
    public Image icon;
    public Image durableCover;
    public GameObject noShowCover;

    private TradeLogicCp mLogicCp;
    private Code.GUI.Dialogs.TradeNPC.TradeNPCDialogConfig.TYPE mListType;

    public void Refresh(TradeItemData _data, bool _isCanTrade, TradeLogicCp _logicCp, Code.GUI.Dialogs.TradeNPC.TradeNPCDialogConfig.TYPE _listType)
    {
        this.data = _data;
        this.mLogicCp = _logicCp;
        this.mListType = _listType;
        this.isCanTrade = _isCanTrade;

        // Locked cells return before the icon and wear bar are set, so only the cover and the
        // hidden count change.
        if(!isCanTrade)
        {
            noShowCover.SetActive(true);
            numTF.gameObject.SetActive(false);
            return;
        }

        noShowCover.SetActive(false);
        numTF.gameObject.SetActive(true);

        icon.sprite = CopyEngineFacade.RES.GetRes<Sprite>("Img/Item/" + data.metaID);
        icon.SetNativeSize();
        if (data.meta.isHaveDurability)
        {
            durableCover.gameObject.SetActive(true);
            // The cover fill is the worn share: durability 30 of 100 gives 1 - 0.3 = 0.7.
            durableCover.fillAmount = 1f - (float)data.durability / data.meta.durability;
        }
        else
        {
            durableCover.gameObject.SetActive(false);
        }
        this.numTF.text = string.Empty + data.num;
    }

    public void OnClickCellRender()
    {
        if(!isCanTrade)
        {
            string msg = CopyEngineFacade.I18N.GetText("FlyMsg_03");
            CopyEngineFacade.NOTIFY.Broadcast("notfy::UICommonShowFlyMsg", msg);
            return;
        }

        // Each list kind has its own handler, which moves one unit between a bag list and the
        // matching in-trade list.
        switch(mListType)
        {
            case Code.GUI.Dialogs.TradeNPC.TradeNPCDialogConfig.TYPE.NPC_BAG_ITEM:
                mLogicCp.OnClickNPCBagItem(data);
                break;

            case Code.GUI.Dialogs.TradeNPC.TradeNPCDialogConfig.TYPE.NPC_IN_TRADE_ITEM:
                mLogicCp.OnClickNPCInTradeItem(data);
                break;

            case Code.GUI.Dialogs.TradeNPC.TradeNPCDialogConfig.TYPE.PLAYER_BAG_ITEM:
                mLogicCp.OnClickPlayerBagItem(data);
                break;

            case Code.GUI.Dialogs.TradeNPC.TradeNPCDialogConfig.TYPE.PLAYER_IN_TRADE_ITEM:
                mLogicCp.OnClickPlayerInTradeItem(data);
                break;

            default:
                throw new System.ArgumentOutOfRangeException();
        }
    }
}
