using UnityEngine;

namespace Code.Data.Vo.Game.BooleanSwitch
{ 
	[System.Serializable]
	public class BooleanSwitchVo
	{
		/// <summary>
		/// refer CEAttribute to know how to use it.
		/// int value must not repeat
		/// </summary>
		public enum SWITCH
		{
			NONE,
			/// <summary>
			/// 倒下之后进入领域大地图的教学
			/// </summary>
			TUTORIAL_BIG_MAP,

			/// <summary>
			/// 进入安全屋的教学
			/// </summary>
			TUTORIAL_SAFE_HOUSE
		}

		public uint switchTarget;

		public BooleanSwitchVo ()
		{
		}

		public void SetSwitch(SWITCH _switch)
		{
			CEAttribute.SetAttribute (ref switchTarget, (int)_switch);
		}

		public bool HasSwitch(SWITCH _switch)
		{
			return CEAttribute.HasAttribute (switchTarget, (int)_switch);
		}
	}
}
