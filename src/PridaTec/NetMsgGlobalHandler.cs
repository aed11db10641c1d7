/*
 * Routes decoded server messages to handlers registered per NET_MSG_S2C value, and keeps a
 * synchronized map from each message to the protobuf Type given at registration. OnRecvMsg invokes
 * the handler, ignores its return value and then posts EN_RECV_MSG. Messages with no handler are
 * only logged.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using SuperSocket.ClientEngine;
using UnityEngine;
using ProtoBuf;
using NetProto;

namespace PridaTec
{
    public class NetMsgGlobalHandler : Singleton<NetMsgGlobalHandler>
    {

        private Dictionary<NET_MSG_S2C, ClientNetMsgHandler> netMsgDelegateMap = new Dictionary<NET_MSG_S2C, ClientNetMsgHandler>();//消息解析回调函数
        public Hashtable mProtoBufType = Hashtable.Synchronized(new Hashtable());//消息对应 protobuf类


        //解包派发消息
        public void OnRecvMsg(ENetSession sessionType, NET_MSG_S2C  msgType, object protoBuf)
        {
            ClientNetMsgHandler handler;
            if (netMsgDelegateMap.TryGetValue(msgType, out handler))
            {
                handler(protoBuf);

                Event evt = EventManager.GetSingleton().CreateEvent(EEventName.EN_RECV_MSG);
                EventManager.GetSingleton().PostEvent(evt);
            }
            else
            {
                Debug.Log("msg:" + msgType + " never process by lua module");
            }
        }

        //消息处理注册函数
        public void RegisterMessageDelegate(NET_MSG_S2C msgType, ClientNetMsgHandler handler, Type type = null)
        {

            // The first registration wins: a duplicate is logged, and neither its handler nor its
            // type replaces the existing one.
            if (netMsgDelegateMap.ContainsKey(msgType))
            {
                Debug.Log("msg:" + msgType + " register more than once");
                return;
            }
            netMsgDelegateMap.Add(msgType, handler);
            if (type != null)
            {
                // This is reached only when the handler was new, so a leftover type entry keeps
                // its old Type while the new handler stays registered.
                if (mProtoBufType.ContainsKey(msgType))
                {
                    Debug.Log("type:" + msgType + " register more than once");
                    return;
                }

                mProtoBufType.Add(msgType, type);
            }


        }

        //消息注销接口
        public void UnregisterMessageDelegate(NET_MSG_S2C msgType)
        {
            // Removing an absent key does nothing in either map.
            netMsgDelegateMap.Remove(msgType);
            mProtoBufType.Remove(msgType);
        }
    }
}
