/*
 * Pops up a text tip when the showInterphoneTips notice arrives: it scales the tip in, keeps it up
 * for 2 seconds after the latest message, then scales it out. A message during a running display
 * only replaces the text and pushes back the close time, so a single display coroutine runs at a
 * time.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;

/// <summary>
/// 拿起对讲机之后会显示的文本
/// </summary>
public class InterphoneTips : MonoBehaviour
{
    private bool mIsDuringShow;
    private TextMeshProUGUI mTextTF;
    private float mTipsCloseTime;
    private Transform mTrans;
    private const float TIPS_SHOW_TIME = 2;


    // Use this for initialization
    void Start()
    {
        mTrans = transform;
        mTextTF = transform.Find("TextTF").GetComponent<TextMeshProUGUI>();
        CopyEngineFacade.NOTIFY.AddListener<string>("notfy:showInterphoneTips", OnReceiveShowTipsMsg);
    }

    void OnDestroy()
    {
        CopyEngineFacade.NOTIFY.RemoveListener<string>("notfy:showInterphoneTips", OnReceiveShowTipsMsg);
    }

    private void OnReceiveShowTipsMsg(string _msg)
    {
        mTextTF.text = _msg;
        // Each new message restarts the 2 s window from now.
        mTipsCloseTime = Time.time + TIPS_SHOW_TIME;
        if (!mIsDuringShow)
        {
            mIsDuringShow = true;
            StartCoroutine(DoToShowTips());
        }
    }

    private IEnumerator DoToShowTips()
    {
        mTrans.localScale = new Vector3(0.5f, 0.5f, 0.57f);
        mTrans.DOScale(1, 0.2f).SetEase(DG.Tweening.Ease.OutBack);
        while (true)
        {
            if (Time.time < mTipsCloseTime)
            {
                // Checked in 0.5 s steps, so the tip may stay up to 0.5 s past mTipsCloseTime.
                yield return new WaitForSeconds(0.5f);
            }
            else
            {
                break;
            }
        }
        mTrans.DOScale(0, 0.2f).SetEase(DG.Tweening.Ease.InBack);
        mIsDuringShow = false;
    }
}
