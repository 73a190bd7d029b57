/*
 * Routes app log messages to Unity's Debug log at info, warning and error level, one method each.
 */
using UnityEngine;

namespace RalvoRo
{
    /// <summary>
    /// 程序日志
    /// </summary>
    public static class U3DUtil
    {
        public static void LogAppInfo(string msg)
        {
            Debug.Log(msg);
        }

        public static void LogAppWarn(string msg)
        {
            Debug.LogWarning(msg);
        }

        public static void LogAppError(string msg)
        {
            Debug.LogError(msg);
        }
    }
}
