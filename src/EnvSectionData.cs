/*
 * Loads and saves a set of JSON tables through LoadJsonBase: level IDs, road IDs, unit info, unit
 * paths, unit descriptions, section counts and usage statistics. Each loader takes its entries
 * from the root's first element, jd[0], and turns them into a dictionary keyed by the string ID.
 * Each saver sorts the keys, wraps the entries in a manager object, and writes it with
 * JsonMapper.ToJson. The AddJson methods make a new numeric ID with GetMaxKey and copy the fields
 * of the entry that holds the current top ID. SaveJson_Node reads transforms from the scene into
 * unit info strings built by GetCompress, and the Init methods of the single and group classes
 * turn those strings back into vectors.
 */
using System.Collections.Generic;
using System.Globalization;
using PackJson;
using UnityEngine;

/// <summary>
/// Stateless helpers; every table is passed in and returned as a dictionary, so the caller owns the
/// loaded data between load and save.
/// </summary>
public static class EnvSectionData
{
    //关卡编号表
    public const string LevelIdPath = "EnvLevelID";
    //关卡修正表
    public const string LevelFixPath = "EnvLevelFix";
    //路段ID表
    public const string RoadIdPath = "EnvRoadID";
    //路段组装表 路段D列表
    public const string RoadAssPath = "EnvRoadAss";
    //场景数据表
    public const string UnitInfoPath = "EnvUnitInfo";
    //场景组装表 场景C列表
    public const string UnitAssPath = "EnvUnitAss";
    //场景路径表
    private const string UnitPathPath = "EnvUnitPath";

    //场景坐标表
    private const string UnitDesPath = "EnvUnitDes";

    //section路段首
    public const string SectionRoadFirstPath = "SectionRoadFirst";
    //section路段普通
    public const string SectionRoadNormalPath = "SectionRoadNormal";
    //section道具首
    public const string SectionPropFirstPath = "SectionPropFirst";
    //section道具普通
    public const string SectionPropNormalPath = "SectionPropNormal";
    //section全局 统计
    public const string UnitInfoStatisticsPath = "EnvUnitInfoStatistics";
    public const string LevelInfoStatisticsPath = "EnvLevelInfoStatistics";

    /// <summary>
    /// Name prefix that marks a child of PropItem as a group node rather than a single prop.
    /// </summary>
    private const string UnitRoadGroupName = "Group";

    /// <summary>
    /// 关卡编号
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public static Dictionary<string, EnvLevelIDData> LoadJson_LevelID(string path)
    {
        // A null result from LoadDataPath makes this method return null rather than an empty
        // dictionary, so callers must check for null.
        JsonData jd = LoadJsonBase.LoadDataPath(path);
        if (jd == null)
        {
            return null;
        }

        Dictionary<string, EnvLevelIDData> idm = new Dictionary<string, EnvLevelIDData>();

        // Each entry needs ID and Data, and Data needs Grammar, Des and BelongMode; values are
        // read with ToString.
        for (int i = 0; i < jd[0].Count; i++)
        {
            EnvLevelID eid = new EnvLevelID();
            eid.ID = jd[0][i]["ID"].ToString();
            JsonData jd2 = jd[0][i]["Data"];
            eid.Data.Grammar = jd2["Grammar"].ToString();
            eid.Data.Des = jd2["Des"].ToString();
            eid.Data.BelongMode = jd2["BelongMode"].ToString();
            // IDs must be unique, because Dictionary.Add throws ArgumentException on a repeated
            // ID.
            idm.Add(eid.ID, eid.Data);
        }

        return idm;
    }

    /// <summary>
    /// Rebuilds the whole table from the dictionary and replaces the file at path, so any entry
    /// removed from idm is dropped from the file.
    /// </summary>
    public static void SaveJson(Dictionary<string, EnvLevelIDData> idm, string path)
    {
        EnvLevelIDManager manager = new EnvLevelIDManager();
        List<string> keyList = new List<string>(idm.Keys);
        // The keys are sorted as strings, not as numbers, so "10" is written before "9".
        keyList.Sort();

        foreach (var item in keyList)
        {
            EnvLevelID info = new EnvLevelID();
            info.ID = item;
            info.Data.Grammar = idm[item].Grammar;
            info.Data.Des = idm[item].Des;
            info.Data.BelongMode = idm[item].BelongMode;
            manager.ManagerList.Add(info);
        }

        string json = JsonMapper.ToJson(manager);
        LoadJsonBase.SaveDataPath(json, path);
    }

    public static void AddJson(ref Dictionary<string, EnvLevelIDData> idm)
    {
        EnvLevelID eid = new EnvLevelID();
        var list = new List<string>(idm.Keys);
        // GetMaxKey parses every key and throws FormatException if any key is not an integer.
        int max = GetMaxKey(list);
        eid.ID = (max + 1).ToString();
        // The new entry copies the entry with the top ID. With keys "1", "5" and "12", max is 12,
        // and the new ID "13" takes the values of "12". If idm is empty, max is 0 and the lookup
        // of "0" throws unless that key exists.
        eid.Data.Des = idm[max.ToString()].Des;
        eid.Data.Grammar = idm[max.ToString()].Grammar;
        eid.Data.BelongMode = idm[max.ToString()].BelongMode;
        idm.Add(eid.ID, eid.Data);
    }

    /// <summary>
    /// 路段编号
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public static Dictionary<string, EnvRoadIDData> LoadJson_RoadID(string path)
    {
        JsonData jd = LoadJsonBase.LoadDataPath(path);
        if (jd == null)
        {
            return null;
        }

        Dictionary<string, EnvRoadIDData> idm = new Dictionary<string, EnvRoadIDData>();

        for (int i = 0; i < jd[0].Count; i++)
        {
            EnvRoadID eid = new EnvRoadID();
            eid.ID = jd[0][i]["ID"].ToString();
            JsonData jd2 = jd[0][i]["Data"];
            eid.Data.DList = jd2["DList"].ToString();
            eid.Data.Des = jd2["Des"].ToString();
            eid.Data.Mode = jd2["Mode"].ToString();
            eid.Data.Chain = jd2["Chain"].ToString();
            idm.Add(eid.ID, eid.Data);
        }

        return idm;
    }

    public static void SaveJson(Dictionary<string, EnvRoadIDData> idm, string path)
    {
        EnvRoadIDManager manager = new EnvRoadIDManager();
        List<string> keyList = new List<string>(idm.Keys);
        keyList.Sort();

        foreach (var item in keyList)
        {
            EnvRoadID info = new EnvRoadID();
            info.ID = item;
            info.Data.Des = idm[item].Des;
            info.Data.DList = idm[item].DList;
            info.Data.Mode = idm[item].Mode;
            info.Data.Chain = idm[item].Chain;
            manager.ManagerList.Add(info);
        }

        string json = JsonMapper.ToJson(manager);
        LoadJsonBase.SaveDataPath(json, path);
    }

    public static void AddJson(ref Dictionary<string, EnvRoadIDData> idm)
    {
        EnvRoadID eid = new EnvRoadID();
        var list = new List<string>(idm.Keys);
        int max = GetMaxKey(list);
        eid.ID = (max + 1).ToString();
        eid.Data.Des = idm[max.ToString()].Des;
        eid.Data.DList = idm[max.ToString()].DList;
        eid.Data.Mode = idm[max.ToString()].Mode;
        eid.Data.Chain = idm[max.ToString()].Chain;
        idm.Add(eid.ID, eid.Data);
    }

    /// <summary>
    /// Resolves each road's Chain field into a list of IDs. Segments are split on '|', and a
    /// segment with '*' is a set of choices from which one ID is picked at random. A pick never
    /// repeats the previous pick. Because of the random picks, two calls can return different
    /// lists.
    /// </summary>
    public static Dictionary<string, List<string>> LoadJson_Chain(Dictionary<string, EnvRoadIDData> roadIdMananger)
    {
        Dictionary<string, List<string>> dic = new Dictionary<string, List<string>>();
        foreach (var item in roadIdMananger)
        {
            List<string> idList = new List<string>();
            //解析连锁字段
            List<string> chainTemp = new List<string>(item.Value.Chain.Split('|'));
            //空字符串表示没有连锁的情况
            string preTemp = string.Empty;
            // For Chain "1|2*3|3*4", "1" is added, then 2 or 3 is picked. If 3 is picked, "3*4"
            // must give "4". An empty Chain gives a list holding one empty string.
            foreach (string id in chainTemp)
            {
                //单一情况直接添加
                List<string> equalIdTemp = new List<string>(id.Split('*'));
                // Only segments that offer choices update preTemp, so a plain segment between two
                // choice segments does not block a repeat.
                if (equalIdTemp.Count > 1)
                {
                    List<string> equalIdCache = new List<string>();
                    foreach (string idTemp in equalIdTemp)
                    {
                        // If every choice equals the previous pick, equalIdCache is empty, and the
                        // indexing below throws.
                        if (!idTemp.Equals(preTemp))
                        {
                            equalIdCache.Add(idTemp);
                        }
                    }

                    // Random.Range with int bounds leaves out the upper bound, so any index from 0
                    // to Count-1 can be picked.
                    preTemp = equalIdCache[UnityEngine.Random.Range(0, equalIdCache.Count)];
                    idList.Add(preTemp);
                }
                else
                {
                    idList.Add(equalIdTemp[0]);
                }
            }

            // The key is the road ID; a road with no Chain text still gets an entry.
            dic.Add(item.Key, idList);
        }

        return dic;
    }


    /// <summary>
    /// 场景信息 道路和道具
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public static Dictionary<string, EnvUnitInfoData> LoadJson_UnitInfo(string path)
    {
        // Unit entries store Des, Lock and Data inside Detail, not inside Data as the other tables
        // do.
        JsonData jd = LoadJsonBase.LoadDataPath(path);
        if (jd == null)
        {
            return null;
        }

        Dictionary<string, EnvUnitInfoData> idm = new Dictionary<string, EnvUnitInfoData>();

        for (int i = 0; i < jd[0].Count; i++)
        {
            EnvUnitInfo eid = new EnvUnitInfo();
            eid.ID = jd[0][i]["ID"].ToString();
            // The Data list must be present in every entry, while DataGroup may be missing.
            eid.Detail.Des = jd[0][i]["Detail"]["Des"].ToString();
            eid.Detail.Lock = jd[0][i]["Detail"]["Lock"].ToString();
            JsonData jd2 = jd[0][i]["Detail"]["Data"];
            for (int j = 0; j < jd2.Count; j++)
            {
                EnvUnitInfoDataSingle single = new EnvUnitInfoDataSingle();
                single.CID = jd2[j]["CID"].ToString();
                single.BaseData = jd2[j]["BaseData"].ToString();
                single.DMatrix = jd2[j]["DMatrix"].ToString();
                eid.Detail.Data.Add(single);
            }

            // A missing DataGroup, or a group with no Data, leaves an empty list, so older files
            // without groups still load.
            JsonData jd3 = jd[0][i]["Detail"]["DataGroup"];
            if (jd3 != null)
            {
                for (int j = 0; j < jd3.Count; j++)
                {
                    EnvUnitInfoDataGroup group = new EnvUnitInfoDataGroup();
                    group.GroupName = jd3[j]["GroupName"].ToString();
                    group.GroupMatrix = jd3[j]["GroupMatrix"].ToString();
                    JsonData jd4 = jd3[j]["Data"];
                    if (jd4 != null)
                    {
                        for (int k = 0; k < jd4.Count; k++)
                        {
                            EnvUnitInfoDataSingle single = new EnvUnitInfoDataSingle();
                            single.CID = jd4[k]["CID"].ToString();
                            single.BaseData = jd4[k]["BaseData"].ToString();
                            single.DMatrix = jd4[k]["DMatrix"].ToString();
                            group.Data.Add(single);
                        }
                    }

                    eid.Detail.DataGroup.Add(group);
                }
            }

            idm.Add(eid.ID, eid.Detail);
        }

        return idm;
    }

    /// <summary>
    /// Every single and every group is written as a new object holding only CID, DMatrix and
    /// BaseData, so the cached vectors and lists from Init are left out of the file.
    /// </summary>
    public static void SaveJson(Dictionary<string, EnvUnitInfoData> idm, string path)
    {
        EnvUnitInfoManager manager = new EnvUnitInfoManager();
        List<string> keyList = new List<string>(idm.Keys);
        keyList.Sort();

        foreach (var item in keyList)
        {
            EnvUnitInfo info = new EnvUnitInfo();
            info.ID = item;
            info.Detail.Des = idm[item].Des;
            info.Detail.Lock = idm[item].Lock;
            // Loose singles are written before the groups, and each keeps its order in the list.
            foreach (EnvUnitInfoDataSingle single in idm[item].Data)
            {
                EnvUnitInfoDataSingle cach = new EnvUnitInfoDataSingle();
                cach.CID = single.CID;
                cach.DMatrix = single.DMatrix;
                cach.BaseData = single.BaseData;
                info.Detail.Data.Add(cach);
            }

            foreach (var group in idm[item].DataGroup)
            {
                EnvUnitInfoDataGroup groupCach = new EnvUnitInfoDataGroup();
                groupCach.GroupName = group.GroupName;
                groupCach.GroupMatrix = group.GroupMatrix;
                foreach (var single in group.Data)
                {
                    EnvUnitInfoDataSingle cach = new EnvUnitInfoDataSingle();
                    cach.CID = single.CID;
                    cach.DMatrix = single.DMatrix;
                    cach.BaseData = single.BaseData;
                    groupCach.Data.Add(cach);
                }

                info.Detail.DataGroup.Add(groupCach);
            }

            manager.ManagerList.Add(info);
        }

        string json = JsonMapper.ToJson(manager);
        LoadJsonBase.SaveDataPath(json, path);
    }

    /// <summary>
    /// Takes the scene under "UnitInfoParent" as the new layout for the existing entry key. The
    /// Data and DataGroup of that entry are replaced, and its Des and Lock are kept. If the parent
    /// or a valid RoadItem is missing, the method returns and idm is left as it was. If key is not
    /// in idm, the assignment at the end throws.
    /// </summary>
    public static void SaveJson_Node(string key, ref Dictionary<string, EnvUnitInfoData> idm)
    {
        GameObject go = GameObject.Find("UnitInfoParent");
        if (go == null)
        {
            return;
        }

        EnvUnitInfoData info = new EnvUnitInfoData();
        Transform transRoadRoot = go.transform.Find("RoadItem");
        // RoadItem must have exactly one child, the road piece. Zero or several children stop the
        // method before anything is written.
        if (transRoadRoot == null || transRoadRoot.childCount != 1)
        {
            return;
        }

        // The road goes first into info.Data, and the props are added after it into the same list.
        GetSingleData(transRoadRoot, ref info.Data);
        Transform transItemRoot = go.transform.Find("PropItem");
        if (transItemRoot != null)
        {
            // Without PropItem, only the road is stored and DataGroup becomes empty.
            GetData_WithGroup(transItemRoot, ref info.Data, ref info.DataGroup);
        }

        // The lists built here replace the old ones, so earlier edits to this entry's layout are
        // lost.
        idm[key].Data = info.Data;
        idm[key].DataGroup = info.DataGroup;
    }

    /// <summary>
    /// Appends one entry for the first child of item, and later children are ignored. Nothing is
    /// added when item has no children or the child's name has no number at the start.
    /// </summary>
    public static void GetSingleData(Transform item, ref List<EnvUnitInfoDataSingle> list)
    {
        EnvUnitInfoDataSingle single = new EnvUnitInfoDataSingle();
        int count = item.childCount;
        if (count <= 0)
        {
            return;
        }

        Transform trans = item.GetChild(0);
        int typeId;
        // The ID is the number before the first '_' or space. "1003_road" and "1003 (1)" both give
        // 1003.
        if (!int.TryParse(trans.name.Split('_')[0], out typeId) &&
            !int.TryParse(trans.name.Split(' ')[0], out typeId))
        {
            return;
        }

        single.CID = typeId.ToString();
        // The child must carry an EnvNodeBase component, or reading BaseData throws.
        single.BaseData = trans.GetComponent<EnvNodeBase>().BaseData;
        // The road is stored in world position and world rotation, while props and groups below
        // use local values.
        single.DMatrix = GetCompress(trans.position, trans.eulerAngles, trans.localScale);
        list.Add(single);
    }
    /// <summary>
    /// 道具index 0 以上都是道具 小于0 都是复合
    /// </summary>
    /// <param name="item"></param>
    /// <param name="list"></param>
    /// <param name="listGroup"></param>
    public static void GetData_WithGroup(Transform item, ref List<EnvUnitInfoDataSingle> list,
        ref List<EnvUnitInfoDataGroup> listGroup)
    {
        for (int i = 0; i < item.childCount; i++)
        {
            EnvUnitInfoDataSingle single = new EnvUnitInfoDataSingle();
            int typeId;
            Transform trans = item.GetChild(i);
            if (int.TryParse(trans.name.Split('_')[0], out typeId) || int.TryParse(trans.name.Split(' ')[0], out typeId))
            {
                single.CID = typeId.ToString();
                single.BaseData = trans.GetComponent<EnvNodeBase>().BaseData;
                // Local values, so a prop's position is relative to PropItem.
                single.DMatrix = GetCompress(trans.localPosition, trans.localEulerAngles, trans.localScale);
                list.Add(single);
            }
            else if (trans.name.Split('_')[0].Equals(UnitRoadGroupName) || trans.name.Split(' ')[0].Equals(UnitRoadGroupName))
            {
                //道路组合
                EnvUnitInfoDataGroup group = new EnvUnitInfoDataGroup();
                // The group keeps its full object name, such as "Group_A", while the matrix holds
                // its local transform.
                group.GroupName = trans.name;
                group.GroupMatrix = GetCompress(trans.localPosition, trans.localEulerAngles, trans.localScale);
                List<EnvUnitInfoDataSingle> listCache = new List<EnvUnitInfoDataSingle>();
                for (int j = 0; j < trans.childCount; j++)
                {
                    EnvUnitInfoDataSingle singleCache = new EnvUnitInfoDataSingle();
                    int typeIdCache;
                    Transform child = trans.GetChild(j);
                    // Only children with numbers at the start of their names are kept. Other
                    // children, including nested groups, are skipped and not searched.
                    if (int.TryParse(child.name.Split('_')[0], out typeIdCache) ||
                        int.TryParse(child.name.Split(' ')[0], out typeIdCache))
                    {
                        singleCache.CID = typeIdCache.ToString();
                        singleCache.BaseData = child.GetComponent<EnvNodeBase>().BaseData;
                        singleCache.DMatrix = GetCompress(child.localPosition, child.localEulerAngles, child.localScale);
                        listCache.Add(singleCache);
                    }
                }

                // A group with no valid children is still added, with an empty Data list.
                group.Data = listCache;
                listGroup.Add(group);
            }
        }
    }

    /// <summary>
    /// Encodes position, rotation and scale as "x*y*z^x*y*z^x*y*z". For example
    /// (1,2,3),(0,90,0),(1,1,1) becomes "1*2*3^0*90*0^1*1*1". The Init methods split on the same
    /// separators, so the format must stay the same on both sides. Floats are written with a dot,
    /// as the Init methods read them.
    /// </summary>
    private static string GetCompress(Vector3 pos, Vector3 rot, Vector3 scale)
    {
        return string.Format(CultureInfo.InvariantCulture, "{0}*{1}*{2}^{3}*{4}*{5}^{6}*{7}*{8}", pos.x, pos.y, pos.z,
               rot.x, rot.y, rot.z, scale.x, scale.y, scale.z);
    }

    public static void AddJson(ref Dictionary<string, EnvUnitInfoData> idm)
    {
        EnvUnitInfo eid = new EnvUnitInfo();
        var list = new List<string>(idm.Keys);
        int max = GetMaxKey(list);
        eid.ID = (max + 1).ToString();
        // The new entry takes the same Data and DataGroup list objects as the top entry, not
        // copies, so a change through one entry shows in the other until SaveJson_Node gives one
        // of them new lists.
        eid.Detail.Data = idm[max.ToString()].Data;
        eid.Detail.DataGroup = idm[max.ToString()].DataGroup;
        eid.Detail.Des = idm[max.ToString()].Des;
        eid.Detail.Lock = idm[max.ToString()].Lock;
        idm.Add(eid.ID, eid.Detail);
    }

    public static Dictionary<string, EnvUnitPathData> LoadJson_UnitPath()
    {
        // Loads from the fixed UnitPathPath, not from a path given by the caller.
        JsonData jd = LoadJsonBase.LoadDataPath(UnitPathPath);
        if (jd == null)
        {
            return null;
        }

        Dictionary<string, EnvUnitPathData> idm = new Dictionary<string, EnvUnitPathData>();

        for (int i = 0; i < jd[0].Count; i++)
        {
            EnvUnitPath eid = new EnvUnitPath();
            eid.ID = jd[0][i]["ID"].ToString();
            JsonData jd2 = jd[0][i]["Data"];
            eid.Data.Path = jd2["Path"].ToString();
            eid.Data.Type = jd2["Type"].ToString();
            idm.Add(eid.ID, eid.Data);
        }

        return idm;
    }

    /// <summary>
    /// Always writes to UnitPathPath.
    /// </summary>
    public static void SaveJson(Dictionary<string, EnvUnitPathData> idm)
    {
        EnvUnitPathManager manager = new EnvUnitPathManager();
        List<string> keyList = new List<string>(idm.Keys);
        keyList.Sort();

        foreach (var item in keyList)
        {
            EnvUnitPath info = new EnvUnitPath();
            info.ID = item;
            info.Data.Path = idm[item].Path;
            info.Data.Type = idm[item].Type;
            manager.ManagerList.Add(info);
        }

        string json = JsonMapper.ToJson(manager);
        LoadJsonBase.SaveDataPath(json, UnitPathPath);
    }

    public static void AddJson(ref Dictionary<string, EnvUnitPathData> idm, int type)
    {
        EnvUnitPath eid = new EnvUnitPath();
        // Type 0 takes the road ID limit, and any other value takes the prop limit, so roads and
        // props keep separate ID ranges.
        string tag = type == 0 ? EnvSectionGlobalData.RoadMaxId : EnvSectionGlobalData.PropMaxId;
        var list = new List<string>(idm.Keys);
        // The highest key at or below the limit, and below 9000, becomes the base. If max+1 is
        // already a key, Add throws ArgumentException.
        int max = GetMaxKey(list, tag);
        eid.ID = (max + 1).ToString();
        eid.Data.Path = idm[max.ToString()].Path;
        eid.Data.Type = idm[max.ToString()].Type;
        idm.Add(eid.ID, eid.Data);
    }


    /// <summary>
    /// Loads from the fixed UnitDesPath, and keeps only the Des text of each entry.
    /// </summary>
    public static Dictionary<string, EnvUnitDesData> LoadJson_UnitDes()
    {
        JsonData jd = LoadJsonBase.LoadDataPath(UnitDesPath);
        if (jd == null)
        {
            return null;
        }

        Dictionary<string, EnvUnitDesData> idm = new Dictionary<string, EnvUnitDesData>();

        for (int i = 0; i < jd[0].Count; i++)
        {
            EnvUnitDes eid = new EnvUnitDes();
            eid.ID = jd[0][i]["ID"].ToString();
            JsonData jd2 = jd[0][i]["Data"];
            eid.Data.Des = jd2["Des"].ToString();
            idm.Add(eid.ID, eid.Data);
        }

        return idm;
    }

    /// <summary>
    /// Always writes to UnitDesPath.
    /// </summary>
    public static void SaveJson(Dictionary<string, EnvUnitDesData> idm)
    {
        EnvUnitDesManager manager = new EnvUnitDesManager();
        List<string> keyList = new List<string>(idm.Keys);
        keyList.Sort();

        foreach (var item in keyList)
        {
            EnvUnitDes info = new EnvUnitDes();
            info.ID = item;
            info.Data.Des = idm[item].Des;
            manager.ManagerList.Add(info);
        }

        string json = JsonMapper.ToJson(manager);
        LoadJsonBase.SaveDataPath(json, UnitDesPath);
    }

    /// <summary>
    /// Adds a description with an empty Des under the given ID, and copies nothing from other
    /// entries. An existing ID makes Add throw.
    /// </summary>
    public static void AddJson(ref Dictionary<string, EnvUnitDesData> idm, int id)
    {
        EnvUnitDes desInfo = new EnvUnitDes();
        desInfo.ID = id.ToString();
        desInfo.Data.Des = string.Empty;
        idm.Add(desInfo.ID, desInfo.Data);
    }

    /// <summary>
    /// Gathers the Index/Count pairs of every entry into one flat list, so entry grouping is lost
    /// on load.
    /// </summary>
    public static List<SectionInfoData> LoadJson_SectionInfo(string path)
    {
        JsonData jd = LoadJsonBase.LoadDataPath(path);
        if (jd == null)
        {
            return null;
        }

        List<SectionInfoData> list = new List<SectionInfoData>();

        // Entries are read in file order, and pairs keep their order within an entry.
        for (int i = 0; i < jd[0].Count; i++)
        {
            JsonData jd2 = jd[0][i]["Data"];
            for (int j = 0; j < jd2.Count; j++)
            {
                SectionInfoData info = new SectionInfoData();
                info.Index = jd2[j]["Index"].ToString();
                info.Count = jd2[j]["Count"].ToString();
                list.Add(info);
            }
        }

        return list;
    }

    /// <summary>
    /// Writes every pair into a single SectionInfo, so a file saved here loads back as one entry
    /// holding all pairs.
    /// </summary>
    public static void SaveJson(Dictionary<string, string> idm, string path)
    {
        SectionInfoDataManager manager = new SectionInfoDataManager();
        List<string> keys = new List<string>(idm.Keys);
        keys.Sort();

        // Each key becomes Index and its value becomes Count, both as strings; nothing checks that
        // they are numbers.
        SectionInfo info = new SectionInfo();
        foreach (var key in keys)
        {
            SectionInfoData data = new SectionInfoData();
            data.Index = key;
            data.Count = idm[key];
            info.Data.Add(data);
        }

        manager.ManagerList.Add(info);

        string json = JsonMapper.ToJson(manager);
        LoadJsonBase.SaveDataPath(json, path);
    }

    /// <summary>
    /// Maps each ID to its list of Index/Count pairs, and a repeated ID throws on Add.
    /// </summary>
    public static Dictionary<string, List<EnvStatisticsData>> LoadJson_UnitInfoStatistics(string path)
    {
        JsonData jd = LoadJsonBase.LoadDataPath(path);
        if (jd == null)
        {
            return null;
        }

        Dictionary<string, List<EnvStatisticsData>> dic = new Dictionary<string, List<EnvStatisticsData>>();

        for (int i = 0; i < jd[0].Count; i++)
        {
            EnvStatisticsInfo info = new EnvStatisticsInfo();
            info.ID = jd[0][i]["ID"].ToString();
            JsonData jd2 = jd[0][i]["Data"];
            for (int j = 0; j < jd2.Count; j++)
            {
                EnvStatisticsData data = new EnvStatisticsData();
                data.Index = jd2[j]["Index"].ToString();
                data.Count = jd2[j]["Count"].ToString();
                info.Data.Add(data);
            }

            dic.Add(info.ID, info.Data);
        }

        return dic;
    }

    /// <summary>
    /// Keys are sorted as strings, as in the other savers.
    /// </summary>
    public static void SaveJson(Dictionary<string, List<EnvStatisticsData>> idm, string path)
    {
        EnvStatisticsInfoManager manager = new EnvStatisticsInfoManager();
        List<string> keys = new List<string>(idm.Keys);
        keys.Sort();

        foreach (var key in keys)
        {
            EnvStatisticsInfo info = new EnvStatisticsInfo();
            info.ID = key;
            // The caller's list is placed into the manager itself rather than copied.
            info.Data = idm[key];
            manager.ManagerList.Add(info);
        }

        string json = JsonMapper.ToJson(manager);
        LoadJsonBase.SaveDataPath(json, path);
    }

    /// <summary>
    /// Returns the largest integer key, starting from 0. Keys ["3", "10", "7"] give 10, and an
    /// empty list or a list of zero and negative keys gives 0.
    /// </summary>
    public static int GetMaxKey(List<string> keys)
    {
        int max = 0;
        foreach (string key in keys)
        {
            // A key that is not an integer throws FormatException.
            int temp = int.Parse(key);
            if (temp <= max)
            {
                continue;
            }

            max = temp;
        }

        return max;
    }

    /// <summary>
    /// Largest numeric key that is not above the tag and is below 9000. Returns 0 if none
    /// qualifies. Every key must parse as int, or int.Parse throws.
    /// </summary>
    public static int GetMaxKey(List<string> keys, string max)
    {
        // The tag is parsed again for each key; a tag that is not an integer throws as soon as the
        // list has a key.
        int maxTemp = 0;
        foreach (string key in keys)
        {
            int temp = int.Parse(key);
            // Compared as numbers, so with max "1999" the key "999" is kept and "10000" is skipped.
            if (temp > int.Parse(max))
            {
                continue;
            }

            // Keys of 9000 or more are never returned, even when they pass the tag filter.
            if (temp <= maxTemp || temp >= 9000)
            {
                continue;
            }

            maxTemp = temp;
        }

        return maxTemp;
    }
}

/// <summary>
/// Root object for the level ID file. Its only field holds the entries in sorted key order, and the
/// loaders read entries from jd[0].
/// </summary>
public class EnvLevelIDManager
{
    public List<EnvLevelID> ManagerList;

    public EnvLevelIDManager()
    {
        ManagerList = new List<EnvLevelID>();
    }
}

/// <summary>
/// 关卡数据表
/// </summary>
public class EnvLevelID
{
    /// <summary>
    /// One saved level entry: the dictionary key becomes ID, and the value becomes Data.
    /// </summary>
    public string ID;
    public EnvLevelIDData Data;

    public EnvLevelID()
    {
        Data = new EnvLevelIDData();
    }
}

/// <summary>
/// Value type of the level ID dictionary; all three fields are strings copied as they are to and
/// from JSON.
/// </summary>
public class EnvLevelIDData
{
    public string Des;
    public string Grammar;
    public string BelongMode;
}

/// <summary>
/// Root object for the road ID file, shaped like the level ID root.
/// </summary>
public class EnvRoadIDManager
{
    public List<EnvRoadID> ManagerList;

    public EnvRoadIDManager()
    {
        ManagerList = new List<EnvRoadID>();
    }
}

/// <summary>
/// 路段数据表
/// </summary>
public class EnvRoadID
{
    public string ID;
    public EnvRoadIDData Data;

    public EnvRoadID()
    {
        Data = new EnvRoadIDData();
    }
}

/// <summary>
/// DList holds '|'-separated IDs, and Chain holds '|'-separated segments with '*' between choices,
/// as resolved by LoadJson_Chain.
/// </summary>
public class EnvRoadIDData
{
    public string Des;
    public string DList;
    public string Mode;
    public string Chain;
    private List<string> strList;

    /// <summary>
    /// Splits DList on the first call and keeps the list. Later changes to DList are not seen, and
    /// callers share the returned list.
    /// </summary>
    public List<string> pDList()
    {
        if (strList == null)
        {
            // A null DList throws here; an empty DList gives a list with one empty string.
            strList = new List<string>(DList.Split('|'));
        }

        return strList;
    }
}

/// <summary>
/// Root object for the unit info file; each item holds one ID and its Detail.
/// </summary>
public class EnvUnitInfoManager
{
    public List<EnvUnitInfo> ManagerList;

    public EnvUnitInfoManager()
    {
        ManagerList = new List<EnvUnitInfo>();
    }
}

/// <summary>
/// 场景数据表
/// </summary>
public class EnvUnitInfo
{
    public string ID;
    public EnvUnitInfoData Detail;

    public EnvUnitInfo()
    {
        Detail = new EnvUnitInfoData();
    }
}

/// <summary>
/// Layout of one unit: Data holds the road first and then the loose props, and DataGroup holds the
/// prop groups.
/// </summary>
public class EnvUnitInfoData
{
    public string Des;
    public string Lock;
    public List<EnvUnitInfoDataSingle> Data;
    public List<EnvUnitInfoDataGroup> DataGroup;
    /// <summary>
    /// Lazily filled split of the CIDs in Data, built by Init and returned by the getters.
    /// </summary>
    private List<string> mRoadList = new List<string>();
    private List<string> mItemList = new List<string>();
    /// <summary>
    /// 这里加个组合
    /// </summary>
    public EnvUnitInfoData()
    {
        Data = new List<EnvUnitInfoDataSingle>();
        DataGroup = new List<EnvUnitInfoDataGroup>();
    }

    /// <summary>
    /// Sorts every CID in Data into road or prop. GetRoadList and GetItemList both call it first,
    /// so either call fills both lists.
    /// </summary>
    private void Init()
    {
        //只用初始化一次
        if (mRoadList.Count + mItemList.Count > 0)
        {
            return;
        }

        // While Data is empty, this runs again on every call without effect. After the first fill,
        // later changes to Data are not reflected.
        for (int i = 0; i < Data.Count; i++)
        {
            // Numeric comparison against the road max id: CIDs below it count as road and the
            // rest as props.
            if (int.Parse(Data[i].CID) < int.Parse(EnvSectionGlobalData.RoadMaxId))
            {
                mRoadList.Add(Data[i].CID);
            }
            else
            {
                mItemList.Add(Data[i].CID);
            }
        }
    }

    public List<string> GetRoadList()
    {
        Init();
        return mRoadList;
    }

    public List<string> GetItemList()
    {
        Init();
        return mItemList;
    }
}

/// <summary>
/// One placed object: CID names the type, and DMatrix is the GetCompress string of its transform.
/// The vectors stay zero until Init is called.
/// </summary>
public class EnvUnitInfoDataSingle
{
    public string CID;
    public string DMatrix;
    public string BaseData;
    /// <summary>
    /// Working lists used while parsing, cleared on each Init so that Init can run more than once.
    /// </summary>
    private List<string> pDMatrix = new List<string>();
    private List<string> _p = new List<string>();
    private List<string> _r = new List<string>();
    private List<string> _s = new List<string>();
    private Vector3 _position;
    private Vector3 _rotation;
    private Vector3 _scale;
    /// <summary>
    /// Parses DMatrix back into vectors, and must run before the Get methods. "1*2*3^0*90*0^1*1*1"
    /// gives position (1,2,3), rotation (0,90,0) and scale (1,1,1). Fewer than three parts, or
    /// fewer than three numbers in a part, throw.
    /// </summary>
    public void Init()
    {
        pDMatrix.Clear();
        pDMatrix.AddRange(DMatrix.Split('^'));

        _p.Clear();
        _p.AddRange(pDMatrix[0].Split('*'));

        _r.Clear();
        _r.AddRange(pDMatrix[1].Split('*'));
    
        _s.Clear();
        _s.AddRange(pDMatrix[2].Split('*'));
        
        // Invariant culture matches the dot decimal written by GetCompress, so "0.5" reads the
        // same under any system locale.
        _position = new Vector3(float.Parse(_p[0], CultureInfo.InvariantCulture), float.Parse(_p[1], CultureInfo.InvariantCulture), float.Parse(_p[2], CultureInfo.InvariantCulture));
        _rotation = new Vector3(float.Parse(_r[0], CultureInfo.InvariantCulture), float.Parse(_r[1], CultureInfo.InvariantCulture), float.Parse(_r[2], CultureInfo.InvariantCulture));
        _scale = new Vector3(float.Parse(_s[0], CultureInfo.InvariantCulture), float.Parse(_s[1], CultureInfo.InvariantCulture), float.Parse(_s[2], CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// Returns zero until Init has run.
    /// </summary>
    public Vector3 GetPosition()
    {
        return _position;
    }

    public Vector3 GetRotation()
    {
        return _rotation;
    }

    public Vector3 GetScale()
    {
        return _scale;
    }
}
/// <summary>
/// 组合数据
/// </summary>
public class EnvUnitInfoDataGroup
{
    public string GroupName;
    /// <summary>
    /// Local transform of the group node, in the same format as DMatrix.
    /// </summary>
    public string GroupMatrix;
    public List<EnvUnitInfoDataSingle> Data;
    private Vector3 _position;
    private Vector3 _rotation;
    private Vector3 _scale;
    /// <summary>
    /// Working lists for parsing, cleared on each Init.
    /// </summary>
    private readonly List<string> _pDMatrix = new List<string>();
    private readonly List<string> _p = new List<string>();
    private readonly List<string> _r = new List<string>();
    private readonly List<string> _s = new List<string>();

    public EnvUnitInfoDataGroup()
    {
        Data = new List<EnvUnitInfoDataSingle>();
    }
    
    /// <summary>
    /// Parses GroupMatrix the same way as the single class. The Data children are not set up here,
    /// and each needs its own Init call.
    /// </summary>
    public void Init()
    {
        _pDMatrix.Clear();
        _pDMatrix.AddRange(GroupMatrix.Split('^'));

        _p.Clear();
        _p.AddRange(_pDMatrix[0].Split('*'));

        _r.Clear();
        _r.AddRange(_pDMatrix[1].Split('*'));
    
        _s.Clear();
        _s.AddRange(_pDMatrix[2].Split('*'));
        
        _position = new Vector3(float.Parse(_p[0], CultureInfo.InvariantCulture), float.Parse(_p[1], CultureInfo.InvariantCulture), float.Parse(_p[2], CultureInfo.InvariantCulture));
        _rotation = new Vector3(float.Parse(_r[0], CultureInfo.InvariantCulture), float.Parse(_r[1], CultureInfo.InvariantCulture), float.Parse(_r[2], CultureInfo.InvariantCulture));
        _scale = new Vector3(float.Parse(_s[0], CultureInfo.InvariantCulture), float.Parse(_s[1], CultureInfo.InvariantCulture), float.Parse(_s[2], CultureInfo.InvariantCulture));
    }

    public Vector3 GetPosition()
    {
        return _position;
    }

    public Vector3 GetRotation()
    {
        return _rotation;
    }

    public Vector3 GetScale()
    {
        return _scale;
    }
}

/// <summary>
/// 场景曲线表
/// </summary>

public class EnvUnitPathManager
{
    public List<EnvUnitPath> ManagerList;

    public EnvUnitPathManager()
    {
        ManagerList = new List<EnvUnitPath>();
    }
}

/// <summary>
/// One unit path entry; Type and Path are kept as plain strings.
/// </summary>
public class EnvUnitPath
{
    public string ID;
    public EnvUnitPathData Data;

    public EnvUnitPath()
    {
        Data = new EnvUnitPathData();
    }
}

/// <summary>
/// Value type of the unit path dictionary; AddJson copies both fields from the top entry in the
/// chosen range.
/// </summary>
public class EnvUnitPathData
{
    public string Type;
    public string Path;
}

/// <summary>
/// 场景描述
/// </summary>
public class EnvUnitDesManager
{
    public List<EnvUnitDes> ManagerList;

    public EnvUnitDesManager()
    {
        ManagerList = new List<EnvUnitDes>();
    }
}

/// <summary>
/// One unit description entry keyed by the unit ID.
/// </summary>
public class EnvUnitDes
{
    public string ID;
    public EnvUnitDesData Data;

    public EnvUnitDes()
    {
        Data = new EnvUnitDesData();
    }
}

/// <summary>
/// Free text; AddJson creates it empty.
/// </summary>
public class EnvUnitDesData
{
    public string Des;
}

/// <summary>
/// section默认读取路段和道具的数量
/// </summary>
public class SectionInfoDataManager
{
    /// <summary>
    /// Root object for a section count file; SaveJson always puts exactly one SectionInfo in it.
    /// </summary>
    public List<SectionInfo> ManagerList;

    public SectionInfoDataManager()
    {
        ManagerList = new List<SectionInfo>();
    }
}

/// <summary>
/// section默认读取路段和道具的数量
/// </summary>
public class SectionInfo
{
    /// <summary>
    /// Index/Count pairs in sorted Index order.
    /// </summary>
    public List<SectionInfoData> Data;

    public SectionInfo()
    {
        Data = new List<SectionInfoData>();
    }
}

/// <summary>
/// Both values are strings and are not parsed when loaded or saved.
/// </summary>
public class SectionInfoData
{
    public string Index;
    public string Count;
}

/// <summary>
/// 统计 游戏中使用次数
/// </summary>
public class EnvStatisticsInfoManager
{
    /// <summary>
    /// Root object for a statistics file; each item pairs an ID with its Index/Count list.
    /// </summary>
    public List<EnvStatisticsInfo> ManagerList;

    public EnvStatisticsInfoManager()
    {
        ManagerList = new List<EnvStatisticsInfo>();
    }
}
