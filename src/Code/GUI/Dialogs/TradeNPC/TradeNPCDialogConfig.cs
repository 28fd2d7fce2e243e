/*
 * Names the four item lists of the trade dialog, player and NPC.
 */
namespace Code.GUI.Dialogs.TradeNPC
{
    public class TradeNPCDialogConfig
    {
        public enum TYPE
        {
            NPC_BAG_ITEM,
            NPC_IN_TRADE_ITEM,
            PLAYER_BAG_ITEM,
            PLAYER_IN_TRADE_ITEM
        }
    }
}
