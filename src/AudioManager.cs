/*
 * Plays named clips through a lazily created singleton that keeps one AudioSource per name. The
 * first PlayAudio for a name loads the clip via AudioResource, adds a child GameObject under the
 * persistent prefab instance and caches it as an AudioUnit. Later calls restart that cached
 * source. Type 0 is background music and type 1 is effects, each gated by its own switch, and
 * StopBackGround stops each cached type 0 unit.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioManager
{
    #region - 定义 -
    /// <summary>
    /// 音源包装
    /// </summary>
    public class AudioUnit
    {
        public AudioUnit(string name, int type, AudioSource source)
        {
            _audioName = name;
            _audioType = type;
            _audioSource = source;
        }
        public string pAudioName
        {
            get
            {
                return _audioName;
            }
        }
        public int pAudioType
        {
            get
            {
                return _audioType;
            }
        }
        public AudioSource pAudioSource
        {
            get
            {
                return _audioSource;
            }
        }
        public void Play()
        {
            if (null != _audioSource)
            {
                // Re-enables the source before playing, because Stop leaves it disabled.
                _audioSource.enabled = true;
                _audioSource.Play();
            }
        }
        public void Stop()
        {
            if (null != _audioSource)
            {
                _audioSource.Stop();
                _audioSource.enabled = false;
            }
        }
        private int _audioType;
        private AudioSource _audioSource;
        private string _audioName = string.Empty;
    }
    #endregion

    #region - 单例 -
    private static AudioManager _instance = null;
    // 单件构造
    public static AudioManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new AudioManager();
            }
            return _instance;
        }
    }
    #endregion

    #region - 数据成员 -
    private GameObject audioGo;
    /// <summary>
    /// Both switches start at 0, which mutes that category. PlayAudio returns early until UseMusic
    /// (type 0) or UseAudio (type 1) is set to a nonzero value, and any other type value passes
    /// both checks.
    /// </summary>
    public int UseMusic = 0;
    public int UseAudio = 0;
    Dictionary<string, AudioUnit> audioUnitDic = new Dictionary<string, AudioUnit>();
    #endregion

    #region - 构造析构 -
    public AudioManager()
    {
        // The prefab instance is the parent of every created audio object, so keeping it across
        // scene loads keeps the cached sources alive.
        audioGo = AudioResource.GetAudioPrefab();
        Object.DontDestroyOnLoad(audioGo);
    }
    #endregion

    #region - 方法 -
    /// <summary>
    /// 播放音乐
    /// </summary>
    public void PlayAudio(string name, bool loop = false, int type = 1)
    {
        if (type == 0 && UseMusic == 0)
            return;
        if (type == 1 && UseAudio == 0)
            return;

        AudioUnit unit = null;
        // loop and type take effect only here, on the first call for a name; later calls reuse the
        // stored source and ignore new values.
        if (!audioUnitDic.ContainsKey(name))
        {
            //加载资源
            AudioClip clip = AudioResource.GetAudioResource(name);

            // Nothing is cached on a missing clip, so each later call asks again and gets null
            // from AudioResource's cache.
            if (clip == null)
                return;
            //创建音乐源
            GameObject go = new GameObject(string.Format("Audio_{0}", name));
            go.transform.parent = audioGo.transform;
            go.transform.localPosition = Vector3.zero;
            AudioSource source = go.AddComponent<AudioSource>();
            source.clip = clip;
            source.loop = loop;
            source.playOnAwake = true;
            source.Play();
            unit = new AudioUnit(name, type, source);
            audioUnitDic.Add(name, unit);
        }
        else
        {
            unit = audioUnitDic[name];
            if (unit != null)
            {
                // A playing source is stopped first, so a repeat call restarts the clip from the
                // start instead of being ignored.
                if (unit.pAudioSource.isPlaying)
                {
                    unit.Stop();
                }
                unit.Play();
            }
        }
    }

    public void StopBackGround()
    {
        foreach (string key in audioUnitDic.Keys)
        {
            if (audioUnitDic[key].pAudioType == 0)
            {
                audioUnitDic[key].Stop();
            }
        }
    }

    #endregion
}
