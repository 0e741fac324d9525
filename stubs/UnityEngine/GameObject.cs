// Stand-in for Unity's GameObject: a named, tagged node of the scene with its components.
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            SceneManager.roots.Add(this);
        }

        public bool activeInHierarchy =>
            activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only records the flag and, when it is set to true, runs pending Awake calls; Unity also
        /// calls OnEnable or OnDisable here.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value) Awaken();
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in SceneManager.All())
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (activeInHierarchy && c is MonoBehaviour mb) mb.Awaken();
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T found) return found;
            return default;
        }

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default;
            T found = GetComponent<T>();
            if (found != null) return found;
            foreach (Transform child in transform.children)
            {
                found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default;
        }

        // Awake, once, for every behaviour of this object and its children that is now active.
        internal void Awaken()
        {
            if (!activeInHierarchy) return;
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb) mb.Awaken();
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.Awaken();
        }

        // A message by name to every behaviour of this object, in the order they were added.
        internal void Message(string method, object arg = null)
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb && activeInHierarchy) mb.Call(method, arg);
        }

        internal GameObject CopyTree(Transform parent, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            copy.transform.SetParent(parent);
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            copies[this] = copy;
            copies[transform] = copy.transform;
            foreach (Component c in components)
            {
                if (c is Transform) continue;
                Component cc = c.Copy();
                cc.gameObject = copy;
                copy.components.Add(cc);
                copies[c] = cc;
            }
            foreach (Transform child in transform.children)
                child.gameObject.CopyTree(copy.transform, copies);
            return copy;
        }
    }
}
