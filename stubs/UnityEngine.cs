// A stand-in for the Unity engine: only the members that the scripts and the start call. Its physics has axis-aligned boxes, and rigid bodies that fall and rest on them.
using Quaternion = System.Numerics.Quaternion;

namespace UnityEngine;

public class SerializeField : Attribute { }

public record struct Vector3(float x, float y, float z)
{
    public static Vector3 down => new(0, -1, 0);
    public static Vector3 zero => new(0, 0, 0);
    public float this[int i] => i == 0 ? x : i == 1 ? y : z;
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
    public static Vector3 operator *(Vector3 a, float f) => new(a.x * f, a.y * f, a.z * f);
    public static Vector3 operator *(float f, Vector3 a) => a * f;
    public void Normalize() {
        float length = MathF.Sqrt(x * x + y * y + z * z);
        if (length > 0) this *= 1 / length;
    }
    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public record struct Vector2(float x, float y)
{
    public static Vector2 operator +(Vector2 a, Vector2 b) => new(a.x + b.x, a.y + b.y);
    public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
}

/// <summary>
/// Prints in the C# record form in this stub, not in Unity's RGBA(...) form.
/// </summary>
public record struct Color(float r, float g, float b, float a);

public record struct Rect(float x, float y, float width, float height)
{
    public Vector2 min => new(x, y);
    public Vector2 max => new(x + width, y + height);
}

public class Component
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component { }

public class Transform : Component
{
    public Vector3 position;
    Quaternion rotation = Quaternion.Identity;
    public Vector3 forward => TransformDirection(new Vector3(0, 0, 1));
    public Vector3 right => TransformDirection(new Vector3(1, 0, 0));
    // about its own axes, z first, then x, then y, as Unity's
    public void Rotate(float x, float y, float z) => rotation *= Quaternion.CreateFromYawPitchRoll(y * MathF.PI / 180, x * MathF.PI / 180, z * MathF.PI / 180);
    public Vector3 TransformDirection(Vector3 direction) {
        var turned = System.Numerics.Vector3.Transform(new(direction.x, direction.y, direction.z), rotation);
        return new(turned.X, turned.Y, turned.Z);
    }
}

public class RectTransform : Transform
{
    public Rect rect;
}

public class GameObject
{
    // the objects of the loaded scene
    internal static List<GameObject> scene = new();
    readonly List<Component> components = new();
    public string name, tag;
    public int layer;
    public Transform transform;

    public GameObject(string name, Transform transform = null) {
        this.name = name;
        this.transform = add(transform ?? new Transform());
        scene.Add(this);
    }
    public T AddComponent<T>() where T : Component, new() => add(new T());
    T add<T>(T component) where T : Component {
        component.gameObject = this;
        components.Add(component);
        return component;
    }
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public T[] GetComponents<T>() => components.OfType<T>().ToArray();
    public static GameObject FindGameObjectWithTag(string tag) => scene.Find(o => o.tag == tag);
}

public static class Time
{
    /// <summary>
    /// Always 0.02 s in this stub, where Unity gives the measured time of the last frame.
    /// </summary>
    public static float deltaTime => 0.02f;
    public static float fixedDeltaTime => 0.02f;
}

public static class Mathf
{
    public const float PI = MathF.PI;
    public static float Asin(float f) => MathF.Asin(f);
    public static float Sin(float f) => MathF.Sin(f);
    public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
}

public static class Input
{
    static HashSet<string> held = new(), down = new();
    public static Dictionary<string, float> axes = new();
    public static Vector3 mousePosition;
    public static bool GetKey(string name) => held.Contains(name);
    public static bool GetKeyDown(string name) => down.Contains(name);
    public static float GetAxis(string name) => axes.GetValueOrDefault(name);
    // the keys held in this frame; those not held in the last one went down now
    public static void Hold(HashSet<string> keys) {
        down = new(keys.Except(held));
        held = keys;
    }
}

public static class Debug
{
    /// <summary>
    /// Writes to standard output in this stub, where Unity writes to its Console window.
    /// </summary>
    public static void Log(object message) => Console.WriteLine(message);
    /// <summary>
    /// Draws nothing in this stub; Unity draws the line in the Scene view.
    /// </summary>
    public static void DrawRay(Vector3 start, Vector3 direction) { }
}

public enum CursorLockMode { None, Locked }

public static class Cursor
{
    public static CursorLockMode lockState;
}

public class Rigidbody : Component
{
    public Vector3 velocity;
    internal Vector3 force;
    public Vector3 position { get => transform.position; set => transform.position = value; }
    public void AddForce(float x, float y, float z) => force += new Vector3(x, y, z);
    public void MovePosition(Vector3 position) => this.position = position;
}

public class BoxCollider : Component
{
    public Vector3 size;
}

public record struct LayerMask(int value)
{
    public static implicit operator int(LayerMask mask) => mask.value;
    public static implicit operator LayerMask(int value) => new(value);
}

public struct Ray
{
    public Vector3 origin, direction;
    public Ray(Vector3 origin, Vector3 direction) {
        this.origin = origin;
        direction.Normalize();
        this.direction = direction;
    }
}

public static class Physics
{
    public static Vector3 gravity = new(0, -9.81f, 0);

    static IEnumerable<BoxCollider> boxes => GameObject.scene.Select(o => o.GetComponent<BoxCollider>()).Where(b => b != null);

    public static bool Raycast(Ray ray, float maxDistance, int layerMask) =>
        boxes.Any(b => (layerMask >> b.gameObject.layer & 1) == 1 && hits(ray, maxDistance, b));

    /// <summary>
    /// Treats every box as axis-aligned and unrotated, and reports a hit when the ray starts inside
    /// a box, which Unity's raycast does not detect.
    /// </summary>
    static bool hits(Ray ray, float maxDistance, BoxCollider box) {
        float near = 0, far = maxDistance;
        for (int i = 0; i < 3; i++) {
            float origin = ray.origin[i] - box.transform.position[i], half = box.size[i] / 2;
            float t1 = (-half - origin) / ray.direction[i], t2 = (half - origin) / ray.direction[i];
            near = MathF.Max(near, MathF.Min(t1, t2));
            far = MathF.Min(far, MathF.Max(t1, t2));
        }
        return near <= far;
    }

    static bool overlap(BoxCollider a, BoxCollider b) =>
        Enumerable.Range(0, 3).All(i => MathF.Abs(a.transform.position[i] - b.transform.position[i]) < (a.size[i] + b.size[i]) / 2);

    public static void Simulate(float step) {
        foreach (var rb in GameObject.scene.Select(o => o.GetComponent<Rigidbody>()).Where(r => r != null)) {
            rb.velocity += (gravity + rb.force) * step;
            rb.force = default;
            rb.position += rb.velocity * step;
            var box = rb.GetComponent<BoxCollider>();
            foreach (var other in boxes.Where(b => b != box && overlap(box, b))) {
                // Any overlap lifts the body onto the top of the other box, whichever side it
                // touched from, where Unity pushes bodies apart along the contact.
                rb.transform.position.y = other.transform.position.y + (other.size.y + box.size.y) / 2;
                rb.velocity.y = MathF.Max(rb.velocity.y, 0);
            }
        }
    }
}
