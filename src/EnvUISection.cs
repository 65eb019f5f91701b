/// <summary>
/// Runs game startup. Every InitResource call forwards to four resource holders. Only the first
/// call also preloads the base assets, role object prefabs and assist role object prefabs named in
/// the UI tables, then hides the "MusicRunPanel" panel.
/// </summary>
public class EnvUISection
{
    private static bool _initFlag = false;
    public static void InitResource()
    {
        EnvUIAssistResource.InitResource();
        EnvGameResLoadResource.InitResource();

        UIRoleObjResource.InitResource();
        UIAssistRoleObjResource.InitResource();


        if (!_initFlag)
        {
            // The flag is set before the steps, so a step that throws is not retried on a later
            // call.
            _initFlag = true;

            //1
            InitLoadPlanA_1();
            //2
            InitLoadPlanA_2();
            //3
            InitLoadPlanA_3();


            InitLoadPlanA_4();
        }
    }

    /// <summary>
    /// 1 加载了基础资源
    /// </summary>
    public static void InitLoadPlanA_1()
    {
        foreach (var value in EnvUIAssistResource.UIResLoad)
        {
            EnvGameResLoadResource.GetResource(value.Value.Path);
        }
    }

    /// <summary>
    /// 2 加载了角色物体
    /// </summary>
    public static void InitLoadPlanA_2()
    {
        foreach (var value in EnvUIAssistResource.UIRoleObj)
        {
            UIRoleObjResource.GetResource(value.Value.Path);
        }
    }

    public static void InitLoadPlanA_3()
    {
        foreach (var value in EnvUIAssistResource.UIAssistRoleObj)
        {
            UIAssistRoleObjResource.GetResource(value.Value.Path);
        }
    }

    public static void InitLoadPlanA_4()
    {

        // GetPanel builds the panel on first use, so this also instantiates it before hiding it.
        UIManagerCtl.Instance.GetPanel("MusicRunPanel").HideIt();

    }
}
