// Stand-in for the Unity engine (UnityEngine): plain state holders and the player loop; no rendering, sound or physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Base of everything the engine owns. A destroyed object compares equal to null and converts
    /// to false, as in Unity.
    /// </summary>
    public class Object
    {
        static int s_nextId;

        int m_instanceId = ++s_nextId;
        string m_name = "";
        internal bool m_destroyed;
        internal bool m_pendingDestroy;
        internal bool m_dontDestroyOnLoad;
        public virtual string name { get => m_name; set => m_name = value; }
        public override string ToString() => name + " (" + GetType().FullName + ")";

        #region Equality (a destroyed object is null)
        public static implicit operator bool(Object exists) => exists is not null && !exists.m_destroyed;

        public static bool operator ==(Object a, Object b)
        {
            if (a is null) return b is null || b.m_destroyed;
            if (b is null) return a.m_destroyed;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other)
        {
            if (other is Object o) return this == o;
            return other is null && m_destroyed;
        }

        public override int GetHashCode() => m_instanceId;
        #endregion

        #region Destroy
        public static void Destroy(Object obj) => Destroy(obj, 0f);

        /// <summary>Removes the object at the end of the frame, or after t seconds.</summary>
        public static void Destroy(Object obj, float t)
        {
            if (obj is null || obj.m_destroyed) return;
            if (t <= 0f) MarkPending(obj);
            Scene.destroys.Add(new PendingDestroy { obj = obj, due = Time.s_time + Math.Max(0f, t) });
        }

        public static void DontDestroyOnLoad(Object target)
        {
            if (target is not null) target.m_dontDestroyOnLoad = true;
        }

        static void MarkPending(Object obj)
        {
            obj.m_pendingDestroy = true;
            if (obj is GameObject go)
            {
                foreach (GameObject g in go.Subtree())
                {
                    g.m_pendingDestroy = true;
                }
            }
        }
        #endregion

        #region Find
        public static T FindObjectOfType<T>() where T : Object
        {
            T[] all = FindObjectsOfType<T>();
            return all.Length > 0 ? all[0] : null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var result = new List<T>();
            foreach (GameObject go in Scene.objects.ToArray())
            {
                if (!go.m_live) continue;
                if (go is T g) result.Add(g);
                foreach (Component c in go.m_components)
                {
                    if (c is T t) result.Add(t);
                }
            }
            return result.ToArray();
        }
        #endregion

        #region Instantiate
        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, false, Vector3.zero, Quaternion.identity);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent, false, Vector3.zero, Quaternion.identity);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Clone(original, null, true, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Clone(original, parent, true, position, rotation);

        /// <summary>Copy of a plain object (not a GameObject or a Component).</summary>
        internal virtual Object CloneObject()
        {
            var copy = (Object)MemberwiseClone();
            copy.m_instanceId = ++s_nextId;
            return copy;
        }

        static Object Clone(Object original, Transform parent, bool placed, Vector3 position, Quaternion rotation)
        {
            if (original is null || original.m_destroyed)
                throw new ArgumentException("The Object you want to instantiate is null.");
            if (parent is not null && parent.m_destroyed) parent = null;
            GameObject source = original as GameObject ?? (original as Component)?.m_gameObject;
            if (source is null)
            {
                Object copy = original.CloneObject();
                copy.name = original.name + "(Clone)";
                return copy;
            }

            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component from, Component to)>();
            GameObject root = CloneTree(source, null, map, pairs);
            root.m_building = true;
            foreach ((Component from, Component to) in pairs)
            {
                if (from is Transform ft)
                {
                    var tt = (Transform)to;
                    tt.m_localPosition = ft.m_localPosition;
                    tt.m_localRotation = ft.m_localRotation;
                    tt.m_localScale = ft.m_localScale;
                }
                if (from is Behaviour fb) ((Behaviour)to).m_enabled = fb.m_enabled;
                foreach (FieldInfo f in CopiedFields(from.GetType()))
                {
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
            root.name = source.name + "(Clone)";
            if (parent is not null) root.m_transform.SetParent(parent, false);
            if (placed)
            {
                root.m_transform.position = position;
                root.m_transform.rotation = rotation;
            }
            root.m_building = false;
            root.RefreshLive();
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            GameObject go = GameObject.CreateRaw(src.name, src.m_transform.GetType());
            go.m_activeSelf = src.m_activeSelf;
            go.tag = src.tag;
            go.layer = src.layer;
            map[src] = go;
            map[src.m_transform] = go.m_transform;
            pairs.Add((src.m_transform, go.m_transform));
            foreach (Component c in src.m_components)
            {
                if (c is Transform) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(copy);
                map[c] = copy;
                pairs.Add((c, copy));
            }
            if (parent is not null)
            {
                go.m_transform.m_parent = parent;
                parent.m_children.Add(go.m_transform);
            }
            foreach (Transform child in src.m_transform.m_children)
            {
                CloneTree(child.m_gameObject, go.m_transform, map, pairs);
            }
            return go;
        }

        static readonly Dictionary<Type, FieldInfo[]> s_fields = new Dictionary<Type, FieldInfo[]>();

        /// <summary>Instance fields of the type and its bases, down to (excluding) the engine's own bases.</summary>
        static FieldInfo[] CopiedFields(Type type)
        {
            if (s_fields.TryGetValue(type, out FieldInfo[] cached)) return cached;
            var list = new List<FieldInfo>();
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Transform); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(flags))
                {
                    // Every instance field is copied, private and non-serialized ones included,
                    // with only delegates skipped; Unity's Instantiate copies only serialized
                    // fields and leaves the rest as the constructor set them.
                    if (!typeof(Delegate).IsAssignableFrom(f.FieldType)) list.Add(f);
                }
            }
            return s_fields[type] = list.ToArray();
        }

        /// <summary>References into the copied tree point at the copies; lists and arrays are copied.</summary>
        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value is null) return null;
            if (value is Object o) return map.TryGetValue(o, out object copy) ? copy : o;
            Type type = value.GetType();
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                if (array.Rank == 1 && !type.GetElementType().IsValueType)
                {
                    for (int i = 0; i < copy.Length; i++)
                    {
                        copy.SetValue(Remap(copy.GetValue(i), map), i);
                    }
                }
                return copy;
            }
            if (type.IsGenericType)
            {
                Type def = type.GetGenericTypeDefinition();
                if (def == typeof(List<>))
                {
                    var list = (IList)Activator.CreateInstance(type);
                    foreach (object item in (IList)value)
                    {
                        list.Add(Remap(item, map));
                    }
                    return list;
                }
                // Dictionaries and hash sets become shallow copies here; Unity does not serialize
                // them, so its clone keeps only what the field initializer creates.
                if (def == typeof(Dictionary<,>) || def == typeof(HashSet<>)) return Activator.CreateInstance(type, value);
            }
            // Any other reference, such as an instance of a plain [Serializable] class, is shared
            // by original and copy here; Unity gives the copy its own instance.
            return value;
        }
        #endregion
    }
}
