// Stand-in for UnityEngine.UI: plain holders of the values the game sets and the host's `show` prints.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }
    public class Text : Graphic
    {
        public string text = "";
    }
    public class Image : Graphic
    {
        public Sprite sprite;
        float fill = 1;
        public float fillAmount { get => fill; set => fill = Mathf.Clamp(value, 0, 1); }
    }
    public class Button : Behaviour
    {
        public bool interactable = true;
    }
    /// <summary>`send SLIDER set_value 0.5` moves it, as a drag would.</summary>
    public class Slider : Behaviour
    {
        float current;
        public float value { get => current; set => current = value; }
    }
    /// <summary>`send TOGGLE set_isOn false` switches it, as a tap would.</summary>
    public class Toggle : Behaviour
    {
        bool on;
        public bool isOn { get => on; set => on = value; }
    }
}
