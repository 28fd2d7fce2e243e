using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Event centre keyed by name. A broadcast reaches the listeners of that name whose argument types
/// match, in the order they were added; others are passed over.
/// </summary>
public class CENotifyCenter
{
    private class Listener
    {
        public Delegate handler;
        public bool isRemoved;
    }

    private readonly Dictionary<string, List<Listener>> mListenerDic = new Dictionary<string, List<Listener>>();
    private List<Action> mLaterBroadcastList = new List<Action>();

    #region add / remove
    public void AddListener(string _name, Action _handler) { DoAddListener(_name, _handler); }
    public void AddListener<T>(string _name, Action<T> _handler) { DoAddListener(_name, _handler); }
    public void AddListener<T, U>(string _name, Action<T, U> _handler) { DoAddListener(_name, _handler); }
    public void AddListener<T, U, V>(string _name, Action<T, U, V> _handler) { DoAddListener(_name, _handler); }

    public void RemoveListener(string _name, Action _handler) { DoRemoveListener(_name, _handler); }
    public void RemoveListener<T>(string _name, Action<T> _handler) { DoRemoveListener(_name, _handler); }

    /// <summary>
    /// Duplicates are kept and called once each.
    /// </summary>
    private void DoAddListener(string _name, Delegate _handler)
    {
        List<Listener> list;
        if (!mListenerDic.TryGetValue(_name, out list))
        {
            list = new List<Listener>();
            mListenerDic.Add(_name, list);
        }
        list.Add(new Listener { handler = _handler });
    }

    /// <summary>
    /// Removes the first equal delegate; an absent one is ignored.
    /// </summary>
    private void DoRemoveListener(string _name, Delegate _handler)
    {
        List<Listener> list;
        if (!mListenerDic.TryGetValue(_name, out list))
        {
            return;
        }
        int index = list.FindIndex(x => x.handler.Equals(_handler));
        if (index >= 0)
        {
            // A broadcast that is running holds the entry in its snapshot and skips it from now on.
            list[index].isRemoved = true;
            list.RemoveAt(index);
        }
    }
    #endregion

    #region broadcast
    public void Broadcast(string _name)
    {
        foreach (var handler in GetListeners<Action>(_name)) handler();
    }

    public void Broadcast<T>(string _name, T _arg1)
    {
        foreach (var handler in GetListeners<Action<T>>(_name)) handler(_arg1);
    }

    public void Broadcast<T, U>(string _name, T _arg1, U _arg2)
    {
        foreach (var handler in GetListeners<Action<T, U>>(_name)) handler(_arg1, _arg2);
    }

    public void Broadcast<T, U, V>(string _name, T _arg1, U _arg2, V _arg3)
    {
        foreach (var handler in GetListeners<Action<T, U, V>>(_name)) handler(_arg1, _arg2, _arg3);
    }

    /// <summary>
    /// Iterates a snapshot, so listeners added during the broadcast wait for the next one and
    /// listeners removed during it are not called. Handlers of destroyed components are skipped.
    /// </summary>
    private IEnumerable<T> GetListeners<T>(string _name) where T : Delegate
    {
        List<Listener> list;
        if (!mListenerDic.TryGetValue(_name, out list))
        {
            yield break;
        }
        foreach (var listener in list.ToArray())
        {
            var handler = listener.handler as T;
            if (listener.isRemoved || handler == null)
            {
                continue;
            }
            var owner = handler.Target as UnityEngine.Object;
            if (!ReferenceEquals(owner, null) && owner == null)
            {
                continue;
            }
            yield return handler;
        }
    }
    #endregion

    #region later broadcast
    /// <summary>
    /// The arguments are taken now; delivery happens on the next frame tick, in call order.
    /// </summary>
    public void LaterBroadcast(string _name)
    {
        mLaterBroadcastList.Add(() => Broadcast(_name));
    }

    public void LaterBroadcast<T>(string _name, T _arg1)
    {
        mLaterBroadcastList.Add(() => Broadcast(_name, _arg1));
    }

    /// <summary>
    /// Notices queued while flushing go out on the following tick. A failing listener is logged and
    /// does not stop the rest.
    /// </summary>
    public void FlushLaterBroadcast()
    {
        if (mLaterBroadcastList.Count == 0)
        {
            return;
        }
        var sendList = mLaterBroadcastList;
        mLaterBroadcastList = new List<Action>();
        foreach (var send in sendList)
        {
            try
            {
                send();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
        }
    }
    #endregion

    public void Clear()
    {
        mListenerDic.Clear();
        mLaterBroadcastList.Clear();
    }
}
