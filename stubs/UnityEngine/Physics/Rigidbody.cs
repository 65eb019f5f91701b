// Stand-in for the Unity engine (Rigidbody, ForceMode), written to run the game headless. In each
// physics step a body that is not kinematic takes gravity and the forces added since the last step,
// is slowed by its drag and moves its transform. There is no collision response: colliders only
// raise trigger messages.
using System;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force = 0,
        Impulse = 1
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public float angularDrag { get; set; } = 0.05f;
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }

        // Forces of this step, kept until the physics step applies them.
        [NonSerialized] private Vector3 acceleration;
        [NonSerialized] private Vector3 velocityChange;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            switch (mode)
            {
                case ForceMode.Force: acceleration += force / mass; break;
                case ForceMode.Impulse: velocityChange += force / mass; break;
            }
        }

        internal void Integrate(float deltaTime)
        {
            if (!isKinematic)
            {
                Vector3 gravity = useGravity ? Physics.Gravity : Vector3.zero;
                velocity += (gravity + acceleration) * deltaTime + velocityChange;
                velocity *= 1f / (1f + drag * deltaTime);
                transform.position += velocity * deltaTime;
            }
            acceleration = Vector3.zero;
            velocityChange = Vector3.zero;
        }
    }
}
