/*
 * Room tile in a building template; AnyliseKey splits a key like "A_2" into styleID "A" and size
 * 2.
 */
using UnityEngine;

[System.Serializable]
public class MetaBuildingTemplateRoomInfo {
    public string key;

    public int size;

    public string styleID;

    public int tileX;

    public int tileY;

    public void AnyliseKey() {
        string[] info = key.Split('_');
        this.styleID = info[0];
        this.size = int.Parse(info[1]);
    }
}
