// Stand-in for the Unity 4 engine: objects, components and behaviours, written from the calls
// that src/ makes, not from the engine's own code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public class Object {
        internal bool destroyed;
        public virtual string name { get; set; }

        // As in the engine, a destroyed object is false and equals null.
        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b) { return a ? ReferenceEquals(a, b) : !b; }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>Removes the game object, with its children, at the end of the frame.</summary>
        public static void Destroy(Object o) { Host.destroys.Add((GameObject)o); }

        /// <summary>Copies a game object with its components' fields into the scene.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
            var prefab = (GameObject)original;
            var copy = new GameObject(prefab.name + "(Clone)") { tag = prefab.tag, layer = prefab.layer };
            copy.transform.position = position;
            foreach (var component in prefab.components.Skip(1))
                copy.Add(component.Clone());
            return copy;
        }
    }

    public class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name) {
            this.name = name;
            Add(new Transform());
            Host.objects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

        public T AddComponent<T>() where T : Component, new() { return (T)Add(new T()); }

        /// <summary>Outside a level load, a component added to the scene is awoken at once.</summary>
        internal Component Add(Component component) {
            component.gameObject = this;
            components.Add(component);
            if (!Host.loading && Host.objects.Contains(this))
                Host.Send(component, "Awake");
            return component;
        }

        public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

        public T GetComponentInChildren<T>() where T : Component {
            return GetComponent<T>() ?? Host.objects.Where(o => o.transform.parent == transform)
                .Select(o => o.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } }
        public Transform transform { get { return gameObject.transform; } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }
        internal Component Clone() { return (Component)MemberwiseClone(); }
    }

    /// <summary>Position and Euler angles in degrees; a turn adds to the axis it names.</summary>
    public class Transform : Component {
        public Vector3 position;
        public Vector3 localEulerAngles;
        public Transform parent;

        public void Rotate(Vector3 axis, float angle) { localEulerAngles += axis * angle; }
        public void Rotate(float x, float y, float z) { localEulerAngles += new Vector3(x, y, z); }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour {
        internal bool started;

        /// <summary>Runs the named IEnumerator method at once to its first yield.</summary>
        public void StartCoroutine(string methodName) {
            Host.Resume(this, (IEnumerator)Host.Send(this, methodName));
        }
    }

    public class WaitForSeconds {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>Names the component in the editor's menu; the stand-in has no editor.</summary>
    public class AddComponentMenu : Attribute {
        public AddComponentMenu(string menuName) { }
    }
}
