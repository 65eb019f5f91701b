/*
 * Sets up the sky of a level. EnvSkyBoxManager turns a level number into a sky id string through
 * EnvAssistResource.SkyBoxId. It parses that id as an index into the EnvSkyBoxGlobalData tables to
 * spawn a cached skybox prefab under itself and to set fog and ambient light in RenderSettings.
 * While playing, it keeps itself at the section's x and z at a set height. SelfRotateSpeedV3 spins
 * its object each frame at a per-second Euler rate. Instance is assigned only in CreateIt, so
 * CreateIt must run before Instance is used.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SelfRotateSpeedV3 : MonoBehaviour
{
   /// <summary>
   /// Degrees per second on each axis; scaling by Time.deltaTime makes the default one full turn
   /// about Y each second.
   /// </summary>
   public Vector3 V3Speed = new Vector3 (0.0f, 360.0f, 0.0f);

   void Update ()
   {
       transform.Rotate(V3Speed * Time.deltaTime);
   }
}

/// <summary>
/// Tables indexed by the parsed sky id; FogColor, AmbientColor and Fog_Dic have six rows, so ids 0
/// to 5 fit SetSkyFog, while SkyObjectName has seven entries.
/// </summary>
public class EnvSkyBoxGlobalData
{
    //雾的数据
    public static FogMode FogMode = FogMode.Linear;
    /// <summary>
    /// Used only by exponential fog modes; with Linear mode the start and end distances control the
    /// fog instead.
    /// </summary>
    public static float FogDensity = 0.008f;

    //雾的颜色
    public static Color[] FogColor = new[]
    {
        new Color(127.0f/255.0f,189.0f/255.0f,210.0f/255.0f),
        new Color(152.0f/255.0f,104.0f/255.0f,58.0f/255.0f),
        new Color(116.0f/255.0f,199.0f/255.0f,221.0f/255.0f),
        new Color(66.0f/255.0f,175.0f/255.0f,232.0f/255.0f),
        new Color(180.0f/255.0f,165.0f/255.0f,218.0f/255.0f),
        new Color(73.0f/255.0f,182.0f/255.0f,227.0f/255.0f)
    };

    //起始和终止动态偏移
    /// <summary>
    /// 关卡           起始距离              终止距离
    /// 101-199        100                  400
    /// 201-299        100                  400
    /// 301-399        100                  400
    /// 401-499        100                  400
    /// 501-599        100                  400
    /// 601-699        100                  400
    /// </summary>
    public static int[,] Fog_Dic = new[,] {  { 100,400 },  { 100,400 }, { 100,400 },
                                             { 100,400 },  { 100,400 }, { 100,400 } };

    //环境光颜色
    public static Color[] AmbientColor = new[]
    {
        new Color(158.0f/255.0f,181.0f/255.0f,225.0f/255.0f),
        new Color(158.0f/255.0f,181.0f/255.0f,225.0f/255.0f),
        new Color(158.0f/255.0f,181.0f/255.0f,225.0f/255.0f),
        new Color(158.0f/255.0f,181.0f/255.0f,225.0f/255.0f),
        new Color(158.0f/255.0f,181.0f/255.0f,225.0f/255.0f),
        new Color(158.0f/255.0f,181.0f/255.0f,225.0f/255.0f)
    };

    //skybox的资源名称表
    public static string[] SkyObjectName = new[]
    {
        "SkyBox/TTM_Sky_model0",
        "SkyBox/TTM_Sky_model1",
        "SkyBox/TTM_Sky_model0",
        "SkyBox/TTM_Sky_model0",
        "SkyBox/TTM_Sky_model0",
        "SkyBox/TTM_Sky_model0",
        "SkyBox/TTM_Sky_model0"
    };
}

public class EnvSkyBoxManager : MonoBehaviour
{
    private string _skyId;
    private bool _isPlay;
    private float _curHeight;

    /// <summary>
    /// Loaded prefabs keyed by resource path, so each path goes through Resources.Load once it
    /// succeeds; failed loads are not cached and are retried.
    /// </summary>
    private Dictionary<string, GameObject> _skyObjDic = new Dictionary<string, GameObject>();

    /// <summary>
    /// The live sky instance, destroyed before a new one is made and in HideIt.
    /// </summary>
    private GameObject curSkyObj;
    private static EnvSkyBoxManager _instance = null;
    public static EnvSkyBoxManager Instance
    {
        get
        {
            return _instance;
        }
    }

    /// <summary>
    /// Static, so it is shared by every manager instance; LateUpdate follows its position.
    /// </summary>
    private static IEnvSection _iSceneSection;

    public void CreateIt()
    {
        _instance = this;
    }

    public void ShowIt(IEnvSection iSceneSection, int level, int height)
    {
        _skyId = String.Empty;
        _isPlay = false;
        _iSceneSection = iSceneSection;
        _curHeight = height;

        // Only the exact level key is tried here; with no entry _skyId stays empty, no sky object
        // is made and the fallback fog is applied.
        if (EnvAssistResource.SkyBoxId.ContainsKey(level.ToString()))
        {
            _skyId = EnvAssistResource.SkyBoxId[level.ToString()].SkyID;
        }

        SetSkyBoxObject(_skyId);
    }

    public void UpShowIt(IEnvSection iSceneSection)
    {
        _iSceneSection = iSceneSection;
    }

    public string GetSkyResourceData(int level)
    {
        // Tries the exact level first, then the level divided by 100 with integer division, so
        // level 305 falls back to key "3"; returns empty when neither key exists.
        if (EnvAssistResource.SkyBoxId.ContainsKey(level.ToString()))
        {
            return EnvAssistResource.SkyBoxId[level.ToString()].SkyID;
        }
        else if (EnvAssistResource.SkyBoxId.ContainsKey((level / 100).ToString()))
        {
            return EnvAssistResource.SkyBoxId[(level / 100).ToString()].SkyID;
        }

        return string.Empty;
    }

    private void SetSkyFog(string skyIdIndex)
    {
        // An empty id gets a fixed red fog from 10 to 100 units with red ambient light.
        if (skyIdIndex.Equals(String.Empty))
        {
            SetFogValue(Color.red, Color.red, 10, 100);
        }
        else
        {
            // int.Parse throws on a non-numeric id; the parsed number indexes all three fog
            // tables.
            int index = int.Parse(skyIdIndex);
            SetFogValue(EnvSkyBoxGlobalData.AmbientColor[index],
                            EnvSkyBoxGlobalData.FogColor[index],
                                EnvSkyBoxGlobalData.Fog_Dic[index, 0],
                                    EnvSkyBoxGlobalData.Fog_Dic[index, 1]);
        }
    }

    private void SetSkyBoxObject(string skyIdIndex)
    {
        // The old instance is destroyed first, even when the new id is empty, so switching skies
        // replaces rather than stacks objects.
        if (curSkyObj != null)
        {
            Destroy(curSkyObj);
        }
        if (!skyIdIndex.Equals(string.Empty))
        {
            // _skyId changes only for a non-empty id; an empty id keeps the previous value.
            _skyId = skyIdIndex;
            string skyBoxName = EnvSkyBoxGlobalData.SkyObjectName[int.Parse(skyIdIndex)];

            if (!_skyObjDic.ContainsKey(skyBoxName))
            {
                GameObject go = Resources.Load(skyBoxName) as GameObject;
                if (go != null)
                {
                    _skyObjDic.Add(skyBoxName, go);
                }
            }
            if (_skyObjDic.ContainsKey(skyBoxName))
            {
                // Instantiated without a parent, then reparented and reset to a zero local pose so
                // the sky sits centred on this manager.
                curSkyObj = Instantiate(_skyObjDic[skyBoxName], null, true);

                if (curSkyObj != null)
                {
                    curSkyObj.gameObject.SetActive(true);
                    curSkyObj.transform.SetParent(this.transform);

                    curSkyObj.transform.localPosition = Vector3.zero;
                    curSkyObj.transform.localEulerAngles = Vector3.zero;
                    curSkyObj.transform.localScale = Vector3.one;
                }
            }
        }
        // Fog is applied whether or not a prefab loaded, so a missing resource still changes the
        // fog.
        SetSkyFog(skyIdIndex);
    }

    private void SetFogValue(Color ambientColor, Color fogColor, float startDis, float endDis)
    {
        RenderSettings.fog = true;
        RenderSettings.ambientSkyColor = ambientColor;
        RenderSettings.fogColor = fogColor;
        RenderSettings.fogMode = EnvSkyBoxGlobalData.FogMode;
        RenderSettings.fogDensity = EnvSkyBoxGlobalData.FogDensity;
        RenderSettings.fogStartDistance = startDis;
        RenderSettings.fogEndDistance = endDis;
    }

    /// <summary>
    /// Expects a sky id string like those ShowIt reads from SkyBoxId, not a level number.
    /// </summary>
    public void SetSkyBox(string baseData)
    {
        SetSkyBoxObject(baseData);
    }

    public void SetSkyHeight(float height)
    {
        _curHeight = height;
    }

    public string GetSkyBoxID()
    {
        return _skyId;
    }

    public void HideIt()
    {
        _isPlay = false;
        _iSceneSection = null;

        if (curSkyObj != null)
        {
            Destroy(curSkyObj);
        }

        // Only fog is switched off; the ambient sky colour stays as last set.
        RenderSettings.fog = false;
    }

    public void PlayIt()
    {
        _isPlay = true;
    }

    public void StopIt()
    {
        _isPlay = false;
    }

    void LateUpdate()
    {
        if (!_isPlay) { return; }

        if (_iSceneSection == null) { return; }

        // Runs after Update so the sky follows the section's final position for the frame, with y
        // held at _curHeight from ShowIt or SetSkyHeight.
        transform.position = new Vector3(_iSceneSection.EnvSectionPosition().x, _curHeight, _iSceneSection.EnvSectionPosition().z);
    }
}
