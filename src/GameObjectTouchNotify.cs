/*
 * Turns EasyTouch tap callbacks on a scene object into broadcasts that carry the target
 * GameObject. All three handlers share mLastTapTime, so a tap within 0.2 seconds of the last
 * accepted tap is dropped. OnTapNPC sends objects tagged GoodGuy to the explore-item notice and
 * all others to the enemy notice.
 */
using UnityEngine;
using HedgehogTeam.EasyTouch;


public class GameObjectTouchNotify : MonoBehaviour
{
    /// <summary>
    /// Starts at -1, so the first tap always passes, since Time.time minus -1 is at least 1.
    /// </summary>
    private float mLastTapTime = -1;
    public GameObject target;
    public void OnTapOnEnemey(Gesture _gesture)
    {
	    if (target != null && Time.time - this.mLastTapTime > 0.2f)
	    {
		    mLastTapTime = Time.time;
		    CopyEngineFacade.NOTIFY.Broadcast<GameObject>("notify::GameTapOnEnemey", target);
	    }
    }

	public void OnTapExploreItem(Gesture _gesture)
	{
	    if (target != null && Time.time - this.mLastTapTime > 0.2f)
	    {
		    mLastTapTime = Time.time;
		    CopyEngineFacade.NOTIFY.Broadcast<GameObject>("notify::GameTapOnExploreItem", target);
	    }
	}

    public void OnTapNPC(Gesture _gesture)
    {
        // Checked here before delegating; the handler it calls checks again against the same
        // unchanged time and also passes.
        if (target == null || !(Time.time - this.mLastTapTime > 0.2f))
        {
            return;
        }
        if (target.tag == "GoodGuy")
        {
            this.OnTapExploreItem(_gesture);
        }
        else
        {
            this.OnTapOnEnemey(_gesture);
        }
    }
}
