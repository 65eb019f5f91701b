/*
 * Shows the failure screen with a completion percentage and offers either a reborn button or a
 * restart button. From section 2 onward it also runs a countdown in Update, and the restart button
 * appears once the countdown passes RebornCountDownTime. A reborn click sends a notification
 * through SystemAndroidCaller. Restart clicks are counted in shared data, and the click that
 * reaches RebornRestartADMax sends a notification instead of restarting. BuySuccess and
 * BuyRestartSuccess hide the panel and call reborn or restart on EnvSectionAssist.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicRebornPanel : UIBase
{
    private UIButton _btnReborn;
    private UIButton _btnRestart;
    private Text _progressTxt;

    private float _curCountDownTime;
    /// <summary>
    /// Read from UICtlGlobal once, when the panel instance is built.
    /// </summary>
    private float MaxCountDownTime = UICtlGlobal.RebornCountDownTime;
    private bool _useCountDown;

    public Animator CountDownAni;

    public override void CreateIt()
    {
        base.CreateIt();
        _btnReborn = transform.Find("BtnGroup/BtnReborn").gameObject.AddComponent<UIButton>();
        _btnReborn.OnBindEventClick(OnButtonClick);
        _btnRestart = transform.Find("BtnGroup/BtnRestart").gameObject.AddComponent<UIButton>();
        _btnRestart.OnBindEventClick(OnButtonClick);
        _progressTxt = transform.Find("Progress/Txt").GetComponent<Text>();
    }

    public override void ShowIt()
    {
        base.ShowIt();

        _curCountDownTime = 0;
        // The percentage is cut down to a whole number: curSection 3 of maxSection 8 gives 37.5,
        // shown as 37 %. The 100d makes the division floating point.
        _progressTxt.text = "完成度: " + (int)(100d * UICtlShareData.GetInstance().curSection / UICtlShareData.GetInstance().maxSection) + " %";

        // Below section 2 only restart is offered, and no countdown runs.
        if (UICtlShareData.GetInstance().curSection < 2)
        {
            _btnReborn.gameObject.SetActive(false);
            _btnRestart.gameObject.SetActive(true);

            _useCountDown = false;
            if (CountDownAni != null)
            {
                CountDownAni.SetTrigger("Idle");
            }
        }
        else
        {
            _btnReborn.gameObject.SetActive(true);
            _btnRestart.gameObject.SetActive(false);

            _useCountDown = true;
            if (CountDownAni != null)
            {
                CountDownAni.SetTrigger("Action");
            }

            // Reborn stays visible only when ADButton returns 1. The countdown runs either way.
            if (SystemAndroidCaller.Instance.ADButton() == 1)
            {
                _btnReborn.gameObject.SetActive(true);
            }
            else
            {
                _btnReborn.gameObject.SetActive(false);
            }
        }
    }

    private void Update()
    {
        if (_useCountDown)
        {
            _curCountDownTime += Time.deltaTime;
            // When the countdown ends, restart appears next to reborn, and the timer stays stopped
            // until ShowIt runs again.
            if (_curCountDownTime > MaxCountDownTime)
            {
                _curCountDownTime = 0;
                _btnRestart.gameObject.SetActive(true);
                _useCountDown = false;
                if (CountDownAni != null)
                {
                    CountDownAni.SetTrigger("Idle");
                }
            }
        }
    }

    public void OnButtonClick(GameObject go)
    {
        if (go.Equals(_btnReborn.gameObject))
        {
            UIManagerCtl.Instance.PlayAudio("click");
            // Reborn is requested as notification "3", and the panel stays open after the click.
            SystemAndroidCaller.Instance.MessageNotification("3");
        }
        else if (go.Equals(_btnRestart.gameObject))
        {
            UIManagerCtl.Instance.PlayAudio("click");

            UICtlShareData.GetInstance().curRestartCount++;
            // With RebornRestartADMax at 3, the third click resets the counter and sends "6", and
            // the panel stays open without restarting.
            if (UICtlShareData.GetInstance().curRestartCount >= UICtlGlobal.RebornRestartADMax)
            {
                UICtlShareData.GetInstance().ResetRestartCount();
                SystemAndroidCaller.Instance.MessageNotification("6");
                return;
            }

            HideIt();
            EnvSectionAssist.GameRestart();
        }
    }

    /*购买成功*/
    public void BuySuccess()
    {
        HideIt();
        EnvSectionAssist.GameReborn();
    }

    public void BuyRestartSuccess()
    {
        HideIt();
        EnvSectionAssist.GameRestart();
    }
}
