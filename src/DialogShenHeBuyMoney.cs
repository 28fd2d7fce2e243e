/// <summary>
/// Shows CommonMsgDialog with the localized Error_03 text and no callback when the buy button is
/// clicked.
/// </summary>
public class DialogShenHeBuyMoney : CEDialogBasic
{
    public void OnClickBuyMoneyBtn()
    {
        var errorStr = CopyEngineFacade.I18N.GetText("Error_03");
        CEDialogManger.instance.PopDialog<string, System.Action>("CommonMsgDialog", errorStr, null);
    }
}
