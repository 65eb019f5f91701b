/*
 * Wraps a UIButton with three states: hidden (0), unlocked (1) with the Image child hidden, and
 * locked (2) with the Image child shown. ClickAction is invoked only in the unlocked state.
 * CreateIt must run before any state is set.
 */
using UnityEngine;

public class UIMaskButton : MonoBehaviour {

    private UIButton _btn;

    private Transform _btnBgTf;

    public delegate void ClickDelegate();

    public ClickDelegate ClickAction;

    private int _state = 0;

    public void CreateIt() {
        _btn = gameObject.AddComponent<UIButton>();
        _btn.OnBindEventClick(OnButtonClick);

        _btnBgTf = transform.Find("Image");
    }

    public void SetState_Hide() {
        _state = 0;
        gameObject.SetActive(false);
    }

    public void SetState_Unlock()
    {
        _state = 1;

        gameObject.SetActive(true);
        _btnBgTf.gameObject.SetActive(false);
    }

    public void SetState_Lock() {
        _state = 2;

        gameObject.SetActive(true);
        _btnBgTf.gameObject.SetActive(true);
    }

    public void OnButtonClick(GameObject go) {
        if (go.Equals(_btn.gameObject)) {
            // Clicks in the locked state, or with no action assigned, are ignored.
            if (_state == 1 && ClickAction != null) {
                ClickAction();
            }
        }
    }
}
