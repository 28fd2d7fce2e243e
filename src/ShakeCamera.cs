/*
 * In OnRestore, starts a ProCamera2D shake with its default settings when isShakeOnStart is set.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using Pabile.FX.SpaceWarp;
using UnityEngine;

public class ShakeCamera : CERecyclableObject
{
    public bool isShakeOnStart;

    protected override void OnRestore()
    {
        if (isShakeOnStart)
        {
            Com.LuisPedroFonseca.ProCamera2D.ProCamera2DShake.Instance.Shake();
        }
    }
}
