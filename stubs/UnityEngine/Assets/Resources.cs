// Stand-in for the Unity engine (Resources), written to run the game headless.
// Load(path) reads <Application.dataPath>/Resources/<path>.<any extension> (the last name and the folders
// are matched ignoring case, and '\' counts as '/'):
//   .prefab       a GameObject tree (see AssetReader), kept out of the scene as an asset;
//   .txt / .json  a TextAsset;
//   .asset        a ScriptableObject of the type that the file names, with its fields;
//   anything else a blank AudioClip, Material, Sprite or Texture named after the file: the one asked
//                 for, else by extension (.wav/.ogg/.mp3 a clip, .mat a material, others a texture).
// A loaded asset is kept per file, so each path gives the same object until Engine.Reset.
// A missing file, or one whose asset is not of the type asked for, gives null.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        internal static Object Load(string path, Type type)
        {
            if (string.IsNullOrEmpty(path)) return null;
            foreach (string file in FindFiles(path.Replace('\\', '/').Trim('/')))
            {
                Object asset = LoadFile(file, type);
                if (type.IsInstanceOfType(asset)) return asset;
            }
            return null;
        }

        internal static void ClearCache()
        {
            loaded.Clear();
        }

        private static IEnumerable<string> FindFiles(string path)
        {
            string[] parts = path.Split('/');
            string folder = Path.Combine(Application.dataPath, "Resources");
            for (int i = 0; i < parts.Length - 1; i++)
            {
                if (!Directory.Exists(folder)) return Enumerable.Empty<string>();
                folder = Match(Directory.EnumerateDirectories(folder), parts[i]);
                if (folder == null) return Enumerable.Empty<string>();
            }
            if (!Directory.Exists(folder)) return Enumerable.Empty<string>();
            string name = parts[parts.Length - 1];
            return Directory.EnumerateFiles(folder)
                .Where(file => string.Equals(Path.GetFileNameWithoutExtension(file), name, StringComparison.OrdinalIgnoreCase))
                .OrderBy(file => file, StringComparer.Ordinal);
        }

        // The folder whose name is name, exactly or else ignoring case.
        private static string Match(IEnumerable<string> folders, string name)
        {
            string[] all = folders.ToArray();
            return all.FirstOrDefault(folder => Path.GetFileName(folder) == name)
                ?? all.FirstOrDefault(folder => string.Equals(Path.GetFileName(folder), name, StringComparison.OrdinalIgnoreCase));
        }

        private static Object LoadFile(string file, Type type)
        {
            string extension = Path.GetExtension(file).ToLowerInvariant();
            Type kind = AssetKind(extension, type);
            string key = file + "|" + kind.Name;
            if (loaded.TryGetValue(key, out Object cached)) return cached;

            Object asset;
            if (kind == typeof(GameObject)) asset = AssetReader.ReadPrefab(file);
            else if (kind == typeof(TextAsset)) asset = new TextAsset(File.ReadAllText(file));
            else if (kind == typeof(ScriptableObject)) asset = AssetReader.ReadScriptableObject(file);
            else asset = (Object)Activator.CreateInstance(kind, true);
            if (!(asset is GameObject)) asset.name = Path.GetFileNameWithoutExtension(file);
            loaded[key] = asset;
            return asset;
        }

        private static Type AssetKind(string extension, Type requested)
        {
            switch (extension)
            {
                case ".prefab": return typeof(GameObject);
                case ".txt":
                case ".json": return typeof(TextAsset);
                case ".asset": return typeof(ScriptableObject);
            }
            if (requested == typeof(AudioClip) || requested == typeof(Material) || requested == typeof(Sprite) || requested == typeof(Texture))
            {
                return requested;
            }
            switch (extension)
            {
                case ".wav":
                case ".ogg":
                case ".mp3": return typeof(AudioClip);
                case ".mat": return typeof(Material);
                default: return typeof(Texture);
            }
        }
    }
}
