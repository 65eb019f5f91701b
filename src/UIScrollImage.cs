/*
 * Displays one shop entry with an icon sprite, a price label, a selection highlight and a lock
 * overlay. Each visual is tracked by a cached int set to -1 in CreateIt, so setters skip SetActive
 * calls that would change nothing. A different belongID forces a refresh, because the same pooled
 * entry can be reused for the other tab. A click reports the entry's tab and index through
 * ActionClick.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIScrollImage : MonoBehaviour {

    private Image _upImage;
    private string _pathName = string.Empty;

    //0 normal
    //1 select
    private Transform _normalImg;
    private Transform _selectImg;

    //0 lock
    //1 unlock
    private Transform _lockImg;

    private Transform _priceImg;
    private Text _priceTxt;

    private UIButton _upBtn;

    public delegate void ClickDelegate(int belongID, int indexID);

    public ClickDelegate ActionClick;

    private int _indexID;
    private int _belongID;
    /// <summary>
    /// -1 until first set, so the first ShowIt always applies the selection and lock visuals.
    /// </summary>
    private int _state;
    private int _lock;

    public void CreateIt() {
        _upImage = transform.Find("upImg").GetComponent<Image>();

        _normalImg = transform.Find("normal");
        _selectImg = transform.Find("select");

        _lockImg = transform.Find("lock");

        _priceImg = transform.Find("price");
        _priceTxt = _priceImg.Find("Text").GetComponent<Text>();

        _upBtn = gameObject.AddComponent<UIButton>();
        _upBtn.OnBindEventClick(OnButtonClick);

        _belongID = -1;
        _state = -1;
        _lock = -1;
    }

    public void ShowIt(string path, int selectState, int lockState, string price, int belongID, int indexID) {

        // The sprite is reloaded only when the path or tab changes.
        if (_pathName.Equals(path) == false || _belongID != belongID) {
            _pathName = path;
            _upImage.overrideSprite = EnvGameResLoad.GetSprite(_pathName);
        }

        if (_priceTxt.text.Equals(price) == false) {
            _priceTxt.text = price;
        }

        switch (selectState) {
            case 0:
                // _belongID still holds the previous tab here and is updated only at the end, so
                // moving an entry to another tab reapplies all visuals even when the state values
                // match.
                if (_state != 0 || _belongID != belongID) {
                    _state = 0;
                    _selectImg.gameObject.SetActive(false);
                }
                break;
            case 1:
                if (_state != 1 || _belongID != belongID) {
                    _state = 1;
                    _selectImg.gameObject.SetActive(true);
                }
                break;
        }

        switch (lockState) {
            case 0:
                // Locked shows both the lock overlay and the price; unlocked hides both.
                if (_lock != 0 || _belongID != belongID) {
                    _lock = 0;
                    _lockImg.gameObject.SetActive(true);
                    _priceImg.gameObject.SetActive(true);
                }
                break;
            case 1:
                if (_lock != 1 || _belongID != belongID) {
                    _lock = 1;
                    _lockImg.gameObject.SetActive(false);
                    _priceImg.gameObject.SetActive(false);
                }
                break;
        }

        _belongID = belongID;
        _indexID = indexID;
    }

    /// <summary>
    /// Unlike ShowIt, this keeps the stored tab, so a call with a different belongID reapplies the
    /// visual without changing the tab.
    /// </summary>
    public void SelectIt(int belongID, int selectState) {
        switch (selectState) {
            case 0:
                if (_state != 0 || _belongID != belongID) {
                    _state = 0;
                    _selectImg.gameObject.SetActive(false);
                }
                break;
            case 1:
                if (_state != 1 || _belongID != belongID) {
                    _state = 1;
                    _selectImg.gameObject.SetActive(true);
                }
                break;
        }
    }

    /// <summary>
    /// Same cached update as the lock part of ShowIt, used after a purchase.
    /// </summary>
    public void UnlockIt(int belongID, int lockState) {
        switch (lockState) {
            case 0:
                if (_lock != 0 || _belongID != belongID) {
                    _lock = 0;
                    _lockImg.gameObject.SetActive(true);
                    _priceImg.gameObject.SetActive(true);
                }
                break;
            case 1:
                if (_lock != 1 || _belongID != belongID) {
                    _lock = 1;
                    _lockImg.gameObject.SetActive(false);
                    _priceImg.gameObject.SetActive(false);
                }
                break;
        }
    }

    /// <summary>
    /// Reports the tab and index stored by the last ShowIt.
    /// </summary>
    public void OnButtonClick(GameObject go) {
        if (go.Equals(_upBtn.gameObject)) {

            if (ActionClick != null) {
                ActionClick(_belongID, _indexID);
            }
        }
    }
}
