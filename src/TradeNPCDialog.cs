/*
 * Trade dialog window. Initialize builds the shared DTO, points it back at this dialog and creates
 * every trade component around it, giving each the same DTO and giving the four lists their roots.
 * Opening refreshes the DTO for the given NPC and lets the logic component draw everything;
 * closing recycles the cells.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TradeNPCDialog : CEDialogBasic
{
    /// <summary>
    /// The cell prefab and list roots are read by TradeListCp; the text, icon, button and
    /// background fields below are written by the talk and info components.
    /// </summary>
    public GameObject CellRenderPrefab;
    public Transform npcBagListRoot;
    public Transform npcTradeListRoot;
    public Transform playerBagListRoot;
    public Transform playerTradeListRoot;

    public TextMeshProUGUI bagNameTF;
    public TextMeshProUGUI relationshipTF;
    public TextMeshProUGUI weightTF;
    public TextMeshProUGUI npcTalkTF;

    public Image npcIcon;
    public Button tradeBtn;
    public Image tradeBg;

    public Sprite canTradeBg;
    public Sprite canNotTradeBg;

    private Code.GUI.Dialogs.TradeNPC.TradeDialogDTO mDTO;
    private TradeLogicCp mLogicManger;

    public override void Initialize()
    {
        mDTO = new Code.GUI.Dialogs.TradeNPC.TradeDialogDTO();
        mDTO.dialog = this;

        mDTO.smallStuffCp = new TradeSmallStuffCp();
        mDTO.smallStuffCp.Initialize(mDTO);

        mDTO.logicCp = new TradeLogicCp();
        mDTO.logicCp.Initialize(mDTO);

        mDTO.npcBagItemListCp = new TradeListCp();
        mDTO.npcBagItemListCp.Initialize(Code.GUI.Dialogs.TradeNPC.TradeNPCDialogConfig.TYPE.NPC_BAG_ITEM, npcBagListRoot, mDTO);

        mDTO.npcInTradeItemListCp = new TradeListCp();
        mDTO.npcInTradeItemListCp.Initialize(Code.GUI.Dialogs.TradeNPC.TradeNPCDialogConfig.TYPE.NPC_IN_TRADE_ITEM, npcTradeListRoot, mDTO);

        mDTO.playerBagItemListCp = new TradeListCp();
        mDTO.playerBagItemListCp.Initialize(Code.GUI.Dialogs.TradeNPC.TradeNPCDialogConfig.TYPE.PLAYER_BAG_ITEM, playerBagListRoot, mDTO);

        mDTO.playerInTradeItemListCp = new TradeListCp();
        mDTO.playerInTradeItemListCp.Initialize(Code.GUI.Dialogs.TradeNPC.TradeNPCDialogConfig.TYPE.PLAYER_IN_TRADE_ITEM, playerTradeListRoot, mDTO);

        mDTO.npcTalkCp = new TradeNPCTalkCp();
        mDTO.npcTalkCp.Initialize(mDTO);
    }

    public override void OnShow<T>(T _arg1)
    {
        // The argument must be an NPCActorVo; anything else becomes null and Refresh fails when it
        // reads the meta ID. The DTO must be refreshed before the logic component draws from it.
        mDTO.Refresh(_arg1 as Code.Data.Vo.Building.Stuff.NPCActorVo);
        mDTO.logicCp.OnShow();
    }

    public override void OnHide()
    {
        mDTO.logicCp.OnHide();
    }

    public void OnClickTradeBtn()
    {
        mDTO.logicCp.OnClickTradeBtn();
    }
}
