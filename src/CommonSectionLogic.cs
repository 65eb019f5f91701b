/*
 * Lazily creates one shared section logic on first access to Instance and gives it a fresh
 * EnvSectionLogicBase before returning it.
 */
using UnityEngine;

public class CommonSectionLogic : EnvSectionLogic
{
    public static CommonSectionLogic Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new CommonSectionLogic();
                _instance.InitIt();
            }
            return _instance;
        }
    }

    static CommonSectionLogic _instance = null;
    void InitIt()
    {
        SLogicBase = new EnvSectionLogicBase();
    }
}
