/*
 * Swaps one sprite between its original skin and a fashion sprite loaded from
 * Img/Fashion/{metaID}_{size}_{key}. A repeated ID is ignored, and a null ID restores the
 * original. A missing resource keeps the current sprite but still records the ID, so that ID is
 * not retried.
 */
using UnityEngine;

public class FashionClothPart
{
	private SpriteRenderer 	mTarget;
	private string 			mSize;
	private string 			mKey;

	private Sprite 			mDefaultSkin;
	private string			mCurrentMetaID;

	public void Initialize(SpriteRenderer _target, string _size, string _key)
	{
		mTarget                 = _target;
		mSize                   = _size;
		mKey                    = _key;
		mDefaultSkin            = mTarget.sprite;
	}
	
	public void Refresh(string _metaID)
	{
		if (mCurrentMetaID == _metaID)
		{
			return;
		}

		mCurrentMetaID     = _metaID;
		if (mCurrentMetaID == null)
		{
			mTarget.sprite = mDefaultSkin;	
		}
		else
		{
			Sprite skin = CopyEngineFacade.RES.GetRes<Sprite>("Img/Fashion/" + mCurrentMetaID + "_" + mSize + "_" + mKey);
			if (skin != null)
			{	
				mTarget.sprite = skin;
			}
		}
	}
}
