/*
 * Shows one of two markers for the player's current action. The item marker goes over a search
 * target's IconMark child or at a tapped floor point, and the enemy marker follows an attack
 * target's actionMarkPH child. Notice handlers set the target type and visibility, and Update
 * applies them to the marker objects every frame. Search and attack markers stay until their quit
 * notice, and a floor tap shows for one second.
 */
using UnityEngine;

/// <summary>
/// 用于显示玩家在搜索时的目标指示框, 最多只能显示两种类型, 敌人或者地面
/// </summary>
public class PlayerActionMark : MonoBehaviour
{
    public enum TARGET_TYPE
    {
        NONE,
        ENEMY,
        ITEM_OR_FLOOR,
    }

    public GameObject enemyMark;
    public GameObject itemMark;
    private Animator mItemMarkAnimator;
    private bool mIsDuringShow;
    private Transform mCurrentEnemyMarkPH; //用于指示敌人目标形象的挂点节点

    private GameObject mCurrentTarget;
    private TARGET_TYPE mTargetType;
    /// <summary>
    /// A positive value is an expiry time checked in Update; -1 or 0 leaves mIsDuringShow as the
    /// handlers set it.
    /// </summary>
    private float mShowUntilTime = 0;


    // Use this for initialization
    void Start()
    {
        mItemMarkAnimator = itemMark.GetComponent<Animator>();

        CleanTarget();

        //挂载搜索命令操作事件
        CopyEngineFacade.NOTIFY.AddListener<GameObject>("notify::playerEnterSearch", OnEnterSearchCommand);
        CopyEngineFacade.NOTIFY.AddListener(BDConfig.EVENT.SEARCH_COMMAND_QUIT.ToString(), OnQuitSearchCommand);

        //挂载攻击命令操作事件
        CopyEngineFacade.NOTIFY.AddListener<GameObject>("notify::playerEnterAttack", OnEnterAttackCommand);
        CopyEngineFacade.NOTIFY.AddListener(BDConfig.EVENT.PLAY_ATTACK_COMMAND_QUIT.ToString(), OnQuitAttackCommand);

        //挂载指定地点事件
        CopyEngineFacade.NOTIFY.AddListener<Vector2>("notify::GameTapOnFloor", OnReceiveClickAtFloor);
    }

    void OnDestroy()
    {
        CopyEngineFacade.NOTIFY.RemoveListener<GameObject>("notify::playerEnterSearch", OnEnterSearchCommand);
        CopyEngineFacade.NOTIFY.RemoveListener(BDConfig.EVENT.SEARCH_COMMAND_QUIT.ToString(), OnQuitSearchCommand);
        CopyEngineFacade.NOTIFY.RemoveListener<GameObject>("notify::playerEnterAttack", OnEnterAttackCommand);
        CopyEngineFacade.NOTIFY.RemoveListener(BDConfig.EVENT.PLAY_ATTACK_COMMAND_QUIT.ToString(), OnQuitAttackCommand);
        CopyEngineFacade.NOTIFY.RemoveListener<Vector2>("notify::GameTapOnFloor", OnReceiveClickAtFloor);
    }

    // Update is called once per frame
    void Update()
    {
        if (mShowUntilTime > 0)
        {
            // Only the timed floor marker is switched off here: once its second passes, the flag
            // drops and both marks hide.
            mIsDuringShow = Time.time < mShowUntilTime;
        }

        if (mIsDuringShow)
        {
            if (mTargetType == TARGET_TYPE.ITEM_OR_FLOOR)
            {
                itemMark.SetActive(true);
                enemyMark.SetActive(false);
            }
            else //敌人
            {
                itemMark.SetActive(false);

                //为了处理有可能自身还没创建ui, 就找不到敌人挂点的问题, 所以多做了一步
                if (mCurrentEnemyMarkPH != null)
                {
                    enemyMark.SetActive(true);
                    // The mark is moved every frame so it follows a moving enemy.
                    enemyMark.transform.position = mCurrentEnemyMarkPH.position;
                }
                else
                {
                    enemyMark.SetActive(false);
                }
            }
        }
        else
        {
            itemMark.SetActive(false);
            enemyMark.SetActive(false);
        }
    }


    public void CleanTarget()
    {
        mCurrentTarget = null;
        mIsDuringShow = false;
    }


    private void OnEnterSearchCommand(GameObject _searchTarget)
    {
        // The search target needs an IconMark child; the item mark is placed at its position once,
        // not tracked.
        Transform iconMarkPH = _searchTarget.transform.Find("IconMark");

        itemMark.transform.position = iconMarkPH.position;
        mTargetType = TARGET_TYPE.ITEM_OR_FLOOR;
        mIsDuringShow = true;
        // -1 turns off the timeout, so the marker stays until the search quit notice.
        mShowUntilTime = -1;
        ReStarAnimation();
    }


    private void OnQuitSearchCommand()
    {
        CleanTarget();
    }

    private void OnEnterAttackCommand(GameObject _attackTarget)
    {
        // A null target leaves the previous marker state unchanged.
        if (_attackTarget == null)
        {
            return;
        }

        mCurrentEnemyMarkPH = _attackTarget.transform.Find("actionMarkPH");
        mTargetType = TARGET_TYPE.ENEMY;
        mIsDuringShow = true;
        mShowUntilTime = -1;
    }

    private void OnQuitAttackCommand()
    {
        CleanTarget();
    }

    //收到点击地面
    private void OnReceiveClickAtFloor(Vector2 _clickPosV2)
    {
        itemMark.transform.position = new Vector3(_clickPosV2.x, _clickPosV2.y, 0);
        mTargetType = TARGET_TYPE.ITEM_OR_FLOOR;
        mIsDuringShow = true;
        // The floor marker expires one second after the tap.
        mShowUntilTime = Time.time + 1;
        ReStarAnimation();
    }

    private void ReStarAnimation()
    {
        // Activates the item mark right away rather than waiting for Update, then fires the restar
        // trigger so each new target replays the mark animation.
        itemMark.SetActive(true);
        mItemMarkAnimator.SetTrigger("restar");
    }
}
