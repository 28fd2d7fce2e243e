/*
 * Tracks in-game time as total seconds and derives day, hour and minute from that total. AddSecond
 * is the entry point: it adds the seconds, recomputes the fields, adds or removes Buff002 on the
 * player depending on the hour, and then asks the player to recalculate buffs.
 */
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class GameDateTime
{
    const int MIN_SECOND = 60;
    const int HOUS_SECOND = 3600;
    const int DAY_SECOND = 86400;

    public ObscuredInt secondFromStart;
    //calculate from second.
    public int day;
    public int hour;
    public int min;

    public GameDateTime()
    {

    }

    public void AddSecond(int _addNum)
    {
        secondFromStart += _addNum;
        Recalculate();
        CalculateNightBuff();
        VoManger.instance.playerVo.RecalcuateBuffOnTimeChange();
    }

    public void Recalculate()
    {
        // For example, 90061 seconds gives day 1 with 3661 left, then hour 1 with 61 left, then
        // min 1.
        int remain = secondFromStart;
        day = remain / DAY_SECOND;
        remain -= day * DAY_SECOND;
        hour = remain / HOUS_SECOND;
        remain -= hour * HOUS_SECOND;
        min = remain / MIN_SECOND;
    }

    private void CalculateNightBuff()
    {
        // Buff002 applies from hour 20 through hour 4; hours 5 through 19 remove it.
        if (hour > 19 || hour < 5)
        {
            if (!VoManger.instance.playerVo.HasBuff("Buff002"))
            {
                Code.Data.Vo.Player.Buff.BuffVo newBuffVo = new Code.Data.Vo.Player.Buff.BuffVo();
                newBuffVo.buffID = "Buff002";
                VoManger.instance.playerVo.AddBuffVo(newBuffVo);
            }
        }else
        {
            if (VoManger.instance.playerVo.HasBuff("Buff002"))
            {
                VoManger.instance.playerVo.RemoveBuffVo("Buff002");
            }
        }
    }

    public static float GetHour(int _second)
    {
        // Returns fractional hours; for example, 5400 seconds gives 1.5.
        return _second / (float)HOUS_SECOND;
    }

    public override string ToString()
    {
        return string.Format("{0} 天  {1} 小时  {2} 分钟", day, hour, min);
    }
}
