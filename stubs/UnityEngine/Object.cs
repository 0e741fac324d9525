// Stand-in for Unity's UnityEngine.Object: Instantiate, Destroy and FindObjectOfType over the loaded scene.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class SerializeField : Attribute { }

    public class Object
    {
        public virtual string name { get; set; }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent = null)
        {
            var copies = new Dictionary<Object, Object>();
            GameObject copy = original.CopyTree(parent, copies);
            foreach (Object c in copies.Values)
            {
                if (c is Component component && !(c is Transform))
                    PointInto(component, copies);
            }
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.Awaken();
            return copy;
        }

        // A copied field that points into the copied hierarchy points at the copy; arrays are copied too.
        static void PointInto(Component component, Dictionary<Object, Object> copies)
        {
            for (Type t = component.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(component);
                    // Only arrays get a fresh copy here; a List field stays shared with the
                    // original, whereas Unity gives the copy its own serialized list.
                    if (value is Array array)
                    {
                        array = (Array)array.Clone();
                        for (int i = 0; i < array.Length; i++)
                            array.SetValue(Copied(array.GetValue(i), copies), i);
                        f.SetValue(component, array);
                    }
                    else if (value is Object)
                    {
                        f.SetValue(component, Copied(value, copies));
                    }
                }
            }
        }

        static object Copied(object value, Dictionary<Object, Object> copies)
        {
            return value is Object o && copies.TryGetValue(o, out Object copy) ? copy : value;
        }

        /// <summary>
        /// Takes only a GameObject, whereas Unity's Destroy accepts any Object, such as a
        /// component.
        /// </summary>
        public static void Destroy(GameObject obj, float t = 0f)
        {
            if (obj != null)
                SceneManager.Destroy(obj, t);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in SceneManager.All())
            {
                if (!go.activeInHierarchy) continue;
                T found = go.GetComponent<T>();
                if (found != null) return found;
            }
            return null;
        }
    }
}
