// Stand-in for the Unity engine (UnityEngine): plain state holders and the player loop; no rendering, sound or physics.
using System.Collections.Generic;
using UnityEngine.EventSystems;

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

        /// <summary>Creates a default Material when there is none.</summary>
        public virtual Material material { get => m_material ??= new Material(); set => m_material = value; }
        public virtual void SetMaterialDirty() => materialDirtyCount++;
    }

    public class MaskableGraphic : Graphic
    {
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

        public Sprite sprite { get; set; }
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable { get; set; } = true;
        public virtual void OnPointerExit(PointerEventData eventData) { }

        public virtual void Select()
        {
            if (EventSystem.current) EventSystem.current.SetSelectedGameObject(gameObject);
        }
    }

    public class Button : Selectable
    {
    }
}
