// Stand-in for the Blur image effect of Unity's Standard Assets: a plain behaviour that is enabled
// while a puzzle is open; nothing is rendered, so nothing is blurred.
namespace UnityStandardAssets.ImageEffects
{
    /// <summary>
    /// Empty, unlike Standard Assets' Blur, which blurs the camera image.
    /// </summary>
    public class Blur : UnityEngine.MonoBehaviour { }
}
