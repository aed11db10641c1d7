/*
 * Shows the result of a treasure-box draw and lets the player draw again or close. Open takes the
 * server result and a draw type (HeiShi or LimitShenJiang) and works out the repeat cost from
 * config. It flattens every award into a list of AnyItemInfo, spawns one blank list item per
 * award, then starts a coroutine that reveals the items one by one. The again button and the close
 * button are ignored until that reveal finishes. A repeat draw sends a network request, and the
 * reply arrives through OnEvent, which closes this UI and reopens it with the new awards.
 */
using System.Collections.Generic;
using ResourceControl;
using UnityEngine;
using System.Collections;
using NetProto;
using System;
using ProtoBuf;
using static PridaTec.RewardLibrary;
namespace PridaTec
{
    public class DrawBaoXiangSuccessUI : BaseUI
    {
        /// <summary>
        /// Name of the 2D UI prefab created in Open; the other strings below are child paths or
        /// names looked up under the UI or under each list item.
        /// </summary>
        string mUIName = "ZB_jiangpinUI";
        string mScrollTable = "Scroll/Table";
        string mRDSum = "RDSum";
        string mAgainButton = "AgainButton";
        string mCloseButton = "CloseButton";
        string mOneOrTen = "OneOrTen";
        string mGoodsListItem = "GoodsListItem";
        string mSuiPian= "SuiPian";
        string mParticl= "Particle";
        string mParticle1 = "Particle1";
        /// <summary>
        /// Sprite next to the cost label: it shows the voucher icon when vouchers cover the draw,
        /// and the diamond atlas/sprite pair otherwise.
        /// </summary>
        string mIconForCheck_once = "Sprite";
        string mAlstNameZuan = "JiChuTuBiao2";
        string mSpriteNameZuan = "TY_zuanshi";
        /// <summary>
        /// False while the Particl coroutine is revealing items; both button handlers return early
        /// until it is true again.
        /// </summary>
        bool isover = true;
        private float time;
        /// <summary>
        /// Per-open state: a new instance is made in each Open and released in Close, so nothing
        /// from an earlier draw result carries over.
        /// </summary>
        class NonPersistenLogicMember
        {
            public GameObject GoodsListItem;
            public GameObject hScrollTable;
            /// <summary>
            /// Allocated from AnyItemInfoManager as soon as the instance is built, and handed back
            /// to it in Destory.
            /// </summary>
            public AnyItemInfo any = Singleton<AnyItemInfoManager>.GetSingleton().CreateAnyItemInfo();
            public List<NetProto.CCMsgDrawBaoXiangAwrad> award = new List<NetProto.CCMsgDrawBaoXiangAwrad>();
            public List<AnyItemInfo> anyItemInfo = new List<AnyItemInfo>();
            /// <summary>
            /// The server result this UI was opened with; its prize list has one entry per draw, so
            /// a Count of 1 selects the single-draw path.
            /// </summary>
            public CCMsgOpenBaoXiangToClint AllAwardsNew;
            /// <summary>
            /// Single-draw cost: oncecost for LimitShenJiang, BaoXiangXinXi[1] for HeiShi; HeiShi
            /// ten-draw cost is this value times 10.
            /// </summary>
            public int OnceDamionde;
            /// <summary>
            /// For LimitShenJiang this holds the ten-draw cost (tencost); for HeiShi it holds
            /// BaoXiangXinXi[2], the single-draw price used when ZSFirstDraw is false.
            /// </summary>
            public int FirstOnceDamionde;
            public GameObject topui;
            /// <summary>
            /// Handle of the reveal coroutine, kept so Destory can stop it if the UI closes
            /// mid-animation.
            /// </summary>
            public Coroutine mfresh;
            public DrawBaoXiangType mType;
            /// <summary>
            /// Goods name of the draw voucher, taken from BaoXiangXinXi[0]; the again handler
            /// checks its count before charging diamonds.
            /// </summary>
            public string QuanStrName;
            /// <summary>
            /// Spawned list items, in the same order as anyItemInfo, so index i in both lists
            /// refers to the same award.
            /// </summary>
            public List<GameObject> gameobj = new List<GameObject>();
            /// <summary>
            /// Releases the per-open resources: returns the AnyItemInfo to its manager and stops
            /// the reveal coroutine on GameManager, which owns it.
            /// </summary>
            public void Destory()
            {
                if (null != GoodsListItem)
                {
                    Singleton<AnyItemInfoManager>.GetSingleton().DeleteAnyItemInfo(any);
                }
                if (null != mfresh)
                {
                    GameManager.GetSingleton().StopCoroutine(mfresh);
                    mfresh = null;
                }


            }

        }

        private NonPersistenLogicMember mNonPersistenLogicMember;

        class PersistenLogicMember
        {

        }

        private PersistenLogicMember mPersistenLogicMember;
        /// <summary>
        /// Created in Init and kept until UnInit, so the result events below are received even
        /// while the UI is closed; OnEvent ignores them unless the state is open.
        /// </summary>
        private EventReceiver mEventReceiver;
        #region RegistEvent and UnRegist

        private void RegistNonPersistenEvent()
        {

        }

        private void UnRegistNonPersistenEvent()
        {

        }

        private void RegistPersistenEvent()
        {
            // Both events carry a fresh draw result; OnEvent uses them to redraw this UI in place
            // after a repeat draw.
            mEventReceiver.RegisterEvent(EEventName.EN_OPENBAOXIANG_RET);
            mEventReceiver.RegisterEvent(EEventName.GET_LIMIT_SHENJIANG_AWARD);
        }

        private void UnRegistPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_OPENBAOXIANG_RET);
            mEventReceiver.UnregisterEvent(EEventName.GET_LIMIT_SHENJIANG_AWARD);
        }
        #endregion

        #region BaseUI

        /// <summary>
        /// Runs once before any Open; it sets up the event receiver that routes the registered
        /// events into OnEvent.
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

        /// <summary>
        /// A second Open while already open is ignored, so OnEvent must call Close before it
        /// reopens with new awards.
        /// </summary>
        public void Open(CCMsgOpenBaoXiangToClint allAwardClint, DrawBaoXiangType type)
        {
            if (mState == UIModulesState.open)
            {
                return;
            }
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mNonPersistenLogicMember.mType = type;
            mNonPersistenLogicMember.AllAwardsNew = allAwardClint;
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
            mUI2DBase.Show("");
            mState = UIModulesState.open;
            // Registers the top bar to show red diamond, blue diamond and gold balances while this
            // UI is up; Close unregisters it.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().RegisterBackEvent(null , "", new List<PublicEnum.MoneyType>() { PublicEnum.MoneyType.MT_RedDiamond, PublicEnum.MoneyType.MT_BlueDiamond, PublicEnum.MoneyType.MT_JinBi });
            RegistNonPersistenEvent();

            // Both buttons go through UIButtonDelayMgr, and their handlers still check isover
            // before they act.
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this,
                CommonUtils.GetComponent<UISprite>(mUI2DBase, mAgainButton).gameObject, 9,
                new UIEventListener.VoidDelegate[] { mAgainButtonOnClick });
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this,
                CommonUtils.GetComponent<UISprite>(mUI2DBase, mCloseButton).gameObject, 9,
                new UIEventListener.VoidDelegate[] { CloseOnClick });
            // Template for one reward cell; Refresh clones it once per award into the scroll
            // table.
            mNonPersistenLogicMember.GoodsListItem = ResourceManager.LoadPrefabCareLocal(mGoodsListItem);
            mNonPersistenLogicMember.hScrollTable = CommonUtils.GetGameObject(mUI2DBase, mScrollTable);
            mNonPersistenLogicMember.QuanStrName = Singleton<DrawBaoXiangCfgMgr>.GetSingleton().BaoXiangXinXi[0];

            // Stores the costs that mAgainButtonOnClick later compares with the player's balance;
            // a type other than these two leaves both costs at 0.
            if (DrawBaoXiangType.LimitShenJiang == mNonPersistenLogicMember.mType)
            {
                MsgYYActCfg data = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LimitShenJiangActivityUI>().GetXSSJCfg();
                mNonPersistenLogicMember.OnceDamionde = data.yy_act_xssj.oncecost;
                mNonPersistenLogicMember.FirstOnceDamionde = data.yy_act_xssj.tencost;
            }
            else if (DrawBaoXiangType.HeiShi == mNonPersistenLogicMember.mType)
            {
                mNonPersistenLogicMember.OnceDamionde = int.Parse(Singleton<DrawBaoXiangCfgMgr>.GetSingleton().BaoXiangXinXi[1]);
                mNonPersistenLogicMember.FirstOnceDamionde = int.Parse(Singleton<DrawBaoXiangCfgMgr>.GetSingleton().BaoXiangXinXi[2]);
            }
            // Any prize count other than 1 is treated as a ten-draw: LimitShenJiang shows tencost,
            // and HeiShi shows ten times BaoXiangXinXi[1]; for example "20" gives 200.
            if (mNonPersistenLogicMember.AllAwardsNew.prize.Count != 1)  //十连抽的情况
            {
                int fdiamond = 0;
                if (DrawBaoXiangType.LimitShenJiang == mNonPersistenLogicMember.mType)
                {
                    fdiamond = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LimitShenJiangActivityUI>().GetXSSJCfg().yy_act_xssj.tencost;
                }
                else if (DrawBaoXiangType.HeiShi == mNonPersistenLogicMember.mType)
                {
                    fdiamond = int.Parse(Singleton<DrawBaoXiangCfgMgr>.GetSingleton().BaoXiangXinXi[1]) * 10;
                }
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mRDSum).text = fdiamond.ToString();
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mOneOrTen).text = StrTable.getStr(100505);
            }
            else//单抽情况
            {
                int damiond = 0;
                if (DrawBaoXiangType.LimitShenJiang == mNonPersistenLogicMember.mType)
                {
                    damiond = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LimitShenJiangActivityUI>().GetXSSJCfg().yy_act_xssj.oncecost;
                }
                else if (DrawBaoXiangType.HeiShi == mNonPersistenLogicMember.mType)
                {
                    // When ZSFirstDraw is true, the single HeiShi price is BaoXiangXinXi[1];
                    // otherwise it is BaoXiangXinXi[2], the same choice the again handler makes.
                    if (PlayState.mainPlayer.mCompleteMember.drawRewardinfo.ZSFirstDraw)
                    {
                        damiond = int.Parse(Singleton<DrawBaoXiangCfgMgr>.GetSingleton().BaoXiangXinXi[1]);
                    }
                    else
                        damiond = int.Parse(Singleton<DrawBaoXiangCfgMgr>.GetSingleton().BaoXiangXinXi[2]);
                }
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mRDSum).text = damiond.ToString();
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mOneOrTen).text = StrTable.getStr(100506);
            }
            // For HeiShi this block overwrites the cost label set above: when vouchers cover the
            // next draw it shows owned/needed, e.g. 12 owned for a ten-draw gives "12/10";
            // otherwise it shows the diamond icon and the diamond price.
            if (DrawBaoXiangType.HeiShi == mNonPersistenLogicMember.mType)
            {
                string quanname = Singleton<DrawBaoXiangCfgMgr>.GetSingleton().BaoXiangXinXi[0];
                GoodsPropertyCfg cfgtable = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(quanname);
                int HaveQuan = CommonUtils.GetGoodsCount(quanname);
                // A ten-draw needs 10 vouchers and a single draw needs 1, matching the thresholds
                // in mAgainButtonOnClick.
                int needto = mNonPersistenLogicMember.AllAwardsNew.prize.Count > 1 ? 10 : 1;
                if (HaveQuan >= needto)
                {
                    // Without a config entry the sprite keeps its prefab icon, but the count label
                    // is still written.
                    if (cfgtable != null)
                    {
                        CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, mIconForCheck_once), cfgtable.mIconAtlasName, cfgtable.mIconSpriteName);
                    }
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, mRDSum).text = string.Format("{0}/{1}", HaveQuan , needto);
                }
                else
                {
                    CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, mIconForCheck_once), mAlstNameZuan, mSpriteNameZuan);
                    int damiond = 0;
                    if (mNonPersistenLogicMember.AllAwardsNew.prize.Count > 1)
                    {
                        damiond = int.Parse(Singleton<DrawBaoXiangCfgMgr>.GetSingleton().BaoXiangXinXi[1]) * 10;
                    }
                    else
                    { 
                        if (PlayState.mainPlayer.mCompleteMember.drawRewardinfo.ZSFirstDraw)
                        {
                            damiond = int.Parse(Singleton<DrawBaoXiangCfgMgr>.GetSingleton().BaoXiangXinXi[1]);
                        }
                        else
                            damiond = int.Parse(Singleton<DrawBaoXiangCfgMgr>.GetSingleton().BaoXiangXinXi[2]);
                    }
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, mRDSum).text = damiond.ToString();
                }
            }
            // Flattens the awards of every draw into one list: ten draws with one award each give
            // 10 entries, and a draw with two awards adds two.
            List<PrizeDialog.PrizeItemInfo> SSSS = new List<PrizeDialog.PrizeItemInfo>();
            for (int i = 0; i < mNonPersistenLogicMember.AllAwardsNew.prize.Count; i++ )   //把所有的档次的物品放到一个List中
            {
                for (int j = 0; j < mNonPersistenLogicMember.AllAwardsNew.prize[i].award_list.Count; j++ )
                {
                    PrizeDialog.PrizeItemInfo item = new PrizeDialog.PrizeItemInfo();
                    item.mType = (AnyItemType)mNonPersistenLogicMember.AllAwardsNew.prize[i].award_list[j].type;
                    item.mID = mNonPersistenLogicMember.AllAwardsNew.prize[i].award_list[j].name;
                    item.mNum = mNonPersistenLogicMember.AllAwardsNew.prize[i].award_list[j].count;
                    SSSS.Add(item);
                }
            }
            // Converts each flattened award into an AnyItemInfo in the same order; these objects
            // drive both the item widgets and the quality checks in Particl.
            for (int i = 0; i < SSSS.Count; i++)
            {
                AnyItemInfo iinfo = Singleton<AnyItemInfoManager>.GetSingleton().CreateAnyItemInfo();
                PrizeDialog.PrizeItemInfo infnew = SSSS[i];
                iinfo.FillData(infnew.mType, infnew.mID, infnew.mNum);
                mNonPersistenLogicMember.anyItemInfo.Add(iinfo);
            }
            // Refresh must run first, because Particl walks the gameobj list it fills and pairs
            // each entry with anyItemInfo by index.
            Refresh();
            mNonPersistenLogicMember.mfresh = GameManager.GetSingleton().StartCoroutine(Particl());

        }

        //刷新出现宝箱物品的动画

        void Refresh()
        {
            // Spawns empty cells only; their content is filled in one at a time by RefreshItem
            // during the reveal coroutine.
            for (int i = 0; i < mNonPersistenLogicMember.anyItemInfo.Count; ++i)
            {
                GameObject item = GameObject.Instantiate(mNonPersistenLogicMember.GoodsListItem) as GameObject;
                CommonUtils.AddChild(mNonPersistenLogicMember.hScrollTable, item);
                mNonPersistenLogicMember.gameobj.Add(item);
            }
            // Asks the NGUI table to lay out the newly added children on its next update.
            mNonPersistenLogicMember.hScrollTable.GetComponent<UITable>().repositionNow = true;
        }

        /// <summary>
        /// Reveals the items in order: it clears every Particle1 effect first, then for each item
        /// starts a quality-based effect, fades the item in and waits 0.07 s of real time before
        /// filling it. Ten items take about 0.7 s, and isover blocks the buttons for that long.
        /// </summary>
        IEnumerator Particl()
        {
            isover = false;
            for (int i = 0; i < mNonPersistenLogicMember.gameobj.Count; i++ )
            {
                CommonUtils.GetComponent<NGUIParticle>(mNonPersistenLogicMember.gameobj[i], mParticle1).HandleDelete();
            }
            for (int i = 0; i < mNonPersistenLogicMember.gameobj.Count; i++)
            {
                // Golden-quality items get a different Particle1 effect name from all other
                // qualities.
                if (mNonPersistenLogicMember.anyItemInfo[i].mPinZhi == PinZhi.Golden)
                {
                    CommonUtils.GetComponent<NGUIParticle>(mNonPersistenLogicMember.gameobj[i], mParticle1).HandleCreate("eff_ui_hx_wuping_jinse_02");
                }
                else
                    CommonUtils.GetComponent<NGUIParticle>(mNonPersistenLogicMember.gameobj[i], mParticle1).HandleCreate("eff_ui_hx_wuping_jinse");
                // Fades the cell in over 0.08 s; the two keyframes make the curve ease in from 0
                // and settle at 1.
                TweenAlpha tweenAlpha = mNonPersistenLogicMember.gameobj[i].AddComponent<TweenAlpha>();
                tweenAlpha.from = 0;
                tweenAlpha.to = 1;
                tweenAlpha.style = UITweener.Style.Once;
                tweenAlpha.duration = 0.08f;
                tweenAlpha.delay = 0;
                Keyframe[] Key = new Keyframe[2];
                Key[0] = new Keyframe(0f, 0f, 0f, 1f);
                Key[1] = new Keyframe(1f, 1f, 1f, 0f);
                tweenAlpha.animationCurve = new AnimationCurve(Key);
                // WaitForSecondsRealtime keeps the reveal pace even if the game's time scale is
                // changed.
                yield return new WaitForSecondsRealtime(0.07f);
                RefreshItem(mNonPersistenLogicMember.gameobj[i], mNonPersistenLogicMember.anyItemInfo[i]);
            }
            // Set only after the last item is filled, which unlocks both buttons.
            isover = true;
            yield return null;

        }

        /// <summary>
        /// Fills one spawned cell with its award and plays the quality-based sound. The fragment
        /// marker is shown only for goods whose config attribute is one of the two fragment types,
        /// and it is hidden for every other goods and for non-goods awards.
        /// </summary>
        private void RefreshItem(GameObject go, AnyItemInfo award)
        {
            JJCBaoXiangRetUI.PlayUISoundByPinZhi(award.mPinZhi);
            new AnyItemUI(this, go, award);
            //特殊：要单独显示的特效等效果
            if (award.mPinZhi == PinZhi.Golden)
            {
                // Golden awards get an extra effect on the Particle child, on top of the Particle1
                // effect started in Particl.
                CommonUtils.GetComponent<NGUIParticle>(go, mParticl).HandleCreate(null);
            }
            if (award.mType == AnyItemType.Goods)
            {
                GoodsPropertyCfg cfgtable = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(award.mID);
                if (cfgtable.mAttribute == PublicEnum.EGoodsPropertyType.EPT_EQUIPMENT_JUEXING_MATERIAL_SUIPIAN || cfgtable.mAttribute == PublicEnum.EGoodsPropertyType.EPT_WUJIANG_SUIPIAN)
                {
                    CommonUtils.GetGameObject(go, mSuiPian).SetActive(true);
                }
                else
                    CommonUtils.GetGameObject(go, mSuiPian).SetActive(false);
            }
            else
                CommonUtils.GetGameObject(go, mSuiPian).SetActive(false);
        }

        /// <summary>
        /// 将UI从场景中移除,析构资源
        /// </summary>
        public override void Close()
        {
            // Does nothing unless open. Destory runs before the UI is destroyed so that a running
            // reveal coroutine stops before its objects go away.
            if (mState == UIModulesState.open)
            {
                UnRegistNonPersistenEvent();
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;

                mUI2DBase.Hide();
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().UnRegisterBackEvent();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;
                time = 0;
            }
        }

        /// <summary>
        /// 事件分发函数
        /// </summary>
        /// <param name="evt"></param>
        private bool OnEvent(Event evt)
        {
            // Events still arrive while closed, because registration is persistent, so they are
            // dropped here.
            if (UIModulesState.open != mState)
            {
                return false;
            }
            switch (evt.GetName())
            {
                // Result of a HeiShi repeat draw: the awards are read from the player's
                // drawRewardinfo, not from the event, and the UI closes and reopens itself so the
                // new result replaces the old one.
                case EEventName.EN_OPENBAOXIANG_RET:
                    {
                        Close();
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<DrawBaoXiangSuccessUI>().Open(PlayState.mainPlayer.mCompleteMember.drawRewardinfo.AllAwardsNew, DrawBaoXiangType.HeiShi);
                        break;
                    }
                case EEventName.GET_LIMIT_SHENJIANG_AWARD:
                    {
                        // The LimitShenJiang result comes in the event's "info" parameter and
                        // reopens the UI with the LimitShenJiang cost rules.
                        CCMsgOpenBaoXiangToClint info = evt.GetParam("info") as CCMsgOpenBaoXiangToClint;
                        Close();
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<DrawBaoXiangSuccessUI>().Open(info, DrawBaoXiangType.LimitShenJiang);
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
            // Always returns false, whichever event was handled.
            return false;
        }

        /// <summary>
        /// 刷新
        /// </summary>
        public override void Update(float deltaTime)
        {

        }

        #endregion
        //再来一次
        void mAgainButtonOnClick(GameObject go)
        {
            // Repeats the same kind of draw as the one shown. Vouchers are tried first for HeiShi,
            // then diamonds. If the player's current diamonds alone fall short but the total from
            // GetAllRMB covers the cost and CurUsRDTips is set, a confirmation box opens before
            // the request is sent.
            if (!isover)
                return;
            int miondnum = PlayState.mainPlayer.Attribute.GetAllRMB();
            int ZongOnceDamiond = 0;
            if (mNonPersistenLogicMember.AllAwardsNew.prize.Count == 1)
            {
                if (DrawBaoXiangType.LimitShenJiang == mNonPersistenLogicMember.mType)
                {
                    if (miondnum >= mNonPersistenLogicMember.OnceDamionde)
                    {
                        // Example: cost 100, mCurRMB 50, GetAllRMB 120 with CurUsRDTips set opens
                        // the box showing 100 and a shortfall of 50; with mCurRMB 150 the request
                        // is sent at once.
                        if (PlayState.mainPlayer.Attribute.mCurRMB < mNonPersistenLogicMember.OnceDamionde && PlayState.mainPlayer.Attribute.GetAllRMB() >= mNonPersistenLogicMember.OnceDamionde && PlayState.mainPlayer.mCompleteMember.CurUsRDTips)
                        {
                            // The confirm callback sends the single-draw request (opt 1). The last
                            // callback flips CurUsRDTips, which is the flag that decides whether
                            // this box appears on later draws.
                            Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancleAndBaoCunForBuyGoods(
                            StrTable.getStr(100026)
                            , mNonPersistenLogicMember.OnceDamionde
                            , (mNonPersistenLogicMember.OnceDamionde - PlayState.mainPlayer.Attribute.mCurRMB)
                            , StrTable.getStr(100096)
                            , StrTable.getStr(100176)
                            , (self) =>{Singleton<MsgBox>.GetSingleton().Hide(self);}
                            , (self) => {
                                MsgYYActCfg data = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LimitShenJiangActivityUI>().GetXSSJCfg();
                                MsgYYActProto info = new MsgYYActProto();
                                info.id = data.actid;
                                info.yy_xssj = new MsgYYXSSJ();
                                info.yy_xssj.opt = 1;     //单抽
                                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMSG_YY_ACT , info ,ENetSession.ENS_C2S);
                                Singleton<MsgBox>.GetSingleton().Hide(self);}
                            , (self) =>{Singleton<MsgBox>.GetSingleton().Hide(self);}
                            , (self) => {PlayState.mainPlayer.mCompleteMember.CurUsRDTips = !PlayState.mainPlayer.mCompleteMember.CurUsRDTips;}
                            , true, null, true , UI2DBase.DepthLevel.Level_5000);
                        }
                        else
                        {
                            MsgYYActCfg data = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LimitShenJiangActivityUI>().GetXSSJCfg();
                            MsgYYActProto info = new MsgYYActProto();
                            info.id = data.actid;
                            info.yy_xssj = new MsgYYXSSJ();
                            info.yy_xssj.opt = 1; 
                            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMSG_YY_ACT, info, ENetSession.ENS_C2S);
                        }
                    }
                    else
                    {
                        // The total balance is below the cost, so only the lack-of-diamonds
                        // message is shown and nothing is sent.
                        CommonUtils.RMBLackMsg(mNonPersistenLogicMember.OnceDamionde, UI2DBase.DepthLevel.Level_1920);
                    }
                    return;
                }
                else if (DrawBaoXiangType.HeiShi == mNonPersistenLogicMember.mType)
                {
                    // Picks the same single HeiShi price shown on the label: OnceDamionde when
                    // ZSFirstDraw is true, and FirstOnceDamionde otherwise.
                    if (PlayState.mainPlayer.mCompleteMember.drawRewardinfo.ZSFirstDraw)
                    {
                        ZongOnceDamiond = mNonPersistenLogicMember.OnceDamionde;
                    }
                    else
                        ZongOnceDamiond = mNonPersistenLogicMember.FirstOnceDamionde;

                    // With at least one voucher the request is sent with no diamond check at all.
                    if (CommonUtils.GetGoodsCount(mNonPersistenLogicMember.QuanStrName) > 0)
                    {
                        CCMsgOpenBaoXiang info = new CCMsgOpenBaoXiang();
                        info.isSingle = true;
                        Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestZuanShiDrawBaoXiang, info, ENetSession.ENS_C2S);
                    }
                    else if (miondnum >= ZongOnceDamiond)
                    {

                        if (PlayState.mainPlayer.Attribute.mCurRMB < ZongOnceDamiond && PlayState.mainPlayer.Attribute.GetAllRMB() >= ZongOnceDamiond && PlayState.mainPlayer.mCompleteMember.CurUsRDTips)
                        {
                            Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancleAndBaoCunForBuyGoods(StrTable.getStr(100026), ZongOnceDamiond, (ZongOnceDamiond - PlayState.mainPlayer.Attribute.mCurRMB), StrTable.getStr(100096)
                                , StrTable.getStr(100176), (self) => { Singleton<MsgBox>.GetSingleton().Hide(self); }, (self) => {
                                    CCMsgOpenBaoXiang info = new CCMsgOpenBaoXiang();
                                    info.isSingle = true;
                                    Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestZuanShiDrawBaoXiang, info, ENetSession.ENS_C2S);
                                    Singleton<MsgBox>.GetSingleton().Hide(self);
                                }
                                , (self) => { Singleton<MsgBox>.GetSingleton().Hide(self); }
                            , (self) => { PlayState.mainPlayer.mCompleteMember.CurUsRDTips = !PlayState.mainPlayer.mCompleteMember.CurUsRDTips; }
                            , true, null, true, UI2DBase.DepthLevel.Level_5000);
                        }
                        else
                        {
                            CCMsgOpenBaoXiang info = new CCMsgOpenBaoXiang();
                            info.isSingle = true;
                            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestZuanShiDrawBaoXiang, info, ENetSession.ENS_C2S);
                        }
                    }
                    else
                    {
                        CommonUtils.RMBLackMsg(ZongOnceDamiond, UI2DBase.DepthLevel.Level_1920);
                    }
                    return;
                }
            }
            else
            {
                // For LimitShenJiang, FirstOnceDamionde holds tencost, so it is both the balance
                // threshold and the price shown in the confirmation box.
                if (DrawBaoXiangType.LimitShenJiang == mNonPersistenLogicMember.mType)
                {
                    if (miondnum >= mNonPersistenLogicMember.FirstOnceDamionde)
                    {
                        if (PlayState.mainPlayer.Attribute.mCurRMB < mNonPersistenLogicMember.FirstOnceDamionde && PlayState.mainPlayer.Attribute.GetAllRMB() >= mNonPersistenLogicMember.FirstOnceDamionde && PlayState.mainPlayer.mCompleteMember.CurUsRDTips)
                        {
                            Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancleAndBaoCunForBuyGoods(
                            StrTable.getStr(100026)
                            , mNonPersistenLogicMember.FirstOnceDamionde
                            , (mNonPersistenLogicMember.FirstOnceDamionde - PlayState.mainPlayer.Attribute.mCurRMB)
                            ,StrTable.getStr(100096)
                            , StrTable.getStr(100176)
                            , (self) => { Singleton<MsgBox>.GetSingleton().Hide(self); }
                            , (self) => {
                                MsgYYActCfg data = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LimitShenJiangActivityUI>().GetXSSJCfg();
                                MsgYYActProto info = new MsgYYActProto();
                                info.id = data.actid;
                                info.yy_xssj = new MsgYYXSSJ();
                                info.yy_xssj.opt = 2;     //十连抽
                                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMSG_YY_ACT, info, ENetSession.ENS_C2S);
                                
                                                    
                                Singleton<MsgBox>.GetSingleton().Hide(self); }
                            , (self) => { Singleton<MsgBox>.GetSingleton().Hide(self); }
                            , (self) => { PlayState.mainPlayer.mCompleteMember.CurUsRDTips = !PlayState.mainPlayer.mCompleteMember.CurUsRDTips; }
                            , true, null, true, UI2DBase.DepthLevel.Level_5000);
                        }
                        else
                        {
                            MsgYYActCfg data = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LimitShenJiangActivityUI>().GetXSSJCfg();
                            MsgYYActProto info = new MsgYYActProto();
                            info.id = data.actid;
                            info.yy_xssj = new MsgYYXSSJ();
                            info.yy_xssj.opt = 2;     //十连抽
                            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMSG_YY_ACT, info, ENetSession.ENS_C2S);
                        }
                    }
                    else
                    {
                        CommonUtils.RMBLackMsg(mNonPersistenLogicMember.FirstOnceDamionde, UI2DBase.DepthLevel.Level_1920);
                    }
                    return;
                }
                else if (DrawBaoXiangType.HeiShi == mNonPersistenLogicMember.mType)
                {
                    // A HeiShi ten-draw needs at least 10 vouchers to skip the diamond path; with
                    // 9 it falls through to the diamond cost of OnceDamionde × 10.
                    if (CommonUtils.GetGoodsCount(mNonPersistenLogicMember.QuanStrName) >= 10)
                    {
                        CCMsgOpenBaoXiang info = new CCMsgOpenBaoXiang();
                        info.isSingle = false;
                        Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestZuanShiDrawBaoXiang, info, ENetSession.ENS_C2S);
                    }
                    else if (miondnum >= (mNonPersistenLogicMember.OnceDamionde * 10))
                    {
                        // Same confirmation rule as the single draw, using the ten-draw cost; the
                        // shortfall shown is that cost minus mCurRMB.
                        if (PlayState.mainPlayer.Attribute.mCurRMB < (mNonPersistenLogicMember.OnceDamionde * 10) && PlayState.mainPlayer.Attribute.GetAllRMB() >= (mNonPersistenLogicMember.OnceDamionde * 10) && PlayState.mainPlayer.mCompleteMember.CurUsRDTips)
                        {
                            Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancleAndBaoCunForBuyGoods(StrTable.getStr(100026), (mNonPersistenLogicMember.OnceDamionde * 10), ((mNonPersistenLogicMember.OnceDamionde*10) - PlayState.mainPlayer.Attribute.mCurRMB)
                                , StrTable.getStr(100096), StrTable.getStr(100176)
                                ,(self) => { Singleton<MsgBox>.GetSingleton().Hide(self); }
                                , (self) => { 
                                        CCMsgOpenBaoXiang info = new CCMsgOpenBaoXiang();
                                        info.isSingle = false;
                                        Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestZuanShiDrawBaoXiang, info, ENetSession.ENS_C2S);
                                        Singleton<MsgBox>.GetSingleton().Hide(self); }
                                , (self) => { Singleton<MsgBox>.GetSingleton().Hide(self); }
                            , (self) => { PlayState.mainPlayer.mCompleteMember.CurUsRDTips = !PlayState.mainPlayer.mCompleteMember.CurUsRDTips; }
                            , true, null, true, UI2DBase.DepthLevel.Level_5000);
                        }
                        else
                        {
                            CCMsgOpenBaoXiang info = new CCMsgOpenBaoXiang();
                            info.isSingle = false;
                            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestZuanShiDrawBaoXiang, info, ENetSession.ENS_C2S);
                        }
                    }
                    else
                    {
                        CommonUtils.RMBLackMsg((mNonPersistenLogicMember.OnceDamionde * 10), UI2DBase.DepthLevel.Level_1920);
                    }
                    return;
                }

            }


        }
        //关闭按钮
        void CloseOnClick(GameObject go)
        {
            // Blocked while the reveal coroutine runs, like the again button.
            if (!isover)
                return;
            Close();
        }
    }
}
