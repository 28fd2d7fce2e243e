/*
 * Maps a slider value onto a grey ambient light: 0.5 gives RGB (0.5, 0.5, 0.5) with full alpha.
 */
using UnityEngine;
using UnityEngine.UI;

public class DayNightChangeSlider : MonoBehaviour
{
    public SFRenderer lightCamera;

    public void OnSliderValueChange(float _value)
    {
        lightCamera.ambientLight = new Color(_value,_value,_value);
    }
}
