/*
 * Shows, for a workshop type, the title, the fix description, the level-1 time and energy cost,
 * and the item costs. The fix button is enabled only when the player has enough energy and enough
 * of every listed item. Each ItemIcon slot shows the itemCost entry at the same index, and spare
 * slots are hidden. Fixing broadcasts the workshop type on the level-up notification and closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class FixWorkshopDialog : CEDialogBasic
{
  public CETextField titleTF;
  public CETextField descTF;
  public CETextField timeCostTF;
  public CETextField energyCostTF;
  public Button fixBtn;

  [Tooltip("修复需要花费的Item")]
  public ItemIcon[] levelupItemArray;

  private string workshopType;

  public override void OnShow<T> (T _arg1)
  {
    workshopType = (string)(object)_arg1;
    string targetWorkshopName = CopyEngineFacade.I18N.GetText (workshopType + "_Name");
    this.titleTF.text = string.Format (CopyEngineFacade.I18N.GetText ("Dialog_FixWorkshop_01"), targetWorkshopName);
    this.descTF.text = CopyEngineFacade.I18N.GetText (workshopType + "_FixDesc");

    // Costs come from the workshop's level-1 info.
    MetaWorkShopLevelInfo meta = MetaWorkshopConfig.instance.GetWorkshopLevelInfo (workshopType, 1);
    float hour = GameDateTime.GetHour (meta.timeCost);
    timeCostTF.text = hour + " " + CopyEngineFacade.I18N.GetText ("Common_Hour");
    // The energy cost turns red when current energy is below it, and the same comparison gates the
    // button below.
    energyCostTF.text = VoManger.instance.playerVo.property.currentEnergy >= meta.energyCost ? string.Format ("-{0}", meta.energyCost) : string.Format ("<color=red>-{0}</color>", meta.energyCost);

    bool hasEnoughItem = true;
    for (int i = 0; i < levelupItemArray.Length; i++) {
      ItemIcon icon = levelupItemArray [i];
      // Example: 3 icon slots and 2 costs show the first two icons and hide the third.
      MetaCombineInfo itemCost = i >= meta.itemCost.Length ? null : meta.itemCost [i];
      if (itemCost != null) {
        icon.gameObject.SetActive (true);
        int haveNum = VoManger.instance.playerVo.GetBagNoDurabilityItemNumByMetaID (itemCost.metaID);
        ItemIcon.DisplayAsItemCostIcon (icon, itemCost.metaID, haveNum, itemCost.num);
        // One short item is enough to disable fixing, e.g. needing 3 with 2 owned.
        if (itemCost.num > haveNum)
          hasEnoughItem = false;
      } else
        icon.gameObject.SetActive (false);
    }
    fixBtn.interactable = hasEnoughItem && VoManger.instance.playerVo.property.currentEnergy >= meta.energyCost;
  }

  public void OnClickFixBtn ()
  {
    CopyEngineFacade.NOTIFY.Broadcast ("notify::WorkshopClickLevelupBtn", workshopType);
    Close ();
  }
}
