// Stands in for the Unity engine: bodies, box colliders and layers of the 2D physics.
namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector3 velocity;
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
        public Vector3 offset;
        public Vector3 size = new Vector3(1, 1, 0);

        private Vector3 center => transform.position + offset;

        internal float Top => center.y + size.y / 2;

        internal float Bottom => center.y - size.y / 2;

        internal bool Overlaps(Collider2D other)
        {
            return System.Math.Abs(center.x - other.center.x) * 2 < size.x + other.size.x
                && System.Math.Abs(center.y - other.center.y) * 2 < size.y + other.size.y;
        }
    }

    public static class LayerMask
    {
        // The engine's built-in layers, then the project's own.
        private static string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Platform" };

        public static int NameToLayer(string layerName)
        {
            return System.Array.IndexOf(layers, layerName);
        }
    }
}
