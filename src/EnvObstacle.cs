/*
 * Obstacle that may spawn a replacement prop when range-cleared.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class EnvObstacle : EnvItemBase
{
    public override void RangeClearingIt()
    {
        base.RangeClearingIt();

        if (!ClearAfterData.Equals(string.Empty))
        {
            // IDs are '*'-separated and one is picked uniformly, so "a*b" gives each a half
            // chance.
            List<string> dataList = new List<string>(ClearAfterData.Split('*'));
            EnvSection.CreateProp(dataList[UnityEngine.Random.Range(0, dataList.Count)],
                transform.position + ClearAfterPos);
        }
    }
}
