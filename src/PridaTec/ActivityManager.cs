/*
 * Keeps the client's copy of server activity configs and the player's progress in them, and
 * decides from clock times and player attributes whether an activity is open, ended or joinable.
 * Configs arrive through GetInfoByUnPack or the UpdateActCfgs handler, which fill both the raw
 * list m_lisYYActCfg and the actid-keyed AllYYActCfg of type-specific objects built by
 * CreateYYActObjByType. Player progress sits in m_PlayerYYActData and is handed to those objects
 * by actid. The three server messages handled here reach this class only after Init registers
 * them, and Uninit removes them. CheckAllActivityState and the open/close callbacks poll the
 * server through TimeInvokeManager, and two game-data text tables supply jump ids and static
 * activity entries.
 */
using UnityEngine;
using System;
using System.IO;
using System.Text; 
using System.Collections.Generic;
using msg_php;
using ProtoBuf;
using NetProto;
using ResourceControl;

namespace PridaTec
{
    /// <summary>
    /// Shared through Singleton&lt;ActivityManager&gt;.GetSingleton(); GetYYActObjectByType,
    /// GetYYActObjectByID and CheckActIsOpenByType read their collections through that accessor
    /// instead of through this.
    /// </summary>
    public class ActivityManager : Singleton<ActivityManager>
    {
        /// <summary>
        /// Raw server configs in arrival order. Most lookups by actid use List.Find here, so they
        /// scan linearly and take the first match. The list is cleared by Clear and
        /// GetInfoByUnPack, appended to by UpdateActCfgs and replaced outright by
        /// ReceiveUpdateYYActList.
        /// </summary>
        public List<MsgYYActCfg> m_lisYYActCfg = new List<MsgYYActCfg>();
        /// <summary>
        /// actid to type-specific activity object, filled alongside m_lisYYActCfg. Keys come from
        /// Dictionary.Add, so a repeated actid within one GetInfoByUnPack batch throws
        /// ArgumentException.
        /// </summary>
        public Dictionary<int, YYActBase> AllYYActCfg = new Dictionary<int, YYActBase>();

        /// <summary>
        /// Version of the last config batch; RequestUpdateYYAct sends it back, and Clear resets it
        /// to 0.
        /// </summary>
        public int m_iActVersion;
        /// <summary>
        /// Baseline for the elapsed-days condition in CheckActConditionAchieve.
        /// </summary>
        public DateTime m_ServerOpenTime;
        /// <summary>
        /// Per-activity player records in data, matched by actid. CheckActIsShow requires a record
        /// to exist, and ReceiveOpenYYAct_Ret and UpdateNewActivityState add and remove them.
        /// </summary>
        public MsgPlayerYYActData m_PlayerYYActData = new MsgPlayerYYActData();

        public Dictionary<int, bool> mYYActRedPointState = new Dictionary<int, bool>();

        /// <summary>
        /// Keys are enum names as text (from LoadItemSource), looked up by GetJumpIdByActivityType.
        /// </summary>
        private Dictionary<string,int> m_dicJumpIDs = new Dictionary<string,int>();

        #region 运营活动    Declaration
        /// <summary>
        /// Tag to static activity entries in file order, filled by LoadStaticActCfg; a non-empty
        /// table alone makes CheckIsShow return true.
        /// </summary>
        public Dictionary<int, List<MsgYYActCfg>> m_dicStaticActTogCfg = new Dictionary<int, List<MsgYYActCfg>>();
        public Dictionary<string,int> m_TimeOffBuyCount = new Dictionary<string, int>();
        /// <summary>
        /// When true, ReceiveOperateYYActList leaves the JuBaoPen player record untouched.
        /// </summary>
        public bool m_isRequestGetIngotInfo = false;

        /// <summary>
        /// Maps a server activity type to the class that parses and holds that activity; any type
        /// not listed in the switch yields null. Callers key the result by actid and call
        /// OnParseCfg on it straight away.
        /// </summary>
        public YYActBase CreateYYActObjByType(msg_php.YYActivityType type)
        {
            switch(type)
            {
                case msg_php.YYActivityType.YYACT_7_DAYS:
                    return new MsgYYActCfg7Days();
                case msg_php.YYActivityType.YYACT_ContinuousRecharge:
                    return new MsgContinueActCfg();
                case msg_php.YYActivityType.YYACT_JuBaoPen:
                    return new YYACTJuBaoPeng();
                case msg_php.YYActivityType.YYACT_FIRST_CHARGE:
                    return new MsgFirstActCfg();
                case msg_php.YYActivityType.YYACT_SPECIAL_COND:
                    return new YYACTSpecialRecharge();
                case msg_php.YYActivityType.YYACT_CHARGE_VALUE:///单笔充值
                    return new YYACTDanBiChongZhi();
                case msg_php.YYActivityType.YYACT_TimeOff:
                    return new YYACTXianShiZheKou();
                case msg_php.YYActivityType.YYACT_DOUBLE_DROP:
                    return new YYACTDuoBeiDiaoLuo();
                case msg_php.YYActivityType.YYACT_XIANSHISHENJIANG:
                    return new YYACTLimitShenJiang();
                case msg_php.YYActivityType.YYACT_PlayerPower_RankList:
                    return new FightPowRankActivity();
                case msg_php.YYActivityType.YYACT_GROWTH_FUND:
                    return new YYACTGrowthFund();
                case msg_php.YYActivityType.YYACT_GOODS_EXCHANGE:
                    return new YYActTimeLimitExChangeActivity();
                case msg_php.YYActivityType.YYACT_BuyGoods:
                    return new YYACTChaoZhiLiBao();
                case msg_php.YYActivityType.YYACT_DIAN_ZHAN:
                    return new FaceBookDianZan();

                default:
                    return null;
            } 
        }
        /// <summary>
        /// Full replacement of the config set: both collections are cleared, then each config is
        /// added to the raw list, turned into an object, stored under its actid and parsed. For
        /// example, configs (actid 5, 7_DAYS) and (actid 9, JuBaoPen) leave the list with both
        /// entries and the dictionary as {5: MsgYYActCfg7Days, 9: YYACTJuBaoPeng}.
        /// </summary>
        public void GetInfoByUnPack(List<MsgYYActCfg> playerData)
        { 
            AllYYActCfg.Clear();
            m_lisYYActCfg.Clear();
            for (int i = 0; i < playerData.Count; ++i)
            {
                m_lisYYActCfg.Add(playerData[i]);
                YYActBase obj = null;
                MsgYYActCfg cfg = playerData[i];
                obj = CreateYYActObjByType((YYActivityType)cfg.acttype);
                AllYYActCfg.Add(cfg.actid, obj);
                obj.OnParseCfg(cfg);
                obj.GetYYActType();
            } 
        }

        /// <summary>
        /// Replaces the player data object and gives each record to the activity object with the
        /// same actid. Configs must be loaded first, because the dictionary indexer throws
        /// KeyNotFoundException for an actid it does not hold.
        /// </summary>
        public void GetPlayDataByUnPack(MsgPlayerYYActData yyactdata)
        {
            m_PlayerYYActData = yyactdata;
            for (int i = 0; i < yyactdata.data.Count; ++i)
            {
                MsgPlayerOneYYActData one = yyactdata.data[i];
                AllYYActCfg[one.actid].OnPlayerData(one);
            }
        }
        /// <summary>
        /// Returns the first object whose GetYYActType matches. Dictionary enumeration order is not
        /// defined, so when two activities share a type it is not fixed which one comes back; null
        /// when none match.
        /// </summary>
        public YYActBase GetYYActObjectByType(msg_php.YYActivityType type)
        {
            foreach(var act in Singleton<ActivityManager>.GetSingleton().AllYYActCfg)
            {
                if (act.Value.GetYYActType() == type)
                    return act.Value;
            }
            return null;
        }
        /// <summary>
        /// Scans every entry for the key rather than using TryGetValue; the result is the same,
        /// with null for an unknown id.
        /// </summary>
        public YYActBase GetYYActObjectByID(int id)
        {
            foreach (var act in Singleton<ActivityManager>.GetSingleton().AllYYActCfg)
            {
                if (act.Key == id)
                    return act.Value;
            }
            return null;
        }
        /// <summary>
        /// Clears configs and player data before registering the network handlers, so messages
        /// arriving afterwards start from an empty state.
        /// </summary>
        public void  Init()
        {
            this.Clear();
            RegisterNetMsg();
            m_TimeOffBuyCount.Clear();
        }
        public void Uninit()
        {
            UnregisterNetMsg();

        }
        /// <summary>
        /// Resets server-supplied state only; the jump-id and static tables loaded from game data
        /// survive, and the player data object is kept while its records are emptied.
        /// </summary>
        public void Clear()
        {
            m_lisYYActCfg.Clear();
            AllYYActCfg.Clear();
            m_iActVersion = 0;
            m_PlayerYYActData.data.Clear();
        }

        /// <summary>
        /// Builds m_dicJumpIDs from a text resource. Each line is split on single spaces or tabs,
        /// and only lines whose first token is exactly "#" are used: token 1 is the key and token 2
        /// an integer id, so "# Foo 12" stores Foo → 12. Other lines are ignored. A repeated key
        /// makes Add throw, a non-numeric id makes Convert.ToInt32 throw, and two separators in a
        /// row yield an empty token that shifts later columns.
        /// </summary>
        public void LoadItemSource()
        {
            m_dicJumpIDs.Clear();
            var reader = ResourceManager.Open("GameData/ActivityJumpSource.txt");
            System.IO.StreamReader sr = new System.IO.StreamReader(reader, System.Text.Encoding.UTF8);
            string strTabLine;
            while ((strTabLine = sr.ReadLine()) != null)
            {
                // Split without options keeps empty tokens, so column positions depend on using
                // exactly one separator between fields.
                char[] chSplit = new char[2] { ' ', '\t' };
                string[] parameter = strTabLine.Split(chSplit);
                if (parameter[0].CompareTo("#") == 0)
                {
                    int i = 1;
                    string sType = System.Convert.ToString(parameter[i++]);
                    int iId = System.Convert.ToInt32(parameter[i++]);

                    m_dicJumpIDs.Add(sType, iId);
                }
            }
            sr.Close();
            sr.Dispose();
            reader.Close();
            reader.Dispose();
        }
        /// <summary>
        /// Convert.ToString on the enum value gives the member name, or the number as text when the
        /// value is not a defined member. TryGetValue leaves id at 0 when the name is absent, so 0
        /// means no jump id; for example, if type 3 is named Foo and the file has "# Foo 12", the
        /// result is 12.
        /// </summary>
        public int GetJumpIdByActivityType(int type)
        {
            string stype = System.Convert.ToString((E_YYAct_TargetType)type);
            int id = 0;
            m_dicJumpIDs.TryGetValue(stype, out id);
            return id;
        }
        /// <summary>
        /// Builds static activity entries from a text resource using the same "#" line rule as
        /// LoadItemSource. The columns after "#" are acttype, SortID, tag, name, icon, BiaoQian and
        /// TimeParam, so "# 2 10 1 a b c 0" becomes an entry with acttype 2 and SortID 10 filed
        /// under tag 1. The tag itself is not stored on the entry.
        /// </summary>
        public void LoadStaticActCfg()
        {
            m_dicStaticActTogCfg.Clear();
            var reader = ResourceManager.Open("GameData/StaticActivityShowOrder.txt");
            System.IO.StreamReader sr = new System.IO.StreamReader(reader, System.Text.Encoding.UTF8);
            string strTabLine;
            while ((strTabLine = sr.ReadLine()) != null)
            {
                char[] chSplit = new char[2] { ' ', '\t' };
                string[] parameter = strTabLine.Split(chSplit);
                if (parameter[0].CompareTo("#") == 0)
                {
                    int i = 1;
                    int iTag = 0;
                    MsgYYActCfg StaticCfg = new MsgYYActCfg();
                    StaticCfg.acttype = System.Convert.ToInt32(parameter[i++]);
                    StaticCfg.SortID = System.Convert.ToInt32(parameter[i++]);
                    iTag = System.Convert.ToInt32(parameter[i++]);
                    StaticCfg.name = System.Convert.ToString(parameter[i++]);
                    StaticCfg.icon = System.Convert.ToString(parameter[i++]);
                    StaticCfg.BiaoQian = System.Convert.ToString(parameter[i++]);
                    StaticCfg.TimeParam = System.Convert.ToInt32(parameter[i++]);

                    // The first entry for a tag creates its list and later ones are appended, so
                    // entries stay in file order within each tag.
                    if (m_dicStaticActTogCfg.ContainsKey(iTag) == false)
                    {
                        List<MsgYYActCfg> vt = new List<MsgYYActCfg>();
                        vt.Add(StaticCfg);
                        m_dicStaticActTogCfg.Add(iTag, vt); 
                    }
                    else
                    {
                        m_dicStaticActTogCfg[iTag].Add(StaticCfg);
                    }
                }
            }
            sr.Close();
            sr.Dispose();
            reader.Close();
            reader.Dispose();
        }
        /// <summary>
        /// Binds each server message id to its handler and to the message class it is deserialized
        /// into.
        /// </summary>
        private void RegisterNetMsg()
        {
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgUpdateActCfgs, UpdateActCfgs, typeof(MsgAllYYActCfg));
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_S2CMSG_YY_ACT, YYActProto, typeof(MsgYYActProto));
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgUpdateActState, ReceiveOpenYYAct_Ret, typeof(MsgActStateAndPlayerDate));
        }
        private void UnregisterNetMsg()
        {
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgUpdateActCfgs);
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_S2CMSG_YY_ACT);
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_S2CMsgUpdateActState);
        }

        /// <summary>
        /// Forwards a server operation result to the activity object for proto.id: first the whole
        /// message, then its condition-count field. The dictionary indexer throws for an id it does
        /// not hold, so configs must already be loaded. The handler returns true either way.
        /// </summary>
        public bool YYActProto(object inputStream)
        {
            MsgYYActProto proto = inputStream as MsgYYActProto;
            YYActBase act = AllYYActCfg[proto.id];
            if (act != null )
            {
                act.OnProto(proto);
                act.OnProtoCond(proto.yy_act_cond_cnt);
            }
            return true;
        }

        /// <summary>
        /// Merges a config batch incrementally. A known actid has only its object re-parsed, and
        /// the earlier entry in m_lisYYActCfg stays in place, so list-based checks such as
        /// CheckActIsEnd keep reading that earlier entry. An unknown actid gets a new object and
        /// its config appended to the list. For example, holding {5} and receiving {5, 9} re-parses
        /// 5 and adds 9. The batch version is then stored both here and on the main player's
        /// attributes.
        /// </summary>
        public bool UpdateActCfgs(object inputStream)
        {
            MsgAllYYActCfg allAct = inputStream as MsgAllYYActCfg;
            int cnt = allAct.cfgs.Count;
            for (int i=0; i<cnt; ++i)
            {
                MsgYYActCfg cfg = allAct.cfgs[i];
                YYActBase act;
                bool bFind = AllYYActCfg.TryGetValue(cfg.actid, out act);
                if (bFind)
                {
                    act.OnParseCfg(cfg);
                }
                else
                {
                    act = CreateYYActObjByType((YYActivityType)cfg.acttype);
                    act.OnParseCfg(cfg);
                    AllYYActCfg.Add(cfg.actid, act);
                    m_lisYYActCfg.Add(cfg);
                }
            }
            m_iActVersion = allAct.version;
            PlayState.mainPlayer.Attribute.actversion = allAct.version;
            return true;
        }

        /// <summary>
        /// Asks the server for configs, sending the version held now (0 after Clear).
        /// </summary>
        public void RequestUpdateYYAct()
        {
            Debug.Log("RequestUpdateYYAct==============");
            MsgAllYYActCfg msg = new MsgAllYYActCfg();
            msg.version = m_iActVersion;
            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgRequestUpdateActCfg, msg, ENetSession.ENS_C2S);
        }

        /// <summary>
        /// Replaces the raw list and the player data with the message's objects without touching
        /// AllYYActCfg, so the dictionary keeps whatever objects it held before.
        /// </summary>
        public bool ReceiveUpdateYYActList(object _stream)
        {
            MsgAllYYActCfg _msg = _stream as MsgAllYYActCfg;
                m_iActVersion = _msg.version;

                m_lisYYActCfg = _msg.cfgs;

                m_PlayerYYActData = _msg.palyer_data;
             
            return true;
        }

        /// <summary>
        /// Asks the server for one activity's state; the reply arrives as NET_S2CMsgUpdateActState
        /// and is handled by ReceiveOpenYYAct_Ret.
        /// </summary>
        public void RequestOpenYYAct(int act_id)
        { 
            MsgActStateAndPlayerDate msg = new MsgActStateAndPlayerDate();
            msg.actid = act_id;
            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgRequestActState, msg, ENetSession.ENS_C2S);

        }

        /// <summary>
        /// State 0 means the activity is closed: the local clock is synced, a recheck is scheduled
        /// and the player's record for that actid is dropped. Any other state merges the player
        /// records sent and schedules their close timers. In the closed branch act_ids stays empty,
        /// so the UpdateNewActivityState call at the end does nothing.
        /// </summary>
        public bool ReceiveOpenYYAct_Ret(object _stream)
        {
            MsgActStateAndPlayerDate _msg = _stream as MsgActStateAndPlayerDate;
            List<int> act_ids = new List<int>();
            //处理所有的活动状态
            if (_msg.state == 0)//关闭活动
            {
                // Syncing first matters because DelayToRequestActByID compares the begin time with
                // CommonUtils.TimeNow.
                CommonUtils.SyncServerTime(_msg.curTime);
                DelayToRequestActByID(_msg.actid);

                MsgPlayerOneYYActData data = m_PlayerYYActData.data.Find(x => { return x.actid == _msg.actid; });
                if (data != null)
                {
                    m_PlayerYYActData.data.Remove(data);
                }
            }
            else//开启活动
            {
                // Only records with an actid not already held are added, and existing records are
                // left as they are. All sent ids are collected: holding [3] and receiving [3, 8]
                // appends 8 and passes [3, 8] on.
                for (int i = 0; i < _msg.player_data.data.Count; i++)
                {
                    MsgPlayerOneYYActData playerdata = m_PlayerYYActData.data.Find(x => { return x.actid == _msg.player_data.data[i].actid; });
                    if (playerdata == null)
                    {
                        m_PlayerYYActData.data.Add(_msg.player_data.data[i]);

                    }
                    act_ids.Add(_msg.player_data.data[i].actid);
                }
            }
            UpdateNewActivityState(act_ids);

            return true;
        }

        /// <summary>
        /// Sends an operation on one activity, attaching op_data to the message field that matches
        /// the type. The as-casts yield null when op_data is not of the expected class, leaving
        /// that field empty. For PlayerPower_RankList, TimeOff and any type not listed, only the id
        /// is sent.
        /// </summary>
        public void RequestOperateYYAct(int act_id, int _type, object op_data)
        {
            Debug.Log("RequestOperateYYAct==============");

            MsgYYActProto _msg = new MsgYYActProto();
            _msg.id = act_id;
            switch ((YYActivityType)_type)
            {
                case msg_php.YYActivityType.YYACT_ContinuousRecharge:
                    _msg.ContinuousRecharge = op_data as MsgContinuousRecharge;
                    break;
                case msg_php.YYActivityType.YYACT_JuBaoPen:
                    _msg.yy_ju_bao_pen = op_data as MsgYYActJuBaoPenPlayerData;
                    break;
                case msg_php.YYActivityType.YYACT_7_DAYS:

                    _msg.yy_act_7_days = op_data as MsgYYCondActOnProto;
                    break;
                case msg_php.YYActivityType.YYACT_SPECIAL_COND:
                    _msg.yy_act_special_cond = op_data as MsgYYCondActOnProto;
                    break;
                case msg_php.YYActivityType.YYACT_FIRST_CHARGE:
                    _msg.yy_act_first_charge = op_data as MsgYYCondActOnProto;
                    break;
                case msg_php.YYActivityType.YYACT_XIANSHISHENJIANG:
                    _msg.yy_xssj = op_data as MsgYYXSSJ;
                    break;
                case msg_php.YYActivityType.YYACT_PlayerPower_RankList:
                    break;
                case msg_php.YYActivityType.YYACT_TimeOff:

                    break;
            }
            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMSG_YY_ACT, _msg , ENetSession.ENS_C2S);
        }

        /// <summary>
        /// Applies an operation reply to the stored player records, choosing the branch by the
        /// config's acttype. An id with no config, and several types, change nothing. The method
        /// returns false only when a first-charge reply has no payload.
        /// </summary>
        public bool ReceiveOperateYYActList(object _stream)
        {
            Debug.Log("ReceiveOperateYYActList==============");
            MsgYYActProto _msg = _stream as MsgYYActProto;
            MsgYYActCfg act = m_lisYYActCfg.Find(x => { return x.actid == _msg.id; });
            if (act != null)
            {
                switch ((YYActivityType)act.acttype)
                {
                    case msg_php.YYActivityType.YYACT_PlayerPower_RankList://战力排行榜
                        break;
                    case msg_php.YYActivityType.YYACT_TimeOff:
                        break;
                    case msg_php.YYActivityType.YYACT_ContinuousRecharge:
                        // The continuous-recharge data is overwritten only when a record for this
                        // activity already exists; no record is created here.
                        MsgPlayerOneYYActData ContinuousRechargeplayerdata = m_PlayerYYActData.data.Find(x => { return x.actid == _msg.id; });
                        if (ContinuousRechargeplayerdata != null)
                        {
                            ContinuousRechargeplayerdata.ContinuousRechargePlayerData = _msg.ContinuousRecharge.data;
                        }
                        break;
                    case msg_php.YYActivityType.YYACT_JuBaoPen:
                        // The JuBaoPen payload is applied only when the reply carries no rank data
                        // and no ingot-info request is flagged. A missing record is created, and
                        // an existing one has its payload replaced.
                        if (_msg.ju_bao_pen_rank == null && m_isRequestGetIngotInfo == false)
                        {
                            MsgPlayerOneYYActData jubaopenplayerdata = m_PlayerYYActData.data.Find(x => { return x.actid == _msg.id; });
                            if (jubaopenplayerdata == null)
                            {
                                MsgPlayerOneYYActData One = new MsgPlayerOneYYActData();
                                One.actid = _msg.id;
                                One.yy_ju_bao_pen = _msg.yy_ju_bao_pen;
                                m_PlayerYYActData.data.Add(One);
                            }
                            else
                            {
                                jubaopenplayerdata.yy_ju_bao_pen = _msg.yy_ju_bao_pen;
                            }
                        }
                        break;
                    case YYActivityType.YYACT_7_DAYS:
                        break;
                    case YYActivityType.YYACT_SPECIAL_COND:
                        //增量值更新
                        if (_msg.yy_act_cond_cnt != null)
                        {
                            // Incremental update: the loop does not stop at the first match, so
                            // every record with this actid is updated. A count entry is matched on
                            // target_type and target_param_1, then its target_param is
                            // overwritten; otherwise the message's entry is appended. For example,
                            // with (type 4, p1 2, value 10) held, a reply of (4, 2, 15) sets the
                            // value to 15, while (4, 3, 1) adds a new entry.
                            for (int i = 0; i < m_PlayerYYActData.data.Count; i++)
                            {
                                if (m_PlayerYYActData.data[i].actid == _msg.id)
                                {
                                    var cnt = m_PlayerYYActData.data[i].yy_act_special_cond_player_data.total_cnt_list.Find(x => ( x.target_type == _msg.yy_act_cond_cnt.target_type && x.target_param_1 == _msg.yy_act_cond_cnt.target_param_1 ));
                                    if (cnt != null)
                                    {
                                        cnt.target_param = (int)_msg.yy_act_cond_cnt.target_param;
                                        cnt.target_param_1 = (int)_msg.yy_act_cond_cnt.target_param_1;
                                    }
                                    else
                                    {
                                        m_PlayerYYActData.data[i].yy_act_special_cond_player_data.total_cnt_list.Add( _msg.yy_act_cond_cnt );
                                    }
                                }
                            }
                        }
                        // A full snapshot replaces the special-condition data of the first
                        // matching record. It runs after the incremental step, so when a reply
                        // carries both, the snapshot wins.
                        if (_msg.yy_act_special_cond != null)
                        {
                            for (int i = 0; i < m_PlayerYYActData.data.Count; i++)
                            {
                                if (m_PlayerYYActData.data[i].actid == _msg.id)
                                {
                                    m_PlayerYYActData.data[i].yy_act_special_cond_player_data = _msg.yy_act_special_cond.player_data;
                                    break;
                                }
                            }
                        }
                        break;
                    case YYActivityType.YYACT_FIRST_CHARGE:

                        //只传一次所有
                        if (_msg.yy_act_first_charge == null)
                        {
                            // A first-charge reply without its payload is logged and rejected with
                            // false.
                            Debug.Log("yy_act_first_charge == null ");
                            return false;
                        }
                        _msg.yy_act_first_charge.player_data.total_cnt_list.Find(x => { return x.target_type == 20; });
                        break;
                    case msg_php.YYActivityType.YYACT_XIANSHISHENJIANG:
                        Debug.Log("111111111111111111111111");
                        break;
                }
            }
            return true;
        }
        public bool ReceiveTimeOffBuy_Ret(object _stream)
        {
            Debug.Log("ReceiveTimeOffBuy_Ret==============");
            return true;
        }
        public bool ReceiveTimeOffNewDay(object _stream)
        {
            Debug.Log("ReceiveTimeOffNewDay==============");

            m_PlayerYYActData.data.Clear();
            return true;
        }
         

        /// <summary>
        /// Parses the exact pattern yyyy-MM-dd HH:mm:ss with the current culture. When parsing
        /// fails, for instance because the seconds are missing, TryParseExact leaves tm at
        /// DateTime.MinValue and the error is logged with the act id. Callers subtracting that from
        /// now get a hugely positive elapsed time, so a bad begin time reads as long since started.
        /// </summary>
        public DateTime GetTimeByFormat(string _time, int act_id)
        {
            DateTime tm = DateTime.MinValue;
            if (!DateTime.TryParseExact(_time, "yyyy-MM-dd HH:mm:ss", null, System.Globalization.DateTimeStyles.None, out tm))
            {
                Debug.Log("<color=red>服务器发的某个活动时间格式有问题！！！！！不要找客户端！！！ act_id = " + act_id + "</color>");
            }

            return tm;
        }
        #endregion

        #region 宝箱活动 Declaration

        //判断活动是否开启
        public bool CheckActIsShow(int act_id)
        {
            // True only when the player has a record for act_id, a config for it exists with a
            // non-empty begintime, that time is strictly in the past, and CheckActIsEnd reports it
            // not ended. An empty begintime gives false.
            for (int i = 0; i < m_PlayerYYActData.data.Count; i++)
            {
                if (m_PlayerYYActData.data[i].actid == act_id)
                {
                    MsgYYActCfg cfg = GetActivityCfgByID(act_id);
                    if (cfg != null)
                    {
                        if (cfg.begintime != "")
                        {
                            DateTime starttime = GetTimeByFormat(cfg.begintime, cfg.actid);
                            TimeSpan span = CommonUtils.TimeNow - starttime;
                            if (span.TotalSeconds > 0)
                            {
                                return CheckActIsEnd(act_id) == false;
                            }
                        }
                    }
                }
            }
            return false;
        }

        //判断活动有没有结束
        public bool CheckActIsEnd(int act_id)
        {
            // With show_time 0 the end is GetActivityEndTime; otherwise it is the begin time plus
            // show_time days. For example, a start 10 days ago with show_time 7 gives a span of
            // minus 3 days, so the activity has ended. Seconds are floored, so a span of 0.6 s
            // already counts as ended. An unknown act_id reports not ended.
            MsgYYActCfg _info = m_lisYYActCfg.Find(x => { return x.actid == act_id; });
            if (_info != null)
            {
                if (_info.show_time == 0)
                {
                    TimeSpan span = GetActivityEndTime(_info) - CommonUtils.TimeNow;
                    return Mathf.FloorToInt((float)span.TotalSeconds) <= 0;
                }
                else
                {
                    DateTime startime = GetActivityBeginTime(_info);
                    TimeSpan span = startime.AddDays(_info.show_time) - CommonUtils.TimeNow;
                    return Mathf.FloorToInt((float)span.TotalSeconds) <= 0;
                }
            }

            return false;
        }

        //判断一个活动是否真正开启（时间）
        public bool CheckActIsCanOpen(MsgYYActCfg _info)
        {
            // A null config cannot open. TimeType none opens at once without any time or condition
            // check. Otherwise a begin time still in the future blocks opening, as does a window
            // that has run out (begin plus show_time days when show_time is set, else endtime),
            // and the condition check decides the rest. For example, show_time 3 with a begin 2
            // days ago leaves one day, so the checks continue.
            if (_info != null)
            {
                if (_info.TimeType == Act_TimeType.Act_timetype_none)
                {
                    return true;
                }


                if (string.IsNullOrEmpty(_info.begintime) == false)
                {
                    DateTime starttime = GetTimeByFormat(_info.begintime, _info.actid);
                    TimeSpan span = starttime - CommonUtils.TimeNow;
                    if (Mathf.FloorToInt((float)span.TotalSeconds) > 0)
                    {
                        return false;
                    }
                }

                if (_info.show_time != 0 && string.IsNullOrEmpty(_info.begintime) == false)
                {
                    DateTime starttime = GetTimeByFormat(_info.begintime, _info.actid);
                    TimeSpan span = starttime.AddDays(_info.show_time) - CommonUtils.TimeNow;
                    if (Mathf.FloorToInt((float)span.TotalSeconds) <= 0)
                    {
                        return false;
                    }
                }

                if (_info.show_time == 0 && string.IsNullOrEmpty(_info.endtime) == false)
                {
                    DateTime endtime = GetTimeByFormat(_info.endtime, _info.actid);
                    TimeSpan span = endtime - CommonUtils.TimeNow;
                    if (Mathf.FloorToInt((float)span.TotalSeconds) <= 0)
                    {
                        return false;
                    }
                }

                return CheckActConditionAchieve(_info);
            }
            return false;
        }

        //判断活动条件是否达成
        public bool CheckActConditionAchieve(MsgYYActCfg _info)
        {
            // Conditions is indexed by ActConditionType, and -1 disables a slot. The elapsed-days
            // slot compares whole days since m_ServerOpenTime strictly against the threshold, and
            // the level and VIP slots compare strictly greater. AllConditionSatisfaction decides
            // whether a met condition returns at once or moves the loop on.
            for (int i = 0; i < _info.Conditions.Count; i++)
            {
                if (_info.Conditions[i] != -1)   // -1 表示条件不生效 
                {
                    if (i == (int)ActConditionType.AJCT_OPEN_NOLOGIN)
                    {
                        //定时不管玩家有没有登录
                        TimeSpan span = CommonUtils.TimeNow - m_ServerOpenTime;
                        if (span.Days > _info.Conditions[i])
                        {
                            if (_info.AllConditionSatisfaction == true)   //遇到false条件停止 继续后面判断
                            {
                                continue;
                            }
                            return true;
                        }
                    }
                    else if (i == (int)ActConditionType.AJCT_PlayerLevel)
                    {
                        if (PlayState.mainPlayer.Attribute.mLevel > _info.Conditions[i])
                        {
                            if (_info.AllConditionSatisfaction == false)
                            {
                                return true;
                            }
                        }
                    }
                    else if (i == (int)ActConditionType.AJCT_PlayerVIPLevel)
                    {
                        if (PlayState.mainPlayer.Attribute.mVIPLevel > _info.Conditions[i])
                        {
                            if (_info.AllConditionSatisfaction == false)
                                return true;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Icon resource names for three activity types; every other type gets an empty string.
        /// </summary>
        public string GetActivityIconByType(YYActivityType type)
        {
            string sRes = "";
            switch(type)
            {
                case msg_php.YYActivityType.YYACT_ContinuousRecharge:
                    sRes = "hd_lianxuchongzhi";
                    break;
                case msg_php.YYActivityType.YYACT_SPECIAL_COND:
                    sRes = "hd_teshutiaojianhuodong";
                    break;
                case msg_php.YYActivityType.YYACT_TimeOff:
                    sRes = "hd_xianshizhekou";
                    break;
            }
            return sRes;
        }

        /// <summary>
        /// Schedules a timer for each raw config. If the begin time is still ahead,
        /// OnOpenActivityEvent fires after that many seconds. Otherwise the end is found (begin
        /// plus show_time days, or GetActivityEndTime), floored to whole seconds, and
        /// OnCloseActivityEvent is scheduled when that is not negative. For example, a begin 120 s
        /// ahead schedules an open in 120 s, and a started activity ending in 90.4 s schedules a
        /// close in 90 s. GetActivityBeginTime uses DateTime.Parse, which throws on unparsable
        /// text.
        /// </summary>
        public void CheckAllActivityState()
        {
            for (int i = 0; i < m_lisYYActCfg.Count; i++)
            {
                double opentimereach = (GetActivityBeginTime(m_lisYYActCfg[i]) - CommonUtils.TimeNow).TotalSeconds;
                double closetimereach = (GetActivityShowTime(m_lisYYActCfg[i]) - CommonUtils.TimeNow).TotalSeconds;
                if (opentimereach > 0)
                {

                    TimeInvokeManager.RegInvokeEvent((float)opentimereach, OnOpenActivityEvent, m_lisYYActCfg[i], true);
                }
                else
                {
                    DateTime endtimernt;
                    if (m_lisYYActCfg[i].show_time != 0)
                    {
                        endtimernt = GetActivityBeginTime(m_lisYYActCfg[i]).AddDays(m_lisYYActCfg[i].show_time);
                    }
                    else
                    {
                        endtimernt = GetActivityEndTime(m_lisYYActCfg[i]);
                    }


                    opentimereach = Mathf.FloorToInt((float)(endtimernt - CommonUtils.TimeNow).TotalSeconds);
                    if (opentimereach >= 0)
                    {
                        TimeInvokeManager.RegInvokeEvent((float)opentimereach, OnCloseActivityEvent, m_lisYYActCfg[i], true);
                    }
                }
            }
        }

        /// <summary>
        /// Rechecks an activity 3 s later while CheckActIsShow is false. OnOpenActivityEvent calls
        /// back here whenever CheckActIsCanOpen fails, so together they poll every 3 s until the
        /// activity opens or shows. A begin time already in the past is logged as an open error but
        /// is still scheduled.
        /// </summary>
        public void DelayToRequestActByID(int id)
        {
            MsgYYActCfg _cfg = m_lisYYActCfg.Find(x => x.actid == id);
            if (_cfg == null) return;

            if (CheckActIsShow(id) == false)
            {
                TimeSpan span = GetTimeByFormat(_cfg.begintime, _cfg.actid) - CommonUtils.TimeNow;
                if (span.TotalSeconds < 0)
                {
                    Debug.Log("<color=yellow>Activity open error! Time is already pass , but not realy open , Name = " + _cfg.name + "</color>");
                }
                TimeInvokeManager.RegInvokeEvent(3, OnOpenActivityEvent, _cfg, true);
            }
        }

        /// <summary>
        /// For each newly reported id with a config, an activity that has already ended loses its
        /// player record. Otherwise a close timer is registered for the seconds left, taken from
        /// endtime when show_time is 0 and from begin plus show_time days otherwise. Both times are
        /// parsed with GetTimeByFormat, unlike CheckAllActivityState, which uses
        /// GetActivityEndTime.
        /// </summary>
        private void UpdateNewActivityState(List<int> new_ids)
        {
            for (int i = 0; i < new_ids.Count; i++)
            {
                MsgYYActCfg _cfg = m_lisYYActCfg.Find(x => { return x.actid == new_ids[i]; });
                if (_cfg != null)
                {
                    if (CheckActIsEnd(_cfg.actid) == true)
                    {
                        MsgPlayerOneYYActData data = m_PlayerYYActData.data.Find(x => { return x.actid == _cfg.actid; });
                        if (data != null)
                        {
                            m_PlayerYYActData.data.Remove(data);
                        }
                    }
                    else
                    {
                        float endtimereach = 0.0f;
                        if (_cfg.show_time == 0)
                        {
                            endtimereach = (float)(GetTimeByFormat(_cfg.endtime, _cfg.actid) - CommonUtils.TimeNow).TotalSeconds;
                        }
                        else
                        {
                            endtimereach = (float)(GetTimeByFormat(_cfg.begintime, _cfg.actid).AddDays(_cfg.show_time) - CommonUtils.TimeNow).TotalSeconds;
                        }
                        if (endtimereach >= 0)
                        {
                            TimeInvokeManager.RegInvokeEvent(endtimereach, OnCloseActivityEvent, _cfg, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes every pending open and close timer registered through this class's two
        /// callbacks.
        /// </summary>
        public void UnregisterActivityTimeInvoke()
        {
            TimeInvokeManager.UnRegInvokeEvent(OnOpenActivityEvent, true);
            TimeInvokeManager.UnRegInvokeEvent(OnCloseActivityEvent, true);
        }

        public void OnOpenActivityEvent(object _userdata)
        {
            // The user data is the MsgYYActCfg passed in when the timer was registered.
            MsgYYActCfg _cfg = _userdata as MsgYYActCfg;
            if (CheckActIsCanOpen(_cfg))
            {
                RequestOpenYYAct(_cfg.actid);
            }
            else
            {
                //放到3s后重新拉取相关ID活动
                DelayToRequestActByID(_cfg.actid);
            }
        }

        public void OnCloseActivityEvent(object _userdata)
        {
            MsgYYActCfg _cfg = _userdata as MsgYYActCfg;
            // The end is checked again because the timer delay was floored or truncated to float
            // seconds. Only a confirmed end raises EN_ACTIVITY_TIME_END with the config under
            // "actinfo"; otherwise no retry is scheduled.
            if (CheckActIsEnd(_cfg.actid))
            {
                Event eve = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_ACTIVITY_TIME_END);
                eve.AddParam("actinfo", _cfg);
                Singleton<EventManager>.GetSingleton().SendEvent(eve);
            }
        }

        public MsgYYActCfg GetActivityCfgByID(int act_id)
        {
            // First config with this actid, or null; it gives the same result as
            // GetMsgYYActCfgByID.
            MsgYYActCfg info = null;
            for (int i = 0; i < m_lisYYActCfg.Count; i++)
            {
                if (m_lisYYActCfg[i].actid == act_id)
                {
                    info = m_lisYYActCfg[i];
                    break;
                }
            }
            return info;
        }

        public MsgPlayerOneYYActData GetActivityPlayerDataByID(int act_id)
        {
            // First player record with this actid, or null.
            MsgPlayerOneYYActData data = null;
            for (int i = 0; i < m_PlayerYYActData.data.Count; i++)
            {
                if (m_PlayerYYActData.data[i].actid == act_id)
                {
                    data = m_PlayerYYActData.data[i];
                    break;
                }
            }
            return data;
        }

        //计算玩家是否满足这个活动的达成条件
        public bool IsPlayerCanJoinInThisAct(MsgYYActCfg mActCfg)
        {
            // A null config is rejected. An empty Conditions list, or one that is all -1, means no
            // restriction (0 >= 0 also passes). Slot index i is read as ActConditionType. With
            // AllConditionSatisfaction set, every active condition must pass; otherwise one
            // passing condition is enough. The NOLOGIN, REGIST_X_DAY and NONE slots never decide
            // the outcome: they pass in the all-mode and never count in the any-mode.
            if (mActCfg == null)
                return false;

            bool isAll = mActCfg.AllConditionSatisfaction;
            List<int> conds = new List<int>(mActCfg.Conditions);

            //条件全没有，说明没有任何参加条件限制，
            int emptyCondCnt = 0;
            for (int i = 0; i < conds.Count; i++)
            {
                if (conds[i] == -1)
                    emptyCondCnt++;
            }
            if (emptyCondCnt >= conds.Count)
                return true;

            if (isAll)   // 全部满足
            {
                for (int i = 0; i < conds.Count; i++)
                {
                    if (conds[i] == -1)
                    { continue; }

                    ActConditionType _type = (ActConditionType)i;
                    switch (_type)
                    {
                        case ActConditionType.AJCT_OPEN_NOLOGIN:
                            break;
                        case ActConditionType.AJCT_OPEN_REGIST_X_DAY:
                            break;
                        case ActConditionType.AJCT_OPEN_NONE:
                            break;
                        case ActConditionType.AJCT_OpenServerTime:
                            {
                                // The server creation time is cut to midnight and conds[i] days
                                // are added; the condition fails until that moment. For example, a
                                // server created at 14:00 with a condition of 3 passes from
                                // midnight three days later.
                                DateTime dt = PlayState.mainPlayer.Attribute.mSeverCreateTime;
                                int _y = dt.Year;       //获取年份
                                int _m = dt.Month;     //获取月份
                                int _d = dt.Day;
                                DateTime tmptime = new DateTime(_y, _m, _d, 0, 0, 0);
                                DateTime _starttime = tmptime.AddDays(conds[i]);
                                // The condition fails until the server is conds[i] days old, as
                                // in the one-is-enough branch.
                                if ((CommonUtils.TimeNow - _starttime).TotalSeconds < 0)
                                {
                                    return false;
                                }
                                break;
                            }
                        case ActConditionType.AJCT_PlayerLevel:
                            // Level equal to the threshold passes; a threshold of 30 fails only
                            // below level 30.
                            if (conds[i] > PlayState.mainPlayer.Attribute.mLevel)
                            {
                                return false;
                            }
                            break;
                        case ActConditionType.AJCT_PlayerCreateTime:
                            {
                                DateTime _createtime = PlayState.mainPlayer.Attribute.mAccountCreateTime;
                                DateTime tt = new DateTime(_createtime.Year, _createtime.Month, _createtime.Day, 0, 0, 0);
                                // TotalDays is fractional and counted from midnight of the
                                // account's creation day. For example, with a threshold of 2, an
                                // account made yesterday checked at 10:00 today is at about 1.42
                                // days and fails.
                                if (conds[i] > (CommonUtils.TimeNow - tt).TotalDays)
                                {
                                    return false;
                                }
                                break;
                            }
                        case ActConditionType.AJCT_PlayerVIPLevel:
                            if (conds[i] > PlayState.mainPlayer.Attribute.mVIPLevel)
                            {
                                return false;
                            }
                            break;
                        case ActConditionType.AJCT_OPEN_QIANDAO_TIME:
                            {
                                // Compared against the total sign-in days of the main player.
                                if(conds[i] > PlayState.mainPlayer.mCompleteMember.mSignInInfo.mTotalSignInDays )
                                {
                                    return false;
                                }
                                break;
                            }
                    }
                }
                return true;
            }
            else    //只要有一个满足
            {
                for (int i = 0; i < conds.Count; i++)
                {
                    if (conds[i] == -1)
                    { continue; }

                    ActConditionType _type = (ActConditionType)i;
                    switch (_type)
                    {
                        case ActConditionType.AJCT_OPEN_NOLOGIN:
                            break;
                        case ActConditionType.AJCT_OPEN_REGIST_X_DAY:
                            break;
                        case ActConditionType.AJCT_OPEN_NONE:
                            break;
                        case ActConditionType.AJCT_OpenServerTime:
                            {
                                DateTime dt = PlayState.mainPlayer.Attribute.mSeverCreateTime;
                                int _y = dt.Year;       //获取年份
                                int _m = dt.Month;     //获取月份
                                int _d = dt.Day;
                                DateTime tmptime = new DateTime(_y, _m, _d, 0, 0, 0);
                                // The any-mode uses the same inclusive thresholds as the all-mode,
                                // so a single condition gives the same answer in both modes.
                                if (conds[i] <= (CommonUtils.TimeNow - tmptime).TotalDays)
                                {
                                    return true;
                                }
                                break;
                            }
                        case ActConditionType.AJCT_PlayerLevel:
                            if (conds[i] <= PlayState.mainPlayer.Attribute.mLevel)
                            {
                                return true;
                            }
                            break;
                        case ActConditionType.AJCT_PlayerCreateTime:
                            {
                                DateTime _createtime = PlayState.mainPlayer.Attribute.mAccountCreateTime;
                                DateTime tt = new DateTime(_createtime.Year, _createtime.Month, _createtime.Day, 0, 0, 0);
                                if (conds[i] <= (CommonUtils.TimeNow - tt).TotalDays)
                                {
                                    return true;
                                }
                                break;
                            }
                        case ActConditionType.AJCT_PlayerVIPLevel:
                            if (conds[i] <= PlayState.mainPlayer.Attribute.mVIPLevel)
                            {
                                return true;
                            }
                            break;
                        case ActConditionType.AJCT_OPEN_QIANDAO_TIME:
                            {
                                if (conds[i] <= PlayState.mainPlayer.mCompleteMember.mSignInInfo.mTotalSignInDays)
                                {
                                    return true;
                                }
                                break;
                            }
                    }
                }
                return false;
            }
        }

        //获取活动开启时间
        public DateTime GetActivityBeginTime(MsgYYActCfg msg)
        {
            // For one-time and repeating activities, begintime is parsed with DateTime.Parse,
            // which depends on the culture and throws on bad text. For TimeType none, the first
            // active slot at the NOLOGIN or PlayerCreateTime index gives midnight of the account
            // creation day plus that many days; for example, 3 gives the third midnight after
            // creation. Anything else falls back to DateTime.Now, the local clock rather than
            // CommonUtils.TimeNow.
            if (msg.TimeType == Act_TimeType.Act_timetype_onetime || msg.TimeType == Act_TimeType.Act_timetype_repeat)
            {
                return DateTime.Parse(msg.begintime);
            }
            else if(msg.TimeType == Act_TimeType.Act_timetype_none)
            {
                for(int i=0;i<msg.Conditions.Count;i++)
                {
                    if(msg.Conditions[i] != -1)
                    {
                        if(i == (int)ActConditionType.AJCT_OPEN_NOLOGIN || i == (int)ActConditionType.AJCT_PlayerCreateTime)
                        {
                            DateTime tm = PlayState.mainPlayer.Attribute.mAccountCreateTime;
                            int _y = tm.Year;       //获取年份
                            int _m = tm.Month;     //获取月份
                            int _d = tm.Day;
                            DateTime _start = new DateTime(_y, _m, _d, 0, 0, 0);
                            return _start.AddDays(msg.Conditions[i]);
                        }
                    }
                }
            }
            return DateTime.Now;        
        }

        //获取活动真正结束时间
        public DateTime GetActivityEndTime(MsgYYActCfg msg)
        {
            // The rank-list payload takes priority and gives its award time. One-time and
            // repeating activities use endtime. TimeType none adds ExPersistenceTime days to the
            // begin time and cuts the result to midnight; for example, a begin on day D with 5
            // gives midnight of D+5. The fallback is DateTime.Now.
            if (msg.yy_act_playerpower_RL != null)    //玩家战力排行   计算轮数结束时间
            {
                return  DateTime.Parse(msg.yy_act_playerpower_RL.awardTime);
            }
            else if (msg.TimeType == Act_TimeType.Act_timetype_onetime || msg.TimeType == Act_TimeType.Act_timetype_repeat)
            {
                return DateTime.Parse(msg.endtime);
            }
            else if (msg.TimeType == Act_TimeType.Act_timetype_none)
            {
                for (int i = 0; i < msg.Conditions.Count; i++)
                {
                    if (msg.Conditions[i] != -1)
                    {
                        if (i == (int)ActConditionType.AJCT_OPEN_NOLOGIN || i == (int)ActConditionType.AJCT_PlayerCreateTime)
                        {
                            DateTime tm = GetActivityBeginTime(msg);
                            TimeSpan tms = new TimeSpan(msg.ExPersistenceTime, 0, 0, 0);
                            DateTime tmps = tm.Add(tms);
                            DateTime t = new DateTime(tmps.Year, tmps.Month, tmps.Day, 0, 0, 0);
                            return t;
                        }
                    }
                }
            }

            return DateTime.Now;
        }

        //获取活动结束时间,但是立马开启下一轮的判断
        public DateTime GetActivityShowTime(MsgYYActCfg msg)
        {
            // Like GetActivityEndTime, except that the rank-list case returns endtime and the
            // other cases add show_time days, with -1 treated as 0. For example, show_time 2 gives
            // endtime plus two days.
            if (msg.yy_act_playerpower_RL != null)    //玩家战力排行   计算轮数结束时间
            {
                return DateTime.Parse(msg.endtime); ;
            }
            else if (msg.TimeType == Act_TimeType.Act_timetype_onetime || msg.TimeType == Act_TimeType.Act_timetype_repeat)
            {
                DateTime _end = DateTime.Parse(msg.endtime);
                return _end.AddDays(msg.show_time == -1 ? 0 : msg.show_time);
            }
            else if (msg.TimeType == Act_TimeType.Act_timetype_none)
            {
                for (int i = 0; i < msg.Conditions.Count; i++)
                {
                    if (msg.Conditions[i] != -1)
                    {
                        if (i == (int)ActConditionType.AJCT_OPEN_NOLOGIN || i == (int)ActConditionType.AJCT_PlayerCreateTime)
                        {
                            DateTime tm = GetActivityBeginTime(msg);
                            TimeSpan tms = new TimeSpan(msg.ExPersistenceTime, 0 , 0, 0);
                            DateTime tmps = tm.Add(tms);
                            DateTime t = new DateTime(tmps.Year, tmps.Month, tmps.Day, 0, 0, 0);
                            return t.AddDays(msg.show_time == -1 ? 0 : msg.show_time); 
                        }
                    }
                }
            }
            return DateTime.Now;
        }

        public bool IsCanCloseThisActivityByID(int id)
        {
            // True when the activity has not begun yet or its show time is already past; an
            // unknown id gives false.
            MsgYYActCfg _cfg = m_lisYYActCfg.Find(x => x.actid == id);
            if (_cfg != null)
            {
                DateTime _begintime = GetActivityBeginTime(_cfg);
                DateTime _endtime = GetActivityShowTime(_cfg);
                if ((_begintime - CommonUtils.TimeNow).TotalSeconds > 0 || (_endtime - CommonUtils.TimeNow).TotalSeconds < 0)
                {
                    return true;
                }
            }
            return false;
        }

        public MsgYYActCfg GetMsgYYActCfgByID(int id)
        {
            return m_lisYYActCfg.Find(x => x.actid == id);
        }

        public bool IsBeginThisActivity(MsgYYActCfg msg)
        {
            // Compares unrounded seconds, so the exact begin instant counts as begun.
            DateTime _begintime = GetActivityBeginTime(msg);
            return (_begintime - CommonUtils.TimeNow).TotalSeconds <= 0;
        }

        public bool IsEndThisActivity(MsgYYActCfg msg)
        {
            // Uses GetActivityEndTime, so show_time is not taken into account here.
            DateTime _endtime = GetActivityEndTime(msg);
            return (_endtime - CommonUtils.TimeNow).TotalSeconds <= 0;
        }

        public float GetActivityBeginTimeByID(int act_id)
        {
            // Seconds until begin, negative once begun. Both an unknown id and an empty begintime
            // give 0, the same as beginning exactly now.
            MsgYYActCfg cfg = m_lisYYActCfg.Find(x => { return x.actid == act_id; });
            if (cfg != null && cfg.begintime != "")
            {
                return (float)(GetTimeByFormat(cfg.begintime, cfg.actid) - CommonUtils.TimeNow).TotalSeconds;
            }
            return 0f;
        }

        public float GetActivityEndTimeByID(int act_id)
        {
            // Seconds until end, using begin plus show_time days when show_time is non-zero and
            // endtime otherwise; an unknown id or empty times give 0.
            MsgYYActCfg cfg = m_lisYYActCfg.Find(x => { return x.actid == act_id; });
            if (cfg != null && cfg.show_time != 0)
            {
                return (float)(GetTimeByFormat(cfg.begintime, cfg.actid).AddDays(cfg.show_time) - CommonUtils.TimeNow).TotalSeconds;
            }
            else if (cfg != null && cfg.endtime != "")
            {
                return (float)(GetTimeByFormat(cfg.endtime, cfg.actid) - CommonUtils.TimeNow).TotalSeconds;
            }
            return 0f;
        }

        public YYActivityType GetActivityTypeByID(int act_id)
        {
            // Find returns null for an unknown id, so dereferencing acttype then throws; the id
            // must be present in m_lisYYActCfg.
            return (YYActivityType)m_lisYYActCfg.Find(x => { return x.actid == act_id; }).acttype;
        }

        public bool CheckIsShowInActList(int act_id)
        {
            MsgYYActCfg cfg = m_lisYYActCfg.Find(x => { return x.actid == act_id; });
            // InActList on the config decides whether the activity appears in the activity list.
            if (cfg != null && cfg.InActList == true) return true;
            return false;
        }

        public bool CheckIsShow()
        {
            // True when any player record belongs to an activity flagged InActList, or failing
            // that when any static entry was loaded.
            bool needshow = false;
            for (int i = 0; i < m_PlayerYYActData.data.Count; i++)
            {
                if (CheckIsShowInActList(m_PlayerYYActData.data[i].actid))
                {
                    needshow = true;
                    break;
                }
            }
            if (needshow == false)
            {
                if (m_dicStaticActTogCfg.Count>0)
                {
                    needshow = true;
                }
            }
            return needshow;
        }
        //------------------活动红点--------------------------------------
        public bool CheckActIsOpenByType(YYActivityType _type)
        {
            // 7_DAYS and TimeOff count as open when any player record has an activity of that
            // type, resolved through GetActivityTypeByID, so every record's actid must have a
            // config. For any other type not handled in the switch, the result is false.
            YYActivityType _atype = _type;
            switch (_atype)
            {
                case msg_php.YYActivityType.YYACT_7_DAYS:
                    {
                        MsgPlayerOneYYActData _playerdata = m_PlayerYYActData.data.Find(x => { return GetActivityTypeByID(x.actid) == _type; });
                        if (_playerdata == null)
                        {
                            return false;
                        }
                        else
                        {
                            return true;
                        }
                    }
                case msg_php.YYActivityType.YYACT_TimeOff:
                    {
                        MsgPlayerOneYYActData _playerdata = m_PlayerYYActData.data.Find(x => { return GetActivityTypeByID(x.actid) == _type; });
                        if (_playerdata == null)
                        {
                            return false;
                        }
                        else
                        {
                            return true;
                        }
                    }
                case msg_php.YYActivityType.YYACT_JuBaoPen:
                case msg_php.YYActivityType.YYACT_XIANSHISHENJIANG:
                case msg_php.YYActivityType.YYACT_PlayerPower_RankList:
                    {
                        // Configs of this type are checked in list order, and the first one that
                        // has ended returns false at once, even if a later one of the same type is
                        // running. Otherwise a config counts as open when it is strictly after its
                        // begin and before its end, the end being begin plus show_time days when
                        // show_time is set.
                        for (int i=0;i<Singleton<ActivityManager>.GetSingleton().m_lisYYActCfg.Count;i++)
                        {
                            if (Singleton<ActivityManager>.GetSingleton().m_lisYYActCfg[i].acttype == (int)_type)
                            {
                                if (CheckActIsEnd(Singleton<ActivityManager>.GetSingleton().m_lisYYActCfg[i].actid)) 
                                    return false;
                                double openOffset = (CommonUtils.TimeNow - GetTimeByFormat(Singleton<ActivityManager>.GetSingleton().m_lisYYActCfg[i].begintime, Singleton<ActivityManager>.GetSingleton().m_lisYYActCfg[i].actid)).TotalSeconds;
                                double endffset = (GetTimeByFormat(Singleton<ActivityManager>.GetSingleton().m_lisYYActCfg[i].endtime, Singleton<ActivityManager>.GetSingleton().m_lisYYActCfg[i].actid) - CommonUtils.TimeNow).TotalSeconds;
                                if (Singleton<ActivityManager>.GetSingleton().m_lisYYActCfg[i].show_time != 0)
                                {
                                    endffset = (GetTimeByFormat(Singleton<ActivityManager>.GetSingleton().m_lisYYActCfg[i].begintime, Singleton<ActivityManager>.GetSingleton().m_lisYYActCfg[i].actid) + new TimeSpan(Singleton<ActivityManager>.GetSingleton().m_lisYYActCfg[i].show_time, 0, 0, 0) - CommonUtils.TimeNow).TotalSeconds;
                                }
                                if (openOffset > 0 && endffset > 0)
                                {
                                    return true;
                                }
                            }
                        }
                        return false;
                    }
                case msg_php.YYActivityType.YYACT_FIRST_CHARGE:
                    {
                        MsgPlayerOneYYActData _playerdata = m_PlayerYYActData.data.Find(x => { return GetActivityTypeByID(x.actid) == _type; });
                        if (_playerdata == null)
                        {
                            return false;
                        }
                        else
                        {
                            // The first-charge entry stays open while fewer than 4 finish records
                            // exist, or while any record is still not collected. For example, 4
                            // records all collected give false, and 4 records with one uncollected
                            // give true.
                            if (_playerdata.yy_act_first_charge_player_data.player_data.finish_data_list.Count == 0 ||
                                _playerdata.yy_act_first_charge_player_data.player_data.finish_data_list.Count < 4)
                            {
                                return true;
                            }
                            else
                            {
                                for (int i = 0; i < _playerdata.yy_act_first_charge_player_data.player_data.finish_data_list.Count; i++)
                                {
                                    if (!_playerdata.yy_act_first_charge_player_data.player_data.finish_data_list[i].is_get)
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                        return false;
                    }
            }
            return false;
        }
        #endregion


    }
}
