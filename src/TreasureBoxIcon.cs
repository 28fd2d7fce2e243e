/*
 * Reward icon that shows an item sprite and a count prefixed with x, and on click opens the item
 * info dialog by the stored ID with no item instance.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class TreasureBoxIcon : MonoBehaviour {

    public Image icon;
    public TextMeshProUGUI numTF;

    private string mMetaID;

    public void Refresh(string _metaID, int _num)
    {
        this.icon.sprite = CopyEngineFacade.RES.GetRes<Sprite>("Img/Item/" + _metaID);
        this.icon.SetNativeSize();
        this.numTF.text = "x" + _num;
        mMetaID = _metaID;
    }

    public void OnClickItemIcon()
    {
        CEDialogManger.instance.PopDialog<string, ItemVo>("ItemInfoDialog", mMetaID, null);
    }
}
