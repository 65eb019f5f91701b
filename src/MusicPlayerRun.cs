/*
 * A static front for one MusicPlayerRunController. CreateIt builds the role for an index from the
 * path in EnvWorldAssistResource.WorldRoleObj, destroying any previous role, and places it at
 * PlayerOffsetPosition. The other methods forward to the current controller and, apart from
 * HideIt, expect CreateIt to have run.
 */
using UnityEngine;

public class MusicPlayerRun
{
    /// <summary>
    /// Starts at -1 so that the first CreateIt, including one with the default index 0, builds a
    /// role.
    /// </summary>
    private static int _curIndex = -1;
    private static MusicPlayerRunController _playerController;
    public static void CreateIt(int index = 0)
    {
        if (index != _curIndex)
        {
            _curIndex = index;
            if (_playerController != null)
            {
                GameObject.Destroy(_playerController.gameObject);
                _playerController = null;
            }
            if (_playerController == null)
            {
                _playerController = MusicPlayerRunResource.GetPlayer(EnvWorldAssistResource.WorldRoleObj[index.ToString()].Path);
                _playerController.transform.localPosition = MusicPlayerRunControllerGlobalData.PlayerOffsetPosition;
                _playerController.transform.localScale = Vector3.one;
                _playerController.transform.localEulerAngles = Vector3.zero;

                _playerController.CreateIt();
            }
        }
        // Runs even when the index is unchanged, so repeating CreateIt with the same index resets
        // the position and the idle trigger without rebuilding.
        _playerController.UpdatePosV3(MusicPlayerRunControllerGlobalData.PlayerOffsetPosition);
    }

    public static MusicPlayerRunController GetPlayer()
    {
        return _playerController;
    }

    public static void NextSection()
    {
        // Adds SectionOffsetPosition to the stored position: starting from (0,0,12) after
        // CreateIt, two calls give (0,0,80) and then (0,0,148).
        _playerController.UpdateStepPosV3(MusicPlayerRunControllerGlobalData.SectionOffsetPosition);
    }


    public static void SetPosition(Vector3 position)
    {
        _playerController.UpdatePosV3(MusicPlayerRunControllerGlobalData.PlayerOffsetPosition);
    }


    public static void ShowIt()
    {
        _playerController.ShowIt();
    }

    public static void HideIt()
    {
        if (_playerController != null)
        {
            _playerController.HideIt();
        }
    }

    public static void PlayIt()
    {
        _playerController.PlayIt();
    }

    public static void StopIt()
    {
        _playerController.StopIt();
    }


}
