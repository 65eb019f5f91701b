/*
 * Reads scene configuration tables through LoadJsonBase.LoadDataPath, one resource name per table,
 * and turns each into a dictionary keyed by the record's ID, or by name for light maps. Every
 * loader walks jsonData[0] as a list of records and copies the wanted Data fields as strings into
 * a new data object. A loader returns null when LoadDataPath returns null. Reborn groups, waypoint
 * groups and light maps can also be written back through JsonMapper.ToJson and
 * LoadJsonBase.SaveDataPath, and waypoint groups can be grown in memory before saving. The class
 * holds no state, and each loader builds a new dictionary on every call.
 */
using System.Collections.Generic;
using PackJson;
using UnityEngine;

/// <summary>
/// 统配文件,根据场景不一致更改 24.2.27.2
/// </summary>
public static class EnvAssistData
{
	//****************json文件路径********************
	private const string EffectIdPath = "EnvEffectID";
	/// <summary>
	/// Resource names handed to LoadJsonBase. A table's loader and its save method use the same
	/// constant, so changing one name moves both the read target and the write target.
	/// </summary>
	private const string GeneratorIdPath = "EnvGeneratorID";
	private const string ConditionTransferIdPath = "EnvConditionTransferID";
	private const string ConditionTransferLevelPath = "EnvConditionTransferLevel";
	private const string CarIdPath = "EnvCarID";
	private const string GoldCoinIdPath = "EnvGoldCoinID";
	private const string RebornGroupPath = "EnvRebornGroup";
	private const string WaypointGroupPath = "EnvWaypointGroup";
	private const string ShaderDeformIdPath = "EnvShaderDeformID";
	private const string ShaderDeformGroupPath = "EnvShaderDeformGroup";
	private const string MaterialIdPath = "EnvMaterialID";
	private const string SkyBoxIdPath = "EnvSkyBoxID";
	private const string LoadTipIdPath = "EnvLoadTipID";
	private const string TaskDataIdPath = "EnvTaskDataID";
	private const string SkyColorGroupPath = "EnvSkyColorGroup";
	private const string SkyColorIdPath = "EnvSkyColorID";
	private const string RandomIdPath = "EnvRandomID";
    private const string LightMapPath = "EnvLightMap";
    private const string ObstacleActivityDistancePath = "EnvObstacleActivityDistanceID";
    private const string MotionCommandIDPath = "EnvMotionCommandID";
	
	
	#region EffectID处理函数
	/// <summary>
	/// 读取Json文件
	/// </summary>
	/// <returns></returns>
	public static Dictionary<string, EnvEffectIDData> LoadJson_EffectID()
	{
		// A null result from LoadDataPath is passed on as null, so callers must handle a null
		// dictionary as well as an empty one.
		var jsonData = LoadJsonBase.LoadDataPath(EffectIdPath);
		if (jsonData == null)
			return null;
		var idm = new Dictionary<string, EnvEffectIDData>();
		// jsonData[0] is the record list, and each record carries an ID and a Data object. An
		// empty list gives an empty dictionary.
		for (var i = 0; i < jsonData[0].Count; i++)
		{
			var cur = new EnvEffectID();
			cur.ID = jsonData[0][i]["ID"].ToString();
			var curData = jsonData[0][i]["Data"];
			cur.Data.Name = curData["Name"].ToString();
			cur.Data.Path = curData["Path"].ToString();
			// Dictionary.Add throws ArgumentException when two records share an ID, so one
			// duplicate ID aborts the whole load.
			idm.Add(cur.ID, cur.Data);
		}

		return idm;
	}
	#endregion

	#region GeneratorID处理函数
	/// <summary>
	/// 读取Json文件
	/// </summary>
	/// <returns></returns>
	public static Dictionary<string, EnvGeneratorIDData> LoadJson_GeneratorID()
	{
		var jsonData = LoadJsonBase.LoadDataPath(GeneratorIdPath);
		if (jsonData == null)
			return null;
		var idm = new Dictionary<string, EnvGeneratorIDData>();
		// Same record layout as the effect table. IdIndex and BaseData are kept as raw strings,
		// and this loader does no numeric conversion.
		for (var i = 0; i < jsonData[0].Count; i++)
		{
			var cur = new EnvGeneratorID();
			cur.ID = jsonData[0][i]["ID"].ToString();
			var curData = jsonData[0][i]["Data"];
			cur.Data.IdIndex = curData["IdIndex"].ToString();
			cur.Data.BaseData = curData["BaseData"].ToString();
			idm.Add(cur.ID, cur.Data);
		}
		return idm;
	}
	#endregion

	#region ConditionTransferID处理函数
	/// <summary>
	/// 读取Json文件
	/// </summary>
	/// <returns></returns>
	public static Dictionary<string, EnvConditionTransferIDData> LoadJson_ConditionTransferID()
	{
		var jsonData = LoadJsonBase.LoadDataPath(ConditionTransferIdPath);
		if (jsonData == null)
			return null;
		var idm = new Dictionary<string, EnvConditionTransferIDData>();
		for (var i = 0; i < jsonData[0].Count; i++)
		{
			var cur = new EnvConditionTransferID();
			cur.ID = jsonData[0][i]["ID"].ToString();
			var curData = jsonData[0][i]["Data"];
			// Only Grammar is read here, so the Des field of each loaded
			// EnvConditionTransferIDData stays null.
			cur.Data.Grammar = curData["Grammar"].ToString();
			idm.Add(cur.ID, cur.Data);
		}
		return idm;
	}
	#endregion

	#region ConditionTransferLevelID处理函数
	/// <summary>
	/// 读取Json文件
	/// </summary>
	/// <returns></returns>
	public static Dictionary<string, EnvConditionTransferLevelData> LoadJson_ConditionTransferLevel()
	{
		var jsonData = LoadJsonBase.LoadDataPath(ConditionTransferLevelPath);
		if (jsonData == null)
			return null;
		var idm = new Dictionary<string, EnvConditionTransferLevelData>();
		for (var i = 0; i < jsonData[0].Count; i++)
		{
			var cur = new EnvConditionTransferLevel();
			cur.ID = jsonData[0][i]["ID"].ToString();
			var curData = jsonData[0][i]["Data"];
			// Grade is stored as text even if the table holds a number, so callers compare or
			// convert it themselves.
			cur.Data.Grade = curData["Grade"].ToString();
			idm.Add(cur.ID, cur.Data);
		}
		return idm;
	}
	#endregion

	#region CarID处理函数
	/// <summary>
	/// 读取Json文件
	/// </summary>
	/// <returns></returns>
	public static Dictionary<string, EnvCarIDData> LoadJson_CarID()
	{
		var jsonData = LoadJsonBase.LoadDataPath(CarIdPath);
		if (jsonData == null)
			return null;
		var idm = new Dictionary<string, EnvCarIDData>();
		for (var i = 0; i < jsonData[0].Count; i++)
		{
			var cur = new EnvCarID();
			cur.ID = jsonData[0][i]["ID"].ToString();
			var curData = jsonData[0][i]["Data"];
			// All five car values, including the UseFixedDis flag and the distances, are stored in
			// string form, so callers convert them to numbers or booleans themselves.
			cur.Data.InitDistance = curData["InitDistance"].ToString();
			cur.Data.Speed = curData["Speed"].ToString();
			cur.Data.UseFixedDis = curData["UseFixedDis"].ToString();
			cur.Data.FixedTargetDis = curData["FixedTargetDis"].ToString();
			cur.Data.FixedLocalDis = curData["FixedLocalDis"].ToString();
			idm.Add(cur.ID, cur.Data);
		}

		return idm;
	}
	#endregion

	#region EnvObstacle处理函数
	/// <summary>
	/// 读取Json文件
	/// </summary>
	/// <returns></returns>
	public static Dictionary<string, EnvObstacleActivityDistanceIDData> LoadJson_ObstacleActivityDistanceID()
	{
		var jsonData = LoadJsonBase.LoadDataPath(ObstacleActivityDistancePath);
		if (jsonData == null)
			return null;
		var idm = new Dictionary<string, EnvObstacleActivityDistanceIDData>();
		for (var i = 0; i < jsonData[0].Count; i++)
		{
			var cur = new EnvObstacleActivityDistanceID();
			cur.ID = jsonData[0][i]["ID"].ToString();
			var curData = jsonData[0][i]["Data"];
			// Every speed and distance value is copied as a string, with no range or order check
			// between MinSpeed and MaxSpeed.
			cur.Data.InitDistance = curData["InitDistance"].ToString();
			cur.Data.Rate = curData["Rate"].ToString();
			cur.Data.MinTargetSpeed = curData["MinTargetSpeed"].ToString();
			cur.Data.MinSpeed = curData["MinSpeed"].ToString();
			cur.Data.MaxSpeed = curData["MaxSpeed"].ToString();

			idm.Add(cur.ID, cur.Data);
		}

		return idm;
	}
	#endregion
	
	#region GoldCoinID处理函数
	/// <summary>
	/// 读取Json文件
	/// </summary>
	/// <returns></returns>
	public static Dictionary<string, EnvGoldCoinIDData> LoadJson_GoldCoinID()
	{
		var jsonData = LoadJsonBase.LoadDataPath(GoldCoinIdPath);
		if (jsonData == null)
			return null;
		var idm = new Dictionary<string, EnvGoldCoinIDData>();
		for (var i = 0; i < jsonData[0].Count; i++)
		{
			var cur = new EnvGoldCoinID();
			cur.ID = jsonData[0][i]["ID"].ToString();
			var curData = jsonData[0][i]["Data"];
			// InitDistance and AutoSuck are both kept as unparsed strings, and Des stays null.
			cur.Data.InitDistance = curData["InitDistance"].ToString();
			cur.Data.AutoSuck = curData["AutoSuck"].ToString();
			
			idm.Add(cur.ID, cur.Data);
		}

		return idm;
	}
	#endregion
	
	#region RebornGroupID处理函数
	/// <summary>
	/// 读取Json文件
	/// </summary>
	/// <returns></returns>
	public static Dictionary<string, EnvRebornGroupData> LoadJson_RebornGroup()
	{
		var jsonData = LoadJsonBase.LoadDataPath(RebornGroupPath);
		if (jsonData == null)
			return null;
		var idm = new Dictionary<string, EnvRebornGroupData>();
		for (var i = 0; i < jsonData[0].Count; i++)
		{
			var cur = new EnvRebornGroup();
			cur.ID = jsonData[0][i]["ID"].ToString();
			var curData = jsonData[0][i]["Data"];
			// Both Grammar and Des are read because SaveJson for this table writes both back, so
			// loading and then saving keeps every field of the type.
			cur.Data.Grammar = curData["Grammar"].ToString();
			cur.Data.Des = curData["Des"].ToString();
			idm.Add(cur.ID, cur.Data);
		}
		return idm;
	}

	/// <summary>
	/// Rebuilds the reborn table from the dictionary and writes it out under the same resource the
	/// loader reads, so the saved file replaces the whole table.
	/// </summary>
	public static void SaveJson(Dictionary<string, EnvRebornGroupData> idm)
	{
		var curMnGp = new EnvRebornGroupManager();
		var curKeyList = new List<string>(idm.Keys);
		// Sorting the copied keys writes groups in key order whatever the dictionary's insertion
		// order is. List.Sort uses the default string comparer, which is culture-sensitive.
		curKeyList.Sort();
		foreach (var key in curKeyList)
		{
			var curGp = new EnvRebornGroup();
			// The ID written is the dictionary key, so renaming an entry means moving it to a new
			// key.
			curGp.ID = key;
			curGp.Data.Grammar = idm[key].Grammar;
			curGp.Data.Des = idm[key].Des;
			curMnGp.ManagerList.Add(curGp);
		}

		// The manager's single field, ManagerList, holds the {ID, Data} records that the loader
		// later walks as jsonData[0].
		LoadJsonBase.SaveDataPath(JsonMapper.ToJson(curMnGp), RebornGroupPath);
	}
	#endregion

	#region WayPointGroupID处理函数
	/// <summary>
	/// 读取Json文件
	/// </summary>
	/// <returns></returns>
	public static Dictionary<string,WayPointGroupData> LoadJson_WayPointGroup()
	{
		// Loads waypoint groups, each with a description and an ordered list of waypoints.
		var jsonData = LoadJsonBase.LoadDataPath(WaypointGroupPath);
		if (jsonData == null)
			return null;
		var idm = new Dictionary<string, WayPointGroupData>();
		for (var i = 0; i < jsonData[0].Count; i++)
		{
			var cur = new WayPointGroup();
			cur.ID = jsonData[0][i]["ID"].ToString();
			var curData = jsonData[0][i]["Data"];
			var curGp = new WayPointGroupData();
			curGp.GroupDes = curData["GroupDes"].ToString();
			// A group's Data object holds a nested list, also named Data, of waypoint records. An
			// empty nested list gives a group with no waypoints.
			var curList = curData["Data"];
			for (int j = 0; j < curList.Count; j++)
			{
				var idData = new WayPointIDData();
				idData.Des = curList[j]["Des"].ToString();
				idData.GrammarPos = curList[j]["GrammarPos"].ToString();
				idData.GrammarRot = curList[j]["GrammarRot"].ToString();
				idData.GrammarAction = curList[j]["GrammarAction"].ToString();
				// The Grammar strings are stored unparsed, and WayPointIDData turns them into
				// vectors on the first call to one of its getters.
				idData.MarkPath = curList[j]["MarkPath"].ToString();
				idData.MarkDegree = curList[j]["MarkDegree"].ToString();
				idData.MarkSpeed = curList[j]["MarkSpeed"].ToString();
				curGp.Data.Add(idData);
			}
			// This replaces the empty group that the WayPointGroup constructor created with the
			// one just filled.
			cur.Data = curGp;
			idm.Add(cur.ID, cur.Data);
		}
		return idm;
	}

	/// <summary>
	/// Writes every waypoint group in sorted key order under the same resource that
	/// LoadJson_WayPointGroup reads.
	/// </summary>
	public static void SaveJson(Dictionary<string, WayPointGroupData> idm)
	{
		var curMnGp = new WayPointGroupManager();
		var curKeyList = new List<string>(idm.Keys);
		curKeyList.Sort();
		foreach (var key in curKeyList)
		{
			var curGp = new WayPointGroup();
			curGp.ID = key;
            // Each waypoint is copied field by field into a new WayPointIDData, so the written
            // objects carry the seven public strings and no parsed vector caches. Waypoint order
            // within a group is kept.
            for (int i = 0; i < idm[key].Data.Count; i++)
            {
	            var idData = new WayPointIDData();
	            idData.Des = idm[key].Data[i].Des;
	            idData.GrammarPos = idm[key].Data[i].GrammarPos;
	            idData.GrammarRot = idm[key].Data[i].GrammarRot;
	            idData.GrammarAction = idm[key].Data[i].GrammarAction;
	            idData.MarkPath = idm[key].Data[i].MarkPath;
	            idData.MarkDegree = idm[key].Data[i].MarkDegree;
	            idData.MarkSpeed = idm[key].Data[i].MarkSpeed;
	            curGp.Data.Data.Add(idData);
            }
            // GroupDes is taken from the dictionary entry, so edits made to the group in memory
            // are what gets saved.
            curGp.Data.GroupDes = idm[key].GroupDes;
			curMnGp.ManagerList.Add(curGp);
		}

		LoadJsonBase.SaveDataPath(JsonMapper.ToJson(curMnGp), WaypointGroupPath);
	}


	/// <summary>
	/// Appends one default waypoint to an existing group. idm[curId] throws KeyNotFoundException
	/// when no group has that ID.
	/// </summary>
	public static void AddJson_ChildID(ref Dictionary<string, WayPointGroupData> idm, string curId)
	{
		var curData = idm[curId];
		var curGp = new WayPointGroup();
		curGp.ID = curId;
		// curGp.Data is the same object as the dictionary entry, so adding a waypoint changes the
		// stored group in place and keeps its description.
		curGp.Data = curData;
		var idData = new WayPointIDData();

		idData.Des = string.Empty;
		// "0*0*0" parses to Vector3.zero in WayPointIDData.Init, and action "0" matches the value
		// Init fills in when actions are missing.
		idData.GrammarPos = "0*0*0";
		idData.GrammarRot = "0*0*0";
		idData.GrammarAction = "0";
		idData.MarkPath = "0";
		idData.MarkDegree = "0";
		idData.MarkSpeed = "0";
		curGp.Data.Data.Add(idData);
		// The group was already changed in place, so this assignment stores the same object again.
		idm[curGp.ID] = curGp.Data;
	}


	/// <summary>
	/// Creates a group holding one default waypoint and an empty description. idm.Add throws
	/// ArgumentException if curId already exists, so it never overwrites a group.
	/// </summary>
	public static void AddJson_NewID(ref Dictionary<string,WayPointGroupData> idm, string curId)
	{
		var curGp = new WayPointGroup();
		curGp.ID = curId;
		
		var idData = new WayPointIDData();
		idData.Des = string.Empty;
		idData.GrammarPos = "0*0*0";
		idData.GrammarRot = "0*0*0";
		idData.GrammarAction = "0";
		idData.MarkPath = "0";
		idData.MarkDegree = "0";
		idData.MarkSpeed = "0";
		curGp.Data.Data.Add(idData);
		curGp.Data.GroupDes = string.Empty;
		idm.Add(curGp.ID, curGp.Data);
	}
	#endregion

	#region ShaderDeformID处理函数
	
	/// <summary>
	/// 读取Json文件
	/// </summary>
	/// <returns></returns>
	public static  Dictionary<string,EnvShaderDeformIDData> LoadJson_ShaderDeformID()
	{
		// The shader deform ID table and the deform group table share one record shape: only
		// ScriptData is read, and Des stays null.
		var jsonData = LoadJsonBase.LoadDataPath(ShaderDeformIdPath);
		if (jsonData == null)
			return null;
		var idm = new Dictionary<string, EnvShaderDeformIDData>();
		for (var i = 0; i < jsonData[0].Count; i++)
		{
			var cur = new EnvShaderDeformID();
			cur.ID = jsonData[0][i]["ID"].ToString();
			var curData = jsonData[0][i]["Data"];
			cur.Data.ScriptData = curData["ScriptData"].ToString();
			idm.Add(cur.ID, cur.Data);
		}

		return idm;
	}
	/// <summary>
	/// 读取Json文件
	/// </summary>
	/// <returns></returns>
	public static  Dictionary<string,EnvShaderDeformGroupData> LoadJson_ShaderDeformGroup()
	{
		// Read separately from the ID table, and nothing here links a group to the deform IDs.
		var jsonData = LoadJsonBase.LoadDataPath(ShaderDeformGroupPath);
		if (jsonData == null)
			return null;
		var idm = new Dictionary<string, EnvShaderDeformGroupData>();
		for (var i = 0; i < jsonData[0].Count; i++)
		{
			var cur = new EnvShaderDeformGroup();
			cur.ID = jsonData[0][i]["ID"].ToString();
			var curData = jsonData[0][i]["Data"];
			cur.Data.ScriptData = curData["ScriptData"].ToString();
			idm.Add(cur.ID, cur.Data);
		}

		return idm;
	}
	#endregion
	
	#region MaterialID处理函数
	/// <summary>
	/// 读取Json文件
	/// </summary>
	/// <returns></returns>
	public static Dictionary<string, EnvMaterialIDData> LoadJson_MaterialID()
	{
		var jsonData = LoadJsonBase.LoadDataPath(MaterialIdPath);
		if (jsonData == null)
			return null;
		var idm = new Dictionary<string, EnvMaterialIDData>();
		for (var i = 0; i < jsonData[0].Count; i++)
		{
			var cur = new EnvMaterialID();
			cur.ID = jsonData[0][i]["ID"].ToString();
			var curData = jsonData[0][i]["Data"];
			// ScriptData is copied as one opaque string and is not interpreted by this loader.
			cur.Data.ScriptData = curData["ScriptData"].ToString();
 
			idm.Add(cur.ID, cur.Data);
		}

		return idm;
	}
	#endregion
	
	#region SkyBoxID处理函数
	/// <summary>
	/// 读取Json文件
	/// </summary>
	/// <returns></returns>
	public static Dictionary<string, SkyBoxIDData> LoadJson_SkyBoxID()
	{
		var jsonData = LoadJsonBase.LoadDataPath(SkyBoxIdPath);
		if (jsonData == null)
			return null;
		var idm = new Dictionary<string, SkyBoxIDData>();
		for (var i = 0; i < jsonData[0].Count; i++)
		{
			var cur = new SkyBoxID();
			cur.ID = jsonData[0][i]["ID"].ToString();
			var curData = jsonData[0][i]["Data"];
			// SkyID is stored as found in the record, with no check that a matching skybox exists.
			cur.Data.SkyID = curData["SkyID"].ToString();

			idm.Add(cur.ID, cur.Data);
		}

		return idm;
	}
	#endregion
	
	#region LoadTipID处理函数
	/// <summary>
	/// 读取Json文件
	/// </summary>
	/// <returns></returns>
	public static Dictionary<string, LoadTipData> LoadJson_LoadTipID()
	{
		var jsonData = LoadJsonBase.LoadDataPath(LoadTipIdPath);
		if (jsonData == null)
			return null;
		var idm = new Dictionary<string, LoadTipData>();
		for (var i = 0; i < jsonData[0].Count; i++)
		{
			var cur = new LoadTip();
			cur.ID = jsonData[0][i]["ID"].ToString();
			var curData = jsonData[0][i]["Data"];
			// The record's Data field becomes the tip text as a single string.
			cur.Data.Data = curData["Data"].ToString();

			idm.Add(cur.ID, cur.Data);
		}

		return idm;
	}
	#endregion
	
	#region TaskID处理函数
	/// <summary>
	/// 读取Json文件
	/// </summary>
	/// <returns></returns>
	public static Dictionary<string, TaskIDData> LoadJson_TaskID()
	{
		var jsonData = LoadJsonBase.LoadDataPath(TaskDataIdPath);
		if (jsonData == null)
			return null;
		var idm = new Dictionary<string, TaskIDData>();
		for (var i = 0; i < jsonData[0].Count; i++)
		{
			var cur = new TaskID();
			cur.ID = jsonData[0][i]["ID"].ToString();
			var curData = jsonData[0][i]["Data"];
			// TaskStyle and TaskReward are both kept as raw strings.
			cur.Data.TaskStyle = curData["TaskStyle"].ToString();
			cur.Data.TaskReward = curData["TaskReward"].ToString();

			idm.Add(cur.ID, cur.Data);
		}
		return idm;
	}
	#endregion
	
	#region SkyColorIDGroup处理函数
	/// <summary>
	/// 读取SkyColor父Json文件
	/// </summary>
	/// <returns></returns>
	public static Dictionary<string, SkyColorGroupData> LoadJson_SkyColorGroup()
	{
		// The parent group table and the child ID table in the next loader are read independently,
		// and nothing here links groups to IDs.
		var jsonData = LoadJsonBase.LoadDataPath(SkyColorGroupPath);
		if (jsonData == null)
			return null;
		var idm = new Dictionary<string, SkyColorGroupData>();
		for (var i = 0; i < jsonData[0].Count; i++)
		{
			var cur = new SkyColorGroup();
			cur.ID = jsonData[0][i]["ID"].ToString();
			var curData = jsonData[0][i]["Data"];
			cur.Data.Data = curData["Data"].ToString();

			idm.Add(cur.ID, cur.Data);
		}
		return idm;
	}
	#endregion
	
	#region SkyColorID处理函数
	/// <summary>
	/// 读取SkyColorChild Json文件
	/// </summary>
	/// <returns></returns>
	public static Dictionary<string, SkyColorIDData> LoadJson_SkyColorID()
	{
		var jsonData = LoadJsonBase.LoadDataPath(SkyColorIdPath);
		if (jsonData == null)
			return null;
		var idm = new Dictionary<string, SkyColorIDData>();
		for (var i = 0; i < jsonData[0].Count; i++)
		{
			var cur = new SkyColorID();
			cur.ID = jsonData[0][i]["ID"].ToString();
			var curData = jsonData[0][i]["Data"];
			// Each child record's Data field is kept as one raw string.
			cur.Data.Data = curData["Data"].ToString();

			idm.Add(cur.ID, cur.Data);
		}
		return idm;
	}
	#endregion
	
	#region RandomID处理函数
	/// <summary>
	/// 读取Random Json文件
	/// </summary>
	/// <returns></returns>
	public static Dictionary<string, RandomIDData> LoadJson_RandomID()
	{
		var jsonData = LoadJsonBase.LoadDataPath(RandomIdPath);
		if (jsonData == null)
			return null;
		var idm = new Dictionary<string, RandomIDData>();
		for (var i = 0; i < jsonData[0].Count; i++)
		{
			var cur = new RandomID();
			cur.ID = jsonData[0][i]["ID"].ToString();
			var curData = jsonData[0][i]["Data"];
			// Random entries keep their Data field as a single unparsed string.
			cur.Data.Data = curData["Data"].ToString();

			idm.Add(cur.ID, cur.Data);
		}
		return idm;
	}
	#endregion
	
	#region SEHLightMap处理函数
		/// <summary>
		/// Writes every LightMapList value in dictionary enumeration order, unsorted unlike the
		/// other save methods. The keys are not written, so on reload each entry is keyed by its
		/// own name field, even if it was stored under a different key.
		/// </summary>
		public static void SaveJson_SEHLightMap(Dictionary<string,LightMapList> idm)
		{
           
			var curMnLightMapParent = new LightMapDataManager();
			var curLightMapList = new List<LightMapList>();
			foreach (var key in idm.Keys)
			{
				curLightMapList.Add(idm[key]);
			}
			curMnLightMapParent.lstLightMapParent = curLightMapList;

			LoadJsonBase.SaveDataPath(JsonMapper.ToJson(curMnLightMapParent), LightMapPath);
		}

		/// <summary>
		/// Light map records use name and lstLightMapData in place of ID and Data, matching the
		/// LightMapDataManager layout that SaveJson_SEHLightMap writes.
		/// </summary>
		public static Dictionary<string, LightMapList> LoadJson_LightMap()
		{
			var jsonData = LoadJsonBase.LoadDataPath(LightMapPath);
			if (jsonData == null)
				return null;
			var idm = new Dictionary<string, LightMapList>();
			for (var i = 0; i < jsonData[0].Count; i++)
			{
				var cur = new LightMapList();
				cur.name = jsonData[0][i]["name"].ToString();
                var curDataList = new List<LightMapData>();
				var curData = jsonData[0][i]["lstLightMapData"];
                for (var j = 0; j < curData.Count; j++)
                {
                    var curIDData = new LightMapData();
                    curIDData.name = curData[j]["name"].ToString();
					// int.Parse uses the current culture and throws FormatException for a
					// non-integer value, so one bad entry aborts the whole load.
					curIDData.lightMapID = int.Parse(curData[j]["lightMapID"].ToString());
					curIDData.lightMapOffset = curData[j]["lightMapOffset"].ToString();

                    curDataList.Add(curIDData);
                }
				
                cur.lstLightMapData = curDataList;
                // Entries are keyed by name, so two lists with the same name make Add throw.
                idm.Add(cur.name, cur);
			}

			return idm;
		}
	#endregion
	
	#region MotionCommandIDData处理函数
		public static Dictionary<string, MotionCommandIDData> LoadJson_MotionCommandID()
		{
			var jsonData = LoadJsonBase.LoadDataPath(MotionCommandIDPath);
			if (jsonData == null)
				return null;
			var idm = new Dictionary<string, MotionCommandIDData>();
			for (var i = 0; i < jsonData[0].Count; i++)
			{
				var cur = new MotionCommandID();
				cur.ID = jsonData[0][i]["ID"].ToString();
				var curData = jsonData[0][i]["Data"];
				// The command text and both AI fields are copied as strings, with no parsing here.
				cur.Data.MotionCommands = curData["MotionCommands"].ToString();
				cur.Data.AiControl = curData["AiControl"].ToString();
				cur.Data.AiSuccess = curData["AiSuccess"].ToString();

				idm.Add(cur.ID, cur.Data);
			}
			return idm;
		}

	#endregion
}
