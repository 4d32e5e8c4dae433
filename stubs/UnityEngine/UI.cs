// Stand-in for Unity's UI package: the members the game's scripts call.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        Sprite overridden;
        public Sprite sprite;
        public Sprite overrideSprite { get => overridden ?? sprite; set => overridden = value; }
        public float fillAmount;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Slider : Behaviour { }
}
