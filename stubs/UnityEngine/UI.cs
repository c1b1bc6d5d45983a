// Stand-in for the Unity engine: the UI components, which only keep what they show.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; }
    }

    public class Image : Behaviour
    {
        public Sprite sprite { get; set; }
    }

    public class Slider : Behaviour
    {
        public float value { get; set; }
    }
}
