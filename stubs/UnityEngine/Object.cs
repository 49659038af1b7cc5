// Stand-in for the Unity engine: objects, components and the behaviours whose messages the engine
// calls. No hierarchy: every object stands on its own in the scene.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Keeps the whole object of a component through scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            var component = target as Component;
            var gameObject = component != null ? component.gameObject : (GameObject)target;
            gameObject.kept = true;
        }
    }


    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();

        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        internal bool destroyed;

        public string tag = "Untagged";
        public Transform transform;

        private bool _active = true;

        public GameObject(string name)
        {
            this.name = name;
            all.Add(this);
            transform = AddComponent<Transform>();
        }

        public bool activeSelf
        {
            get { return _active; }
        }

        /// <summary>
        /// A behaviour added to an active object wakes at once; on an inactive one, when the object
        /// is first activated.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T();
            component.gameObject = this;
            components.Add(component);

            if (_active)
            {
                Engine.Wake(component);
            }

            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (var component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }

            return null;
        }

        public void SetActive(bool value)
        {
            _active = value;

            if (value)
            {
                foreach (var component in components.ToArray())
                {
                    Engine.Wake(component);
                }
            }
        }

        /// <summary>
        /// Finds active objects only, as the engine does.
        /// </summary>
        public static GameObject Find(string name)
        {
            return all.Find(found => found._active && found.name == name);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return all.Find(found => found._active && found.tag == tag);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return all.FindAll(found => found._active && found.tag == tag).ToArray();
        }
    }


    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }


    public class Transform : Component
    {
        public Vector3 position;
    }


    public class Behaviour : Component
    {
        public bool enabled = true;
    }


    public class MonoBehaviour : Behaviour
    {
        internal bool awake;
        internal bool started;

        /// <summary>
        /// Calls the named method once, when the delay has passed in game time.
        /// </summary>
        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Pending(this, methodName, Time.time + time));
        }
    }
}
