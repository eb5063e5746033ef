// Stand-in for the engine's UI package (UnityEngine.UI): plain components holding the values the
// scripts read and set. Nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour { public string text = ""; }

    public class Slider : MonoBehaviour { public float value; }

    public class Scrollbar : MonoBehaviour { public float value; }

    public class Button : MonoBehaviour { }
}
