// Stand-in for the Unity engine: the camera, bodies, colliders and the overlap queries on the live colliders' shapes.
namespace UnityEngine;

public class Camera : Component
{
    public int cullingMask = -1;
    public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.gameObject.tag == "MainCamera");

    // orthographic, size 5, on 1920x1080: 108 pixels a unit
    public Vector3 ScreenToWorldPoint(Vector3 position)
    {
        return transform.position + new Vector3((position.x - 960) / 108, (position.y - 540) / 108, position.z);
    }
}

[Flags]
public enum RigidbodyConstraints2D { FreezePositionX = 1, FreezePositionY = 2, FreezeRotation = 4 }

/// <summary>
/// Unlike Unity, nothing here applies gravity or collisions to it.
/// </summary>
public class Rigidbody2D : Component
{
    public Vector2 velocity;
    public RigidbodyConstraints2D constraints;
}

public class Collider2D : Component
{
    public bool isTrigger;
    internal virtual Vector2 extents => Vector2.zero;
    internal virtual float rounding => 0;

    // this shape against an axis-aligned box at point
    internal bool Overlaps(Vector2 point, Vector2 half)
    {
        Vector2 centre = transform.position;
        float dx = Math.Max(Math.Abs(point.x - centre.x) - half.x - extents.x, 0);
        float dy = Math.Max(Math.Abs(point.y - centre.y) - half.y - extents.y, 0);
        return dx * dx + dy * dy <= rounding * rounding;
    }
}

public class CircleCollider2D : Collider2D
{
    public float radius = 0.5f;
    internal override float rounding => radius;
}

public class BoxCollider2D : Collider2D
{
    public Vector2 size = new Vector2(1, 1);
    internal override Vector2 extents => new Vector2(size.x / 2, size.y / 2);
}

public static class Physics2D
{
    // the scripts only ask for an angle of 0
    public static Collider2D[] OverlapBoxAll(Vector2 point, Vector2 size, float angle)
    {
        return Object.FindObjectsOfType<Collider2D>().Where(c => c.Overlaps(point, new Vector2(size.x / 2, size.y / 2))).ToArray();
    }

    public static Collider2D OverlapPoint(Vector2 point) => OverlapBoxAll(point, Vector2.zero, 0).FirstOrDefault();
}
