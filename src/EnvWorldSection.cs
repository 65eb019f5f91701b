/*
 * Makes sure the world data tables are loaded on every call. On the first call only, it also
 * preloads a player resource for each world role's Path through MusicPlayerRunResource.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnvWorldSection{

	private static bool _initFlag = false;

	public static void InitResource(){

		EnvWorldAssistResource.InitResource ();

		if (!_initFlag) {
			_initFlag = true;

			InitLoadPlaneA_1();

		}
	}

	/*初始化-单体资源加载*/
	public static void InitLoadPlaneA_1(){

		foreach (KeyValuePair<string, WorldRoleObjData> role in EnvWorldAssistResource.WorldRoleObj) {

			MusicPlayerRunResource.GetPlayerResource (role.Value.Path);
		}

	}

	public static void InitLoadPlaneA_2(){

	}
	public static void InitLoadPlaneA_3(){}

}
