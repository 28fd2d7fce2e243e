/*
 * Opens the trade dialog for a new NPC record whose trade list is built from its meta ID before it
 * is passed in.
 */
using Code.Data.Vo.Building.Stuff;

public class DevOpenTradeDialogBtn : UnityEngine.MonoBehaviour
{
    public void OpenTradeDialog()
    {
        NPCActorVo vo = new NPCActorVo();
        vo.npcMetaID = "NPC01";
        vo.InitNpcTradeList();

        CEDialogManger.instance.PopDialog("TradeNPCDialog", vo);
    }
}
