// Stand-in for the Unity engine: rigidbodies, colliders and collisions. No physics is simulated;
// the host sends collisions through Engine.Collide.
using System;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64
    }

    public enum ForceMode
    {
        Impulse = 1
    }

    public class Rigidbody : Component
    {
        private bool sleeping;

        public float mass { get; set; } = 1;
        public Vector3 velocity { get; set; }
        public RigidbodyConstraints constraints { get; set; }
        public float sleepVelocity { get; set; }

        public void Sleep()
        {
            this.sleeping = true;
        }

        public void WakeUp()
        {
            this.sleeping = false;
        }

        public bool IsSleeping()
        {
            return this.sleeping;
        }

        /// <summary>
        /// An impulse adds force / mass to the velocity and wakes the body.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode)
        {
            this.velocity += force / this.mass;
            this.WakeUp();
        }
    }

    public class Collider : Component
    {
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
    }
}
