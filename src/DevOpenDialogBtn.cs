using UnityEngine;
using UnityEngine.UI;

public class DevOpenDialogBtn : MonoBehaviour
{
    public void OpenChoiceFloorDialog()
    {
        CEDialogManger.instance.PopDialog("ElevatorChoiceFloorDialog");
    }

}
