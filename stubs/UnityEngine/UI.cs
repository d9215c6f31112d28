// Stand-in for the Unity engine: UnityEngine.UI (Text, Button), UnityEngine.Events, TMPro and namespaces the scripts only `using`.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        /// <summary>
        /// Nothing here fires onClick by itself; in Unity a click or submit on the button invokes
        /// it.
        /// </summary>
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public class ButtonClickedEvent : UnityEvent { }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void RemoveListener(UnityAction call) => calls.Remove(call);
        public void Invoke() { foreach (UnityAction a in calls.ToArray()) a(); }
    }
}

namespace TMPro
{
    public class TextMeshPro : UnityEngine.Component
    {
        public string text = "";
    }
}

namespace UnityEngine.EventSystems { internal class Placeholder { } }
namespace UnityEngine.SceneManagement { internal class Placeholder { } }
namespace UnityEngine.Networking { internal class Placeholder { } }
