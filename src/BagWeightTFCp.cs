/*
 * Keeps a text field showing bag weight against the player's maximum, such as "12/20", with the
 * current weight in red once it exceeds the max. It listens for property and bag-list changes only
 * while shown, and refreshes once on show so the text is current before any event arrives.
 */
using UnityEngine;

public class BagWeightTFCp : CEDialogComponent
{
  public CETextField weightTF;

  public override void OnShow ()
  {
    CopyEngineFacade.NOTIFY.AddListener ("notify::playerVoPropertyChange", Refresh);
    CopyEngineFacade.NOTIFY.AddListener ("notify::playerVoBagListChange", Refresh);
    Refresh ();
  }

  public override void OnHide ()
  {
    CopyEngineFacade.NOTIFY.RemoveListener ("notify::playerVoPropertyChange", Refresh);
    CopyEngineFacade.NOTIFY.RemoveListener ("notify::playerVoBagListChange", Refresh);
  }

  private void Refresh ()
  {
    int itemWeight = VoManger.instance.playerVo.GetBagItemTotalWeight ();
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt maxWeight = VoManger.instance.playerVo.property.maxWeight;
    // The test uses <=, so a full bag at exactly 20/20 is still shown in the normal colour.
    if (itemWeight <= maxWeight) {
      weightTF.text = string.Format ("{0}/{1}", itemWeight, maxWeight);
    } else {
      weightTF.text = string.Format ("<color=red>{0}</color>/{1}", itemWeight, maxWeight);
    }
  }
}
