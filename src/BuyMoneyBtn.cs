/*
 * Opens the dialog named ShenHeBuyMoneyDialog when its button is clicked.
 */
using UnityEngine;

public class BuyMoneyBtn : MonoBehaviour
{
    public void OnClickBtn()
    {
        CEDialogManger.instance.PopDialog("ShenHeBuyMoneyDialog");
    }
}
