/*
 * Supplies the player's bag list to the shared item list and rebuilds it on bag, property or
 * reference-list changes while the dialog is shown.
 */
using System.Collections.Generic;

public class PlayerBagListCp : ItemListCpBasic
{
    protected override List<ItemVo> GetSourceItemVoList()
    {
        return VoManger.instance.playerVo.bagList;
    }

    public override void OnShow()
    {
        // The same Refresh handles all three notifications, and it runs once right away so the
        // list is current when shown.
        CopyEngineFacade.NOTIFY.AddListener("notify::playerVoBagListChange", Refresh);
        CopyEngineFacade.NOTIFY.AddListener("notify::playerVoPropertyChange", Refresh);
        CopyEngineFacade.NOTIFY.AddListener("notify::PlayerVoReferenceListChange", Refresh);
        Refresh();
    }

    public override void OnHide()
    {
        CopyEngineFacade.NOTIFY.RemoveListener("notify::playerVoBagListChange", Refresh);
        CopyEngineFacade.NOTIFY.RemoveListener("notify::playerVoPropertyChange", Refresh);
        CopyEngineFacade.NOTIFY.RemoveListener("notify::PlayerVoReferenceListChange", Refresh);

    }
}
