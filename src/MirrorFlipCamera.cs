/*
 * When flipHorizontal is set, mirrors the camera's image left to right by scaling the projection's
 * x axis and inverting face culling while this camera renders.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
public class MirrorFlipCamera : MonoBehaviour
{
    Camera camera;
    public bool flipHorizontal;

    public MirrorFlipCamera()
    {
    }

    void Awake()
    {
        camera = GetComponent<Camera>();
    }

    void OnPreCull()
    {
        // Resetting first stops the flip from stacking on top of the previous frame's matrix.
        camera.ResetWorldToCameraMatrix();
        camera.ResetProjectionMatrix();
        Vector3 scale = new Vector3(flipHorizontal ? -1 : 1, 1, 1);
        camera.projectionMatrix = camera.projectionMatrix * Matrix4x4.Scale(scale);
    }

    void OnPreRender()
    {
        GL.invertCulling = flipHorizontal;
    }

    void OnPostRender()
    {
        GL.invertCulling = false;
    }
}
