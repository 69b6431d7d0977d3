// Stand-in for Unity: IMGUI for the debug console. Player queues key events; OnGUI runs once per
// event and once to repaint; the texts drawn in the repaint are kept for the host (Player.guiTexts).
namespace UnityEngine
{
    public enum EventType { KeyDown = 4, Repaint = 7 }

    public enum TextAnchor { MiddleLeft = 3 }

    public enum FontStyle { Normal, Bold }

    public sealed class Event
    {
        public static Event current { get; internal set; }
        public EventType type { get; set; }
        public KeyCode keyCode { get; set; }
        public char character { get; set; }
    }

    public sealed class GUIStyleState
    {
        public Texture2D background { get; set; }
        public Color textColor { get; set; }
    }

    public sealed class GUIStyle
    {
        public GUIStyle() { }

        /// <summary>
        /// Copies only the alignment, the normal background and text color, the font style and the
        /// font size, while Unity's copy constructor copies every setting of the style.
        /// </summary>
        public GUIStyle(GUIStyle other)
        {
            alignment = other.alignment;
            normal = new GUIStyleState { background = other.normal.background, textColor = other.normal.textColor };
            fontStyle = other.fontStyle;
            fontSize = other.fontSize;
        }

        public TextAnchor alignment { get; set; }
        public GUIStyleState normal { get; set; } = new GUIStyleState();
        public FontStyle fontStyle { get; set; }
        public int fontSize { get; set; }
    }

    public sealed class GUISkin
    {
        public GUIStyle textField { get; } = new GUIStyle();
        public GUIStyle box { get; } = new GUIStyle();
    }

    public class GUI
    {
        static string nextControlName;
        static string focusedControl;

        public static GUISkin skin { get; } = new GUISkin();

        public static void SetNextControlName(string name) { nextControlName = name; }

        public static void FocusControl(string name) { focusedControl = name; }

        // The focused field takes the typed characters of a key event; Backspace deletes one.
        public static string TextField(Rect position, string text, GUIStyle style)
        {
            string controlName = nextControlName;
            nextControlName = null;
            Event e = Event.current;
            if (e != null && e.type == EventType.KeyDown && controlName != null && controlName == focusedControl)
            {
                if (e.keyCode == KeyCode.Backspace && text.Length > 0) text = text.Substring(0, text.Length - 1);
                else if (e.character != '\0' && !char.IsControl(e.character)) text += e.character;
            }
            Draw(text);
            return text;
        }

        /// <summary>
        /// Nothing is drawn, unlike Unity; the text is only recorded, and only during a Repaint
        /// event.
        /// </summary>
        public static void Box(Rect position, string text, GUIStyle style) { Draw(text); }

        static void Draw(string text)
        {
            if (Event.current != null && Event.current.type == EventType.Repaint) Engine.drawn.Add(text);
        }
    }
}
