// Stand-in for the Unity UI's RectTransformUtility, written to run the game headless.
// The screen is a fixed 1080 x 1920 pixels whose centre faces the rect's position: a screen point is
// placed on the rect's plane by its offset from the screen centre, scaled by the rect's world scale.
namespace UnityEngine
{
    public static class RectTransformUtility
    {
        internal const float ScreenWidth = 1080f;
        internal const float ScreenHeight = 1920f;

        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            Vector3 offset = new Vector3(screenPoint.x - ScreenWidth / 2f, screenPoint.y - ScreenHeight / 2f, 0f);
            worldPoint = rect.position + rect.rotation * Vector3.Scale(offset, rect.lossyScale);
            return true;
        }
    }
}
