// Stand-in for the Unity engine's asset side: prefabs read from the plain JSON form of
// Resources/**/*.prefab, and Instantiate's deep copy of a hierarchy with its serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Fields))
                    if ((f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute)) || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly
                        && !typeof(Delegate).IsAssignableFrom(f.FieldType) && !typeof(IDictionary).IsAssignableFrom(f.FieldType))
                        yield return f;
        }

        internal static GameObject Clone(GameObject source, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, map);
            foreach (var pair in map.ToArray())
                if (pair.Key is Component c)
                    foreach (FieldInfo f in SerializedFields(c.GetType()))
                        f.SetValue(pair.Value, CopyValue(f.GetValue(c), map));
            copy.transform.Attach(parent);
            copy.name = source.name + "(Clone)";
            foreach (Transform t in copy.transform.Subtree())
            {
                t.gameObject.asset = false;
                Engine.Register(t.gameObject);
            }
            Engine.Refresh(copy);
            return copy;
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, true) { tag = source.tag };
            go.SetActive(source.activeSelf);
            map[source] = go;
            foreach (Component c in source.components) map[c] = c is Transform && c.GetType() == go.transform.GetType() ? go.transform : go.AddRaw(c.GetType());
            foreach (Transform child in source.transform.children) CopyTree(child.gameObject, map).transform.Attach(go.transform);
            return go;
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case string s: return s;
                case Array a:
                    Array array = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) array.SetValue(CopyValue(a.GetValue(i), map), i);
                    return array;
                case IList list:
                    var newList = (IList)Activator.CreateInstance(list.GetType());
                    foreach (object item in list) newList.Add(CopyValue(item, map));
                    return newList;
                case PersistentCall call:
                    return new PersistentCall { target = (Object)CopyValue(call.target, map), method = call.method, arg = call.arg, hasArg = call.hasArg };
                case UnityEventBase ev:
                    var copy = (UnityEventBase)Activator.CreateInstance(ev.GetType());
                    copy.persistentCalls = (List<PersistentCall>)CopyValue(ev.persistentCalls, map);
                    return copy;
            }
            Type type = value.GetType();
            // A field that holds a class without [Serializable] is set to null on the clone, while
            // Unity leaves such a field as the new object's constructor set it.
            if (type.IsValueType || !type.IsDefined(typeof(SerializableAttribute))) return type.IsValueType ? value : null;
            object obj = Activator.CreateInstance(type);
            // Only the public fields of a nested serializable class are copied here, while Unity
            // also copies its private fields marked [SerializeField].
            foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public)) f.SetValue(obj, CopyValue(f.GetValue(value), map));
            return obj;
        }

        internal static GameObject LoadPrefab(string file)
        {
            var pending = new List<Action>();
            GameObject root = null;
            root = Build(JObject.Parse(File.ReadAllText(file)), null, pending, () => root);
            foreach (Action resolve in pending) resolve();
            return root;
        }

        static GameObject Build(JObject json, Transform parent, List<Action> pending, Func<GameObject> root)
        {
            var components = (JArray)json["components"] ?? new JArray();
            bool rect = components.Any(c => (string)c["type"] == "RectTransform");
            var go = new GameObject((string)json["name"] ?? "GameObject", true, rect) { tag = (string)json["tag"] ?? "Untagged" };
            go.SetActive((bool?)json["active"] ?? true);
            go.transform.Attach(parent);
            foreach (JObject c in components)
            {
                Type type = FindType((string)c["type"]);
                Component component = typeof(Transform).IsAssignableFrom(type) ? go.transform : go.AddRaw(type);
                if (c["enabled"] != null) ((Behaviour)component).enabled = (bool)c["enabled"];
                foreach (JProperty field in ((JObject)c["fields"] ?? new JObject()).Properties())
                    pending.Add(() => SetMember(component, field.Name, field.Value, root()));
            }
            foreach (JObject child in (JArray)json["children"] ?? new JArray()) Build(child, go.transform, pending, root);
            return go;
        }

        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        static Type FindType(string name)
        {
            if (types.TryGetValue(name, out Type known)) return known;
            // The game's scripts, as Unity's Assembly-CSharp, may not be loaded yet.
            try { Assembly.Load("PuzzleBox"); } catch (IOException) { }
            Type[] found = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic)
                .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } })
                .Where(t => typeof(Component).IsAssignableFrom(t) && (t.FullName == name || t.Name == name)).ToArray();
            if (found.Length == 0) throw new ArgumentException("Prefab names an unknown component type " + name);
            return types[name] = found.FirstOrDefault(t => t.FullName == name) ?? found[0];
        }

        static void SetMember(Component component, string name, JToken value, GameObject root)
        {
            for (Type t = component.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, Fields) ?? t.GetField("m_" + char.ToUpper(name[0]) + name.Substring(1), Fields);
                if (f == null) continue;
                f.SetValue(component, Convert(value, f.FieldType, root));
                return;
            }
            throw new ArgumentException("Prefab sets an unknown field " + component.GetType().Name + "." + name);
        }

        static object Convert(JToken value, Type type, GameObject root)
        {
            if (value.Type == JTokenType.Null) return null;
            if (typeof(Object).IsAssignableFrom(type))
            {
                string path = (string)value;
                if (path.StartsWith("res:")) return Resources.Load(path.Substring(4), type == typeof(Object) ? typeof(GameObject) : type);
                Transform target = path == "" ? root.transform : root.transform.Find(path);
                if (target == null) throw new ArgumentException("Prefab path not found: " + path);
                return type == typeof(GameObject) ? target.gameObject : (object)target.gameObject.GetComponent(type);
            }
            if (typeof(UnityEventBase).IsAssignableFrom(type))
            {
                var ev = (UnityEventBase)Activator.CreateInstance(type);
                foreach (JObject call in value)
                    ev.persistentCalls.Add(new PersistentCall
                    {
                        target = (Object)Convert(call["target"] ?? "", typeof(GameObject), root),
                        method = (string)call["method"],
                        arg = call["arg"]?.ToObject<object>(),
                        hasArg = call["arg"] != null,
                    });
                return ev;
            }
            if (type.IsArray)
            {
                Array array = Array.CreateInstance(type.GetElementType(), value.Count());
                int i = 0;
                foreach (JToken item in value) array.SetValue(Convert(item, type.GetElementType(), root), i++);
                return array;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (JToken item in value) list.Add(Convert(item, type.GetGenericArguments()[0], root));
                return list;
            }
            if (type.IsEnum) return Enum.Parse(type, (string)value);
            return value.ToObject(type);
        }
    }
}
