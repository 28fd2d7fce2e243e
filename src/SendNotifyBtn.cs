/*
 * Broadcasts the notification name given by the button event, with no payload.
 */
using UnityEngine;
using UnityEngine.UI;

public class SendNotifyBtn : MonoBehaviour
{
    public void SendNotify(string _notify)
    {
        CopyEngineFacade.NOTIFY.Broadcast(_notify);
    }

}
