/*
 * UIRoleCtl fires a random idle trigger on a role's Animator. UIRoleObjResource loads role prefabs
 * from Resources once per path, keeps them in a static dictionary and places copies under a given
 * node. GetRoleObj returns the copy's UIRoleCtl, which callers then start with CreateIt.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIRoleCtl : MonoBehaviour
{
    public Animator _ani;

    public void CreateIt()
    {
        if(_ani != null)
        {
            /*随机播放动作*/
            string aniName = UICtlGlobal.UIRoleIdleAniName[Random.Range(0, UICtlGlobal.UIRoleIdleAniName.Count)];

            _ani.SetTrigger(aniName);
        }
    }

    public void ShowIt()
    {

    }

    public void HideIt()
    {

    }
}

/*资源*/
public class UIRoleObjResource
{
    private static Dictionary<string, GameObject> ResourceDic = new Dictionary<string, GameObject>();
    private static bool initFlag = false;

    public static void InitResource()
    {
        if (!initFlag)
        {
            initFlag = true;
        }
    }

    /*获取-资源*/
    public static GameObject GetResource(string path)
    {
        /*实例化*/
        if (!ResourceDic.ContainsKey(path))
        {
            // Only the first request for a path calls Resources.Load; later requests reuse the
            // stored result, whatever it was.
            GameObject resourceObj = (GameObject)Resources.Load(path);

            ResourceDic.Add(path, resourceObj);
        }

        return ResourceDic[path];
    }

    public static UIRoleCtl GetRoleObj(Transform tfNode, string path)
	{
		// With worldPositionStays true the copy keeps its world pose, so the next lines reset
		// local position, scale and rotation to put it at the node's origin.
		GameObject roleObj = GameObject.Instantiate (GetResource(path), tfNode, true);

		roleObj.transform.localPosition = Vector3.zero;
		roleObj.transform.localScale = Vector3.one;
		roleObj.transform.localEulerAngles = Vector3.zero;

		return roleObj.GetComponent<UIRoleCtl>();
	}
}
