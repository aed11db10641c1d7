/*
 * Shows a union's ore-war screen: today's mining, raid gains, losses, reward tier progress,
 * remaining raids and the player's personal rank reward. Open builds the window and sends three
 * war-of-ore requests (area info, activity data, player rank). The replies come back as
 * EN_Battle_ActProto events, and OnEvent routes each part to refresh, refreshTXCount or
 * refreshGeReJL. Per-open data lives in a NonPersistenLogicMember that Open creates and Close
 * discards. The rank list is kept in a PersistenLogicMember created once in Init. Init must run
 * before Open, because Open and Close use the event receiver that Init creates.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using NetProto;
using ProtoBuf;
using ResourceControl;

namespace PridaTec
{
    public class UnionKuangChang : BaseUI
    {
        /// <summary>
        /// Per-open state. Open creates a fresh instance and Close sets it to null, so these values
        /// never carry over between openings. mMyUnionInfo holds the area-data entry whose guid
        /// matches the player's union, and mTuXiCount holds the raid count reported in the activity
        /// data.
        /// </summary>
        class NonPersistenLogicMember
        {
            public MsgOreUnion mMyUnionInfo = null;
            public MsgWOOPlayerData mInfo = null;
            public MsgWOOPlayerData mOldInfo = null;
            public int mTuXiCount = 0;
            public void Destory()
            {
            }
        }
        /// <summary>
        /// Created once in Init and kept through Close, so the last non-empty rank list survives
        /// between openings until UnInit.
        /// </summary>
        public class PersistenLogicMember
        {
            public MsgRankList mPlayerRankList = null;
        } 

        /// <summary>
        /// mUIName is the prefab name given to Create2DUI. The other strings are child paths under
        /// the window root, used with GetTransform and GetComponent.
        /// </summary>
        private string mUIName = "GongHuiKuangChang";
        private string mXiaoLv = "CaiJi/XiaoLv";
        private string mHuiFu = "CaiJi/HuiFu";
        private string mJinRiCaiJi = "CaiJi/JinRiCaiJi";
        private string mJiaCheng = "CaiJi/JiaCheng";
        private string mTuXiShouYi = "ShouYi/TuXiShouYi";
        private string mShunShi = "SunShi/JinRiSunShi";
        private string mChengYuanGongXian = "JiangLi/ChengYuanGongXian";
        private string mZuiDaJLDengJi = "JiangLi/ZuiDaJLDengJi";
        private string mLeftLevel = "JiangLi/LeftLevel";
        private string mLeftCount = "JiangLi/LeftLevel/Count";
        private string mRightLevel = "JiangLi/RightLevel";
        private string mRightCount = "JiangLi/RightLevel/Count";
        private string mHongLiJL = "JiangLi/HongLiJL/Number";
        private string mGeRenJL = "JiangLi/GeRenJL/Number";
        private string mYouXiangTiShi = "JiangLi/YouXiangTiShi";
        private string mKuangShiJinDu = "JiangLi/JinDuDi";
        private string mKuangShiZongLiang = "JiangLi/JinDuDi/Num";
        private string mTuXi = "TuXi/Enter";
        private string mTuXiCount = "TuXi/Enter/Label";
        private string mHuoDongTime = "TuXi/Time";
        private string mShuoMing = "ShuoMing";

        private NonPersistenLogicMember mNonPersistenLogicMember = null;
        public PersistenLogicMember mPersistenLogicMember = null;
        private EventReceiver mEventReceiver = null;

        /// <summary>
        /// The act-proto event is registered only while the window is open, so OnEvent runs only
        /// when mUI2DBase and mNonPersistenLogicMember exist.
        /// </summary>
        private void RegistNonPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.EN_Battle_ActProto);
        }

        private void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_Battle_ActProto);
        }

        private void RegistPersistenEvent()
        {
        }

        private void UnRegistPersistenEvent()
        {
        }
        
        /// <summary>
        /// Creates the event receiver that Open and Close register on, so Init must precede any
        /// Open. The persistent register/unregister pair is empty.
        /// </summary>
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(OnEvent);
            RegistPersistenEvent();
            mState = UIModulesState.init;
        }
        
        public override void UnInit()
        {
            UnRegistPersistenEvent();
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }

        public void Open()
        {
            // A second Open while already open returns at once, so no duplicate window, bindings
            // or requests are made.
            if (mState == UIModulesState.open)
            {
                return;
            }
            
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
            mUI2DBase.Show();
            // Hides every other UI except this window. Close undoes this with RestoreHideAll.
            Singleton<UIManager>.GetSingleton().HideAll(mUI2DBase);
            mState = UIModulesState.open;
            
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mShuoMing).gameObject
                     , ButtonCustom.EType.Click, new UIEventListener.VoidDelegate[] { BaoDianClick }, null, null, false);
            
            // Three separate requests go out, each with the same act type and a different
            // sub-proto. Their replies can arrive as separate events, so OnEvent checks each part
            // for null on its own.
            MsgActProtos info = new MsgActProtos();
            info.act_type = eActType.AT_WAR_OF_ORE;
            info.war_of_ore = new MsgWarOfOreProto();
            info.war_of_ore.sub_proto = MsgWarOfOreProto.eSubProtoID.AREA_INFO;
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_C2SMsgActProto, info, ENetSession.ENS_C2S);

            MsgActProtos info2 = new MsgActProtos();
            info2.act_type = eActType.AT_WAR_OF_ORE;
            info2.war_of_ore = new MsgWarOfOreProto();
            info2.war_of_ore.sub_proto = MsgWarOfOreProto.eSubProtoID.ACT_DATA;
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_C2SMsgActProto, info2, ENetSession.ENS_C2S);

            MsgActProtos info3 = new MsgActProtos();
            info3.act_type = eActType.AT_WAR_OF_ORE;
            info3.war_of_ore = new MsgWarOfOreProto();
            info3.war_of_ore.sub_proto = MsgWarOfOreProto.eSubProtoID.PLAYER_RANK;
            // The rank request asks with version 0 for the ore player ranking.
            MsgGetRanklist rankinfo = new MsgGetRanklist();
            rankinfo.version = 0;
            rankinfo.type = eRankType.RT_ORE_PLAYER;
            info3.war_of_ore.get_rank = rankinfo;
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_C2SMsgActProto, info3, ENetSession.ENS_C2S);

            TopUI topui = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>();
            // The top bar's back button is routed to CloseOnClick, and Close removes it again with
            // UnRegisterBackEvent.
            topui.RegisterBackEvent(CloseOnClick, StrTable.getStr(100443), new List<PublicEnum.MoneyType>() 
                                      { PublicEnum.MoneyType.MT_RedDiamond,PublicEnum.MoneyType.MT_BlueDiamond,PublicEnum.MoneyType.MT_UNIONBI,PublicEnum.MoneyType.MT_JinBi});
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mChengYuanGongXian).gameObject
                     , ButtonCustom.EType.Click, new UIEventListener.VoidDelegate[] { GongXianPaiMingClick }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mTuXi).gameObject
                    , ButtonCustom.EType.Click, new UIEventListener.VoidDelegate[] { TuXiClick }, null, null, false);
            // Each configured time has three characters removed, starting four from the end. For
            // example, "20:00:00" (length 8) loses indices 4 to 6 and becomes "20:00". A value
            // shorter than four characters makes Remove throw.
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mHuoDongTime).text = string.Format(StrTable.getStr(101107), Singleton<WarOfOreCfg>.GetSingleton().TuXiStartTime.Remove(Singleton<WarOfOreCfg>.GetSingleton().TuXiStartTime.Length - 4, 3)
                , Singleton<WarOfOreCfg>.GetSingleton().TuXiEndTime.Remove(Singleton<WarOfOreCfg>.GetSingleton().TuXiEndTime.Length - 4, 3));
            // Event registration comes last in Open, after every binding and label is in place.
            RegistNonPersistenEvent();
            Singleton<UISoundManager>.GetSingleton().StopUISound("UISounds/UIS_037", UISoundManager.UISoundType._continue);
            OpenPost();
        }

        void BaoDianClick(GameObject go)
        {
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BaoDianCommonUI>().Open("TuXi", "PlayingInstrution");
        }
        
        void CloseOnClick(GameObject go)
        {
            Close();
        }
        
        /// <summary>
        /// Does nothing unless the window is open, so repeated calls are harmless. The teardown
        /// order mirrors Open: restore the hidden UIs, stop listening, drop per-open state, destroy
        /// the window, then release the back button.
        /// </summary>
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                Singleton<UIManager>.GetSingleton().RestoreHideAll();
                UnRegistNonPersistenEvent();
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().UnRegisterBackEvent();
                mState = UIModulesState.close;
                ClosePost();
            }
        }
             
        //事件处理  
        //事件托管
        bool OnEvent(Event evt)
        {
            EEventName name = evt.GetName();
            switch (name)
            {
                case EEventName.EN_Battle_ActProto:
                    {
                        // Handles only war-of-ore messages. Each part (area data, activity data,
                        // player rank) is handled independently when present.
                        MsgActProtos info = evt.GetParam("info") as MsgActProtos;
                        if (info.act_type == eActType.AT_WAR_OF_ORE)
                        {
                            if (info.war_of_ore != null)
                            {
                                if (info.war_of_ore.area_data != null)
                                {
                                    // A WOOS_READY state only posts a short prompt. The union list
                                    // is still scanned afterwards.
                                    if (info.war_of_ore.area_data.state == WarOfOreState.WOOS_READY)
                                    {
                                        Event evt1 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                                        evt1.AddParam("MSG", StrTable.getStr(101108));
                                        Singleton<EventManager>.GetSingleton().PostEvent(evt1);
                                    }
                                    // Picks the union whose guid equals the player's union ID.
                                    // mMyUnionInfo is set before refresh runs, because refresh
                                    // reads its restore_time. If no union matches, nothing on the
                                    // panel changes.
                                    for (int i = 0; i < info.war_of_ore.area_data.union.Count; i++)
                                    {
                                        if (info.war_of_ore.area_data.union[i].guid == PlayState.mainPlayer.Attribute.mUnionID)
                                        {
                                            mNonPersistenLogicMember.mMyUnionInfo = info.war_of_ore.area_data.union[i];
                                            refresh(mNonPersistenLogicMember.mMyUnionInfo);
                                        }
                                    }
                                }

                                if (info.war_of_ore.act_data != null)
                                {
                                    if (info.war_of_ore.act_data.tx_info != null)
                                    {
                                        // Stores the used raid count so TuXiClick can compare it
                                        // with the maximum later.
                                        mNonPersistenLogicMember.mTuXiCount = info.war_of_ore.act_data.tx_info.count;
                                        int vipBonus = Singleton<VipManager>.GetSingleton().GetVIPCfg(PlayState.mainPlayer.Attribute.mVIPLevel).SuddenStrike;
                                        // Shows the remaining raids, which is the base count plus
                                        // the VIP SuddenStrike bonus minus the used count. For
                                        // example, with a base of 3, a bonus of 2 and 1 used,
                                        // refreshTXCount(4) shows "4 /5".
                                        refreshTXCount(Singleton<WarOfOreCfg>.GetSingleton().NotZKWJTuXiCount + vipBonus - mNonPersistenLogicMember.mTuXiCount);
                                    }
                                }

                                // A rank reply with no items does not replace the stored list, so
                                // an earlier list stays in use.
                                if (info.war_of_ore.player_rank != null && info.war_of_ore.player_rank.items != null && info.war_of_ore.player_rank.items.Count > 0)
                                {
                                    mPersistenLogicMember.mPlayerRankList = info.war_of_ore.player_rank;
                                }

                                // The reward label is updated only when a rank reply arrived, a
                                // list is stored and self_rank is non-zero. A zero self_rank
                                // leaves the label as it is.
                                if (info.war_of_ore.player_rank != null)
                                {
                                    if (mPersistenLogicMember.mPlayerRankList != null)
                                    {
                                        if (mPersistenLogicMember.mPlayerRankList.self_rank != 0)
                                        {
                                            refreshGeReJL(mPersistenLogicMember.mPlayerRankList.self_rank);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    break;
            }
            return false;
        }

        /// <summary>
        /// Fills every ore label from one union entry. It uses the level config for the union's ore
        /// level and the reward tier reached by the net ore. It relies on mUI2DBase and
        /// mMyUnionInfo being set.
        /// </summary>
        public void refresh(NetProto.MsgOreUnion info)
        {
            // Net ore is mined plus raid ore minus lost ore, floored at 0. For example, 500 + 200
            // - 800 gives -100, so 0 is used.
            float netOre = info.mine_ore + info.tuxi_ore - info.lost_ore >= 0 ? info.mine_ore + info.tuxi_ore - info.lost_ore : 0;
            WarOfOreLevelCfg levelCfg = Singleton<WarOfOreLevelCfgMgr>.GetSingleton().GetByLevel(info.ore_level);
            // Looks up the reward tier for the truncated net ore, capped by the level's
            // MaxJiangLiLevel. Its MonJingShu and NextMonJingShu bound the current tier.
            WarOfOreHongLi hongLi = Singleton<WarOfOreCfg>.GetSingleton().GetHongLiByNumber((int)netOre, levelCfg.MaxJiangLiLevel);
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mXiaoLv).text = string.Format(StrTable.getStr(101438), info.restore);
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mJinRiCaiJi).text = info.mine_ore.ToString();
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mTuXiShouYi).text = info.tuxi_ore.ToString();
            if (info.lost_ore != 0)
            {
                mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mShunShi).text = info.lost_ore.ToString();
            }
            else
            {
                mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mShunShi).text = info.lost_ore.ToString();
            }
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mLeftLevel).text = "Lv." + hongLi.Level;
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mLeftCount).text = hongLi.MonJingShu.ToString();
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mRightLevel).text = "Lv." + hongLi.NextLevel;
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mRightCount).text = hongLi.NextMonJingShu.ToString();

            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mKuangShiZongLiang).text = StrTable.getStr(101109) + netOre.ToString();
            // The progress is the position inside the current tier, and only the upper bound is
            // clamped. For example, with net ore 150 and tier bounds 100 and 200, (150 - 100) /
            // (200 - 100) gives 0.5. Net ore at 260 gives 1.6, which is shown as 1.
            mUI2DBase.GetComponent<UISlider>(mUI2DBase.GameObject.transform, mKuangShiJinDu).value = ((netOre - hongLi.MonJingShu) / (hongLi.NextMonJingShu - (float)hongLi.MonJingShu)) > 1.0f ? 1 : (netOre - hongLi.MonJingShu) / (hongLi.NextMonJingShu - (float)hongLi.MonJingShu);
            // The bonus is the base value times (1 + (level - 1) × coefficient). For example, a
            // base of 100, a coefficient of 0.1 and level 3 give 100 × 1.2 = 120.
            float hongLiBonus = Singleton<WarOfOreCfg>.GetSingleton().FuWenJingHuaJiChuZhi * (1 + (hongLi.Level - 1) * Singleton<WarOfOreCfg>.GetSingleton().FuWenJingHuaXiShu);
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mHongLiJL).text = hongLiBonus.ToString();
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mZuiDaJLDengJi).text = "Lv." + levelCfg.MaxJiangLiLevel;
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mYouXiangTiShi).text = string.Format(StrTable.getStr(101110), Singleton<WarOfOreCfg>.GetSingleton().TuXiJiangLiTime.Remove(Singleton<WarOfOreCfg>.GetSingleton().TuXiJiangLiTime.Length - 4, 3));

            // Current Unix time in seconds, measured from the UTC epoch, for comparison with the
            // server's restore_time.
            System.TimeSpan timeSpan = System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
            
            // The number of seconds left until restore_time. It is negative once that time has
            // passed.
            int margin = (int)mNonPersistenLogicMember.mMyUnionInfo.restore_time - (int)(timeSpan.TotalSeconds);

            // The restore countdown label is written and shown only when more than 80 seconds
            // remain. Otherwise the label is left unchanged.
            if (margin > 80)
            {
                // Splits the seconds into hours, minutes and seconds. For example, 3725 gives h=1,
                // m=2, s=5, which selects the hours-minutes-seconds format.
                int h = margin / 3600;
                int m = (margin - h * 3600) / 60;
                int s = margin - h * 3600 - m * 60;
                // More than 24 hours shows whole days (h / 24). Exactly 24 hours falls through to
                // the hours format.
                if (h > 24)
                {
                    mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mHuiFu).text = string.Format(StrTable.getStr(101111), h / 24);
                }
                else if (h != 0)
                {
                    mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mHuiFu).text = string.Format(StrTable.getStr(101112), h, m, s);
                }
                else if (m != 0)
                {
                    mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mHuiFu).text = string.Format(StrTable.getStr(101113), m, s);
                }
                else
                {
                    mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mHuiFu).text = string.Format(StrTable.getStr(101114), s);
                }
                mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mHuiFu).gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Writes the label as "count /max", where max is the base raid count plus the VIP
        /// SuddenStrike bonus. The caller passes the remaining count, not the used one.
        /// </summary>
        public void refreshTXCount(int count)
        {
            int vipBonus = Singleton<VipManager>.GetSingleton().GetVIPCfg(PlayState.mainPlayer.Attribute.mVIPLevel).SuddenStrike;
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mTuXiCount).text = count.ToString() + " /" + (Singleton<WarOfOreCfg>.GetSingleton().NotZKWJTuXiCount + vipBonus).ToString();
        }

        /// <summary>
        /// Scans the stored rank items for the entry whose rank equals myrank and shows its count.
        /// If several items match, the last one wins. If none match, the label is unchanged.
        /// </summary>
        public void refreshGeReJL(int myrank)
        {
            for (int i = 0; i < mPersistenLogicMember.mPlayerRankList.items.Count; i++)
            {
                if (myrank == mPersistenLogicMember.mPlayerRankList.items[i].rank)
                {
                    mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mGeRenJL).text = mPersistenLogicMember.mPlayerRankList.items[i].count.ToString();
                }
            }
        }
        
        /// <summary>
        /// Raiding is allowed only inside today's window. startText pads the date parts and endText
        /// does not. DateTime.Parse accepts both, using the current culture.
        /// </summary>
        public void TuXiClick(GameObject obj)
        {
            // Tells the guide which button was pressed, using its instance ID, before any checks
            // run.
            GuideUI.Instance().GuideEnd(obj.GetInstanceID());
            System.DateTime moment = CommonUtils.TimeNow;
            string startText = moment.Year.ToString("d4") + "-" + moment.Month.ToString("d2") + "-" + moment.Day.ToString("d2") + " " + Singleton<WarOfOreCfg>.GetSingleton().TuXiStartTime;
            string endText = moment.Year.ToString() + "-" + moment.Month.ToString() + "-" + moment.Day.ToString() + " " + Singleton<WarOfOreCfg>.GetSingleton().TuXiEndTime;
            System.DateTime startTime = System.DateTime.Parse(startText);
            System.DateTime endTime = System.DateTime.Parse(endText);
            // Both bounds are strict, so a click at exactly the start or end time counts as
            // outside the window.
            if (startTime < CommonUtils.TimeNow && CommonUtils.TimeNow < endTime)
            {
                // Inside the window this asks the module manager for this screen type and opens
                // it. Open returns at once if that instance is already open.
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionKuangChang>().Open();
            }
            else
            {
                Event evt1 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt1.AddParam("MSG", StrTable.getStr(101115));
                Singleton<EventManager>.GetSingleton().PostEvent(evt1);
                return;
            }
            // The raid cap is the VIP SuddenStrike bonus plus the base count. The raid list opens
            // only while the stored used count is below it.
            int maxTuXiCount = Singleton<VipManager>.GetSingleton().GetVIPCfg(PlayState.mainPlayer.Attribute.mVIPLevel).SuddenStrike + Singleton<WarOfOreCfg>.GetSingleton().NotZKWJTuXiCount;
            // mTuXiCount is read from per-open state, so this check needs this instance to be
            // open.
            if (mNonPersistenLogicMember.mTuXiCount < maxTuXiCount)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionTuXiList>().Open();
            }
            else
            {
                Event evt1 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt1.AddParam("MSG", StrTable.getStr(101116));
                Singleton<EventManager>.GetSingleton().PostEvent(evt1);
            }
        }

        /// <summary>
        /// Uses the same time-window check as TuXiClick. Inside the window it opens the
        /// contribution ranking; otherwise it shows the same prompt.
        /// </summary>
        public void GongXianPaiMingClick(GameObject obj)
        {
            System.DateTime moment = CommonUtils.TimeNow;
            string startText = moment.Year.ToString("d4") + "-" + moment.Month.ToString("d2") + "-" + moment.Day.ToString("d2") + " " + Singleton<WarOfOreCfg>.GetSingleton().TuXiStartTime;
            string endText = moment.Year.ToString() + "-" + moment.Month.ToString() + "-" + moment.Day.ToString() + " " + Singleton<WarOfOreCfg>.GetSingleton().TuXiEndTime;
            System.DateTime startTime = System.DateTime.Parse(startText);
            System.DateTime endTime = System.DateTime.Parse(endText);
            if (startTime < CommonUtils.TimeNow && CommonUtils.TimeNow < endTime)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionCaiKuangPaiHang>().Open();
            }
            else
            {
                Event evt1 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt1.AddParam("MSG", StrTable.getStr(101115));
                Singleton<EventManager>.GetSingleton().PostEvent(evt1);
            }
        }

        public override void Update(float deltaTime)
        {

        }
    }
}
