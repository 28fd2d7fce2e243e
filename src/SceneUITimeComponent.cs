/*
 * Shows the game day and the time as HH:mm, and slides a sun image across the bar, polling the
 * game date every half second. The cached values start at -1 so the first poll always writes.
 * After that, a poll touches the UI only when the day or the hour and minute change.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SceneUITimeComponent : MonoBehaviour
{

    public CETextField dayTF;
    public CETextField timeTF;
    public GameObject sunImg;
    private int cacheDay;
    private int cacheHour;
    private int cacheMin;

    private const float SUN_START_POS = -130;
    private const float SUN_END_POS = 130;
    // Use this for initialization
    void Start()
    {
        cacheDay = -1;
        cacheHour = -1;
        cacheMin = -1;
        StartCoroutine(Tick());
    }

    private IEnumerator Tick()
    {
        Refresh();
        yield return new WaitForSeconds(0.5f);
        StartCoroutine(Tick());
    }

    public void Refresh()
    {
        GameDateTime time = VoManger.instance.gameVo.date;
        if (cacheDay != time.day)
        {
            cacheDay = time.day;
            dayTF.text = string.Empty + cacheDay;
        }

        if (cacheHour != time.hour || cacheMin != time.min)
        {
            cacheHour = time.hour;
            cacheMin = time.min;

            //时间
            string hourStr = cacheHour >= 10 ? string.Empty + cacheHour :  "0" + cacheHour;
            string minStr = cacheMin >= 10 ? string.Empty + cacheMin : "0" + cacheMin;
            timeTF.text = hourStr + ":" + minStr;

            //设置太阳的位置
            Vector3 pos = sunImg.transform.localPosition;
            // Minutes since midnight over 1440, times the 260-unit span from SUN_START_POS to
            // SUN_END_POS. For example, 12:00 gives 720 / 1440 * 260 - 130 = 0, the centre.
            pos.x = (cacheHour * 60 + cacheMin) / 1440f * 260 + SUN_START_POS;
            sunImg.transform.localPosition = pos;
        }
    }
}
