// Stand-in for the Unity engine (UnityEngine): plain state holders and the player loop; no rendering, sound or physics.
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public abstract class UnityEventBase
    {
        /// <summary>A copy with its own listener list (used by Instantiate).</summary>
        internal abstract UnityEventBase Copy();
    }

    /// <summary>A list of listeners called by Invoke.</summary>
    public class UnityEvent : UnityEventBase
    {
        List<UnityAction> m_listeners = new List<UnityAction>();

        public int listenerCount => m_listeners.Count;
        public void AddListener(UnityAction call) => m_listeners.Add(call);
        public void RemoveListener(UnityAction call) => m_listeners.Remove(call);
        public void RemoveAllListeners() => m_listeners.Clear();

        public void Invoke()
        {
            foreach (UnityAction call in m_listeners.ToArray())
            {
                call();
            }
        }

        internal override UnityEventBase Copy()
        {
            var copy = (UnityEvent)MemberwiseClone();
            copy.m_listeners = new List<UnityAction>(m_listeners);
            return copy;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public PointerEventData() { }
        public PointerEventData(EventSystem eventSystem) { }
        public Vector2 position { get; set; }
    }

    /// <summary>Keeps the selected object; the live one becomes current.</summary>
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; set; }
        public GameObject currentSelectedGameObject { get; private set; }

        internal override void OnLiveChanged(bool live)
        {
            if (live && current == null) current = this;
            if (!live && ReferenceEquals(current, this)) current = null;
            base.OnLiveChanged(live);
        }

        public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;
        public bool IsPointerOverGameObject() => false;
    }
}

namespace UnityEngine.UI
{
    /// <summary>Something drawn on a canvas: colour and material are held values.</summary>
    public class Graphic : MonoBehaviour
    {
        Material m_material;

        /// <summary>How many times SetMaterialDirty was called.</summary>
        public int materialDirtyCount;
        public Color color { get; set; } = Color.white;
        public bool raycastTarget { get; set; } = true;
        public RectTransform rectTransform => transform as RectTransform;

        /// <summary>Creates a default Material when there is none.</summary>
        public virtual Material material { get => m_material ??= new Material(); set => m_material = value; }
        public virtual void SetMaterialDirty() => materialDirtyCount++;
        public virtual void SetVerticesDirty() { }
        public virtual void SetAllDirty() => SetMaterialDirty();
    }

    public class MaskableGraphic : Graphic
    {
        public bool maskable { get; set; } = true;
    }

    public class Text : MaskableGraphic
    {
        string m_text = "";

        public virtual string text { get => m_text; set => m_text = value ?? ""; }
        public Font font { get; set; } = new Font();
        public int fontSize { get; set; } = 14;
    }

    public class Image : MaskableGraphic
    {
        float m_fillAmount = 1f;

        public Sprite sprite { get; set; }
        public bool preserveAspect { get; set; }
        public float fillAmount { get => m_fillAmount; set => m_fillAmount = Mathf.Clamp01(value); }
        public void SetNativeSize() { }
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable { get; set; } = true;
        public virtual void OnPointerEnter(PointerEventData eventData) { }
        public virtual void OnPointerExit(PointerEventData eventData) { }

        public virtual void Select()
        {
            if (EventSystem.current) EventSystem.current.SetSelectedGameObject(gameObject);
        }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        float m_value;

        public float minValue { get; set; }
        public float maxValue { get; set; } = 1f;
        public float value { get => m_value; set => m_value = Mathf.Clamp(value, minValue, maxValue); }

        public float normalizedValue
        {
            get { return Mathf.InverseLerp(minValue, maxValue, m_value); }
            set { this.value = Mathf.Lerp(minValue, maxValue, value); }
        }
    }
}
