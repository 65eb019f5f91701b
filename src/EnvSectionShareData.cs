/*
 * Lazily created shared holder of per-run counters such as coins and diamonds, which InitShareData
 * resets.
 */
using System.Collections.Generic;

public class EnvSectionShareData
{
    // Statics
    private static EnvSectionShareData _shareData = null;
    public static bool UseSpeedMul = false;
    /// <summary>
    /// Evaluated once at class initialisation, while UseSpeedMul is still false, so it starts at 1
    /// and does not follow later changes to UseSpeedMul.
    /// </summary>
    public static float CurSpeedMul = UseSpeedMul ? EnvSectionGlobalData.SpeedMul : 1f;
    
    // Fields
    public int Grade = 1;
    public int GoldCoin;
    public int GoldCoinMul;
    public int Diamond;
    public Dictionary<string, int> ConditionTransferCountDic = new Dictionary<string, int>();

    public static EnvSectionShareData GetInstance()
    {
        if (_shareData == null)
        {
            _shareData = new EnvSectionShareData();
        }
        return _shareData;
    }

    /// <summary>
    /// Grade is left unchanged.
    /// </summary>
    public void InitShareData()
    {
        this.GoldCoin = 0;
        this.GoldCoinMul = 1;
        this.Diamond = 0;
        this.ConditionTransferCountDic.Clear();
    }
}
