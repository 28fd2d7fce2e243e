/*
 * Loads assets with Resources.Load and caches each found one under its type's full name plus the
 * path, so one path asked for as two types gives two entries; a missing asset is logged, returns
 * null and is not cached.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Resources.Load with a cache per type and path.
/// </summary>
public class CEResManger
{
    private readonly Dictionary<string, Object> mResCacheDic = new Dictionary<string, Object>();

    public T GetRes<T>(string _path) where T : Object
    {
        string key = typeof(T).FullName + ":" + _path;
        Object res;
        // A cached asset that Unity has since destroyed compares equal to null here and is loaded
        // again.
        if (mResCacheDic.TryGetValue(key, out res) && res != null)
        {
            return (T)res;
        }
        var loaded = Resources.Load<T>(_path);
        if (loaded == null)
        {
            Debug.LogError("Resource not found: " + _path);
            return null;
        }
        mResCacheDic[key] = loaded;
        return loaded;
    }

    public void Clear()
    {
        mResCacheDic.Clear();
    }
}
