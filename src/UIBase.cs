/*
 * A base panel that shows and hides by activating its GameObject and firing "Show" or "Hide"
 * triggers on its own Animator. CreateIt must run first to cache that Animator. Calls that would
 * not change activeSelf do nothing.
 */
using UnityEngine;

public class UIBase : MonoBehaviour, UIBaseCallBack
{
    private Animator ani;
    public virtual void CreateIt()
    {
        ani = transform.GetComponent<Animator>();
    }

    public virtual void ShowIt()
    {
        if (!this.gameObject.activeSelf)
        {
            // Activated first: an inactive Animator drops the trigger when it is enabled.
            this.gameObject.SetActive(true);
            if (ani != null)
            {
                ani.SetTrigger("Show");
            }
        }
    }



    public virtual void HideIt()
    {
        if (this.gameObject.activeSelf)
        {
            if(ani!=null)
            {
                ani.SetTrigger("Hide");
            }
            this.gameObject.SetActive(false);
        }
    }

    public virtual void SetData(string index)
    {

    }

    public virtual void UICallBack(string index)
    {

    }
}
