using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tab bar over the child Toggles: listeners hear of each toggle that turns on, whether by a click
/// (seen on the next Update) or by ChangeTab.
/// </summary>
public class CEToggleGroup : MonoBehaviour
{
    private Action<Toggle> mOnToggleChange;
    private readonly List<Toggle> mOnToggleList = new List<Toggle>();

    public void AddOnToggleChangeListener(Action<Toggle> _callback)
    {
        mOnToggleChange += _callback;
    }

    /// <summary>
    /// Turns on the child toggle with that name and the others off. A toggle that was on already
    /// raises no change.
    /// </summary>
    public void ChangeTab(string _toggleName)
    {
        // The chosen one goes on first, so a ToggleGroup that forbids all-off lets the others go off.
        var toggles = GetComponentsInChildren<Toggle>();
        foreach (var toggle in toggles)
        {
            if (toggle.name == _toggleName) toggle.isOn = true;
        }
        foreach (var toggle in toggles)
        {
            if (toggle.name != _toggleName) toggle.isOn = false;
        }
        CheckToggleChange(true);
    }

    protected void Awake()
    {
        // The toggles on in the prefab are the starting state, not a change.
        CheckToggleChange(false);
    }

    protected void Update()
    {
        CheckToggleChange(true);
    }

    private void CheckToggleChange(bool _isNotify)
    {
        foreach (var toggle in GetComponentsInChildren<Toggle>())
        {
            bool wasOn = mOnToggleList.Contains(toggle);
            if (toggle.isOn && !wasOn)
            {
                mOnToggleList.Add(toggle);
                if (_isNotify && mOnToggleChange != null)
                {
                    mOnToggleChange(toggle);
                }
            }
            else if (!toggle.isOn && wasOn)
            {
                mOnToggleList.Remove(toggle);
            }
        }
    }
}
