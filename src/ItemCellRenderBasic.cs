/*
 * Base for item cell renderers. The caller fills the hidden public fields (metaID, num, isWear,
 * durability, vo) and then calls Refresh. Refresh draws the icon and count, the worn marker and a
 * durability cover. Subclasses can override Refresh and the empty click handler.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemCellRenderBasic : MonoBehaviour
{
  /*
   * ====================================
   * 	Inspector references
   * ====================================
   */
  public ItemIcon icon;

  /*
   * ====================================
   * 	Hide In Inspector
   * ====================================
   */
  [HideInInspector]
  public bool isWear;

  [HideInInspector]
  public string metaID;

  [HideInInspector]
  public int num;

  [HideInInspector]
  public int durability;

  [HideInInspector]
  public ItemVo vo;

  /*
   * ==================================
   * 	Inspector references
   * ==================================
   */
  public GameObject wearIcon;

  public Image durableCover;

  /*
   * ==================================
   * 	Pulibc
   * ==================================
   */

  public virtual void Refresh ()
  {
    // 物品
    ItemIcon.DisplayAsInventoryIcon (icon, metaID, num);
    // wearIcon is optional, but durableCover has no null check and must be assigned for items with
    // durability.
    if (wearIcon != null) {
      wearIcon.SetActive (isWear);
    }

    MetaItem meta = MetaItemConfig.instance.GetMetaItemByID (metaID);
    if (meta.isHaveDurability) {
      durableCover.gameObject.SetActive (true);
      // The cover grows as durability falls; for example durability 30 of 100 gives fillAmount
      // 0.7.
      durableCover.fillAmount = 1.0f - (float)durability / (float)meta.durability;
    } else {
      durableCover.gameObject.SetActive (false);
    }
  }

  /*
   * ==================================
   * 	UI Event
   * ==================================
   */
  public virtual void OnClickCellRender ()
  {
  }
}
