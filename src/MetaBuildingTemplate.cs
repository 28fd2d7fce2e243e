/*
 * A named building layout, width by height, holding the room tiles placed in it.
 */
using UnityEngine;

[System.Serializable]
public class MetaBuildingTemplate {
    public MetaBuildingTemplateRoomInfo[] allTileInfoList;

    public int height;

    public string name;

    public int width;
}
