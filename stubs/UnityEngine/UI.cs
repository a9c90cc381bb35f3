// Stand-in for Unity's UI (UnityEngine.UI; not the engine): plain holders of the values that the game's
// scripts set and read.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Text : Behaviour
    {
        public string text = string.Empty;
        public int fontSize = 14;

        /// <summary>
        /// Line count times line height; lines are not wrapped.
        /// </summary>
        public float preferredHeight
        {
            get { return (text ?? string.Empty).Split('\n').Length * fontSize; }
        }
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class InputField : Behaviour
    {
        public string text = string.Empty;
    }

    public class CanvasScaler : Behaviour
    {
        public float scaleFactor = 1;
    }
}
