using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Something that can be hit: actors, doors, road blocks.
/// </summary>
public interface IAttackableObject
{
    void OnReceiveHitInfo(HitInfoData _hitInfo);
    bool IsDead();
    GameObject target { get; }
}

/// <summary>
/// Something the player can use when within InteractiveRange.
/// </summary>
public interface IInteractiveable
{
    void Interactive(GameObject _user);
    float InteractiveRange { get; }
    bool IsPlayUseInteractiveItemAnimation { get; }
}

/// <summary>
/// Something thrown with an impulse of throwStrength and a spin of torqueStrength.
/// </summary>
public interface IThrowableObject
{
    float throwStrength { get; }
    float torqueStrength { get; }
    GameObject thrower { set; }
}

/// <summary>
/// A scene object that saves its state and is rebuilt from it on a later visit.
/// </summary>
public interface ISceneActiveCreateStuff
{
    void ReCreateByVo(BuildingStuffVoBasic _vo);
}

/// <summary>
/// An analytics service behind GameStatistics.
/// </summary>
public interface IGameStaticProxy
{
    void Init();
    void Register();
    void Login();
    void CustomEvent(string _eventName, Dictionary<string, string> _data);
}
