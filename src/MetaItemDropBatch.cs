/*
 * One weighted drop row: within its batch group, itemID with amount num is picked with odds weight
 * over the group total.
 */
using UnityEngine;

[System.Serializable]
public class MetaItemDropBatch {

    public int batch;
    public string itemID;
    public int num;
    public int weight;

}
