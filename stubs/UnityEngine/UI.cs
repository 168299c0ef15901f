// Stand-in for UnityEngine.UI and the canvas types: widgets as plain state (a button keeps its
// listeners, a dropdown shows the caption of its value); nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
    }

    public class CanvasRenderer : Component
    {
        public Material material { get; private set; }
        public Texture texture { get; private set; }
        public List<UIVertex> vertices { get; private set; } = new List<UIVertex>();
        public void SetMaterial(Material material, Texture texture) { this.material = material; this.texture = texture; }
        public void SetVertices(List<UIVertex> vertices) { this.vertices = new List<UIVertex>(vertices); }
    }

    public struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
        public Vector2 uv0;
    }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
        public virtual Material material { get; set; } = new Material();
    }

    public class Text : Graphic
    {
        string value = "";
        public virtual string text { get { return value; } set { this.value = value ?? ""; } }
        public Font font { get; set; } = new Font();
        public int fontSize { get; set; } = 14;
        public int resizeTextMinSize { get; set; }
        /// <summary>
        /// ToString gives the text here, while Unity's objects give their name and type.
        /// </summary>
        public override string ToString() { return text; }
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1f;
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
        public Image image { get { return GetComponent<Image>(); } }
    }

    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        /// <summary>A tap on the button: its listeners run if it is active and interactable.</summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            // The event data is ignored here, unlike Unity's Button, which reacts only to the left
            // pointer button.
            if (isActiveAndEnabled && interactable) onClick.Invoke();
        }
    }

    public class Toggle : Selectable
    {
        public bool isOn { get; set; }
    }

    public class InputField : Selectable
    {
        string value = "";
        public string text { get { return value; } set { this.value = value ?? ""; } }
    }

    public class Dropdown : Selectable
    {
        [Serializable]
        public class OptionData
        {
            public OptionData(string text) { this.text = text; }
            public string text { get; set; }
        }

        int selected;
        Text caption;
        public List<OptionData> options { get; set; } = new List<OptionData>();

        /// <summary>The label that shows the chosen option, made on first use.</summary>
        public Text captionText
        {
            get
            {
                // A missing label is made on first read here, while Unity's Dropdown leaves
                // captionText null until one is assigned.
                if (caption == null)
                {
                    var g = new GameObject("Label");
                    g.transform.SetParent(transform, false);
                    caption = g.AddComponent<Text>();
                    RefreshShownValue();
                }
                return caption;
            }
            set { caption = value; }
        }

        public int value
        {
            get { return selected; }
            set
            {
                // No change event is raised here, unlike Unity's Dropdown, which invokes
                // onValueChanged when the value changes.
                selected = options.Count == 0 ? 0 : Mathf.Clamp(value, 0, options.Count - 1);
                RefreshShownValue();
            }
        }

        void RefreshShownValue()
        {
            if (caption != null) caption.text = selected < options.Count ? options[selected].text : "";
        }

        public void AddOptions(List<OptionData> list) { options.AddRange(list); RefreshShownValue(); }
    }

    public class ScrollRect : UIBehaviour
    {
        public float horizontalNormalizedPosition { get; set; }
        public virtual void OnBeginDrag(PointerEventData eventData) { }
        public virtual void OnEndDrag(PointerEventData eventData) { }
    }
}
