/*
 * Sets Unity's target frame rate to 60 each time InitResource is called.
 */
using UnityEngine;

public class EnvConfiguration {

    public static void InitResource()
    {
        /*帧数设置*/
        Application.targetFrameRate = 60;
    }

}
