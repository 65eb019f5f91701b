/*
 * Reads and writes a table of Original-to-Confuse string pairs, stored as JSON under the
 * EnvConfuseID path through LoadJsonBase. SaveJson wraps a dictionary in a ConfuseInfoManager
 * holding a single ConfuseInfo group. LoadJson_ConfuseInfo flattens every group it finds back into
 * one list of pairs.
 */
using PackJson;
using System;
using System.Collections.Generic;
using UnityEngine;

public class EnvConfuseData : MonoBehaviour
{
    public const string ConfuseIDPath = "EnvConfuseID";

    public static List<ConfuseInfoData> LoadJson_ConfuseInfo()
    {
        JsonData jd = LoadJsonBase.LoadDataPath(ConfuseIDPath);
        // Returns null rather than an empty list when nothing is found at the path, so callers can
        // tell missing data from an empty table.
        if (jd == null)
        {
            return null;
        }
        List<ConfuseInfoData> list = new List<ConfuseInfoData>();
        // jd[0] is read as the group list that SaveJson writes as ManagerList; pairs from all
        // groups are appended in file order.
        for (int i = 0; i < jd[0].Count; i++)
        {
            JsonData jdata = jd[0][i]["Data"];
            for (int j = 0; j < jdata.Count; j++)
            {
                ConfuseInfoData cid = new ConfuseInfoData();
                cid.Original = jdata[j]["Original"].ToString();
                cid.Confuse = jdata[j]["Confuse"].ToString();
                list.Add(cid);
            }
        }
        return list;
    }

    public static void SaveJson(Dictionary<string, string> idm)
    {
        ConfuseInfoManager cim = new ConfuseInfoManager();
        List<string> keyList = new List<string>(idm.Keys);
        // Sorting the keys makes the same dictionary save in the same order, whatever its
        // insertion order.
        keyList.Sort();
        ConfuseInfo ci = new ConfuseInfo();
        foreach (var item in keyList)
        {
            ConfuseInfoData cid = new ConfuseInfoData();
            cid.Original = item;
            cid.Confuse = idm[item];
            ci.Data.Add(cid);
        }
        cim.ManagerList.Add(ci);
        LoadJsonBase.SaveDataPath(JsonMapper.ToJson(cim), ConfuseIDPath);
    }
}

public class ConfuseInfoManager
{
    public List<ConfuseInfo> ManagerList;

    public ConfuseInfoManager()
    {
        ManagerList = new List<ConfuseInfo>();
    }
}

public class ConfuseInfo
{
    public List<ConfuseInfoData> Data;

    public ConfuseInfo()
    {
        Data = new List<ConfuseInfoData>();
    }
}

public class ConfuseInfoData
{
    public string Original;
    public string Confuse;
}
