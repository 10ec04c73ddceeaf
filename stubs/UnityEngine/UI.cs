// Stand-in for the game engine's UI components (UnityEngine.UI), with only the members src/ uses.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Slider : Behaviour
    {
        float current;
        public float value { get => current; set => current = Math.Clamp(value, 0, 1); }
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}
