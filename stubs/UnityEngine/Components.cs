// A plain stand-in for the Unity engine, written to run these scripts outside Unity: animator, audio, sprites, camera and plain 2D physics.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        public int shortNameHash { get; internal set; }
        public float normalizedTime { get; internal set; }
    }

    // No clips run: parameters are kept, and the current state is what Play last set.
    public class Animator : Behaviour
    {
        Dictionary<string, bool> parameters = new Dictionary<string, bool>();
        AnimatorStateInfo state;

        internal override void AfterCopy() { parameters = new Dictionary<string, bool>(parameters); }

        public static int StringToHash(string name)
        {
            unchecked
            {
                int hash = (int)2166136261;
                foreach (char c in name)
                    hash = (hash ^ c) * 16777619;
                return hash;
            }
        }

        public bool isInitialized => isActiveAndEnabled;
        public void SetTrigger(string name) { parameters[name] = true; }
        public void ResetTrigger(string name) { parameters[name] = false; }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) => parameters.TryGetValue(name, out bool value) && value;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => state;
        public void Play(string stateName) => Play(stateName, 0, 0f);
        public void Play(string stateName, int layer, float normalizedTime) { state = new AnimatorStateInfo { shortNameHash = StringToHash(stateName), normalizedTime = normalizedTime }; }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    // No sound is made: a source only knows whether it was told to play.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public bool playOnAwake = true;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Sprite : Object
    {
        internal Vector2 size;
        public Sprite(string name, float width = 100f, float height = 100f) { this.name = name; size = new Vector2(width, height); }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = new Color(1f, 1f, 1f, 1f);
    }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[2];
        float startWidth, endWidth;
        internal override void AfterCopy() { positions = (Vector3[])positions.Clone(); }
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
    }

    // Screen units are world units here.
    public class Camera : Behaviour
    {
        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public abstract class Collider2D : Behaviour
    {
        internal abstract Vector2 Min { get; }
        internal abstract Vector2 Max { get; }
    }

    // An axis-aligned box around the transform, scaled.
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
        public Vector2 offset;
        Vector2 Center => transform.position + Vector3.Scale(offset, transform.lossyScale);
        Vector2 Half => new Vector2(Math.Abs(size.x * transform.lossyScale.x) / 2, Math.Abs(size.y * transform.lossyScale.y) / 2);
        internal override Vector2 Min => Center - Half;
        internal override Vector2 Max => Center + Half;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Transform transform => collider.transform;
        public float distance { get; internal set; }
    }

    public static class Physics2D
    {
        internal static IEnumerable<Collider2D> Colliders => Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled);

        internal static bool Overlap(Collider2D a, Collider2D b) =>
            a.Min.x <= b.Max.x && b.Min.x <= a.Max.x && a.Min.y <= b.Max.y && b.Min.y <= a.Max.y;

        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance)
        {
            List<RaycastHit2D> hits = new List<RaycastHit2D>();
            foreach (Collider2D collider in Colliders)
            {
                float enter = 0f, exit = distance;
                if (Slab(origin.x, direction.x, collider.Min.x, collider.Max.x, ref enter, ref exit) &&
                    Slab(origin.y, direction.y, collider.Min.y, collider.Max.y, ref enter, ref exit))
                    hits.Add(new RaycastHit2D { collider = collider, distance = enter });
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }

        static bool Slab(float start, float direction, float min, float max, ref float enter, ref float exit)
        {
            if (Math.Abs(direction) < 1e-6f)
                return start >= min && start <= max;
            float t1 = (min - start) / direction, t2 = (max - start) / direction;
            enter = Math.Max(enter, Math.Min(t1, t2));
            exit = Math.Min(exit, Math.Max(t1, t2));
            return enter <= exit;
        }
    }
}
