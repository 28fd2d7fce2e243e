/*
 * Loot chest left by a defeated zombie or NPC. Its ChestVo item list is built once from a drop
 * table. An NPC chest uses metaID as the table ID, a boss chest uses the key's name, and any other
 * chest joins the current building type with the key. Interacting opens the search dialog for this
 * vo. Each time that dialog closes with the list empty, the chest stops colliding and stops
 * listening. It then fades all child sprites, removes its vo from the building and destroys
 * itself.
 */
using UnityEngine;
using DG;
using DG.Tweening;
using DG.Tweening.Core.Surrogates;

public class SceneZombieDiedChest : SceneActiveCreateStuffBasic, IInteractiveable
{

    private SpriteRenderer[] mAllChildSpArray;
    private Color mCurrentColor;
    private Collider2D mCollder2D;
    public bool isBoos;
    public ZombieDropKey dropKey;
    public string metaID;

    #region IInteractiveable Implementation
    [SerializeField, SetProperty("InteractiveRange")]
    private float interactiveRange;
    [SerializeField, SetProperty("IsPlayUseInteractiveItemAnimation")]
    private bool isPlayUseInteractiveItemAnimation;
    #endregion


    public enum ZombieDropKey
    {
        ZombieDrop1, B001, B002,NPC
    }


    protected override BuildingStuffVoBasic CreateNewVo()
    {
        string dropMetaID;

        ChestVo vo = new ChestVo();
        
        // The NPC key is checked first, so it wins even when isBoos is set.
        if (this.dropKey == ZombieDropKey.NPC)
        {
            dropMetaID = this.metaID;
        }
        else if (this.isBoos)
        {
            dropMetaID = this.dropKey.ToString();
        }
        else
        {
            // Example: building type T with key B001 gives the table ID T_B001.
            dropMetaID = VoManger.instance.mapVo.currentEnterBuildVo.metaBuildingType;
            dropMetaID += "_" + this.dropKey;
        }

        vo.itemVoList = MetaItemDropConfig.instance.CreateNewDropList(dropMetaID);
        return vo;

    }

    protected override void Initialize(bool _isFirstTimeCreate)
    {
        // Removed in OnDestroy or once emptied; the close notice carries no chest ID, so every
        // live chest rechecks its own list on each close.
        CopyEngineFacade.NOTIFY.AddListener("notify::ChestDialogClose", this.OnChestVoChange);
        this.mAllChildSpArray = this.GetComponentsInChildren<SpriteRenderer>();
        this.mCollder2D = GetComponent<Collider2D>();
        
    }

    void OnDestroy()
    {
        CopyEngineFacade.NOTIFY.RemoveListener("notify::ChestDialogClose", this.OnChestVoChange);
    }

    private void OnChestVoChange()
    {
        var vo = this.mVo as ChestVo;
        if (vo.itemVoList.Count == 0)
        {
            this.mCollder2D.enabled = false;
            CopyEngineFacade.NOTIFY.RemoveListener("notify::ChestDialogClose", this.OnChestVoChange);
            this.PlayFadeOutEffect();
        }

    }


    #region IInteractiveable Implementation
    public void Interactive(GameObject _user)
    {
        // The dialog finds the chest by the vo UID.
        CEDialogManger.instance.PopDialog("SearchChestDialog", this.mVo.UID);
    }

    public float InteractiveRange
    {
        get
        {
            return this.interactiveRange;
        }
        set
        {
            this.interactiveRange = value;
        }
    }
    public bool IsPlayUseInteractiveItemAnimation
    {
        get
        {
            return this.isPlayUseInteractiveItemAnimation;
        }
        set
        {
            this.isPlayUseInteractiveItemAnimation = value;
        }
    }
    #endregion

    protected void PlayFadeOutEffect()
    {
        // With no sprites the fade is skipped, so the vo and the object stay, with only the
        // collider turned off.
        if (this.mAllChildSpArray.Length <= 0)
            return;
        this.mCurrentColor = Color.white;
        // Tweens alpha from 1 to 0 over 0.5 seconds after a 0.4 second delay, using ColorWrapper
        // as DOTween's color surrogate; OnColorChange applies each step to every child sprite.
        DOTween.To(() => (ColorWrapper)this.mCurrentColor, this.OnColorChange, new Color(1, 1, 1, 0), 0.5f)
            .SetDelay(0.4f).OnComplete(() =>
            {
                // The vo leaves the building only when the fade ends, just before the object is
                // destroyed.
                VoManger.instance.mapVo.currentEnterBuildVo.TryToRemoveFromActiveStuffVo(this.mVo);
                Destroy(this.gameObject);
            });
    }

    private void OnColorChange(ColorWrapper pNewValue)
    {
        this.mCurrentColor = (Color)pNewValue;
        foreach (var spItem in this.mAllChildSpArray)
        {
            spItem.color = this.mCurrentColor;
        }
    }
}
