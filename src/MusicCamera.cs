/*
 * Static access point for one MusicCameraController. CreateIt instantiates the camera prefab from
 * Resources the first time, and the other methods forward to that controller. Each forwarding
 * method does nothing, and GetCamera returns null, until CreateIt has run.
 */
using UnityEngine;

public class MusicCamera
{
    private static string ResourcePath = "MainCamera/MusicPlayer/MusicMainCamera";
    private static MusicCameraController _cameraController;

    public MusicCamera()
    {
    }

    /// <summary>
    /// 添加相机
    /// </summary>
    public static void CreateIt()
    {
        if (_cameraController == null)
        {
            // Instantiated with no parent, so local position equals world position.
            GameObject go = GameObject.Instantiate((GameObject)Resources.Load(ResourcePath), null, true);
            go.transform.localPosition = MusicPlayerRunControllerGlobalData.PlayerOffsetPosition;
            go.transform.localScale = Vector3.one;
            go.transform.localEulerAngles = Vector3.zero;
            _cameraController = go.GetComponent<MusicCameraController>();
        }
        // Runs on every call, so calling CreateIt again moves an existing camera back to the
        // player offset.
        _cameraController.transform.localPosition = MusicPlayerRunControllerGlobalData.PlayerOffsetPosition;
    }


    /// <summary>
    /// 获得相机
    /// </summary>
    public static MusicCameraController GetCamera()
    {
        return _cameraController;
    }
    /// <summary>
    /// 设置位置
    /// </summary>
    /// <param name="position"></param>
    public static void SetPosition(Vector3 position)
    {
        if (_cameraController != null)
        {
            _cameraController.transform.localPosition = position;
        }
    }
    /// <summary>
    /// 显示
    /// </summary>
    public static void ShowIt(ICamera iCamera)
    {
        if (_cameraController != null)
        {
            // The controller stores iCamera as its target; PlayIt must follow before any movement
            // happens.
            _cameraController.ShowIt(iCamera);
        }
    }
    /// <summary>
    /// 隐藏
    /// </summary>
    public static void HideIt()
    {
        if (_cameraController != null)
        {
            _cameraController.HideIt();
        }
    }
    /// <summary>
    /// 启动
    /// </summary>
    public static void PlayIt()
    {
        if (_cameraController != null)
        {
            _cameraController.PlayIt();
        }
    }
    /// <summary>
    /// 停止
    /// </summary>
    public static void StopIt()
    {
        if (_cameraController != null)
        {
            _cameraController.StopIt();
        }
    }
    /// <summary>
    /// 使用变换时间
    /// </summary>
    public static void SetChangeTime()
    {
        if (_cameraController != null)
        {
            // Starts a 0.5 second move toward the target's camera transform, which runs in the
            // controller's Update.
            _cameraController.SetChangeTime();
        }
    }
}
