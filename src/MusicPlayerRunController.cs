/*
 * A MonoBehaviour on the role prefab that tracks the role's local position and a timed kick.
 * CreateIt registers the static instance and caches the Animator's transform. UpdatePosV3 places
 * the role at an absolute local position and UpdateStepPosV3 moves it by an offset; both cancel
 * any kick in progress. ActionAni starts a timer that Update advances until ForwardTime has
 * passed, then reports the position to EnvSectionAssist.ActionToBall. The camera and section
 * interface members return the role's transform or fixed values.
 */
using UnityEngine;

public class MusicPlayerRunController : MonoBehaviour,IEnvSection, ICamera
{
    /// <summary>
    /// Set only by CreateIt, so it refers to the most recently created role.
    /// </summary>
    private static MusicPlayerRunController _instance;

    public static MusicPlayerRunController GetInstance()
    {
        return _instance;
    }

    public Animator Ani;
    private Transform AniTf;

    private float _maxTime = MusicPlayerRunControllerGlobalData.ForwardTime;
    private float _forwardDistance = MusicPlayerRunControllerGlobalData.ForwardDistance;


    /// <summary>
    /// The base for UpdateStepPosV3, which adds to this value rather than reading the transform.
    /// </summary>
    private Vector3 _localPosV3;
    private bool _move;
    private float _curTime;

    private Vector3 _curPosV3;

    public void CreateIt()
    {
        _instance = this;
        if (Ani != null)
        {
            Ani.SetTrigger(MusicPlayerRunControllerGlobalData.RoleIdleAniName);
        }
        // AniTf is filled only here, so the position methods and RebornIt need CreateIt to have
        // run with Ani assigned.
        if (Ani != null && AniTf == null)
        {
            AniTf = Ani.transform;
        }

        _move = false;
        _curTime = 0f;
    }

    public void ShowIt()
    {

    }

    public void HideIt()
    {

    }

    public void PlayIt()
    {

    }

    public void StopIt()
    {

    }

    public void RebornIt()
    {
        AniTf.localPosition = Vector3.zero;
        if (Ani != null)
        {
            Ani.SetTrigger(MusicPlayerRunControllerGlobalData.RoleIdleAniName);
        }
    }

    public void UpdatePosV3(Vector3 posV3)
    {
        _move = false;
        _curTime = 0f;

        _localPosV3 = posV3;
        this.transform.localPosition = _localPosV3;
        AniTf.localPosition = Vector3.zero;

        if (Ani != null)
        {
            Ani.SetTrigger(MusicPlayerRunControllerGlobalData.RoleIdleAniName);
        }
    }

    public void UpdateStepPosV3(Vector3 posV3)
    {
        _move = false;
        _curTime = 0f;

        _localPosV3 += posV3;
        this.transform.localPosition = _localPosV3;
        AniTf.localPosition = Vector3.zero;

        if (Ani != null)
        {
            Ani.SetTrigger(MusicPlayerRunControllerGlobalData.RoleIdleAniName);
        }
    }



    public void ActionAni()
    {
        _move = true;
        if (Ani != null)
        {
            Ani.SetTrigger("FootBall");
        }
    }


    private void Update()
    {
        if (_move)
        {
            _curTime += Time.deltaTime;
            // Fires once per ActionAni. At 60 frames per second (about 0.0167 s per frame) the
            // 26th frame passes 0.43 s; the timer then clears and _move stops further calls.
            if (_curTime >= _maxTime)
            {
                EnvSectionAssist.ActionToBall(this.transform.localPosition);
                if (Ani != null)
                {
                    Ani.SetTrigger(MusicPlayerRunControllerGlobalData.RoleFinishAniName);
                }
                _curTime = 0f;
                _move = false;
            }


        }
    }

    public Transform GetCameraTransform()
    {
        return this.transform;
    }

    public float GetCameraGoundY()
    {
        return 0;
    }

    public Vector3 EnvSectionPosition()
    {
        return this.transform.position;
    }

    public Transform EnvSectionTransform()
    {
        return this.transform;
    }

    public float EnvSectionSpeed()
    {
        return 0;
    }

    public int EnvSectionState()
    {
        return 0;
    }

    public void EnvSectionSpaceStart(Vector3 pos, int baseData)
    {

    }

    public void EnvSectionSpaceEnd(Vector3 pos)
    {

    }

    public void EnvSectionRealWordStart(Vector3 pos)
    {

    }

    public void EnvSectionRealWordEnd(Vector3 pos)
    {

    }

}
