// Stand-in for the Unity engine (Camera, Renderer, RenderSettings, GL, Gizmos, FogMode), written to
// run the game headless. Nothing is drawn: these hold the values that the game gives them.
namespace UnityEngine
{
    // An enabled camera's object gets OnPreCull, OnPreRender and OnPostRender every frame (see Engine).
    public class Camera : Behaviour
    {
        public Matrix4x4 projectionMatrix { get; set; } = Matrix4x4.identity;

        public void ResetWorldToCameraMatrix()
        {
        }

        public void ResetProjectionMatrix()
        {
            projectionMatrix = Matrix4x4.identity;
        }
    }

    public class Renderer : Component
    {
        public int lightmapIndex { get; set; } = -1;
        public Vector4 lightmapScaleOffset { get; set; } = new Vector4(1f, 1f, 0f, 0f);
    }

    public class MeshRenderer : Renderer
    {
    }

    public class TrailRenderer : Renderer
    {
    }

    public enum FogMode
    {
        Linear = 1,
        ExponentialSquared = 3
    }

    public static class RenderSettings
    {
        public static bool fog { get; set; }
        public static Color fogColor { get; set; }
        public static FogMode fogMode { get; set; } = FogMode.ExponentialSquared;
        public static float fogDensity { get; set; }
        public static float fogStartDistance { get; set; }
        public static float fogEndDistance { get; set; } = 300f;
        public static Color ambientSkyColor { get; set; }
    }

    public static class GL
    {
        public static bool invertCulling { get; set; }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }
    }
}
