/*
 * Lazily created singleton that holds run state shared between panels, such as the current
 * section, the gold used as the reward-mode reward, and the ModeSpeed the menu sets.
 */
using UnityEngine;

public class UICtlShareData 
{
    private static UICtlShareData _sharedData = null;

    public int curSection;
    public int maxSection;
    public int curGold;
    public bool rebornPanelDelay; 
    public float ModeSpeed = 1f; 
	public int curRestartCount;
	public int curShootVictoryCount; 

	public UICtlShareData()
	{

	}

    public static UICtlShareData GetInstance()
    {
        if (_sharedData == null)
        {
            _sharedData = new UICtlShareData();
        }
        return _sharedData;
    }

    /// <summary>
    /// Resets only section, gold and the reborn delay; ModeSpeed and the two counters keep their
    /// values and have their own resets.
    /// </summary>
    public void Init()
    {
        curSection = 0;
        maxSection = 5;
        curGold = 0;
        rebornPanelDelay = false; 
    }
	public void ResetRestartCount()
	{
		curRestartCount = 0;
	}

	public void ResetShootVictoryCount()
	{
		curShootVictoryCount = 0;
	}
}
