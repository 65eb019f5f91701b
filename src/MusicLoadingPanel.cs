/*
 * Loading bar. ShowIt resets progress and starts a coroutine that raises the target to 100 after a
 * zero-second wait. Update moves the shown value one unit per frame toward the target, and at 100
 * it hides this panel and shows the main panel.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using KT.UI;
using UnityEngine.UI;
using System.Collections;

public class MusicLoadingPanel : UIBase
{
    private Image _imageProgress;

    private float _fillAmount;
    private float _curFillAmount;

	public MusicLoadingPanel()
	{

	}
    
    public override void CreateIt()
    {
        base.CreateIt();

        _imageProgress = transform.Find("Progress/Image").GetComponent<Image>();
    }


    public override void ShowIt()
    {
        base.ShowIt();
        _fillAmount = 0;
        _curFillAmount = 0;

        _imageProgress.fillAmount = 0f;

        StartCoroutine(ILoadLevel());
    }

    IEnumerator ILoadLevel()
    {
        yield return new WaitForSeconds(0f);

       
        AddFileAmout (100);

    }

    /// <summary>
    /// Adds to the target progress. Calls accumulate, and 100 means full.
    /// </summary>
    public void AddFileAmout(float value)
    {
        _fillAmount += value;
    }

    private void Update()
    {
        if (_curFillAmount < _fillAmount)
        {
            _curFillAmount++;
        }

        // Progress is kept on a 0–100 scale: for example, 50 steps in gives a fill of 0.5, so a
        // full bar takes about 100 frames.
        _imageProgress.fillAmount = _curFillAmount / 100;

        if (_curFillAmount >= 100f)
        {
            HideIt();

            UIManagerCtl.Instance.GetPanel(UICtlGlobal.MusicMainPanel).ShowIt();
        }

    }
}
