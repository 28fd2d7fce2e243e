using UnityEngine;
using UnityEngine.UI;

public class DevOpenDialogBtn : MonoBehaviour
{
    public void OpenChoiceFloorDialog()
    {
        // The method name says choice floor, but this opens the bag dialog.
        CEDialogManger.instance.PopDialog("BagDialog");
    }

}
