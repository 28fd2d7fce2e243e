/*
 * Shows a red dot with the treasure box count while appVo.boxNum is positive and hides it
 * otherwise. It refreshes on Start and on each box data change notice.
 */
using TMPro;
using UnityEngine;

public class TreasureBoxRedDot : MonoBehaviour
{
    public GameObject redDotRoot;
    public TextMeshProUGUI numTF;
	// Use this for initialization
	void Start ()
    {
        CopyEngineFacade.NOTIFY.AddListener("notify::OutGameTreasureBoxVoChange", Refresh);
        Refresh();
	}

    void OnDestroy()
    {
        CopyEngineFacade.NOTIFY.RemoveListener("notify::OutGameTreasureBoxVoChange", Refresh);
    }

    private void Refresh()
    {
        if (VoManger.instance.appVo.boxNum > 0)
        {
            redDotRoot.SetActive(true);
            numTF.text = string.Empty + VoManger.instance.appVo.boxNum;
        }
        else
        {
            redDotRoot.SetActive(false);
        }
    }
}
