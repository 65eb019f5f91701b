/*
 * Moves the camera rig toward the transform given by ICamera, but only as a timed transition.
 * After ShowIt sets the target and PlayIt enables play, SetChangeTime starts a lerp that Update
 * runs, and the lerp ends by notifying EnvSectionAssist. Outside a transition, Update leaves the
 * position alone.
 */
using UnityEngine;

public class MusicCameraController : MonoBehaviour, IFastShadow
{
    public Transform InsideCameraTf;
    private ICamera _iCamera;
    private bool _isPlay;

    /// <summary>
    /// 记录当前位置
    /// </summary>
    private Vector3 curPosition;
    /// <summary>
    /// 当前的变换时间
    /// </summary>
    private float curChangeTime;
    /// <summary>
    /// 是否使用变换时间
    /// </summary>
    private bool useChangeTime;
    /// <summary>
    /// 最大变换时间
    /// </summary>
    private float maxChangeTime = 0.5F;

    void Update()
    {
        if (_iCamera == null)
        {
            return;
        }
        if (!_isPlay)
        {
            return;
        }
        if (useChangeTime)
        {//变换
            curChangeTime += Time.deltaTime;
            if (curChangeTime <= maxChangeTime)
            {
                // The end point is read each frame, so a moving target is tracked. Example: 0.25
                // seconds into the 0.5 second move, the rig is halfway from curPosition.
                transform.position = Vector3.Lerp(curPosition, _iCamera.GetCameraTransform().position, curChangeTime / maxChangeTime);
            }
            else
            {
                // Snaps to the target and stores it as the start point of the next transition.
                this.useChangeTime = false;
                this.curChangeTime = 0F;
                this.transform.position = _iCamera.GetCameraTransform().position;
                this.curPosition = this.transform.position;
                EnvSectionAssist.CameraChangeFinish();
            }
        }
    }
    /// <summary>
    /// 用来设置快影技能 位置
    /// </summary>
    public Vector3 FastShadowPosition()
    {
        return transform.position;
    }

    /// <summary>
    /// 显示
    /// </summary>
    public void ShowIt(ICamera iCamera)
    {
        this._iCamera = iCamera;
        this._isPlay = false;
        // Records the start point for the next transition; play stays off until PlayIt.
        this.curPosition = this.transform.position;
        this.curChangeTime = 0F;
        this.useChangeTime = false;
    }
    /// <summary>
    /// 隐藏
    /// </summary>
    public void HideIt()
    {
        this._iCamera = null;
    }
    /// <summary>
    /// 启动
    /// </summary>
    public void PlayIt()
    {
        this._isPlay = true;

    }
    /// <summary>
    /// 停止
    /// </summary>
    public void StopIt()
    {
        this._isPlay = false;
    }

    /// <summary>
    /// 设置使用变换时间
    /// </summary>
    public void SetChangeTime()
    {
        this.useChangeTime = true;
        EnvSectionAssist.PreCameraChangeFinish();
    }
}
