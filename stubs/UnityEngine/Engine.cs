// Stand-in for the Unity engine: the frame loop, time and input. Engine, Input.SetAxisRaw and Input.PressKey are
// the host's API, not Unity's.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public double due;
        }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Routine> routines = new List<Routine>();
        internal static List<(MonoBehaviour owner, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        static Dictionary<(BoxCollider, BoxCollider), bool> contacts = new Dictionary<(BoxCollider, BoxCollider), bool>();
        internal static double time;
        static int frame;
        const double Slack = 1e-5;

        /// <summary>
        /// Unity steps physics on a fixed timestep and pushes overlapping bodies apart. Here, one
        /// Step moves each non-kinematic body by velocity × deltaTime and separates nothing.
        /// </summary>
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            time += deltaTime;
            frame++;
            Input.NextFrame();
            foreach (MonoBehaviour behaviour in Live<MonoBehaviour>().Where(b => b.enabled && !b.started))
            {
                behaviour.started = true;
                behaviour.Send("Start");
            }
            foreach (Rigidbody body in Live<Rigidbody>().Where(b => !b.isKinematic))
            {
                body.transform.position += body.velocity * deltaTime;
            }
            Contacts();
            foreach (MonoBehaviour behaviour in Live<MonoBehaviour>().Where(b => b.started))
            {
                if (behaviour.enabled)
                {
                    behaviour.Send("Update");
                }
            }
            foreach (var call in invokes.Where(c => c.due <= time + Slack).ToList())
            {
                invokes.Remove(call);
                call.owner.Send(call.method);
            }
            foreach (Routine routine in routines.Where(r => r.frame < frame && r.due <= time + Slack).ToList())
            {
                Resume(routine);
            }
            objects.RemoveAll(g => g.destroyed);
            routines.RemoveAll(r => r.owner.gameObject.destroyed);
            invokes.RemoveAll(c => c.owner.gameObject.destroyed);
        }

        public static void Clear()
        {
            objects.Clear();
            routines.Clear();
            invokes.Clear();
            contacts.Clear();
            Input.Clear();
            SceneManager.loaded = 0;
        }

        internal static void Resume(Routine routine)
        {
            if (!routine.body.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            routine.frame = frame;
            routine.due = time + ((routine.body.Current as WaitForSeconds)?.seconds ?? 0);
            if (!routines.Contains(routine))
            {
                routines.Add(routine);
            }
        }

        internal static List<T> Live<T>() => objects.Where(g => g.active).SelectMany(g => g.components.OfType<T>()).ToList();

        internal static List<BoxCollider> Boxes() => Live<BoxCollider>().Where(b => b.enabled).ToList();

        // Pairs of boxes that overlap, at least one of them with a Rigidbody, get enter and exit messages.
        static void Contacts()
        {
            List<BoxCollider> boxes = Boxes();
            var now = new Dictionary<(BoxCollider, BoxCollider), bool>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider a = boxes[i], b = boxes[j];
                    // Any Rigidbody qualifies here, kinematic or not; Unity sends no collision
                    // messages between a kinematic body and a static collider or another kinematic
                    // body.
                    if (a.gameObject != b.gameObject && (a.GetComponent<Rigidbody>() != null || b.GetComponent<Rigidbody>() != null)
                        && Physics.Sweep(a.transform.position + a.center, a.size / 2, Vector3.zero, b, out _, out _))
                    {
                        now[(a, b)] = contacts.TryGetValue((a, b), out bool trigger) ? trigger : a.isTrigger || b.isTrigger;
                    }
                }
            }
            var before = contacts;
            contacts = now;
            foreach (var pair in before.Keys.Except(now.Keys))
            {
                Touch(pair.Item1, pair.Item2, before[pair], "Exit");
            }
            foreach (var pair in now.Keys.Except(before.Keys))
            {
                Touch(pair.Item1, pair.Item2, now[pair], "Enter");
            }
        }

        static void Touch(BoxCollider a, BoxCollider b, bool trigger, string phase)
        {
            Send(a.gameObject, phase, trigger, b);
            Send(b.gameObject, phase, trigger, a);
        }

        static void Send(GameObject target, string phase, bool trigger, BoxCollider other)
        {
            object argument = trigger ? other : new Collision { gameObject = other.gameObject };
            foreach (MonoBehaviour behaviour in target.components.OfType<MonoBehaviour>().ToList())
            {
                behaviour.Send((trigger ? "OnTrigger" : "OnCollision") + phase, argument);
            }
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>
    /// Only three keys exist here; Unity's enum has many more, with other numeric values.
    /// </summary>
    public enum KeyCode
    {
        Alpha1,
        X,
        Z
    }

    public static class Input
    {
        static Dictionary<string, float> axes = new Dictionary<string, float>();
        static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

        /// <summary>
        /// An axis that was never set reads 0 here; Unity throws for an axis missing from its input
        /// settings.
        /// </summary>
        public static float GetAxisRaw(string axisName) => axes.GetValueOrDefault(axisName);

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        public static void SetAxisRaw(string axisName, float value) => axes[axisName] = value;

        public static void PressKey(KeyCode key) => pressed.Add(key);

        internal static void NextFrame()
        {
            down = pressed;
            pressed = new HashSet<KeyCode>();
        }

        internal static void Clear()
        {
            axes.Clear();
            pressed.Clear();
            down.Clear();
        }
    }
}
