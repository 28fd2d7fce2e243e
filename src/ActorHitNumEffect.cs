/*
 * Shows a floating TextMeshPro number that pops from a small scale to an oversized one, settles,
 * rises 0.6 units and fades out, then hands the object back to the pool through
 * GeneralUtils.CERecylseToPool. Awake caches the text component, so either play method needs Awake
 * to have run first. PlayPositiveEffect starts fully transparent, fades in and can be delayed.
 * PlayEffect starts opaque and writes either a red damage number or a localized miss text in
 * white.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;

public class ActorHitNumEffect : MonoBehaviour
{
    private TextMeshPro mTF;

    private void Awake()
    {
        mTF = GetComponent<TextMeshPro>();
    }

    private void OnEnable()
    {
        
    }

    public void PlayPositiveEffect(string _str, float _delay = 0)
    {
        var transform = base.transform;
        float endSize = 1f;
        float startSize = 0.3f;
        float normalSize = 1.3f;
        // Alpha and start scale are set before the sequence is built, so the text stays hidden at
        // 0.3 scale for the whole delay.
        mTF.alpha = 0;
        transform.localScale = new Vector3(startSize, startSize, startSize);
        mTF.text = _str;
        var sequence = DOTween.Sequence();
        sequence.Append(mTF.DOFade(1, 0.01f));
        sequence.Append(transform.DOScale(new Vector3(normalSize, normalSize, normalSize), 0.2f));
        sequence.Append(transform.DOScale(new Vector3(endSize, endSize, endSize), 0.1f));
        // SetRelative turns the 0.6 into a lift above the current y, not an absolute world y.
        sequence.Append(transform.DOMoveY(0.6f, 0.5f).SetRelative());
        sequence.Append(mTF.DOFade(0, 0.3f));
        // The delay applies to the whole sequence, including the quick fade-in.
        sequence.SetDelay(_delay);
        sequence.OnComplete(() =>
        {
            GeneralUtils.CERecylseToPool(gameObject);
        });
    }
    
    public void PlayEffect(int _value, bool _isCriticalHit)
    {
        var transform = base.transform;
        // Critical hits grow 0.8 to 2.5 and settle at 1.4, against 0.3 to 1.3 to 1 for normal
        // hits.
        float endSize = _isCriticalHit ? 1.4f : 1f;
        float startSize = _isCriticalHit ? 0.8f : 0.3f;
        float normalSize = _isCriticalHit ? 2.5f : 1.3f;
        mTF.alpha = 1;
        transform.localScale = new Vector3(startSize, startSize, startSize);
        // Any value of 0 or below counts as a miss. For example, 25 shows "- 25" in red.
        if (_value > 0)
        {
            mTF.text = "<color=red>- " + _value + "</color>";
        }
        else
        {
            string missTxt = CopyEngineFacade.I18N.GetText("Common_Miss");
            mTF.text = "<color=white>" + missTxt + "</color>";
        }

        var sequence = DOTween.Sequence();
        sequence.Append(transform.DOScale(new Vector3(normalSize, normalSize, normalSize), 0.2f));
        sequence.Append(transform.DOScale(new Vector3(endSize, endSize, endSize), 0.1f));
        sequence.Append(transform.DOMoveY(0.6f, 0.3f).SetRelative());
        sequence.Append(mTF.DOFade(0, 0.3f));
        sequence.OnComplete(() =>
        {
            GeneralUtils.CERecylseToPool(gameObject);

        });
    }

    private void OnDisable()
    {

    }
}
