// A stand-in for the Unity engine's UI.
namespace UnityEngine.UI;

public class Image : Component
{
    /// <summary>
    /// All zero by default here; Unity's Image starts white.
    /// </summary>
    public Color color;
}
