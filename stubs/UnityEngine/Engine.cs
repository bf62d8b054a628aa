// Stand-in for the Unity engine: the scene and its frames, which the host runs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> roots = new List<GameObject>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        // an empty scene
        public static void Clear()
        {
            roots.Clear();
            touching.Clear();
            Input.Clear();
        }

        // every object active in the hierarchy, each parent before its children
        public static List<GameObject> Active()
        {
            var active = new List<GameObject>();
            foreach (GameObject root in roots) AddActive(root, active);
            return active;
        }

        static void AddActive(GameObject gameObject, List<GameObject> active)
        {
            if (!gameObject.activeSelf) return;
            active.Add(gameObject);
            foreach (Transform child in gameObject.transform) AddActive(child.gameObject, active);
        }

        static List<T> ActiveComponents<T>() => Active().SelectMany(g => g.components.OfType<T>()).ToList();

        /// <summary>
        /// Unlike Unity, no Awake or OnEnable is ever sent, and FixedUpdate runs exactly once
        /// before each Update rather than on its own fixed timestep.
        /// </summary>
        public static void Frame()
        {
            var scripts = ActiveComponents<MonoBehaviour>();
            foreach (MonoBehaviour script in scripts)
            {
                if (!Live(script) || script.started) continue;
                script.started = true;
                Send(script, "Start");
            }
            foreach (string message in new[] { "FixedUpdate", "Update" })
                foreach (MonoBehaviour script in scripts)
                    if (Live(script) && script.started) Send(script, message);
            Triggers();
            foreach (AudioSource source in ActiveComponents<AudioSource>()) source.Advance(Time.deltaTime);
            Input.EndFrame();
        }

        static bool Live(Behaviour behaviour) => behaviour != null && behaviour.enabled && behaviour.gameObject.activeInHierarchy;

        // each collider is a 1x1 box round its object's position
        static void Triggers()
        {
            var colliders = ActiveComponents<Collider2D>();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Vector3 distance = a.transform.position - b.transform.position;
                    // Unity raises OnTriggerEnter2D only when one of the pair is a trigger and a
                    // Rigidbody2D is involved; here any two live colliders closer than 1 on both
                    // axes do.
                    if (!Live(a) || !Live(b) || Mathf.Abs(distance.x) >= 1 || Mathf.Abs(distance.y) >= 1) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    Enter(a, b);
                    Enter(b, a);
                }
            }
            touching = now;
        }

        static void Enter(Collider2D collider, Collider2D other)
        {
            foreach (MonoBehaviour script in collider.gameObject.components.OfType<MonoBehaviour>().ToList())
                if (Live(script)) Send(script, "OnTriggerEnter2D", other);
        }

        // messages reach private methods by name; a script without the method is passed over
        static void Send(MonoBehaviour script, string message, params object[] args)
        {
            MethodInfo method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null) Try(() => method.Invoke(script, args));
        }

        // an error in a script is logged, and the frame goes on
        internal static void Try(Action call)
        {
            try
            {
                call();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine((e as TargetInvocationException)?.InnerException ?? e);
            }
        }
    }
}
