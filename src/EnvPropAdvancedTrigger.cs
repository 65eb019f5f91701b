/*
 * Any collider on the prop layer entering collects the prop: the EnvNodeBase on the inherited
 * TriggerParent is looked up, the "coin" sound plays only for GoldCoin props, then GetIt is called
 * on the node.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using XLua;


//专用金币触发器  进入玩家 金币播放音效，道具不播
public class EnvPropAdvancedTrigger : EnvTriggerBase
{

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == EnvSectionGlobalData.PropLayer)
        {
            TriggerIt(other);
        }
    }
    private void TriggerIt(Collider other)
    {
        if (TriggerParent != null)
        {
            var envNodeBase = TriggerParent.GetComponent<EnvNodeBase>();
            if (envNodeBase == null) return;  //节点走了,触发器并没有销毁

            switch (envNodeBase.PropType)
            {
                case EnvPropType.GoldCoin:
                    {

                        UIManagerCtl.Instance.PlayAudio("coin");


                    }
                    break;
                default:
                    {

                    }
                    break;
            }

            // Called for every prop type; it is skipped only when TriggerParent is null or has no
            // EnvNodeBase.
            envNodeBase.GetIt();


        }
    }
}
