/*
 * Shared helpers: GameObject extensions that reset a local transform, clone from and recycle to
 * EZObjectPool pools and zero 2D velocity, plus random picks and in-place shuffles for arrays and
 * lists. CECloneFromPool asks a pool named after the prefab for an object, and CERecylseToPool
 * deactivates one, optionally moving it back under its pool first.
 */
using System.Collections.Generic;
using EZObjectPools;
using UnityEngine;

public static class GeneralUtils
{
    public static void CEReset(this GameObject _target)
    {
        _target.transform.localPosition = Vector3.zero;
        _target.transform.localRotation = Quaternion.identity;
        _target.transform.localScale = Vector3.one;
    }

    public static Vector3 GetDirectionWithAngle2D(float _angle)
    {
        // Rotates the unit X vector about Z by the angle in degrees, counterclockwise: 90 gives
        // (0, 1, 0).
        return Quaternion.AngleAxis(_angle, Vector3.forward) * Vector3.right;
    }

    public static Vector3 GetRoundPos2D(Vector3 _centerPosV3, float _rangeX, float _rangeY)
    {
        // Float Random.Range includes both ends; z is left unchanged.
        _centerPosV3.x += Random.Range(-_rangeX, _rangeX);
        _centerPosV3.y += Random.Range(-_rangeY, _rangeY);
        return _centerPosV3;
    }

    public static void ShuffleArray<T>(T[] arr)
    {
        // Fisher-Yates shuffle. Index i swaps with a random index from 0 to i inclusive, so an
        // element may stay where it is; length 0 or 1 is left as is.
        for (var i = arr.Length - 1; i > 0; i--)
        {
            var rand = Random.Range(0, i + 1);
            var tempItem = arr[i];
            arr[i] = arr[rand];
            arr[rand] = tempItem;
        }
    }

    public static T GetRandomElementInArray<T>(T[] arr)
    {
        // A null or empty array returns default(T), which is null for reference types.
        if (arr != null && arr.Length > 0)
        {
            return arr[Random.Range(0, arr.Length)];
        }

        return default(T);
    }
    public static void ShuffleList<T>(List<T> _list)
    {
        for (var i = _list.Count - 1; i > 0; i--)
        {
            var rand = Random.Range(0, i + 1);
            var tempItem = _list[i];
            _list[i] = _list[rand];
            _list[rand] = tempItem;
        }
    }

    public static T GetRandomElementInList<T>(List<T> arr)
    {
        if (arr != null && arr.Count > 0)
        {
            return arr[Random.Range(0, arr.Count)];
        }

        return default(T);
    }

    public static GameObject CECloneFromPool(this GameObject _Prefab)
    {
        return CECloneFromPool(_Prefab, Vector3.zero);
    }
    
    public static GameObject CECloneFromPool(this GameObject _Prefab, Vector3 _posV3)
    {
        // The pool is named after the prefab, and one object is requested at the given position
        // with no rotation.
        EZObjectPool objectPool = EZObjectPool.CreateObjectPool(_Prefab, _Prefab.name,
            1, true, true, true);
        GameObject item;
        objectPool.TryGetNextObject(_posV3, Quaternion.identity, out item);
        return item;
    }

    public static void CERecylseToPool(this GameObject _target, bool isRestParent = false)
    {
        if (isRestParent)
        {
            PooledObject po = _target.GetComponent<PooledObject>();
            if (po != null)
            {
                _target.transform.parent = po.ParentPool.transform;
            }
        }
        _target.SetActive(false);
    }

    public static void CEResetVelocity2D(this GameObject _target)
    {
        Rigidbody2D rig2D = _target.GetComponent<Rigidbody2D>();
        rig2D.velocity = Vector3.zero;
    }

}
