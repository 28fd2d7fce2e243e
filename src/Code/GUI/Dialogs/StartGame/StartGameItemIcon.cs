/*
 * Slot icon for the pre-game tool choice: each instance reads the item ID at its index from the
 * shared blackboard and shows that item's sprite or a plus marker. It listens for app data changes
 * only while enabled and refreshes as soon as it is enabled, so a re-enabled slot never shows
 * stale content.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Code.GUI.Dialogs.StartGame {
    public class StartGameItemIcon : MonoBehaviour {

        /// <summary>
        /// Must be a valid index into the blackboard's selection array; a null entry there means
        /// the slot is empty.
        /// </summary>
        public int index;
        public Image icon;
        public GameObject plusIcon;

        private void OnEnable () {
            CopyEngineFacade.NOTIFY.AddListener("notify::OutGameAppVoChange", Refresh);
            Refresh();
        }

        private void OnDisable () {
            CopyEngineFacade.NOTIFY.RemoveListener("notify::OutGameAppVoChange", Refresh);
        }

        private void Refresh () {
            string itemID = VoManger.instance.blackBoard.choiceToolSelectMetaIDs[index];
            if (itemID != null) {
                icon.gameObject.SetActive(true);
                icon.sprite = CopyEngineFacade.RES.GetRes<Sprite>("Img/Item/" + itemID);
                icon.SetNativeSize();
                plusIcon.SetActive(false);
            }
            else {
                plusIcon.SetActive(true);
                icon.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Empty slots ignore clicks; filled ones open the item info dialog by ID with no item
        /// instance.
        /// </summary>
        public void OnClickItemIcon () {
            string itemID = VoManger.instance.blackBoard.choiceToolSelectMetaIDs[index];
            if (itemID != null) {
                CEDialogManger.instance.PopDialog<string, ItemVo>("ItemInfoDialog", itemID, null);
            }
        }
    }
}
