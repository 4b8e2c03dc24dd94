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
        public float fillAmount = 1;
    }
    public class Button : Behaviour
    {
        public bool interactable = true;
    }
    public class Slider : Behaviour
    {
        public float value;
    }
    public class Toggle : Behaviour
    {
        public bool isOn;
    }
}
