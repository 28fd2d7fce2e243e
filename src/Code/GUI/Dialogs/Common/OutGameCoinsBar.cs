/*
 * Shows the app's coin and diamond counts. It redraws on each app-change notification while
 * enabled, and once on enable so the numbers are current before any event. The add button only
 * broadcasts the error text looked up under "Error_03".
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Code.GUI.Dialogs.Common
{
  public class OutGameCoinsBar : MonoBehaviour
  {

    /**
      * ========================================
      * Inspector references
      * ========================================
      */
    public TextMeshProUGUI coinsNumTF;
    public TextMeshProUGUI diamdonNumTF;

    void OnEnable ()
    {
      CopyEngineFacade.NOTIFY.AddListener ("notify::OutGameAppVoChange", Refresh);
      Refresh ();
    }

    void OnDisable ()
    {
      CopyEngineFacade.NOTIFY.RemoveListener ("notify::OutGameAppVoChange", Refresh);
    }

    void Refresh ()
    {
      AppVo vo = VoManger.instance.appVo;
      coinsNumTF.text = string.Empty + vo.coins;
      diamdonNumTF.text = string.Empty + vo.diamond;
    }

    public void OnClickAddBtn ()
    {
      string desc = CopyEngineFacade.I18N.GetText ("Error_03");
      CopyEngineFacade.NOTIFY.Broadcast ("notify::UICommonShowErrorMsg", desc);
    }
  }
}
