// Stands in for the Unity engine: the frame loop, one physics step a frame, and a text renderer in place of the screen.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        private const float step = 0.02f;
        private static int frame;
        private static Dictionary<GameObject, string> shown = new Dictionary<GameObject, string>();
        private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        // One frame with these keys held: FixedUpdate, physics, Update, a pending scene load, then what changed is printed.
        public static void Frame(params KeyCode[] keys)
        {
            Input.Hold(keys);
            // This stub runs exactly one fixed step of 0.02 per frame. Unity runs FixedUpdate zero
            // or more times a frame, depending on elapsed time.
            Send("FixedUpdate");
            Physics();
            Send("Update");
            SceneManager.Apply();
            Render();
            frame++;
        }

        // The old scene's objects go, with what was shown of them and the triggers they touched.
        internal static void Unload()
        {
            GameObject.all.Clear();
            shown.Clear();
            touching.Clear();
        }

        internal static void Send(string message)
        {
            foreach (GameObject o in GameObject.all.ToList())
            {
                if (o.visible)
                {
                    o.Send(message);
                }
            }
        }

        private static void Physics()
        {
            List<Component> components = GameObject.all.Where(o => o.visible).SelectMany(o => o.components).ToList();
            List<Collider2D> colliders = components.OfType<Collider2D>().ToList();

            foreach (Rigidbody2D body in components.OfType<Rigidbody2D>())
            {
                Collider2D box = body.GetComponent<Collider2D>();
                float bottom = box.Bottom;
                body.velocity.y -= 9.81f * step;
                body.transform.position += new Vector3(body.velocity.x * step, body.velocity.y * step, 0);

                // Lands on a solid box it was above before the step.
                foreach (Collider2D ground in colliders.Where(c => !c.isTrigger && c.gameObject != body.gameObject))
                {
                    if (box.Overlaps(ground) && bottom >= ground.Top - 0.01f)
                    {
                        Vector3 position = body.transform.position;
                        position.y = ground.Top + box.size.y / 2 - box.offset.y;
                        body.transform.position = position;
                        body.velocity.y = 0;
                    }
                }
            }

            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            foreach (Collider2D trigger in colliders.Where(c => c.isTrigger))
            {
                foreach (Collider2D other in colliders.Where(c => c != trigger && trigger.Overlaps(c)))
                {
                    now.Add((trigger, other));
                    // OnTriggerStay2D is sent on every overlapping frame, and no OnTriggerEnter2D
                    // is ever sent. Unity sends Enter on the first frame of contact.
                    trigger.gameObject.Send("OnTriggerStay2D", other);
                }
            }

            foreach ((Collider2D trigger, Collider2D other) in touching.Except(now))
            {
                trigger.gameObject.Send("OnTriggerExit2D", other);
            }
            touching = now;
        }

        private static void Render()
        {
            foreach (GameObject o in GameObject.all)
            {
                string now = o.visible ? o.transform.position + string.Concat(o.components.Select(c => c.State)) : "hidden";
                shown.TryGetValue(o, out string before);
                if (now != before && (before != null || o.visible))
                {
                    System.Console.WriteLine("[" + frame + "] " + o.name + " " + now);
                }
                shown[o] = now;
            }
        }
    }

    public enum KeyCode
    {
        Backspace,
        Return,
        UpArrow,
        DownArrow,
        RightArrow,
        LeftArrow,
        F
    }

    public static class Input
    {
        private static HashSet<KeyCode> held = new HashSet<KeyCode>();
        private static HashSet<KeyCode> before = new HashSet<KeyCode>();

        internal static void Hold(KeyCode[] keys)
        {
            before = held;
            held = new HashSet<KeyCode>(keys);
        }

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return held.Contains(key) && !before.Contains(key);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            System.Console.WriteLine(message);
        }
    }

    public static class Random
    {
        private static System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }
}
