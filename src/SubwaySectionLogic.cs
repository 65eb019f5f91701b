/*
 * Creates a single SubwaySectionLogic lazily on first access to Instance, giving it a fresh
 * EnvSectionLogicBase in SLogicBase before returning it.
 */
using UnityEngine;

public class SubwaySectionLogic : EnvSectionLogic
{
    private static SubwaySectionLogic _instance = null;
    public static SubwaySectionLogic Instance
    {
        get
        {
            if(_instance == null)
            {
                _instance = new SubwaySectionLogic();
                _instance.InitIt();
            }
            return _instance;
        }
    }

    private void InitIt ()
    {
        SLogicBase = new EnvSectionLogicBase();
    }
}
