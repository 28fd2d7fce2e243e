using TMPro;
using UnityEngine;

/// <summary>
/// Text of a UI label. It forwards to the TextMeshPro text on the same object, if there is one, and
/// fills in the text of i18nKey on Awake, before any dialog code sets text.
/// </summary>
public class CETextField : MonoBehaviour
{
    public string i18nKey;

    private string mText;
    private TMP_Text mTextRenderer;

    /// <summary>
    /// The localised text of i18nKey, e.g. a template for string.Format.
    /// </summary>
    public string i18nText
    {
        get { return CopyEngineFacade.I18N.GetText(i18nKey); }
    }

    public string text
    {
        get { return TextRenderer != null ? TextRenderer.text : mText; }
        set
        {
            mText = value;
            if (TextRenderer != null)
            {
                TextRenderer.text = value;
            }
        }
    }

    private TMP_Text TextRenderer
    {
        get
        {
            if (mTextRenderer == null)
            {
                mTextRenderer = GetComponent<TMP_Text>();
            }
            return mTextRenderer;
        }
    }

    protected void Awake()
    {
        if (!string.IsNullOrEmpty(i18nKey))
        {
            text = i18nText;
        }
    }
}
