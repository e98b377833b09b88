// Stand-in for the Unity engine's UI buttons: only the colours that the game's scripts set.
namespace UnityEngine.UI {

    public struct ColorBlock {
        public Color normalColor;
    }

    public class Button : Component {
        public ColorBlock colors;
    }
}
