/*
 * Loads a typed asset from an asset bundle file, by full path or by asset name under LocalDataPath
 * plus the bundle folder, reusing an entry of HadLoadRes before opening the file and handing it to
 * LoadAB.
 */
using System.IO;
using RalvoRo.LabFramework;
using UnityEngine;

namespace RalvoRo
{
    public partial class AssetLoader
    {
        /// <summary>
        /// 按资源名从资源包加载，资源包文件以资源名命名
        /// </summary>
        private static T LoadInABInResname<T>(string assetName) where T : Object
        {
            return LoadInABInPath<T>(LabConstants.LocalDataPath + global::ResoucesPathConfig.Bundle_Path + assetName);
        }

        /// <summary>
        /// 从资源包文件加载；已加载过的资源从 HadLoadRes 取
        /// </summary>
        private static T LoadInABInPath<T>(string path) where T : Object
        {
            string resName = Path.GetFileNameWithoutExtension(path).ToLower();
            Object res;
            if (HadLoadRes.TryGetValue(resName, out res))
            {
                // A cached object of another type gives null here.
                return res as T;
            }
            return LoadAB<T>(AssetBundle.LoadFromFile(path), resName);
        }
    }
}
