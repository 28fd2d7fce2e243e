/*
 * Creates one chase agent per boss in the map data when the scene starts, each given a randomly
 * picked start transform. After every 5-second wait it works out the whole in-game hours passed
 * since the start and passes that count to every agent's Tick.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BossInMapInitAndChaseLogic : MonoBehaviour
{
    public Transform[] bossStartPosArray;

    List<InMapBossLogicAgent> mAllBossLogicAgentList;

    /// <summary>
    /// Game-clock seconds at Start; the tick subtracts this, so hours are counted from this scene's
    /// start.
    /// </summary>
    int mStartTime;

	void Start()
    {
        mStartTime = (int)VoManger.instance.gameVo.date.secondFromStart;
        mAllBossLogicAgentList = new List<InMapBossLogicAgent>();
        VoManger.instance.mapVo.bossList.ForEach((BigMapActorVo bossVo) =>
        {
            InMapBossLogicAgent agent = new InMapBossLogicAgent();
            agent.Initialize(bossVo, bossStartPosArray[UnityEngine.Random.Range(0, bossStartPosArray.Length)]);
            mAllBossLogicAgentList.Add(agent);
        });

        StartCoroutine(TickAgent());
    }

    IEnumerator TickAgent()
    {
        yield return new WaitForSeconds(5f);
        int hour = (int)Mathf.Floor(GameDateTime.GetHour((int)VoManger.instance.gameVo.date.secondFromStart - mStartTime));
        mAllBossLogicAgentList.ForEach((InMapBossLogicAgent agent) =>
        {
            agent.Tick(hour);
        });
        StartCoroutine(TickAgent());
    }
}
