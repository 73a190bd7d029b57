/*
 * Gives the local data folder, streaming assets plus a trailing slash, to which bundle paths are
 * appended.
 */
using UnityEngine;

namespace RalvoRo.LabFramework
{
    public interface ICameraControl
    {
    }

    public class LabConstants
    {
        /// <summary>
        /// 本地数据目录，资源包在其下的 ResoucesPathConfig.Bundle_Path
        /// </summary>
        public static readonly string LocalDataPath = Application.streamingAssetsPath + "/";
    }
}
