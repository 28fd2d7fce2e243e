/*
 * Static helpers for 2D side-view actors. They derive facing from the sign of localScale.x, test
 * whether a target's x lies within range ahead of the actor or on either side, and raycast for the
 * first tagged target. The raycast starts from a point offset above the actor and can repeat
 * mirrored. A hit with an obstacle tag ends the search before any target behind it.
 */
using System.Collections.Generic;
using UnityEngine;

public class BDUtils
{
	public static Vector3 GetCurrentFaceDir(Transform _target, GlobalConfig.DIRECTION_2D _originalFaceTo)
	{
		// Art that faces left looks left while scale x is positive; a negative scale flips it to
		// face right. A scale x of 0 counts as flipped.
		if (_originalFaceTo == GlobalConfig.DIRECTION_2D.LEFT)
		{
			return _target.transform.localScale.x > 0 ? Vector3.left : Vector3.right;
		}

		return _target.transform.localScale.x > 0 ? Vector3.right : Vector3.left;
	}

	public static Vector2 GetCurrentFaceDirV2(Transform _target, GlobalConfig.DIRECTION_2D _originalFaceTo)
	{
		if (_originalFaceTo == GlobalConfig.DIRECTION_2D.LEFT)
		{
			return _target.transform.localScale.x > 0 ? Vector2.left : Vector2.right;
		}
		
		return _target.transform.localScale.x > 0 ? Vector2.right : Vector2.left;
	}

	/// <summary>
	/// Only x is compared. Example: self 5, target 2, range 4 gives 3 ≤ 4, which is true in
	/// both-direction mode or when facing left, and false when facing right. A target at the same x
	/// passes only in both-direction mode.
	/// </summary>
	public static bool IsTargetInRange(float _targetPosX, float _selfPosX, float _range, Vector3 _faceDir, bool _isBothDirection)
	{
		if (_isBothDirection)
		{
			return Mathf.Abs(_targetPosX - _selfPosX) <= _range ? true : false;
		}
        
		if (_faceDir.x < 0)
		{
			if (_targetPosX < _selfPosX && _selfPosX - _targetPosX <= _range)
			{
				return true;
			}
		}
		else
		{
			if (_targetPosX > _selfPosX && _targetPosX - _selfPosX <= _range)
			{
				return true;
			}
		}

		return false;
	}

	public static GameObject FindFirstAttackableTarget(Transform _self, Vector3 _searchDirV3, float _checkRange, bool _isSearchOppositeDirection, LayerMask _searchLayer, List<GlobalConfig.ALL_TAG> _checkTagList, List<GlobalConfig.ALL_TAG> _obstacleTagList, bool _isOnlyCheckFirstOne)
	{
		GameObject target = null;
		Vector3 selfPosV3 = Vector3.zero;
		// The offset is local, so TransformPoint also applies the actor's scale and rotation to
		// it.
		selfPosV3.y		  += BDConfig.RAYCAST_OFFSET_Y;
		selfPosV3		   = _self.TransformPoint(selfPosV3);
		
		Vector2 selfPosV2 = new Vector2(selfPosV3.x, selfPosV3.y);
		Vector2 searchDirV2 = new Vector2(_searchDirV3.x, _searchDirV3.y); 

		target = FindFirstAttackableTarget(selfPosV2, searchDirV2, _checkRange, _searchLayer, _checkTagList, _obstacleTagList, _isOnlyCheckFirstOne);
		if (target == null && _isSearchOppositeDirection)
		{
			searchDirV2.x = -searchDirV2.x;
			target = FindFirstAttackableTarget(selfPosV2, searchDirV2, _checkRange, _searchLayer, _checkTagList, _obstacleTagList, _isOnlyCheckFirstOne);
		}

		return target;
	}

	public static GameObject FindFirstAttackableTarget(Vector2 _searcePosV2, Vector2 _dirV2, float _checkRange, LayerMask _searchLayer, List<GlobalConfig.ALL_TAG> _checkTagList, List<GlobalConfig.ALL_TAG> _obstacleTagList, bool _isOnlyCheckFirstOne)
	{
		var hittedResult = Physics2D.RaycastAll(_searcePosV2, _dirV2, _checkRange, _searchLayer);
		for (int i = 0; i < hittedResult.Length; i++)
		{
			// A tag found in both lists counts as a target, because that check runs first. Both
			// lists must be non-null.
			string targetTag = hittedResult[i].transform.tag;
			if (IsInTagList(targetTag, _checkTagList))
			{
				return hittedResult[i].transform.gameObject;
			}

			if (IsInTagList(targetTag, _obstacleTagList))
			{
				return null;
			}
		}

		return null;
	}
        
	public static bool IsInTagList(string _checkTagName, List<GlobalConfig.ALL_TAG> _tagList)
	{
		return _tagList.Exists(tag => _checkTagName == tag.ToString());
	}
}
