// Stand-in for UnityEngine.UI (not Unity's code): the UI components the game's scripts call.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        Material ownMaterial;
        public Color color { get; set; } = Color.white;
        /// <summary>A graphic given no material gets an empty one of its own.</summary>
        public Material material { get => ownMaterial ?? (ownMaterial = new Material()); set => ownMaterial = value; }
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
    }
}
