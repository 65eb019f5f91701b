using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Helpers over MusicPlayerData. Every change is saved at once, and every change of gold is
/// announced through UICallBackManager so the shop and the menu refresh.
/// </summary>
public class MusicPlayerDataAssist
{
    #region 活动关
    public static bool isRewardMode()
    {
        return MusicPlayerData.Instance.rewardMode;
    }

    public static void SetRewardMode(bool value)
    {
        MusicPlayerData.Instance.rewardMode = value;
        MusicPlayerData.Instance.Save();
    }
    #endregion

    #region 关卡
    /// <summary>
    /// The level number shown to the player; 0 is the guide level.
    /// </summary>
    public static int GetCurLevel()
    {
        return MusicPlayerData.Instance.gameLevel;
    }

    /*进入下一关*/
    public static void SetLevel()
    {
        MusicPlayerData.Instance.gameLevel++;
        MusicPlayerData.Instance.Save();
    }

    /// <summary>
    /// The level index to build, within the levels 1..UiMaxLevel that the EnvLevelID table holds
    /// in a row from 1. Level 0 stays 0; later levels wrap, so with 11 levels held level 12 builds
    /// level 1. A reward level is always built from index 0.
    /// </summary>
    public static int GetSectionLevel()
    {
        int level = MusicPlayerData.Instance.gameLevel;
        if (level <= 0 || isRewardMode())
        {
            return 0;
        }

        Dictionary<string, EnvLevelIDData> levelDic = EnvSectionResource.LevelIdScene;
        int maxLevel = 0;
        while (levelDic != null && maxLevel < UICtlGlobal.UiMaxLevel && levelDic.ContainsKey((maxLevel + 1).ToString()))
        {
            maxLevel++;
        }

        if (maxLevel == 0)
        {
            return 0;
        }
        return (level - 1) % maxLevel + 1;
    }

    /// <summary>
    /// Level 0 shows the guide name of the current mode; any other level shows "第N关".
    /// </summary>
    public static string GetFinishName()
    {
        if (MusicPlayerData.Instance.gameLevel == 0)
        {
            return MusicPlayerData.Instance.gameMode == 0 ? UICtlGlobal.LevelZeroName : UICtlGlobal.LevelZeroHellName;
        }
        return "第" + GetCurLevel() + "关";
    }
    #endregion

    #region 设置
    /*普通/地狱 切换*/
    public static void SetGameMode()
    {
        MusicPlayerData.Instance.gameMode = MusicPlayerData.Instance.gameMode == 0 ? 1 : 0;
        MusicPlayerData.Instance.Save();
    }

    public static void SetVibration()
    {
        MusicPlayerData.Instance.vibration = MusicPlayerData.Instance.vibration == 0 ? 1 : 0;
        MusicPlayerData.Instance.Save();
    }

    public static void SetMusic()
    {
        MusicPlayerData.Instance.music = MusicPlayerData.Instance.music == 0 ? 1 : 0;
        MusicPlayerData.Instance.Save();
    }
    #endregion

    #region 金币
    public static void AddGold(int value)
    {
        SetGold(MusicPlayerData.Instance.gold + value);
    }

    public static void SetGold(int value)
    {
        MusicPlayerData.Instance.gold = value;
        MusicPlayerData.Instance.Save();
        UICallBackManager.Instance.Order();
    }

    public static bool IsEnoughGold(int price)
    {
        return MusicPlayerData.Instance.gold >= price;
    }

    /// <summary>
    /// Pays the price when the gold covers it and tells whether it did; otherwise nothing changes.
    /// </summary>
    public static bool MiniGold(int price)
    {
        if (!IsEnoughGold(price))
        {
            return false;
        }
        SetGold(MusicPlayerData.Instance.gold - price);
        return true;
    }

    /// <summary>
    /// True when some role or assist not owned yet costs no more than the gold held.
    /// </summary>
    public static bool GetLockMiniGold()
    {
        if (EnvUIAssistResource.UIRoleID != null)
        {
            foreach (KeyValuePair<string, UIRoleIDData> pair in EnvUIAssistResource.UIRoleID)
            {
                if (GetRole(int.Parse(pair.Key)) == 0 && IsEnoughGold(int.Parse(pair.Value.Price)))
                {
                    return true;
                }
            }
        }
        if (EnvUIAssistResource.UIAssistRoleID != null)
        {
            foreach (KeyValuePair<string, UIAssistRoleIDData> pair in EnvUIAssistResource.UIAssistRoleID)
            {
                if (GetAssist(int.Parse(pair.Key)) == 0 && IsEnoughGold(int.Parse(pair.Value.Price)))
                {
                    return true;
                }
            }
        }
        return false;
    }
    #endregion

    #region 角色和辅助
    /*1拥有 0未拥有*/
    public static int GetRole(int index)
    {
        return MusicPlayerData.Instance.ownRoles.Contains(index) ? 1 : 0;
    }

    public static int GetAssist(int index)
    {
        return MusicPlayerData.Instance.ownAssists.Contains(index) ? 1 : 0;
    }

    public static void SetRole(int index)
    {
        if (GetRole(index) == 0)
        {
            MusicPlayerData.Instance.ownRoles.Add(index);
            MusicPlayerData.Instance.Save();
        }
    }

    public static void SetAssistRole(int index)
    {
        if (GetAssist(index) == 0)
        {
            MusicPlayerData.Instance.ownAssists.Add(index);
            MusicPlayerData.Instance.Save();
        }
    }

    /// <summary>
    /// belongId 0 is a role, 1 an assist. An owned item becomes the selected one and the world is
    /// refreshed; a locked item is only previewed by the shop, so nothing changes here.
    /// </summary>
    public static void SelectRoleAndAssist(int belongId, int indexId)
    {
        MusicPlayerData data = MusicPlayerData.Instance;
        switch (belongId)
        {
            case 0:
                if (GetRole(indexId) == 1 && data.selectRole != indexId)
                {
                    data.selectRole = indexId;
                    data.Save();
                    EnvSectionAssist.RefreshPlayer(indexId);
                }
                break;
            case 1:
                if (GetAssist(indexId) == 1 && data.selectAssist != indexId)
                {
                    int lastIndex = data.selectAssist;
                    data.selectAssist = indexId;
                    data.Save();
                    EnvSectionAssist.RefreshAssist(lastIndex, indexId);
                }
                break;
        }
    }
    #endregion
}
