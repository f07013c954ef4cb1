// Stand-in for the Unity engine's UI: texts, images and buttons.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;

        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        // A press reaches the listeners only while the button is interactable and shown.
        public void OnPointerClick(PointerEventData eventData)
        {
            if (interactable && Runs)
            {
                onClick.Invoke();
            }
        }

        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new List<Action>();

            public void AddListener(Action call) => listeners.Add(call);

            internal void Invoke() => listeners.ForEach(call => call());
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }
}
