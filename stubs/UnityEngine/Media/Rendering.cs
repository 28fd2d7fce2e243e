// Stand-in for UnityEngine (engine): renderers, Sprite, Camera and ParticleSystem. They hold their values and draw nothing.
using System;
using System.Linq;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Renderer : Component { }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[0];

        public int positionCount
        {
            get => positions.Length;
            set => Array.Resize(ref positions, value);
        }

        public void SetPositions(Vector3[] points) => Array.Copy(points, positions, Math.Min(points.Length, positions.Length));
    }

    public class Sprite : Object { }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main
        {
            get
            {
                var cams = GameObject.AllLive.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).Where(c => c != null && c.enabled).ToList();
                // When no enabled camera carries the MainCamera tag, this stub falls back to the
                // first enabled camera, unlike Unity, whose Camera.main then gives null.
                return cams.FirstOrDefault(c => c.CompareTag("MainCamera")) ?? cams.FirstOrDefault();
            }
        }
    }

    public sealed class ParticleSystem : Component
    {
        public float duration = 5f, startLifetime = 5f;
        public bool loop = true, playOnAwake = true;

        bool playing, wasActive;
        float start;

        // Like the engine, a play-on-awake system starts each time its object becomes active.
        [ModuleInitializer]
        internal static void Hook() => EngineHost.Tick += _ =>
        {
            foreach (var g in GameObject.AllLive) foreach (var p in g.GetComponents<ParticleSystem>()) p.Watch();
        };

        void Watch()
        {
            bool active = gameObject.activeInHierarchy;
            if (active && !wasActive && playOnAwake) Play();
            if (!active) playing = false;
            wasActive = active;
        }

        public void Play() { playing = true; start = Time.time; }

        // Alive while emitting (looping, or within its duration) or while its last particles live.
        public bool IsAlive(bool withChildren) =>
            (withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this }).Any(p => p.Alive);

        bool Alive { get { Watch(); return playing && (loop || Time.time - start < duration + startLifetime); } }
    }
}
