// Stand-in for UnityEngine.Object and GameObject (no Unity here): names, destroyed objects that
// compare equal to null, Instantiate that clones a whole tree, active state and components.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using EngineStandIn;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return o != null;
        }

        internal Object ShallowCopy()
        {
            return (Object)MemberwiseClone();
        }

        public static Object Instantiate(Object original)
        {
            if (original is GameObject)
            {
                return GameObject.CloneTree((GameObject)original);
            }
            if (original is Component)
            {
                Component c = (Component)original;
                GameObject copy = GameObject.CloneTree(c.gameObject);
                return copy.FindCopyOf(c);
            }
            return original.ShallowCopy();
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // The clone is built and woken before position and rotation are set, so Awake and
            // OnEnable see the original's transform; Unity applies the given position and rotation
            // before Awake runs.
            Object copy = Instantiate(original);
            Transform t = copy is GameObject ? ((GameObject)copy).transform : copy is Component ? ((Component)copy).transform : null;
            if (t != null)
            {
                t.position = position;
                t.rotation = rotation;
            }
            return copy;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Instantiate((Object)original, position, rotation);
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if ((object)obj == null)
            {
                return;
            }
            // Outside a frame and with no delay, this destroys at once; Unity always defers
            // Destroy until after the current Update loop.
            if (Host.inFrame || t > 0f)
            {
                Host.pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
            }
            else
            {
                DestroyImmediate(obj);
            }
        }

        public static void DestroyImmediate(Object obj)
        {
            if ((object)obj == null || obj.destroyed)
            {
                return;
            }
            if (obj is GameObject)
            {
                ((GameObject)obj).DestroyTree();
            }
            else if (obj is Component)
            {
                ((Component)obj).gameObject.RemoveComponent((Component)obj);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj is Component ? ((Component)obj).gameObject : obj as GameObject;
            go.transform.root.gameObject.keep = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            T[] all = FindObjectsOfType<T>();
            return all.Length > 0 ? all[0] : null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject go in Host.objects.ToArray())
            {
                if (go.isAsset || go.destroyed || !go.activeInHierarchy)
                {
                    continue;
                }
                // Only components are matched, so FindObjectsOfType<GameObject>() always returns
                // an empty array here, while Unity returns the active GameObjects.
                foreach (Component c in go.components)
                {
                    if (c is T)
                    {
                        found.Add((T)(object)c);
                    }
                }
            }
            return found.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool isAsset;
        internal bool keep;
        bool active = true;

        /// <summary>
        /// A plain field with no check; Unity's tag setter throws when the tag is not defined in
        /// the project.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            Transform t = new Transform();
            t.gameObject = this;
            components.Add(t);
            Host.objects.Add(this);
        }

        GameObject(bool unregistered)
        {
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get
            {
                Transform parent = transform.parent;
                return active && (parent == null || parent.gameObject.activeInHierarchy);
            }
        }

        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            List<GameObject> tree = Tree();
            List<bool> before = tree.ConvertAll(go => go.activeInHierarchy);
            active = value;
            for (int i = 0; i < tree.Count; i++)
            {
                if (tree[i].activeInHierarchy != before[i])
                {
                    tree[i].ActivationChanged(!before[i]);
                }
            }
        }

        internal List<GameObject> Tree()
        {
            List<GameObject> tree = new List<GameObject>();
            tree.Add(this);
            for (int i = 0; i < tree.Count; i++)
            {
                foreach (Transform child in tree[i].transform.children)
                {
                    tree.Add(child.gameObject);
                }
            }
            return tree;
        }

        void ActivationChanged(bool nowActive)
        {
            if (isAsset)
            {
                return;
            }
            foreach (Component c in components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null)
                {
                    continue;
                }
                if (nowActive)
                {
                    mb.Wake();
                }
                else if (mb.enabled && mb.awoken)
                {
                    Host.Call(mb, "OnDisable");
                }
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            if (type.Namespace == "UnityEngine.UI" && !(transform is RectTransform))
            {
                transform.ReplaceWith(new RectTransform());
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour && activeInHierarchy && !isAsset)
            {
                ((MonoBehaviour)c).Wake();
            }
            return c;
        }

        internal void RemoveComponent(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && mb.awoken && !isAsset)
            {
                if (mb.enabled && activeInHierarchy)
                {
                    Host.Call(mb, "OnDisable");
                }
                Host.Call(mb, "OnDestroy");
            }
            components.Remove(c);
            c.destroyed = true;
        }

        internal void DestroyTree()
        {
            List<GameObject> tree = Tree();
            if (transform.parent != null)
            {
                transform.parent.children.Remove(transform);
            }
            foreach (GameObject go in tree)
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour)
                    {
                        go.RemoveComponent(c);
                    }
                }
            }
            foreach (GameObject go in tree)
            {
                foreach (Component c in go.components)
                {
                    c.destroyed = true;
                }
                go.destroyed = true;
                Host.objects.Remove(go);
            }
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T)
                {
                    return (T)(object)c;
                }
            }
            return default(T);
        }

        public Component GetComponent(string type)
        {
            return components.Find(c => IsOfTypeName(c, type));
        }

        internal static bool IsOfTypeName(Component c, string type)
        {
            for (Type t = c.GetType(); t != null; t = t.BaseType)
            {
                if (t.Name == type)
                {
                    return true;
                }
            }
            return false;
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
            {
                if (c is T)
                {
                    found.Add((T)(object)c);
                }
            }
            return found.ToArray();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            foreach (Component c in ComponentsInChildren(includeInactive))
            {
                if (c is T)
                {
                    found.Add((T)(object)c);
                }
            }
            return found.ToArray();
        }

        internal List<Component> ComponentsInChildren(bool includeInactive)
        {
            List<Component> found = new List<Component>();
            if (includeInactive || activeInHierarchy)
            {
                found.AddRange(components);
                foreach (Transform child in transform.children)
                {
                    found.AddRange(child.gameObject.ComponentsInChildren(includeInactive));
                }
            }
            return found;
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options);
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour && !c.destroyed)
                {
                    received |= Host.Call(c, methodName, value, true);
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        public static GameObject Find(string name)
        {
            // Compares the whole name exactly; Unity's GameObject.Find also treats a name
            // containing '/' as a path through the hierarchy.
            return Host.objects.Find(go => !go.isAsset && go.name == name && go.activeInHierarchy);
        }

        internal static GameObject CloneTree(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = original.CopyInto(null, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Value is Component && !(pair.Value is Transform))
                {
                    Remap(pair.Value, map);
                }
            }
            copy.name = original.name + "(Clone)";
            if (copy.activeInHierarchy)
            {
                foreach (GameObject go in copy.Tree())
                {
                    if (go.activeInHierarchy)
                    {
                        go.ActivationChanged(true);
                    }
                }
            }
            return copy;
        }

        GameObject CopyInto(Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(true);
            copy.name = name;
            copy.tag = tag;
            copy.layer = layer;
            copy.active = active;
            Host.objects.Add(copy);
            map[this] = copy;
            foreach (Component c in components)
            {
                // Every instance field, public or private, is carried over by the member-wise copy
                // and then remapped; Unity's Instantiate copies only serialized fields, so other
                // fields start at their initial values there.
                Component cc = (Component)c.ShallowCopy();
                cc.gameObject = copy;
                MonoBehaviour mb = cc as MonoBehaviour;
                if (mb != null)
                {
                    mb.awoken = false;
                    mb.started = false;
                }
                copy.components.Add(cc);
                map[c] = cc;
            }
            Transform t = copy.transform;
            t.children = new List<Transform>();
            t.parentTransform = parent;
            if (parent != null)
            {
                parent.children.Add(t);
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.CopyInto(t, map);
            }
            return copy;
        }

        static void Remap(Object target, Dictionary<Object, Object> map)
        {
            for (Type type = target.GetType(); type != typeof(Component) && type != typeof(Behaviour) && type != typeof(MonoBehaviour); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    field.SetValue(target, RemapValue(field.GetValue(target), map));
                }
            }
        }

        static object RemapValue(object value, Dictionary<Object, Object> map)
        {
            Object o = value as Object;
            if ((object)o != null)
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : value;
            }
            if (value is Array)
            {
                Array array = (Array)((Array)value).Clone();
                for (int i = 0; i < array.Length; i++)
                {
                    array.SetValue(RemapValue(array.GetValue(i), map), i);
                }
                return array;
            }
            if (value is IList && value.GetType().IsGenericType)
            {
                IList list = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in (IList)value)
                {
                    list.Add(RemapValue(item, map));
                }
                return list;
            }
            return value;
        }

        internal Component FindCopyOf(Component original)
        {
            GameObject source = original.gameObject;
            int index = source.components.IndexOf(original);
            return components[index];
        }
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }
}
