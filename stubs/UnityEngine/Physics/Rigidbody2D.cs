// Stand-in for UnityEngine (engine): Rigidbody2D integrated each fixed step (gravity, impulses, torque, drag); no solver.
using System;

namespace UnityEngine
{
    public sealed class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity, mass = 1f, gravityScale = 1f, drag, angularDrag = 0.05f;
        public bool isKinematic;

        float torque, stillTime;

        /// <summary>
        /// The mode is ignored and every force acts as an impulse, a velocity change of f / mass,
        /// which matches Unity only for ForceMode2D.Impulse.
        /// </summary>
        public void AddForce(Vector2 f, ForceMode2D mode) => velocity += f * (1f / mass);

        public void AddTorque(float t) => torque += t;

        // Asleep once nearly still for half a second, like the engine's default sleep thresholds.
        public bool IsSleeping() => stillTime >= 0.5f;

        float Inertia()
        {
            var c = GetComponent<Collider2D>();
            if (c == null) return mass;
            Vector3 s = c.bounds.size;
            return Math.Max(1e-4f, c is CircleCollider2D ? mass * s.x * s.x / 8f : mass * (s.x * s.x + s.y * s.y) / 12f);
        }

        internal void Step(float dt)
        {
            if (!isKinematic)
            {
                velocity += new Vector2(0, -9.81f * gravityScale) * dt;
                angularVelocity += torque / Inertia() * Mathf.Rad2Deg * dt;
                velocity = velocity * (1f / (1f + drag * dt));
                angularVelocity /= 1f + angularDrag * dt;
            }
            torque = 0;
            transform.position += (Vector3)(velocity * dt);
            if (angularVelocity != 0) transform.Rotate(0, 0, angularVelocity * dt);
            stillTime = velocity.magnitude < 0.01f && Math.Abs(angularVelocity) < 2f ? stillTime + dt : 0;
        }
    }
}
