/*
 * Receives a numeric message string and splits it into a tens part that selects the event and a
 * units digit that carries its result. Successful outcomes are forwarded to the matching UI panel.
 */
using UnityEngine;

public class Communication : MonoBehaviour
{
    public void OnMessageCall(string str)
    {
        // int.Parse throws on text that is not an integer. Example: "42" gives n = 4 and p = 2, so
        // the finish panel's BuySuccessNormal runs, while "40" gives p = 0 and nothing happens.
        int m = int.Parse(str);
        int n = m / 10;
        int p = m % 10;
        // Values of n outside 1 to 6 match no case and are ignored, including negatives such as
        // -12, which gives n = -1.
        switch (n)
        {
            case 1: // 开始游戏
                break;
            case 2: // 购买
                {
                    // A units digit of 0 means no success, so the panel is not called.
                    if (p != 0)
                    {
                      MusicShopPanel shopPanel = (MusicShopPanel)UIManagerCtl.Instance.GetPanel("MusicShopPanel");
                      shopPanel.BuySuccess();
                    }
                }
                break;
            case 3: // 复活
                {
                    if (p != 0)
                    {
                      MusicRebornPanel rebornPanel = (MusicRebornPanel)UIManagerCtl.Instance.GetPanel("MusicRebornPanel");
                      rebornPanel.BuySuccess();
                    }
                }
                break;
            case 4: // 奖励
                {
                    if (p != 0)
                    {
                      MusicFinishPanel finishPanel = (MusicFinishPanel)UIManagerCtl.Instance.GetPanel("MusicFinishPanel");
                      finishPanel.BuySuccessNormal();
                    }
                }
                break;
            case 5: // 双倍
                {
                    if (p != 0)
                    {
                      MusicFinishPanel finishPanel = (MusicFinishPanel)UIManagerCtl.Instance.GetPanel("MusicFinishPanel");
                      finishPanel.BuySuccessMul();
                    }
                }
                break;
            case 6: // 重生
                {
                    if (p == 0)
                    {
                      MusicRebornPanel rebornPanel = (MusicRebornPanel)UIManagerCtl.Instance.GetPanel("MusicRebornPanel");
                      rebornPanel.BuyRestartSuccess();
                    }
                    else
                    {
                      MusicRebornPanel rebornPanel = (MusicRebornPanel)UIManagerCtl.Instance.GetPanel("MusicRebornPanel");
                      rebornPanel.BuyRestartSuccess();
                    }
                }
                break;
        }
    }

}
