// Stand-in for the Unity engine, which does not run here: the scene's objects, their components and
// the transform hierarchy, with only the members that the game's scripts and play/ call.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // A live copy of a GameObject, with copies of its components and their field values.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var source = (GameObject)original;
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            copy.SetActive(source.activeSelf);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (var component in source.components)
                copy.Attach(component.Copy());
            return copy;
        }

        // Deferred to the end of the frame, as Unity does.
        public static void Destroy(Object obj) => Engine.doomed.Add(obj);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal List<Component> components = new List<Component>();

        // A new GameObject belongs to the scene; Engine.New_Prefab makes one that is only copied.
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        // An active object of the scene.
        public static GameObject FindWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);

        internal void Destroy_Now()
        {
            foreach (var child in transform.children.ToList())
                child.gameObject.Destroy_Now();
            transform.parent = null;
            Engine.objects.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component Copy() => (Component)MemberwiseClone();
    }

    public class MonoBehaviour : Component
    {
        // Calls this script's own method by name, first after time seconds, then every repeatRate seconds.
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.Repeat(this, methodName, time, repeatRate);
    }

    // Children keep their place relative to their parent; scale is the object's own and is not
    // passed on to children.
    public class Transform : Component
    {
        Vector3 local_position;
        Quaternion local_rotation = Quaternion.identity;
        Transform _parent;
        internal List<Transform> children = new List<Transform>();

        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

        public Vector3 position
        {
            get => _parent == null ? local_position : _parent.position + _parent.rotation * local_position;
            set => local_position = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position);
        }

        public Quaternion rotation
        {
            get => _parent == null ? local_rotation : _parent.rotation * local_rotation;
            set => local_rotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
        }

        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 eulerAngles => rotation.eulerAngles;

        // Setting it keeps the world position and rotation.
        public Transform parent
        {
            get => _parent;
            set
            {
                Vector3 _pos = position;
                Quaternion _rot = rotation;
                _parent?.children.Remove(this);
                _parent = value;
                _parent?.children.Add(this);
                position = _pos;
                rotation = _rot;
            }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public void Translate(Vector3 translation, Space relativeTo = Space.Self) =>
            position += relativeTo == Space.World ? translation : rotation * translation;
    }
}
