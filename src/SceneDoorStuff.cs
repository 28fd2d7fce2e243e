/*
 * A door that can be toggled open or shut, or battered down. Its open flag and hit points live in
 * its stored record. Every state change goes through SetDoorAnimationByVo, which sets the collider
 * and the animator trigger from that record. Opening or breaking the door broadcasts its position
 * so that nearby room covers lift. A hit flashes the sprites red and plays a sound, and a hit that
 * takes the points to zero or below spawns an explosion and leaves the door broken.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Core.Surrogates;
using DG.Tweening.Plugins.Options;

public class SceneDoorStuff : SceneActiveCreateStuffBasic,IInteractiveable,IAttackableObject
{
	private SpriteRenderer[] allChildSpArray;
	public GameObject ExplodePrefab;
	public bool isDefaultOpen;
	
	private Animator mAnimator;
	private Color mCurrentColor;
	private SoundFxAnimatorProxy mSoundFxProxy;
	private Collider2D mCollder;
	protected override void Initialize(bool _isFirstTimeCreate)
	{
		mCollder = GetComponent<Collider2D>();
		mSoundFxProxy = this.GetComponent<SoundFxAnimatorProxy>();
		// Sound stays off while the starting animation trigger is set, and EnableSoundFx switches
		// it on one second later.
		mSoundFxProxy.isWorking = false;
		mAnimator = this.transform.GetComponent<Animator>();
		allChildSpArray = GetComponentsInChildren<SpriteRenderer>();
		SetDoorAnimationByVo();
		Invoke("EnableSoundFx", 1f);
	}
	
	private void EnableSoundFx()
	{
		mSoundFxProxy.isWorking = true;
	}
	
	protected override BuildingStuffVoBasic CreateNewVo()
	{
		DoorStuffVo vo = new DoorStuffVo();
		// A new door starts closed with 100 hit points.
		vo.blood = 100;
		vo.isOpen = false;
		return vo;
	}
	

	public void Interactive(GameObject _user)
	{
		DoorStuffVo vo =(DoorStuffVo)mVo;
		// On a broken door the flag still flips, but the door stays broken because points at or
		// below zero take precedence in SetDoorAnimationByVo; opening still broadcasts.
		vo.isOpen = !vo.isOpen;
		SetDoorAnimationByVo();
		if(vo.isOpen)
		{
			CopyEngineFacade.NOTIFY.Broadcast<Vector3>("notify::OpenRoomDoor", this.transform.position);
		}
		
	}
	
	private void SetDoorAnimationByVo()
	{
		DoorStuffVo vo = (DoorStuffVo)mVo;
		if(vo.blood > 0)
		{
			if(vo.isOpen)
			{
				mCollder.enabled = false;
				mAnimator.SetTrigger("openTrigger");
			}
			else
			{
				mCollder.enabled = true;
				mAnimator.SetTrigger("closeTrigger");
			}
		}
		else
		{
			mCollder.enabled = false;
			mAnimator.SetTrigger("brokenTrigger");
		}
	}

	[SerializeField]
	[SetProperty("InteractiveRange")]
	private float interactiveRange;
	
	public float InteractiveRange
	{
		get {
			return interactiveRange;
		}
		set {
			interactiveRange = value;
		}
	}
	
	[SerializeField]
	[SetProperty("IsPlayUseInteractiveItemAnimation")]
	private bool isPlayUseInteractiveItemAnimation;
	
	public bool IsPlayUseInteractiveItemAnimation
	{
		get{
			return isPlayUseInteractiveItemAnimation;
		}
		set{
			isPlayUseInteractiveItemAnimation = value;
		}
	}
	public void OnReceiveHitInfo(HitInfoData _hitInfo)
	{
		DoorStuffVo vo = (DoorStuffVo)mVo;
		// A door at 100 points hit for 40 three times goes to 60, then 20, then -20, and the third
		// hit breaks it.
		vo.blood-= _hitInfo.attackValue;
		if(vo.blood <= 0)
		{
			GameObject fx = GameObject.Instantiate(this.ExplodePrefab);
			fx.transform.position = this.transform.position;
			SetDoorAnimationByVo();
			SoundManger.instance.PlayFX(SoundManger.FX.BrokenDoor);
			CopyEngineFacade.NOTIFY.Broadcast<Vector3>("notify::OpenRoomDoor", this.transform.position);
		}
		else
		{
			PlayBloodChangeEffect();
			SoundManger.instance.PlayFX(SoundManger.FX.Beaten_01);
		}
	}
	
	public bool IsDead()
	{
		return false;
	}
	
	public GameObject target
	{
		get
		{
			return gameObject;
		}
	}
	
	private void PlayBloodChangeEffect()
	{
		if(allChildSpArray.Length > 0)
		{
			mCurrentColor = Color.white;
			DOTween.To(()=>(ColorWrapper)mCurrentColor, (x)=>{OnColorChange(x);}, Color.red, 0.1f)
				.From()
					.SetLoops(3, LoopType.Yoyo);
		}
		
	}
	
	private void OnColorChange(Color _color)
	{
		mCurrentColor = _color;
		foreach(SpriteRenderer each in allChildSpArray)
		{
			each.color = mCurrentColor;
		}
	}
}
