/*
 * Placeholder that turns into one chest chosen from subItemPrefabArray. First creation picks a
 * random prefab, and reloads load the prefab saved by ID in the RandomTargetCreateVo. The chest is
 * placed where the placeholder was and given the placeholder's ID. Its prefab ID is stored for the
 * next load. The placeholder destroys itself even when the array is empty.
 */
using System;
using UnityEngine;

public class SceneRandomLookChestBox : ScenePassiveCreateStuffBasic {

    public GameObject[] subItemPrefabArray;
    protected override void Initialize(bool _isFirstTimeCreate)
    {
        if (this.subItemPrefabArray.Length > 0)
        {
            var vo = this.mVo as RandomTargetCreateVo;

            GameObject targetPrefab = null;
            // Integer Random.Range excludes the upper bound, so any index from 0 to Length - 1 can
            // be picked.
            if (_isFirstTimeCreate)
            {
                //do create logic
                targetPrefab = Instantiate(this.subItemPrefabArray[UnityEngine.Random.Range(0, this.subItemPrefabArray.Length)]);
            }
            else
            {
                var prefab = CopyEngineFacade.RES.GetRes<GameObject>(MetaPrefabPath.instance.GetPath(vo.targetPrefabID));
                targetPrefab = Instantiate(prefab);
            }
                
            targetPrefab.transform.parent = this.transform.parent;
            targetPrefab.transform.position = this.transform.position;

            var chestBox = targetPrefab.GetComponent<SceneChestBox>();
            // Read back from the chest component, so the saved ID matches what was actually
            // spawned.
            vo.targetPrefabID = chestBox.prefabID;
            //copy parent ID
            chestBox.ID = this.ID;
        }

        //Create finish, and destroy self
        Destroy(this.gameObject);

    }

    protected override BuildingStuffVoBasic CreateNewVo()
    {
        return new RandomTargetCreateVo();
    }

    protected override string GetSubID()
    {
        return this.ID + "_R";
    }
}
