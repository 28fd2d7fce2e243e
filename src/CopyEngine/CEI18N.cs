using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Localised texts by key, filled by CopyEngineInitHelper from Config/I18N_ZH_CN.
/// </summary>
public class CEI18N
{
    private Dictionary<string, string> mTextDic = new Dictionary<string, string>();

    public void SetTextDic(Dictionary<string, string> _textDic)
    {
        mTextDic = _textDic;
    }

    /// <summary>
    /// A missing key gives the key itself, because callers concatenate and format the result.
    /// </summary>
    public string GetText(string _key)
    {
        string text;
        if (_key != null && mTextDic.TryGetValue(_key, out text))
        {
            return text;
        }
        Debug.LogWarning("I18N key not found: " + _key);
        return _key;
    }
}
