// Stand-in for Unity UI (UnityEngine.UI) and TextMeshPro (TMPro), which cannot be had here and are not
// rebuilt: nothing is drawn or laid out. A button holds what its click calls; the host taps it.
using System;

namespace UnityEngine.UI
{
    public class Button : Component
    {
        public readonly ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            event Action listeners;
            public void AddListener(Action call) => listeners += call;
            public void Invoke() => listeners?.Invoke();
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text;
    }
}
