// Stand-in for Unity's 2D physics: bodies fall under gravity and boxes report when they start to
// overlap. No collision response. Stepped by the player loop (Host). Not Unity.
namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public bool simulated = true;
        public float gravityScale = 1, mass = 1;
        public Vector2 velocity;
        internal Vector2 force;

        // A force over one fixed step.
        public void AddForce(Vector2 force) => this.force += force;
    }

    public class Collider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1), offset;
        public bool isTrigger;

        internal bool overlaps(Collider2D other)
        {
            Vector2 a = transform.position + (Vector3)offset, b = other.transform.position + (Vector3)other.offset;
            return System.Math.Abs(a.x - b.x) < (size.x + other.size.x) / 2 && System.Math.Abs(a.y - b.y) < (size.y + other.size.y) / 2;
        }
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
    }
}
