// A plain stand-in for the Unity engine, written to run these scripts outside Unity: events and UI.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveAllListeners() { listeners.Clear(); }
        public void Invoke() { foreach (UnityAction call in listeners.ToArray()) call(); }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Slider : Behaviour
    {
        /// <summary>
        /// Setting value here is not clamped to the slider's range, unlike Unity's Slider, which
        /// clamps it.
        /// </summary>
        public float value;
        public float maxValue = 1f;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = new Color(1f, 1f, 1f, 1f);
        public float fillAmount = 1f;
        public RectTransform rectTransform => (RectTransform)transform;
        public void SetNativeSize() { if (sprite != null) rectTransform.sizeDelta = sprite.size; }
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
        public bool interactable = true;
        public Image image => GetComponent<Image>();
        public Animator animator => GetComponent<Animator>();
    }
}
