// Plain stand-in for Unity's UI (UnityEngine.Events, UnityEngine.UI) and TextMesh Pro (TMPro), written from what the game calls: not Unity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    /// <summary>
    /// Keeps only the fields and events the game touches; UnityEvent calls listeners in the order
    /// they were added, from a snapshot, so a listener added mid-Invoke first runs on the next
    /// call.
    /// </summary>
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        [NonSerialized] readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() => listeners.ToList().ForEach(call => call());

        // In a copy, listeners whose target is in the original hierarchy call the target's copy.
        internal UnityEvent CloneFor(Dictionary<object, object> map)
        {
            UnityEvent tempEvent = (UnityEvent)Activator.CreateInstance(GetType());
            foreach (UnityAction tempCall in listeners)
            {
                tempEvent.listeners.Add(tempCall.Target != null && map.TryGetValue(tempCall.Target, out object tempTarget)
                    ? (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), tempTarget, tempCall.Method) : tempCall);
            }
            return tempEvent;
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Button : Behaviour
    {
        [Serializable]
        public class ButtonClickedEvent : Events.UnityEvent { }

        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text = "";
    }
}
