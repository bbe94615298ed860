// Stands in for the Unity engine's UI (UnityEngine.UI, UnityEngine.EventSystems): components that hold their values, nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.EventSystems
{
    [RequireComponent(typeof(RectTransform))]
    public class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public Color color = Color.white;
    }
    public abstract class MaskableGraphic : Graphic { }
    public class Text : MaskableGraphic { public string text = ""; }
    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }
    public class RawImage : MaskableGraphic { }

    public class Selectable : UIBehaviour { public bool interactable = true; }
    public class Button : Selectable { }
    public class Toggle : Selectable { public bool isOn; }
    public class Slider : Selectable
    {
        float v;
        public float minValue = 0f, maxValue = 1f;
        public bool wholeNumbers;
        public float value
        {
            get { return v; }
            // Clamps and rounds like Unity's Slider but raises no onValueChanged event.
            set { v = Mathf.Clamp(wholeNumbers ? Mathf.Round(value) : value, minValue, maxValue); }
        }
    }
    public class InputField : Selectable
    {
        public string text = "";
        public bool isFocused { get; private set; }
        public void ActivateInputField() { isFocused = true; }
    }
    public class ScrollRect : UIBehaviour
    {
        public float elasticity = 0.1f;
    }
}
