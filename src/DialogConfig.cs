/// <summary>
/// 弹窗配置表
/// </summary>
public class DialogConfig
{
    /// <summary>
    /// 电梯层点击选择面板
    /// </summary>
    public const string PREFAB_ELECATOR_CHOICE_FLOOR = "ElevatorChoiceFloorDialog";

    /// <summary>
    /// 背包界面
    /// </summary>
    public const string PREFAB_BAG_DIALOG = "BagDialog";
    /// <summary>
    /// 战斗物品信息界面
    /// </summary>
    public const string PREFAB_ITEM_INFO_DIALOG = "ItemInfoDialog";
    /// <summary>
    /// BUFF信息界面
    /// </summary>
    public const string PREFAB_BUFF_INFO_DIALOG = "BuffInfoDialog";
    /// <summary>
    /// 背包物品信息界面
    /// </summary>
    public const string PREFAB_BAG_ITEM_INFO_DIALOG = "BagItemInfoDialog";
    /// <summary>
    /// 修理工坊界面
    /// </summary>
    public const string PREFAB_FIX_WORKSHOP_DIALOG = "FixWorkshopDialog";
    /// <summary>
    /// 工具工坊界面
    /// </summary>
    public const string PREFAB_TOOL_WORKSHOP_DIALOG = "ToolWorkShopDialog";
    /// <summary>
    /// 食物工坊界面
    /// </summary>
    public const string PREFAB_FOOD_WORKSHOP_DIALOG = "FoodWorkShopDialog";
    /// <summary>
    /// 床铺界面
    /// </summary>
    public const string PREFAB_BED_WORKSHOP_DIALOG = "BedWorkShopDialog";
    /// <summary>
    /// 搜索箱子界面
    /// </summary>
    public const string PREFAB_SEARCH_CHEST_DIALOG = "SearchChestDialog";
    /// <summary>
    /// BOSS猎人出现界面
    /// </summary>
    public const string PREFAB_BOSS_CHASE_ON_DIALOG = "BossChaseOnDialog";
    /// <summary>
    /// 开始街头搏斗界面
    /// </summary>
    public const string PREFAB_START_STREET_FIGHT_DIALOG = "StartStreetFightDialog";
    /// <summary>
    /// 大地图地块信息
    /// </summary>
    public const string PREFAB_BIG_MAP_TILE_INFO_DIALOG = "BigMapTileInfoDialog";
    /// <summary>
    /// 大地图建筑信息
    /// </summary>
    public const string PREFAB_BIG_MAP_BUILDING_INFO_DIALOG = "BigMapBuildingInfoDialog";
    /// <summary>
    /// 大地图建筑中，有一个安全屋
    /// </summary>
    public const string PREFAB_BIG_MAP_SAFE_HOUSE_BUILDING_INFO_DIALOG = "BigMapBuildingSafeHouseDialog";
    /// <summary>
    /// 安全屋储存界面
    /// </summary>
    public const string PREFAB_SAFE_HOUSE_STORAGE = "SafeHouseStorageDialog";
    /// <summary>
    /// 通用消息弹窗
    /// </summary>
    public const string PREFAB_COMMON_MSG_DIALOG = "CommonMsgDialog";
    /// <summary>
    /// 游戏失败弹窗
    /// </summary>
    public const string PREFAB_GAME_LOSE_DIALOG = "GameLoseDialog";
    /// <summary>
    /// 宝箱列表
    /// </summary>
    public const string PREFAB_TREASURE_BOX_LIST_DIALOG = "TreasureBoxListDialog";
    /// <summary>
    /// 宝箱信息
    /// </summary>
    public const string PREFAB_TREASURE_BOX_INFO_DIALOG = "TreasureBoxInfoDialog";
    /// <summary>
    /// 选择英雄
    /// </summary>
    public const string PREFAB_CHOICE_HERO_DIALOG = "ChoiceHeroDialog";
    /// <summary>
    /// 开始游戏
    /// </summary>
    public const string PREFAB_STARTGAME_DIALOG = "StartGameDialog";
    /// <summary>
    /// 选择工具和药品
    /// </summary>
    public const string PREFAB_CHOICE_TOOLS_DIALOG = "ChoiceToolsDialog";
    /// <summary>
    /// NPC交易界面
    /// </summary>
    public const string PREFAB_NPC_TRADE_DIALOG = "TradeNPCDialog";
    /// <summary>
    /// 投票弹窗
    /// </summary>
    public const string PREFAB_ASK_VOTE_DIALOG = "AskVoteDialog";
    /// <summary>
    /// 公告弹窗
    /// </summary>
    public const string PREFAB_ANNOUNCE_DIALOG = "AnnounceDialog";
}
