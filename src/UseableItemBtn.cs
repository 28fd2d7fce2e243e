/*
 * One quick-use item slot. Update redraws the icon and count every frame from the player's item
 * list at itemIndex, and a click broadcasts the tap and use notices for the item. Hearing the use
 * notice starts a one-second cooldown sweep, and clicks are ignored while it runs.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UseableItemBtn : MonoBehaviour
{
    public Image cdCover;
    public Image icon;
    public int itemIndex;
    private bool mIsDuringCoolDown;
    private PlayerVo mVo;
    public CETextField numTF;

    // Use this for initialization
    void Start()
    {
        mVo = VoManger.instance.playerVo;
        cdCover.fillAmount = 0;

        CopyEngineFacade.NOTIFY.AddListener<string>("notify::useItemInGameUI", OnReceiveUseItemInGameUI);
    }

    void OnDestroy()
    {
        CopyEngineFacade.NOTIFY.RemoveListener<string>("notify::useItemInGameUI", OnReceiveUseItemInGameUI);
    }

    //收到正在使用物品的命令(混乱方式ui)
    private void OnReceiveUseItemInGameUI(string _metaID)
    {
        // The meta ID is ignored, so every slot listening to this notice starts its own cooldown,
        // not only the one that was clicked.
        PlayCoolDownEffect();
    }

    // Update is called once per frame
    void Update()
    {
        ItemVo tmpVo = mVo.useableItemList[itemIndex];
        // A null entry means the slot is empty, and then the icon and count are hidden.
        bool isHaveItem = tmpVo != null;

        if (isHaveItem)
        {
            icon.sprite = CopyEngineFacade.RES.GetRes<Sprite>("Img/Item/" + tmpVo.metaID);
            icon.SetNativeSize();
            numTF.text = string.Empty + tmpVo.num;

            icon.gameObject.SetActive(true);
            numTF.gameObject.SetActive(true);
        }
        else
        {
            icon.gameObject.SetActive(false);
            numTF.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 点击使用某物品
    /// </summary>
    public void OnClickUseItemBtn()
    {
        ItemVo tmpItemVo = VoManger.instance.playerVo.useableItemList[itemIndex];
        if (tmpItemVo != null && !mIsDuringCoolDown)
        {
            // The cooldown does not start here; it begins when the following broadcast reaches
            // OnReceiveUseItemInGameUI.
            CopyEngineFacade.NOTIFY.Broadcast("notify::GameTapUIItemIcon", itemIndex);
            CopyEngineFacade.NOTIFY.Broadcast("notify::useItemInGameUI", tmpItemVo.metaID);
        }
    }


    private void PlayCoolDownEffect()
    {
        // Repeated notices during a cooldown do not restart it.
        if (!mIsDuringCoolDown)
        {
            mIsDuringCoolDown = true;
            cdCover.gameObject.SetActive(true);
            cdCover.fillAmount = 1;
            // The cover drains from full to empty over 1 s, and the slot accepts clicks again when
            // it finishes.
            cdCover.DOFillAmount(0, 1).OnComplete(delegate
            {
                mIsDuringCoolDown = false;
                cdCover.gameObject.SetActive(false);
            });
        }
    }
}
