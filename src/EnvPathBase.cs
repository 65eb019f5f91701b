using UnityEngine;
using PathCreation;
/// <summary>
/// 光柱感延展道具抽象类
/// </summary>
public class EnvPathBase : EnvItemBase {
    /// <summary>
    /// The path used to lay out this extended item.
    /// </summary>
    public PathCreator pathCreator;
}
