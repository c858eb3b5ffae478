// Stand-in for the Unity engine: objects, components, transforms and Instantiate.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object exists)
        {
            return exists is not null && !exists.destroyed;
        }

        public static void Destroy(Object obj)
        {
            Engine.destroyed.Add((GameObject)obj);
        }

        /// <summary>
        /// Only a GameObject original is cloned. worldPositionStays is ignored, so the clone keeps
        /// the original's local position under the new parent. All fields, private ones too, are
        /// copied, and UnityEvents start empty. Unity also clones from a component, copies only
        /// serialized fields and keeps listeners set in the editor.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            var clone = Clone(original as GameObject, parent, map);
            clone.name += "(Clone)";
            foreach (var pair in map.Where(p => p.Key is Component && p.Key is not Transform))
            {
                for (var type = pair.Key.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        var value = field.GetValue(pair.Key);
                        if (value is UnityEventBase)
                        {
                            value = Activator.CreateInstance(field.FieldType);
                        }
                        else if (value is Object obj && map.ContainsKey(obj))
                        {
                            value = map[obj];
                        }
                        field.SetValue(pair.Value, value);
                    }
                }
            }
            Engine.Wake(clone);
            return (T)(Object)clone;
        }

        static GameObject Clone(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var clone = new GameObject(original.name) { layer = original.layer, tag = original.tag };
            clone.SetActive(original.activeSelf);
            clone.transform.parent = parent;
            clone.transform.localPosition = original.transform.localPosition;
            clone.transform.localEulerAngles = original.transform.localEulerAngles;
            map[original] = clone;
            map[original.transform] = clone.transform;
            foreach (var component in original.components.Skip(1))
            {
                map[component] = clone.AddComponent(component.GetType());
            }
            foreach (var child in original.transform.children)
            {
                Clone(child.gameObject, clone.transform, map);
            }
            return clone;
        }
    }

    public class GameObject : Object
    {
        public Transform transform;
        public int layer;
        public string tag = "Untagged";
        internal List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.roots.Add(this);
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null ? Engine.roots.Contains(this) : transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            active = value;
            Engine.Wake(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            var component = (Component)Activator.CreateInstance(componentType);
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                Engine.behaviours.Add(behaviour);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options);
        }

        /// <summary>
        /// options is ignored, so a missing receiver is never reported, unlike Unity, which logs an
        /// error under RequireReceiver.
        /// </summary>
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (activeInHierarchy)
            {
                foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
                {
                    Engine.Call(behaviour, methodName, value);
                }
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public void SendMessage(string methodName, object value)
        {
            gameObject.SendMessage(methodName, value);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;

        public bool isActiveAndEnabled
        {
            get { return enabled && gameObject.activeInHierarchy; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localEulerAngles;

        public Transform parent
        {
            get { return parentTransform; }
            // Reparenting keeps localPosition, so the world position shifts; Unity's parent setter
            // keeps the world position instead.
            set
            {
                if (parentTransform == null) Engine.roots.Remove(gameObject); else parentTransform.children.Remove(this);
                parentTransform = value;
                if (value == null) Engine.roots.Add(gameObject); else value.children.Add(this);
            }
        }

        public Vector3 position
        {
            // World position is the sum of parent positions, ignoring parent rotation and scale,
            // unlike Unity.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public Vector3 eulerAngles
        {
            // Euler angles add along the chain rather than composing as rotations, as they do in
            // Unity.
            get { return parent == null ? localEulerAngles : parent.eulerAngles + localEulerAngles; }
        }

        public Quaternion rotation
        {
            get { return new Quaternion { eulerAngles = eulerAngles }; }
            set { localEulerAngles = parent == null ? value.eulerAngles : value.eulerAngles - parent.eulerAngles; }
        }

        public Vector3 forward
        {
            get
            {
                float pitch = eulerAngles.x * Mathf.Deg2Rad, yaw = eulerAngles.y * Mathf.Deg2Rad;
                return new Vector3(MathF.Sin(yaw) * MathF.Cos(pitch), -MathF.Sin(pitch), MathF.Cos(yaw) * MathF.Cos(pitch));
            }
        }

        public Vector3 right
        {
            get { return new Vector3(MathF.Cos(eulerAngles.y * Mathf.Deg2Rad), 0, -MathF.Sin(eulerAngles.y * Mathf.Deg2Rad)); }
        }

        public void Rotate(Vector3 eulers)
        {
            localEulerAngles += eulers;
        }
    }
}
