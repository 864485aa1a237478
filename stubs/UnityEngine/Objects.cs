// Stand-in for the Unity engine's objects, components and transform hierarchy: only the members
// that the game's scripts and the example call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        int id = ++lastId;
        string name_;

        public virtual string name { get { return name_; } set { name_ = value; } }

        public int GetInstanceID () { return id; }

        internal Object Copy ()
        {
            Object copy = (Object)MemberwiseClone();
            copy.id = ++lastId;
            return copy;
        }

        public static Object Instantiate (Object original)
        {
            Transform transform = ((GameObject)original).transform;
            return Instantiate(original, transform.position, transform.rotation);
        }

        // Copies a GameObject with its components and children into the running scene.
        public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = ((GameObject)original).Copy(null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Host.print("instantiate " + copy.name + " at " + position);
            foreach (GameObject obj in copy.Tree())
            {
                Host.Send(obj, "Awake");
            }
            return copy;
        }

        // The object goes at the frame's end.
        public static void Destroy (Object obj)
        {
            Host.destroyed.Add((GameObject)obj);
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject (string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.objects.Add(this);
        }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }

        // Awake runs at once, unless the scene is being built or the object is a prefab.
        public T AddComponent<T> () where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            if (!Host.building && Host.objects.Contains(this))
            {
                Host.Call(component, "Awake");
            }
            return component;
        }

        public T GetComponent<T> () where T : Component { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T> () where T : Component { return components.OfType<T>().ToArray(); }
        public Component GetComponent (string type) { return components.Find(c => c.GetType().Name == type); }
        public T GetComponentInChildren<T> () where T : Component { return Tree().Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null); }

        public static GameObject Find (string name) { return Host.objects.Find(o => o.name == name); }
        public static GameObject FindWithTag (string tag) { return Host.objects.Find(o => o.tag == tag); }
        public static GameObject[] FindGameObjectsWithTag (string tag) { return Host.objects.FindAll(o => o.tag == tag).ToArray(); }

        // This object and all its descendants, parents first.
        internal IEnumerable<GameObject> Tree ()
        {
            return new[] { this }.Concat(transform.Cast<Transform>().SelectMany(child => child.gameObject.Tree()));
        }

        internal GameObject Copy (Transform parent)
        {
            GameObject copy = new GameObject(parent == null ? name + "(Clone)" : name);
            copy.tag = tag;
            copy.layer = layer;
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            copy.transform.localScale = transform.localScale;
            foreach (Component component in components.Where(c => !(c is Transform)))
            {
                Component clone = (Component)component.Copy();
                clone.gameObject = copy;
                clone.Copied();
                copy.components.Add(clone);
            }
            foreach (Transform child in transform)
            {
                child.gameObject.Copy(copy.transform);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public Renderer renderer { get { return gameObject.renderer; } }
        public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
        public Animation animation { get { return gameObject.animation; } }

        public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T>(); }

        // Lets a copy made by Instantiate take its own copies of what it holds.
        internal virtual void Copied () { }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine (IEnumerator routine)
        {
            Host.StartCoroutine(this, routine);
        }
    }

    // Children follow their parent's position and rotation.
    public class Transform : Component, IEnumerable
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        Transform parent_;
        readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get { return parent_; }
            set
            {
                if (parent_ != null) parent_.children.Remove(this);
                parent_ = value;
                if (value != null) value.children.Add(this);
            }
        }

        public Vector3 position
        {
            get { return parent_ == null ? localPosition : parent_.position + parent_.rotation * localPosition; }
            set { localPosition = parent_ == null ? value : Quaternion.Inverse(parent_.rotation) * (value - parent_.position); }
        }

        public Quaternion rotation
        {
            get { return parent_ == null ? localRotation : parent_.rotation * localRotation; }
            set { localRotation = parent_ == null ? value : Quaternion.Inverse(parent_.rotation) * value; }
        }

        public Vector3 lossyScale { get { return parent_ == null ? localScale : Vector3.Scale(parent_.lossyScale, localScale); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public Transform Find (string name) { return children.Find(c => c.name == name); }
        public IEnumerator GetEnumerator () { return children.ToList().GetEnumerator(); }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds (float seconds) { this.seconds = seconds; }
    }

    public class HideInInspector : Attribute { }

    public class RequireComponent : Attribute
    {
        public RequireComponent (Type type) { }
    }
}
