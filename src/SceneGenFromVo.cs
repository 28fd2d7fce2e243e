/*
 * Recreates each saved item of the building data under the room root from its prefab path. It sets
 * the saved world position and scale, then hands the item its data to rebuild itself. Nothing
 * happens when the list is null.
 */
using UnityEngine;

public class SceneGenFromVo : SceneGenBasic {

    public override void Generate()
    {
        /// 添加地面可移动物体
        if (mDTO.vo.allActiveCreateStuffList != null)
        {
            mDTO.vo.allActiveCreateStuffList.ForEach((BuildingStuffVoBasic vo) =>
            {
                string path = MetaPrefabPath.instance.GetPath(vo.prefabID);
                GameObject prefab = CopyEngineFacade.RES.GetRes<GameObject>(path);
                GameObject go = GameObject.Instantiate(prefab, mDTO.roomRootTrans.transform);
                go.transform.position = vo.posV3;
                go.transform.localScale = vo.localScaleV3;
                ISceneActiveCreateStuff sasi = go.GetComponent<ISceneActiveCreateStuff>();
                sasi.ReCreateByVo(vo);
            });
        }
    }
}
