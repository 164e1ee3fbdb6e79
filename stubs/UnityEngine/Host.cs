// Stand-in for the Unity 4 engine: the host's part, its levels and its frame loop. Messages are
// sent by name through reflection, as the engine sends them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public static class Host {
        /// <summary>The levels by index, each with the builder that plays its scene's part.</summary>
        public static readonly List<(string name, Action build)> levels = new List<(string, Action)>();
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static int frameCount { get; private set; }
        /// <summary>Set once a quit goes through; the host stops after that frame.</summary>
        public static bool quit { get; private set; }

        internal static readonly List<GameObject> destroys = new List<GameObject>();
        internal static int pendingLoad = -1;
        internal static bool loading, quitAsked, quitCancelled;
        static readonly List<(MonoBehaviour owner, IEnumerator routine, float at)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
        static readonly HashSet<(SphereCollider, SphereCollider)> touching = new HashSet<(SphereCollider, SphereCollider)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static string shownGui;

        public static void Print(string line) { Console.WriteLine(line); }

        /// <summary>A game object kept out of the scene, for Instantiate to copy.</summary>
        public static GameObject Prefab(string name) {
            var prefab = new GameObject(name);
            objects.Remove(prefab);
            return prefab;
        }

        /// <summary>Removes every object, builds the level, then awakes what it built.</summary>
        public static void Load(int index) {
            foreach (var o in objects.ToList())
                Remove(o);
            routines.Clear();
            touching.Clear();
            quit = false;
            loading = true;
            levels[index].build();
            loading = false;
            Application.loadedLevel = index;
            Print("level " + index + " " + levels[index].name + " loaded");
            foreach (var component in All<Component>())
                Send(component, "Awake");
        }

        public static void Frame(IEnumerable<KeyCode> keys, Vector2? click, Vector2 mouse) {
            Input.Next(keys, click, mouse);
            if (Input.GetKeyDown(KeyCode.Escape))
                Screen.lockCursor = false;
            frameCount++;
            Time.time += Time.deltaTime;
            foreach (var behaviour in All<MonoBehaviour>().Where(b => !b.started)) {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            // FixedUpdate runs once every frame here; Unity runs it on its own 0.02 s step, so at
            // 60 frames a second some frames get none.
            SendAll("FixedUpdate");
            Step();
            SendAll("Update");
            // A coroutine started this frame that yields anything but a positive WaitForSeconds is
            // due now and resumes again in this same frame; Unity waits at least until the next
            // frame.
            foreach (var r in routines.ToList().Where(r => Time.time >= r.at)) {
                routines.Remove(r);
                if (r.owner)
                    Resume(r.owner, r.routine);
            }
            foreach (var camera in All<Camera>()) {
                SendTo(camera.gameObject, "OnPreCull");
                SendTo(camera.gameObject, "OnPreRender");
                camera.renderedReverted = GL.revertBackfacing;
                SendTo(camera.gameObject, "OnPostRender");
            }
            GUI.drawn.Clear();
            SendAll("OnGUI");
            string gui = string.Join(" ", GUI.drawn.Select(d => d.name));
            if (gui != shownGui)
                Print("gui: " + (shownGui = gui));
            foreach (var o in destroys.ToList())
                Remove(o);
            destroys.Clear();
            if (pendingLoad >= 0) {
                int index = pendingLoad;
                pendingLoad = -1;
                Load(index);
            }
            if (quitAsked) {
                quitAsked = quitCancelled = false;
                SendAll("OnApplicationQuit");
                quit = !quitCancelled;
                if (quit)
                    Print("quit");
            }
        }

        /// <summary>Bodies fall onto y = 0 and move by their velocity; overlapping spheres trigger.</summary>
        static void Step() {
            foreach (var body in All<Rigidbody>()) {
                // Every body falls and is held on a floor at y 0; Unity has no built-in floor.
                body.velocity.y -= 9.81f * Time.deltaTime;
                body.transform.position += body.velocity * Time.deltaTime;
                if (body.transform.position.y < 0) {
                    body.transform.position.y = 0;
                    body.velocity.y = 0;
                }
            }
            foreach (var particles in All<ParticleSystem>())
                particles.Step();
            var spheres = All<SphereCollider>();
            for (int i = 0; i < spheres.Count; i++)
                for (int j = i + 1; j < spheres.Count; j++) {
                    SphereCollider a = spheres[i], b = spheres[j];
                    bool overlap = Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius;
                    // Any two spheres trigger on overlap, with no Rigidbody or trigger flag
                    // needed, unlike Unity.
                    if (overlap ? !touching.Add((a, b)) : !touching.Remove((a, b)))
                        continue;
                    string message = overlap ? "OnTriggerEnter" : "OnTriggerExit";
                    SendTo(a.gameObject, message, b);
                    SendTo(b.gameObject, message, a);
                }
        }

        static List<T> All<T>() where T : Component {
            return objects.ToList().SelectMany(o => o.components.OfType<T>().ToList()).ToList();
        }

        static void SendAll(string message) {
            foreach (var behaviour in All<MonoBehaviour>().Where(b => b.started))
                Send(behaviour, message);
        }

        static void SendTo(GameObject o, string message, params object[] args) {
            foreach (var behaviour in o.components.OfType<MonoBehaviour>().ToList())
                Send(behaviour, message, args);
        }

        /// <summary>Calls the named method, public or not, if the component has one; an exception is printed.</summary>
        internal static object Send(Component component, string message, params object[] args) {
            var key = (component.GetType(), message);
            if (!methods.TryGetValue(key, out var method))
                methods[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try {
                return method?.Invoke(component, args);
            } catch (TargetInvocationException e) {
                Print("exception: " + e.InnerException);
                return null;
            }
        }

        /// <summary>Runs a coroutine to its next yield; a WaitForSeconds delays it by scaled time.</summary>
        internal static void Resume(MonoBehaviour owner, IEnumerator routine) {
            if (routine.MoveNext())
                routines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }

        static void Remove(GameObject o) {
            if (o.destroyed)
                return;
            foreach (var child in objects.Where(c => c.transform.parent == o.transform).ToList())
                Remove(child);
            foreach (var component in o.components) {
                Send(component, "OnDestroy");
                component.destroyed = true;
            }
            o.destroyed = true;
            objects.Remove(o);
        }
    }
}
