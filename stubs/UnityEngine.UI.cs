// Stand-in for the Unity engine's UI (UnityEngine.UI): a Text's string and a Button's click listeners,
// nothing drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        /// <summary>
        /// Only stores the string, unlike Unity's Text, whose setter also marks it for redraw.
        /// </summary>
        public string text;
    }

    public class Button : MonoBehaviour
    {
        public readonly ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new List<Action>();

            public void AddListener(Action call)
            {
                listeners.Add(call);
            }

            public void RemoveAllListeners()
            {
                listeners.Clear();
            }

            public void Invoke()
            {
                foreach (Action call in listeners.ToArray())
                {
                    call();
                }
            }
        }
    }
}
