// Stand-in for the game engine's scene manager (UnityEngine.SceneManagement) and its player loop:
// scenes by name and build index, the frame with its messages, coroutines and trigger contacts.
using System.Collections;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        internal class Routine
        {
            internal IEnumerator body;
            internal double due;
        }

        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static Scene active;
        static int next = -1;
        internal static bool building;
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        // Scenes take build indexes in the order they are added.
        internal static void Add(string name, Action build) => scenes.Add((name, build));

        /// <summary>
        /// A name that is not among the scenes gives -1, so nothing loads and nothing is written,
        /// unlike Unity, which logs an error.
        /// </summary>
        public static void LoadScene(string name) => next = scenes.FindIndex(s => s.name.Equals(name, StringComparison.OrdinalIgnoreCase));

        public static void LoadScene(int buildIndex) => next = buildIndex;

        public static Scene GetActiveScene() => active;

        // Every object active in the hierarchy, parents before their children.
        internal static IEnumerable<GameObject> Active() => roots.ToList().SelectMany(r => r.Tree()).Where(o => o.activeInHierarchy);

        internal static void Frame()
        {
            if (next >= 0) Switch();
            Time.time += Time.deltaTime;
            var live = Active().SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
            foreach (var b in live.Where(b => !b.started))
            {
                b.started = true;
                b.Send("Start");
            }
            foreach (var b in live.Where(b => b.enabled)) b.Send("Update");
            foreach (var r in routines.ToList())
                if (r.due <= Time.time + 1e-6 && routines.Contains(r)) Step(r);
            Touch();
            Input.down = KeyCode.None;
        }

        internal static void Step(Routine r)
        {
            try
            {
                if (r.body.MoveNext()) r.due = Time.time + ((r.body.Current as WaitForSeconds)?.seconds ?? 0);
                else routines.Remove(r);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                routines.Remove(r);
            }
        }

        static void Switch()
        {
            active = new Scene { name = scenes[next].name, buildIndex = next };
            next = -1;
            roots.Clear();
            routines.Clear();
            contacts.Clear();
            building = true;
            scenes[active.buildIndex].build();
            building = false;
            foreach (var root in roots.Where(r => r.activeSelf).ToList()) root.Wake();
        }

        // A trigger calls OnTriggerEnter once when another object's collider first overlaps it.
        static void Touch()
        {
            var colliders = Active().SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled).ToList();
            // No Rigidbody is needed and no OnTriggerExit or OnTriggerStay is sent, unlike Unity,
            // where a trigger event needs a rigidbody on one of the pair and leaving calls
            // OnTriggerExit.
            foreach (var trigger in colliders.Where(c => c.isTrigger))
                foreach (var other in colliders.Where(c => c.gameObject != trigger.gameObject))
                {
                    if (!trigger.Overlaps(other)) contacts.Remove((trigger, other));
                    else if (trigger.enabled && contacts.Add((trigger, other)))
                        foreach (var b in trigger.gameObject.components.OfType<MonoBehaviour>()) b.Send("OnTriggerEnter", other);
                }
        }
    }
}
