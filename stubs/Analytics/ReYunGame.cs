// Stand-in for the ReYun (热云) game analytics SDK: logs each call to the console and sends nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public class ReYunGame
{
    public enum Gender { reyun_o }

    public static readonly ReYunGame Instance = new ReYunGame();

    public void Game_Init(string appId, string channelId)
    {
        Debug.Log("ReYun Game_Init appId=" + appId + " channel=" + channelId);
    }

    // The device id is derived from this machine and user, so it stays the same between runs.
    public string Game_getDeviceId()
    {
        var hash = SHA256.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
        return Convert.ToHexString(hash, 0, 16).ToLowerInvariant();
    }

    public void Game_Register(string accountId, Gender gender, string age, string serverId, string accountType, string role)
    {
        Debug.Log("ReYun Game_Register account=" + accountId + " gender=" + gender + " age=" + age + " server=" + serverId + " accountType=" + accountType + " role=" + role);
    }

    public void Game_Login(string accountId, Gender gender, string age, string serverId, int level, string role)
    {
        Debug.Log("ReYun Game_Login account=" + accountId + " gender=" + gender + " age=" + age + " server=" + serverId + " level=" + level + " role=" + role);
    }

    public void Game_SetEvent(string eventName, Dictionary<string, string> data)
    {
        Debug.Log("ReYun Game_SetEvent " + eventName + (data == null ? "" : " " + string.Join(", ", data.Select(p => p.Key + "=" + p.Value))));
    }
}
