// Stand-in for Unity's UI (not Unity): texts, images and buttons with their click events.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() { foreach (UnityAction call in listeners.ToArray()) call(); }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public int fontSize = 14;
        public TextAnchor alignment;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();

        /// <summary>Host: a click, which comes, as input does, after the frame's pending Starts; a hidden
        /// or non-interactable button ignores it, and an exception in a listener is logged.</summary>
        public bool Press()
        {
            Engine.RunStarts();
            if (!interactable || !isActiveAndEnabled) return false;
            try
            {
                onClick.Invoke();
            }
            catch (System.Exception e)
            {
                Debug.LogError(e);
            }
            return true;
        }
    }
}
