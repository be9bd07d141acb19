/// <summary>
/// Replaces only the alpha of a renderer's material color; using renderer.material gives the
/// renderer its own material copy.
/// </summary>
public static class RendererExtensions
{
    public static void SetMaterialAlpha(this UnityEngine.Renderer renderer, float newAlpha)
    {
        UnityEngine.Color newColor = renderer.material.color;
        newColor.a = newAlpha;
        renderer.material.color = newColor;
    }
}
