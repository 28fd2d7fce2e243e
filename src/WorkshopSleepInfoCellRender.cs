/*
 * One sleep option in the bed dialog, chosen by its index. At bed level 0 it shows a lock message
 * that names level 1 as the requirement. Otherwise it shows the option's duration, its blood and
 * energy gains and the scaled hunger cost for the current bed level. The sleep button is enabled
 * only when the player's hunger covers the cost. Clicking it broadcasts the index and closes the
 * dialog passed to the last refresh.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

public class WorkshopSleepInfoCellRender : MonoBehaviour
{
    /// <summary>
    /// sleep index 0,1,2
    /// </summary>
    public int index;
    /// <summary>
    /// 显示当前睡眠为空时信息
    /// </summary>
    public CETextField levelLockTF;
    /// <summary>
    /// 正常显示的Group显示信息
    /// </summary>
    public GameObject normalGroup;
    /// <summary>
    /// 消耗的饥饿度
    /// </summary>
    public CETextField hungryCostTF;
    /// <summary>
    /// 附加信息1
    /// </summary>
    public CETextField msg1TF;
    /// <summary>
    /// 附加信息2 
    /// </summary>
    public CETextField msg2TF;
    /// <summary>
    /// 休息按钮
    /// </summary>
    public Button sleepBtn;

    public void Refresh(CEDialogBasic _dialog)
    {
        // The dialog is kept so the click handler can close it, so Refresh must run before any
        // click.
        mDialog = _dialog;
        ObscuredInt bedLevel = VoManger.instance.gameVo.GetWorkshopLevelByType("Bed");
        if ((int)bedLevel == 0)
        {
            normalGroup.SetActive(false);
            sleepBtn.interactable = false;
            levelLockTF.gameObject.SetActive(true);
            string labelValue = CopyEngineFacade.I18N.GetText("Dialog_WorkShop_03");
            string bedValue = CopyEngineFacade.I18N.GetText("Bed_Name");
            // Reuses the workshop lock template, with required level 1 and the localised bed name.
            labelValue = string.Format(labelValue, 1, bedValue);
            levelLockTF.text = labelValue;
        }
        else
        {
            levelLockTF.gameObject.SetActive(false);
            normalGroup.SetActive(true);
            MetaWorkshopSleepInfo sleepInfo = MetaWorkshopConfig.instance.GetSleepInfoByLevelAndIndex((int)bedLevel, index);
            // Null means this bed level has no option at this index, so the cell hides its details
            // and disables the button.
            if (sleepInfo != null)
            {
                float timeCostHour = GameDateTime.GetHour(sleepInfo.timeCost);
                string msgValue1 = CopyEngineFacade.I18N.GetText("Dialog_WorkShop_06");
                msgValue1 = string.Format(msgValue1, timeCostHour);
                string msgValue2 = CopyEngineFacade.I18N.GetText("Dialog_WorkShop_07");
                msgValue2 = string.Format(msgValue2, sleepInfo.gainBloodPercent, sleepInfo.gainEnergyPercent);
                msg1TF.text = msgValue1;
                msg2TF.text = msgValue2;
                var currentHungry = VoManger.instance.playerVo.property.currentHungry;
                // This is the same rounded-up scaling the mediator deducts: a cost of 10 at a
                // factor of 1.25 gives ceil(12.5) = 13.
                int useHungry = UnityEngine.Mathf.CeilToInt(sleepInfo.hungryCost * (float)VoManger.instance.gameVo.hungryCostPercent);
                SetNumWithRedColor(hungryCostTF, useHungry, (int)currentHungry);
                sleepBtn.interactable = (int)currentHungry >= useHungry;
            }
            else
            {
                normalGroup.SetActive(false);
                sleepBtn.interactable = false;
            }
        }
    }
    #region 按钮回调
    public void OnClickSleepBtn()
    {
        CopyEngineFacade.NOTIFY.Broadcast<int>("notify::WorkshopClickSleepBtn", index);
        mDialog.Close();
    }
    #endregion
    #region cache
    private CEDialogBasic mDialog;
    #endregion
    #region 通用函数
    /// <summary>
    /// The value turns red when the need exceeds what the player has, for example a need of 13 with
    /// 10 hunger.
    /// </summary>
    private void SetNumWithRedColor(CETextField _tf, int _needValue, int _haveValue)
    {
        if (_needValue <= _haveValue)
        {
            _tf.text = "-" + _needValue;
        }
        else
        {
            _tf.text = "-<color=red>" + _needValue + "</color>";
        }
    }
    #endregion
}
