/*
 * Draws one slot of the tool row. The highlight is on when the blackboard's selected index equals
 * this slot's index. The slot shows the item sprite for the metaID stored at that index, or a plus
 * icon when the entry is null. It redraws on each app-change notification while enabled and
 * reports clicks by broadcasting its index.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Code.GUI.Dialogs.ChoiceTools
{
  public class ChoiceToolsLeftSideIcon : MonoBehaviour
  {
    public int index;
    public GameObject selectFrame;
    public Image icon;
    public GameObject addPlusIcon;

    void OnEnable ()
    {
      CopyEngineFacade.NOTIFY.AddListener ("notify::OutGameAppVoChange", Refresh);
    }

    void OnDisable ()
    {
      CopyEngineFacade.NOTIFY.RemoveListener ("notify::OutGameAppVoChange", Refresh);
    }

    void Start ()
    {
      // The listener only catches later changes, so the first draw happens here.
      Refresh ();
    }

    void Refresh ()
    {
      selectFrame.SetActive (VoManger.instance.blackBoard.choiceToolSelectIndex == index);
      // index must lie within choiceToolSelectMetaIDs, and a null entry marks an empty slot.
      string metaID = VoManger.instance.blackBoard.choiceToolSelectMetaIDs [index];
      if (metaID == null) {
        addPlusIcon.SetActive (true);
        icon.gameObject.SetActive (false);
      } else {
        icon.gameObject.SetActive (true);
        icon.sprite = CopyEngineFacade.RES.GetRes<Sprite> (string.Format ("Img/Item/{0}", metaID));
        icon.SetNativeSize ();
        addPlusIcon.SetActive (false);
      }
    }

    public void OnClickItemIcon ()
    {
      CopyEngineFacade.NOTIFY.Broadcast ("notify::ChoiceToolsDialogClickLeftIcon", index);
    }
  }
}
