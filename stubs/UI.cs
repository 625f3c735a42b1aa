// Stand-in for the game engine's UI (UnityEngine.UI) and for TMPro: the text and image components.
using UnityEngine;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}

namespace TMPro
{
    public class TextMeshPro : Behaviour
    {
        public string text;
        public Color color = Color.white;
    }
}
