/*
 * Builds a building scene from random meta, from a fixed template, or from saved building data.
 * Initialize creates one DTO from the scene root and the current building data and hands that same
 * DTO to six sub-generators, so every step shares the same tile arrays. Each path first sizes the
 * DTO and allocates fresh arrays through SetDTOInfo, then runs the sub-generators in a fixed
 * order. Initialize must run before any generate call.
 */
using UnityEngine;
using UnityEngine.Events;

public class SceneGenDTO
{
    /// <summary>
    /// 当前场景的 meta key
    /// </summary>
    public MetaSceneGenerateBuildingInfo metaBuildingInfo;

    /// <summary>
    /// 场景的根节点
    /// </summary>
    public GameObject sceneRoot;

    /// <summary>
    /// 房间的根节点
    /// </summary>
    public Transform roomRootTrans;

    /// <summary>
    /// 动态物体的根节点
    /// </summary>
    public Transform actorRootTrans;

    #region 地块信息
    /// <summary>
    /// 地形板块信息
    /// </summary>
    public bool[] tileBlockArray;

    /// <summary>
    /// 地形板块引用的房间
    /// </summary>
    public GameObject[] tileRoomReferenceArray;

    /// <summary>
    /// 地块 length 单行地块数量
    /// </summary>
    public int tileXNum;

    /// <summary>
    /// 地块 height 单列地块数量
    /// </summary>
    public int tileYNum;
    #endregion

    /// <summary>
    /// 当前场景是由那个Vo生成的.
    /// </summary>
    public BuildingVo vo;
}

/// <summary>
/// Lazily created single instance; its sub-generators and DTO persist until Initialize replaces
/// them.
/// </summary>
public class SceneGeneratorFacade
{
    private static SceneGeneratorFacade mInstance;
    public static SceneGeneratorFacade instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new SceneGeneratorFacade();
            }
            return mInstance;
        }
    }

    SceneGenEndPos mEnviromentGen;

    SceneGenStairs mStairGen;

    SceneGenRooms mRoomsGen;

    SceneGenDoors mDoorGen;

    SceneGenFromVo mVoGen;

    SceneGenZombie mZombieGen;

    SceneGenDTO mDTO;

    /// <summary>
    /// Rebuilds a building that was already saved: sizes come from the Vo, rooms and items are
    /// recreated from its saved stuff list, the unsaved outer walls are built again, then the lifts
    /// placed that way are linked up.
    /// </summary>
    public void GenerateBuildingFromVo()
    {
        // Sizes come from the saved data, and SetDTOInfo writes them back while allocating fresh,
        // empty tile arrays.
        mDTO.metaBuildingInfo = MetaSceneGenerate.instance.GetBuildingInfoByID(mDTO.vo.metaBuildingType);
        mDTO.tileXNum = mDTO.vo.tileXNum;
        mDTO.tileYNum = mDTO.vo.tileYNum;
        SetDTOInfo(mDTO.vo.tileXNum, mDTO.vo.tileYNum, mDTO.vo.enemyValue);
        mEnviromentGen.Generate();
        mVoGen.Generate();
        mDoorGen.CreateBuildingBlock();
        // Lifts arrive with the recreated items, so they are found by tag after mVoGen runs rather
        // than generated.
        mStairGen.FindAndInitStairs();
    }

    public void GenerateBuildingFromMeta(MetaSceneGenerateBuildingInfo _metaBuilidingInfo)
    {
        mDTO.metaBuildingInfo = _metaBuilidingInfo;
        MetaSceneGenerateBuildingTemplateInfo buildingInfo = _metaBuilidingInfo.GetRandomBuildingTemplate();
        // A random entry picks a size and fills every floor randomly. Otherwise the template keyed
        // by the entry gives the size and fixed rooms, and the room generator fills any gaps left.
        if (buildingInfo.IsRandom())
        {
            // 如果是随机生成的
            int w, h;
            buildingInfo.GetRandomTypeBuildingSize(out w, out h);
            SetDTOInfo(w, h, buildingInfo.enemyValue);
            GenerateBuildingWithFullRandom();
        }
        else
        {
            // 如果是模版数据生成的
            MetaBuildingTemplate meta = MetaBuildingTemplateConfig.instance.GetBuildingTemplate(buildingInfo.key);
            SetDTOInfo(meta.width, meta.height, buildingInfo.enemyValue);
            GenerateBuildingWithTemplete(meta);
        }
    }

    public int GetLightWorkingPrecent()
    {
        return mDTO.metaBuildingInfo.openLightPrecent;
    }

    public void AddZombineDropArea(Bounds _area)
    {

    }

    void GenerateBuildingWithFullRandom()
    {
        mEnviromentGen.Generate();
        // Stairs come before rooms, so the lift column is already blocked when the room generator
        // fills each floor's gaps.
        mStairGen.Generate();
        mRoomsGen.Generate();
        mDoorGen.Generate();
        mZombieGen.Generate();
    }

    void GenerateBuildingWithTemplete(MetaBuildingTemplate _metaTemplete)
    {
        mEnviromentGen.Generate();
        mRoomsGen.SetBuildingTemplate(_metaTemplete);
        mRoomsGen.Generate();
        mDoorGen.Generate();
        // No lift column is generated here; lifts are taken from placed children tagged "Stair".
        mStairGen.FindAndInitStairs();
        mZombieGen.Generate();
    }

    /// <summary>
    /// Stores the size in both the DTO and the building data, which GenerateBuildingFromVo reads
    /// back later. It allocates width times height tile entries; for example, 5 by 3 gives 15, all
    /// unblocked and without rooms.
    /// </summary>
    void SetDTOInfo(int _roomWidth, int _roomHeight, int _enemyValue)
    {
        mDTO.tileXNum = _roomWidth;
        mDTO.tileYNum = _roomHeight;
        mDTO.vo.tileXNum = _roomWidth;
        mDTO.vo.tileYNum = _roomHeight;
        mDTO.vo.enemyValue = _enemyValue;
        mDTO.tileBlockArray = new bool[_roomWidth * _roomHeight];
        mDTO.tileRoomReferenceArray = new GameObject[_roomWidth * _roomHeight];
    }

    public void Initialize(GameObject _sceneRoot)
    {
        InitDTO(_sceneRoot);
        // 初始化终点位置
        mEnviromentGen = new SceneGenEndPos();
        InitSubGen(mEnviromentGen);

        /// 生成楼梯
        mStairGen = new SceneGenStairs();
        InitSubGen(mStairGen);

        mRoomsGen = new SceneGenRooms();
        InitSubGen(mRoomsGen);

        /// 生成门
        mDoorGen = new SceneGenDoors();
        InitSubGen(mDoorGen);

        /// 通过VO对象生成物体
        mVoGen = new SceneGenFromVo();
        InitSubGen(mVoGen);

        /// 添加僵尸
        mZombieGen = new SceneGenZombie();
        InitSubGen(mZombieGen);
    }

    void InitDTO(GameObject _sceneRoot)
    {
        mDTO = new SceneGenDTO();
        mDTO.sceneRoot = _sceneRoot;
        // Rooms, doors and walls are parented here, so BuildingStart must exist under the scene
        // root.
        mDTO.roomRootTrans = mDTO.sceneRoot.transform.Find("BuildingStart");
        mDTO.actorRootTrans = mDTO.sceneRoot.transform.Find("ActorRoot");
        mDTO.vo = VoManger.instance.mapVo.currentEnterBuildVo;
    }

    void InitSubGen(SceneGenBasic _subGen)
    {
        _subGen.SetDTO(mDTO);
        _subGen.Initialize();
    }
}
