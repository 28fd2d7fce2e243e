/*
 * One buff icon. Initialize binds it to a BuffVo and a sort ID and loads the sprite named after
 * the buff ID. Refresh shows a cooldown cover and the remaining time in hours for buffs with a
 * positive duration, and hides both otherwise. Clicking opens the buff info dialog for that buff
 * ID.
 */
using Code.Data.Vo.Player.Buff;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;

namespace Code.GUI.SceneUI.GameSceneUI.BuffIconBar
{
    public class BuffIconCp : MonoBehaviour
    {
        public Image icon;
        public Image cdCover;
        public TextMeshProUGUI remainTimeTF;

        [HideInInspector]
        public int sortID { get; private set; }
        [HideInInspector]
        public BuffVo vo { get; private set; }

        public void Initialize(BuffVo _vo, int _sortID)
        {
            vo = _vo;
            sortID = _sortID;

            icon.sprite = CopyEngineFacade.RES.GetRes<Sprite>("Img/Buff/" + vo.buffID);
            icon.SetNativeSize();

            Refresh();
        }

        public void Refresh()
        {
            if (vo.durationTime > 0)
            {
                remainTimeTF.gameObject.SetActive(true);
                // Remaining time, clamped at 0: a finish time of 7200 at a current time of 5400
                // leaves 1800, and with a duration of 3600 the cover fills to 1 - 0.5 = 0.5.
                int remainTime = Math.Max(0, vo.finishTime - (int)VoManger.instance.gameVo.date.secondFromStart);
                cdCover.fillAmount = 1 - ((float)remainTime / (float)vo.durationTime);

                float hour = GameDateTime.GetHour(remainTime);                
                // Rounded to one decimal place before the localised hour suffix is appended.
                hour = (float)Math.Round(hour, 1); //四舍五入, 保留一位
                remainTimeTF.text = hour + CopyEngineFacade.I18N.GetText("Common_Hour");
            }
            else
            {
                remainTimeTF.gameObject.SetActive(false);
                cdCover.fillAmount = 0;
            }
        }

        public void OnClickBuffIcon()
        {
            CEDialogManger.instance.PopDialog<string>("BuffInfoDialog", vo.buffID);
        }
    }
}
