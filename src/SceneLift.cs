/*
 * Moves an interacting object between linked lift doors. Each door gets its own floor index and
 * the shared array of all doors, indexed by floor. With exactly two doors, a use jumps straight to
 * the other floor. With more, a floor choice dialog opens and its callback makes the move. After
 * each move, an OpenRoomDoor notice is queued with the new position.
 */
using UnityEngine;

public class SceneLift : MonoBehaviour, IInteractiveable
{
    private SceneLift[] mAllPortalDoorArray;
    private int mCurrentFloor;
    #region IInteractiveable Implementation
    [SerializeField, SetProperty("InteractiveRange")]
    private float interactiveRange;
    [SerializeField, SetProperty("IsPlayUseInteractiveItemAnimation")]
    private bool isPlayUseInteractiveItemAnimation;
    #endregion

    /// <summary>
    /// Must be called before Interactive, which reads the array and the floor.
    /// </summary>
    public void Initialize(int _currentFloor, SceneLift[] _allPortalDoorArray)
    {
        this.mCurrentFloor = _currentFloor;
        this.mAllPortalDoorArray = _allPortalDoorArray;
    }

    #region IInteractiveable Implementation
    public void Interactive(GameObject _user)
    {
        if (this.mAllPortalDoorArray.Length == 2)
        {
            // With two floors, floor 0 goes to 1 and any other floor goes to 0.
            var aimFloor = this.mCurrentFloor == 0 ? 1 : 0;
            MoveToPortal(_user, aimFloor);
            CopyEngineFacade.NOTIFY.LaterBroadcast("notify::OpenRoomDoor", _user.transform.position);
        }
        else
        {
            // The dialog gets the current floor and the floor count, and the chosen floor comes
            // back through the callback with the same user.
            var dialog = CEDialogManger.instance.PopDialog("ElevatorChoiceFloorDialog", this.mCurrentFloor, this.mAllPortalDoorArray.Length) as ElevatorChoiceFloorDialog;
            dialog.SetClickOkCallback(_user, this.OnGetAimFloorFromDialog);
        }
    }

    private void OnGetAimFloorFromDialog(GameObject _user, int _aimFloor)
    {
        MoveToPortal(_user, _aimFloor);
        CopyEngineFacade.NOTIFY.LaterBroadcast("notify::OpenRoomDoor", _user.transform.position);
    }


    private void MoveToPortal(GameObject _user, int _portalIndex)
    {
        // The portal index is a floor number; the user takes that door's position.
        _user.transform.position = this.mAllPortalDoorArray[_portalIndex].transform.position;
    }

    public float InteractiveRange
    {
        get
        {
            return this.interactiveRange;
        }
        set
        {
            this.interactiveRange = value;
        }
    }
    public bool IsPlayUseInteractiveItemAnimation
    {
        get
        {
            return this.isPlayUseInteractiveItemAnimation;
        }
        set
        {
            this.isPlayUseInteractiveItemAnimation = value;
        }
    }
    #endregion

}
