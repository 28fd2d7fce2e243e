// Stand-in for SFRenderer of "Super Fast Soft Shadows" (2D lighting): the component holds its ambient light colour
// and draws nothing.
using UnityEngine;

public class SFRenderer : MonoBehaviour
{
    public Color ambientLight;
}
