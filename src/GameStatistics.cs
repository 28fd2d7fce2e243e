/*
 * A lazily created singleton that fans statistics calls out to two proxies: a ReYunStaticProxy and
 * a UnityStaticProxy.
 */
using System.Collections.Generic;
using Code.Statistics;

public class GameStatistics
{
    private static GameStatistics mInstance;
    public static GameStatistics instance
    {
        get
        {
            if (mInstance != null)
            {
                return mInstance;
            }
            
            // The first access to instance builds the object and initializes its proxies.
            mInstance = new GameStatistics();
            mInstance.Init();
            return mInstance;
        }
    }

    private IGameStaticProxy mProxy;
    //这个只是用于看unity自己那个事件统计的数量的。其实离线是不能用的（除非产品用才可以）
    private UnityStaticProxy mUnityProxy;

    private void Init()
    {
        mUnityProxy = new UnityStaticProxy();
        mProxy = new ReYunStaticProxy();
        // Only the ReYun proxy is initialized, because the Unity proxy's Init is empty.
        mProxy.Init();
    }

    public void Register()
    {
        mUnityProxy.Register();
        mProxy.Register();
    }

    public void Login()
    {
        mUnityProxy.Login();
        mProxy.Login();
    }

    public void CustomEvent(string _eventName, Dictionary<string, string> _data)
    {
        // Custom events go to the ReYun proxy first and then to Unity Analytics, with the same
        // data.
        mProxy.CustomEvent(_eventName, _data);
        mUnityProxy.CustomEvent(_eventName, _data);
    }
}
