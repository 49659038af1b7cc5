// Stand-in for the Unity engine: the engine's own part, which no script calls. The host (the
// example, the tests) steps frames, sends input and mouse messages through it, and resets it.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Pending
        {
            public readonly MonoBehaviour target;
            public readonly string methodName;
            public readonly float time;

            public Pending(MonoBehaviour target, string methodName, float time)
            {
                this.target = target;
                this.methodName = methodName;
                this.time = time;
            }
        }

        internal static readonly List<Pending> invokes = new List<Pending>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static int frame;

        private static readonly Dictionary<(Type, string), MethodInfo> _messages = new Dictionary<(Type, string), MethodInfo>();

        public static Texture2D cursorTexture;
        public static Vector2 cursorHotspot;
        public static bool quit;

        /// <summary>
        /// One frame: Start for new behaviours, then FixedUpdate and Update for the enabled ones on
        /// active objects, then the Invokes that are due. Time moves on by one fixed step.
        /// </summary>
        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
            {
                frame++;

                foreach (var behaviour in Behaviours(GameObject.all.ToArray()))
                {
                    if (!behaviour.started && Live(behaviour))
                    {
                        behaviour.started = true;
                        Send(behaviour, "Start");
                    }
                }

                // One FixedUpdate per Update here; Unity runs FixedUpdate as often as fixed steps
                // fit into the frame's time, which may be none or several.
                Send(Behaviours(GameObject.all.ToArray()), "FixedUpdate");
                Send(Behaviours(GameObject.all.ToArray()), "Update");

                foreach (var pending in invokes.ToArray())
                {
                    if (pending.time <= Time.time && invokes.Remove(pending))
                    {
                        Send(pending.target, pending.methodName);
                    }
                }

                keysDown.Clear();
            }
        }

        public static void Run(float seconds)
        {
            Step((int)Math.Round(seconds / Time.deltaTime));
        }

        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }

        /// <summary>
        /// The key is down in the next frame only.
        /// </summary>
        public static void PressKey(KeyCode key)
        {
            keysDown.Add(key);
        }

        /// <summary>
        /// Sends OnMouseEnter, OnMouseDown or OnMouseExit as the mouse ray does: only to an active
        /// object with an enabled Collider.
        /// </summary>
        public static void Mouse(GameObject target, string message)
        {
            var collider = target.GetComponent<Collider>();
            if (target.activeSelf && collider != null && collider.enabled)
            {
                Send(Behaviours(target), message);
            }
        }

        public static void Trigger(GameObject target, Collider other)
        {
            Send(Behaviours(target), "OnTriggerEnter", other);
        }

        /// <summary>
        /// Drops every object, Invoke, input and time, for the next test.
        /// </summary>
        public static void Reset()
        {
            foreach (var gameObject in GameObject.all)
            {
                gameObject.destroyed = true;
            }

            GameObject.all.Clear();
            invokes.Clear();
            axes.Clear();
            keysDown.Clear();
            frame = 0;
            cursorTexture = null;
            cursorHotspot = new Vector2(0f, 0f);
            quit = false;
            SceneManager.activeScene = new Scene("MainMenu");
        }

        internal static void Wake(Component component)
        {
            var behaviour = component as MonoBehaviour;
            if (behaviour != null && !behaviour.awake)
            {
                behaviour.awake = true;
                Send(behaviour, "Awake");
            }
        }

        private static List<MonoBehaviour> Behaviours(params GameObject[] gameObjects)
        {
            var behaviours = new List<MonoBehaviour>();
            foreach (var gameObject in gameObjects)
            {
                foreach (var component in gameObject.components)
                {
                    if (component is MonoBehaviour behaviour)
                    {
                        behaviours.Add(behaviour);
                    }
                }
            }

            return behaviours;
        }

        private static bool Live(MonoBehaviour behaviour)
        {
            return behaviour.enabled && behaviour.gameObject.activeSelf && !behaviour.gameObject.destroyed;
        }

        private static void Send(List<MonoBehaviour> behaviours, string message, params object[] args)
        {
            foreach (var behaviour in behaviours)
            {
                // An earlier message may have loaded a scene or hidden an object.
                if (Live(behaviour))
                {
                    Send(behaviour, message, args);
                }
            }
        }

        /// <summary>
        /// Calls the message by name, as the engine does, when the script defines it.
        /// </summary>
        private static void Send(Component target, string message, params object[] args)
        {
            var key = (target.GetType(), message);
            if (!_messages.TryGetValue(key, out var method))
            {
                method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                _messages[key] = method;
            }

            if (method != null)
            {
                try
                {
                    method.Invoke(target, args);
                }
                catch (TargetInvocationException exception)
                {
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(exception.InnerException).Throw();
                }
            }
        }
    }


    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02 s in this stub; in Unity deltaTime is the measured length of the last
        /// frame, and 0.02 s only inside FixedUpdate by default.
        /// </summary>
        public static readonly float deltaTime = 0.02f;

        public static float time
        {
            // Frames times 0.02 s, so time moves only when the host steps; Unity's moves with the
            // real length of each frame.
            get { return Engine.frame * deltaTime; }
        }
    }


    /// <summary>
    /// Only three keys here; Unity's KeyCode covers the whole keyboard, mouse and joysticks.
    /// </summary>
    public enum KeyCode
    {
        L,
        P,
        U
    }


    public static class Input
    {
        public static float GetAxisRaw(string axisName)
        {
            return Engine.axes.TryGetValue(axisName, out var value) ? value : 0f;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return Engine.keysDown.Contains(key);
        }
    }


    public enum CursorMode
    {
        Auto
    }


    public static class Cursor
    {
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode)
        {
            // Only records the texture and hotspot for the host to read, ignoring the mode; Unity
            // changes the cursor shown on screen.
            Engine.cursorTexture = texture;
            Engine.cursorHotspot = hotspot;
        }
    }


    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }


    public static class Application
    {
        public static void Quit()
        {
            // Only sets a flag and prints; in a built Unity player the call closes the
            // application.
            Engine.quit = true;
            Console.WriteLine("Application.Quit");
        }
    }
}
