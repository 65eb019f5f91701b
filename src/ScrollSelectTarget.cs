/*
 * Places this object on one slot of a looping ring of positions from
 * ScrollSelectGlobalData.RolePositionList and moves it one slot per Left or Right call, tweening
 * position and scale between neighbouring slots. CreateIt has to run first, since it resets the
 * transform and caches the two tween components that the move methods use. Slot 0 is the large
 * front slot. Whenever the object lands there while ShowIt has bound a target, it reports its own
 * id through ISelectTarget.SelectTargetID.
 */
using UnityEngine;
using UGUI;

public class ScrollSelectTarget : MonoBehaviour {

    private Tween3DScale _tween3DScale;
    private Tween3DPosition _tween3DPosition;

    /// <summary>
    /// Current slot in the position list; 0 is the front slot drawn at _scaleMax.
    /// </summary>
    private int _scrollIndex;
    /// <summary>
    /// Id given to CreateIt and reported when this object reaches slot 0.
    /// </summary>
    private int _idIndex;
    private ISelectTarget _iSelectTarget;

    private readonly Vector3 _scaleMax = ScrollSelectGlobalData.ScaleMax;
    private readonly Vector3 _scaleMin = ScrollSelectGlobalData.ScaleMin;
    private readonly System.Collections.Generic.List<Vector3> _listV3 = ScrollSelectGlobalData.RolePositionList;

    public void CreateIt(int index) {
        transform.localPosition = Vector3.zero;
        transform.localScale = Vector3.one;
        transform.localEulerAngles = Vector3.zero;

        _tween3DScale = GetComponent<Tween3DScale>();
        _tween3DPosition = GetComponent<Tween3DPosition>();

        _idIndex = index;
    }

    /// <summary>
    /// index must be a valid slot in the position list; the object jumps there without tweening.
    /// </summary>
    public void ShowIt(ISelectTarget ivalue, int index) {
        _iSelectTarget = ivalue;

        _scrollIndex = index;

        if (_scrollIndex == 0) {
            transform.localScale = _scaleMax;
        }
        else {
            transform.localScale = _scaleMin;
        }
        transform.localPosition = _listV3[_scrollIndex];

        TargetSelectZero();
    }

    public void HideIt() {

        _iSelectTarget = null;
    }

    public void Left() {

        // Stepping left from slot 0 wraps to the last slot.
        if (_scrollIndex - 1 < 0) {
            _scrollIndex = _listV3.Count - 1;
        }
        else {
            _scrollIndex = _scrollIndex - 1;
        }

        // Reaching slot Count-3 snaps into place instead of tweening; with five slots, moving from
        // slot 3 to slot 2 jumps directly.
        if (_scrollIndex == (_listV3.Count - 3)) {
            transform.localPosition = _listV3[(_listV3.Count - 3)];
        }
        else {
            // The tween starts at the slot one higher, wrapping to 0: with five slots, going from
            // 0 to 4 tweens from slot 0 to slot 4.
            int fromIndex = (_scrollIndex + 1) < _listV3.Count ? (_scrollIndex + 1) : 0;
            TweenPosition(_listV3[fromIndex], _listV3[_scrollIndex]);
        }

        // Scale only changes when leaving slot 0 for the last slot or when arriving at slot 0;
        // other slots keep _scaleMin.
        if (_scrollIndex == (_listV3.Count - 1)) {
            TweenScale(_scaleMax, _scaleMin);
        }
        else if (_scrollIndex == 0) {
            TweenScale(_scaleMin, _scaleMax);
        }

        TargetSelectZero();
    }

    public void Right() {

        if ((_scrollIndex + 1) >= _listV3.Count) {
            _scrollIndex = 0;
        }
        else {
            _scrollIndex = _scrollIndex + 1;
        }

        // Mirrors Left: reaching slot Count-2 snaps, so with five slots moving from 2 to 3 jumps
        // directly.
        if (_scrollIndex == (_listV3.Count - 2)) {
            transform.localPosition = _listV3[(_listV3.Count - 2)];
        }
        else {
            int fromIndex = (_scrollIndex - 1) < 0 ? (_listV3.Count - 1) : (_scrollIndex - 1);
            TweenPosition(_listV3[fromIndex], _listV3[_scrollIndex]);
        }

        // Slot 1 is where a rightward move from the front slot ends, so the object shrinks there.
        if (_scrollIndex == 1) {
            TweenScale(_scaleMax, _scaleMin);
        }
        else if (_scrollIndex == 0) {
            TweenScale(_scaleMin, _scaleMax);
        }

        TargetSelectZero();
    }

    private void TweenScale(Vector3 fromV3, Vector3 toV3) {
        _tween3DScale.ResetToBeginning();
        _tween3DScale.from = fromV3;
        _tween3DScale.to = toV3;
        _tween3DScale.Play();
    }

    private void TweenPosition(Vector3 fromV3, Vector3 toV3) {
        _tween3DPosition.ResetToBeginning();
        _tween3DPosition.from = fromV3;
        _tween3DPosition.to = toV3;
        _tween3DPosition.Play();
    }

    /// <summary>
    /// Runs after every placement; after HideIt clears the target, moves report nothing.
    /// </summary>
    private void TargetSelectZero() {
        if (_scrollIndex == 0 && _iSelectTarget != null) {
            _iSelectTarget.SelectTargetID(_idIndex);
        }
    }
}
