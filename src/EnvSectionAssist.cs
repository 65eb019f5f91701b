/*
 * Handles in-run gameplay events such as aiming, shooting, victory, failure, rebirth, restart and
 * player or assist swaps. Most methods find nearby objects with Physics.OverlapSphere on one
 * layer, go from each hit trigger to its TriggerParent, check the prop type, and then call into
 * it. Shared static state links two calls: ActionToBall records the triggered ball's position, and
 * GameReborn later spawns a fresh ball there. In reward mode, GameFailure skips the failure flow
 * and calls GameReborn directly.
 */
using System.Collections.Generic;
using UnityEngine;

//路上障碍和其他物件触发管理
public class EnvSectionAssist
{
    /// <summary>
    /// Prop id that GameReborn passes to EnvSection.CreateProp to respawn the ball.
    /// </summary>
    private static string LinkABallID = "2005";
    /// <summary>
    /// Only ActionToBall writes this, so it stays at the origin until a ball has been triggered.
    /// </summary>
    private static Vector3 LinkABallPosition = Vector3.zero;
    /// <summary>
    /// Search radius around the given position for ControllBall and ActionToBall.
    /// </summary>
    private static float LinkDistance = 20f;
    /// <summary>
    /// Search radius around the player for the victory and reborn sweeps.
    /// </summary>
    private static float GoalKeeperDistance = 60f;
    private static float ResetRangePropDistance = 60f;

    //给连线球定方向
    public static void ControllBall(Vector3 position, Vector3 direction)
    {
        // The mask 1 << layer keeps only colliders on the prop layer; layer 8, for example, gives
        // mask 256.
        Collider[] colliders = Physics.OverlapSphere(position, LinkDistance, 1 << EnvSectionGlobalData.PropLayer);
        for (int i = 0; i < colliders.Length; i++)
        {
            EnvPropTrigger trigger = colliders[i].GetComponent<EnvPropTrigger>();
            // TriggerParent is tested with Unity's bool conversion, so missing or destroyed
            // parents are skipped.
            if (trigger != null && trigger.TriggerParent)
            {
                EnvNodeBase nodeBase = trigger.TriggerParent.GetComponent<EnvNodeBase>();
                // Every LinkALine prop inside the radius gets the direction, unlike ActionToBall,
                // which stops at its first match.
                if (nodeBase != null && nodeBase.PropType == EnvPropType.LinkALine)
                {
                    //找到拉线元件
                    trigger.TriggerParent.GetComponent<EnvPropLinkALine>().SetXValue(direction);
                }
            }
        }
    }
    public static void ShootBall()
    {
        // Shooting here only plays the player's action animation.
        MusicPlayerRun.GetPlayer().ActionAni();
    }
    //触发连线球爆炸
    public static void ActionToBall(Vector3 position)
    {
        Collider[] colliders = Physics.OverlapSphere(position, LinkDistance, 1 << EnvSectionGlobalData.PropLayer);
        for (int i = 0; i < colliders.Length; i++)
        {
            EnvLinkABallTrigger trigger = colliders[i].GetComponent<EnvLinkABallTrigger>();
            if (trigger != null && trigger.TriggerParent)
            {
                EnvPropLinkABall ball = trigger.TriggerParent.GetComponent<EnvPropLinkABall>();
                if (ball != null && ball.PropType == EnvPropType.LinkABall)
                {
                    // The position is saved before ActionIt so GameReborn can respawn a ball at
                    // this spot.
                    LinkABallPosition = ball.transform.position;
                    ball.ActionIt(0);
                    // The ball picked depends on the order in which OverlapSphere returns its
                    // colliders.
                    break;//只对一个连线元件做操作
                }
            }
        }
    }

    //游戏胜利
    public static void GameVictory(Vector3 pos)
    {
        // This streak counter is reset by failure, reborn and restart outside reward mode.
        UICtlShareData.GetInstance().curShootVictoryCount++;    //连续射箭成功
        EnvSection.CreateProp("2031", pos);                     //生成胜利光圈
        MusicRunPanel panel = (MusicRunPanel)UIManagerCtl.Instance.GetPanel("MusicRunPanel");
        panel.UpLevelSection();
        Collider[] colliders = Physics.OverlapSphere(MusicPlayerRun.GetPlayer().transform.position, GoalKeeperDistance, 1 << EnvSectionGlobalData.AiLayer);
        for (int i = 0; i < colliders.Length; i++)
        {
            EnvGoalKeeperTrigger trigger = colliders[i].GetComponent<EnvGoalKeeperTrigger>();
            if (trigger != null && trigger.TriggerParent)
            {
                EnvAiGoalkeeper2 nodeBase = trigger.TriggerParent.GetComponent<EnvAiGoalkeeper2>();
                if (nodeBase != null && nodeBase.PropType == EnvPropType.AiGoalkeeper)
                {
                    // Only goalkeepers whose local z is greater than the player's world z are put
                    // into the fail state.
                    if (nodeBase.transform.localPosition.z > MusicPlayerRun.GetPlayer().transform.position.z)
                    {
                        nodeBase.FailState();
                    }
                }
            }
        }

        // A second pass with the same radius on the sense layer starts the finish effects, using
        // the same z test.
        Collider[] senseColliders = Physics.OverlapSphere(MusicPlayerRun.GetPlayer().transform.position, GoalKeeperDistance, 1 << EnvSectionGlobalData.SenseLayer);
        for (int i = 0; i < senseColliders.Length; i++)
        {
            EnvSenseTrigger trigger = senseColliders[i].GetComponent<EnvSenseTrigger>();
            if (trigger != null && trigger.TriggerParent)
            {
                EnvPropES_colourbar nodeBase = trigger.TriggerParent.GetComponent<EnvPropES_colourbar>();
                if (nodeBase != null && nodeBase.PropType == EnvPropType.FinishEffect)
                {
                    if (nodeBase.transform.localPosition.z > MusicPlayerRun.GetPlayer().transform.position.z)
                    {
                        nodeBase.SetEffectState();
                    }
                }
            }
        }
    }

    //游戏失败
    public static void GameFailure()
    {
        // Outside reward mode the streak is cleared and the failure flow runs; reward mode
        // advances the level and revives at once.
        if (!MusicPlayerDataAssist.isRewardMode())
        {
            UICtlShareData.GetInstance().ResetShootVictoryCount();

            UIManagerCtl.Instance.PlayAudio("kick4");
            MusicRunPanel panel = (MusicRunPanel)UIManagerCtl.Instance.GetPanel("MusicRunPanel");
            panel.FailureSection();                                 //关卡逻辑更新
            // The reborn panel is not shown here; only the flag is set, and GameFailureDelay is
            // what shows MusicRebornPanel.
            UICtlShareData.GetInstance().rebornPanelDelay = true;
        }
        else
        {
            MusicRunPanel panel = (MusicRunPanel)UIManagerCtl.Instance.GetPanel("MusicRunPanel");
            panel.UpRewardLevelSection();                           //更新下一关
            GameReborn();                                           //跳过游戏失败界面直接复活
        }
    }

    //游戏失败延迟
    public static void GameFailureDelay()
    {
        UIManagerCtl.Instance.GetPanel("MusicRebornPanel").ShowIt();
    }

    //游戏复活
    public static void GameReborn()
    {
        // Balls still within range of the player are recycled first, so the ball spawned below
        // does not sit beside an old one.
        Collider[] colliders = Physics.OverlapSphere(MusicPlayerRun.GetPlayer().transform.position, GoalKeeperDistance, 1 << EnvSectionGlobalData.PropLayer);
        for (int i = 0; i < colliders.Length; i++)
        {
            EnvLinkABallTrigger trigger = colliders[i].GetComponent<EnvLinkABallTrigger>();
            if (trigger != null && trigger.TriggerParent)
            {
                EnvPropLinkABall nodeBase = trigger.TriggerParent.GetComponent<EnvPropLinkABall>();
                if (nodeBase != null && nodeBase.PropType == EnvPropType.LinkABall)
                {
                    EnvSection.PropRecycleLogic_GameObject(nodeBase.gameObject);//球剔除
                }
            }
        }

        // Props around the player get their collision checks reset so they can trigger again after
        // the revive.
        EnvSection.ResetRangeProp(MusicPlayerRun.GetPlayer().transform.position, ResetRangePropDistance); //道具群碰撞检测重置
        // Reward mode keeps the streak through a revive.
        if (!MusicPlayerDataAssist.isRewardMode())
        {
            UICtlShareData.GetInstance().ResetShootVictoryCount();
        }
        MusicPlayerRun.GetPlayer().RebornIt();                          //球员复活
        // This uses the position saved by the last ActionToBall, or the origin if none ran.
        EnvSection.CreateProp(LinkABallID, LinkABallPosition);          //生成新球

        MusicRunPanel panel = (MusicRunPanel)UIManagerCtl.Instance.GetPanel("MusicRunPanel");
        panel.Reborn();
    }

    //游戏重新开始
    public static void GameRestart()
    {
        UICtlShareData.GetInstance().ResetShootVictoryCount();
        MusicRunPanel panel = (MusicRunPanel)UIManagerCtl.Instance.GetPanel("MusicRunPanel");
        panel.Restart();
    }

    //游戏进入下一关
    public static void NextLevel()
    {
        MusicRunPanel panel = (MusicRunPanel)UIManagerCtl.Instance.GetPanel("MusicRunPanel");
        panel.NextLevel();
    }

    //刷新一个球员
    public static void RefreshPlayer(int index)
    {
        // The player is created first so that each GetPlayer call below returns the new one; the
        // shadow is pointed at the camera only after the camera has switched.
        MusicPlayerRun.CreateIt(index);
        //切换相机目标
        MusicCamera.ShowIt(MusicPlayerRun.GetPlayer());
        //切换上层目标
        EnvSection.UpShowIt(MusicPlayerRun.GetPlayer());
        //设置投射目标
        EnvFastShadow.ShowIt(MusicCamera.GetCamera());
    }

    //刷新球员辅助道具
    static public void RefreshAssist(int lastIndex, int curIndex)
    {
        // The dictionary indexer throws KeyNotFoundException if either index has no entry.
        string lastAssistId = EnvWorldAssistResource.WorldAssistObj[lastIndex.ToString()].EID;
        string curAssistId = EnvWorldAssistResource.WorldAssistObj[curIndex.ToString()].EID;
        // Transforms are read before the old assist props are recycled, then each one is recreated
        // with the new assist id.
        List<EnvSpawnDic_PRS> prs = EnvSection.GetProp_PRS(lastAssistId);
        EnvSection.PropRecycle_Name(lastAssistId);
        foreach (var tmp in prs)
        {
            EnvSection.CreateProp(curAssistId, "0",
                tmp._position, tmp._rotation, tmp._scale);
        }
    }

    //更改守门员动画速度
    static public void RefreshGoalKeeper_AnimatorSpeed()
    {
        // This radius is far larger than GoalKeeperDistance, so goalkeepers far down the track are
        // updated too.
        Collider[] colliders = Physics.OverlapSphere(MusicPlayerRun.GetPlayer().transform.position, 1000f, 1 << EnvSectionGlobalData.AiLayer);
        for (int i = 0; i < colliders.Length; i++)
        {
            EnvGoalKeeperTrigger trigger = colliders[i].GetComponent<EnvGoalKeeperTrigger>();
            if (trigger != null && trigger.TriggerParent)
            {
                EnvAiGoalkeeper2 nodeBase = trigger.TriggerParent.GetComponent<EnvAiGoalkeeper2>();
                if (nodeBase != null && nodeBase.PropType == EnvPropType.AiGoalkeeper)
                {
                    nodeBase.UpDateAniSpeed();
                }
            }
        }
    }

    /// <summary>
    /// Called before a camera switch; CameraChangeFinish turns the shadow back on afterwards.
    /// </summary>
    public static void PreCameraChangeFinish()
    {
        //先把阴影关掉，防止相机error
        EnvFastShadow.HideIt();
    }

    /// <summary>
    /// The shadow is aimed at whatever camera MusicCamera now returns.
    /// </summary>
    public static void CameraChangeFinish()
    {
        //切换阴影的targetTrans
        EnvFastShadow.ShowIt(MusicCamera.GetCamera());
    }
}
