using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Process-wide entry to the framework services. They are plain objects, so they outlive every
/// scene load; the host's world reset returns them to their first state.
/// </summary>
public static class CopyEngineFacade
{
    /// <summary>
    /// Set once the mediators and the texts are registered; not the same flag as
    /// VoManger.DEV_IS_ALREADY_INIT.
    /// </summary>
    public static bool DEV_IS_ALREADY_INIT;

    public static readonly CENotifyCenter NOTIFY = new CENotifyCenter();
    public static readonly CEI18N I18N = new CEI18N();
    public static readonly CEResManger RES = new CEResManger();
    public static readonly CEMediatorHolder MEDIATOR_HOLDER = new CEMediatorHolder();

    static CopyEngineFacade()
    {
        // Deferred notices go out once per frame, after Update and the coroutines.
        EngineHost.Tick += _deltaTime => NOTIFY.FlushLaterBroadcast();
        EngineHost.Resetting += OnWorldReset;
    }

    private static void OnWorldReset()
    {
        DEV_IS_ALREADY_INIT = false;
        NOTIFY.Clear();
        I18N.SetTextDic(new Dictionary<string, string>());
        RES.Clear();
        MEDIATOR_HOLDER.Clear();
    }
}
