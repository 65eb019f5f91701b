/*
 * Reads JSON text assets from the Resources folder into JsonData and writes JSON strings as .txt
 * files under the project's Resources folder. The save path matches the load path, so saved data
 * can be loaded back by the same relative path.
 */
using System;
using UnityEngine;
using System.IO;

namespace PackJson
{
    public abstract class LoadJsonBase
    {
        protected static string JsonDataRoot = "Data/Json/";

        protected static string SaveDataRoot = Application.dataPath + "/Resources/Data/Json/";

        protected static string SaveDataTail = ".txt";

        protected LoadJsonBase()
        {
            
        }

	    public static JsonData LoadDataPath( string path )
	    {
            var jsonObject = Resources.Load<TextAsset>(JsonDataRoot + path);

            // A missing asset, empty text or zero-count data all yield null, so callers check for
            // null only.
            if (jsonObject == null || string.IsNullOrEmpty(jsonObject.text)) return null;            
            JsonData data = JsonMapper.ToObject(jsonObject.text);

            if (data == null) return null;
            if (data.Count <= 0) return null;

            return data;
	    }


        public static void SaveDataPath(string strJson, string path)
	    {
            // FileMode.Create overwrites any existing file, and the ".txt" tail makes it a text
            // asset that Resources.Load finds without an extension.
            var fs = new FileStream(SaveDataRoot + path + SaveDataTail, FileMode.Create, FileAccess.Write);

            var writer = new StreamWriter(fs);

            writer.Write(strJson);

	        writer.Flush();
	        writer.Close();

	        fs.Close();
	    }
	}
}
