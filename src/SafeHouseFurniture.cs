/*
 * Shows a safe-house furniture piece whose sprite follows the level of its workshop, found in the
 * game data by a key taken from the type. While the piece is enabled, it listens for workshop
 * level changes. When the level differs from the last one seen, it spawns a repair effect and
 * swaps the sprite a second later. Interacting opens a dialog: storage opens its own, a workshop
 * at level 0 opens the repair dialog with its key, and any other workshop opens its own dialog.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class SafeHouseFurniture : MonoBehaviour,IInteractiveable 
{
	public enum TYPE{
		TOOL_WORKSHOP,
		FOOD_WORKSHOP,
		BED_WORKSHOP,
		STORAGE,
	}
	public Sprite[] displaySprites;
	public TYPE type;
	public GameObject RepairFXPrefab;
	
	private SpriteRenderer mRender;
	/// <summary>
	/// Workshop level last shown. A level-change notification plays the repair effect only when the
	/// current level differs from this value.
	/// </summary>
	private int mLastCheckLevel;
	
	void OnEnable()
	{
		if(type != TYPE.STORAGE)
		{
			// Seeding the level before listening means a later notification replays the effect
			// only if the level actually moved after enable.
			mLastCheckLevel = VoManger.instance.gameVo.GetWorkshopLevelByType(GetKeyByType());
		}
		CopyEngineFacade.NOTIFY.AddListener("notify::WorkshopLevelChange", RefreshFurnitureDisplay);
		DoRefreshDisplay();
	}
	
	void OnDisable()
	{
		CopyEngineFacade.NOTIFY.RemoveListener("notify::WorkshopLevelChange", RefreshFurnitureDisplay);
	}
	
	public void Interactive(GameObject _user)
	{
		if(this.type == TYPE.STORAGE)
		{
			CEDialogManger.instance.PopDialog("SafeHouseStorageDialog");
			return;
		}
		ObscuredInt workShopLevel = VoManger.instance.gameVo.GetWorkshopLevelByType(GetKeyByType());
		if(workShopLevel == 0)
		{
			CEDialogManger.instance.PopDialog<string>("FixWorkshopDialog", GetKeyByType());
		}
		else
		{
			switch(type)
			{
				case TYPE.BED_WORKSHOP:
					CEDialogManger.instance.PopDialog("BedWorkShopDialog");
					break;
				case TYPE.FOOD_WORKSHOP:
					CEDialogManger.instance.PopDialog("FoodWorkShopDialog");
					break;
				case TYPE.TOOL_WORKSHOP:
					CEDialogManger.instance.PopDialog("ToolWorkShopDialog");
					break;
			}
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
	
	private void RefreshFurnitureDisplay()
	{
		if(type != TYPE.STORAGE)
		{
			ObscuredInt workShopLevel = VoManger.instance.gameVo.GetWorkshopLevelByType(GetKeyByType());
			if(workShopLevel != mLastCheckLevel)
			{
				StartCoroutine(PlayRepairFX());
				mLastCheckLevel = workShopLevel;
			}
		}
	}
	
	private IEnumerator PlayRepairFX()
	{
		GameObject fx = GameObject.Instantiate(RepairFXPrefab);
		fx.transform.position = this.transform.position;
		yield return new WaitForSeconds(1f);
		DoRefreshDisplay();
	}
	private void DoRefreshDisplay()
	{
		if(type != TYPE.STORAGE)
		{
			ObscuredInt workShopLevel = VoManger.instance.gameVo.GetWorkshopLevelByType(GetKeyByType());
			if(mRender == null)
			{
				mRender = this.GetComponent<SpriteRenderer>();
			}
			// The level is used directly as an index, so displaySprites needs one entry per level
			// from 0 upward; level 2 shows displaySprites[2].
			mRender.sprite = displaySprites[workShopLevel];
		}
	}
	
	private string GetKeyByType()
	{
		switch(type)
		{
			case TYPE.BED_WORKSHOP:
				return "Bed";
			case TYPE.FOOD_WORKSHOP:
				return "Food";
			case TYPE.TOOL_WORKSHOP:
				return "Tool";
		}
		// STORAGE has no workshop key, and every caller asks for a key only on non-storage paths.
		return null;
	}
}
