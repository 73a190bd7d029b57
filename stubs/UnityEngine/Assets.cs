// Stand-in for Unity (UnityEngine): assets read from the build output's Resources folder and from
// asset bundles, which here are zip files whose entries are the asset paths.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        /// <summary>
        /// The asset at Resources/path.*, as an object of the asked type named after the file; null if
        /// there is none.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            string folder = Path.Combine(Application.dataPath, "Resources", Path.GetDirectoryName(path));
            if (!Directory.Exists(folder))
            {
                return null;
            }
            foreach (string file in Directory.GetFiles(folder, Path.GetFileName(path) + ".*"))
            {
                return CreateAsset(file, File.ReadAllText(file), systemTypeInstance);
            }
            return null;
        }

        /// <summary>
        /// A .prefab gives a GameObject (outside the scene) carrying the components it names; any
        /// other file a plain asset of the asked type.
        /// </summary>
        internal static Object CreateAsset(string file, string text, Type type)
        {
            string assetName = Path.GetFileNameWithoutExtension(file);
            if (Path.GetExtension(file) == ".prefab")
            {
                if (!type.IsAssignableFrom(typeof(GameObject)))
                {
                    return null;
                }
                GameObject prefab = new GameObject(assetName);
                Host.objects.Remove(prefab);
                foreach (string line in text.Split('\n'))
                {
                    string header = line.TrimEnd();
                    if (!header.EndsWith(":") || line.StartsWith(" "))
                    {
                        continue;
                    }
                    Type componentType = typeof(Object).Assembly.GetType("UnityEngine." + header.TrimEnd(':'));
                    if (componentType != null && typeof(Component).IsAssignableFrom(componentType) && componentType != typeof(Transform))
                    {
                        prefab.AddComponent(componentType);
                    }
                }
                return prefab;
            }
            if (type.IsAbstract || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                return null;
            }
            Object asset = (Object)Activator.CreateInstance(type);
            asset.name = assetName;
            return asset;
        }
    }

    public class AssetBundle : Object
    {
        readonly Dictionary<string, string> assets = new Dictionary<string, string>();
        bool unloaded;

        /// <summary>
        /// Null for a missing file.
        /// </summary>
        public static AssetBundle LoadFromFile(string path)
        {
            if (!File.Exists(path))
            {
                return null;
            }
            AssetBundle bundle = new AssetBundle { name = Path.GetFileName(path) };
            using (ZipArchive zip = ZipFile.OpenRead(path))
            {
                foreach (ZipArchiveEntry entry in zip.Entries)
                {
                    using (StreamReader reader = new StreamReader(entry.Open()))
                    {
                        bundle.assets[entry.FullName.ToLower()] = reader.ReadToEnd();
                    }
                }
            }
            return bundle;
        }

        public string[] GetAllAssetNames()
        {
            return new List<string>(assets.Keys).ToArray();
        }

        /// <summary>
        /// The asset of that path or of that file name without extension.
        /// </summary>
        public T LoadAsset<T>(string name) where T : Object
        {
            if (unloaded)
            {
                return null;
            }
            string key = name.ToLower();
            foreach (KeyValuePair<string, string> asset in assets)
            {
                if (asset.Key == key || Path.GetFileNameWithoutExtension(asset.Key) == key)
                {
                    return Resources.CreateAsset(asset.Key, asset.Value, typeof(T)) as T;
                }
            }
            return null;
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            unloaded = true;
        }
    }
}
