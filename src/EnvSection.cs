/*
 * Routes environment calls to two persistent manager components, one for sections and one for the
 * sky box, and sends task calls to TaskManager.Instance. InitResource must run first: it
 * initializes the resource tables and, on its first call only, creates both managers on new
 * GameObjects that survive scene loads. Until then every section and sky call does nothing;
 * CreateProp and GetProp_PRS return null and GetSectionSkyBox returns an empty string. ShowIt
 * hides both managers before showing, while UpShowIt updates them without hiding.
 */
using System.Collections.Generic;
using UnityEngine;
using PathCreation;

/// <summary>
/// 环境节点
/// </summary>
public class EnvSection
{
    /// <summary>
    /// Public static layer index and tag, which any code can read or change; nothing else in this
    /// file uses them.
    /// </summary>
    public static int PropLayer = 11;

    public static string AccelerateTag = "Prop_Accelerate";

    // 节点经纪人名称
    private static string SectionName = "SectionManager";
    // 天空经纪人名称
    private static string SkyBoxName = "SkyBoxManager";


    /// <summary>
    /// 初始环境
    /// </summary>
    /// <param name="first">是否是第一次加载资源</param>
    public static void InitResource(bool first = false)
    {
        // Resource initialization runs on every call, passing first through to the section
        // resources; only the manager creation below is guarded by _initFlag.
        EnvAssistResource.InitResource();
        EnvSectionResource.InitResource(first);

        if (!_initFlag)
        {
            // The flag is set before the objects are built, so a repeat call never creates a
            // second pair of managers.
            _initFlag = true;

            GameObject GO = new GameObject(SectionName);

            // DontDestroyOnLoad keeps the object, and with it the static reference to its
            // component, valid across scene changes.
            Object.DontDestroyOnLoad(GO);
            _envSectionManager = GO.AddComponent<EnvSectionManager>();
            // CreateIt runs right after AddComponent, so the manager is set up before any other
            // call here can reach it.
            _envSectionManager.CreateIt();

            GameObject GOSky = new GameObject(SkyBoxName);
            Object.DontDestroyOnLoad(GOSky);
            _skyBoxManager = GOSky.AddComponent<EnvSkyBoxManager>();
            _skyBoxManager.CreateIt();
        }
    }

    // 方案A
    public static void InitLoadPlanA_1()
    {
    }

    public static void InitLoadPlanA_2()
    {
    }

    public static void InitLoadPlanA_3()
    {
    }


    // 方案B
    public static void InitLoadPlanB_1()
    {
    }

    public static void InitLoadPlanB_2()
    {
    }

    public static void InitLoadPlanB_3()
    {
    }

    public static void InitLoadPlanB_4()
    {
    }

    public static void InitLoadPlanB_5()
    {
    }

    public static void InitLoadPlanB_6()
    {
    }

    public static void InitLoadPlanB_7()
    {
    }

    public static void InitLoadPlanB_8()
    {
    }

    public static void InitLoadPlanB_9()
    {
    }


    // 方案C
    public static void InitLoadPlanC_1()
    {
    }

    public static void InitLoadPlanC_2()
    {
    }

    public static void InitLoadPlanC_3()
    {
    }


    /// <summary>
    /// 环境隐藏
    /// </summary>
    public static void HideIt()
    {
        if (_envSectionManager != null)
        {
            _envSectionManager.HideIt();
        }

        if (_skyBoxManager != null)
        {
            _skyBoxManager.HideIt();
        }
    }

    /// <summary>
    /// 场景显示
    /// </summary>
    /// <param name="isection">场景</param>
    public static void ShowIt(IEnvSection isection, int level)
    {
        // Hiding first makes both managers leave their current state before the new section and
        // level are shown.
        HideIt();

        if (_envSectionManager != null)
        {
            _envSectionManager.ShowIt(isection, level);
        }

        if (_skyBoxManager != null)
        {
            _skyBoxManager.ShowIt(isection, level, 0);
        }
    }

    /// <summary>
    /// 场景显示
    /// </summary>
    /// <param name="isection">场景</param>
    public static void UpShowIt(IEnvSection isection)
    {
        // Unlike ShowIt, nothing is hidden first; both managers only receive the section as an
        // update.
        if (_envSectionManager != null)
        {
            _envSectionManager.UpShowIt(isection);
        }

        if (_skyBoxManager != null)
        {
            _skyBoxManager.UpShowIt(isection);
        }
    }

    /// <summary>
    /// 环境驱动
    /// </summary>
    public static void PlayIt()
    {
        if (_envSectionManager != null)
        {
            _envSectionManager.PlayIt();
        }

        if (_skyBoxManager != null)
        {
            _skyBoxManager.PlayIt();
        }
    }

    /// <summary>
    /// 环境停止
    /// </summary>
    public static void StopIt()
    {
        if (_envSectionManager != null)
        {
            _envSectionManager.StopIt();
        }

        if (_skyBoxManager != null)
        {
            _skyBoxManager.StopIt();
        }
    }

    /// <summary>
    /// 区域删除障碍
    /// </summary>
    public static void ClearRangeProp(Vector3 pos, float dis)
    {
        if (_envSectionManager != null)
        {
            _envSectionManager.ClearRangePropSection(pos, dis);
        }
    }

    /// <summary>
    /// 区域障碍重置
    /// </summary>
    public static void ResetRangeProp(Vector3 pos, float dis)
    {
        if (_envSectionManager != null)
        {
            _envSectionManager.ResetRangePropSection(pos, dis);
        }
    }

    /// <summary>
    /// 场景回归到真实场景
    /// </summary>
    public static void RealWorld()
    {
        if (_envSectionManager != null)
        {
            _envSectionManager.TransferRealWorld();
        }
    }

    /// <summary>
    /// 场景选择--直连
    /// </summary>
    public static void Transfer(string baseData)
    {
        if (_envSectionManager != null)
        {
            // int.Parse runs only when the manager exists and throws on text that is not an
            // integer: "3" passes 3, while "3a" throws.
            _envSectionManager.TransferSpaceStart(int.Parse(baseData));
        }
    }

    /// <summary>
    /// 场景选择-左侧
    /// </summary>
    public static void SelectLeftSide(Vector3 pos)
    {
        if (_envSectionManager != null)
        {
            _envSectionManager.SideLeftSection(pos);
        }
    }

    /// <summary>
    /// 场景选择-右侧
    /// </summary>
    public static void SelectRightSide(Vector3 pos)
    {
        if (_envSectionManager != null)
        {
            _envSectionManager.SideRightSection(pos);
        }
    }

    /// <summary>
    /// 场景选择-支线
    /// </summary>
    public static void SelectCustomSide(Vector3 pos, string baseData)
    {
        if (_envSectionManager != null)
        {
            // baseData must be integer text, parsed the same way as in Transfer.
            _envSectionManager.SideBranchSection(pos, int.Parse(baseData));
        }
    }

    /// <summary>
    /// 场景选择-隐形
    /// </summary>
    public static void StealthSection(Vector3 pos, Vector3 rot, string baseData)
    {
        if (_envSectionManager != null)
        {
            // Unlike Transfer and SelectCustomSide, baseData is forwarded as text without parsing.
            _envSectionManager.CreateStealthSection(pos, rot, baseData);
        }
    }

    /// <summary>
    /// 障碍重做
    /// </summary>
    public static void PropRecycle(GameObject gameObject)
    {
        if (_envSectionManager != null)
        {
            _envSectionManager.PropRecycleSection(gameObject);
        }
    }

    /// <summary>
    /// 障碍独立
    /// </summary>
    public static void IndependentProp(GameObject gameObject)
    {
        if (_envSectionManager != null)
        {
            _envSectionManager.IndependentPropSection(gameObject);
        }
    }

    public static void CreateSectionRoad()
    {
        if (_envSectionManager != null)
        {
            _envSectionManager.CreateRoad();
        }
    }

    /// <summary>
    /// 创建小节障碍/装饰/演出
    /// </summary>
    public static Transform CreateProp(string index, Vector3 pos)
    {
        if (_envSectionManager != null)
        {
            // Delegates with baseData "0"; the chain ends in the full overload with rotation
            // Vector3.zero and scale Vector3.one.
            return CreateProp(index, "0", pos);
        }
        return null;
    }

    /// <summary>
    /// 创建小节障碍/装饰/演出
    /// </summary>
    public static Transform CreateProp(string index, string baseData, Vector3 pos)
    {
        if (_envSectionManager != null)
        {
            return CreateProp(index, baseData, pos, Vector3.zero, Vector3.one);
        }
        return null;
    }

    /// <summary>
    /// 创建小节障碍/装饰/演出
    /// </summary>
    public static Transform CreateProp(string index, string baseData, Vector3 pos, Vector3 rot, Vector3 scale)
    {
        if (_envSectionManager != null)
        {
            // Each overload repeats the null check, so any of them returns null on its own before
            // InitResource.
            return _envSectionManager.CreatePropSection(index, baseData, pos, rot, scale);
        }
        return null;
    }

    /// <summary>
    /// 强行打断小节切换
    /// </summary>
    public static void BreakCycle()
    {
        if (_envSectionManager != null)
        {
            _envSectionManager.BreakCycleSection();
        }
    }

    /// <summary>
    /// 障碍对象回收-对象名称回收
    /// </summary>
    public static void PropRecycle_Name(string propName)
    {
        if (_envSectionManager != null)
        {
            _envSectionManager.PropRecycleLogic_Name(propName);
        }
    }

    /// <summary>
    /// 障碍对象回收-对象实例
    /// </summary>
    public static void PropRecycleLogic_GameObject(GameObject go)
    {
        if (_envSectionManager != null)
        {
            _envSectionManager.PropRecycleLogic_GameObject(go);
        }
    }

    /// <summary>
    /// 障碍对象回收-并重做
    /// </summary>
    public static void PropRecycle_GameObject(GameObject go, string index, Vector3 position, Vector3 rotation, Vector3 scale)
    {
        if (_envSectionManager != null)
        {
            // The old object is recycled before its replacement is created with baseData "0"; the
            // new prop's Transform is not returned.
            _envSectionManager.PropRecycleLogic_GameObject(go);
            _envSectionManager.CreatePropSection(index, "0", position, rotation, scale);
        }
    }

    /// <summary>
    /// 获取障碍对象位置
    /// </summary>
    public static List<EnvSpawnDic_PRS> GetProp_PRS(string propName)
    {
        if (_envSectionManager != null)
        {
            return _envSectionManager.GetProp_PRS(propName);
        }
        // Returns null rather than an empty list when no section manager exists.
        return null;
    }

    /// <summary>
    /// 选择天空-直接
    /// </summary>
    public static void SelectSkyDirect(string baseData)
    {
        if (_skyBoxManager != null)
        {
            _skyBoxManager.SetSkyBox(baseData);
        }
    }

    /// <summary>
    /// 天空高度
    /// </summary>
    public static void SelectSkyHeight(float height)
    {
        if (_skyBoxManager != null)
        {
            _skyBoxManager.SetSkyHeight(height);
        }
    }

    /// <summary>
    /// 独立选择天空
    /// </summary>
    public static void SelectSkyWithLevel(string selectLevel)
    {
        // Parses the level, gets its sky data from the sky manager, and applies that data the way
        // SelectSkyDirect applies its argument; non-integer text throws from int.Parse.
        if (_skyBoxManager != null)
        {
            //取得季节天空
            string bgData = _skyBoxManager.GetSkyResourceData(int.Parse(selectLevel));
            //天空显示应用
            _skyBoxManager.SetSkyBox(bgData);
        }
    }

    /// <summary>
    /// 获取当前天空
    /// </summary>
    public static string GetSectionSkyBox()
    {
        if (_skyBoxManager != null)
        {
            return _skyBoxManager.GetSkyBoxID();
        }
        return string.Empty;
    }

    /// <summary>
    /// 显示任务管理
    /// </summary>
    public static void TaskShow(ITaskSection iTaskSection)
    {
        // Task calls go straight to TaskManager.Instance and do not depend on InitResource having
        // run.
        TaskManager.Instance.ShowIt(iTaskSection);
    }

    /// <summary>
    /// 关闭任务管理
    /// </summary>
    public static void TaskHide()
    {
        TaskManager.Instance.HideIt();
    }

    /// <summary>
    /// 初始化任务数据
    /// </summary>
    public static void TaskInit(string baseData)
    {
        TaskManager.Instance.Init(baseData);
    }

    /// <summary>
    /// 任务数据统计
    /// </summary>
    public static void TaskCollection(TaskType taskType, int count = 1)
    {
        // count defaults to 1, so a call without it forwards a single occurrence of taskType.
        TaskManager.Instance.TaskCollection(taskType, count);
    }
    // 初始化标记
    private static bool _initFlag = false;
    // 节点管理者
    private static EnvSectionManager _envSectionManager = null;
    // 天空管理者
    private static EnvSkyBoxManager _skyBoxManager = null;
}
