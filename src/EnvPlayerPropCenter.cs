/*
 * Dispatches prop data by type. A few position-and-rotation props trigger EnvSection actions or
 * add to the counters in EnvSectionShareData. Types with empty cases, and every case of the list
 * and point overloads, have no effect.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnvPlayerPropCenter : EnvPlayerCenterCollider
{
    public override void GetPropTypeData(EnvPropType type, string baseData, Vector3 position, Vector3 rotation)
    {
        // Types not listed here fall out of the switch without doing anything.
        switch (type)
        {
            case EnvPropType.Finish:
                {
                }
                break;

            case EnvPropType.Transfer:
                {
                    // baseData is passed through unchanged as the transfer's argument.
                    EnvSection.Transfer(baseData);
                }
                break;

            case EnvPropType.RealWorld:
                {
                   
                    EnvSection.RealWorld();
                }
                break;

            case EnvPropType.Guide:
                {
                }
                break;

            case EnvPropType.StartGame:
                {
                }
                break;

            case EnvPropType.GoldCoin:
                {
                    // Adds the current multiplier, not 1: with GoldCoinMul at 2, each coin raises
                    // GoldCoin by 2.
                    EnvSectionShareData.GetInstance().GoldCoin += EnvSectionShareData.GetInstance().GoldCoinMul;
                }
                break;

            case EnvPropType.Magnet:
                {
                    
                }
                break;

            case EnvPropType.Scale:
                {

                }
                break;

            case EnvPropType.Double:
                {

                }
                break;

            case EnvPropType.CoinPackage:
                {
                    // A coin package gives a fixed 10 coins and ignores GoldCoinMul, so it still
                    // adds 10 when the multiplier is 2.
                    EnvSectionShareData.GetInstance().GoldCoin += 10;
                }
                break;

            case EnvPropType.DiamondPackage:
                {
                    // Diamonds rise by a fixed 5 per package, with no multiplier applied.
                    EnvSectionShareData.GetInstance().Diamond += 5;
                }
                break;

            case EnvPropType.Shield:
                {                 
                }
                break;

            case EnvPropType.Death:
                {                                   
                }
                break;

            case EnvPropType.AccelerationZone:
                {                    
                }
                break;

            case EnvPropType.SideLeft:
                {
                }
                break;

            case EnvPropType.SideRight:
                {
                }
                break;

            case EnvPropType.SideCustom:
                {
                }
                break;

            case EnvPropType.Stealth:
                {
                    // Stealth is the only case that also forwards the prop's position and
                    // rotation.
                    EnvSection.StealthSection(position,rotation,baseData);                    
                }
                break;

            case EnvPropType.FlyHigh:
                {                    
                }
                break;

            case EnvPropType.SetSky:
                {
                    // baseData is handed over as is to choose the sky.
                    EnvSection.SelectSkyDirect(baseData);
                }
                break;

            case EnvPropType.LinkABall:
                {
                }
                break;
        }
    }

    /// <summary>
    /// The only case is empty, so rebirth point lists are received and discarded.
    /// </summary>
    public override void GetPropTypeDataObject(EnvPropType type, string baseData, List<Vector3> listV3)
    {
        switch (type)
        {
            case EnvPropType.RebornGroup:
                {
                }
                break;
        }
    }

    /// <summary>
    /// WaypointGroup is matched but ignored here, unlike in EnvObstaclePropCenter, which forwards
    /// it to a node.
    /// </summary>
    public override void GetPropTypeDataClass(EnvPropType type, string baseData, List<PointClass> listPointData)
    {
        switch (type)
        {
            case EnvPropType.WaypointGroup:
                {
                }
                break;
        }
    }
}
