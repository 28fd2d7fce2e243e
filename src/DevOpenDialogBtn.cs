using UnityEngine;
using UnityEngine.UI;

public class DevOpenDialogBtn : MonoBehaviour
{
    public void OpenChoiceFloorDialog()
    {
        // As a lift passes them: the floor the player stands on (floors are 4.73 high) and the
        // floor count of the building the player is in.
        int currentFloor = Mathf.FloorToInt(PlayerObjectHolder.self.transform.position.y / 4.73f);
        CEDialogManger.instance.PopDialog("ElevatorChoiceFloorDialog", currentFloor, VoManger.instance.mapVo.currentEnterBuildVo.tileYNum);
    }

}
