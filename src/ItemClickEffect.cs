/*
 * Flashes every child sprite grey and back. From() makes the tween start at 0.5 grey and return to
 * the white held in mCurrentColor over 0.3 seconds, and OnColorChange writes each step to all
 * cached renderers. Renderers are collected once in Start, so children added later are not tinted.
 */
using DG.Tweening;
using DG.Tweening.Core.Surrogates;
using UnityEngine;

public class ItemClickEffect : MonoBehaviour
{ 
    //用来作特效

    private SpriteRenderer[] mAllChildSpArray;
    private Color mCurrentColor;
    // Use this for initialization
    void Start()
    {
        mAllChildSpArray = GetComponentsInChildren<SpriteRenderer>();

    }

    public void PlayClickEffect()
    {
        // Without any child sprites, nothing is tweened.
        if (mAllChildSpArray.Length <= 0)
        {
            return;
        }
        
        //颜色变化效果
        mCurrentColor = Color.white;
        DOTween.To(()=>mCurrentColor, OnColorChange, new Color(0.5f,0.5f,0.5f,1), 0.3f).From().SetLoops(1, LoopType.Yoyo);
    }

    private void OnColorChange(ColorWrapper pNewValue)
    {
        mCurrentColor = pNewValue;

        foreach (SpriteRenderer sp in mAllChildSpArray)
        {
            sp.color = mCurrentColor; 
        }
    }

}
