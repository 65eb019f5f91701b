/*
 * Creates a Communication object when InitResource runs and hands out its component through
 * GetCom.
 */
using UnityEngine;

public class EnvComCaller
{
    private static Communication _com;

	public static void InitResource() {
		EnvComResource.Init();
		_com = EnvComResource.GetCom();
	}

    public static Communication GetCom()
    {
        return _com;
    }
}
