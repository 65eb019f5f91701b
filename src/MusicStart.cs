using UnityEngine;

/// <summary>
/// Start-up component of the first scene: loads configuration, communication, track, world and UI
/// resources, then shows the first panel, which hands on to the loading panel and the main menu.
/// </summary>
public class MusicStart : MonoBehaviour
{
    void Start()
    {
        EnvConfiguration.InitResource();
        EnvComCaller.InitResource();
        EnvSection.InitResource(true);
        EnvWorldSection.InitResource();
        EnvUISection.InitResource();

        UIManagerCtl.Instance.GetPanel(UICtlGlobal.MusicFirstPanel).ShowIt();
    }
}
