/// <summary>
/// Ways to fill an empty run of tiles with rooms: template[n - 1] lists splits of an n-tile gap into
/// room sizes, each adding up to n. SceneGenRooms fills a longer gap a table's width at a time; the
/// sizes need matching rooms in SceneGenerateConfig.roomList.
/// </summary>
public static class RoomRandomTemplate
{
    public static int[][][] template =
    {
        new[] { new[] { 1 } },
        new[] { new[] { 1, 1 }, new[] { 2 } },
        new[] { new[] { 1, 2 }, new[] { 2, 1 }, new[] { 1, 1, 1 } }
    };
}
