// Stand-in for the engine's UnityEngine.TextAsset: a text loaded from a bundle.
namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; }

        public TextAsset(string _text)
        {
            text = _text;
        }
    }
}
