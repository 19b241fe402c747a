// Stand-in for the Unity engine (not the engine itself): objects, components and behaviours,
// with only the members that the game's scripts and the example host use.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject can be cloned here; the cast fails for anything else. Unity can
            // also clone a component, copying its object and returning the copy's component.
            return (T)(Object)new GameObject((GameObject)(Object)original);
        }

        // Takes effect at the end of the frame, as in Unity.
        public static void Destroy(Object obj)
        {
            // Likewise only a GameObject can be destroyed here, while Unity's Destroy can also
            // remove a single component.
            Engine.destroys.Add((GameObject)obj);
        }

        // Unity's fake null: a destroyed object compares equal to null and tests false.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object obj)
        {
            return obj != null;
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.Scene.Add(this);
        }

        // A clone of a prefab: each component copied member-wise and pointing at the clone.
        internal GameObject(GameObject original)
        {
            name = original.name + "(Clone)";
            foreach (Component c in original.components)
            {
                Add(c.CloneFor(this));
            }
            Engine.Scene.Add(this);
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // Only the flag changes here; Unity also calls OnEnable or OnDisable on the object's
            // behaviours.
            active = value;
        }

        // An active object in the scene by its name or by a "Parent/Child" path.
        public static GameObject Find(string path)
        {
            foreach (GameObject go in Engine.Scene)
            {
                string full = go.Path;
                if (go.activeInHierarchy && (full == path || full.EndsWith("/" + path)))
                {
                    return go;
                }
            }
            return null;
        }

        public string Path
        {
            get { return transform.parent == null ? name : transform.parent.gameObject.Path + "/" + name; }
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in components)
            {
                if (c is T t)
                {
                    return t;
                }
            }
            return null;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            return Add((Component)Activator.CreateInstance(type));
        }

        Component Add(Component c)
        {
            c.gameObject = this;
            if (c is Transform t)
            {
                components.Remove(transform);
                transform = t;
            }
            components.Add(c);
            return c;
        }

        // Calls the method, whatever its access, on each behaviour of this object that has it.
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour b)
                {
                    Engine.Call(b, methodName, value);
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

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual Component CloneFor(GameObject owner)
        {
            return (Component)MemberwiseClone();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        internal override Component CloneFor(GameObject owner)
        {
            MonoBehaviour b = (MonoBehaviour)base.CloneFor(owner);
            b.started = false;
            return b;
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class Transform : Component
    {
        /// <summary>
        /// position is a plain field here and doesn't follow the parent, unlike Unity's world
        /// position.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Transform parent;

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchorMax = new Vector2(1, 1);
    }
}
