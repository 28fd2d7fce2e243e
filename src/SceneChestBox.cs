/*
 * A searchable container whose contents come from a drop list keyed by the building type joined to
 * the chest type, so building type Office with FoodBox1 gives Office_FoodBox1. Interacting plays a
 * sound and opens the search dialog with the chest's UID. When that dialog closes with the list
 * empty, the collider turns off and the sprites fade. The chest is then marked removed and
 * destroyed, and a chest already removed is destroyed on load.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Core.Surrogates;
using DG.Tweening.Plugins.Options;

public class SceneChestBox : ScenePassiveCreateStuffBasic, IInteractiveable
{
	public enum CHEST_TYPE
	{
		Box1,
		Box2,
		Box3,
		FoodBox1,
		FoodBox2,
		FoodBox3,
		WeaponBox1,
		WeaponBox2,
		WeaponBox3,
		MedicalBox1,
		MedicalBox2,
		MedicalBox3,
		TrashCan,
		Closestool,
		NewGuid,
	}
	public CHEST_TYPE chestType;
	
	private SpriteRenderer[] mAllChildSpArray;
	private Color mCurrentColor;
	private Collider2D mCollder2D;
	public SceneChestBox()
	{
	}
	protected override void Initialize(bool _isFirstTimeCreate)
	{
		ChestVo vo = (ChestVo)mVo;
		if(vo.isRemoved)
		{
			Destroy(this.gameObject);
		}
		else
		{
			CopyEngineFacade.NOTIFY.AddListener("notify::ChestDialogClose",OnChestVoChange);
			mAllChildSpArray = GetComponentsInChildren<SpriteRenderer>();
			mCollder2D = GetComponent<Collider2D>();
		}
		
	}
	protected override BuildingStuffVoBasic CreateNewVo()
	{
		ChestVo vo = new ChestVo();
		string metaID = VoManger.instance.mapVo.currentEnterBuildVo.metaBuildingType;
		metaID = metaID + "_" + chestType;
		vo.itemVoList = MetaItemDropConfig.instance.CreateNewDropList(metaID);
		return vo;
	}
	
	public void Interactive(GameObject _user)
	{
		SoundManger.instance.PlayFX(SoundManger.FX.SearchBox);
		CEDialogManger.instance.PopDialog<string>("SearchChestDialog", mVo.UID);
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
	
	private void OnDestroy()
	{
		CopyEngineFacade.NOTIFY.RemoveListener("notify::ChestDialogClose",OnChestVoChange);
	}
	
	private void OnChestVoChange()
	{
		ChestVo vo = (ChestVo)mVo;
		if(vo.itemVoList.Count == 0)
		{
			mCollder2D.enabled = false;
			// Dropping the listener here stops a second dialog close during the fade from starting
			// another fade.
			CopyEngineFacade.NOTIFY.RemoveListener("notify::ChestDialogClose",OnChestVoChange);
			PlayFadeOutEffect();
		}
	}
	
	protected void PlayFadeOutEffect()
	{
		if(mAllChildSpArray.Length <= 0)
		{
			return;
		}
		
		mCurrentColor = Color.white;
		// Tweens white to transparent over 0.5 s after a 0.4 s delay and pushes each step to every
		// child sprite; the record is marked removed only when the tween completes.
		DOTween.To(()=>(ColorWrapper)mCurrentColor, OnColorChange, new Color(1, 1, 1, 0), 0.5f)
			.SetDelay(0.4f)
			.OnComplete(()=>
			{
				ChestVo vo = (ChestVo)mVo;
				vo.isRemoved = true;
				Destroy(this.gameObject);
			});
	}
	
	private void OnColorChange(ColorWrapper pNewValue)
	{
		mCurrentColor = (Color)pNewValue;
		foreach(SpriteRenderer each in mAllChildSpArray)
		{
			each.color = mCurrentColor;
		}
	}
}
