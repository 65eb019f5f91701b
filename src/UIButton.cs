using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Forwards pointer down, up and click to assignable delegates, passing this button's GameObject.
/// </summary>
public class UIButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler, IPointerExitHandler
{
    public VoidDelegate onClick;
    public VoidDelegate onDown;
    public VoidDelegate onUp;

    private int btnAudioType = 0;
    
    private void OnEnable()
    {

    }
    #region IPointerHandler
    /// <summary>
    /// Unity回调
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerDown(PointerEventData eventData)
    {
        if (onDown != null)
        {
            onDown(gameObject);
        }
    }
    /// <summary>
    /// Unity回调
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerUp(PointerEventData eventData)
    {
        if (onUp != null)
        {
            onUp(gameObject);
        }
    }
    /// <summary>
    /// Unity回调
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerClick(PointerEventData eventData)
    {
        if (onClick != null)
        {
            onClick(gameObject);
        }
    }
    /// <summary>
    /// Unity回调
    /// </summary>
    /// <param name="eventData"></param>
    public virtual void OnPointerExit(PointerEventData eventData)
    {

    }
    #endregion

    /// <summary>
    /// 指定点击事件回调
    /// </summary>
    /// <param name="vd"></param>
    public virtual void OnBindEventClick(VoidDelegate vd)
    {
        // Replaces any earlier handler instead of adding to it; only one click handler is kept.
        onClick = vd;
    }
    /// <summary>
    /// 指定按下事件回调
    /// </summary>
    /// <param name="vd"></param>
    public virtual void OnBindEventDown(VoidDelegate vd)
    {
        // Replaces the previous down handler.
        onDown = vd;
    }
    /// <summary>
    /// 指定抬起事件回调
    /// </summary>
    /// <param name="vd"></param>
    public virtual void OnBindEventUp(VoidDelegate vd)
    {
        // Replaces the previous up handler.
        onUp = vd;
    }


  




    /// <summary>
    /// 定义回调事件
    /// </summary>
    /// <param name="go"></param>
    public delegate void VoidDelegate(GameObject go);
}
