/*
 * Splash step. ShowIt starts a timer that Update advances each frame; once DefaultFirstLoadingTime
 * (2 s) passes, the panel hides itself and shows the loading panel.
 */
using UnityEngine;
using KT.UI;
using UnityEngine.UI;


public class MusicFirstPanel : UIBase
{
	private bool _action; 
    private float _curTime;
    private const float MaxTime = UICtlGlobal.DefaultFirstLoadingTime; 

	public MusicFirstPanel()
	{

	}

    public override void ShowIt()
    {
        base.ShowIt();
        _curTime = 0;
        _action = true;
    }

    void Update()
    {
        if (!_action)
        {
            return;
        }

        _curTime += Time.deltaTime;

        if (_curTime >= MaxTime)
        {
            _curTime = 0;
            // Clearing _action makes the hand-off happen only once per ShowIt.
            _action = false;

            HideIt();

            UIManagerCtl.Instance.GetPanel(UICtlGlobal.MusicLoadingPanel).ShowIt();
        }
    }
}
