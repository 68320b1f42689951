// Stand-in for UnityEngine's Renderer, SpriteRenderer, TextMesh, Sprite and Texture2D: state only, blank placeholders.
namespace UnityEngine
{
    public class Renderer : Component
    {
        bool m_Enabled = true;
        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
    }

    public class SpriteRenderer : Renderer
    {
        Sprite m_Sprite;
        Color m_Color = Color.white;
        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
        public Color color { get => m_Color; set => m_Color = value; }
    }

    public class TextMesh : Component
    {
        string m_Text = "";
        Color m_Color = Color.white;
        public string text { get => m_Text; set => m_Text = value ?? ""; }
        public Color color { get => m_Color; set => m_Color = value; }
    }

    public class Sprite : Object
    {
        Sprite() { }
        public Rect rect { get; private set; }
        // Stand-in factory: a named blank sprite.
        public static Sprite Create(string name) => new Sprite { name = name, rect = new Rect(0, 0, 100, 100) };
        /// <summary>
        /// The pivot is ignored here. Unity's Sprite.Create keeps it as the sprite's pivot.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { name = texture?.name ?? "", rect = rect };
    }

    public class Texture : Object
    {
        protected Texture() { }
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }
}
