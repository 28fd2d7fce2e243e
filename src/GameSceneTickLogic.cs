/*
 * Runs a one-second loop for as long as the component lives. Each tick in which the player still
 * has blood advances game time by 180 seconds. Every tenth such tick takes 3 energy and 6 hunger.
 * When hunger is below 6, the shortfall comes out of blood, and blood reaching zero broadcasts the
 * player-died notice.
 */
using UnityEngine;
using System.Collections;

public class GameSceneTickLogic : MonoBehaviour
{

    private int mSubPropertRemainTick;
    // Use this for initialization
    void Start () {
        this.mSubPropertRemainTick = 10;
        StartCoroutine(this.DoGameSceneTickLogic());
    }

    IEnumerator DoGameSceneTickLogic()
    {

        yield return new WaitForSeconds(1f);

        var vo = VoManger.instance.playerVo.property;
        // With blood at zero, the clock and drains stop, but the loop keeps polling.
        if (vo.currentBlood > 0)
        {

            VoManger.instance.gameVo.date.AddSecond(180);


            this.mSubPropertRemainTick--;
            if (this.mSubPropertRemainTick <= 0)
            {
                this.mSubPropertRemainTick = 10;
                vo.SubEnergy(3);
                if (vo.currentHungry >= 6)
                {
                    vo.SubHungry(6);
                }
                else
                {
                    // Computed before hunger is drained, so it uses the old value; e.g. hunger 2
                    // gives subBlood 4.
                    var subBlood = Mathf.FloorToInt((6 - vo.currentHungry) * 1f);
                    //统一耗尽
                    vo.SubHungry(6);
                    vo.SubBlood(subBlood);
                    if (vo.currentBlood <= 0)
                    {
                        CopyEngineFacade.NOTIFY.Broadcast("notify::CallToHandlerPlayerDied");
                    }
                }
            }
        }

        // Each run starts the next one as a new coroutine instead of looping; disabling or
        // destroying the component ends the chain.
        StartCoroutine(this.DoGameSceneTickLogic());
    }
}
