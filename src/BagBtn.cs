/*
 * Opens the BagDialog through the shared dialog manager when the bag icon is clicked.
 */
using UnityEngine;

public class BagBtn : MonoBehaviour
{
    public void OnClickBagIcon()
    {
        CEDialogManger.instance.PopDialog("BagDialog");
    }
}
