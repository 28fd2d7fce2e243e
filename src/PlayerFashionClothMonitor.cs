/*
 * Keeps the player's clothing sprites in step with their equipment. Start wraps the hat, the bag
 * and six body sprites under the skeleton into three groups of cloth parts, subscribes to the
 * reference-change notification and applies once; OnDestroy unsubscribes. Each refresh reads
 * equipment slots 0, 1 and 2 as hat, body and bag. It hands each group its item's meta ID, or null
 * for an empty slot.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerFashionClothMonitor : MonoBehaviour
{
	public enum PLAYER_SIZE
	{
		S,
		M,
		L
	}
	
	/// <summary>
	/// Its name, S, M or L, becomes the size part of each loaded sprite path.
	/// </summary>
	public PLAYER_SIZE						playerSize;
	private List<FashionClothPart>			mHat;
	private List<FashionClothPart>			mBody;
	private List<FashionClothPart>			mBag;

	void Start()
	{
		mHat                                    = new List<FashionClothPart>();
		mBody                                   = new List<FashionClothPart>();
		mBag                                    = new List<FashionClothPart>();

		AddClothPart("Skeleton/head/hat"		, "hat"		, mHat);
		AddClothPart("Skeleton/body1/bag"		, "bag"		, mBag);
		AddClothPart("Skeleton/body1"			, "body1"	, mBody);
		AddClothPart("Skeleton/body2"			, "body2"	, mBody);
		AddClothPart("Skeleton/lhand1"			, "lhand1"	, mBody);
		AddClothPart("Skeleton/lhand2"			, "lhand2"	, mBody);
		AddClothPart("Skeleton/rhand1"			, "rhand1"	, mBody);
		AddClothPart("Skeleton/rhand2"			, "rhand2"	, mBody);

		CopyEngineFacade.NOTIFY.AddListener("notify::PlayerVoReferenceListChange", Refresh);
		Refresh();
	}

	private void OnDestroy()
	{
		CopyEngineFacade.NOTIFY.RemoveListener("notify::PlayerVoReferenceListChange", Refresh);	
	}

	private void Refresh()
	{
		// The list needs at least three entries.
		ItemVo[] equipList = VoManger.instance.playerVo.equipmentList;
		
		string hatMetaID = equipList[0] != null ? equipList[0].metaID : null;
		string bodyMetaID = equipList[1] != null ? equipList[1].metaID : null;
		string bagMetaID = equipList[2] != null ? equipList[2].metaID : null;

		mHat.ForEach(part => part.Refresh(hatMetaID));
		mBody.ForEach(part => part.Refresh(bodyMetaID));
		mBag.ForEach(part => part.Refresh(bagMetaID));
	}

	private void AddClothPart(string _path, string _key, ICollection<FashionClothPart> _list)
	{
		// Each path must exist under this transform and carry a SpriteRenderer.
		var spRenderer = transform.Find(_path).GetComponent<SpriteRenderer>();
		FashionClothPart clothPart = new FashionClothPart();
		clothPart.Initialize(spRenderer, playerSize.ToString(), _key);
		_list.Add(clothPart);
	}
}
