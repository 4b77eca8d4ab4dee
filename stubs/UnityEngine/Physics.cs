// Stand-in for Unity (UnityEngine): a plain Physics2D of axis-aligned boxes, and the animation, sprite and audio
// components, which keep or print what they are told.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
    }

    // Every collider is a box of size around its position plus offset.
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;
        internal float X => transform.position.x + offset.x;
        internal float Y => transform.position.y + offset.y;
    }

    public class BoxCollider2D : Collider2D { }

    public class CapsuleCollider2D : Collider2D { }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        static List<Collider2D> Colliders() => Engine.Scene().SelectMany(t => t.go.GetComponents<Collider2D>()).Where(c => c.enabled).ToList();

        static bool Overlap(Collider2D a, Collider2D b, out float dx, out float dy)
        {
            dx = (a.size.x + b.size.x) / 2 - Math.Abs(a.X - b.X);
            dy = (a.size.y + b.size.y) / 2 - Math.Abs(a.Y - b.Y);
            return dx > 0 && dy > 0;
        }

        // Gravity and velocity move each body, solid colliders push it out the shorter way, and a collider that
        // starts to overlap a trigger sends OnTriggerEnter2D to the body's scripts.
        internal static void Step()
        {
            List<Collider2D> all = Colliders();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            foreach (Rigidbody2D body in Engine.Scene().SelectMany(t => t.go.GetComponents<Rigidbody2D>()).ToList())
            {
                body.velocity.y -= 9.81f * body.gravityScale * Time.fixedDeltaTime;
                body.transform.position += (Vector3)body.velocity * Time.fixedDeltaTime;
                List<Collider2D> own = all.Where(c => c.gameObject == body.gameObject).ToList();
                foreach (Collider2D c in own.Where(c => !c.isTrigger))
                    foreach (Collider2D other in all.Where(o => !o.isTrigger && o.gameObject != body.gameObject))
                        if (Overlap(c, other, out float dx, out float dy))
                            if (dx < dy)
                            {
                                body.transform.position += new Vector3(c.X < other.X ? -dx : dx, 0);
                                body.velocity.x = 0;
                            }
                            else
                            {
                                body.transform.position += new Vector3(0, c.Y < other.Y ? -dy : dy);
                                body.velocity.y = 0;
                            }
                foreach (Collider2D c in own)
                    foreach (Collider2D trigger in all.Where(o => o.isTrigger && o.gameObject != body.gameObject))
                        if (Overlap(c, trigger, out _, out _) && now.Add((c, trigger)) && !touching.Contains((c, trigger)))
                            foreach (MonoBehaviour script in body.gameObject.GetComponents<MonoBehaviour>().Where(s => s.isActiveAndEnabled))
                                Engine.Send(script, "OnTriggerEnter2D", trigger);
            }
            touching = now;
        }

        // The hit on the nearest enabled collider of those layers along the segment.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            RaycastHit2D best = default;
            foreach (Collider2D c in Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                float near = 0, far = distance;
                foreach ((float o, float d, float center, float half) in new[] { (origin.x, direction.x, c.X, c.size.x / 2), (origin.y, direction.y, c.Y, c.size.y / 2) })
                {
                    if (d == 0)
                    {
                        if (Math.Abs(o - center) > half) far = -1;
                        continue;
                    }
                    float t1 = (center - half - o) / d, t2 = (center + half - o) / d;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far && (!best || near < best.distance)) best = new RaycastHit2D { collider = c, distance = near };
            }
            return best;
        }
    }

    // Draws nothing: the animations are art that can't be had.
    public class Animator : Behaviour
    {
        public void SetBool(string name, bool value) { }
    }

    public class SpriteRenderer : Behaviour
    {
        public int sortingOrder;
    }

    public class AudioClip : Object { }

    // Plays nothing: prints a line naming each clip it plays, and one when stopped.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;

        /// <summary>
        /// With no clip set, this throws on clip.name. Unity's AudioSource.Play with a null clip
        /// plays nothing and does not throw.
        /// </summary>
        public void Play() => Console.WriteLine($"[audio] play {clip.name}" + (loop ? " (loop)" : ""));
        public void PlayOneShot(AudioClip oneShot) => Console.WriteLine($"[audio] play {oneShot.name}");
        public void Stop() => Console.WriteLine($"[audio] stop {clip?.name}".TrimEnd());
    }
}
