/*
 * Records a player or boss on the big map: its metaID, tile position, remaining sleep rounds,
 * death flag and a nested ActorVo created in the constructor.
 */
using UnityEngine;

[System.Serializable]
public class BigMapActorVo {
    /// <summary>
    /// player or boss metaID
    /// </summary>
    public string metaID = string.Empty;

    public int x;
    public int y;

    public int bossRemainSleepRoundNum = 0;

    public bool isDead = false;

    public ActorVo bossVo;
    public bool isPlayedShowTimeCG;

    public BigMapActorVo()
    {
        bossVo = new ActorVo();
    }
}
