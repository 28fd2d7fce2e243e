using UnityEngine;

using Code.Data.Vo.Game.BooleanSwitch;

public class InterphoneTrigger : MonoBehaviour 
{
	public string i18nKey;
	public BooleanSwitchVo.SWITCH switchType;
	public InterphoneTrigger()
	{
	}
	
	void Start () 
	{
		// If the switch is already set, this hint was shown before and the trigger is removed.
		// With NONE, the hint shows on every visit.
		if(switchType != BooleanSwitchVo.SWITCH.NONE && VoManger.instance.gameVo.switchVo.HasSwitch(switchType))
		{
			Destroy(this.gameObject);
		}
	}
	
	/// <summary>
	/// Only objects tagged GoodGuy trigger the hint, and each trigger object fires once.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.tag != "GoodGuy")
		{
			return;
		}
		string interPhoneMsg = CopyEngineFacade.I18N.GetText(i18nKey);
		CopyEngineFacade.NOTIFY.Broadcast("notfy:showInterphoneTips", interPhoneMsg);
		if(switchType != BooleanSwitchVo.SWITCH.NONE)
		{
			VoManger.instance.gameVo.switchVo.SetSwitch(switchType);
		}
		Destroy(this.gameObject);
	}
	
}
