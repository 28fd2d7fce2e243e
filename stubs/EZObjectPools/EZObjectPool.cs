// Stand-in for EZ Object Pools (EZObjectPools): a pool instantiates copies of its template under itself and
// hands out inactive ones again; shared pools are found again by name.
using System.Collections.Generic;
using UnityEngine;

namespace EZObjectPools
{
    public class EZObjectPool : MonoBehaviour
    {
        static readonly Dictionary<string, EZObjectPool> sharedPools = new Dictionary<string, EZObjectPool>();
        public GameObject Template;
        public int PoolSize;
        public bool AutoResize;
        public List<GameObject> ObjectList = new List<GameObject>();

        public static EZObjectPool CreateObjectPool(GameObject template, string name, int size, bool autoResize,
            bool instantiateImmediate, bool shared)
        {
            if (shared && sharedPools.TryGetValue(name, out var existing) && existing != null) return existing;
            var pool = new GameObject(name).AddComponent<EZObjectPool>();
            pool.Template = template;
            pool.PoolSize = size;
            pool.AutoResize = autoResize;
            if (shared) sharedPools[name] = pool;
            if (instantiateImmediate) for (int i = 0; i < size; i++) pool.AddObject();
            return pool;
        }

        GameObject AddObject()
        {
            var go = Instantiate(Template, transform);
            go.AddComponent<PooledObject>().ParentPool = this;
            go.SetActive(false);
            ObjectList.Add(go);
            return go;
        }

        public bool TryGetNextObject(Vector3 pos, Quaternion rot, out GameObject obj)
        {
            ObjectList.RemoveAll(go => go == null);
            obj = ObjectList.Find(go => !go.activeSelf);
            if (obj == null && (AutoResize || ObjectList.Count < PoolSize)) obj = AddObject();
            if (obj == null) return false;
            obj.transform.position = pos;
            obj.transform.rotation = rot;
            obj.SetActive(true);
            return true;
        }
    }

    public class PooledObject : MonoBehaviour
    {
        public EZObjectPool ParentPool;
    }
}
