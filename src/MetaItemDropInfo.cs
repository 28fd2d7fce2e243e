/*
 * Weighted loot table: Initialize groups rows by batch number and sums each group's weights, and
 * CreateNewDropList then picks at most one row per batch, merging picks of the same item into one
 * ItemVo. Initialize must run before any roll, since both dictionaries are built only there.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class MetaItemDropInfo {

	/// <summary>
	/// Batch number to the sum of its rows' weights, used as the exclusive upper bound of that
	/// batch's roll.
	/// </summary>
	private Dictionary<int, int> dropBatchMaxWeightDic;
	public MetaItemDropBatch[] dropInfo;
	/// <summary>
	/// Batch number to its rows in JSON order; that order decides which span of the roll each row
	/// covers.
	/// </summary>
	private Dictionary<int, List<MetaItemDropBatch>> dropInfoDic;
	public string key;
	public void Initialize() {
        dropInfoDic = new Dictionary<int, List<MetaItemDropBatch>>();
        foreach (MetaItemDropBatch batch in dropInfo) {

			List<MetaItemDropBatch> dropBatchList;

			// The first row seen for a batch number creates that batch's list.
			if (!this.dropInfoDic.TryGetValue(batch.batch, out dropBatchList)) {
                dropBatchList = new List<MetaItemDropBatch>();
                dropInfoDic.Add(batch.batch, dropBatchList);
            }
            dropBatchList.Add(batch);
        }

        dropBatchMaxWeightDic = new Dictionary<int, int>();
        foreach (KeyValuePair<int, List<MetaItemDropBatch>> pair in this.dropInfoDic) {
			int maxWeight = 0;
			pair.Value.ForEach(delegate(MetaItemDropBatch item)
			{
				maxWeight += item.weight;
			});
			// A group whose weights sum to 0 stores 0; Random.Range(0, 0) then returns 0, no
			// running total exceeds it, and that batch drops nothing.
			dropBatchMaxWeightDic.Add(pair.Key, maxWeight);
        }
    }

    public List<ItemVo> CreateNewDropList() {
        List<ItemVo> list = new List<ItemVo>();
        // Each batch contributes at most one row per call.
        foreach(KeyValuePair<int, List<MetaItemDropBatch>> pair in dropInfoDic) {
            int maxWeight = 0;
            if (dropBatchMaxWeightDic.TryGetValue(pair.Key, out maxWeight)) {
                // The int overload excludes maxWeight, so the roll runs from 0 to maxWeight-1.
                // With weights 3 and 7, rolls 0 to 2 pick the first row.
                int randomWeight = Random.Range(0, maxWeight);
                int currentWeight = 0;
                for(int i = 0; i < pair.Value.Count; ++i) {
                    MetaItemDropBatch metaBatch = pair.Value[i];
                    currentWeight += metaBatch.weight;
                    // Strict > pairs with the exclusive roll: weights 3 and 7 give running totals
                    // 3 and 10, so rolls 3 to 9 pick the second row.
                    if (currentWeight > randomWeight) {
                        ItemVo vo = GetOrCreateItemVo(metaBatch.itemID, list);
                        // Adding onto the existing num merges picks of the same item from
                        // different batches into a single entry.
                        vo.num = vo.num + metaBatch.num;
                        break;
                    }
                }
            } else {
                // Not reached after Initialize, since both dictionaries receive the same batch
                // keys there.
                Debug.LogError("Can't find max weight");
            }
        }

        return list;
    }

    /// <summary>
    /// Linear search by metaID; a miss creates an ItemVo and appends it, so later batches picking
    /// the same item find it.
    /// </summary>
    private ItemVo GetOrCreateItemVo(string _metaID, List<ItemVo> _list) {
        ItemVo vo = null;
        foreach(ItemVo itemVo in _list) {
            if(itemVo.metaID == _metaID) {
                vo = itemVo;
                break;
            }
        }

        if (vo == null) {
            vo = ItemVo.GetNewOne(_metaID);
            _list.Add(vo);
        }

        return vo;
    }

}
