using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


//碰到后可以自已生成路面
public class EnvRoadTrigger : MonoBehaviour
{


    /// <summary>
    /// Re-arms the trigger each time the object is enabled again.
    /// </summary>
    private void OnEnable()
    {
        var box = transform.GetComponent<BoxCollider>();
        if(box!=null)box.enabled = true;
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == EnvSectionGlobalData.CharacterLayer && other.gameObject.tag.Equals("Player_PropCenter"))
        {
            // Disabled on the player's contact, so it fires at most once per enable.
            var box = transform.GetComponent<BoxCollider>();
            if (box != null) box.enabled = false;

            EnvSection.CreateSectionRoad();

        }
    }

}
