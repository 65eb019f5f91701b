/*
 * A settings popup with two toggles, music and sound effects, each stored as 0 or 1 in
 * MusicPlayerData. ShowIt matches the On and Off icons to the saved values. Each click flips the
 * value, applies it through UIManagerCtl, updates the icons and calls Save. The music toggle also
 * starts or stops the bgm track.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicSettingPanel : UIBase
{
    private UIButton _btnClose;

    private UIButton _btnMusic;
    private UIButton _btnAudio;

    private GameObject _musicOn;
    private GameObject _musicOff;
    private GameObject _audioOn;
    private GameObject _audioOff;

    public override void CreateIt()
    {
        base.CreateIt();
        _btnClose = transform.Find("BtnClose").gameObject.AddComponent<UIButton>();
        _btnClose.OnBindEventClick(OnButtonClick);

        _btnMusic = transform.Find("BtnMusic").gameObject.AddComponent<UIButton>();
        _btnMusic.OnBindEventClick(OnButtonClick);
        _btnAudio = transform.Find("BtnAudio").gameObject.AddComponent<UIButton>();
        _btnAudio.OnBindEventClick(OnButtonClick);

        _musicOn = _btnMusic.transform.Find("On").gameObject;
        _musicOff = _btnMusic.transform.Find("Off").gameObject;
        _audioOn = _btnAudio.transform.Find("On").gameObject;
        _audioOff = _btnAudio.transform.Find("Off").gameObject;
    }

    public override void ShowIt()
    {
        base.ShowIt();
        MusicSet(MusicPlayerData.Instance.music);
        AudioSet(MusicPlayerData.Instance.audio);
    }

    private void MusicSet(int index)
    {
        // An index of 1 shows only On and 0 shows only Off. Any other value shows both icons, for
        // example 2 makes both conditions true.
        _musicOn.SetActive(index == 0 ? false : true);
        _musicOff.SetActive(index == 1 ? false : true);
    }

    private void AudioSet(int index)
    {
        _audioOn.SetActive(index == 0 ? false : true);
        _audioOff.SetActive(index == 1 ? false : true);
    }

    private void OnButtonClick(GameObject go)
    {
        if (go.Equals(_btnClose.gameObject))
        {
            HideIt();
        }
        else if (go.Equals(_btnMusic.gameObject))
        {
            // Any value other than 0 counts as on, so a stored 2 also switches to 0.
            if (MusicPlayerData.Instance.music == 0)
            {
                MusicPlayerData.Instance.music = 1;
                // The new setting goes to UIManagerCtl first, then bgm plays. Switching off stops
                // the music instead.
                UIManagerCtl.Instance.UseMusic(MusicPlayerData.Instance.music);
                UIManagerCtl.Instance.PlayMusic("bgm");
            }
            else
            {
                MusicPlayerData.Instance.music = 0;
                UIManagerCtl.Instance.UseMusic(MusicPlayerData.Instance.music);
                UIManagerCtl.Instance.StopMusic();
            }
            MusicSet(MusicPlayerData.Instance.music);
            // Save runs after each toggle, not when the popup closes.
            MusicPlayerData.Instance.Save();
        }
        else if (go.Equals(_btnAudio.gameObject))
        {
            // The sound effects toggle only passes the flag to UIManagerCtl; no sound is started
            // or stopped here.
            if (MusicPlayerData.Instance.audio == 0)
            {
                MusicPlayerData.Instance.audio = 1;
                UIManagerCtl.Instance.UseAudio(MusicPlayerData.Instance.audio);
            }
            else
            {
                MusicPlayerData.Instance.audio = 0;
                UIManagerCtl.Instance.UseAudio(MusicPlayerData.Instance.audio);
            }
            AudioSet(MusicPlayerData.Instance.audio);
            MusicPlayerData.Instance.Save();
        }
    }
}
