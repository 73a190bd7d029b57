/*
 * Loads Unity assets by type folder and name, or by a full path. While UseAB is false, both Load
 * overloads build a path and read through Resources. Otherwise they go to the asset-bundle loaders
 * in this partial class. LoadAB searches an opened bundle for the asset, records it in HadLoadRes
 * and releases the bundle.
 */
using System.Collections.Generic;
using System.Text;
using RalvoRo.LabFramework;
using UnityEngine;

namespace RalvoRo
{
    public partial class AssetLoader
    {


        /// <summary>
        /// One static switch read on every call, so flipping it changes the path format and source
        /// for all later loads.
        /// </summary>
        public static bool UseAB = false;
        /// <summary>
        /// Keyed by the bare asset name; because Dictionary.Add throws on an existing key, a second
        /// LoadAB of the same name raises ArgumentException.
        /// </summary>
        public static Dictionary<string , Object> HadLoadRes = new Dictionary<string, Object>();

        /// <summary>
        /// Folder names joined as the first path segment; the four Prefabs entries point one level
        /// deeper.
        /// </summary>
        public class AssetType
        {
            public const string Audio = "Audio";
            public const string Config = "Config";
            public const string Effects = "Effects";
            public const string Font = "Font";
            public const string Tool = "Tool";
            public const string UI = "UI";
            public const string UITextures = "UITextures";

            public const string Circuit = "Prefabs/Circuit";
            public const string Magnetism = "Prefabs/Magnetism";
            public const string Optics = "Prefabs/Optics";
            public const string Physics = "Prefabs/Physics";


            public const string Gizmo = "Prefabs/Gizmo";
        }
        
        /// <summary>
        /// No separator is added between prefixPath and assetName, so a prefix needs its own
        /// trailing slash: (Optics, "Lens", "Set/") gives "Prefabs/Optics/Set/Lens". In bundle mode
        /// only assetName is used.
        /// </summary>
        public static T Load<T>(string assetType, string assetName, string prefixPath = "") where T:Object
        {
            if (!UseAB)
            {
                return LoadInResources<T>(new StringBuilder(assetType).Append("/").Append(prefixPath).Append(assetName).ToString());
            }
            else
            {
                return LoadInABInResname<T>(assetName);
            }
        }

        public static T Load<T>(string assetPath) where T : Object
        {
            if (!UseAB)
            {
                return LoadInResources<T>(assetPath);
            }
            else
            {
                // assetPath is appended straight after the data path and bundle path with no
                // separator in between.
                return LoadInABInPath<T>(new StringBuilder(LabConstants.LocalDataPath+global::ResoucesPathConfig.Bundle_Path).Append(assetPath).ToString());
            }
        }

        private static T LoadInResources<T> (string _path) where T : Object
        {
            var asset = Resources.Load<T>(_path);

            // A missing asset is logged with its path and returned as null, so callers must check
            // the result.
            if (asset == null) {
                U3DUtil.LogAppInfo("不存在该资源！" + _path); 
            }
            return asset;
        }
       
        private static T LoadAB<T> (AssetBundle bundle , string pathname ) where T : Object
        {
           

            // Stays null when the bundle is null or no asset name matches.
            T temp = default(T);
            if (bundle != null)
            {
                string[] strs = bundle.GetAllAssetNames();
                int length = strs.Length;
                for (int i = 0; i != length; i++)
                {
                    // Only the asset whose file name, without folder and extension, is pathname.
                    if (System.IO.Path.GetFileNameWithoutExtension(strs[i]) == pathname)//寻找当前bundle中每一个图片名称
                    {
                        temp = bundle.LoadAsset<T>(pathname);
                        HadLoadRes.Add(pathname , temp);
                        // Unload(false) frees the bundle but keeps the asset just loaded; the
                        // bundle object cannot be read again.
                        bundle.Unload(false);
                        break;
                    }
                }
            }
            return temp;
        }
    }
}
