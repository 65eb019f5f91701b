/*
 * Singleton variant of EnvSectionLogic; the first Instance access creates it and gives it a fresh
 * EnvSectionLogicBase, and its other behaviour comes from the base class.
 */
using UnityEngine;

public class SpaceSectionLogic : EnvSectionLogic
{
    private static SpaceSectionLogic _instance = null;

    public static SpaceSectionLogic Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new SpaceSectionLogic();
                _instance.InitIt();
            }
            return _instance;
        }
    }

    private void InitIt()
    {
        base.SLogicBase = new EnvSectionLogicBase();
    }
}
