/*
 * JSON pair of an item meta ID and an amount, used in MetaItem for crafting costs and box
 * contents.
 */
using UnityEngine;

[System.Serializable]
public class MetaCombineInfo {

    public string metaID;

    public int num;

}
