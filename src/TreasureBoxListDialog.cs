/*
 * Chest list window that shows how many boxes are held and allows opening only when at least one
 * is held. It listens for box count changes only while shown, and its open button broadcasts the
 * event that the chest mediator handles.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class TreasureBoxListDialog : CEDialogBasic {

    public GameObject noBoxTF;
    public GameObject boxIconRoot;
    public TextMeshProUGUI boxNumTF;
    public Button openBtn;

    public override void OnShow()
    {
        Refresh();
        CopyEngineFacade.NOTIFY.AddListener("notify::OutGameTreasureBoxVoChange", Refresh);
    }

    public override void OnHide()
    {
        CopyEngineFacade.NOTIFY.RemoveListener("notify::OutGameTreasureBoxVoChange", Refresh);
    }

    private void Refresh()
    {
        if (VoManger.instance.appVo.boxNum > 0)
        {
            boxIconRoot.SetActive(true);
            noBoxTF.SetActive(false);
            // The count text is only updated here; with no boxes the icon root is hidden instead.
            boxNumTF.text = "x" + VoManger.instance.appVo.boxNum;
            openBtn.interactable = true;
        }
        else
        {
            boxIconRoot.SetActive(false);
            noBoxTF.SetActive(true);
            openBtn.interactable = false;
        }
    }

    public void OnClickOpenChestBtn()
    {
        CopyEngineFacade.NOTIFY.Broadcast("notify::ClickToOpenTreasureBox");
    }
}
