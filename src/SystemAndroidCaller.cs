/*
 * Calls methods on the current Android activity through a lazily created singleton. The
 * constructor fetches the activity from UnityPlayer, and each public method calls a named Java
 * method on it. Any exception is written to the console instead of being thrown, so a failure
 * leaves the default result. Two static flags choose simulation calls over the normal ones for
 * quitting and for messages.
 */
using UnityEngine;
using System;

public class SystemAndroidCaller {
	private AndroidJavaClass mJavaClass;
	private AndroidJavaObject mJavaObject;

    private static int QuitSimulationFlag = 0;
    /// <summary>
    /// 消息模拟器开关
    /// </summary>
    private static int MessageSimulationFlag = 0;

    private static SystemAndroidCaller _instance;


    private SystemAndroidCaller()
    {
        try
        {
            // If this fails, mJavaObject stays null, and every later call throws inside its own
            // try block and is only logged.
            mJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            mJavaObject = mJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
        }
        catch(Exception ex)
        {
            Console.WriteLine(ex);
        }
    

    }
    // 单件构造
    public static SystemAndroidCaller Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new SystemAndroidCaller();
			}
			return _instance;
		}
	}

    public void QuitGame()
    {
        if (QuitSimulationFlag == 0)
        {
            this.ShowQuitPanel();
        }
        else
        {
            this.QuitGameSimulation();
        }
    }

	public void ShowQuitPanel(){
        // Stays 0 if the Java call fails, which leads to the in-game exit panel.
        int quituiFlag = 0;
        try
        {
            quituiFlag = mJavaObject.Call<int>("QuitGameCtr");
        }catch(Exception ex)
        {
            Console.WriteLine(ex);
        }
        // Example: if QuitGameCtr returns 1, the Java side is asked to quit directly; if it
        // returns 0, MusicExitPanel is shown.
        if (quituiFlag == 0)//显示退出UI面板
        {
               UIManagerCtl.Instance.GetPanel("MusicExitPanel").ShowIt();
        }else//直接退出游戏
        {
            try
            {
                mJavaObject.Call("QuitGame");
            }catch(Exception ex)
            {
                Console.WriteLine(ex);
            }
        }
    }

    private void QuitGameSimulation()
    {
        try
        {
            mJavaObject.Call("QuitSimulation");
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex);
        }
    }

    public void Shake()
	{
        try
        {
            mJavaObject.Call("Shake");
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex);
        }

    }

	public int ADButton()
	{
        // Defaults to 1, which is what the caller gets when the Java call fails.
        int result = 1;
        try
        {
            result = mJavaObject.Call<int>("ADButton");            
        }
        catch (Exception ex)
        {            
            Console.WriteLine(ex);
        }
        return result;
    }

    #region 消息通知模块

    /// <summary>
    /// 处理消息的函数
    /// </summary>
    /// <param name="str"></param>
    public void MessageNotification(string str)
    {
        // At 0 the string goes to the Java MessageNotification method; any other value sends it to
        // MessageSimulation instead.
        if (MessageSimulationFlag == 0)
        {
            try
            {
                mJavaObject.Call("MessageNotification", str);
            }catch(Exception ex)
            {
                Console.WriteLine(ex);
            }
        }
        else
        {
            MessageSimulation(str);
        }


    }

    public void MessageSimulation(string str)
    {
        try
        {
            mJavaObject.Call("MessageSimulation", str);
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex);
        }    
    }

    #endregion

}
