/// <summary>
/// A plain part of a dialog, added with CEDialogBasic.AddSubComponent; it is shown after the dialog
/// and hidden with it.
/// </summary>
public class CEDialogComponent
{
    protected CEDialogBasic mDialog;

    internal void AttachToDialog(CEDialogBasic _dialog)
    {
        mDialog = _dialog;
        DoInitialize();
    }

    protected virtual void DoInitialize()
    {
    }

    public virtual void OnShow()
    {
    }

    public virtual void OnHide()
    {
    }
}
