// Stand-in of the game engine: Instantiate copies a whole hierarchy and points references inside it
// at the copy's counterparts.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    static class Cloner
    {
        internal static Object Clone(Object original)
        {
            GameObject source = original is Component c ? c.gameObject : (GameObject)original;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            Engine.Refresh(copy);
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            copy.tag = source.tag;
            if (!source.activeSelf) copy.SetActive(false);
            Transform t = copy.transform, s = source.transform;
            if (parent != null) t.SetParentLocal(parent);
            t.localPosition = s.localPosition;
            t.localRotation = s.localRotation;
            t.localScale = s.localScale;
            map[source] = copy;
            map[s] = t;
            foreach (Component component in source.components)
                if (!(component is Transform)) map[component] = copy.Attach(component.GetType());
            foreach (Transform child in s.children) CopyTree(child.gameObject, t, map);
            return copy;
        }

        static bool IsEngineType(Type t) { return t.Namespace != null && t.Namespace.StartsWith("UnityEngine"); }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute))) continue;
                    // The project's scripts keep what the inspector holds (public fields); their
                    // private fields start from their initializers.
                    if (!IsEngineType(t) && !f.IsPublic) continue;
                    // Private fields that a project script marks [SerializeField] are skipped
                    // here, unlike Unity, whose Instantiate copies them.
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is Array a)
            {
                Array copy = (Array)a.Clone();
                if (a.Rank == 1) for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
                return copy;
            }
            if (value != null && value.GetType().IsValueType && !value.GetType().IsPrimitive && !value.GetType().IsEnum && !IsEngineType(value.GetType()))
            {
                object boxed = value;
                foreach (FieldInfo f in value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    f.SetValue(boxed, Remap(f.GetValue(boxed), map));
                return boxed;
            }
            // A List or serializable class held in a field is returned as it is, so the copy and
            // the original share one object, unlike Unity, which gives the copy its own.
            return value;
        }
    }
}
