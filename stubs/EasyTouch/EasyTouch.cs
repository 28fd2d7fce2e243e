// Stand-in for EasyTouch (HedgehogTeam.EasyTouch): touch events that the host raises with a Gesture (position in
// pixels on a screen of ScreenSize, origin bottom-left, seen through the orthographic main camera; the picked
// object): EasyTouch.RaiseTouchUp(gesture), or RaiseTouchUpAt(world point, picked object).
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
    public class EasyTouch : MonoBehaviour
    {
        public delegate void TouchUpHandler(Gesture gesture);
        public static event TouchUpHandler On_TouchUp;

        public static Vector2 ScreenSize = new Vector2(1280, 720);

        public static void RaiseTouchUp(Gesture gesture) { On_TouchUp?.Invoke(gesture); }

        public static void RaiseTouchUpAt(Vector3 worldPoint, GameObject pickedObject)
        {
            var cam = Camera.main;
            Vector3 c = cam.transform.position;
            float pixels = ScreenSize.y / (2 * cam.orthographicSize);
            var position = new Vector2((worldPoint.x - c.x) * pixels + ScreenSize.x / 2, (worldPoint.y - c.y) * pixels + ScreenSize.y / 2);
            RaiseTouchUp(new Gesture { position = position, pickedObject = pickedObject });
        }

        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Hook() { EngineHost.Resetting += () => On_TouchUp = null; }
    }

    public class BaseFinger
    {
        public Vector2 position;
        public GameObject pickedObject;
    }

    public class Gesture : BaseFinger
    {
        // The touch seen through the main camera, z units in front of it.
        public Vector3 GetTouchToWorldPoint(float z)
        {
            var cam = Camera.main;
            Vector3 c = cam.transform.position;
            float units = 2 * cam.orthographicSize / EasyTouch.ScreenSize.y;
            return new Vector3(c.x + (position.x - EasyTouch.ScreenSize.x / 2) * units, c.y + (position.y - EasyTouch.ScreenSize.y / 2) * units, c.z + z);
        }
    }
}
