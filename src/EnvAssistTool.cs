/*
 * Plain data classes for the scene tables. Most tables pair a record class, holding a string ID
 * and a Data object, with a data class of string fields, and the record's constructor creates Data
 * so loaders can fill it at once. Manager classes wrap a record list as the top-level object that
 * is serialized on save. WayPointIDData also parses its position, rotation and action strings into
 * per-point lists on first request and caches them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
/// <summary>
/// 数据预制类
/// </summary>
public class EnvEffectID
{
	public string ID;
	public EnvEffectIDData Data;
	/// <summary>
	/// Creating Data in the constructor lets loaders assign cur.Data fields without a null check.
	/// Each ID/Data pair below follows the same pattern.
	/// </summary>
	public EnvEffectID()
	{
		Data = new EnvEffectIDData();
	}
}

public class EnvEffectIDData
{
	public string Name;
	public string Path;
	public string Des;
}


public class EnvGeneratorID
{
	public string ID;
	public EnvGeneratorIDData Data;
	public EnvGeneratorID()
	{
		Data = new EnvGeneratorIDData();
	}
}
public class EnvGeneratorIDData
{
	public string IdIndex;
	public string BaseData;
	public string Des;
}

public class EnvConditionTransferID
{
	public string ID;
	public EnvConditionTransferIDData Data;
	public EnvConditionTransferID()
	{
		Data = new EnvConditionTransferIDData();
	}
}
public class EnvConditionTransferIDData
{
	public string Grammar;
	public string Des;
}

public class EnvConditionTransferLevel
{
	public string ID;
	public EnvConditionTransferLevelData Data;
	public EnvConditionTransferLevel()
	{
		Data = new EnvConditionTransferLevelData();
	}
}
public class EnvConditionTransferLevelData
{
	public string Grade;
	public string Des;
}

public class EnvCarID
{
	public string ID;
	public EnvCarIDData Data;
	public EnvCarID()
	{
		Data = new EnvCarIDData();
	}
}
public class EnvCarIDData
{
	public string InitDistance;
	public string Speed;
	public string UseFixedDis;
	public string FixedTargetDis;
	public string FixedLocalDis;
	public string Des;
}

public class EnvObstacleActivityDistanceID
{
	public string ID;
	public EnvObstacleActivityDistanceIDData Data;
	public EnvObstacleActivityDistanceID()
	{
		Data = new EnvObstacleActivityDistanceIDData();
	}
}
public class EnvObstacleActivityDistanceIDData
{
	public string InitDistance;
	public string Rate;
	public string MinTargetSpeed;
	public string MinSpeed;
	public string MaxSpeed;
	public string Des;
}

public class EnvGoldCoinID
{
	public string ID;
	public EnvGoldCoinIDData Data;
	public EnvGoldCoinID()
	{
		Data = new EnvGoldCoinIDData();
	}
}
public class EnvGoldCoinIDData
{
	public string InitDistance;
	public string AutoSuck;
	public string Des;
}


//RebornGroup父节点
public class EnvRebornGroupManager
{
	/// <summary>
	/// ManagerList starts empty so SaveJson can add records directly.
	/// </summary>
	public  List<EnvRebornGroup> ManagerList;
	public EnvRebornGroupManager()
	{
		ManagerList = new List<EnvRebornGroup>();
	}
}
public class EnvRebornGroup
{
	public string ID;
	public EnvRebornGroupData Data;
	public EnvRebornGroup()
	{
		Data = new EnvRebornGroupData();
	}
}
public class EnvRebornGroupData
{
	public string Des;
	public string Grammar;
}

//WayPointGroup父节点
public class WayPointGroupManager
{
	public  List<WayPointGroup> ManagerList;
	public WayPointGroupManager()
	{
		ManagerList = new List<WayPointGroup>();
	}
}
public class WayPointGroup
{
	public string ID;
	public WayPointGroupData Data;
	public WayPointGroup()
	{
		Data = new WayPointGroupData();
	}
}
public class WayPointGroupData
{
	public string GroupDes;
	public List<WayPointIDData> Data;
	/// <summary>
	/// The waypoint list is created up front so the loader and AddJson_NewID can add waypoints
	/// without a null check.
	/// </summary>
	public WayPointGroupData()
	{
		Data = new List<WayPointIDData>();
	}
}

public class WayPointIDData
{
	public string Des;
	public string GrammarPos;
	public string GrammarRot;
	public string GrammarAction;
	public string MarkPath;
	public string MarkDegree;
	public string MarkSpeed;
	
	
	/// <summary>
	/// Parsed caches built by Init. They stay null until Init runs, and later changes to the
	/// Grammar strings do not rebuild them.
	/// </summary>
	private List<UnityEngine.Vector3> _posList;
	private List<UnityEngine.Vector3> _rotList;
	private List<string> _actionList;
	private string[] _grammarPosList; // 存储pos坐标
	private string[] _grammarRotList; // 存储rot坐标
	private string[] _grammarActionList; // 存储Action语法坐标

	/// <summary>
	/// Rebuilds all three caches. The number of '|' parts in GrammarPos sets the point count, and
	/// rotations and actions are fitted to it. For example, GrammarPos "1*2*3|4*5*6" gives two
	/// points, while GrammarRot "0*90*0" has one part, so both rotations become zero. A null
	/// GrammarPos, GrammarRot or GrammarAction throws NullReferenceException.
	/// </summary>
	public void Init()
	{
		_posList = new List<UnityEngine.Vector3>();
		// An empty GrammarPos still splits into one empty part, which has one '*' field and so
		// becomes a single Vector3.zero point.
		_grammarPosList = GrammarPos.Split('|');
		for (int i = 0; i < _grammarPosList.Length; i++)
		{
            var curGrammar = _grammarPosList[i].Split(new char[]{'*'});
            // A part without exactly three axes becomes Vector3.zero; float.Parse still throws on
            // non-numeric axes.
            if (curGrammar.Length == 3)
			    _posList.Add(new UnityEngine.Vector3(float.Parse(curGrammar[0], CultureInfo.InvariantCulture), float.Parse(curGrammar[1], CultureInfo.InvariantCulture), float.Parse(curGrammar[2], CultureInfo.InvariantCulture)));
            else
                _posList.Add(UnityEngine.Vector3.zero);
        }
		
		_rotList = new List<UnityEngine.Vector3>();
		_grammarRotList = GrammarRot.Split('|');
        // An empty rotation string gives one zero rotation per position.
        if (GrammarRot.Equals(string.Empty))
        {
            for (int i = 0; i < _grammarPosList.Length; i++)
            {
                _rotList.Add(UnityEngine.Vector3.zero);
            }
        }
		else
		{
			for (int i = 0; i < _grammarPosList.Length; i++)
			{
                // Rotations are used only when their count equals the position count. Any mismatch
                // zeroes every rotation rather than keeping the matching prefix.
                if (_grammarRotList.Length == _grammarPosList.Length)
                {
                    var curGrammar = _grammarRotList[i].Split(new char[] { '*' });
                    if (curGrammar.Length == 3)
                        _rotList.Add(new UnityEngine.Vector3(float.Parse(curGrammar[0], CultureInfo.InvariantCulture), float.Parse(curGrammar[1], CultureInfo.InvariantCulture), float.Parse(curGrammar[2], CultureInfo.InvariantCulture)));
                    else
                        _rotList.Add(UnityEngine.Vector3.zero);
                }
                else
                    _rotList.Add(UnityEngine.Vector3.zero);
			}
		}
		
		_actionList = new List<string>();
		_grammarActionList = GrammarAction.Split('|');
        // Actions follow the same rule as rotations, with "0" as the fill value, and each action
        // string is kept unparsed.
        if (GrammarAction.Equals(string.Empty))
        {
            for (int i = 0; i < _grammarPosList.Length; i++)
            {
                _actionList.Add("0");
            }
        }
		else
		{
			for (int i = 0; i < _grammarPosList.Length; i++)
			{
				if (_grammarActionList.Length == _grammarPosList.Length)
					_actionList.Add(_grammarActionList[i]);
				else
					_actionList.Add("0");
			}
		}
	}

	/// <summary>
	/// Init fills all three lists, so whichever getter runs first also prepares the other two. The
	/// returned list is the cached instance, so changes a caller makes to it show up in later
	/// calls.
	/// </summary>
	public List<UnityEngine.Vector3> GetPosV3List()
	{
		if(_posList == null)
			Init();

		return _posList;
	}
	
	public List<UnityEngine.Vector3> GetRotV3List()
	{
		if(_rotList == null)
			Init();
		
		return _rotList;
	}

	public List<string> GetPosActionList()
	{
		if(_actionList == null)
			Init();
		return _actionList;
	}
}

#region Shader形变预置数据数据存档
public class EnvShaderDeformID
{
	public string ID;
	public EnvShaderDeformIDData Data;
	public EnvShaderDeformID()
	{
		Data = new EnvShaderDeformIDData();
	}
}
public class EnvShaderDeformIDData
{
	public string Des;
	public string ScriptData;
}

public class EnvShaderDeformGroup
{
	public string ID;
	public EnvShaderDeformGroupData Data;
	public EnvShaderDeformGroup()
	{
		Data = new EnvShaderDeformGroupData();
	}
}
public class EnvShaderDeformGroupData
{
	public string Des;
	public string ScriptData;
}
#endregion

#region Material预置数据数据存档
public class EnvMaterialID
{
	public string ID;
	public EnvMaterialIDData Data;
	public EnvMaterialID()
	{
		Data = new EnvMaterialIDData();
	}
}

public class EnvMaterialIDData
{
	public string Des;
	public string ScriptData;
}
#endregion

#region SkyBox预置数据数据存档
public class SkyBoxID
{
	public string ID;
	public SkyBoxIDData Data;
	public SkyBoxID()
	{
		Data = new SkyBoxIDData();
	}
}

public class SkyBoxIDData
{
	public string Des;
	public string SkyID;
}
#endregion

#region LoadTip预置数据数据存档
public class LoadTip
{
	public string ID;
	public LoadTipData Data;
	public LoadTip()
	{
		Data = new LoadTipData();
	}
}

/// <summary>
/// LoadTipData, SkyColorGroupData, SkyColorIDData and RandomIDData each hold their record's Data
/// field as one raw string.
/// </summary>
public class LoadTipData
{
	public string Data;
}
#endregion

#region TaskID预置数据数据存档
public class TaskID
{
	public string ID;
	public TaskIDData Data;
	public TaskID()
	{
		Data = new TaskIDData();
	}
}

public class TaskIDData
{
	public string TaskStyle;
	public string TaskReward;
}
#endregion

#region SkyColor预置数据数据存档
public class SkyColorGroup
{
	public string ID;
	public SkyColorGroupData Data;
	public SkyColorGroup()
	{
		Data = new SkyColorGroupData();
	}
}
public class SkyColorGroupData
{
	public string Data;
}
public class SkyColorID
{
	public string ID;
	public SkyColorIDData Data;
	public SkyColorID()
	{
		Data = new SkyColorIDData();
	}
}
public class SkyColorIDData
{
	public string Data;
}
#endregion
#region Random预置数据数据存档
public class RandomID
{
	public string ID;
	public RandomIDData Data;
	public RandomID()
	{
		Data = new RandomIDData();
	}
}
public class RandomIDData
{
	public string Data;
}
#endregion

/// <summary>
/// Top-level object that SaveJson_SEHLightMap serializes. lstLightMapParent has no initializer, so
/// it is null until assigned.
/// </summary>
public class LightMapDataManager
{
	public List<LightMapList> lstLightMapParent;
}
