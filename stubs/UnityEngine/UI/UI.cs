// Stand-in for UnityEngine.UI and UnityEngine.EventSystems (engine UI): widgets hold their values;
// a Toggle raises onValueChanged when isOn changes; ToggleGroup keeps one toggle on.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.UI
{
    using UnityEngine.EventSystems;

    public abstract class Graphic : UIBehaviour
    {
        public Color color = Color.white;
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        [SerializeField] float m_FillAmount = 1f;

        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }

        // Sizing to the sprite's pixels is layout only; nothing is drawn here.
        public void SetNativeSize() { }
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
    }

    /// <summary>
    /// This stub's Button has no onClick event and does nothing when pressed, unlike Unity's
    /// Button.
    /// </summary>
    public class Button : Selectable { }

    public class Toggle : Selectable
    {
        public ToggleGroup group;
        public Events.UnityEvent<bool> onValueChanged = new Events.UnityEvent<bool>();
        [SerializeField] bool m_IsOn;

        public bool isOn
        {
            get => m_IsOn;
            set
            {
                if (m_IsOn == value) return;
                bool grouped = group != null && group.isActiveAndEnabled && isActiveAndEnabled;
                if (!value && grouped && !group.allowSwitchOff && !group.ActiveToggles().Any(t => t != this)) return;
                m_IsOn = value;
                if (value && grouped) group.NotifyToggleOn(this);
                onValueChanged.Invoke(value);
            }
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        public bool allowSwitchOff;

        IEnumerable<Toggle> Members => GameObject.AllLive.SelectMany(g => g.GetComponents<Toggle>()).Where(t => t.group == this && t.isActiveAndEnabled);

        internal void NotifyToggleOn(Toggle on)
        {
            foreach (var t in Members.ToList()) if (t != on) t.isOn = false;
        }

        public IEnumerable<Toggle> ActiveToggles() => Members.Where(t => t.isOn);
    }
}
