/*
 * Development buttons that shift the game clock, broadcast test notifications and open dialogs by
 * name through the dialog manager, passing whatever extra argument each dialog needs.
 */
using Code.Data.Vo.Player.Buff;
using UnityEngine;
using UnityEngine.UI;

public class DevCommonBtn : MonoBehaviour
{
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Takes minutes and stores seconds: 30 adds 1800 to secondFromStart.
    /// </summary>
    public void AddGameTime( int _addMin)
    {
        var gameVoDate = VoManger.instance.gameVo.date;
        // Recalculate refreshes the date fields derived from secondFromStart.
        gameVoDate.secondFromStart = gameVoDate.secondFromStart + _addMin * 60;
        gameVoDate.Recalculate();
    }
    
    public void SendCDNotify()
    {
        // Sends a fixed payload string with the notification, which listeners receive as is.
        CopyEngineFacade.NOTIFY.Broadcast("notify::useItemInGameUI", "111");
    }

    /// <summary>
    /// The workshop type string is forwarded as the dialog argument, so one handler serves several
    /// workshops.
    /// </summary>
    public void OpenFixWorkshopDialog(string _workShopType)
    {
        CEDialogManger.instance.PopDialog("FixWorkshopDialog" , _workShopType);
    }

    public void OpenToolWorkshopDialog()
    {
        CEDialogManger.instance.PopDialog("ToolWorkShopDialog");
    }

    public void OpenFoodWorkshopDialog()
    {
        CEDialogManger.instance.PopDialog("FoodWorkShopDialog");
    }

    public void OpenBedWorkshopDialog()
    {
        CEDialogManger.instance.PopDialog("BedWorkShopDialog");
    }

    public void OpenSearchChestDialog()
    {
        // Opens the chest with UID "1" in the building the player has entered.
        CEDialogManger.instance.PopDialog("SearchChestDialog","1");
    }

    public void OpenSafeHouseStorageBoxDialog()
    {
        CEDialogManger.instance.PopDialog("SafeHouseStorageDialog");
    }

    public void OpenGameLoseDialog()
    {
        CEDialogManger.instance.PopDialog("GameLoseDialog");
    }

    public void FlyErrorMsg()
    {
        // Looks up the localized text for the error key and broadcasts it as the message to show.
        string msg = CopyEngineFacade.I18N.GetText("Error_01");
        CopyEngineFacade.NOTIFY.Broadcast("notify::UICommonShowErrorMsg", msg);
    }
}
