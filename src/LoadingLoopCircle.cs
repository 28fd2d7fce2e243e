/*
 * Spins its Image by 2 degrees clockwise each frame, so the speed follows the frame rate, for
 * example 120 degrees per second at 60 fps.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingLoopCircle : MonoBehaviour
{
    private Image target;

    private void Start()
    {
        target = GetComponent<Image>();
    }

    private void Update()
    {
        target.transform.Rotate(new Vector3(0, 0, -2));
    }
}
