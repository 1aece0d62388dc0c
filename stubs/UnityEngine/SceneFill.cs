// Stand-in for what a loaded Unity scene gives the scripts' serialized fields that the start program's
// scene builder left unset: empty arrays and lists, "", new [Serializable] objects, and the scene's
// object named like the field (created blank when there is none).
using System;
using System.Collections;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Filling every behaviour runs at load, with the same rules as Fill.
    /// </summary>
    static class SceneFill
    {
        internal static void FillAll()
        {
            for (int i = 0; i < Engine.behaviours.Count; i++)
            {
                Fill(Engine.behaviours[i]);
            }
        }

        internal static void Fill(object target, int depth = 0)
        {
            for (var t = target.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Private fields marked [SerializeField] are skipped here, though Unity
                    // serializes them.
                    if (!f.IsPublic || f.IsInitOnly || f.GetCustomAttribute<NonSerializedAttribute>() != null || f.GetValue(target) != null)
                    {
                        continue;
                    }
                    var value = Blank(f.FieldType, ObjectName(f), f.GetCustomAttribute<HideInInspector>() != null, depth);
                    if (value != null)
                    {
                        f.SetValue(target, value);
                    }
                }
            }
        }

        // The scene's name for the object a field refers to: the field's, unless the builder named it otherwise.
        static string ObjectName(FieldInfo f)
        {
            return Engine.Aliases.TryGetValue(f.DeclaringType.Name + "." + f.Name, out var name) || Engine.Aliases.TryGetValue(f.Name, out name) ? name : f.Name;
        }

        static object Blank(Type type, string name, bool hidden, int depth)
        {
            if (type == typeof(string))
            {
                return "";
            }
            if (type.IsArray)
            {
                // An array of the scene's objects that the builder named "first,second,...".
                var names = name.Contains(',') && typeof(Object).IsAssignableFrom(type.GetElementType()) ? name.Split(',') : new string[0];
                var array = Array.CreateInstance(type.GetElementType(), names.Length);
                for (int i = 0; i < names.Length; i++)
                {
                    array.SetValue(SceneObject(type.GetElementType(), names[i]), i);
                }
                return array;
            }
            if (typeof(IList).IsAssignableFrom(type) && type.IsGenericType)
            {
                return Activator.CreateInstance(type);
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                return hidden ? null : SceneObject(type, name);
            }
            // Nesting stops at depth 3 here; Unity's serializer goes ten levels deep.
            if (type.IsClass && type.GetCustomAttribute<SerializableAttribute>() != null && depth < 3 && type.GetConstructor(Type.EmptyTypes) != null)
            {
                var value = Activator.CreateInstance(type);
                Fill(value, depth + 1);
                return value;
            }
            return null;
        }

        static object SceneObject(Type type, string name)
        {
            if (!typeof(GameObject).IsAssignableFrom(type) && !typeof(Component).IsAssignableFrom(type))
            {
                var blank = (Object)Activator.CreateInstance(type, true);
                blank.name = name;
                return blank;
            }
            var go = Engine.objects.FirstOrDefault(o => o.name == name);
            if (go == null)
            {
                // Under a blank parent of its own, as the scene's objects all have one.
                go = new GameObject(name);
                go.transform.parent = new GameObject(name + " parent").transform;
            }
            if (type == typeof(GameObject))
            {
                return go;
            }
            var found = go.components.FirstOrDefault(type.IsInstanceOfType);
            return found ?? (type.IsAbstract ? null : go.AddComponent(type));
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute
    {
        /// <summary>
        /// The text is dropped here; Unity's HeaderAttribute keeps it in its header field.
        /// </summary>
        public HeaderAttribute(string header)
        {
        }
    }
}
