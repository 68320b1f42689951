// Stand-in for UnityEngine.UI's widgets (Graphic, Text, Image, Selectable, Button, InputField, Slider): plain state, no drawing.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        Color m_Color = Color.white;
        bool m_RaycastTarget = true;
        public virtual Color color { get => m_Color; set => m_Color = value; }
        public virtual bool raycastTarget { get => m_RaycastTarget; set => m_RaycastTarget = value; }
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        string m_Text = "";
        FontStyle m_FontStyle;
        public virtual string text { get => m_Text; set => m_Text = value ?? ""; }
        public FontStyle fontStyle { get => m_FontStyle; set => m_FontStyle = value; }
    }

    public class Image : MaskableGraphic
    {
        Sprite m_Sprite;
        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
    }

    public class Selectable : MonoBehaviour
    {
        bool m_Interactable = true;
        Graphic m_TargetGraphic;
        public bool interactable { get => m_Interactable; set => m_Interactable = value; }
        // Unity's editor points targetGraphic at the object's own Graphic when the component is added; done lazily here.
        public Graphic targetGraphic { get => m_TargetGraphic != null ? m_TargetGraphic : (m_TargetGraphic = GetComponent<Graphic>()); set => m_TargetGraphic = value; }
        public Image image { get => targetGraphic as Image; set => m_TargetGraphic = value; }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get => m_OnClick; set => m_OnClick = value; }

        // Stand-in only: a tap on the button, as the event system delivers it (enter, click, exit).
        public bool Press()
        {
            if (this == null || !gameObject.activeInHierarchy || !enabled || !interactable) return false;
            var data = new PointerEventData(EventSystem.current) { position = transform.position };
            foreach (var c in GetComponents<Component>())
                if (c is IPointerEnterHandler h) Engine.Invoke(() => h.OnPointerEnter(data));
            onClick.Invoke();
            // A click listener may have destroyed the button. The exit handlers are then skipped,
            // and the tap still counts as delivered.
            if (this == null) return true;
            foreach (var c in GetComponents<Component>())
                if (c is IPointerExitHandler h) Engine.Invoke(() => h.OnPointerExit(data));
            return true;
        }
    }

    public class InputField : Selectable
    {
        Text m_TextComponent;
        string m_Text = "";
        public Text textComponent { get => m_TextComponent; set => m_TextComponent = value; }
        public string text
        {
            get => m_Text;
            set { m_Text = value ?? ""; if (m_TextComponent != null) m_TextComponent.text = m_Text; }
        }
    }

    public class Slider : Selectable
    {
        float m_Value;
        // The default range, 0 to 1: the game sets no other.
        public float value { get => m_Value; set => m_Value = Mathf.Clamp01(value); }
    }
}
