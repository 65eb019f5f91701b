/*
 * A lazily created singleton that keeps a list of IUICallBack listeners and, when Order is called,
 * calls PlayerDataCallBack on each one in registration order.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// UICallBackManager是一个全局监控器
/// </summary>
public class UICallBackManager
{
	/// <summary>
	/// 注册的接受通知人
	/// </summary>
	private List<IUICallBack> mNotifyList = new List<IUICallBack>();

    private static UICallBackManager _instance = null;
    public static UICallBackManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new UICallBackManager();
            }
            return _instance;
        }
    }
    public UICallBackManager()
    {

    }

    /// <summary>
    /// 发送订阅
    /// </summary>
    public void Order()
    {
        NotifyOnCallBackSure();
    }

    /// <summary>
    /// 注册
    /// </summary>
    /// <param name="notify"></param>
    public void RegisterNotify(IUICallBack notify)
    {
        // Registering the same listener twice has no effect, so each listener is called once per
        // Order.
        if (!mNotifyList.Contains(notify))
        {
            mNotifyList.Add(notify);
        }
    }

    /// <summary>
    /// 注销
    /// </summary>
    /// <param name="notify"></param>
    public void UnRegisterNotify(IUICallBack notify)
    {
        if (mNotifyList.Contains(notify))
        {
            mNotifyList.Remove(notify);
        }
    }



	/// <summary>
	/// 通知所有注册者
	/// </summary>
	private void NotifyOnCallBackSure()
	{
		// Count is read on each pass, so a listener added during notification is also called in
		// that same pass.
		for (int i = 0; i < mNotifyList.Count; i++)
		{
			mNotifyList[i].PlayerDataCallBack();
		}
	}

   
}
