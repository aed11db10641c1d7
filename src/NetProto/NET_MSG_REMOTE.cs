using System;
using ProtoBuf;
using NetProto;

namespace NetProto
{
    /// <summary>
    /// The numeric values, not the member names, are what go on the wire, and each ProtoEnum Value
    /// must equal its member's value. Renumbering or reusing a number breaks peers built from the
    /// old table. The numbers are grouped: 1xx for the command, heartbeat and status link, 2xx for
    /// server and player administration actions, 3xx for server lists, logins and error reports
    /// exchanged with the monitoring tool. New members should be placed in the matching range with
    /// an unused number, and the ProtoEnum Name kept equal to the member name so that schemas
    /// generated from this contract stay stable. Gaps between ranges (106–200, 223–300) are free,
    /// but deleting a member should leave its number unused rather than handing it to a new
    /// message. Because the enum is marked Serializable as well, it may also be saved through .NET
    /// serialization, which stores values, so the same numbering rules apply there.
    /// </summary>
    [Serializable, ProtoContract(Name = @"NET_MSG_REMOTE")]
    public enum NET_MSG_REMOTE
    {

		/// <summary>
		/// 执行服务器指令
		/// </summary>
        [ProtoEnum(Name = @"NET_MSG_RemoteCmd", Value = 101)]
        NET_MSG_RemoteCmd = 101,

		/// <summary>
        /// [S2C]服务器的回包
		/// </summary>
        [ProtoEnum(Name = @"NET_MSG_RemoteCmdRet", Value = 102)]
        NET_MSG_RemoteCmdRet = 102,


		/// <summary>
		/// 心跳包
		/// </summary>
        [ProtoEnum(Name = @"NET_MSG_HeartBeat", Value = 103)]
        NET_MSG_HeartBeat = 103,

        /// <summary>
        /// This member has no summary of its own; only its name describes it, so its direction and
        /// payload cannot be read from this table.
        /// </summary>
        [ProtoEnum(Name = @"NET_MSG_RemoteClientServerData", Value = 104)]
        NET_MSG_RemoteClientServerData = 104,

		/// <summary>
		/// 服务器状态
		/// </summary>
        [ProtoEnum(Name = @"NET_MSG_Server_Status", Value = 105)]
        NET_MSG_Server_Status = 105,

		/// <summary>
		/// 开启Server
		/// </summary>
        [ProtoEnum(Name = @"NET_MSG_Start_Server", Value = 201)]
        NET_MSG_Start_Server = 201,

		/// <summary>
		/// 关闭Server
		/// </summary>
        [ProtoEnum(Name = @"NET_MSG_Close_Server", Value = 202)]
        NET_MSG_Close_Server = 202,

		/// <summary>
		/// 重启Server
		/// </summary>
        [ProtoEnum(Name = @"NET_MSG_Restart_Server", Value = 203)]
        NET_MSG_Restart_Server = 203,

		/// <summary>
		/// 重载Server
		/// </summary>
        [ProtoEnum(Name = @"NET_MSG_Reload_Server", Value = 204)]
        NET_MSG_Reload_Server = 204,

		/// <summary>
		/// 重置Server
		/// </summary>
        [ProtoEnum(Name = @"NET_MSG_Reset_Server", Value = 205)]
        NET_MSG_Reset_Server = 205,

		/// <summary>
		/// 踢角色下线
		/// </summary>
        [ProtoEnum(Name = @"NET_MSG_KickOut_Player", Value = 206)]
        NET_MSG_KickOut_Player = 206,

		/// <summary>
		/// 向Server发送指令
		/// </summary>
        [ProtoEnum(Name = @"NET_MSG_SendMessage_to_Server", Value = 207)]
        NET_MSG_SendMessage_to_Server = 207,

		/// <summary>
		/// 从Server取信息
		/// </summary>
        [ProtoEnum(Name = @"NET_MSG_Server_Info", Value = 208)]
        NET_MSG_Server_Info = 208,

		/// <summary>
		/// 禁用帐号
		/// </summary>
        [ProtoEnum(Name = @"NET_MSG_Disable_Account", Value = 209)]
        NET_MSG_Disable_Account = 209,

		/// <summary>
		/// 踢服务器所有玩家下线
		/// </summary>
        [ProtoEnum(Name = @"NET_MSG_KickOut_AllPlayer", Value = 210)]
        NET_MSG_KickOut_AllPlayer = 210,

		/// <summary>
        /// 使用账号查找玩家并发送邮件
		/// </summary>
        [ProtoEnum(Name = @"NET_MSG_SendMailByAccount", Value = 211)]
        NET_MSG_SendMailByAccount = 211,

		/// <summary>
		/// 重新加载Setup表数据
		/// </summary>
        [ProtoEnum(Name = @"NET_MSG_ReLoadSetup", Value = 212)]
        NET_MSG_ReLoadSetup = 212,

		/// <summary>
		/// 解冻帐号
		/// </summary>
        [ProtoEnum(Name = @"NET_MSG_UnFreeze_Account", Value = 213)]
        NET_MSG_UnFreeze_Account = 213,

		/// <summary>
		/// 踢角色下线－使用玩家游戏内角色名
		/// </summary>
        [ProtoEnum(Name = @"NET_MSG_KickOut_PlayerByName", Value = 214)]
        NET_MSG_KickOut_PlayerByName = 214,

		/// <summary>
		/// 服务器更新状态
		/// </summary>
        [ProtoEnum(Name = @"NET_MSG_Update_Server", Value = 215)]
        NET_MSG_Update_Server = 215,

		/// <summary>
		/// 检查服务器是否需要更新
		/// </summary>
        [ProtoEnum(Name = @"NET_MSG_Check_Server", Value = 216)]
        NET_MSG_Check_Server = 216,

		/// <summary>
		/// 使用游戏角色ID发送邮件
		/// </summary>
        [ProtoEnum(Name = @"NET_MSG_SendMailByPlayerID", Value = 217)]
        NET_MSG_SendMailByPlayerID = 217,

		/// <summary>
		/// 删除pList
		/// </summary>
        [ProtoEnum(Name = @"NET_MSG_Delete_pList", Value = 218)]
        NET_MSG_Delete_pList = 218,

		/// <summary>
		/// 发送全服邮件
		/// </summary>
        [ProtoEnum(Name = @"NET_MSG_SendGlobalMail", Value = 219)]
        NET_MSG_SendGlobalMail = 219,

		/// <summary>
		/// 重新加载一个活动的配置和状态
		/// </summary>
        [ProtoEnum(Name = @"NET_MSG_SendActReLoad", Value = 220)]
        NET_MSG_SendActReLoad = 220,

		/// <summary>
		/// 立即更改活动状态
		/// </summary>
        [ProtoEnum(Name = @"NET_MSG_ChangeActState", Value = 221)]
        NET_MSG_ChangeActState = 221,

		/// <summary>
		/// 服务器关闭完成
		/// </summary>
        [ProtoEnum(Name = @"NET_MSG_ServerClose", Value = 222)]
        NET_MSG_ServerClose = 222,

		/// <summary>
		/// 请求服务器列表与状态信息
		/// </summary>
        [ProtoEnum(Name = @"NET_MSG_RequestServerData", Value = 301)]
        NET_MSG_RequestServerData = 301,

		/// <summary>
		/// 向监控端下发服务器列表信息
		/// </summary>
        [ProtoEnum(Name = @"NET_MSG_SERVERLIST_TO_MONITOR", Value = 302)]
        NET_MSG_SERVERLIST_TO_MONITOR = 302,

		/// <summary>
		/// 各区服在线人数
		/// </summary>
        [ProtoEnum(Name = @"NET_MSG_RegionServer_PlayerNum", Value = 303)]
        NET_MSG_RegionServer_PlayerNum = 303,

		/// <summary>
		/// 远程登录
		/// </summary>
        [ProtoEnum(Name = @"NET_MSG_RemoteLogin", Value = 304)]
        NET_MSG_RemoteLogin = 304,

		/// <summary>
		/// 远程登录的回包
		/// </summary>
        [ProtoEnum(Name = @"NET_MSG_RemoteLoginRet", Value = 305)]
        NET_MSG_RemoteLoginRet = 305,


		/// <summary>
		/// gameServer 服务器推送的错误文本信息
		/// </summary>
        [ProtoEnum(Name = @"NET_MSG_ERRORSTRING_TO_MONITOR", Value = 306)]
        NET_MSG_ERRORSTRING_TO_MONITOR = 306,

		/// <summary>
		/// 清除错误文本信息
		/// </summary>
        [ProtoEnum(Name = @"NET_MSG_CLEAR_ERRORSTRING", Value = 307)]
        NET_MSG_CLEAR_ERRORSTRING = 307,
    }
}
