/*
 * One weapon slot in the game UI, or the fist slot when isFist is set. Update redraws the icon and
 * durability cover every frame from the player's weapon list at weaponIndex. It also highlights
 * the slot whose index matches selectWeaponIndex, where -1 stands for fists. A click broadcasts
 * the slot's index, or -1 for fists.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponBtn : MonoBehaviour
{
    public Image icon;

    public bool isFist;

    private PlayerVo mVo;

    public Image durableCover;

    public GameObject selectFrame;

    public int weaponIndex;

    // Use this for initialization
    void Start()
    {
        mVo = VoManger.instance.playerVo;
    }

    // Update is called once per frame
    void Update()
    {
        if (!isFist)
        {
            ItemVo tmpVo = mVo.weaponList[weaponIndex];
            if (tmpVo != null)
            {
                MetaItem metaItem = MetaItemConfig.instance.GetMetaItemByID(tmpVo.metaID);
                // The cover shows durability lost: 30 left of 100 fills it to 0.7.
                durableCover.fillAmount = 1 - (float)tmpVo.durability / metaItem.durability;
                icon.sprite = CopyEngineFacade.RES.GetRes<Sprite>("Img/Item/" + tmpVo.metaID);
                icon.SetNativeSize();
                durableCover.gameObject.SetActive(true);
                icon.gameObject.SetActive(true);

            }
            else
            {
                durableCover.gameObject.SetActive(false);
                icon.gameObject.SetActive(false);
            }

            selectFrame.SetActive(mVo.selectWeaponIndex == weaponIndex);
        }
        else
        {
            // The fist slot is selected when no weapon index is chosen, which is stored as -1.
            selectFrame.SetActive(mVo.selectWeaponIndex == -1);
        }
    }

    public void OnClickWeaponBtn()
    {
        if (isFist)
        {
            CopyEngineFacade.NOTIFY.Broadcast("notify::GameTapUIWeaponIcon", -1);
        }
        else if (mVo.weaponList[weaponIndex] != null)
        {
            CopyEngineFacade.NOTIFY.Broadcast("notify::GameTapUIWeaponIcon", weaponIndex);
        }
    }
}
