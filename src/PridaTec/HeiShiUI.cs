/*
 * Runs a draw screen that shows a prize pool total, preview goods, the player's lottery ticket
 * digits and the cost of a single draw and a ten-draw, and sends draw requests to the server. Open
 * builds the UI, binds the buttons, reads prices from DrawBaoXiangCfgMgr and fills the display
 * from PlayState.mainPlayer's drawRewardinfo. Replies arrive as game events, which OnEvent turns
 * into refreshes or follow-up screens. Update redraws a countdown to a configured time on every
 * tick. Close must undo what Open set up: HideAll, the red point, the TopUI back action and the
 * event registrations.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using NetProto;
using ProtoBuf;

namespace PridaTec
{
    public class HeiShiUI : BaseUI
    {
        #region 成员变量

        //UI动态下发的资源名称
        private string mUIName = "HeiShiUI";

        //非持续性逻辑数据
        private NonPersistenLogicMember mNonPersistenLogicMember = null;

        //持续性逻辑数据
        private PersistenLogicMember mPersistenLogicMember = null;

        //事件接收器，作为Manager接收游戏事件
        private EventReceiver mEventReceiver = null;

        #endregion

        #region 成员类型

        /// <summary>
        /// Per-open data that Open creates and Close releases; Destory must run before the
        /// reference is dropped, so that the AnyItemInfo objects it owns go back to
        /// AnyItemInfoManager.
        /// </summary>
        private class NonPersistenLogicMember
        {
            public List<int> LotteryTickets = new List<int>();
            public List<int> LotteryTicketsNum = new List<int>();
            public int ZSFreeDrawCount = 0;
            public int RewardsPoolTotalZuanShi = 0;
            /// <summary>
            /// Open replaces this with the config's hShowGoodsID array, so the length of that
            /// array, not 4, sets how many preview slots get filled.
            /// </summary>
            public string[] Goods = new string[4];
            /// <summary>
            /// Holds every AnyItemInfo created for the preview slots, so that Destory can delete
            /// each one.
            /// </summary>
            public List<AnyItemInfo> any = new List<AnyItemInfo>();
            /// <summary>
            /// Open overwrites this for each preview good, so after its loop it holds the config of
            /// the last one.
            /// </summary>
            public GoodsPropertyCfg goodscfg;
            /// <summary>
            /// Parsed from BaoXiangXinXi[1]; it is the single-draw price when
            /// drawRewardinfo.ZSFirstDraw is true, and ten times it is the ten-draw price.
            /// </summary>
            public int OnceDimonePrice = 0;
            /// <summary>
            /// Parsed from BaoXiangXinXi[2]; it is the single-draw price when ZSFirstDraw is false.
            /// </summary>
            public int FirstOnceDimonePrice = 0;
            /// <summary>
            /// Goods name taken from BaoXiangXinXi[0]; the owned count of this item decides whether
            /// a draw is paid with the item or with RMB.
            /// </summary>
            public string QuanStrName;
            /// <summary>
            /// Update parses this with the exact format "HH:mm" on every tick, so the configured
            /// value must have that form or the parse throws.
            /// </summary>
            public String mOpenTime = "";

            public void Destory()
            {
                for (Int32 i = 0; i < any.Count; i++)
                {
                    AnyItemInfoManager.GetSingleton().DeleteAnyItemInfo(any[i]);
                }
            }
        }

        private class PersistenLogicMember
        {
        }

        /// <summary>
        /// Paths of nodes under mUI2DBase; those with {0} are filled through string.Format, so slot
        /// 2 gives "Left/DangQianCaipiao/2/Label", and mMaybeCanGet with i + 1 gives "Left/1"
        /// upward.
        /// </summary>
        private String mCaiPiaoNumNow = "Left/DangQianCaipiao/{0}/Label";
        private String mCaiPiaoSprite = "Left/DangQianCaipiao/{0}";
        private String mMyCaiPiaoSum = "Left/CaiPiaoNum";
        private String mCheckCaiPiaoButton = "Left/CkeckAllCaiPiao";
        private String mMaybeCanGet = "Left/{0}";
        private String mBiDeTiShiLabel = "Right/BiDeTiShiLabel";
        private String mOnceButton = "Right/OnceButton";
        private String mOnceButtonLable = "Right/OnceButton/Label";
        private String mIconForCheck_once = "Right/IconForCheck_once";
        private String mIconForCheck_onceSum = "Right/IconForCheck_once/Num";
        private String mTenthButton = "Right/TenthButton";
        private String mIconForCheck_tenth = "Right/IconForCheck_tenth";
        private String mIconForCheck_tenthSum = "Right/IconForCheck_tenth/Num";
        private String mJiangChiSum = "Right/JiangChiSum";
        private String mYesterdayHuoJiang = "Right/YesterHuoJiang";
        private String mOpenTime = "Right/OpenTime/Label";
        /// <summary>
        /// Fallback atlas and sprite pairs: the Quan pair is used when QuanStrName has no
        /// GoodsPropertyCfg, and the Zuan pair whenever the cost shown is an RMB price or a free
        /// draw.
        /// </summary>
        private String mAlstNameQuan = "JiChuTuBiao3";
        private String mSpriteNameQuan = "ZBCJ_zhuangbeidaibi";
        private String mAlstNameZuan = "JiChuTuBiao2";
        private String mSpriteNameZuan = "TY_zuanshi";
        private String mTips = "Left/Tips";
        #endregion

        #region 接口实现

        /// <summary>
        /// These three events are registered at the end of Open and removed in Close, so OnEvent
        /// only receives them while the screen is open.
        /// </summary>
        private void RegistNonPersistenEvent()
        {
            this.mEventReceiver.RegisterEvent(EEventName.EN_CHOUBAOXIANG_UPDATE);
            this.mEventReceiver.RegisterEvent(EEventName.EN_OPENBAOXIANG_RET);
            this.mEventReceiver.RegisterEvent(EEventName.EN_MSGDRAWREWARDPLAYERINFO);
        }

        private void UnRegistNonPersistenEvent()
        {
            this.mEventReceiver.UnregisterEvent(EEventName.EN_CHOUBAOXIANG_UPDATE);
            this.mEventReceiver.UnregisterEvent(EEventName.EN_OPENBAOXIANG_RET);
            this.mEventReceiver.UnregisterEvent(EEventName.EN_MSGDRAWREWARDPLAYERINFO);
        }

        private void RegistPersistenEvent()
        {
        }

        private void UnRegistPersistenEvent()
        {
        }

        /// <summary>
        /// Creates the receiver that Open and Close register events on, so Init must run before
        /// Open.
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
            // After this, Init must run again before the next Open, because Open registers events
            // on mEventReceiver.
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }

        public void Open()
        {
            // A repeated Open would build a second UI and bind everything twice, so it returns at
            // once.
            if (mState == UIModulesState.open)
                return;

            mNonPersistenLogicMember = new NonPersistenLogicMember();

            mUI2DBase = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
            mUI2DBase.Show("");
            mState = UIModulesState.open;

            // The TopUI back action points at ExistOnClick, which calls Close; Close unregisters
            // it again.
            NewUIModulesManager.GetSingleton().GetUIModules<TopUI>().Open();
            NewUIModulesManager.GetSingleton().GetUIModules<TopUI>().RegisterBackEvent(ExistOnClick, StrTable.getStr((int)errorCode.CODENAME100591, "Code.txt"));
            // Hides the other 2D UIs while passing this one; Close reverses this with
            // RestoreHideAll, and the two calls must stay paired.
            UIManager.GetSingleton().HideAll(mUI2DBase);

            
            // Update reads this string on every tick, so it is fetched before RegistUpdate.
            mNonPersistenLogicMember.mOpenTime = LotteryTicketCfgMgr.GetSingleton().GetOpenTime();


            RegistUpdate();
            // Each button is bound through UIButtonDelayMgr with this UI as owner and the same
            // remaining arguments; only the target node and the handler differ.
            UIButtonDelayMgr.GetSingleton().Bind(this, CommonUtils.GetComponent<UISprite>(mUI2DBase, mOnceButton).gameObject, 9, new UIEventListener.VoidDelegate[] { mOnceButtonOnClick }, null, null, false);
            UIButtonDelayMgr.GetSingleton().Bind(this, CommonUtils.GetComponent<UISprite>(mUI2DBase, mTenthButton).gameObject, 9, new UIEventListener.VoidDelegate[] { mTenthButtonOnClick }, null, null, false);
            UIButtonDelayMgr.GetSingleton().Bind(this, CommonUtils.GetComponent<UISprite>(mUI2DBase, mCheckCaiPiaoButton).gameObject, 9, new UIEventListener.VoidDelegate[] { mCheckCaiPiaoOnClick }, null, null, false);
            UIButtonDelayMgr.GetSingleton().Bind(this, CommonUtils.GetComponent<UISprite>(mUI2DBase, mYesterdayHuoJiang).gameObject, 9, new UIEventListener.VoidDelegate[] { mYesterdayHuoJiangOnClick }, null, null, false);
            UIButtonDelayMgr.GetSingleton().Bind(this, CommonUtils.GetComponent<UISprite>(mUI2DBase, mTips).gameObject, 9, new UIEventListener.VoidDelegate[] { mTipsOnClick }, null, null, false);

            // The preview goods come from the config entry for the main player's current level.
            mNonPersistenLogicMember.Goods = DrawBaoXiangCfgMgr.GetSingleton().GetDrawBaoXiangcfg((int)PlayState.mainPlayer.Attribute.mLevel).hShowGoodsID;

            for (Int32 i = 0; i < mNonPersistenLogicMember.Goods.Length; i++)
            {
                mNonPersistenLogicMember.goodscfg = GoodsPropertyCfgMgr.GetSingleton().GetPropertyCfg(mNonPersistenLogicMember.Goods[i]);
                GameObject go = CommonUtils.GetGameObject(mUI2DBase, string.Format(mMaybeCanGet, i + 1));
                // The SuiPian child is shown only for goods whose attribute is one of these two
                // piece types and is hidden for every other good.
                if (mNonPersistenLogicMember.goodscfg.mAttribute == PublicEnum.EGoodsPropertyType.EPT_WUJIANG_SUIPIAN
                    || mNonPersistenLogicMember.goodscfg.mAttribute == PublicEnum.EGoodsPropertyType.EPT_EQUIPMENT_JUEXING_MATERIAL_SUIPIAN)
                {
                    CommonUtils.GetGameObject(go, "SuiPian").SetActive(true);
                }
                else
                {
                    CommonUtils.GetGameObject(go, "SuiPian").SetActive(false);
                }
                // Each slot gets its own AnyItemInfo filled from the goods config and shown
                // through an AnyItemUI; it is kept in any so that Close can delete it.
                AnyItemInfo _anyiteminfo = AnyItemInfoManager.GetSingleton().CreateAnyItemInfo();
                mNonPersistenLogicMember.goodscfg.ConvertBaseInfoToAnyItemInfo(_anyiteminfo);
                _anyiteminfo.mDefaultOnPressEnable = true;
                mNonPersistenLogicMember.any.Add(_anyiteminfo);
                new AnyItemUI(this, go, _anyiteminfo);
            }

            // BaoXiangXinXi is read by index: 0 is the ticket goods name, and 1 and 2 are prices
            // parsed with Int32.Parse, which throws if either is not an integer string.
            mNonPersistenLogicMember.QuanStrName = DrawBaoXiangCfgMgr.GetSingleton().BaoXiangXinXi[0];
            mNonPersistenLogicMember.OnceDimonePrice = Int32.Parse(DrawBaoXiangCfgMgr.GetSingleton().BaoXiangXinXi[1]);
            mNonPersistenLogicMember.FirstOnceDimonePrice = Int32.Parse(DrawBaoXiangCfgMgr.GetSingleton().BaoXiangXinXi[2]);

            // Must follow the price and QuanStrName setup above, because RefreshUI reads those
            // values.
            RefreshUI();
            RefershCaiPiao();

            RegistNonPersistenEvent();
            // The red point is tied to the tishi child of the single-draw button; Close
            // unregisters it.
            RedPointSystem.GetSingleton().GetRedPoint<HeiShiUiRedPoint>().RegisterGameObject(CommonUtils.GetGameObject(mUI2DBase, mOnceButton + "/tishi"));

            OpenPost();
        }

        /// <summary>
        /// Fills the pool total, the remaining-to-ten label and the costs on both draw buttons from
        /// drawRewardinfo and the owned count of QuanStrName; it runs on Open and after each draw
        /// result.
        /// </summary>
        private void RefreshUI()
        {
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mJiangChiSum).text =
                PlayState.mainPlayer.mCompleteMember.drawRewardinfo.RewardsPoolTotalZuanShi.ToString();
            // With DrawnZuanShiOnceCnt at 23, 23 % 10 is 3 and the label gets 7; at 30 it gets 10,
            // so it never shows 0.
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mBiDeTiShiLabel).text
                = string.Format(StrTable.getStr((int)errorCode.CODENAME100592, "Code.txt"),
                10 - PlayState.mainPlayer.mCompleteMember.drawRewardinfo.DrawnZuanShiOnceCnt % 10);

            CommonUtils.GetComponent<UILabel>(mUI2DBase, mIconForCheck_tenthSum).text = (mNonPersistenLogicMember.OnceDimonePrice * 10).ToString();

            GoodsPropertyCfg _mGoodsPropertyCfg = GoodsPropertyCfgMgr.GetSingleton().GetPropertyCfg(mNonPersistenLogicMember.QuanStrName);

            Int32 count = CommonUtils.GetGoodsCount(mNonPersistenLogicMember.QuanStrName);

            // With at least one item owned, the single-draw cost shows the item's icon (or the
            // Quan fallback) and the owned count; with none, it shows the RMB icon and the price
            // chosen by ZSFirstDraw.
            if (count > 0)
            {
                if (_mGoodsPropertyCfg != null)
                {
                    CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, mIconForCheck_once), _mGoodsPropertyCfg.mIconAtlasName, _mGoodsPropertyCfg.mIconSpriteName);
                }
                else
                {
                    CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, mIconForCheck_once), mAlstNameQuan, mSpriteNameQuan);
                }
                
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mIconForCheck_onceSum).text = count.ToString();
            }
            else
            {
                CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, mIconForCheck_once), mAlstNameZuan, mSpriteNameZuan);
                if (PlayState.mainPlayer.mCompleteMember.drawRewardinfo.ZSFirstDraw)
                {
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, mIconForCheck_onceSum).text = mNonPersistenLogicMember.OnceDimonePrice.ToString();
                }
                else
                {
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, mIconForCheck_onceSum).text = mNonPersistenLogicMember.FirstOnceDimonePrice.ToString();
                }
            }

            // Because this block runs after the cost block, a free draw replaces whatever that
            // block set with the RMB icon and "0", and it also picks the button text.
            if (PlayState.mainPlayer.mCompleteMember.drawRewardinfo.ZSFreeDrawCount > 0)
            {
                CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, mIconForCheck_once), mAlstNameZuan, mSpriteNameZuan);
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mIconForCheck_onceSum).text = "0";
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mOnceButtonLable).text 
                    = StrTable.getStr((int)errorCode.CODENAME100593, "Code.txt");
            }
            else
            {
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mOnceButtonLable).text 
                    = StrTable.getStr((int)errorCode.CODENAME100594, "Code.txt");
            }

            // With 10 or more items the ten-draw cost reads, for example, "12/10"; below that it
            // shows the RMB icon and OnceDimonePrice * 10, so a price of 20 shows 200.
            if (count >= 10)
            {
                if (_mGoodsPropertyCfg != null)
                {
                    CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, mIconForCheck_tenth), _mGoodsPropertyCfg.mIconAtlasName, _mGoodsPropertyCfg.mIconSpriteName);
                }
                else
                {
                    CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, mIconForCheck_tenth), mAlstNameQuan, mSpriteNameQuan);
                }

                CommonUtils.GetComponent<UILabel>(mUI2DBase, mIconForCheck_tenthSum).text = string.Format("{0}/{1}", count, 10);
            }
            else
            {
                CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, mIconForCheck_tenth), mAlstNameZuan, mSpriteNameZuan);
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mIconForCheck_tenthSum).text = (mNonPersistenLogicMember.OnceDimonePrice * 10).ToString();
            }
        }

        /// <summary>
        /// Fills the three ticket slots from drawRewardinfo: the LotteryTicketsNum digits if there
        /// are any, else the last entry of LotteryTickets split into digits, else three grey "?".
        /// </summary>
        private void RefershCaiPiao()
        {
            List<Int32> num = PlayState.mainPlayer.mCompleteMember.drawRewardinfo.LotteryTicketsNum;
            List<Int32> message = PlayState.mainPlayer.mCompleteMember.drawRewardinfo.LotteryTickets;

            // The total label counts the entries of LotteryTickets, whichever branch fills the
            // slots.
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mMyCaiPiaoSum).text = message.Count.ToString();
            if (num.Count <= 0 && message.Count > 0)
            {
                // The last ticket is zero-padded to three digits, so 7 becomes "007" and the slots
                // read 0, 0, 7, all bright.
                char[] c = string.Format("{0:D3}", message[message.Count - 1]).ToCharArray();
                for (int i = 0 ; i < 3 ; i++)
                {
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, string.Format(mCaiPiaoNumNow, i)).text = c[i].ToString();
                    CommonUtils.NewBrightIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, string.Format(mCaiPiaoSprite, i)));
                }
            }
            else if(num.Count <= 0 && message.Count <= 0)
            {
                for (int i = 0; i < 3; i++)
                {
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, string.Format(mCaiPiaoNumNow, i)).text = "?";
                    CommonUtils.NewGreyIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, string.Format(mCaiPiaoSprite, i)));
                }
            }
            else
            {
                // Slots past num.Count stay "?" and grey, so num [4, 2] shows 4, 2 and then ?.
                if (num.Count > 0)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        if (i < num.Count)
                        {
                            CommonUtils.GetComponent<UILabel>(mUI2DBase, string.Format(mCaiPiaoNumNow, i)).text = num[i].ToString();
                            CommonUtils.NewBrightIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, string.Format(mCaiPiaoSprite, i)));
                        }
                        else
                        {
                            CommonUtils.GetComponent<UILabel>(mUI2DBase, string.Format(mCaiPiaoNumNow, i)).text = "?";
                            CommonUtils.NewGreyIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, string.Format(mCaiPiaoSprite, i)));
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Only acts when open; RestoreHideAll comes first to undo the HideAll from Open, and
        /// Destory runs before the per-open member is set to null so that its item infos get
        /// deleted.
        /// </summary>
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {

                UIManager.GetSingleton().RestoreHideAll();
                UnRegistUpdate();
                UnRegistNonPersistenEvent();
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;
                RedPointSystem.GetSingleton().GetRedPoint<HeiShiUiRedPoint>().UnRegisterGameObject();
                mUI2DBase.Hide();
                UIManager.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;
                NewUIModulesManager.GetSingleton().GetUIModules<TopUI>().UnRegisterBackEvent();

                ClosePost("");
            }
        }

        private bool OnEvent(Event evt)
        {
            switch (evt.GetName())
            {
                // A ticket update only redraws the ticket slots, not the costs.
                case EEventName.EN_CHOUBAOXIANG_UPDATE: { RefershCaiPiao(); break; }
                case EEventName.EN_OPENBAOXIANG_RET:
                    {
                        // After a draw result, this ends the guide step tied to the single-draw
                        // button's instance ID, redraws the costs and opens the result screen with
                        // AllAwardsNew.
                        GuideUI.Instance().GuideEnd(CommonUtils.GetGameObject(mUI2DBase, mOnceButton).GetInstanceID());
                        RefreshUI();
                        NewUIModulesManager.GetSingleton().GetUIModules < DrawBaoXiangSuccessUI > ()
                            .Open(PlayState.mainPlayer.mCompleteMember.drawRewardinfo.AllAwardsNew, DrawBaoXiangType.HeiShi);
                        break;
                    }
                case EEventName.EN_MSGDRAWREWARDPLAYERINFO:
                    {
                        // With an empty player list, a short prompt event is posted in place of
                        // opening HuoJiangListUI.
                        if (PlayState.mainPlayer.mCompleteMember.drawRewardinfo.mMsgDrawRewardPlayer.Count > 0)
                        {
                            NewUIModulesManager.GetSingleton().GetUIModules<HuoJiangListUI>().Open();
                        }
                        else
                        {
                            Event evt1 = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                            evt1.AddParam("MSG", StrTable.getStr((int)errorCode.CODENAME100595, "Code.txt"));
                            EventManager.GetSingleton().PostEvent(evt1);
                        }
                        break;
                    }
                default:
                    break;
            }
            return false;
        }

        //update方法可注册到UIManager
        public override void Update(float deltaTime)
        {
            // ParseExact with a time-only format gives that time on today's date; subtracting now
            // and adding 24 h gives the wait. At 21:00 for "20:00" that is -1 h + 24 h, shown as
            // 23:00:00; at 19:00 it is 25 h, and since only Hours, Minutes and Seconds are
            // printed, the label reads 01:00:00.
            TimeSpan ts = DateTime.ParseExact(mNonPersistenLogicMember.mOpenTime, "HH:mm", null) - CommonUtils.ClientTimeNow + new TimeSpan(24, 0, 0);
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mOpenTime).text 
                = string.Format("{0:D2}:{1:D2}:{2:D2}", ts.Hours, ts.Minutes, ts.Seconds);
        }

        /// <summary>
        /// A free draw or at least one owned QuanStrName item sends the single-draw request with no
        /// RMB check; only otherwise is the total RMB checked against the price chosen by
        /// ZSFirstDraw.
        /// </summary>
        private void mOnceButtonOnClick(UnityEngine.GameObject go)
        {
            int price = 0;
            Int32 myzuanshi = CommonUtils.GetGoodsCount(mNonPersistenLogicMember.QuanStrName);
            if (PlayState.mainPlayer.mCompleteMember.drawRewardinfo.ZSFirstDraw)
            {
                price = mNonPersistenLogicMember.OnceDimonePrice;
            }
            else
            {
                price = mNonPersistenLogicMember.FirstOnceDimonePrice;
            }
            
            if (PlayState.mainPlayer.mCompleteMember.drawRewardinfo.ZSFreeDrawCount > 0 || myzuanshi > 0)
            {
                CCMsgOpenBaoXiang msg = new CCMsgOpenBaoXiang();
                msg.isSingle = true;
                NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestZuanShiDrawBaoXiang, msg, ENetSession.ENS_C2S);
            }
            else
            {
                if (PlayState.mainPlayer.Attribute.GetAllRMB() >= price)
                {
                    // When mCurRMB alone is short but GetAllRMB covers the price and CurUsRDTips
                    // is set, a box shows the price and the shortfall (price 100 with mCurRMB 60
                    // gives 40); only the second delegate sends the request, and the fourth flips
                    // CurUsRDTips.
                    if (PlayState.mainPlayer.Attribute.mCurRMB < price &&
                        PlayState.mainPlayer.Attribute.GetAllRMB() >= price &&
                        PlayState.mainPlayer.mCompleteMember.CurUsRDTips)
                    {
                        MsgBox.GetSingleton().ShowTwoButtonCancleAndBaoCunForBuyGoods(
                            StrTable.getStr((int)errorCode.CODENAME100026, "Code.txt"),
                            price,
                            price - PlayState.mainPlayer.Attribute.mCurRMB,
                            StrTable.getStr((int)errorCode.CODENAME100096, "Code.txt"),
                            StrTable.getStr((int)errorCode.CODENAME100176, "Code.txt"),
                            delegate(UI2DBase self)
                            {
                                MsgBox.GetSingleton().Hide(self);
                            },
                            delegate(UI2DBase self)
                            {
                                CCMsgOpenBaoXiang msg = new CCMsgOpenBaoXiang();
                                msg.isSingle = true;
                                NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestZuanShiDrawBaoXiang, msg, ENetSession.ENS_C2S);
                                MsgBox.GetSingleton().Hide(self);
                            },
                            delegate(UI2DBase self)
                            {
                                MsgBox.GetSingleton().Hide(self);
                            },
                            delegate(UI2DBase self)
                            {
                                PlayState.mainPlayer.mCompleteMember.CurUsRDTips = !PlayState.mainPlayer.mCompleteMember.CurUsRDTips;
                            },
                            true,
                            null, true, UI2DBase.DepthLevel.Level_5000);
                    }
                    else
                    {
                        CCMsgOpenBaoXiang msg = new CCMsgOpenBaoXiang();
                        msg.isSingle = true;
                        NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestZuanShiDrawBaoXiang, msg, ENetSession.ENS_C2S);
                    }
                }
                else
                {
                    // The total RMB does not cover the price, so no request is sent and RMBLackMsg
                    // reports the price.
                    CommonUtils.RMBLackMsg(price, UI2DBase.DepthLevel.Level_1920);
                }
            }
        }

        /// <summary>
        /// There is no free-draw check here: 10 or more items send the ten-draw request directly,
        /// and otherwise the same RMB flow as the single draw runs with OnceDimonePrice * 10 as the
        /// price.
        /// </summary>
        private void mTenthButtonOnClick(UnityEngine.GameObject go)
        {
            if (CommonUtils.GetGoodsCount(mNonPersistenLogicMember.QuanStrName) >= 10)
            {
                CCMsgOpenBaoXiang msg = new CCMsgOpenBaoXiang();
                msg.isSingle = false;
                NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestZuanShiDrawBaoXiang, msg, ENetSession.ENS_C2S);
            }
            else
            {
                if (PlayState.mainPlayer.Attribute.GetAllRMB() >= mNonPersistenLogicMember.OnceDimonePrice * 10)
                {
                    if (PlayState.mainPlayer.Attribute.mCurRMB < mNonPersistenLogicMember.OnceDimonePrice * 10 && 
                        PlayState.mainPlayer.Attribute.GetAllRMB() >= mNonPersistenLogicMember.OnceDimonePrice * 10 && 
                        PlayState.mainPlayer.mCompleteMember.CurUsRDTips)
                    {
                        MsgBox.GetSingleton().ShowTwoButtonCancleAndBaoCunForBuyGoods(
                            StrTable.getStr((int)errorCode.CODENAME100026, "Code.txt"),
                            mNonPersistenLogicMember.OnceDimonePrice * 10,
                            mNonPersistenLogicMember.OnceDimonePrice * 10 - PlayState.mainPlayer.Attribute.mCurRMB,
                            StrTable.getStr((int)errorCode.CODENAME100096, "Code.txt"),
                            StrTable.getStr((int)errorCode.CODENAME100176, "Code.txt"),
                            delegate(UI2DBase self)
                            {
                                MsgBox.GetSingleton().Hide(self);
                            },
                            delegate(UI2DBase self)
                            {
                                CCMsgOpenBaoXiang msg = new CCMsgOpenBaoXiang();
                                msg.isSingle = false;
                                NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestZuanShiDrawBaoXiang, msg, ENetSession.ENS_C2S);
                                MsgBox.GetSingleton().Hide(self);
                            },
                            delegate(UI2DBase self)
                            {
                                MsgBox.GetSingleton().Hide(self);
                            },
                            delegate(UI2DBase self)
                            {
                                PlayState.mainPlayer.mCompleteMember.CurUsRDTips = !PlayState.mainPlayer.mCompleteMember.CurUsRDTips;
                            },
                            true,
                            null, true, UI2DBase.DepthLevel.Level_5000);
                    }
                    else
                    {
                        CCMsgOpenBaoXiang msg = new CCMsgOpenBaoXiang();
                        msg.isSingle = false;
                        NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestZuanShiDrawBaoXiang, msg, ENetSession.ENS_C2S);
                    }
                }
                else
                {
                    CommonUtils.RMBLackMsg(mNonPersistenLogicMember.OnceDimonePrice * 10, UI2DBase.DepthLevel.Level_1920);
                }
            }
        }

        private void mCheckCaiPiaoOnClick(UnityEngine.GameObject go)
        {
            NewUIModulesManager.GetSingleton().GetUIModules<CheckMyTicketsUI>().Open();
        }

        private void mYesterdayHuoJiangOnClick(UnityEngine.GameObject go)
        {
            // Only sends the request with no body; HuoJiangListUI or the prompt is shown from
            // OnEvent on EN_MSGDRAWREWARDPLAYERINFO.
            NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestDrawRewardPlayerInfo, null, ENetSession.ENS_C2S);
        }

        /// <summary>
        /// The TopUI back action registered in Open.
        /// </summary>
        private void ExistOnClick(UnityEngine.GameObject go)
        {
            Close();
        }

        private void mTipsOnClick(UnityEngine.GameObject go)
        {
            // Opens BaoDianCommonUI with the "Blackmarket" and "PlayingInstrution" keys.
            NewUIModulesManager.GetSingleton().GetUIModules<BaoDianCommonUI>().Open("Blackmarket", "PlayingInstrution");
        }

        #endregion

    }
}
