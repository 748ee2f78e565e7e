// Stand-in for the Unity engine: 2D bodies and circle colliders, moved at each fixed step by Engine.
namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        /// <summary>Degrees per second; positive turns counterclockwise.</summary>
        public float angularVelocity;
        public float mass = 1f;
        public float drag;
        public float angularDrag = 0.05f;
        Vector2 force;
        float torque;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse) velocity += force / mass;
            else this.force += force;
        }

        public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse) angularVelocity += torque / Inertia * Mathf.Rad2Deg;
            else this.torque += torque;
        }

        /// <summary>A uniform disc of the collider's radius.</summary>
        float Inertia
        {
            get
            {
                CircleCollider2D c = GetComponent<CircleCollider2D>();
                float r = c != null ? c.radius : 0.5f;
                return mass * r * r / 2f;
            }
        }

        /// <summary>
        /// No gravity is applied in this step, unlike Unity, where a body with the default
        /// gravityScale of 1 also falls under Physics2D.gravity.
        /// </summary>
        internal void Step(float dt)
        {
            velocity = (velocity + force / mass * dt) * (1f / (1f + drag * dt));
            angularVelocity = (angularVelocity + torque / Inertia * Mathf.Rad2Deg * dt) * (1f / (1f + angularDrag * dt));
            force = Vector2.zero;
            torque = 0f;
            transform.position = transform.position + (Vector3)(velocity * dt);
            transform.rotation = Quaternion.Euler(0f, 0f, transform.eulerAngles.z + angularVelocity * dt);
        }
    }

    public class Collider2D : Behaviour { }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }
}
