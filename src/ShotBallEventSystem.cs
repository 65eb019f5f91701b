/*
 * Turns drags over a UI area into shot input. CreateIt finds the "Node" child and its
 * "ShotBallArea" rect, then hides the node. ShowIt shows the node and sets the IShootBall
 * receiver; HideIt hides it and drops the receiver. Each drag step maps the pointer onto the
 * area's world plane and sends that point as the direction.
 */
using UnityEngine;
using UnityEngine.EventSystems;


public class ShotBallEventSystem : MonoBehaviour, IDragHandler, IEndDragHandler, IBeginDragHandler
{
    private Transform _node;
    private RectTransform _rect;
    private Vector3 _beginV3;
    private Vector3 _endV3;

    private Vector3 _mousePosBegin;
    private Vector3 _mousePosDrag;

    private IShootBall _iShotBall;




    public void CreateIt()
    {
        _node = this.transform.Find("Node");
        _rect = _node.Find("ShotBallArea").GetComponent<RectTransform>();
        _node.gameObject.SetActive(false);
    }

    public void ShowIt(IShootBall iValue)
    {
        _node.gameObject.SetActive(true);
        _iShotBall = iValue;
    }

    public void HideIt()
    {
        _node.gameObject.SetActive(false);
        _iShotBall = null;
    }

    #region 事件拖动
    public void OnBeginDrag(PointerEventData eventData)
    {
        // Drags made while two fingers touch are ignored.
        if (Input.touchCount == 2)
        {
            return;
        }
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(_rect, eventData.position, eventData.pressEventCamera, out _mousePosBegin))
        {
            _beginV3 = _mousePosBegin;
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (Input.touchCount == 2)
        {
            return;
        }
        // If the pointer ray misses the rect's plane, the call returns false and no point is sent
        // for that step.
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(_rect, eventData.position, eventData.pressEventCamera, out _mousePosDrag))
        {
            _endV3 = _mousePosDrag;
            CallBackPos(_endV3);
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // This is not gated on touch count, so a two-finger drag still ends the shot.
        if (_iShotBall != null)
        {
            _iShotBall.SetShootBallEnd();
        }
    }
    #endregion

    private void CallBackPos(Vector3 direction)
    {
        if (_iShotBall != null)
        {
            _iShotBall.SetShootBallDirection(direction);
        }
    }
}
