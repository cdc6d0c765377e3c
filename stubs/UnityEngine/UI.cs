// Stand-in for the Unity engine (UnityEngine): not Unity's code; plain behaviour for running the game outside Unity.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>Something drawn on the UI; its object always has a RectTransform.</summary>
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform => transform as RectTransform;
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
    }

    /// <summary>UI text: setting a different text prints "&lt;object name&gt;: &lt;text&gt;".</summary>
    public class Text : MaskableGraphic
    {
        string value = "";
        public int fontSize = 14;
        public virtual string text
        {
            get => value;
            set
            {
                string v = value ?? "";
                if (v == this.value) return;
                this.value = v;
                // Unity's Text only redraws on a change. This stub also prints "name: text" to
                // EngineHost.Output.
                EngineHost.Print($"{name}: {v}");
            }
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public class Selectable : MonoBehaviour { }

    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class InputField : Selectable
    {
        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        string value = "";
        public SubmitEvent onEndEdit = new SubmitEvent();
        public OnChangeEvent onValueChanged = new OnChangeEvent();

        /// <summary>Setting a different text raises onValueChanged.</summary>
        public string text
        {
            get => value;
            set
            {
                string v = value ?? "";
                if (v == this.value) return;
                this.value = v;
                onValueChanged.Invoke(v);
            }
        }
    }
}
