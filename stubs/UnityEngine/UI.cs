// Stand-in for the Unity engine: the UI texts and buttons, and the scene manager.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
        public int fontSize = 14;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        // a click runs the listeners only while the button is interactable
        public void OnPointerClick()
        {
            // Unlike Unity, a disabled or inactive button still runs its listeners.
            if (!interactable) return;
            foreach (Action call in onClick.listeners) Engine.Try(call);
        }

        public class ButtonClickedEvent
        {
            internal readonly List<Action> listeners = new List<Action>();

            public void AddListener(Action call) => listeners.Add(call);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public class SceneManager
    {
    }
}
