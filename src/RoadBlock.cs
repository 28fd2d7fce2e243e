/*
 * A throwable, destructible scene block whose blood is stored in a ThrowableBlockVo created with
 * maxBlood. Each hit subtracts attackValue. While blood stays above zero the child sprites flash
 * red. At zero or below, the block clones a pooled CEExplosion2D, destroys itself and removes its
 * vo from the current building's active stuff.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class RoadBlock : SceneActiveCreateStuffBasic,IAttackableObject,IThrowableObject
{
	public int maxBlood;

	public GameObject ExplodePrefab;

	
	
	
	private SpriteRenderer[] allChildSpArray;
	private Color mCurrentColor;
	private Tween mFlashTween;

	private GameObject mThrower;
	protected override void Initialize(bool _isFirstTimeCreate)
	{
		allChildSpArray = GetComponentsInChildren<SpriteRenderer>();
		if (_isFirstTimeCreate)
		{
			// On first creation only, the position is written into the vo 1.5 seconds later rather
			// than at spawn time.
			StartCoroutine(LaterSyncInitPos());
		}
	}
	
	IEnumerator LaterSyncInitPos()
	{
		yield return new WaitForSeconds(1.5f);
		if (mVo != null)
		{
			mVo.posV3 = transform.position;
		}

	}



	protected override BuildingStuffVoBasic CreateNewVo()
	{
		return new ThrowableBlockVo()
		{
			blood = maxBlood
		};
		
	}

	
	//------------ThrowableObject-----------

	public float throwStrength
	{
		get { return 5f; }
	}

	public float torqueStrength
	{
		get { return 0; }
	}

	public GameObject thrower
	{
		set { mThrower = value; }
	}
	
	public void OnReceiveHitInfo(HitInfoData _hitInfo)
	{
		var vo = (ThrowableBlockVo) mVo;
		
		// With 10 blood, a 4-point hit leaves 6 and flashes; a 10-point hit reaches 0 and destroys
		// the block.
		vo.blood -= _hitInfo.attackValue;
		if (vo.blood <= 0)
		{
			//被破坏了
			if (mFlashTween != null)
			{
				// A flash still running would keep writing to the destroyed sprites.
				mFlashTween.Kill();
			}
			CEExplosion2D explosion = GeneralUtils.CECloneFromPool(ExplodePrefab,transform.position).GetComponent<CEExplosion2D>();
			explosion.Explode();
			Destroy(gameObject);
			VoManger.instance.mapVo.currentEnterBuildVo.TryToRemoveFromActiveStuffVo(mVo);
		}
		else
		{
			PlayBloodChangeEffect();
		}
	}

	public bool IsDead()
	{
		return false;
	}

	public GameObject target
	{
		get { return gameObject; }
	}

	private void PlayBloodChangeEffect()
	{
		if (allChildSpArray.Length > 0)
		{
			mCurrentColor = Color.white;
			// From() starts each pass at red and moves toward white. Three Yoyo loops go red to
			// white, white to red and red to white, 0.1 seconds each, ending white.
			mFlashTween = DOTween.To(()=>mCurrentColor, (x) =>
			{
				OnColorChange(x);
			}, Color.red, 0.1f).From().SetLoops(3, LoopType.Yoyo);
		}
	}
	
	private void OnColorChange(Color _color)
	{
		mCurrentColor = _color;

		foreach (SpriteRenderer sp in allChildSpArray)
		{
			sp.color = mCurrentColor; 
		}
	}
}
