// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.EventSystems, UnityEngine.Events): the controls hold their
// values, and the host plays the pointer.
using System;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        Action listeners;
        public void AddListener(Action call) => listeners += call;
        public void Invoke() => listeners?.Invoke();
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }

    /// <summary>
    /// Holds no pointer data and is built without an EventSystem, unlike Unity's, whose constructor
    /// takes one.
    /// </summary>
    public class PointerEventData { }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.EventSystems;

    public class Button : UIBehaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }

    public class Text : UIBehaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Image : UIBehaviour
    {
        public float fillAmount = 1;
    }

    public class InputField : UIBehaviour
    {
        public string text = "";
    }
}
