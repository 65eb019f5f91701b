/*
 * After base collection handling, returns the prop to the pool when UseOneTime is set.
 */
using UnityEngine;


/// <summary>
/// 事件道具抽象类，音乐缩小等不同表现形式的道具都由次继承实现
/// </summary>
public class EnvPropBase : EnvItemBase {
    public override void GetIt() {
        base.GetIt();

        if (UseOneTime) {
            EnvSection.PropRecycle(this.gameObject);
        }
    }
}
