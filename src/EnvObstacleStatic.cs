using UnityEngine;


/// <summary>
/// 静态障碍
/// </summary>
public class EnvObstacleStatic : EnvObstacle {

}
