// Stand-in for ProCamera2D (Com.LuisPedroFonseca.ProCamera2D): the camera object follows the influence-weighted
// centre of its targets (influences fade in/out over the given durations), kept inside the numeric
// boundaries and offset by the shake extension, all on the object that holds the ProCamera2D component.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public class CameraTarget
    {
        public Transform TargetTransform;
        public float TargetInfluenceH, TargetInfluenceV;
    }

    public class ProCamera2D : MonoBehaviour
    {
        static ProCamera2D instance;
        public static ProCamera2D Instance => instance != null ? instance : instance = FindObjectOfType<ProCamera2D>();

        public List<CameraTarget> CameraTargets = new List<CameraTarget>();
        public float FollowSmoothness = 0.15f; // seconds; 0 snaps to the targets
        Vector3 shakeOffset;

        void Awake() { instance = this; }

        public CameraTarget AddCameraTarget(Transform targetTransform, float targetInfluenceH = 1f, float targetInfluenceV = 1f,
            float duration = 0f)
        {
            var target = new CameraTarget { TargetTransform = targetTransform };
            CameraTargets.Add(target);
            AdjustInfluence(target, targetInfluenceH, targetInfluenceV, duration, false);
            return target;
        }

        public void RemoveCameraTarget(Transform targetTransform, float duration = 0f)
        {
            var target = CameraTargets.Find(t => t.TargetTransform == targetTransform);
            if (target != null) AdjustInfluence(target, 0, 0, duration, true);
        }

        void AdjustInfluence(CameraTarget target, float h, float v, float duration, bool remove)
        {
            if (duration > 0) StartCoroutine(AdjustInfluenceOverTime(target, h, v, duration, remove));
            else
            {
                target.TargetInfluenceH = h;
                target.TargetInfluenceV = v;
                if (remove) CameraTargets.Remove(target);
            }
        }

        IEnumerator AdjustInfluenceOverTime(CameraTarget target, float h, float v, float duration, bool remove)
        {
            float h0 = target.TargetInfluenceH, v0 = target.TargetInfluenceV;
            for (float time = 0; time < duration; time += Time.deltaTime)
            {
                target.TargetInfluenceH = h0 + (h - h0) * time / duration;
                target.TargetInfluenceV = v0 + (v - v0) * time / duration;
                yield return null;
            }
            AdjustInfluence(target, h, v, 0, remove);
        }

        void LateUpdate()
        {
            Vector3 pos = transform.position - shakeOffset;
            float sumX = 0, sumY = 0, weightH = 0, weightV = 0;
            foreach (var t in CameraTargets)
            {
                if (t.TargetTransform == null) continue;
                Vector3 p = t.TargetTransform.position;
                sumX += p.x * t.TargetInfluenceH;
                weightH += t.TargetInfluenceH;
                sumY += p.y * t.TargetInfluenceV;
                weightV += t.TargetInfluenceV;
            }
            // One smoothing value serves both axes, where ProCamera2D has separate horizontal and
            // vertical smoothness. Each frame closes the fraction deltaTime / FollowSmoothness of
            // the gap, capped at all of it. For example, 0.05 / 0.15 closes a third of the gap.
            float k = FollowSmoothness > 0 ? Math.Min(1f, Time.deltaTime / FollowSmoothness) : 1f;
            if (weightH > 0) pos.x += (sumX / weightH - pos.x) * k;
            if (weightV > 0) pos.y += (sumY / weightV - pos.y) * k;

            var bounds = GetComponent<ProCamera2DNumericBoundaries>();
            if (bounds != null && bounds.enabled) pos = bounds.Clamp(pos);
            var shake = GetComponent<ProCamera2DShake>();
            shakeOffset = shake != null ? shake.Offset : Vector3.zero;
            transform.position = pos + shakeOffset;
        }
    }

    public class ProCamera2DNumericBoundaries : MonoBehaviour
    {
        public bool UseLeftBoundary, UseRightBoundary, UseTopBoundary, UseBottomBoundary;
        public float LeftBoundary, RightBoundary, TopBoundary, BottomBoundary;

        // Keeps the view of the camera on this object (orthographic, the screen's aspect) inside the enabled boundaries.
        internal Vector3 Clamp(Vector3 pos)
        {
            var cam = GetComponent<Camera>();
            // The half-width comes from EasyTouch.ScreenSize's aspect (16:9 by default), not from
            // the camera's own aspect as in ProCamera2D. Without a Camera on this object, both
            // halves are 0 and the boundaries clamp only the centre.
            float halfH = cam != null ? cam.orthographicSize : 0, halfW = halfH * HedgehogTeam.EasyTouch.EasyTouch.ScreenSize.x / HedgehogTeam.EasyTouch.EasyTouch.ScreenSize.y;
            if (UseRightBoundary) pos.x = Math.Min(pos.x, RightBoundary - halfW);
            if (UseLeftBoundary) pos.x = Math.Max(pos.x, LeftBoundary + halfW);
            if (UseTopBoundary) pos.y = Math.Min(pos.y, TopBoundary - halfH);
            if (UseBottomBoundary) pos.y = Math.Max(pos.y, BottomBoundary + halfH);
            return pos;
        }
    }

    public class ProCamera2DShake : MonoBehaviour
    {
        static ProCamera2DShake instance;
        public static ProCamera2DShake Instance => instance != null ? instance : instance = FindObjectOfType<ProCamera2DShake>();

        public float Duration = 0.5f;
        public Vector2 Strength = new Vector2(0.3f, 0.3f);
        public int Vibrato = 10;
        internal Vector3 Offset;
        float timeLeft;

        void Awake() { instance = this; }

        public void Shake() { timeLeft = Duration; }

        // A decaying oscillation, Vibrato half-waves long, back to no offset at the end.
        void Update()
        {
            timeLeft = Math.Max(0, timeLeft - Time.deltaTime);
            float k = Duration > 0 ? timeLeft / Duration : 0, wave = MathF.Sin((1 - k) * Vibrato * MathF.PI) * k;
            Offset = new Vector3(Strength.x * wave, Strength.y * wave, 0);
        }
    }
}
