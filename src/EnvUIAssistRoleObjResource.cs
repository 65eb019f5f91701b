/*
 * Keeps two ID-keyed tables from EnvWorldAssistData, world role data and world assist data, in
 * static fields. Each public property loads its table on first access and then returns the stored
 * copy, and InitResource loads both at once. AssistRoleObj pairs an ID with a Data object that
 * holds a path.
 */
using UnityEngine;
using System.Collections.Generic;

/*数据结构*/
public class AssistRoleObj
{
	public string ID;
	public AssistRoleObjData Data;

	public AssistRoleObj()
	{
		Data = new AssistRoleObjData();
	}
}

public class AssistRoleObjData
{
	public string Path;
}

public class EnvWorldAssistResource
{
	private static Dictionary<string, WorldRoleObjData> _worldRoleObj = null;
	private static Dictionary<string, WorldAssistObjData> _worldAssistObj;

	/*多场景-数据*/
	public static Dictionary<string, WorldRoleObjData> WorldRoleObj {
		get {
			LoadWorldRoleObj ();
			return _worldRoleObj;
		}
	}
	public static Dictionary<string, WorldAssistObjData> WorldAssistObj {
		get {
			LoadWorldAssistObj ();
			return _worldAssistObj;
		}
	}

	public static void InitResource(){

		LoadWorldRoleObj ();
		LoadWorldAssistObj ();
	
	}

	private static void LoadWorldRoleObj(){
		// If the loader returns null, the field stays null, so the next property access tries the
		// load again.
		if (_worldRoleObj == null) {
			_worldRoleObj = EnvWorldAssistData.LoadJson_WorldRoleObj ();
		}
	}

	private static void LoadWorldAssistObj(){
		if (_worldAssistObj == null) {
			_worldAssistObj = EnvWorldAssistData.LoadJson_WorldAssistObj ();
		}
	}
}
