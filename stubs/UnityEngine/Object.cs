// A plain stand-in for the Unity engine, written for this project: objects, components and their lookup.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Base of everything that lives in a scene.
    /// </summary>
    public class Object
    {
        public string name;

        /// <summary>
        /// Copies a GameObject with all its components and their field values into the active scene.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = (GameObject)original;
            GameObject copy = new GameObject(source.name + "(Clone)");
            foreach (Component component in source.components)
            {
                copy.components.Add(component.copyTo(copy));
            }
            return copy;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.objects.SelectMany(gameObject => gameObject.components).OfType<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(gameObject => gameObject.name == name);
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// The stand-in has no hierarchy, so this looks at the object itself.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            return GetComponent<T>();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal Component copyTo(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
    }
}
