// Stand-in for Unity: UI components (UnityEngine.UI), UnityEvent (UnityEngine.Events) and the
// EventSystem's pointer interfaces (UnityEngine.EventSystems). Player.Click sends the pointer events.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public abstract class UnityEventBase { }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) { calls.Add(call); }

        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray()) call();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour { }

    public interface IEventSystemHandler { }

    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }

    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }

    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }

    public class PointerEventData
    {
        /// <summary>
        /// Carries no pointer data here, unlike Unity's PointerEventData, which holds position and
        /// button.
        /// </summary>
        internal PointerEventData() { }
    }
}

namespace UnityEngine.UI
{
    public class Image : UIBehaviour
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1;
    }

    public class Text : UIBehaviour
    {
        public string text { get; set; } = string.Empty;
    }

    public class LayoutElement : UIBehaviour
    {
        public float minWidth { get; set; } = -1;
        public float minHeight { get; set; } = -1;
    }

    public class Button : UIBehaviour
    {
        public class ButtonClickedEvent : Events.UnityEvent { }

        Image targetImage;

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
        /// <summary>
        /// Falls back to GetComponent&lt;Image&gt;() here, while Unity's Button.image returns
        /// targetGraphic as an Image.
        /// </summary>
        public Image image { get { return targetImage ?? GetComponent<Image>(); } set { targetImage = value; } }
    }
}
