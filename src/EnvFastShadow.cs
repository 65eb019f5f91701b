using UnityEngine;

/// <summary>
/// The one shadow object of the game. It follows the position an IFastShadow target supplies, and
/// is hidden while the camera changes target.
/// </summary>
public class EnvFastShadow
{
    private const string ShadowName = "FastShadow";
    private static FastShadowFollow _shadow;

    /// <summary>
    /// Creates the shadow object once; later calls keep it.
    /// </summary>
    public static void InitResource()
    {
        if (_shadow == null)
        {
            GameObject go = new GameObject(ShadowName);
            Object.DontDestroyOnLoad(go);
            _shadow = go.AddComponent<FastShadowFollow>();
            go.SetActive(false);
        }
    }

    /// <summary>
    /// 显示并跟随目标
    /// </summary>
    public static void ShowIt(IFastShadow target)
    {
        InitResource();
        _shadow.ShowIt(target);
    }

    /// <summary>
    /// 隐藏
    /// </summary>
    public static void HideIt()
    {
        if (_shadow != null)
        {
            _shadow.HideIt();
        }
    }

    /// <summary>
    /// Moves to the target's shadow position after every frame's movement.
    /// </summary>
    public class FastShadowFollow : MonoBehaviour
    {
        private IFastShadow _target;

        public void ShowIt(IFastShadow target)
        {
            _target = target;
            gameObject.SetActive(true);
            FollowIt();
        }

        public void HideIt()
        {
            _target = null;
            gameObject.SetActive(false);
        }

        void LateUpdate()
        {
            FollowIt();
        }

        private void FollowIt()
        {
            if (_target != null)
            {
                transform.position = _target.FastShadowPosition();
            }
        }
    }
}
