/*
 * The contract a level section uses to report its position, speed and type, and to be told when
 * space or real-world stretches start and end.
 */
using UnityEngine;

public interface IEnvSection
{
    /*获取当前关卡-位置*/
    Vector3 EnvSectionPosition();

    /*获取当前关卡-速度*/
    float EnvSectionSpeed();

    /*获取当前关卡-关卡类型*/
    int EnvSectionState();

    /*进入空间*/
    void EnvSectionSpaceStart(Vector3 pos,int baseData);
    void EnvSectionSpaceEnd(Vector3 pos);

    /*进入真实世界*/
    void EnvSectionRealWordStart(Vector3 pos);
    void EnvSectionRealWordEnd(Vector3 pos);
}
