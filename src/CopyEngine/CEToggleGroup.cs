using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tab bar over the child Toggles: listeners hear of each toggle that turns on, whether by a click
/// or by ChangeTab. The toggles on in the prefab are the starting state, not a change.
/// </summary>
public class CEToggleGroup : MonoBehaviour
{
    private Action<Toggle> mOnToggleChange;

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
    }

    protected void Awake()
    {
        foreach (var toggle in GetComponentsInChildren<Toggle>())
        {
            var changed = toggle;
            toggle.onValueChanged.AddListener(_isOn =>
            {
                if (_isOn && mOnToggleChange != null)
                {
                    mOnToggleChange(changed);
                }
            });
        }
    }
}
