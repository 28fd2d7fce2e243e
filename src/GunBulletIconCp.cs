/*
 * Shows how many of the current weapon's bullet item the player has in the bag, once Initialize
 * supplies a weapon meta. Update refreshes it every frame: plain text and a white icon while the
 * count is above zero, red text and a red icon otherwise. Disabling clears the meta, so refreshing
 * stops until Initialize runs again.
 */
using UnityEngine;
using TMPro;
using Code.InGame.GamePlay.ObjectPool.Vo.Manager;
using Code.InGame.GamePlay.ObjectPool.Vo;
using Code.InGame.GamePlay.ObjectPool.MetaConfig;

public class GunBulletIconCp : MonoBehaviour
{
    public SpriteRenderer icon;
    public TextMeshPro numTF;
    //
    private MetaWeaponInfo mMeta;

    private void OnDisable()
    {
        this.mMeta = null;
    }

    public void Initialize(MetaWeaponInfo _meta)
    {
        this.mMeta = _meta;
    }

    private void Update()
    {
        if(this.mMeta != null)
        {
            int bulletNum = VoManger.instance.playerVo.GetBagNoDurabilityItemNumByMetaID(this.mMeta.bulletMetaID);
            if(bulletNum > 0)
            {
                this.numTF.text = "" + bulletNum;
                this.icon.color = Color.white;
            }
            else
            {
                this.numTF.text = "<color=red>"+bulletNum+"</color>";
                this.icon.color = Color.red;
            }
        }
    }
}
