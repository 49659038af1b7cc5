// Stand-in for the Unity engine: the UI components and the click event. Nothing is drawn; the host
// clicks a button through onClick.Invoke.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();


    public class UnityEvent
    {
        private readonly List<UnityAction> _listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            _listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (var call in _listeners.ToArray())
            {
                call();
            }
        }
    }
}


namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }


    public class Text : Behaviour
    {
        public string text;
        public Color color;
    }


    public class Image : Behaviour
    {
    }
}
