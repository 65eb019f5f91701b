/*
 * A lazily created singleton that owns the UI root. The constructor instantiates the UI camera,
 * treats its first child as the canvas that panels are parented to, and keeps the camera and event
 * system alive across scene loads. It also applies the audio and music flags from MusicPlayerData
 * to AudioManager. GetPanel and ReleaseIt forward to UIPanelResource's panel cache.
 */
using UnityEngine;

public class UIManagerCtl
{
    private Transform _canvas;
    public UIManagerCtl()
    {
        GameObject cameraObj = UICameraResource.GetUICamera(null);
        cameraObj.transform.position = Vector3.zero;
        // The UI camera prefab must have the canvas as child 0; GetChild throws if it has no
        // children.
        _canvas = cameraObj.transform.GetChild(0).transform;
        GameObject.DontDestroyOnLoad(cameraObj);
        GameObject.DontDestroyOnLoad(EventSystemResource.GetEventSystem(null));

        AudioManagerInit();
    }

    private static UIManagerCtl _instance = null;
    public static UIManagerCtl Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new UIManagerCtl();
            }
            return _instance;
        }
    }


    public UIBase GetPanel(string name)
    {
        return UIPanelResource.GetUIPanel(name, _canvas);
    }

    public void ReleaseIt()
    {
        UIPanelResource.ReleaseResource();
    }

    #region 音频管理
    public void AudioManagerInit()
    {
        UseAudio(MusicPlayerData.Instance.audio);
        UseMusic(MusicPlayerData.Instance.music);
    }

    /// <summary>
    /// 音效
    /// </summary>
    /// <param name="name"></param>
    public void PlayAudio(string name)
    {
        AudioManager.Instance.PlayAudio(name, false, 1);
    }

    /// <summary>
    /// 背景音乐
    /// </summary>
    /// <param name="name"></param>
    public void PlayMusic(string name)
    {
        // The same call as PlayAudio except for the boolean and the last argument.
        AudioManager.Instance.PlayAudio(name, true, 0);
    }

    public void StopMusic()
    {
        AudioManager.Instance.StopBackGround();
    }

    public void UseAudio(int flag)
    {
        AudioManager.Instance.UseAudio = flag;
    }

    public void UseMusic(int flag)
    {
        AudioManager.Instance.UseMusic = flag;
    }
    #endregion
}
