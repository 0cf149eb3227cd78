// Stand-in for the engine's object copying behind Object.Instantiate: copies a whole hierarchy with its components and the fields the engine would serialize, and points references inside the copy at the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

// The engine's [Serializable]/[NonSerialized] rules read the same metadata flags as the obsolete formatter.
#pragma warning disable SYSLIB0050

namespace UnityEngine
{
    internal static class ObjectCloner
    {
        const BindingFlags Fields = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        const int MaxDepth = 10;
        static readonly object Skip = new object();
        static readonly Dictionary<Type, FieldInfo[]> s_FieldCache = new Dictionary<Type, FieldInfo[]>();

        // The copy placed at a world position and rotation (under parent when given).
        internal static Object Clone(Object original, Vector3 position, Quaternion rotation, Transform parent)
        {
            return Clone(original, parent, true, true, position, rotation);
        }

        internal static Object Clone(Object original, Transform parent, bool worldPositionStays)
        {
            return Clone(original, parent, worldPositionStays, false, Vector3.zero, Quaternion.identity);
        }

        static Object Clone(Object original, Transform parent, bool worldPositionStays, bool place, Vector3 position, Quaternion rotation)
        {
            if ((object)original == null)
                throw new ArgumentException("The Object you want to instantiate is null.");
            if (original.m_Destroyed)
                throw new MissingReferenceException("The object of type '" + original.GetType().Name + "' has been destroyed but you are still trying to access it.");
            GameObject go = original as GameObject;
            Component component = original as Component;
            if ((object)go == null && (object)component == null)
                return CloneAsset(original);
            GameObject source = go ?? component.m_GameObject;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CloneHierarchy(source, parent, worldPositionStays, map, place, position, rotation);
            if ((object)go != null)
                return copy;
            object mapped;
            return map.TryGetValue(component, out mapped) ? (Object)mapped : null;
        }

        static GameObject CloneHierarchy(GameObject source, Transform parent, bool worldPositionStays, Dictionary<object, object> map, bool place, Vector3 position, Quaternion rotation)
        {
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root = CloneNode(source, map, pairs);
            root.m_Name = source.m_Name + "(Clone)";
            foreach (KeyValuePair<Component, Component> pair in pairs)
            {
                CopyFields(pair.Key, pair.Value, map);
                Behaviour b = pair.Key as Behaviour;
                if ((object)b != null)
                    ((Behaviour)pair.Value).m_Enabled = b.m_Enabled;
            }
            Transform rt = root.m_Transform;
            if ((object)parent != null)
            {
                Transform.WorldState world = source.m_Transform.CaptureWorld();
                rt.m_Parent = parent;
                parent.m_Children.Add(rt);
                if (worldPositionStays)
                    rt.RestoreWorld(world);
            }
            else
            {
                Transform.WorldState world = source.m_Transform.CaptureWorld();
                SceneManagement.SceneManager.AddRoot(SceneManagement.SceneManager.ActiveSceneData, root);
                rt.RestoreWorld(world);
            }
            if (place)
            {
                rt.position = position;
                rt.rotation = rotation;
            }
            Activate(root);
            return root;
        }

        // Awake and OnEnable, depth first, for the parts of the copy that are active.
        internal static void Activate(GameObject root)
        {
            List<GameObject> nodes = new List<GameObject>();
            root.CollectHierarchy(nodes);
            foreach (GameObject node in nodes)
                if (!node.m_Destroyed && node.activeInHierarchy)
                    node.OnBecameActive();
        }

        static GameObject CloneNode(GameObject source, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject copy = new GameObject(source.m_Name, true);
            copy.m_Tag = source.m_Tag;
            copy.m_Layer = source.m_Layer;
            copy.m_ActiveSelf = source.m_ActiveSelf;
            copy.hideFlags = source.hideFlags;
            map[source] = copy;
            map[source.m_Transform] = copy.m_Transform;
            pairs.Add(new KeyValuePair<Component, Component>(source.m_Transform, copy.m_Transform));
            foreach (Component c in source.m_Components.ToArray())
            {
                if (c.m_Destroyed || c is Transform)
                    continue;
                Component nc = (Component)NewInstance(c.GetType());
                copy.AddClonedComponent(nc);
                map[c] = nc;
                pairs.Add(new KeyValuePair<Component, Component>(c, nc));
            }
            foreach (Transform child in source.m_Transform.m_Children.ToArray())
            {
                GameObject childCopy = CloneNode(child.m_GameObject, map, pairs);
                childCopy.m_Transform.m_Parent = copy.m_Transform;
                copy.m_Transform.m_Children.Add(childCopy.m_Transform);
            }
            return copy;
        }

        static Object CloneAsset(Object original)
        {
            Object copy = (Object)NewInstance(original.GetType());
            CopyFields(original, copy, new Dictionary<object, object>(ReferenceEqualityComparer.Instance));
            copy.m_Name = original.m_Name + "(Clone)";
            copy.hideFlags = original.hideFlags;
            if (copy is ScriptableObject)
                EngineLoop.RegisterOther(copy);
            return copy;
        }

        static object NewInstance(Type type)
        {
            return AssetFiles.NewObject(type);
        }

        static bool IsMarkedSerializable(Type t)
        {
            return (t.Attributes & TypeAttributes.Serializable) != 0;
        }

        static bool IsStandIn(Type t)
        {
            return t.Assembly == typeof(Object).Assembly;
        }

        static FieldInfo[] FieldsOf(Type t)
        {
            FieldInfo[] fields;
            lock (s_FieldCache)
            {
                if (s_FieldCache.TryGetValue(t, out fields))
                    return fields;
            }
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type c = t; c != null && c != typeof(Object) && c != typeof(object); c = c.BaseType)
            {
                bool standIn = IsStandIn(c);
                foreach (FieldInfo f in c.GetFields(Fields))
                {
                    if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsLiteral || typeof(Delegate).IsAssignableFrom(f.FieldType))
                        continue;
                    if (!standIn)
                    {
                        if (f.IsInitOnly)
                            continue;
                        if (!f.IsPublic && f.GetCustomAttribute(typeof(SerializeField)) == null)
                            continue;
                        if (!IsSerializable(f.FieldType, 0))
                            continue;
                    }
                    list.Add(f);
                }
            }
            fields = list.ToArray();
            lock (s_FieldCache)
            {
                s_FieldCache[t] = fields;
            }
            return fields;
        }

        // The engine's rule for the field types it serializes.
        static bool IsSerializable(Type t, int depth)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
                return true;
            if (t.IsArray)
                return t.GetArrayRank() == 1 && depth == 0 && IsSerializable(t.GetElementType(), depth + 1);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                return depth == 0 && IsSerializable(t.GetGenericArguments()[0], depth + 1);
            if (t.IsValueType)
                return IsStandIn(t) || IsMarkedSerializable(t);
            if (t.IsAbstract || t.IsInterface || typeof(Delegate).IsAssignableFrom(t) || t == typeof(object))
                return false;
            return IsMarkedSerializable(t) && t.Assembly != typeof(object).Assembly;
        }

        static void CopyFields(object source, object target, Dictionary<object, object> map)
        {
            CopyFields(source, target, map, 0);
            FillEmptyLists(target);
        }

        // The engine gives a script's serialized list or array field that its scene or prefab sets to nothing an empty one,
        // and a serialized string an empty string.
        internal static void FillEmptyLists(object target)
        {
            // Unity also gives a null field of a [Serializable] class type a new instance; this
            // stub fills only strings, lists and arrays, so such a field stays null in the clone.
            foreach (FieldInfo f in FieldsOf(target.GetType()))
                if (!IsStandIn(f.DeclaringType) && f.GetValue(target) == null && f.FieldType == typeof(string))
                    f.SetValue(target, string.Empty);
                else if (!IsStandIn(f.DeclaringType) && f.GetValue(target) == null && (f.FieldType.IsArray || f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)))
                    f.SetValue(target, f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : Activator.CreateInstance(f.FieldType));
        }

        static void CopyFields(object source, object target, Dictionary<object, object> map, int depth)
        {
            foreach (FieldInfo f in FieldsOf(source.GetType()))
            {
                object value = CopyValue(f.GetValue(source), map, IsStandIn(f.DeclaringType), depth);
                if (!ReferenceEquals(value, Skip))
                    f.SetValue(target, value);
            }
        }

        static object CopyValue(object value, Dictionary<object, object> map, bool standIn, int depth)
        {
            if (value == null)
                return null;
            Object obj = value as Object;
            if ((object)obj != null)
            {
                object mapped;
                return map.TryGetValue(obj, out mapped) ? mapped : obj;
            }
            Type t = value.GetType();
            // Structs come back as a boxed copy with no recursion, unlike Unity. Reference fields
            // inside a serializable struct (lists, class objects, references into the hierarchy)
            // still point at the original's.
            if (t.IsPrimitive || t.IsEnum || t.IsValueType || value is string)
                return value;
            if (value is Delegate)
                return Skip;
            if (depth >= MaxDepth)
                return Skip;
            Type elementType = t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
            if (elementType != null && typeof(Delegate).IsAssignableFrom(elementType))
                return Skip;
            Array array = value as Array;
            if (array != null)
            {
                if (array.Rank != 1)
                    return standIn ? array.Clone() : Skip;
                Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    object v = CopyValue(array.GetValue(i), map, standIn, depth + 1);
                    if (!ReferenceEquals(v, Skip))
                        copy.SetValue(v, i);
                }
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)value;
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object item in list)
                {
                    object v = CopyValue(item, map, standIn, depth + 1);
                    copy.Add(ReferenceEquals(v, Skip) ? null : v);
                }
                return copy;
            }
            if (IsStandIn(t) || (IsMarkedSerializable(t) && t.Assembly != typeof(object).Assembly && !t.IsAbstract))
            {
                object copy = NewInstance(t);
                CopyFields(value, copy, map, depth + 1);
                return copy;
            }
            return Skip;
        }
    }
}
