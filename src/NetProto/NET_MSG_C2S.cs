/*
 * Defines the integer IDs for messages the client sends to the server, as one enum marked for
 * protobuf-net so it can be used in ProtoBuf-serialized messages. The members fall into numbered
 * blocks: each block starts at an explicit value, and each later member without an initializer
 * gets the previous member's value plus one. The members up to NET_C2SMsgJiHuo each carry a
 * ProtoEnumAttribute giving a name and a value; the members after it have none and rely only on C#
 * numbering. Because most values are implicit, inserting, removing or reordering a member inside a
 * block renumbers every member after it in that block. Gaps between blocks leave values with no
 * member.
 */
using ProtoBuf;

namespace NetProto {
    /// <summary>
    /// The contract name matches the enum name exactly, so the name protobuf-net reports for this
    /// enum is the same as the C# type name.
    /// </summary>
    [ProtoContractAttribute(Name = "NET_MSG_C2S")]
    public enum NET_MSG_C2S
    {
        /// <summary>
        /// The lowest value is 1 and no member is given 0, so default(NET_MSG_C2S), or any message
        /// field left unset, holds a value with no name in this enum.
        /// </summary>
        [ProtoEnumAttribute(Name = "NET_CCMSG_INIT", Value = 1)]//和服务器建立连接时请求那个
        NET_CCMSG_INIT = 1,
        [ProtoEnumAttribute(Name = "NET_CCMsgHeartBeat", Value = 2)]//心跳时如果客户端有数据点发送过来
        NET_CCMsgHeartBeat = 2,
        /// <summary>
        /// Values jump from 2 to 10, from 10 to 20 and from 20 to 30, so 3 to 9, 11 to 19 and 21 to
        /// 29 have no member.
        /// </summary>
        [ProtoEnumAttribute(Name = "NET_CCMsg_RequestAccountQoneInfo", Value = 10)]//请求当前账户的Qone信息
        NET_CCMsg_RequestAccountQoneInfo = 10,
        [ProtoEnumAttribute(Name = "NET_CCMsg_RequestGiftPack", Value = 20)]//请求礼包
        NET_CCMsg_RequestGiftPack = 20,
        [ProtoEnumAttribute(Name = "NET_CCMsg_Account_Check_JiHuoMa", Value = 30)]//激活码
        NET_CCMsg_Account_Check_JiHuoMa = 30,
        [ProtoEnumAttribute(Name = "NET_CCMsgAccountEnter", Value = 101)]//进入游戏请求
        NET_CCMsgAccountEnter,
        [ProtoEnumAttribute(Name = "NET_CCMsgQuestFirstEnterRegion", Value = 102)]//请求第一次进入场景
        NET_CCMsgQuestFirstEnterRegion,
        [ProtoEnumAttribute(Name = "NET_CCMsgLevelLoadFinish", Value = 103)]//加载完成
        NET_CCMsgLevelLoadFinish,
        [ProtoEnumAttribute(Name = "NET_CCMsgRealPVPEntityPhyUpdate", Value = 104)]
        NET_CCMsgRealPVPEntityPhyUpdate,
        [ProtoEnumAttribute(Name = "NET_CCMsgRealTimePVPPlayerMoveInputUpdate", Value = 105)]
        NET_CCMsgRealTimePVPPlayerMoveInputUpdate,
        //移动输入
        [ProtoEnumAttribute(Name = "NET_C2S_FirstFB_Result", Value = 106)]

        NET_C2S_FirstFB_Result,

        /// <summary>
        /// The explicit 201 starts a block whose next three members count on implicitly to 202, 203
        /// and 204, which agrees with the values written in their attributes.
        /// </summary>
        [ProtoEnumAttribute(Name = "NET_CCMsgRequestFormation", Value = 201)]//请求阵型信息
        NET_CCMsgRequestFormation = 201,
        [ProtoEnumAttribute(Name = "NET_CCMsgChangeFormation", Value = 202)]//请求阵型更换
        NET_CCMsgChangeFormation,
        [ProtoEnumAttribute(Name = "NET_C2SFormationUse", Value = 203)]//游戏中用得属性数据变化（不要偷换属性）
        NET_C2SFormationUse,
        [ProtoEnumAttribute(Name = "NET_C2SResChange", Value = 204)]
        NET_C2SResChange,


        /// <summary>
        /// The explicit 251 starts a run that counts on through NET_CSMsgIsReadyForFight at 260 and
        /// NET_CCMsgMultiFBHeartBeat at 261. Each attribute in the run states the same value that
        /// counting gives.
        /// </summary>
        [ProtoEnumAttribute(Name = "NET_CCMsgRealTimePVPEntityPhyUpdate", Value = 251)]//定时发送对象游戏属性到服务器
        NET_CCMsgRealTimePVPEntityPhyUpdate = 251,
        [ProtoEnumAttribute(Name = "NET_CCMsgOnCollisionEvent", Value = 252)]//碰撞事件
        NET_CCMsgOnCollisionEvent,
        [ProtoEnumAttribute(Name = "NET_CCMsgSyncEvent", Value = 253)]//同步武将的ENITY属性
        NET_CCMsgSyncEvent,
        [ProtoEnumAttribute(Name = "NET_CCMsgSyncSomeAction", Value = 254)]//同步某些动作状况
        NET_CCMsgSyncSomeAction,
        [ProtoEnumAttribute(Name = "NET_CCMsgSyncFighterFlag", Value = 255)]//同步武将旗标
        NET_CCMsgSyncFighterFlag,
        [ProtoEnumAttribute(Name = "NET_CCMsgRequestState", Value = 256)]//发送某状态
        NET_CCMsgRequestState,
        [ProtoEnumAttribute(Name = "NET_CCMsgChangeWuJiang", Value = 257)]//更改武将
        NET_CCMsgChangeWuJiang,
        [ProtoEnumAttribute(Name = "NET_CCMsgSummonWuJiang", Value = 258)]//召唤武将
        NET_CCMsgSummonWuJiang,
        [ProtoEnumAttribute(Name = "NET_CCMsgSyncDataRet", Value = 259)]//数据
        NET_CCMsgSyncDataRet,
        [ProtoEnumAttribute(Name = "NET_CSMsgIsReadyForFight", Value = 260)]//请求战斗准备
        NET_CSMsgIsReadyForFight,
        [ProtoEnumAttribute(Name = "NET_CCMsgMultiFBHeartBeat", Value = 261)]
        NET_CCMsgMultiFBHeartBeat,
        /// <summary>
        /// Setting 263 explicitly skips 262, so no member has that value. The next member,
        /// NET_CSMsgSetTarget, takes 264 by counting.
        /// </summary>
        [ProtoEnumAttribute(Name = "NET_CCMsgRequestMonsterInfoByTriggerID", Value = 263)]//请求对象属性
        NET_CCMsgRequestMonsterInfoByTriggerID = 263,
        [ProtoEnumAttribute(Name = "NET_CSMsgSetTarget", Value = 264)]//设置锁定目标
        NET_CSMsgSetTarget,
        /// <summary>
        /// This attribute applies to NET_C2SMsgJiHuo below, across the blank lines. Its Value of
        /// 266 equals the initializer written on that member, and 265 is left without a member.
        /// </summary>
        [ProtoEnumAttribute(Name = "NET_C2SMsgJiHuo", Value = 266)]//激活法宝里面得武将npc


        NET_C2SMsgJiHuo = 266,       // c->s 激活武将  请求   proto_defined.h   C2SBatUniqueMsgJiHuo
        /// <summary>
        /// From here on no member has a ProtoEnumAttribute. NET_C2SMsgPlayFollowUpSkill,
        /// NET_C2SMsgBlink, NET_CCMsgChangeWuJiangNew and NET_C2SMsgRecvKeyMsg take 267, 268, 269
        /// and 270 by counting on from 266.
        /// </summary>
        NET_C2SMsgPlayFollowUpSkill,   // c->s follow
        NET_C2SMsgBlink,               // 闪·移
        NET_CCMsgChangeWuJiangNew,     // c->s  企图切换武将。  修改SC_WUJIANG_SHAN_XIAN     修改武将会检测
        NET_C2SMsgRecvKeyMsg,          // c->s  从队列中领取 并处理     如果本地有，删除那条记录。
        /// <summary>
        /// The explicit 273 leaves 271 and 272 unused. NET_C2SMsgFollow then takes 274.
        /// </summary>
        NET_C2SMsgShanXian = 273,      // c->s  强行闪现
        NET_C2SMsgFollow,              // c-s   follow      proto_defined.h   C2SBatUniqueMsgFollow
        /// <summary>
        /// This run counts from 300 up to NET_CSMsgClientMonsterCreate at 315. Adding a member in
        /// the middle of the run would move every later member up by one.
        /// </summary>
        NET_CCMsgQuestEnterFightRegion = 300,//请求进入战斗并初始化所有怪物数据
        NET_CCMsgRequestEnterFB,//请求进入在队伍中得副本
        NET_CCMsgResultFB,//采集副本结果请求
        NET_CCMsgPrizeFBCapterBaoXiang,//副本章节宝箱请求
        NET_CCMsgRequestBackMainCity,//请求返回主城
        NET_CCMsgPrizeFBClearanceBaoXiang,//请求通关副本宝箱
        NET_CCMsgRequestSaoDang,//请求扫荡
        NET_CCMsgBuyFBPlayTime,//请求购买副本进入次数
        NET_CCMsgReBorn,//请求复活
        NET_CCMsgCreateMonsterFromClient,//请求从客户端创建怪物
        NET_CCMsgKillMonsterFromClient, //请求从客户端杀怪
        NET_CCMsgAddBuffByClient,       //请求从客户端增加BUFF
        NET_CCMsgChangeBuffEndTimeByClient,//修改某BUFF持续时间
        NET_CCMsgAddBuffByClientFB,     //请求在副本从客户端增加BUFF
        NET_CSMsgRequestCombatStatisticsInfo,//请求副本结果战斗过程统计请求
        NET_CSMsgClientMonsterCreate,

        /// <summary>
        /// Each explicit value here starts a short run. NET_CCMsgSellGoods is 350 alone. Chat is
        /// 402 to 404. Reconnect is 410 and 411. Daily tasks are 450 to 453. Mail is 500 to 503. Wu
        /// jiang compose and star are 550 and 551.
        /// </summary>
        NET_CCMsgSellGoods = 350,//请求出售物品
        NET_CCMsgChatToSvr = 402,//请求聊天
        NET_CCMsgRequestChatSound,//请求试听聊天声音
        NET_C2S_ChatCreateRoom,//请求创建聊天房间
        NET_CCMsgReConnect = 410,//断线重新连接请求
        NET_CCMsgConnectRSBackFromFightServer,
        NET_CCMsgRequestDailyTask = 450,//请求每日任务
        NET_CCMsgPrizeOneDailyTask,//请求领取每日任务
        NET_CCMsgRequestOnceTask,//请求一次任务
        NET_CCMsgPrizeOneOnceTask,//请求一次性任务
        NET_CCMsgRequestMail = 500,//请求邮件列表
        NET_CCMsgHandleOneMail,//请求处理邮件
        NET_CSMsgSendPersonalMail,//请求发送个人邮件
        NET_CSMsgHandlePersonalMail,//请求处理个人邮件
        NET_CCMsgComposeWuJiang = 550,//请求合成随机武将
        NET_CCMsgUpWuJiangStar,//请求武将进阶
        /// <summary>
        /// This run counts from 570 and ends with NET_CCMsgEquipmentUpgradeAll at 581, so
        /// NET_CCMsgBuyGoods sits at 573 between the keng wei and equipment members.
        /// </summary>
        NET_CCMsgAddKengWeiExp = 570,//请求添加坑位经验
        NET_CCMsgKengWeiJinJieUnlock,//请求解锁坑位进阶
        NET_CCMsgKengWeiJinJie,//请求坑位进阶
        NET_CCMsgBuyGoods,//请求购买物品
        NET_CCMsgEquipmentUpgrade,//请求强化装备NET_CCMsgUpgrade
        NET_CCMsgEquipmentReinforce,//请求装备强化
        NET_CCMsgEquipmentJueXing,//请求装备觉醒
        NET_CCMsgEquipmentUpgradeOneKey,//请求装备一键强化
        NET_CCMsgEquipmentJinJie,//请求装备进阶
        NET_CCMsgEquipmentStarUp,//请求装备升星
        NET_CCMsgGetKengWeiInfo,//客户端请求装备下次升级所需金币信息
        NET_CCMsgEquipmentUpgradeAll,//客户端请求全身装备强化到10级，后面有状态信息
        /// <summary>
        /// Role creation is 600 and 601, and the shop requests are 610 to 612. Each block starts
        /// from its own explicit value, so adding a member to one block does not change the next
        /// block.
        /// </summary>
        NET_CCMsgRequestCreateRole = 600,//角色创建请求
        NET_CCMsgRequestReplaceResID,//更换头像资源请求
        NET_CCMsgRequestShopInfoByShopType = 610,//请求根据商店类型获得商店信息
        NET_CCMsgRequestBuyShopFiedInfo,//请求某个格子里的物品信息
        NET_CCMsgRequestManualRefreashShop,//请求手动刷新商店
        /// <summary>
        /// The sign-in pair is 650 and 651.
        /// </summary>
        NET_CCMsgRequestQianDaoInfo = 650,//请求签到信息
        NET_CCMsgRequestPrizeQianDao,//请求签到领奖
        /// <summary>
        /// The union block has no explicit value after 700. It counts through 36 members, ending
        /// with NET_C2SMsgAgreeInviteJionUnion at 735. New union messages appended at the end keep
        /// the existing numbers unchanged.
        /// </summary>
        NET_CCMsgRequestUnionBrefInfo = 700,//请求工会简介列表
        NET_CCMsgRequestCreateUnion,//请求创建工会
        NET_CCMsgRequestUnionList,//请求工会列表
        NET_CCMsgRequestJoinInUnion,//请求加入工会
        NET_CCMsgRequestUnionDetailInfo,//请求工会详细信息
        NET_CCMsgGetUnionRequestPlayers,//获取请求入会的玩家
        NET_CCMsgHandleUnionRequester,//做出决定某玩家是否做入会消息
        NET_CCMsgAppointElder,//选为长老，或者变为会员
        NET_CCMsgChangeUnionOwner,//转让工会
        NET_CCMsgModifyUnionNotice,//修改公告
        NET_CCMsgModifyUnionIcon,//修改图标
        NET_CCMsgModifyUnionJoinType,//修改工会加入方式
        NET_CCMsgModifyUnionJoinLevel,//修改工会加入等级
        NET_CCMsgDestroyUnion,//解散工会
        NET_CCMsgQuitUnion,//退出工会
        NET_CCMsgKickMemberOutUnion,//踢会员出会
        NET_CCMsgRequestUnionPlayerResource,//获取工会玩家资源
        NET_CCMsgRequestUnionDonate,   //请求工会捐赠
        NET_CCMsgRequestUnionFightPowerRankList,//请求工会战力排行榜
        NET_CCMsgRequestUnionBriefInfo_FightPower,//在排行榜里面，查看某个工会的资料
        NET_CCMsgRequestUnionMemberInfo,//在排行榜里面，查看紧跟指定工会的玩家信息（三人）
        NET_CCMsgHandleUnionRequesterOneKey,//请求会长同意所有请求者
        NET_CCMsgModifyUnionJoinLimit,//修改工会加入限制
        NET_CSMsgRequestSupport,//请求助威, 无返回
        NET_CSMsgRequestSupportList,//请求助威列表
        NET_CSMsgRequestUnionLog,//请求工会日志列表
        NET_CSMsgSupport,//助威响应
        NET_CSMsgGetBuildingList,//请求工会建筑列表
        NET_CSMsgUnionBuildingInvest,//请求工会投资
        NET_CSMsgUnionBuildingSpeedUp,
        NET_CSMsgUnionMail,//请求工会群发邮件
        NET_CSMsgUnionRecruitMember,//请求工会招募会员
        NET_CCMsgUnionChangeMemberJob,//请求剥夺并转移副会长的 一个
        NET_CCMsgQuickJoinInUnion,//请求 快速加入军团
        NET_C2SMsgInviterJionUnion,//邀请加入军团
        NET_C2SMsgAgreeInviteJionUnion, //回应军团邀请
        /// <summary>
        /// NET_CCMsgClientPause is 801. Player variable update and rename are 810 and 811, and the
        /// diamond draw pair is 851 and 852.
        /// </summary>
        NET_CCMsgClientPause = 801,//客户端暂停
        NET_CCMsgUpdatePlayerVariToServer = 810,//更新玩家变量到服务器
        NET_CCMsgModifyRoleName,//修改玩家名字
        NET_CCMsgRequestZuanShiDrawBaoXiang = 851,//请求钻石抽奖
        NET_CCMsgRequestDrawRewardPlayerInfo,//请求抽奖里面名字
        /// <summary>
        /// This run counts from 901 up to NET_CCMsgAwardDailyUseZuanShiAward at 915.
        /// </summary>
        NET_CCMsgRequest7DayQianDao = 901,//请求玩家得7天签到信息
        NET_CCMsgRequestAwardTiLi,//领取体力
        NET_CCMsgRequest3DayChongZhiConfigInfo,//请求三天充值配置
        NET_CCMsgRequestAward3DayChongZhi,//请求领取三天充值配置
        NET_CCMsgRequestQuanFuXianGouLiBaoInfo,//请求全服限购礼包信息
        NET_CCMsgBuyQuanFuXianGouLiBao, //买全服限购礼包
        NET_CCMsgRequestXianShiDuiHuanInfo,//请求全服限购礼包信息
        NET_CCMsgBuyXianShiDuiHuanItem, //买全服限购礼包
        NET_CCMsgQueryVIPGiftConfigInfo, //请求VIP礼包说明信息
        NET_CCMsgQueryVIPGiftInfo,       // 请求vip礼包信息
        NET_CCMsgBuyVIPGift,             // 购买vip礼包信息
        NET_CCMsgQueryDailyChongZhiAwardInfo,// 请求每日充值信息
        NET_CCMsgAwardDailyChongZhiAward, // 领取每日冲值奖励
        NET_CCMsgQueryDailyUseZuanShiAwardInfo, // 请求每日钻石消费信息
        NET_CCMsgAwardDailyUseZuanShiAward,    // 领取每日钻石消费奖励
        /// <summary>
        /// The explicit 918 leaves 916 and 917 unused. From here 29 members count on to
        /// NET_CCMsgGetDengJiAward at 946. That includes the tab-indented rank and optional-charge
        /// members, which start at 932 with NET_CCMsgTimeRankPayActivityAwardInfo.
        /// </summary>
        NET_CCMsgQueryActivityStatus = 918,      // 请求活动状态
        NET_CCMsgQuerySingleChognZhiInfo,   // 请求单笔充值信息
        NET_CCMsgAwardSingleChognZhi,       // 领取单笔充值奖励
        NET_CCMsgTimePayActiveAward, // 领取充值活动奖励
        NET_CCMsgTimePayActiveAwardInfo, // 领取充值活动信息
        NET_CCMsgTimeDayPayActiveAward, // 领取充值活动奖励
        NET_CCMsgTimeDayPayActiveAwardInfo, // 领取充值活动信息
        NET_CCMsgTimeVipActivityAward, // 领取vip等级奖励
        NET_CCMsgTimeVipActivityAwardInfo, // 领取vip等级信息
        NET_CCMsgTimeLimitBuyActivityAward, // 领取限定购买活动奖励
        NET_CCMsgTimeLimitBuyActivityAwardInfo, // 领取限定购买活动信息
        NET_CCMsgTimeLimitBuyActivityBuyGoods, // 限定购买活动购买物品
        NET_CCMsgTimeWujiangActivityAwardInfo, // 领取限定招募活动信息
        NET_CCMsgTimeWujiangActivityAward, // 限定招募活动购买物品
		NET_CCMsgTimeRankPayActivityAwardInfo,// 充值排行活动信息
		NET_CCMsgTimeRankChargeActivityAwardInfo,// 累计充值排行活动信息
		NET_CCMsgTimeOptionalChargeActivityAwardInfo,// 可选单笔充值
		NET_CCMsgTimeOptionalChargeActivityAward,// 领取可选单笔充值
		NET_CCMsgTimeOptionalPayActivityAwardInfo,//可选进度
		NET_CCMsgTimeOptionalPayActivityAward,//领取可选进度
		NET_CCMsgRequestTimePayActivityRankList,          //请求充值排行榜
		NET_CCMsgRequestTimeChargeActivityRankList,       //请求累计充值排行榜
        NET_CCMsgTimeConsumeActiveAward,   // 领其消费活动奖励
        NET_CCMsgTimeConsumeActiveAwardInfo,  //消费活动信息
        NET_CCMsgKaiFuFoundGetAward,           //领取开服基金
        NET_CCMsgKaiFuBuyFound,         //购买开服基金
        NET_CCMsgKaiFuFoundTableInfo,   //基金信息
        NET_CCMsgDengJiAwardInfo,       //升级活动信息
        NET_CCMsgGetDengJiAward,        //领取等级奖励
        /// <summary>
        /// Small explicit blocks follow. Buy stamina and gold are 1001 and 1002. Rank list and
        /// remote player info are 1050 and 1051. The second-login and VIP award pair is 1101 and
        /// 1102.
        /// </summary>
        NET_CCMsgBuyTiLi = 1001,   // 购买体力
        NET_CCMsgBuyJinBi,   //  购买金币
        NET_C2SReqRankList = 1050, // 查看排行榜请求
        NET_CCMsgRequestRemotePlayerBreifInfo,   // 请求查看玩家简介
        NET_CCMsgPrizeSecondLoginDayWJ = 1101,
        NET_CCMsgPriceVIPLevelAward,
        /// <summary>
        /// This block counts from 1150 through NET_CCMsgOpenBaoXiang at 1153.
        /// </summary>
        NET_CCMsgSdkPayIdAsk = 1150,
        NET_CCMsgSdkPayResultCheck,
        NET_CCMsgExchangeShop_Buy, // 礼品兑换
        NET_CCMsgOpenBaoXiang,   // 打开变异宝箱
        /// <summary>
        /// NET_CCMsgGiveQQPayInfo is 1201, and the LTSJ members after it take 1202 to 1205. The
        /// Apple and Google pay pair is 1251 and 1252, and the card awards are 1261 and 1262.
        /// </summary>
        NET_CCMsgGiveQQPayInfo = 1201,
        NET_CCMsgRequestLTSJInfo,   // 请求升级活动信息
        NET_CCMsgRequestLTSJExp, // 请求单次添加经验
        NET_CCMsgGetLTSJPrize,   // 领取升级礼包
        NET_CCMsgRequestLTSJExpTen, // 请求单次添加经验（升级10次）
        NET_CCMsgGiveApplePayInfo = 1251,
        NET_CCMsgGiveGooglePayInfo,
        NET_CCMsgAwardToDayTeQuanCard = 1261,
        NET_CCMsgAwardToDayZhiZunCard,
        /// <summary>
        /// The exchange-lottery trio is 1301 to 1303. The next three members each have their own
        /// explicit value: 1310, 1320 and 1330.
        /// </summary>
        NET_CCMsgRequestLTExchangeLottery = 1301,   // 请求七天兑换马上有奖
        NET_CCMsgRequestLTExchangeGoods,            // 购买七天兑换马上有奖物品
        NET_CCMsgRequestLTExchangeRank,             // 请求七天兑换马上有奖排名榜
        NET_CCMsgPostMyState = 1310,                // 发送其他玩家 自己的仇杀状态
        NET_CCMsgSetPlayerLanguage = 1320,          // 设置玩家的语言
        NET_CCMsgNotifySdkActInfo = 1330,           // 强行通知SDK活动信息
        /// <summary>
        /// The magic box block counts from 1401 to 1404, and the exchange-goods pair is 1451 and
        /// 1452.
        /// </summary>
        NET_CCMsgRequestMagicBoxInfo = 1401,
        NET_CCMsgRequestResetMagicBox,
        NET_CCMsgRequestMagicBoxXiPai,
        NET_CCMsgRequestMagicBoxGivePrize,
        NET_CCMsgRequestExchangeGoodsInfo =1451,
        NET_CCMsgRequestExchangeGoods,

        NET_CCMsgRequestFirstEnterActivityBuy = 1460,

        /// <summary>
        /// Counting on from 1500 gives NET_C2SMsgActProto 1501 and NET_MSG_RESULT 1502.
        /// </summary>
        NET_C2RMsgReqEnterAct = 1500, // 请求进入打折活动
        NET_C2SMsgActProto,   // 打折活动数据请求
        NET_MSG_RESULT,       // 返回服务器消息回馈

        NET_C2SMSG_YY_ACT = 1510, // 请求进入YY活动 
        /// <summary>
        /// The explicit 1511 equals what counting from 1510 would give, so removing the initializer
        /// would leave the value unchanged.
        /// </summary>
        NET_CCMsgNovicePrivilege_GetPrize =1511,
       
        /// <summary>
        /// The friend block counts from 1550 through NET_C2SMsgDelVirtualTeamate at 1562.
        /// </summary>
        NET_C2SMsgReqAddFriend = 1550,   //请求添加好友
        NET_C2SMsgFriendCheckReqList,    //请求好友请求列表
        NET_C2SMsgDelFriend,             //请求删除好友
        NET_C2SMsgAddBlackList,          //请求添加黑名单
        NET_C2SMsgDelBlackList,          //请求删除黑名单
        NET_C2SMsgFindFriend,            //搜索在线玩家
        NET_C2SMsgGetFriendInfo,         //获取好友信息
        NET_C2SMsgFriendUpdate,          //更新好友列表 3人小队请求
        NET_C2SMsgReqQieCuo,             //请求切搓相协
        NET_C2SMsgQieCuoRet,             //切磋相协回复
        NET_C2SMsgAddStranger,           //请求添加同乡
        NET_C2SMsgQieCuoCancel,          //请求取消切磋
        NET_C2SMsgDelVirtualTeamate,

        NET_C2SMsgAHProto = 1590,// 行商请求

        /// <summary>
        /// NET_C2SMsgBuy counts on to 1596. The team block then runs from 1601 to
        /// NET_CCMsgRequestEnterTeamFB at 1606.
        /// </summary>
        NET_C2SMsgRefresh = 1595, // 行商刷新
        NET_C2SMsgBuy,     // 行商购买物品

        NET_CCMsgRequestUnLockRelic = 1601,   // 请求解锁遗物
        NET_CCMsgRequestTeamOpt,              // 请求创建或解散队伍 
        NET_CCMsgRequestTeamList,             // 请求队伍列表
        NET_CCMsgRequestChangeOneTeamPlayerInfo, // 请求修改队伍里面某个玩家信息
        NET_CCMsgRequestChangeOneTeamJoinInfo,   // 请求修改队员报名信息
        NET_CCMsgRequestEnterTeamFB,          // 请求进入副本
        /// <summary>
        /// Card and star blocks: 1701 alone, then 1801 and 1802.
        /// </summary>
        NET_CCMsgRequestOpenCardBaoXiang = 1701,
        NET_CCMsgRequestWuJiangStarLevelUp = 1801,   // 请求炼化 将之魂
        NET_CCMsgRequestChangeCardNum,      

        /// <summary>
        /// The daily activity block is 1901 to 1906, and the tab-indented fu wen block is 1950 to
        /// 1954.
        /// </summary>
        NET_CCMsgRequestBuyDailyActShopGoods = 1901,	// 请求购买每日活动商店物品
		NET_CCMsgRequestEnterDailyActRegion,			// 请求进入每日活动区域
		NET_CCMsgResultDailyActRegion,					// 请求每日活动结果
		NET_CCMsgRequestDailyActRankList,				// 请求每日活动排行榜
		NET_CCMsgRequestGetDailyActPrize,				// 请求领取每日活动排名奖励
		NET_CCMsgRequestDailyActType,					// 请求每日活动类型
        
		NET_CCMsgrequestFuWenPowOpt=1950,
		NET_CCMsgrequestFuWenLevelup,
		NET_CCMsgrequestFuWenPowSpeedUp,
		NET_CCMsgrequestUnionBeHelperList,
		NET_CCMsgrequestKenWeiFuWenAttr,
       
		NET_CCMsgRequestBuyTodayBattlePrize = 2001,
        NET_CCMsgRequestHuoYuePrize = 2050,
        /// <summary>
        /// Every member from here to the end has its own explicit value, so adding or reordering
        /// members here does not renumber their neighbours. In this block 2109 is left without a
        /// member between the mo wen and inborn groups.
        /// </summary>
        NET_CSMsgMoWenPutOn = 2100,
        NET_CSMsgMoWenTakeOff = 2101,
        NET_CSMsgMoWenResolve = 2102,
        NET_CSMsgMoWenMake = 2103,
        NET_CSMsgMoWenUpdate = 2104,
        NET_CSMsgMoWenAutoReplace = 2105,
        NET_CSMsgMoWenRequestCopy = 2106,
        NET_CSMsgMoWenResolveFromPutOn = 2107,
        NET_CSMsgMoWenRongLian = 2108,
        NET_CSMsgInbornOpen = 2110,
        NET_CSMsgInbornXiLian = 2111,
        NET_CSMsgInbornUpgrade = 2112,
        NET_CSMsgInbornAddNew = 2113,
        NET_CSMsgInbornRename = 2114,
        NET_CSMsgInbornReset = 2115,
        NET_CSMsgInbornSelect = 2116,
        NET_CSMsgInbornGetStarLeft = 2117,
        NET_CCMsgRequestOneChapterBaoXiang = 2150,//领取章节宝箱请求

        /// <summary>
        /// 2159 is written ahead of 2160 and keeps its value by the initializer, not by its
        /// position.
        /// </summary>
        NET_CCMsgRequestInviteIntoOutDoorRoom = 2159, // 请求组与在线玩家
        NET_CCMsgRequestOutDoorRoom = 2160, //请求创建多人野外房间
        NET_CCMsgRequestEnterOutDoorRoom = 2161, // 请求进入野外多人房间
        NET_CCMsgRequestGetRegionObject = 2162,  //请求同步野集合体物
        NET_CCMsgRequestSearchOutDoorRoom = 2163, //请求在线数量较高的野外房间
        NET_CCMsgRequestCreateRegionObject = 2164,//通过client生产region上goods

        NET_CCMsgRequestUnionTaskList = 2200,//请求工会任务
        NET_CCMsgRequestRandomTaskStar,//请求随机单个工会任务星级
        NET_CCMsgRequestUnionTaskPrize,//请求领取工会任务奖励
        NET_C2SMsgBiaoQing = 2210,
        /// <summary>
        /// NET_CCMsgBattleQiZiBuff at 2219 comes before the 2220 and 2221 members in both position
        /// and value.
        /// </summary>
        NET_CCMsgBattleQiZiBuff = 2219, // 请求棋子buff
        NET_CCMsgRequestGetBattleQiZi = 2220,//请求领取棋子
        NET_CCMsgRequestMissBattleQiZi = 2221,//不领取棋子

        NET_CCMsgEnterDuoQiRegin = 2222,//请求进入夺取

        NET_CCMsgGetYueKaPrize = 2230, // 领取月卡奖励
        NET_CCMsgJiHuoYueKa = 2231,    // 激活月卡
        NET_CCMsgGetChongZhiPrize = 2232, // 领取充值返利
        NET_CCMsgGuideLineFinish = 2233,  //新手指引完成
        NET_C2SMsgTransmit = 2234, // 玩家传送
		NET_C2SMsgComposeSuiPian = 2235,  //合成碎片
		NET_C2SMsgRequestUpdateActGoods = 2236, //请求同步服务器商城时间
		NET_C2SMsgRequestUpdateActCfg = 2237, // 请求同步服务器打折兑换配置
		NET_C2SMsgRequestActState = 2238, // 请求全服变灰按钮
		NET_CCMsgRequestTuiSongBuy = 2239,  //推送购买
		NET_CCMsgRequestGetTiLi = 2240, //领取体力
		NET_CCMsgHeroComment = 2241, //英雄策评
		NET_CCMsgRequestHeroComment=2242, // 请求英雄策评
		NET_CCMsgGetVipGiftEveryDay =2243, //领取vip每日礼包
		NET_CCMsgMiniMapTalk = 2244, // 请求客户端组装MiniMap数据
		NET_CCMsgChangeTouXiangKuangID= 2245, //请求客户端修改头像框ID
		NET_CSMsgComposeGoods = 2246,   //请求合成道具
		NET_CCMsgBuyRealRMBShopGoods= 2247,
		NET_CCMsgBuyTeQuanKa = 2248, //购买特权卡
		NET_CCMsgRealRMBShopGoodsID = 2249,

		NET_CCMsgFenXiangGame = 2250, //分享游戏
		NET_CCMsgInitPlayerFighterInClinet=2251,	//客户端请求初始化玩家一些属性 用来客户端计算体力值

		NET_CCMsgRequestGetStagePrize = 2252, //请求领取阶段奖励

		NET_CCMsgDailyActFightStart = 2253,
		NET_CCMsgDailyActAddTime = 2254,
		NET_C2SChangeTeamIDInOutDoor = 2255,


		NET_CCMsgRequestInviteIntoBattle = 2256,
		NET_CCMsgRequestChangeDailyActLevel = 2257,//switch level
		/// <summary>
		/// At 2258 this is the highest value in the enum. A new member added after it without an
		/// initializer would take 2259.
		/// </summary>
		NET_CCMsgBuyDailyActTicket = 2258,//buy ticket
    }
}
