/*
 * Routes messages by channel and name: callbacks are stored under the key channel plus "/" plus
 * name, and sending calls the exact key's list and then the channel's "*" list, passing the sent
 * name to both. Each message type T has its own dispatcher; the receiver and sender extensions all
 * use the object one, so they share one table. Callbacks run synchronously in registration order.
 */
using System;
using System.Collections.Generic;

namespace RalvoRo.LabEvent
{
    public interface IMsgReceiver
    {
    }

    public interface IMsgSender
    {
    }

    /// <summary>
    /// 消息通道
    /// </summary>
    public enum MsgChannel
    {
        VLModelChannel,
        UI,
        LabAction
    }

    /// <summary>
    /// 按通道和消息名分发消息，注册为"*"的回调收到该通道的所有消息
    /// </summary>
    public class MsgDispatcher<T>
    {
        public static readonly MsgDispatcher<T> Instance = new MsgDispatcher<T>();

        private Dictionary<string, List<Action<string, T>>> callbacks = new Dictionary<string, List<Action<string, T>>>();

        public void RegisterMsgByChannel(MsgChannel channel, string msgName, Action<string, T> callback)
        {
            // Enum to string gives the member name, so LabAction with "BeginMove" is stored as
            // "LabAction/BeginMove"; registering the same callback twice calls it twice.
            string key = channel + "/" + msgName;
            if (!callbacks.ContainsKey(key))
            {
                callbacks.Add(key, new List<Action<string, T>>());
            }
            callbacks[key].Add(callback);
        }

        public void SendMsgByChannel(MsgChannel channel, string msgName, T msg)
        {
            CallBack(channel + "/" + msgName, msgName, msg);
            // Sending with the name "*" itself calls the wildcard list once, not twice.
            if (msgName != "*")
            {
                CallBack(channel + "/*", msgName, msg);
            }
        }

        private void CallBack(string key, string msgName, T msg)
        {
            List<Action<string, T>> list;
            if (callbacks.TryGetValue(key, out list))
            {
                // Iterates a copy, so a callback that registers another on this key does not break
                // the loop; the new one runs from the next send.
                foreach (var callback in list.ToArray())
                {
                    callback(msgName, msg);
                }
            }
        }
    }

    public static class MsgReceiverExtent
    {
        public static void RegisterMsgByChannel(this IMsgReceiver receiver, MsgChannel channel, string msgName, Action<string, object> callback)
        {
            MsgDispatcher<object>.Instance.RegisterMsgByChannel(channel, msgName, callback);
        }

        /// <summary>
        /// 注册实验动作通道的消息
        /// </summary>
        public static void RegisterMsgLabAction(this IMsgReceiver receiver, string msgName, Action<string, object> callback)
        {
            RegisterMsgByChannel(receiver, MsgChannel.LabAction, msgName, callback);
        }
    }

    public static class MsgSenderExtent
    {
        /// <summary>
        /// 发送实验动作通道的消息
        /// </summary>
        public static void SendMsgLabAction(this IMsgSender sender, string msgName, object content)
        {
            MsgDispatcher<object>.Instance.SendMsgByChannel(MsgChannel.LabAction, msgName, content);
        }
    }
}
