/*
 * Clears fog-of-war tiles from the attached Tilemap. At start and on every fog-change
 * notification, it erases each tile listed in the map data's noForgOfWarTileList, then rebuilds
 * the mesh.
 */
using UnityEngine;
using CreativeSpore.SuperTilemapEditor;

public class BigMapFogHanlder : MonoBehaviour
{
    private Tilemap tilemap;

    // Start is called before the first frame update
    void Start()
    {
        this.tilemap = GetComponent<Tilemap>();

        Refresh();
        CopyEngineFacade.NOTIFY.AddListener("NotifyConfig::BigMapFogVoChange", Refresh);
    }

    private void OnDestroy()
    {
        CopyEngineFacade.NOTIFY.RemoveListener("NotifyConfig::BigMapFogVoChange", Refresh);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void Refresh()
    {
        MapVo currentMapVo = VoManger.instance.mapVo;

        // The whole list is replayed each time, so tiles erased earlier are erased again.
        foreach (CEIntVector2 _pos in currentMapVo.noForgOfWarTileList)
        {
            this.tilemap.Erase(_pos.x, _pos.y);
        }

        // The mesh is rebuilt once after all the erasures rather than after each tile.
        this.tilemap.UpdateMesh();
    }
}
