/*
 * Shows a message and, on OK, runs the optional confirm callback before closing; with a null
 * callback it just closes.
 */
using UnityEngine;

public class CommonMsgDialog : CEDialogBasic
{
  public CETextField msgTF;
  private System.Action mConfirmCallback;

  public override void OnShow<T, U> (T _arg1, U _arg2)
  {
    msgTF.text = (string)(object)_arg1;
    mConfirmCallback = (System.Action)(object)_arg2;
  }

  public void OnClickOkBtn ()
  {
    if (mConfirmCallback != null)
      mConfirmCallback ();

    Close ();
  }
}
