// Stand-in for the Unity engine's TextAsset (outside code): a text file under Assets/Resources.
namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }

        public string text { get; private set; }
    }
}
