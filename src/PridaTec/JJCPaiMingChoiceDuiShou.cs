/*
 * Shows the offline arena opponent picker. At the top are the player's offline attack formation
 * and its total battle power; below are server-supplied opponents, each with view and challenge
 * buttons. Open draws the formation, binds the fixed buttons and sends a REFRESH_TARGET request.
 * OnEvent receives the reply, sorts the targets by score and has refreshUI fill the Bottom slots.
 * When the formation editor closes, EN_UI_BuZhen_Close redraws the formation with the same steps
 * Open uses. The opponent buttons find their target by parsing the parent object's name as an
 * index into the sorted list, so slot names and list order must agree.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ProtoBuf;
namespace PridaTec
{
    /// <summary>
    /// Init and UnInit bracket the module's life. Open and Close bracket one display, and the
    /// per-display events are registered only between them.
    /// </summary>
    class JJCPaiMingChoiceDuiShou : BaseUI
    {
        /// <summary>
        /// 类名.
        /// </summary>
        string mUIName = "JJCPaiMingDuiShou";
        /// <summary>
        /// 战斗力数字.
        /// </summary>
        string mZhanLi = "ZhanLi";
        /// <summary>
        /// 关闭按钮.
        /// </summary>
        string mClose = "CloseButton";

        //playerEmBattle
        string PlayerEmBattleHeadInfo = "Info/{0}/Icon";
        /// <summary>
        /// The {0} in these Info paths is the formation slot index minus one, so mEmWuJiang[1] is
        /// drawn in Info/0.
        /// </summary>
        string PlayerEmBattlePinZhi = "Info/{0}/DiKuang";
        string PlayerEmBattleNull = "Info/{0}/Null";
        /// <summary>
        /// This label shows the hero's star count.
        /// </summary>
        string PlayerWuJiangXunJi = "Info/{0}/Level";

        /// <summary>
        /// 调整阵容按钮
        /// </summary>
        string mChangeZhenRong = "ChangeZhenRong";
        /// <summary>
        /// 更换对手按钮
        /// </summary>
        string mChangeDuiShou = "ShuaXinDuiShou";


        /// <summary>
        /// 详细信息对象.
        /// </summary>
        string mBottom = "Bottom";
        /// <summary>
        /// Bottom/{0} paths take the opponent's index in the sorted target list. ChanKanClick and
        /// TiaoZhanClick parse the same index back from the button's parent name.
        /// </summary>
        string Name = "Bottom/{0}/Name";
        string PinZhi = "Bottom/{0}/DiKuang";
        string Icon = "Bottom/{0}/Icon";
        string Level = "Bottom/{0}/Level";
        string ZhanLi = "Bottom/{0}/ZhanLi";
        /// <summary>
        /// Score label for each opponent.
        /// </summary>
        string JiFen = "Bottom/{0}/JigFen";
        string ChaKan = "Bottom/{0}/ChaKan";
        string TiaoZhan = "Bottom/{0}/TiaoZhan";
        /// <summary>
        /// Challenge ticket count label; refreshUI sets it to 0 while free offline challenges
        /// remain.
        /// </summary>
        string mMenPiao = "Bottom/{0}/TiaoZhan/Count";


        /// <summary>
        /// NonPersistentData
        /// </summary>
        class NonPersistenLogicMember
        {
            /// <summary>
            /// Opponents from the last REFRESH_TARGET reply, sorted by descending score; null until
            /// that reply arrives.
            /// </summary>
            public List<NetProto.MsgRankItem> info;
            /// <summary>
            /// Holds nothing that needs releasing.
            /// </summary>
            public void Destory()
            {

            }
        }
        /// <summary>
        /// PersistentData
        /// </summary>
        class PersistenLogicMember
        {

        };

        /// <summary>
        /// NonPersistentData
        /// </summary>
        NonPersistenLogicMember mNonPersistenLogicMember;
        /// <summary>
        /// PersistentData
        /// </summary>
        PersistenLogicMember mPersistenLogicMember;

        /// <summary>
        /// EventReceiver.
        /// </summary>
        EventReceiver mEventReceiver;

        /// <summary>
        /// 注册临时数据事件.
        /// </summary>
        void RegistNonPersistenEvent()
        {
            // Registered in Open and removed in Close, so these events reach OnEvent only between
            // the two.
            mEventReceiver.RegisterEvent(EEventName.EN_UI_BuZhen_Close);

            mEventReceiver.RegisterEvent(EEventName.EN_Battle_ActProto);
        }

        /// <summary>
        /// 反注册临时数据事件.
        /// </summary>
        void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_UI_BuZhen_Close);

            mEventReceiver.UnregisterEvent(EEventName.EN_Battle_ActProto);
        }

        /// <summary>
        /// 注册持久数据事件.
        /// </summary>
        void RegistPersistenEvent()
        {

        }

        /// <summary>
        /// 反注册持久数据事件.
        /// </summary>
        void UnRegistPersistenEvent()
        {

        }

        /// <summary>
        /// 初始化.
        /// </summary>
        public override void Init()
        {
            // Creates the persistent holder and the receiver; Open registers events on this
            // receiver, so Init must run first.
            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(OnEvent);
            RegistPersistenEvent();
            mState = UIModulesState.init;
        }


        /// <summary>
        /// UnInit
        /// </summary>              
        public override void UnInit()
        {
            // Drops the receiver, so Open needs a new Init before it can register events again.
            UnRegistPersistenEvent();
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// 打开.
        /// </summary>
        public void Open()
        {
            // Re-opening while open is ignored.
            if (mState == UIModulesState.open)
            {
                return;
            }

            // Fresh holder; info stays null until the server reply arrives.
            mNonPersistenLogicMember = new NonPersistenLogicMember();

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1920, UI2DBase.IntractiveWhitSceneType.Default);
            mUI2DBase.Show();
            mState = UIModulesState.open;

            // Shows the total battle power of the offline attack formation.
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mZhanLi).text = CommonUtils.GetTotalBattleEfftByType(NetProto.eFormationType.FORMATION_TYPE_ARENA_OFFLINE_ATK).ToString();

            //生成布阵本地武将头像
            EmBattleInfo tempEmBattleInfo = PlayState.mainPlayer.GetEmBattle(NetProto.eFormationType.FORMATION_TYPE_ARENA_OFFLINE_ATK);
            // Slot 0 of mEmWuJiang is skipped, and slot i is drawn in Info/{i-1}. Example: a
            // length of 6 fills Info/0 through Info/4.
            for (int i = 1; i < tempEmBattleInfo.mEmWuJiang.Length; ++i)
            {
                WuJiangPropertyCfg tempWuJiangPropertyCfg = null;

                // The slot value is cast to uint for the config lookup; a null config means the
                // slot is drawn as empty.
                tempWuJiangPropertyCfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)tempEmBattleInfo.mEmWuJiang[i]);
                UISprite tempHeadBig = null;
                UISprite tempPingZhiKuang = null;

                tempHeadBig = mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, string.Format(PlayerEmBattleHeadInfo, i - 1));
                tempPingZhiKuang = mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, string.Format(PlayerEmBattlePinZhi, i - 1));
                if (tempWuJiangPropertyCfg != null)
                {
                    //PlayerEmBattle
                    mUI2DBase.GameObject.transform.FindChild(string.Format(PlayerEmBattleHeadInfo, i - 1)).gameObject.SetActive(true);
                    mUI2DBase.GameObject.transform.FindChild(string.Format(PlayerWuJiangXunJi, i + -1)).gameObject.SetActive(true);
                    mUI2DBase.GameObject.transform.FindChild(string.Format(PlayerEmBattleNull, i - 1)).gameObject.SetActive(false);

                    WuJiangInfo tempWujiangInfo = PlayState.mainPlayer.GetWuJiangDataByID(tempEmBattleInfo.mEmWuJiang[i]);
                    // Expects the player to own a hero with this id whenever its config exists,
                    // because the star count comes from the player's own data.
                    mUI2DBase.GameObject.transform.FindChild(string.Format(PlayerWuJiangXunJi, i - 1)).GetComponent<UILabel>().text = tempWujiangInfo.Stars.ToString();

                    CommonUtils.SetIcon(tempHeadBig, tempWuJiangPropertyCfg.uBigHeadAtalsName, tempWuJiangPropertyCfg.uBigHeadSpriteName);
                    CommonUtils.SetGoodsQualityIcon(tempPingZhiKuang, (uint)tempWuJiangPropertyCfg.mPinZhi);
                }
                else
                {
                    // Empty slot: hides the head and level, shows the Null marker and gives the
                    // frame a fixed sprite.
                    mUI2DBase.GameObject.transform.FindChild(string.Format(PlayerEmBattleHeadInfo, i - 1)).gameObject.SetActive(false);
                    mUI2DBase.GameObject.transform.FindChild(string.Format(PlayerWuJiangXunJi, i - 1)).gameObject.SetActive(false);
                    mUI2DBase.GameObject.transform.FindChild(string.Format(PlayerEmBattleNull, i - 1)).gameObject.SetActive(true);
                    CommonUtils.SetIcon(tempPingZhiKuang, "JiChuTuBiao", "TY_pinzhikuang06");
                }
            }


            //按钮绑定
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mChangeDuiShou).gameObject, 1, new UIEventListener.VoidDelegate[] { ShuaXinDuiShouClick });
            // The fixed buttons are bound once per Open.
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mChangeZhenRong).gameObject, 1, new UIEventListener.VoidDelegate[] { ZhenRongClick });
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mClose).gameObject, 1, new UIEventListener.VoidDelegate[] { CloseClick });

            // Requests a new opponent list; the reply is handled in OnEvent, not here.
            NetProto.MsgActProtos tmpAct = new NetProto.MsgActProtos();
            tmpAct.act_type = NetProto.eActType.AT_OFFLINE_ARENA;
            tmpAct.offline_arena = new NetProto.MsgOfflineArena();
            tmpAct.offline_arena.sub_proto = NetProto.MsgOfflineArena.eSubProtoID.REFRESH_TARGET;
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_C2SMsgActProto, tmpAct);
			
			// Events are registered after the UI and holder exist, so OnEvent finds both when a
			// reply is handled.
			RegistNonPersistenEvent();
            OpenPost();
        }

        /// <summary>
        /// 关闭.
        /// </summary>
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                // Events are removed first, so none is handled after the holder and UI below are
                // released.
                UnRegistNonPersistenEvent();
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;

                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;

                mState = UIModulesState.close;
                ClosePost();
            }
        }

        /// <summary>
        /// 处理事件.
        /// </summary>
        /// <param name="evt"></param>        
        bool OnEvent(Event evt)
        {
            // This handler always returns false.
            EEventName eName = evt.GetName();
            if(eName == EEventName.EN_Battle_ActProto)
            {
                NetProto.MsgActProtos actMsg = evt.GetParam("info") as NetProto.MsgActProtos;
                if((actMsg != null) && (actMsg.act_type == NetProto.eActType.AT_OFFLINE_ARENA))
                {
                    // A reply without targets is ignored, and the previous list stays.
                    if ((actMsg.offline_arena.sub_proto == NetProto.MsgOfflineArena.eSubProtoID.REFRESH_TARGET) && (actMsg.offline_arena.targets != null))
                    {
                        // info refers to the message's own list, which the sort below reorders in
                        // place.
                        mNonPersistenLogicMember.info = actMsg.offline_arena.targets;
                        // Higher score comes first. List.Sort is not stable, so targets with equal
                        // scores may land in any order, and each Bottom slot index follows this
                        // order. Example: scores 120, 300 and 200 become 300, 200 and 120 in slots
                        // 0, 1 and 2.
                        mNonPersistenLogicMember.info.Sort(delegate (NetProto.MsgRankItem a, NetProto.MsgRankItem b)
                        {
                            if (a.score > b.score)
                            {
                                return -1;
                            }
                            else if (a.score < b.score)
                            {
                                return 1;
                            }
                            return 0;
                        });
                        // Redraws every opponent slot for the new list.
                        refreshUI();
                    }
                }
            }

            // Fires when the formation editor opened from ZhenRongClick closes. Power and heads
            // are redrawn with the same steps as in Open, so a change to one copy should be made
            // in both.
            if(eName == EEventName.EN_UI_BuZhen_Close)
            {
                mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mZhanLi).text = CommonUtils.GetTotalBattleEfftByType(NetProto.eFormationType.FORMATION_TYPE_ARENA_OFFLINE_ATK).ToString();

                //生成布阵本地武将头像
                EmBattleInfo tempEmBattleInfo = PlayState.mainPlayer.GetEmBattle(NetProto.eFormationType.FORMATION_TYPE_ARENA_OFFLINE_ATK);
                for (int i = 1; i < tempEmBattleInfo.mEmWuJiang.Length; ++i)
                {
                    WuJiangPropertyCfg tempWuJiangPropertyCfg = null;

                    tempWuJiangPropertyCfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)tempEmBattleInfo.mEmWuJiang[i]);
                    UISprite tempHeadBig = null;
                    UISprite tempPingZhiKuang = null;

                    tempHeadBig = mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, string.Format(PlayerEmBattleHeadInfo, i - 1));
                    tempPingZhiKuang = mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, string.Format(PlayerEmBattlePinZhi, i - 1));
                    if (tempWuJiangPropertyCfg != null)
                    {
                        //PlayerEmBattle
                        mUI2DBase.GameObject.transform.FindChild(string.Format(PlayerEmBattleHeadInfo, i - 1)).gameObject.SetActive(true);
                        mUI2DBase.GameObject.transform.FindChild(string.Format(PlayerWuJiangXunJi, i + -1)).gameObject.SetActive(true);
                        mUI2DBase.GameObject.transform.FindChild(string.Format(PlayerEmBattleNull, i - 1)).gameObject.SetActive(false);

                        WuJiangInfo tempWujiangInfo = PlayState.mainPlayer.GetWuJiangDataByID(tempEmBattleInfo.mEmWuJiang[i]);
                        mUI2DBase.GameObject.transform.FindChild(string.Format(PlayerWuJiangXunJi, i - 1)).GetComponent<UILabel>().text = tempWujiangInfo.Stars.ToString();

                        CommonUtils.SetIcon(tempHeadBig, tempWuJiangPropertyCfg.uBigHeadAtalsName, tempWuJiangPropertyCfg.uBigHeadSpriteName);
                        CommonUtils.SetGoodsQualityIcon(tempPingZhiKuang, (uint)tempWuJiangPropertyCfg.mPinZhi);
                    }
                    else
                    {
                        mUI2DBase.GameObject.transform.FindChild(string.Format(PlayerEmBattleHeadInfo, i - 1)).gameObject.SetActive(false);
                        mUI2DBase.GameObject.transform.FindChild(string.Format(PlayerWuJiangXunJi, i - 1)).gameObject.SetActive(false);
                        mUI2DBase.GameObject.transform.FindChild(string.Format(PlayerEmBattleNull, i - 1)).gameObject.SetActive(true);
                        CommonUtils.SetIcon(tempPingZhiKuang, "JiChuTuBiao", "TY_pinzhikuang06");
                    }
                }
            }

            return false;
        }

        ///更新对手详情
        public void refreshUI()
        {
            // One Bottom/{i} slot per target, so the UI needs at least as many slots as the server
            // sends. Slots beyond info.Count keep their previous contents.
            for (int i = 0; i < mNonPersistenLogicMember.info.Count; i++)
            {
                WuJiangPropertyCfg tempWuJiangPropertyCfg = null;

                // Each target's res_id is expected to have a hero config; its big head art becomes
                // the opponent's icon.
                tempWuJiangPropertyCfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)mNonPersistenLogicMember.info[i].res_id);

                CommonUtils.SetIcon(mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, string.Format(Icon, i)), tempWuJiangPropertyCfg.uBigHeadAtalsName, tempWuJiangPropertyCfg.uBigHeadSpriteName);
                mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, string.Format(Name, i)).text = mNonPersistenLogicMember.info[i].name;
                mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, string.Format(Level, i)).text = mNonPersistenLogicMember.info[i].level.ToString();
                // The target's count field goes into the ZhanLi label.
                mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, string.Format(ZhanLi, i)).text = mNonPersistenLogicMember.info[i].count.ToString();
                mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, string.Format(JiFen, i)).text = mNonPersistenLogicMember.info[i].score.ToString();

                // With free offline challenges left, the ticket label shows 0; otherwise it keeps
                // what the prefab or an earlier refresh put there.
                if (PlayState.mainPlayer.mCompleteMember.mArenaInfo.mLiXianJJCFree > 0)
                {
                    mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, string.Format(mMenPiao, i)).text = "0";
                }
                // View and challenge buttons are bound again on every refresh.
                Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(ChaKan, i)).gameObject, 1, new UIEventListener.VoidDelegate[] { ChanKanClick });
                Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(TiaoZhan, i)).gameObject, 1, new UIEventListener.VoidDelegate[] { TiaoZhanClick });
            }

            // The Bottom section is made visible only after a list has been drawn.
            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBottom).gameObject.SetActive(true);

        }

        /// <summary>
        /// 查看对手具体信息
        /// </summary>
        /// <param name="go"></param>
        public void ChanKanClick(GameObject go)
        {
            //显示详细信息
            int guid = (int)mNonPersistenLogicMember.info[int.Parse(go.transform.parent.name)].guid;
            // The target is found by parsing the button parent's name (2 for Bottom/2/ChaKan) as
            // an index into the sorted info list, and int.Parse throws on a non-numeric name. The
            // guid, cast to int, is sent as the key of a MsgKeyValue whose value is 15.
            NetProto.MsgKeyValue tempMsg = new NetProto.MsgKeyValue();
            tempMsg.key = guid;
            tempMsg.value = 15;
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_C2SMsgGetFriendInfo, tempMsg);
        }

        /// <summary>
        /// 挑战这位对手
        /// </summary>
        /// <param name="go"></param>
        public void TiaoZhanClick(GameObject go)
        {
            // Both offline formations must give a non-zero first index, with defense checked
            // before attack. Otherwise a short prompt from the string table is posted and nothing
            // is sent.
            if (PlayState.mainPlayer.GetFirstWuJingIndex(NetProto.eFormationType.FORAMTION_TYPE_ARENA_OFFLINE_DEF) == 0)
            {
                Event tempEvt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                tempEvt.AddParam("MSG", StrTable.getStr(101411u, "Code.txt"));
                Singleton<EventManager>.GetSingleton().PostEvent(tempEvt);
                return;
            }
            if (PlayState.mainPlayer.GetFirstWuJingIndex(NetProto.eFormationType.FORMATION_TYPE_ARENA_OFFLINE_ATK) == 0)
            {
                Event tempEvt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                tempEvt.AddParam("MSG", StrTable.getStr(101412u, "Code.txt"));
                Singleton<EventManager>.GetSingleton().PostEvent(tempEvt);
                return;
            }
            // Same parent-name index lookup as ChanKanClick; the guid is sent as the enter
            // request's param.
            int guid = (int)mNonPersistenLogicMember.info[int.Parse(go.transform.parent.name)].guid;
            NetProto.MsgReqEnterAct tempMsg = new NetProto.MsgReqEnterAct();
            tempMsg.act_type = NetProto.eActType.AT_OFFLINE_ARENA;
            tempMsg.param = guid;
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_C2RMsgReqEnterAct, tempMsg);
        }

        /// <summary>
        /// 更换对手按钮
        /// </summary>
        /// <param name="go"></param>
        public void ShuaXinDuiShouClick(GameObject go)
        {
            // Sends the same REFRESH_TARGET request as Open; OnEvent replaces info when the reply
            // comes.
            NetProto.MsgActProtos tmpAct = new NetProto.MsgActProtos();
            tmpAct.act_type = NetProto.eActType.AT_OFFLINE_ARENA;
            tmpAct.offline_arena = new NetProto.MsgOfflineArena();
            tmpAct.offline_arena.sub_proto = NetProto.MsgOfflineArena.eSubProtoID.REFRESH_TARGET;
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_C2SMsgActProto, tmpAct);
        }

        /// <summary>
        /// 调整阵容按钮
        /// </summary>
        /// <param name="go"></param>
        public void ZhenRongClick(GameObject go)
        {
            // Ends the guide step for this button, then opens the formation editor for the offline
            // attack formation; its close event redraws the top section.
            GuideUI.Instance().GuideEnd(go.GetInstanceID());
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BuZhenUI>().Open(NetProto.eFormationType.FORMATION_TYPE_ARENA_OFFLINE_ATK);
        }

        /// <summary>
        /// 关闭按钮
        /// </summary>
        /// <param name="go"></param>
        public void CloseClick(GameObject go)
        {
            // Goes through Close, which does nothing unless the panel is open.
            Close();
        }


        /// <summary>
        /// 更新.
        /// </summary>        
        public override void Update(float deltaTime)
        {

        }

        /// <summary>
        /// Also closes the whole panel.
        /// </summary>
        public void OnHideXiangXi(GameObject go)
        {
            Close();
        }

    }
}
