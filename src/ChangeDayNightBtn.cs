/*
 * Flips the lighting renderer's ambient light between two colours; each click inverts isDayColor
 * and applies the matching colour, so the inspector value decides the first result.
 */
using UnityEngine;

public class ChangeDayNightBtn : MonoBehaviour
{
    public SFRenderer lightCamera;

    public Color dayColor;
    public Color nightColor;

    private Color nowColor;
    public bool isDayColor;

    public void OnClickChangeDayNight()
    {
        isDayColor = !isDayColor;
        lightCamera.ambientLight = isDayColor ? dayColor : nightColor;
    }
}
