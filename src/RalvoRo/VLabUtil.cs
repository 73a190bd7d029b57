using RalvoRo.LabEvent;
using UnityEngine;

namespace RalvoRo
{
    public class VLabUtil
    {
        /// <summary>
        /// 通过一些通道发送消息
        /// </summary>
        /// <param name="channel"></param>
        /// <param name="msgName"></param>
        /// <param name="msg"></param>
        public static void SendMsgByChannel(MsgChannel channel, string msgName, object msg = null)
        {
            // SendMsgUI and SendMsgLabAction are shortcuts for this call with a fixed channel.
            MsgDispatcher<object>.Instance.SendMsgByChannel(channel, msgName, msg);
        }

        /// <summary>
        /// 发送 和 UI相关的消息
        /// </summary>
        /// <param name="msgName"></param>
        /// <param name="msg"></param>
        public static void SendMsgUI(string msgName, object msg = null)
        {
            MsgDispatcher<object>.Instance.SendMsgByChannel(MsgChannel.UI, msgName, msg);
        }

        /// <summary>
        /// 发送 实验动作 相关的消息
        /// </summary>
        /// <param name="msgName"></param>
        /// <param name="msg"></param>
        public static void SendMsgLabAction(string msgName, object msg = null)
        {
            MsgDispatcher<object>.Instance.SendMsgByChannel(MsgChannel.LabAction, msgName, msg);
        }

        /// <summary>
        /// 把所有的子节点放到池子
        /// </summary>
        /// <param name="ob"></param>
        public static void DestroyAllChild2Pool(GameObject ob)
        {
            // A null object does nothing.
            if (ob == null)
                return;
            // Walks from the last child, so if pooling detaches a child, the children still to
            // visit keep their indices.
            for(int i = ob.transform.childCount - 1 ; i>=0  ; i--)
            {
                Transform child = ob.transform.GetChild(i);
                GameObjectPool.Instance.PutGameObject(child.gameObject);
            }
        }

    }
}
