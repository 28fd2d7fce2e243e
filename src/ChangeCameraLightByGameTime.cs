/*
 * Sets the SFRenderer ambient light from the in-game clock, recomputing at most once per whole
 * game second. Hours 6 to 19 use day and hours 21 to 4 use night. Hour 20 blends day to nightFall
 * to night, and hour 5 blends night to dayBreak to day, each in two half-hour steps.
 */
using UnityEngine;

public class ChangeCameraLightByGameTime : MonoBehaviour
{
	const int DAY_START = 6;
	const int DAY_END = 20;

	const int NIGHT_START = 21;
	const int NIGHT_END = 5;

	public Color day;
	public Color nightFall;
	public Color night;
	public Color dayBreak;

	private SFRenderer mCameraLight;
	private int mLastCheckSecond;
    
	void Start ()
    {
	    // A value of -1 never matches a truncated game second at or above 0, so the first Update
	    // always sets the light.
	    mLastCheckSecond = -1;
		mCameraLight = GetComponent<SFRenderer>();
	}
	
	void Update () {
		// Casting secondFromStart to int means fractional progress within one second does not
		// trigger a recompute.
		if (mLastCheckSecond != (int)VoManger.instance.gameVo.date.secondFromStart)
		{
			UpdateLightByCurrentTime();
			mLastCheckSecond = (int)VoManger.instance.gameVo.date.secondFromStart;
		}
	}

	private void UpdateLightByCurrentTime()
	{
		GameDateTime dateTime = VoManger.instance.gameVo.date;
		if (dateTime.hour >= DAY_START && dateTime.hour < DAY_END)
		{
			mCameraLight.ambientLight = day;
		}
		else if (dateTime.hour >= NIGHT_START || dateTime.hour < NIGHT_END)
		{
			mCameraLight.ambientLight = night;
		}
		else if(dateTime.hour >= DAY_END && dateTime.hour < NIGHT_START)
		{
			float transitionHours = 0.5f;
			// Example: 20:15 gives 15/30 = 0.5 between day and nightFall, 20:45 the same between
			// nightFall and night.
			float tempHour = dateTime.hour - DAY_END;
			if (tempHour + dateTime.min / 60f < transitionHours)
			{
				float currentMins = tempHour * 60 + dateTime.min;
				mCameraLight.ambientLight = Color.Lerp(day, nightFall, currentMins / (transitionHours * 60));
			}
			else
			{
				tempHour = tempHour - transitionHours;
				float currentMins = tempHour * 60 + dateTime.min;
				mCameraLight.ambientLight = Color.Lerp(nightFall, night, currentMins / (transitionHours * 60));
			}
		}
		else
		{
			// Only hour 5 reaches this branch. At 5:40, tempHour is 0 and 40/60 is at least 0.5,
			// so tempHour becomes -0.5. That gives -30+40 = 10 minutes and t = 10/30 ≈ 0.33
			// between dayBreak and day.
			float transitionHours = 0.5f;
			float tempHour = dateTime.hour - NIGHT_END;
			if (tempHour + dateTime.min / 60f < transitionHours)
			{
				float currentMins = tempHour * 60 + dateTime.min;
				mCameraLight.ambientLight = Color.Lerp(night, dayBreak,  currentMins / (transitionHours * 60));
			}
			else
			{
				tempHour = tempHour - transitionHours;
				float currentMins = tempHour * 60 + dateTime.min;
				mCameraLight.ambientLight = Color.Lerp(dayBreak, day,  currentMins / (transitionHours * 60));
			}
			
		}
	}
}
