/*
 * Sends a localized interphone tip only while its switch is still off. On Start it removes itself
 * if the switch is NONE or already set. Otherwise it sets the switch, waits waitTime seconds,
 * broadcasts the i18nKey text, and then removes itself.
 */
using UnityEngine;
using Code.Data.Vo.Game.BooleanSwitch;

public class WaitAndSendInterphoneMsg : MonoBehaviour
{
    public string i18nKey;
    public BooleanSwitchVo.SWITCH switchType;
    public float waitTime = 2f;
    
    // Start is called before the first frame update
    void Start()
    {
        if (switchType == BooleanSwitchVo.SWITCH.NONE)
        {
            // Destroy(this) removes only this component; the GameObject stays.
            Destroy(this);
            return;
        }

        if (VoManger.instance.gameVo.switchVo.HasSwitch(switchType))
        {
            Destroy(this);
            return;
        }

        // Set before the wait, so the tip won't repeat even if the object is destroyed before the
        // message fires.
        VoManger.instance.gameVo.switchVo.SetSwitch(switchType);
        // Invoke finds the method by its name, so renaming SendMsgAndDispose would silently stop
        // the message.
        Invoke("SendMsgAndDispose", this.waitTime);
    }

    private void SendMsgAndDispose()
    {
        string tips = CopyEngineFacade.I18N.GetText(i18nKey);
        CopyEngineFacade.NOTIFY.Broadcast("notfy:showInterphoneTips", tips);

        Destroy(this);
    }

}
