// Stand-in for the Unity engine's UI, which does not run here: the members that the game's scripts call.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    // Shown and hidden through its GameObject; play/ passes on its click.
    public class Button : MonoBehaviour
    {
    }
}
