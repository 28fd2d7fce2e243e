/*
 * Rescales an orthographic camera once at startup and then removes itself. In LOCK_HEIGHT mode the
 * size becomes 1242 / devHeight × old size, so devHeight 720 and size 5 give 8.625. LOCK_WIDTH
 * leaves the size unchanged.
 */
using UnityEngine;

public class CameraAdjustSize : MonoBehaviour
{
    public enum ADJUST_TYPE
    {
        LOCK_WIDTH = 0,
        LOCK_HEIGHT = 1
    }

    public ADJUST_TYPE adjustType;
    public int devHeight = 720, devWidth = 1280;

    private void Awake()
    {
        var cameraTarget = GetComponent<Camera>();
        var oldSize = cameraTarget.orthographicSize;
        var newSize = oldSize;
        if (adjustType == ADJUST_TYPE.LOCK_HEIGHT)
        {
            newSize = 1242f / devHeight * oldSize; 
        }
        cameraTarget.orthographicSize = newSize;

        Destroy(this);
    }
}
