/*
 * A light switch whose state lives in a LightSwitchVo. On first creation the switch starts off and
 * is marked working at a percent chance given by the scene generator; on reloads the saved state
 * is kept. The switch sprite and every linked GameLightImg then follow the vo: lights follow isOn
 * while the switch works, and are set to broken when it does not. A switch that is not working
 * destroys its own object after updating the lights. Each interaction toggles isOn, plays the
 * switch sound and updates again.
 */
using System;
using UnityEngine;

public class SceneLightSwith : ScenePassiveCreateStuffBasic,IInteractiveable
{
    public GameLightImg[] allLightImgArray;
    private SpriteRenderer mRender;
    public Sprite OffImg;
    public Sprite OnImg;
    #region IInteractiveable Implementation
    [SerializeField, SetProperty("InteractiveRange")]
    private float interactiveRange;
    [SerializeField, SetProperty("IsPlayUseInteractiveItemAnimation")]
    private bool isPlayUseInteractiveItemAnimation;
    #endregion


    protected override void Initialize(bool _isFirstTimeCreate)
    {
        this.mRender = GetComponent<SpriteRenderer>();
        var vo = this.mVo as LightSwitchVo;
        if (_isFirstTimeCreate)
        {
            vo.isOn = false;
            // Integer Range(0, 101) yields 0 to 100 inclusive; e.g. a percent of 70 passes for 71
            // of the 101 values.
            vo.isWorking = UnityEngine.Random.Range(0, 101) <= SceneGeneratorFacade.instance.GetLightWorkingPrecent();
        }
        // Runs before the destroy below, so the lights are set to broken even when the switch
        // itself goes away.
        this.UpdateLightAndSwitchByVo();
        if (!vo.isWorking)
        {
            Destroy(this.gameObject);
        }
    }

    protected override BuildingStuffVoBasic CreateNewVo()
    {
        return new LightSwitchVo();
    }

    private void UpdateLightAndSwitchByVo()
    {
        var vo = this.mVo as LightSwitchVo;

        // The sprite is only changed while working, since a broken switch is destroyed anyway.
        if (vo.isWorking)
        {
            this.mRender.sprite = vo.isOn ? this.OnImg : this.OffImg;
        }
        foreach (var imgItem in this.allLightImgArray)
        {

            // Null entries in the array are skipped.
            if (imgItem != null)
            {
                if (vo.isWorking)
                {
                    imgItem.Interactive(vo.isOn);
                }
                else
                {
                    imgItem.SetToBroken();
                }
            }
        }
    }

    #region IInteractiveable Implementation
    public void Interactive(GameObject _user)
    {
        var vo = this.mVo as LightSwitchVo;
        vo.isOn = !vo.isOn;
        SoundManger.instance.PlayFX(SoundManger.FX.LightSwitch);
        UpdateLightAndSwitchByVo();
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
}
