/*
 * Fills the trade dialog's info texts: the NPC's bag title, a relationship band and the player's
 * carried weight against the limit.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class TradeSmallStuffCp
{
    private Code.GUI.Dialogs.TradeNPC.TradeDialogDTO mDTO;

    public void Initialize(Code.GUI.Dialogs.TradeNPC.TradeDialogDTO _dto)
    {
        mDTO = _dto;
    }

    public void Refresh()
    {
        string npcName = CopyEngineFacade.I18N.GetText(mDTO.npcVo.npcMetaID + "_Name");
        string bagName = CopyEngineFacade.I18N.GetText("Dialog_TradeNPC_01");
        // The localized title is a format string whose first placeholder takes the NPC name.
        bagName = string.Format(bagName, npcName);
        mDTO.dialog.bagNameTF.text = bagName;

        // Bands: up to 10, 11 to 20, and above 20, each with its own localized text.
        if ((int)mDTO.npcVo.relationship <= 10)
        {
            mDTO.dialog.relationshipTF.text = CopyEngineFacade.I18N.GetText("Dialog_TradeNPC_04");
        }
        else if ((int)mDTO.npcVo.relationship <= 20)
        {
            mDTO.dialog.relationshipTF.text = CopyEngineFacade.I18N.GetText("Dialog_TradeNPC_05");
        }
        else
        {
            mDTO.dialog.relationshipTF.text = CopyEngineFacade.I18N.GetText("Dialog_TradeNPC_06");
        }

        int bagWeight = VoManger.instance.playerVo.GetBagItemTotalWeight();
        ObscuredInt maxWeight = VoManger.instance.playerVo.property.maxWeight;
        // Over the limit the current weight turns red: 55 of 50 shows a red 55 followed by /50.
        if (bagWeight <= maxWeight)
        {
            mDTO.dialog.weightTF.text = bagWeight + "/" + maxWeight;
        }
        else
        {
            mDTO.dialog.weightTF.text = "<color=red>" + bagWeight + "</color>/" + maxWeight;
        }
    }
}
