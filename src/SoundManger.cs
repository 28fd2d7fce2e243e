/*
 * Holds the global sound state across scenes. It plays sound effects through pooled
 * SoundFxPlayProxy objects and cross-fades the looping background music. Effects are loaded by
 * name from the resource folder. Background tracks come from the four clips assigned in the
 * Inspector.
 */
using DG.Tweening;
using UnityEngine;

public class SoundManger : MonoBehaviour
{
    public enum BG
    {
        NONE = 0,
        InGameNormal = 1,
        InGameSafeHouse = 2,
        BigMap = 3,
        InGameBoss = 4,
    }
    /// <summary>
    /// Each member's name is also the name of its clip under Sound/Fx, so renaming a member breaks
    /// the lookup. Unity stores enum fields as numbers, so changing a value changes any saved
    /// selection.
    /// </summary>
    public enum FX
    {
        GUI_Click = 0,
        ActorMove = 1,
        ZombieAttack = 2,
        OpenDoor = 3,
        CloseDoor = 4,
        /// <summary>
        /// NONE sits among the other values and is skipped by PlayFX.
        /// </summary>
        NONE = 5,
        Weapon_ChongFeng = 6,
        Weapon_SanDan = 7,
        Weapon_ShouQiang = 8,
        HeavyInjured = 9,
        Weapon_JinZhan = 10,
        Weapon_JianNu = 11,
        Grenade = 12,
        Beaten_01 = 13,
        ZombieAwake = 14,
        SearchBox = 15,
        ZombieAttack01 = 16,
        ZombieAttack02 = 17,
        WitchAwake = 18,
        WitchAttack = 19,
        GUI_PlayerLose = 20,
        WitchDead = 21,
        ZombieDead01 = 22,
        ZombieDead02 = 23,
        ZombieDead03 = 24,
        David_Shout = 25,
        Coach_Shout = 26,
        Redgirl_Shout = 27,
        LightSwitch = 28,
        Repair = 29,
        David_Beaten = 30,
        EatFood = 31,
        BreathNew = 32,
        ZombieAttack02a = 33,
        ZombieAttack03a = 34,
        DogAlert = 35,
        DogAttack = 36,
        Dogdie = 37,
        Repair2 = 38,
        BrokenDoor = 39,
        FireBoob = 40,
        BossStep1 = 41,
        ZombieCrash = 42,
        SearchAll = 43,
        NormalStep = 44,
        DeadSoon = 45,
        BreathNew2 = 46,
        BuildHouse = 47,
        BossWalkSound1 = 48,
        BossAttack1 = 49,
        BossDead1 = 50,
        B001Alert = 51,
        ZombieComing = 52,
        CrazyAttack1 = 53,
        CrazyAttack2 = 54,
        CrazyAttack3 = 55,
        ShootingRPG = 56,
        ChefAttack = 57,
        ChefWalk = 58,
        ChefSkill = 59,
        ChefDead = 60,
        ChefAlert = 61,
        BubblesSound = 62,
        FemaleAttack = 63,
        FemaleAlert = 64,
        FemaleStep = 65,
        ProductionAll = 66,
        Weapon_AWM = 67,
        Weapon_M4A1 = 68,
        Weapon_Glock = 69
    }
    
    /// <summary>
    /// The most recent Awake sets this, and the object survives scene loads.
    /// </summary>
    public static SoundManger instance;
    
    public GameObject SoundFXPlayer;
    
    public AudioClip bgNormal, bgBigMap, bgSafeHouse, bgInGameBoss;
    
    private AudioSource mAudioPlayer;

    private void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    private void Start()
    {
        // The audio source is only assigned in Start, so SwitchBgMusic must not be called before
        // Start has run.
        mAudioPlayer = GetComponent<AudioSource>();
        mAudioPlayer.loop = true;
    }

    public void PlayFX(FX _fx)
    {
        if (_fx== FX.NONE)
        {
            return;
        }
        
        // The path is built from the enum name, for example FX.GUI_Click loads Sound/Fx/GUI_Click.
        // A missing clip is skipped without any message.
        var clip = CopyEngineFacade.RES.GetRes<AudioClip>("Sound/Fx/" + _fx);
        if (clip == null)
        {
            return;
        }
        
        // Each effect gets its own pooled player, which returns itself to the pool when the clip
        // ends.
        var fxPlayer = GeneralUtils.CECloneFromPool(SoundFXPlayer);
        var fxPlayerProxy = fxPlayer.GetComponent<SoundFxPlayProxy>();
        fxPlayerProxy.PlayFx(clip);
    }

    public void SwitchBgMusic(BG _bgType)
    {
        var newBg = GetAudioClipByType(_bgType);
        // Asking for the track that is already playing does nothing, so it does not restart.
        if (mAudioPlayer.clip != newBg)
        {
            // The current track fades out over one second. The new clip then starts and fades up
            // to volume 0.6 over one second.
            mAudioPlayer.DOFade(0, 1).OnComplete( () =>
            {
                mAudioPlayer.clip = GetAudioClipByType(_bgType);
                mAudioPlayer.DOFade(0.6f, 1);
                mAudioPlayer.Play();
            });
        }
    }

    private AudioClip GetAudioClipByType(BG _bgType)
    {
        switch (_bgType)
        {
            case BG.BigMap:
                return bgBigMap;
            case BG.InGameNormal:
                return bgNormal;
            case BG.InGameSafeHouse:
                return bgSafeHouse;
            // NONE maps to a null clip, so switching to it fades out and then plays nothing.
            case BG.NONE:
                break;
            case BG.InGameBoss:
                return bgInGameBoss;
            default:
                // Values outside the enum throw instead of returning null.
                throw new System.ArgumentOutOfRangeException("_bgType", _bgType, null);
        }

        return null;
    }
}
