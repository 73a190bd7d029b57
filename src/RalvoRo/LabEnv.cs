using UnityEngine;

namespace RalvoRo
{
    public class LabEnv
    {
        /// <summary>
        /// 实验室根节点，NodeLab 唤醒时登记
        /// </summary>
        public static NodeLab NodeLab;
    }

    /// <summary>
    /// 实验室根节点；LeftTrans 和 RightTrans 是实验室对角的两个角点
    /// </summary>
    public class NodeLab : MonoBehaviour
    {
        public Transform LeftTrans;
        public Transform RightTrans;

        void Awake()
        {
            LabEnv.NodeLab = this;
        }
    }
}
