/*
 * Runs the entry screen of a daily activity with three play types, showing the card (WanFa1 to
 * WanFa3) that matches CurDailyActType in PlayState.mainPlayer.Attribute. Init creates long-lived
 * state and event registrations once. Open builds the 2D UI, binds buttons, caches widgets in a
 * fresh NonPersistenLogicMember and adds its tweens; Close releases all of that. Button handlers
 * send network requests to draw or reroll a type, to enter, or to sweep, and usually clear
 * CurDailyActType locally after sending. Server replies arrive as events in OnEvent, which either
 * redraws through Refresh or starts the ShowAnima coroutine, and that coroutine also ends with
 * Refresh.
 */
#region ????
using UnityEngine;
using System.Collections.Generic;
using NetProto;
using System;
using ProtoBuf;
using PublicEnum;
using System.Linq;
using System.Collections;
#endregion
namespace PridaTec
{
    /// <summary>
    /// Screen module with a fixed lifecycle: Init once, then any number of Open/Close pairs, then
    /// UnInit. Open, Close, Refresh and OnEvent all check mState first. A second Open while open, a
    /// Close while closed, or an event arriving while closed therefore has no effect. Update has no
    /// such check and relies on RegistUpdate and UnRegistUpdate being paired with Open and Close.
    /// </summary>
    public class NELYSystemUI : BaseUI
    {
        /// <summary>
        /// State that exists only between Open and Close. Open creates a new instance before any
        /// widget lookup, and Close calls Destory and then sets the field to null. It holds the
        /// widget references resolved from the freshly created 2D UI, the tweens InitDonghua
        /// attaches to them, and the flags that Again, OnEvent and ShowAnima pass between each
        /// other. Code reaching it while closed would dereference null, which is why the entry
        /// points check mState first.
        /// </summary>
        private class NonPersistenLogicMember
        {
          
            /// <summary>
            /// Handle of the ShowAnima coroutine. It runs on GameManager rather than on this
            /// module, so it keeps going after Close unless it is stopped. Destory, Again,
            /// OpenPaiHang and OpenShangDian stop it and set the handle back to null.
            /// </summary>
            public Coroutine mRefresh = null;

            /// <summary>
            /// Widget references are looked up once in Open from the outer class's path strings.
            /// They belong to the 2D UI that Close destroys, so they are valid for one opening
            /// only.
            /// </summary>
            public UILabel ChouQuLabel = null;
            public UILabel NanDuLabel = null;
            public UILabel JiFenLabel = null;
            public UILabel ShengYuCiShuLabel = null;
            public UILabel ChuZhanOrJiangLiLabel = null;
            /// <summary>
            /// The three play-type cards. Refresh pairs WanFa1 with E_DAT_PAOKU, WanFa2 with
            /// E_DAT_DAZHUANG and WanFa3 with E_DAT_ZHAOCHA, and ShowAnima follows the same
            /// pairing.
            /// </summary>
            public Transform WanFa1 = null;
            public Transform WanFa2 = null;
            public Transform WanFa3 = null;


            public Transform TiaoJian = null;
            public UILabel MuBiaoJianShu = null;
            public UILabel JiGeXian = null;
            public UILabel JinJieJiangLi = null;
            public UILabel ShengYu = null;

            /// <summary>
            /// Difficulty of the current play type, read in Refresh from CurDailyActLevel. It is
            /// the Level sent with entry and sweep requests, the index into MostScore, and the key
            /// for chest rewards. Only the three typed branches of Refresh assign it. In the
            /// E_DAT_NONE layout it keeps its previous value, or the enum default on a fresh
            /// opening.
            /// </summary>
            public DailyActivityLevel nandu;

            /// <summary>
            /// Play type saved just before a handler clears CurDailyActType to E_DAT_NONE, so that
            /// sweep results arriving later are still reported against the right type. OnEvent also
            /// overwrites it with the type carried by EN_NIER_UPDATERUKOU.
            /// </summary>
            public DailyActivityType BaoCuntype;

            /// <summary>
            /// Type that was shown when Again started a reroll; ShowAnima uses it to pick which
            /// card slides back from the left slot to the centre.
            /// </summary>
            public DailyActivityType ChongChouQiantype;


            /// <summary>
            /// Set by Again, then read and cleared by ShowAnima, so only the animation that
            /// directly follows a reroll plays the reverse steps first.
            /// </summary>
            public bool IsChongChou = false;

            public bool IsInitDonghua = false;


            /// <summary>
            /// Collapses TiaoJian horizontally, from scale (1,1,1) to (0,1,1), which is the reverse
            /// of tiaojian.
            /// </summary>
            public TweenScale tiaojianfan;


            /// <summary>
            /// Each slides one card from the left slot (-263,32) to the centre (-2,32); they are
            /// used at the start of a reroll.
            /// </summary>
            public TweenPosition w1p1fan;
            public TweenPosition w2p1fan;
            public TweenPosition w3p1fan;


            /// <summary>
            /// Slide cards 2 and 3 from the centre out to the side slots (-345,37) and (345,37),
            /// the same positions the E_DAT_NONE layout in Refresh uses.
            /// </summary>
            public TweenPosition w2p2fan;
            public TweenPosition w3p2fan;


            /// <summary>
            /// Shrink a card from scale 1 to 0.8; they play together with the p1fan slides during a
            /// reroll.
            /// </summary>
            public TweenScale w1sfan;
            public TweenScale w2sfan;
            public TweenScale w3sfan;



            /// <summary>
            /// Gather all three cards into the centre (-2,32): card 1 from (-2,37), card 2 from
            /// (-345,37) and card 3 from (345,37), which are the positions of the E_DAT_NONE
            /// layout.
            /// </summary>
            public TweenPosition w1p1;
            public TweenPosition w2p1;
            public TweenPosition w3p1;


            /// <summary>
            /// Move a card from the centre to the left slot (-263,32), the spot where Refresh draws
            /// the selected card; only the tween for the chosen type is played.
            /// </summary>
            public TweenPosition w1p2;
            public TweenPosition w2p2;
            public TweenPosition w3p2;


            /// <summary>
            /// Opens TiaoJian horizontally from x scale 0 to 1 after a card has settled in the left
            /// slot.
            /// </summary>
            public TweenScale tiaojian;


            /// <summary>
            /// Shrink from 1 to 0.8; the f tweens below grow from 0.8 back to 1. ShowAnima
            /// alternates the two kinds to move a highlight across the cards.
            /// </summary>
            public TweenScale w1s;
            public TweenScale w2s;
            public TweenScale w3s;


            public TweenScale w1f;
            public TweenScale w2f;
            public TweenScale w3f;



            /// <summary>
            /// Cooldown label filled by Update; Open hides it when there is no current type and no
            /// tickets left.
            /// </summary>
            public UILabel CD = null;

            /// <summary>
            /// Cooldown length in seconds, copied from DailyShopMgr.WanFaCD once per Open and added
            /// to LastDailyPlayTime by ChouQu and Update. A change to WanFaCD while the screen is
            /// open is not seen until the next Open.
            /// </summary>
            public int CDcount = 0;






            /// <summary>
            /// Stops the animation coroutine before Close drops this object. After each wait,
            /// ShowAnima reads this instance and the 2D UI, so a coroutine left running would hit
            /// null references once Close has finished.
            /// </summary>
            public void Destory()
            {
                if (mRefresh != null)
                {
                    GameManager.GetSingleton().StopCoroutine(mRefresh);
                    mRefresh = null;
                }
            }
        }
        /// <summary>
        /// State that survives Close: it is created in Init and kept for the module's lifetime.
        /// ChouQu writes the type and difficulty of the last normal entry request here, so they
        /// stay available after the screen closes.
        /// </summary>
        public class PersistenLogicMember
        {

            /// <summary>
            /// Defaults in place until ChouQu records the first entry.
            /// </summary>
            public DailyActivityLevel JinRuNanDu = DailyActivityLevel.E_DAL_EASY;


            public DailyActivityType JinRuLeiXing = DailyActivityType.E_DAT_NONE;

        }
        /// <summary>
        /// Static flag set to true when a sweep result event arrives in OnEvent. Because it is
        /// static, it outlives the screen and is shared across instances.
        /// </summary>
        public static bool mIsSaoDang = false;
        /// <summary>
        /// Prefab name handed to Create2DUI in Open.
        /// </summary>
        private string mUIName = "NELYRuKou";
        /// <summary>
        /// Child paths under the UI root, resolved through GetTransform or GetComponent on
        /// mUI2DBase. Entries with a slash address nested nodes, so the TiaoJian labels move and
        /// scale with their TiaoJian parent. Renaming a node in the prefab means changing the
        /// matching string here.
        /// </summary>
        private string mWanFa1 = "wanfa1";
        private string mWanFa2 = "wanfa2";
        private string mWanFa3 = "wanfa3";
        private string mXuanZhong = "xuanzhong";
        private string mTiaoJian = "TiaoJian";
        private string mShengyu = "TiaoJian/ShengYuCiShuLabel";
        private string mMuBiao = "TiaoJian/MuBiaoLabel";
        private string mJiGeXian = "TiaoJian/JiGeXianLabel";
        private string mJinJieJiangLi = "TiaoJian/JinJieJiangLiLabel";

        private string mNanDu = "NanDu";
        private string mNanDuLabel = "NanDu/Label";
        private string mShengYuCiShu = "ShengYuCiShu";
        private string mAddMenPiao = "ShengYuCiShu/Add";
        private string mCishuLabel = "ShengYuCiShu/CiShuLabel";
        private string mJiFen = "JiFen/Label";
        private string mChouQuLabel = "Enter/Label";
        private string mChuZhanKaZhu = "ChuZhanKaZhu";
        private string mChuZhanOrJiangLi = "ChuZhanKaZhu/Label";
        private string mPaiHangBang = "PaiHangBang";
        private string mPaiHangBangTiShi = "PaiHangBang/TiShi";
        private string mJiangLiDuiHuan = "JiangLiDuiHuan";
        private string mSaoDang = "SaoDang";
        private string mSaoDangUse = "SaoDang/Count";
        private string mSaoDangIcon = "SaoDang/Icon";
        private string mSaoDangLabel = "SaoDang/Label";
        private string mAgain = "Again";
        private string mAgainUse = "Again/Count";
        private string mChouQu = "Enter";
        private string mZhaoChaTiShi = "TiShi";

        private string mParticle = "Particle";

        private string mBaoDianTiShi = "BaoDianTiShi";
        /// <summary>
        /// Null whenever the screen is closed; see NonPersistenLogicMember.
        /// </summary>
        private NonPersistenLogicMember mNonPersistenLogicMember = null;
        public PersistenLogicMember mPersistenLogicMember = null;
        /// <summary>
        /// Created in Init around OnEvent; both the persistent and the per-opening events are
        /// registered on this one receiver.
        /// </summary>
        private EventReceiver mEventReceiver = null;
        /// <summary>
        /// Chest row whose children are named 1 to 5; Open, Refresh and BaoXiangReWard find the
        /// chests by those names.
        /// </summary>
        private string mBaoXiang = "BaoXiang";
        private string mBestCord = "BaoXiang/Label/Best";
        private string mCD = "CD";
        /// <summary>
        /// Static copies of the type and difficulty last drawn, written at the end of every
        /// Refresh, so they still hold the last state after Close.
        /// </summary>
        public static DailyActivityType mtuichuType;
        public static DailyActivityLevel mtuichuLevel;

        /// <summary>
        /// Per-opening event, registered in Open and removed in Close, so ticket updates are heard
        /// only while the screen exists.
        /// </summary>
        private void RegistNonPersistenEvent()
        {

            mEventReceiver.RegisterEvent(EEventName.EN_UPDATE_NELYMENPIAO);

        }
        /// <summary>
        /// Counterpart of RegistNonPersistenEvent, called from Close.
        /// </summary>
        private void UnRegistNonPersistenEvent()
        {

            mEventReceiver.UnregisterEvent(EEventName.EN_UPDATE_NELYMENPIAO);
        }






        /// <summary>
        /// Events kept for the whole module lifetime and registered once in Init. OnEvent ignores
        /// them unless the screen is open, so while it is closed they have no visible effect.
        /// </summary>
        private void RegistPersistenEvent()
        {

            mEventReceiver.RegisterEvent(EEventName.EN_NIER_DAZHUANGCHUZHAN);
            mEventReceiver.RegisterEvent(EEventName.EN_NIER_UPDATERUKOU);
            mEventReceiver.RegisterEvent(EEventName.EN_NIER_SAODANGJIEGUO);
            mEventReceiver.RegisterEvent(EEventName.EN_NIER_UPDATESCORE);
            mEventReceiver.RegisterEvent(EEventName.EN_NIER_UPCurDailyActLevel);
        }
        /// <summary>
        /// Counterpart of RegistPersistenEvent, called from UnInit.
        /// </summary>
        private void UnRegistPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_NIER_DAZHUANGCHUZHAN);
            mEventReceiver.UnregisterEvent(EEventName.EN_NIER_SAODANGJIEGUO);

            mEventReceiver.UnregisterEvent(EEventName.EN_NIER_UPDATERUKOU);

            mEventReceiver.UnregisterEvent(EEventName.EN_NIER_UPDATESCORE);

            mEventReceiver.UnregisterEvent(EEventName.EN_NIER_UPCurDailyActLevel);

        }
        /// <summary>
        /// The receiver must exist before RegistPersistenEvent uses it. mPersistenLogicMember is
        /// created here rather than in Open so that its values survive Close.
        /// </summary>
        public override void Init()
        {

            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(OnEvent);
            RegistPersistenEvent();
            mState = UIModulesState.init;
           

        }
        /// <summary>
        /// Reverses Init; the per-opening event is removed by Close, not here.
        /// </summary>
        public override void UnInit()
        {
            UnRegistPersistenEvent();
            mEventReceiver = null;
            mState = UIModulesState.unInit;
           
        }
        /// <summary>
        /// Builds the screen in a fixed order: hide the lobby and mini chat, create the per-opening
        /// state and the 2D UI, bind buttons, fill the cost labels, cache widgets, hook the red
        /// point, start Update and events, then add tweens. Widget lookups must follow Create2DUI.
        /// InitDonghua must follow the WanFa and TiaoJian lookups because it attaches tweens to
        /// those objects.
        /// </summary>
        public void Open()
        {
           
            if (mState == UIModulesState.open)
            {
                return;
            }

            // The lobby and mini chat roots are deactivated only if they are found and active;
            // Close reactivates them only if they are found and inactive.
            Transform daTing = Singleton<UIManager>.GetSingleton().UIRoot2D.transform.Find("DaTingUI");
            if (daTing != null && daTing.gameObject.activeSelf)
            {
                daTing.gameObject.SetActive(false);
            }

            Transform chat = Singleton<UIManager>.GetSingleton().UIRoot2D.transform.Find("ChatUI_Mini");
            if (chat != null && chat.gameObject.activeSelf)
            {
                chat.gameObject.SetActive(false);
            }
           
            // A new instance on each Open, so flags and tween references from an earlier opening
            // never carry over.
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            // The UI is created at depth Level_1000, and HideAll hides the other UIs except this
            // one; Close undoes this with RestoreHideAll.
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
            Singleton<UIManager>.GetSingleton().HideAll(mUI2DBase);
            mUI2DBase.Show("");
           
            mState = UIModulesState.open;
            // The top bar's back button is routed to OnClickClose and shows the three listed
            // currencies; Close unregisters it.
            TopUI ui = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>();
            ui.RegisterBackEvent(OnClickClose, StrTable.getStr(100747), new List<MoneyType>
            {
                MoneyType.MT_BlueDiamond,
                MoneyType.MT_RedDiamond,
                MoneyType.MT_NIERBi
            });
            // Each button is bound through UIButtonDelayMgr with the Common delay type, and each
            // handler receives the clicked GameObject.
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mChouQu).gameObject, 
                UIButtonDelayMgr.DelayType.Common, ChouQu);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mJiangLiDuiHuan).gameObject, 
                UIButtonDelayMgr.DelayType.Common, OpenShangDian);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mPaiHangBang).gameObject, 
                UIButtonDelayMgr.DelayType.Common, OpenPaiHang);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mChuZhanKaZhu).gameObject, 
                UIButtonDelayMgr.DelayType.Common, OpenChuZhan);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mSaoDang).gameObject, 
                UIButtonDelayMgr.DelayType.Common, OpenSaoDang);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mAgain).gameObject, 
                UIButtonDelayMgr.DelayType.Common, Again);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mZhaoChaTiShi).gameObject, 
                UIButtonDelayMgr.DelayType.Common, ZhaoChaTS);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mAddMenPiao).gameObject, 
                UIButtonDelayMgr.DelayType.Common, ADDmenPiao);
            
            // The BaoDianTiShi sprite is bound with the BaoDian delay type instead of Common.
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetComponent<UISprite>(mUI2DBase, mBaoDianTiShi).gameObject,
                UIButtonDelayMgr.DelayType.BaoDian, mBaoDianTiShiOnClick);

            // Sweep cost label: a cost of 0 leaves it blank and any other cost shows the number.
            // For 0 the cost icon is also hidden and the text label moved to (5,-2,0). For a cost
            // of 20 the label reads 20 and the icon stays.
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mSaoDangUse).text = Singleton<DailyScoreMgr>.GetSingleton().GetHuaFei().HuaFei.ToString() == "0" ? "" : Singleton<DailyScoreMgr>.GetSingleton().GetHuaFei().HuaFei.ToString();
            if (Singleton<DailyScoreMgr>.GetSingleton().GetHuaFei().HuaFei.ToString() == "0")
            {
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mSaoDangIcon).gameObject.SetActive(false);
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mSaoDangLabel).localPosition = new Vector3(5,-2,0);
            }


            mNonPersistenLogicMember.WanFa1 = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mWanFa1);
            mNonPersistenLogicMember.WanFa2 = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mWanFa2);
            mNonPersistenLogicMember.WanFa3 = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mWanFa3);

            // TiaoJian is the parent of the condition labels, and its scale is what the tiaojian
            // tweens animate.
            mNonPersistenLogicMember.TiaoJian = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mTiaoJian);

            mNonPersistenLogicMember.NanDuLabel = mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mNanDuLabel);

            mNonPersistenLogicMember.ShengYuCiShuLabel = mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mCishuLabel);


            mNonPersistenLogicMember.JiFenLabel = mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mJiFen);
            mNonPersistenLogicMember.ChouQuLabel = mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mChouQuLabel);

            mNonPersistenLogicMember.MuBiaoJianShu = mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mMuBiao);

            mNonPersistenLogicMember.ShengYu = mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mShengyu);

            mNonPersistenLogicMember.JiGeXian = mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mJiGeXian);

            mNonPersistenLogicMember.JinJieJiangLi = mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mJinJieJiangLi);

            mNonPersistenLogicMember.ChuZhanOrJiangLiLabel = mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mChuZhanOrJiangLi);


            mNonPersistenLogicMember.CD = mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mCD);
            // Snapshot of the cooldown length for this opening; see CDcount.
            mNonPersistenLogicMember.CDcount = Singleton<DailyShopMgr>.GetSingleton().WanFaCD;



            // Reroll cost label, read once per Open from ChongChouHuaFei. Again compares the
            // player's currency with the same value.
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mAgainUse).text = Singleton<DailyShopMgr>.GetSingleton().ChongChouHuaFei.ToString();
            // All five chest buttons share one handler, which tells them apart by their GameObject
            // names 1 to 5.
            for (int i = 0; i < 5; i++)
            {
                Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBaoXiang).FindChild((i+1).ToString()).gameObject, 
                    UIButtonDelayMgr.DelayType.Common, BaoXiangReWard);
            }



            // With no drawn type and no tickets the cooldown label is hidden, although Update
            // still writes to it.
            if(PlayState.mainPlayer.Attribute.CurDailyActType == NetProto.DailyActivityType.E_DAT_NONE&&PlayState.mainPlayer.Attribute.DailyActTicket<=0)
            {
                mNonPersistenLogicMember.CD.gameObject.SetActive(false);
            }

            // The shop red point watches JiangLiDuiHuan/TiShi while the screen is open; Close
            // unregisters it.
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<NELYShopRedPoint>().RegisterGameObject(CommonUtils.GetGameObject(mUI2DBase, mJiangLiDuiHuan + "/TiShi"));
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<NELYShopRedPoint>().ChangeState(EEventName.EN_NONE);
            // Update reads mNonPersistenLogicMember.CD and CDcount, so it is started only after
            // both are set.
            RegistUpdate();
            RegistNonPersistenEvent();

            // OpenPost runs last, after all widgets, events and tweens are in place.
            InitDonghua();
            OpenPost();
        }



        /// <summary>
        /// Static check for whether the entry point needs a red point. The opening condition with
        /// id 13 must be reached. With no recorded last play time the result is true even without
        /// tickets. Otherwise it is false while the cooldown runs and, once the cooldown is over,
        /// true only if tickets remain. Example with WanFaCD 3600 s and last play at 10:00: at
        /// 10:30 the remainder is +30 min, so false; at 11:05 it is -5 min, so true with 2 tickets
        /// and false with 0. WanFaCD is read live here, not from the CDcount snapshot.
        /// </summary>
        public static bool IsNeedShowRedPoint()
        {
            var oc = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(13);
            if (CommonUtils.ReachCondition(oc.gKCondition, oc.levelCondition, oc.arenaStage, oc.victoryCount))
            {
                if (PlayState.mainPlayer.Attribute.LastDailyPlayTime != "")
                {
                    // DateTime.Parse uses the current culture and throws on a string it cannot
                    // read; the empty-string check above only keeps out the never-played case.
                    TimeSpan sp = DateTime.Parse(PlayState.mainPlayer.Attribute.LastDailyPlayTime).AddSeconds(Singleton<DailyShopMgr>.GetSingleton().WanFaCD) - CommonUtils.TimeNow;
                    if (sp.TotalSeconds >= 0)
                    {
                        return false;
                    }
                    else
                    {
                        if (PlayState.mainPlayer.Attribute.DailyActTicket > 0)
                        {
                            return true;
                        }
                        return false;
                    }
                }
                return true;
            }
            return false;
        }



        /// <summary>
        /// Redraws the screen from PlayState.mainPlayer.Attribute. The three typed branches share
        /// one shape: find the difficulty, possibly offer a level change, place the type's card in
        /// the left slot, fill the TiaoJian texts, pick the stage text and paint the five chests.
        /// They differ in which card is shown, how the stage search filters, and whether the
        /// ZhaoCha tip and guide appear. E_DAT_NONE instead shows all three cards for selection.
        /// </summary>
        public void Refresh()
        {
            if (mState != UIModulesState.open)
            {
                return;
            }

            mNonPersistenLogicMember.ShengYuCiShuLabel.text = PlayState.mainPlayer.Attribute.DailyActTicket.ToString();
            mNonPersistenLogicMember.ShengYu.text = PlayState.mainPlayer.Attribute.DailyActTicket.ToString();
            mNonPersistenLogicMember.JiFenLabel.text = PlayState.mainPlayer.Attribute.DailyActScore.ToString();
            // ShowAnima can leave TiaoJian collapsed to x scale 0, so its full scale is restored
            // before any branch runs.
            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mTiaoJian).localScale = new Vector3(1,1,1);
            // Shows the Enter button again, because Again and ShowAnima hide it.
            CommonUtils.VisableByRot(mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mChouQu).gameObject,  true);

            switch (PlayState.mainPlayer.Attribute.CurDailyActType)
            {
                case DailyActivityType.E_DAT_PAOKU:
                    {
                        // Difficulty that DailyDifficultyMgr gives for this play type at the
                        // player's mLevel; it is compared with nandu to decide whether to offer a
                        // level change.
                        DailyActivityLevel curLevel = Singleton<DailyDifficultyMgr>.GetSingleton().GetNanDu(PlayState.mainPlayer.Attribute.CurDailyActType, (int)PlayState.mainPlayer.Attribute.mLevel);

                        // CurDailyActLevel holds one entry per play type, read at the type's
                        // numeric value minus one; for example, a type whose value is 2 reads
                        // element 1.
                        mNonPersistenLogicMember.nandu = (DailyActivityLevel)PlayState.mainPlayer.Attribute.CurDailyActLevel[(int)PlayState.mainPlayer.Attribute.CurDailyActType - 1];
                        // Counts prize-state entries for this type at the current difficulty; zero
                        // entries suppress the level-change prompt.
                        int xunzhang = 0;
                        for (int i = 0; i < PlayState.mainPlayer.Attribute.DailyActPrzieState.Count; i++)
                        {
                            if (PlayState.mainPlayer.Attribute.DailyActPrzieState[i].ActType == PlayState.mainPlayer.Attribute.CurDailyActType
                                && PlayState.mainPlayer.Attribute.DailyActPrzieState[i].Level == mNonPersistenLogicMember.nandu)
                            {
                                xunzhang++;
                            }
                        }

                        DailyTiaoJianMiaoShu miaoshu = Singleton<DailyTiaoJianMiaoShuMgr>.GetSingleton().GetMiaoShuByTypeAndNanDu(PlayState.mainPlayer.Attribute.CurDailyActType, mNonPersistenLogicMember.nandu);

                        // The prompt appears when the current difficulty is below the one from
                        // DailyDifficultyMgr and something has been recorded at the current one.
                        // The comparison uses the enums' numeric order. The check runs on every
                        // Refresh, so while the condition holds the dialog can open again each
                        // time the screen is redrawn.
                        if ((int)mNonPersistenLogicMember.nandu < (int)curLevel && xunzhang > 0)
                        {


                            // Two string-table texts are chosen by the target difficulty, and each
                            // pair starts with the previous pair's second text. For any target
                            // other than the four listed, both stay empty.
                            string heji1 = "";
                            string heji2 = "";
                            if (curLevel == DailyActivityLevel.E_DAL_DIFFICULTY)
                            {
                                heji1 = StrTable.getStr(100743);
                                heji2 = StrTable.getStr(100744);
                            }
                            if (curLevel == DailyActivityLevel.E_DAL_NIGHTMARE)
                            {
                                heji1 = StrTable.getStr(100744);
                                heji2 = StrTable.getStr(100774);
                            }
                            if (curLevel == DailyActivityLevel.E_DAL_FOUR)
                            {
                                heji1 = StrTable.getStr(100774);
                                heji2 = StrTable.getStr(100785);
                            }
                            if (curLevel == DailyActivityLevel.E_DAL_FIVE)
                            {
                                heji1 = StrTable.getStr(100785);
                                heji2 = StrTable.getStr(100786);
                            }
                            // Three-button dialog. The middle action asks the server to change the
                            // difficulty for the current type, sending only the type; the other
                            // two actions just close the box. An EN_NIER_UPCurDailyActLevel event
                            // reruns Refresh.
                            Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(StrTable.getStr(100026), string.Format(StrTable.getStr(100748), heji1, heji2), StrTable.getStr(100749), StrTable.getStr(100096), StrTable.getStr(100750), (UI2DBase self) =>
                            {
                                Singleton<MsgBox>.GetSingleton().Hide(self);
                            }, (UI2DBase self) =>
                            {
                                MsgChangeDailyActLevel p = new MsgChangeDailyActLevel();
                                p.type = (int)PlayState.mainPlayer.Attribute.CurDailyActType;
                                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestChangeDailyActLevel, p, ENetSession.ENS_C2S);
                                Singleton<MsgBox>.GetSingleton().Hide(self);
                            }, (UI2DBase self) =>
                            {
                                Singleton<MsgBox>.GetSingleton().Hide(self);
                            });
                        }

 

                        // Single-type layout: the PAOKU card is shown at full size in the left
                        // slot (-263,32), where w1p2 also ends, and the other cards, the tickets
                        // row and the selector are hidden. VisableByRot is used for these toggles,
                        // while ChuZhanKaZhu and BaoXiang use plain SetActive.
                        mNonPersistenLogicMember.WanFa1.localScale = new Vector3(1, 1, 1);
                        mNonPersistenLogicMember.WanFa1.localPosition = new Vector3(-263,32,0);
                        CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mWanFa2).gameObject, false);
                        CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mWanFa3).gameObject, false);
                        CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mShengYuCiShu).gameObject, false);
                        CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mXuanZhong).gameObject, false);



                        CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mWanFa1).gameObject, true);
                        CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mSaoDang).gameObject, true);
                        CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mAgain).gameObject, true);
                        CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mNanDu).gameObject, true);
                        CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mTiaoJian).gameObject, true);
                        CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mZhaoChaTiShi).gameObject, false);

                        // Condition texts come from the description row for this type and
                        // difficulty.
                        mNonPersistenLogicMember.MuBiaoJianShu.text = miaoshu.mubiaomiaosu;
                        mNonPersistenLogicMember.JiGeXian.text = miaoshu.jigemiaosu;

                        mNonPersistenLogicMember.ShengYu.text = PlayState.mainPlayer.Attribute.DailyActTicket.ToString();

                        mNonPersistenLogicMember.NanDuLabel.text = miaoshu.nanduname;

                        // Stage text: with no prize-state entries at all it is liushi. Otherwise
                        // the entry of this type with the largest Level*100 + stage wins, so a
                        // higher level beats any stage. For example, Level 1 stage 3 scores 103
                        // and Level 2 stage 1 scores 201, so the second wins. The search covers
                        // every level, not only nandu.
                        if (PlayState.mainPlayer.Attribute.DailyActPrzieState.Count == 0)
                        {
                          
                                mNonPersistenLogicMember.JinJieJiangLi.text = miaoshu.liushi;


                        }
                        else
                        {
                            List<MsgDailyActPrzieState> paice = PlayState.mainPlayer.Attribute.DailyActPrzieState;
                            int maxx = 0;
                            DailyActivityScroeStage maxstage = DailyActivityScroeStage.E_DASS_0;
                            for (int i = 0; i < paice.Count; i++)
                            {
                                // Filters on E_DAT_PAOKU, which equals the current type in this
                                // branch; the other two branches compare against CurDailyActType.
                                if (paice[i].ActType == DailyActivityType.E_DAT_PAOKU)
                                {
                                    int dang = ((int)paice[i].Level) * 100 + (int)paice[i].stage;
                                    if (dang > maxx)
                                    {
                                        maxstage = paice[i].stage;
                                        maxx = dang;
                                    }
                                }
                            }

                            // E_DASS_0, kept when no entry matched or every score was 0, gets the
                            // same text as E_DASS_60. A stage outside the listed cases leaves the
                            // label's previous text.
                            switch (maxstage)
                            {
                                case DailyActivityScroeStage.E_DASS_60:
                                    mNonPersistenLogicMember.JinJieJiangLi.text = miaoshu.liushi;
                                    break;
                                case DailyActivityScroeStage.E_DASS_70:
                                    mNonPersistenLogicMember.JinJieJiangLi.text = miaoshu.qishi;
                                    break;
                                case DailyActivityScroeStage.E_DASS_80:
                                    mNonPersistenLogicMember.JinJieJiangLi.text = miaoshu.bashi;
                                    break;
                                case DailyActivityScroeStage.E_DASS_90:
                                    mNonPersistenLogicMember.JinJieJiangLi.text = miaoshu.jiushi;
                                    break;
                                case DailyActivityScroeStage.E_DASS_100:
                                    mNonPersistenLogicMember.JinJieJiangLi.text = miaoshu.yibai;
                                    break;
                                case DailyActivityScroeStage.E_DASS_0:
                                    mNonPersistenLogicMember.JinJieJiangLi.text = miaoshu.liushi;
                                    break;
                                default:
                                    break;
                            }

                             
                        }











                        // The ChuZhanOrJiangLiLabel text doubles as a mode flag: OpenChuZhan
                        // compares it with string 100752 to choose between the formation screen
                        // and the shop. This text and that check must stay in step.
                        mNonPersistenLogicMember.ChouQuLabel.text = StrTable.getStr(100751);
                        mNonPersistenLogicMember.ChuZhanOrJiangLiLabel.text = StrTable.getStr(100752);

                        mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mChuZhanKaZhu).gameObject.SetActive(true);
                        mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBaoXiang).gameObject.SetActive(true);

                        // Best score at this difficulty, read at nandu's numeric value;
                        // OpenSaoDang uses the same entry to decide whether a sweep is allowed.
                        mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mBestCord).text = PlayState.mainPlayer.Attribute.MostScore[(int)mNonPersistenLogicMember.nandu].ToString();

                        // Builds one placeholder per chest for the current type and difficulty
                        // with state 0. It then copies the state of any matching player entry
                        // (same type, level and stage); if several match, the last one in the list
                        // wins.
                        List<MsgDailyActPrzieState> mm = new List<MsgDailyActPrzieState>();

                        for (int i = 0; i < 5; i++)
                        {
                            MsgDailyActPrzieState m = new MsgDailyActPrzieState();
                            m.ActType = PlayState.mainPlayer.Attribute.CurDailyActType;
                            m.Level = mNonPersistenLogicMember.nandu;
                            m.state = 0;

                            // Chest i+1 is paired with the stage whose numeric value is i+1, so
                            // chest 1 reads stage value 1 and chest 5 reads stage value 5.
                            m.stage = (DailyActivityScroeStage)(i + 1);
                            mm.Add(m);
                        }

                        for (int i = 0; i < PlayState.mainPlayer.Attribute.DailyActPrzieState.Count; i++)
                        {
                            for (int j = 0; j < mm.Count; j++)
                            {
                                if (PlayState.mainPlayer.Attribute.DailyActPrzieState[i].ActType == mm[j].ActType
                              && PlayState.mainPlayer.Attribute.DailyActPrzieState[i].Level == mm[j].Level
                              && PlayState.mainPlayer.Attribute.DailyActPrzieState[i].stage == mm[j].stage)
                                {
                                    mm[j].state = PlayState.mainPlayer.Attribute.DailyActPrzieState[i].state;
                                }
                            }

                        }

                        // State 0 draws a bright closed chest with no tick and an empty line;
                        // state 2 draws a grey chest with the tick and a full line. Any other
                        // state value leaves the chest as it was last drawn.
                        for (int i = 0; i < mm.Count; i++)
                        {
                            if (mm[i].state == 0)
                            {
                                CommonUtils.SetIcon(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBaoXiang).FindChild((i + 1).ToString()).GetComponent<UISprite>(), "JiChuTuBiao3", "JJC_baoxiang1");
                                CommonUtils.NewBrightIcon(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBaoXiang).FindChild((i + 1).ToString()).GetComponent<UISprite>());
                                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBaoXiang).FindChild((i + 1).ToString() + "/Gou").gameObject.SetActive(false);
                                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBaoXiang).FindChild((i + 1).ToString() + "/Line").gameObject.GetComponent<UISprite>().fillAmount = 0;
                            }
                            if (mm[i].state == 2)
                            {
                                CommonUtils.SetIcon(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBaoXiang).FindChild((i + 1).ToString()).GetComponent<UISprite>(), "JiChuTuBiao5", "JJC_baoxiang3");
                                CommonUtils.NewGreyIcon(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBaoXiang).FindChild((i + 1).ToString()).GetComponent<UISprite>());
                                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBaoXiang).FindChild((i + 1).ToString() + "/Gou").gameObject.SetActive(true);
                                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBaoXiang).FindChild((i + 1).ToString() + "/Line").gameObject.GetComponent<UISprite>().fillAmount = 1;

                            }
                        }





                    }
                    break;
                // Same steps as the PAOKU branch, with WanFa2 as the shown card; here the stage
                // search filters by CurDailyActType.
                case DailyActivityType.E_DAT_DAZHUANG:
                    {

                        DailyActivityLevel curLevelz = Singleton<DailyDifficultyMgr>.GetSingleton().GetNanDu(PlayState.mainPlayer.Attribute.CurDailyActType, (int)PlayState.mainPlayer.Attribute.mLevel);

                        mNonPersistenLogicMember.nandu = (DailyActivityLevel)PlayState.mainPlayer.Attribute.CurDailyActLevel[(int)PlayState.mainPlayer.Attribute.CurDailyActType - 1];
                        DailyTiaoJianMiaoShu miaoshu = Singleton<DailyTiaoJianMiaoShuMgr>.GetSingleton().GetMiaoShuByTypeAndNanDu(PlayState.mainPlayer.Attribute.CurDailyActType, mNonPersistenLogicMember.nandu);
                        int xunzhangx = 0;
                        for (int i = 0; i < PlayState.mainPlayer.Attribute.DailyActPrzieState.Count; i++)
                        {
                            if (PlayState.mainPlayer.Attribute.DailyActPrzieState[i].ActType == PlayState.mainPlayer.Attribute.CurDailyActType
                                && PlayState.mainPlayer.Attribute.DailyActPrzieState[i].Level == mNonPersistenLogicMember.nandu)
                            {
                                xunzhangx++;
                            }
                        }
                        if ((int)mNonPersistenLogicMember.nandu < (int)curLevelz && xunzhangx > 0)
                        {


                            string heji1 = "";
                            string heji2 = "";
                            if (curLevelz == DailyActivityLevel.E_DAL_DIFFICULTY)
                            {
                                heji1 = StrTable.getStr(100743);
                                heji2 = StrTable.getStr(100744);
                            }
                            if (curLevelz == DailyActivityLevel.E_DAL_NIGHTMARE)
                            {
                                heji1 = StrTable.getStr(100744);
                                heji2 = StrTable.getStr(100774);
                            }
                            if (curLevelz == DailyActivityLevel.E_DAL_FOUR)
                            {
                                heji1 = StrTable.getStr(100774);
                                heji2 = StrTable.getStr(100785);
                            }
                            if (curLevelz == DailyActivityLevel.E_DAL_FIVE)
                            {
                                heji1 = StrTable.getStr(100785);
                                heji2 = StrTable.getStr(100786);
                            }
                            Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(StrTable.getStr(100026), string.Format(StrTable.getStr(100748), heji1, heji2), StrTable.getStr(100749), StrTable.getStr(100096), StrTable.getStr(100750), (UI2DBase self) =>
                            {
                                Singleton<MsgBox>.GetSingleton().Hide(self);
                            }, (UI2DBase self) =>
                            {
                                MsgChangeDailyActLevel p = new MsgChangeDailyActLevel();
                                p.type = (int)PlayState.mainPlayer.Attribute.CurDailyActType;
                                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestChangeDailyActLevel, p, ENetSession.ENS_C2S);
                                Singleton<MsgBox>.GetSingleton().Hide(self);
                            }, (UI2DBase self) =>
                            {
                                Singleton<MsgBox>.GetSingleton().Hide(self);
                            });
                        }

                        mNonPersistenLogicMember.WanFa2.localScale = new Vector3(1, 1, 1);
                        mNonPersistenLogicMember.WanFa2.localPosition = new Vector3(-263, 32, 0);
                        CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mWanFa1).gameObject, false);
                        CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mWanFa3).gameObject, false);
                        CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mShengYuCiShu).gameObject, false);
                        CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mXuanZhong).gameObject, false);


                        CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mWanFa2).gameObject, true);
                        CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mSaoDang).gameObject, true);
                        CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mAgain).gameObject, true);
                        CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mNanDu).gameObject, true);
                        CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mTiaoJian).gameObject, true);
                        CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mZhaoChaTiShi).gameObject, false);


                        mNonPersistenLogicMember.MuBiaoJianShu.text = miaoshu.mubiaomiaosu;
                        mNonPersistenLogicMember.JiGeXian.text = miaoshu.jigemiaosu;

                        mNonPersistenLogicMember.ShengYu.text = PlayState.mainPlayer.Attribute.DailyActTicket.ToString();

                        mNonPersistenLogicMember.NanDuLabel.text = miaoshu.nanduname;

                        if (PlayState.mainPlayer.Attribute.DailyActPrzieState.Count == 0)
                        {

                            mNonPersistenLogicMember.JinJieJiangLi.text = miaoshu.liushi;


                        }
                        else
                        {
                            List<MsgDailyActPrzieState> paice = PlayState.mainPlayer.Attribute.DailyActPrzieState;
                            int maxx = 0;
                            DailyActivityScroeStage maxstage = DailyActivityScroeStage.E_DASS_0;
                            for (int i = 0; i < paice.Count; i++)
                            {
                                if (paice[i].ActType == PlayState.mainPlayer.Attribute.CurDailyActType)
                                {
                                    int dang = ((int)paice[i].Level) * 100 + (int)paice[i].stage;
                                    if (dang > maxx)
                                    {
                                        maxstage = paice[i].stage;
                                        maxx = dang;
                                    }
                                }
                            }

                            switch (maxstage)
                            {
                                case DailyActivityScroeStage.E_DASS_60:
                                    mNonPersistenLogicMember.JinJieJiangLi.text = miaoshu.liushi;
                                    break;
                                case DailyActivityScroeStage.E_DASS_70:
                                    mNonPersistenLogicMember.JinJieJiangLi.text = miaoshu.qishi;
                                    break;
                                case DailyActivityScroeStage.E_DASS_80:
                                    mNonPersistenLogicMember.JinJieJiangLi.text = miaoshu.bashi;
                                    break;
                                case DailyActivityScroeStage.E_DASS_90:
                                    mNonPersistenLogicMember.JinJieJiangLi.text = miaoshu.jiushi;
                                    break;
                                case DailyActivityScroeStage.E_DASS_100:
                                    mNonPersistenLogicMember.JinJieJiangLi.text = miaoshu.yibai;
                                    break;
                                case DailyActivityScroeStage.E_DASS_0:
                                    mNonPersistenLogicMember.JinJieJiangLi.text = miaoshu.liushi;
                                    break;
                                default:
                                    break;
                            }


                        }







                        mNonPersistenLogicMember.ChouQuLabel.text = StrTable.getStr(100751);
                        mNonPersistenLogicMember.ChuZhanOrJiangLiLabel.text = StrTable.getStr(100752);

                        mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mChuZhanKaZhu).gameObject.SetActive(true);
                        mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBaoXiang).gameObject.SetActive(true);

                        mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mBestCord).text = PlayState.mainPlayer.Attribute.MostScore[(int)mNonPersistenLogicMember.nandu].ToString();
           


                        List<MsgDailyActPrzieState> mmp = new List<MsgDailyActPrzieState>();

                        for (int i = 0; i < 5; i++)
                        {
                            MsgDailyActPrzieState m = new MsgDailyActPrzieState();
                            m.ActType = PlayState.mainPlayer.Attribute.CurDailyActType;
                            m.Level = mNonPersistenLogicMember.nandu;
                            m.state = 0;

                            m.stage = (DailyActivityScroeStage)(i + 1);
                            mmp.Add(m);
                        }

                        for (int i = 0; i < PlayState.mainPlayer.Attribute.DailyActPrzieState.Count; i++)
                        {
                            for (int j = 0; j < mmp.Count; j++)
                            {
                                if (PlayState.mainPlayer.Attribute.DailyActPrzieState[i].ActType == mmp[j].ActType
                              && PlayState.mainPlayer.Attribute.DailyActPrzieState[i].Level == mmp[j].Level
                              && PlayState.mainPlayer.Attribute.DailyActPrzieState[i].stage == mmp[j].stage)
                                {
                                    mmp[j].state = PlayState.mainPlayer.Attribute.DailyActPrzieState[i].state;
                                }
                            }

                        }

                        for (int i = 0; i < mmp.Count; i++)
                        {
                            if (mmp[i].state == 0)
                            {
                                CommonUtils.SetIcon(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBaoXiang).FindChild((i + 1).ToString()).GetComponent<UISprite>(), "JiChuTuBiao3", "JJC_baoxiang1");
                                CommonUtils.NewBrightIcon(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBaoXiang).FindChild((i + 1).ToString()).GetComponent<UISprite>());
                                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBaoXiang).FindChild((i + 1).ToString() + "/Gou").gameObject.SetActive(false);
                                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBaoXiang).FindChild((i + 1).ToString() + "/Line").gameObject.GetComponent<UISprite>().fillAmount = 0;
                            }
                            if (mmp[i].state == 2)
                            {
                                CommonUtils.SetIcon(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBaoXiang).FindChild((i + 1).ToString()).GetComponent<UISprite>(), "JiChuTuBiao5", "JJC_baoxiang3");
                                CommonUtils.NewGreyIcon(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBaoXiang).FindChild((i + 1).ToString()).GetComponent<UISprite>());
                                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBaoXiang).FindChild((i + 1).ToString() + "/Gou").gameObject.SetActive(true);
                                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBaoXiang).FindChild((i + 1).ToString() + "/Line").gameObject.GetComponent<UISprite>().fillAmount = 1;

                            }
                        }


                    }
                    break;
                // Same steps again, with WanFa3 as the shown card. This branch also shows the
                // TiShi button and fires the ZhaoCha guide trigger.
                case DailyActivityType.E_DAT_ZHAOCHA:
                    {

                        DailyActivityLevel curLevelz = Singleton<DailyDifficultyMgr>.GetSingleton().GetNanDu(PlayState.mainPlayer.Attribute.CurDailyActType, (int)PlayState.mainPlayer.Attribute.mLevel);

                        mNonPersistenLogicMember.nandu = (DailyActivityLevel)PlayState.mainPlayer.Attribute.CurDailyActLevel[(int)PlayState.mainPlayer.Attribute.CurDailyActType - 1];
                        DailyTiaoJianMiaoShu miaoshu = Singleton<DailyTiaoJianMiaoShuMgr>.GetSingleton().GetMiaoShuByTypeAndNanDu(PlayState.mainPlayer.Attribute.CurDailyActType, mNonPersistenLogicMember.nandu);
                        int xunzhangx = 0;
                        for (int i = 0; i < PlayState.mainPlayer.Attribute.DailyActPrzieState.Count; i++)
                        {
                            if (PlayState.mainPlayer.Attribute.DailyActPrzieState[i].ActType == PlayState.mainPlayer.Attribute.CurDailyActType
                                && PlayState.mainPlayer.Attribute.DailyActPrzieState[i].Level == mNonPersistenLogicMember.nandu)
                            {
                                xunzhangx++;
                            }
                        }
                        if ((int)mNonPersistenLogicMember.nandu < (int)curLevelz && xunzhangx > 0)
                        {


                            string heji1 = "";
                            string heji2 = "";
                            if (curLevelz == DailyActivityLevel.E_DAL_DIFFICULTY)
                            {
                                heji1 = StrTable.getStr(100743);
                                heji2 = StrTable.getStr(100744);
                            }
                            if (curLevelz == DailyActivityLevel.E_DAL_NIGHTMARE)
                            {
                                heji1 = StrTable.getStr(100744);
                                heji2 = StrTable.getStr(100774);
                            }
                            if (curLevelz == DailyActivityLevel.E_DAL_FOUR)
                            {
                                heji1 = StrTable.getStr(100774);
                                heji2 = StrTable.getStr(100785);
                            }
                            if (curLevelz == DailyActivityLevel.E_DAL_FIVE)
                            {
                                heji1 = StrTable.getStr(100785);
                                heji2 = StrTable.getStr(100786);
                            }
                            Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(StrTable.getStr(100026), string.Format(StrTable.getStr(100748), heji1, heji2), StrTable.getStr(100749), StrTable.getStr(100096), StrTable.getStr(100750), (UI2DBase self) =>
                            {
                                Singleton<MsgBox>.GetSingleton().Hide(self);
                            }, (UI2DBase self) =>
                            {
                                MsgChangeDailyActLevel p = new MsgChangeDailyActLevel();
                                p.type = (int)PlayState.mainPlayer.Attribute.CurDailyActType;
                                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestChangeDailyActLevel, p, ENetSession.ENS_C2S);
                                Singleton<MsgBox>.GetSingleton().Hide(self);
                            }, (UI2DBase self) =>
                            {
                                Singleton<MsgBox>.GetSingleton().Hide(self);
                            });
                        }

                        mNonPersistenLogicMember.WanFa3.localScale = new Vector3(1, 1, 1);
                        mNonPersistenLogicMember.WanFa3.localPosition = new Vector3(-263, 32, 0);
                        CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mWanFa1).gameObject, false);
                        CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mWanFa2).gameObject, false);
                        CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mShengYuCiShu).gameObject, false);
                        CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mXuanZhong).gameObject, false);


                        CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mWanFa3).gameObject, true);
                        CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mSaoDang).gameObject, true);
                        CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mAgain).gameObject, true);
                        CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mNanDu).gameObject, true);
                        CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mTiaoJian).gameObject, true);
                        // TiShi is visible only in this layout; its handler opens the ZhaoCha
                        // comparison at the current difficulty.
                        CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mZhaoChaTiShi).gameObject, true);



                        mNonPersistenLogicMember.MuBiaoJianShu.text = miaoshu.mubiaomiaosu;
                        mNonPersistenLogicMember.JiGeXian.text = miaoshu.jigemiaosu;

                        mNonPersistenLogicMember.ShengYu.text = PlayState.mainPlayer.Attribute.DailyActTicket.ToString();

                        mNonPersistenLogicMember.NanDuLabel.text = miaoshu.nanduname;

                        if (PlayState.mainPlayer.Attribute.DailyActPrzieState.Count == 0)
                        {

                            mNonPersistenLogicMember.JinJieJiangLi.text = miaoshu.liushi;


                        }
                        else
                        {
                            List<MsgDailyActPrzieState> paice = PlayState.mainPlayer.Attribute.DailyActPrzieState;
                            int maxx = 0;
                            DailyActivityScroeStage maxstage = DailyActivityScroeStage.E_DASS_0;
                            for (int i = 0; i < paice.Count; i++)
                            {
                                if (paice[i].ActType == PlayState.mainPlayer.Attribute.CurDailyActType)
                                {
                                    int dang = ((int)paice[i].Level) * 100 + (int)paice[i].stage;
                                    if (dang > maxx)
                                    {
                                        maxstage = paice[i].stage;
                                        maxx = dang;
                                    }
                                }
                            }

                            switch (maxstage)
                            {
                                case DailyActivityScroeStage.E_DASS_60:
                                    mNonPersistenLogicMember.JinJieJiangLi.text = miaoshu.liushi;
                                    break;
                                case DailyActivityScroeStage.E_DASS_70:
                                    mNonPersistenLogicMember.JinJieJiangLi.text = miaoshu.qishi;
                                    break;
                                case DailyActivityScroeStage.E_DASS_80:
                                    mNonPersistenLogicMember.JinJieJiangLi.text = miaoshu.bashi;
                                    break;
                                case DailyActivityScroeStage.E_DASS_90:
                                    mNonPersistenLogicMember.JinJieJiangLi.text = miaoshu.jiushi;
                                    break;
                                case DailyActivityScroeStage.E_DASS_100:
                                    mNonPersistenLogicMember.JinJieJiangLi.text = miaoshu.yibai;
                                    break;
                                case DailyActivityScroeStage.E_DASS_0:
                                    mNonPersistenLogicMember.JinJieJiangLi.text = miaoshu.liushi;
                                    break;
                                default:
                                    break;
                            }


                        }

                       


                        mNonPersistenLogicMember.ChouQuLabel.text = StrTable.getStr(100751);
                        mNonPersistenLogicMember.ChuZhanOrJiangLiLabel.text = StrTable.getStr(100752);
     
                        mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mChuZhanKaZhu).gameObject.SetActive(true);
                        mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBaoXiang).gameObject.SetActive(true);

                        mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mBestCord).text = PlayState.mainPlayer.Attribute.MostScore[(int)mNonPersistenLogicMember.nandu].ToString();



                        List<MsgDailyActPrzieState> mmc = new List<MsgDailyActPrzieState>();

                        for (int i = 0; i < 5; i++)
                        {
                            MsgDailyActPrzieState m = new MsgDailyActPrzieState();
                            m.ActType = PlayState.mainPlayer.Attribute.CurDailyActType;
                            m.Level = mNonPersistenLogicMember.nandu;
                            m.state = 0;

                            m.stage = (DailyActivityScroeStage)(i + 1);
                            mmc.Add(m);
                        }

                        for (int i = 0; i < PlayState.mainPlayer.Attribute.DailyActPrzieState.Count; i++)
                        {
                            for (int j = 0; j < mmc.Count; j++)
                            {
                                if (PlayState.mainPlayer.Attribute.DailyActPrzieState[i].ActType == mmc[j].ActType
                              && PlayState.mainPlayer.Attribute.DailyActPrzieState[i].Level == mmc[j].Level
                              && PlayState.mainPlayer.Attribute.DailyActPrzieState[i].stage == mmc[j].stage)
                                {
                                    mmc[j].state = PlayState.mainPlayer.Attribute.DailyActPrzieState[i].state;
                                }
                            }

                        }

                        for (int i = 0; i < mmc.Count; i++)
                        {
                            if (mmc[i].state == 0)
                            {
                                CommonUtils.SetIcon(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBaoXiang).FindChild((i + 1).ToString()).GetComponent<UISprite>(), "JiChuTuBiao3", "JJC_baoxiang1");
                                CommonUtils.NewBrightIcon(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBaoXiang).FindChild((i + 1).ToString()).GetComponent<UISprite>());
                                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBaoXiang).FindChild((i + 1).ToString() + "/Gou").gameObject.SetActive(false);
                                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBaoXiang).FindChild((i + 1).ToString() + "/Line").gameObject.GetComponent<UISprite>().fillAmount = 0;
                            }
                            if (mmc[i].state == 2)
                            {
                                CommonUtils.SetIcon(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBaoXiang).FindChild((i + 1).ToString()).GetComponent<UISprite>(), "JiChuTuBiao5", "JJC_baoxiang3");
                                CommonUtils.NewGreyIcon(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBaoXiang).FindChild((i + 1).ToString()).GetComponent<UISprite>());
                                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBaoXiang).FindChild((i + 1).ToString() + "/Gou").gameObject.SetActive(true);
                                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBaoXiang).FindChild((i + 1).ToString() + "/Line").gameObject.GetComponent<UISprite>().fillAmount = 1;
                            }
                        }


                        // Fired on each Refresh that lands in this branch.
                        Singleton<GuideLineManager>.GetSingleton().GuideLineTrigger(TriggerType.ZhaoChaWanFaTiShi, mUI2DBase.LogicUIName, "");
                    }
                    break;
                // Selection layout: WanFa1 at full size in the centre (-2,37), with WanFa2 and
                // WanFa3 at 0.8 on the sides (-345,37) and (345,37). These are the start points of
                // the w1p1, w2p1 and w3p1 gather tweens. nandu is not updated in this branch.
                case DailyActivityType.E_DAT_NONE:

                    mNonPersistenLogicMember.WanFa1.localScale = new Vector3(1, 1, 1);
                    mNonPersistenLogicMember.WanFa1.localPosition = new Vector3(-2, 37, 0);
                    mNonPersistenLogicMember.WanFa2.localScale = new Vector3(0.8f, 0.8f, 1);
                    mNonPersistenLogicMember.WanFa2.localPosition = new Vector3(-345, 37, 0);
                    mNonPersistenLogicMember.WanFa3.localScale = new Vector3(0.8f, 0.8f, 1);
                    mNonPersistenLogicMember.WanFa3.localPosition = new Vector3(345, 37, 0);

                    CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mWanFa1).gameObject, true);
                    CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mWanFa2).gameObject, true);
                    CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mWanFa3).gameObject, true);
                    CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mShengYuCiShu).gameObject, true);
                    CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mXuanZhong).gameObject, true);


                    CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mSaoDang).gameObject, false);
                    CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mAgain).gameObject, false);
                    CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mNanDu).gameObject, false);
                    CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mTiaoJian).gameObject, false);
                    CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mZhaoChaTiShi).gameObject, false);


                    // With these texts OpenChuZhan opens the shop; ChuZhanKaZhu and the chests are
                    // hidden.
                    mNonPersistenLogicMember.ChouQuLabel.text = StrTable.getStr(100753);
                    mNonPersistenLogicMember.ChuZhanOrJiangLiLabel.text = StrTable.getStr(100754);

                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mChuZhanKaZhu).gameObject.SetActive(false);
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mJiangLiDuiHuan).gameObject.SetActive(true);
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBaoXiang).gameObject.SetActive(false);

                    break;

            }
            // Written after the switch, so for E_DAT_NONE the stored level is whatever nandu last
            // held.
            mtuichuType = PlayState.mainPlayer.Attribute.CurDailyActType;
            mtuichuLevel = mNonPersistenLogicMember.nandu;



        }

   

        /// <summary>
        /// Attaches every tween once per opening to the newly looked-up widgets. Each is created
        /// disabled, so nothing plays until ShowAnima enables, resets and starts it. Each lasts 0.2
        /// s on a curve with zero slope at both keys, so it eases in and out. Several TweenPosition
        /// and TweenScale components sit on the same card and are told apart only by the field that
        /// holds them.
        /// </summary>
        private void InitDonghua()
        {
            // tiaojianfan and tiaojian are the pair that close and open TiaoJian along x.
            mNonPersistenLogicMember.tiaojianfan = mNonPersistenLogicMember.TiaoJian.gameObject.AddComponent<TweenScale>();
            mNonPersistenLogicMember.tiaojianfan.enabled = false;
            mNonPersistenLogicMember.tiaojianfan.from = new Vector3(1, 1, 1);
            mNonPersistenLogicMember.tiaojianfan.to = new Vector3(0, 1, 1);
            mNonPersistenLogicMember.tiaojianfan.style = UITweener.Style.Once;
            mNonPersistenLogicMember.tiaojianfan.duration = 0.2f;
            mNonPersistenLogicMember.tiaojianfan.animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 0f), new Keyframe(1f, 1f, 0f, 0f));

            //wan1 center
            mNonPersistenLogicMember.w1p1fan = mNonPersistenLogicMember.WanFa1.gameObject.AddComponent<TweenPosition>();
            mNonPersistenLogicMember.w1p1fan.enabled = false;
            mNonPersistenLogicMember.w1p1fan.from = new Vector3(-263, 32, 0);
            mNonPersistenLogicMember.w1p1fan.to = new Vector3(-2, 32, 0);
            mNonPersistenLogicMember.w1p1fan.duration = 0.2f;
            mNonPersistenLogicMember.w1p1fan.animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 0f), new Keyframe(1f, 1f, 0f, 0f));

            //wan2 center
            mNonPersistenLogicMember.w2p1fan = mNonPersistenLogicMember.WanFa2.gameObject.AddComponent<TweenPosition>();
            mNonPersistenLogicMember.w2p1fan.enabled = false;
            mNonPersistenLogicMember.w2p1fan.from = new Vector3(-263, 32, 0);
            mNonPersistenLogicMember.w2p1fan.to = new Vector3(-2, 32, 0);
            mNonPersistenLogicMember.w2p1fan.duration = 0.2f;
            mNonPersistenLogicMember.w2p1fan.animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 0f), new Keyframe(1f, 1f, 0f, 0f));

            //wan3 center
            mNonPersistenLogicMember.w3p1fan = mNonPersistenLogicMember.WanFa3.gameObject.AddComponent<TweenPosition>();
            mNonPersistenLogicMember.w3p1fan.enabled = false;
            mNonPersistenLogicMember.w3p1fan.from = new Vector3(-263, 32, 0);
            mNonPersistenLogicMember.w3p1fan.to = new Vector3(-2, 32, 0);
            mNonPersistenLogicMember.w3p1fan.duration = 0.2f;
            mNonPersistenLogicMember.w3p1fan.animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 0f), new Keyframe(1f, 1f, 0f, 0f));

            //wan2 side
            mNonPersistenLogicMember.w2p2fan = mNonPersistenLogicMember.WanFa2.gameObject.AddComponent<TweenPosition>();
            mNonPersistenLogicMember.w2p2fan.enabled = false;
            mNonPersistenLogicMember.w2p2fan.from = new Vector3(-2, 32, 0);
            mNonPersistenLogicMember.w2p2fan.to = new Vector3(-345, 37, 0);
            mNonPersistenLogicMember.w2p2fan.duration = 0.2f;
            mNonPersistenLogicMember.w2p2fan.animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 0f), new Keyframe(1f, 1f, 0f, 0f));

            //wan3 side
            mNonPersistenLogicMember.w3p2fan = mNonPersistenLogicMember.WanFa3.gameObject.AddComponent<TweenPosition>();
            mNonPersistenLogicMember.w3p2fan.enabled = false;
            mNonPersistenLogicMember.w3p2fan.from = new Vector3(-2, 32, 0);
            mNonPersistenLogicMember.w3p2fan.to = new Vector3(345, 37, 0);
            mNonPersistenLogicMember.w3p2fan.duration = 0.2f;
            mNonPersistenLogicMember.w3p2fan.animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 0f), new Keyframe(1f, 1f, 0f, 0f));

            //wan1 center sfan
            mNonPersistenLogicMember.w1sfan = mNonPersistenLogicMember.WanFa1.gameObject.AddComponent<TweenScale>();
            mNonPersistenLogicMember.w1sfan.enabled = false;
            mNonPersistenLogicMember.w1sfan.from = new Vector3(1, 1, 1);
            mNonPersistenLogicMember.w1sfan.to = new Vector3(0.8f, 0.8f, 1);
            mNonPersistenLogicMember.w1sfan.style = UITweener.Style.Once;
            mNonPersistenLogicMember.w1sfan.duration = 0.2f;
            mNonPersistenLogicMember.w1sfan.animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 0f), new Keyframe(1f, 1f, 0f, 0f));

            //wan2 center sfan
            mNonPersistenLogicMember.w2sfan = mNonPersistenLogicMember.WanFa2.gameObject.AddComponent<TweenScale>();
            mNonPersistenLogicMember.w2sfan.enabled = false;
            mNonPersistenLogicMember.w2sfan.from = new Vector3(1, 1, 1);
            mNonPersistenLogicMember.w2sfan.to = new Vector3(0.8f, 0.8f, 1);
            mNonPersistenLogicMember.w2sfan.style = UITweener.Style.Once;
            mNonPersistenLogicMember.w2sfan.duration = 0.2f;
            mNonPersistenLogicMember.w2sfan.animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 0f), new Keyframe(1f, 1f, 0f, 0f));

            //wan3 center sfan
            mNonPersistenLogicMember.w3sfan = mNonPersistenLogicMember.WanFa3.gameObject.AddComponent<TweenScale>();
            mNonPersistenLogicMember.w3sfan.enabled = false;
            mNonPersistenLogicMember.w3sfan.from = new Vector3(1, 1, 1);
            mNonPersistenLogicMember.w3sfan.to = new Vector3(0.8f, 0.8f, 1);
            mNonPersistenLogicMember.w3sfan.style = UITweener.Style.Once;
            mNonPersistenLogicMember.w3sfan.duration = 0.2f;
            mNonPersistenLogicMember.w3sfan.animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 0f), new Keyframe(1f, 1f, 0f, 0f));


            //wan1 center
            mNonPersistenLogicMember.w1p1 = mNonPersistenLogicMember.WanFa1.gameObject.AddComponent<TweenPosition>();
            mNonPersistenLogicMember.w1p1.enabled = false;
            mNonPersistenLogicMember.w1p1.from = new Vector3(-2, 37, 0);
            mNonPersistenLogicMember.w1p1.to = new Vector3(-2, 32, 0);
            mNonPersistenLogicMember.w1p1.duration = 0.2f;
            mNonPersistenLogicMember.w1p1.animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 0f), new Keyframe(1f, 1f, 0f, 0f));

            // w1p2, and likewise w2p2 and w3p2 below, run from the centre to the left slot
            // (-263,32), so whichever card was chosen lands where Refresh draws it.
            mNonPersistenLogicMember.w1p2 = mNonPersistenLogicMember.WanFa1.gameObject.AddComponent<TweenPosition>();
            mNonPersistenLogicMember.w1p2.enabled = false;
            mNonPersistenLogicMember.w1p2.from = new Vector3(-2, 32, 0);
            mNonPersistenLogicMember.w1p2.to = new Vector3(-263, 32, 0);
            mNonPersistenLogicMember.w1p2.duration = 0.2f;
            mNonPersistenLogicMember.w1p2.animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 0f), new Keyframe(1f, 1f, 0f, 0f));

            //wan2 center
            mNonPersistenLogicMember.w2p1 = mNonPersistenLogicMember.WanFa2.gameObject.AddComponent<TweenPosition>();
            mNonPersistenLogicMember.w2p1.enabled = false;
            mNonPersistenLogicMember.w2p1.from = new Vector3(-345, 37, 0);
            mNonPersistenLogicMember.w2p1.to = new Vector3(-2, 32, 0);
            mNonPersistenLogicMember.w2p1.duration = 0.2f;
            mNonPersistenLogicMember.w2p1.animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 0f), new Keyframe(1f, 1f, 0f, 0f));

            mNonPersistenLogicMember.w2p2 = mNonPersistenLogicMember.WanFa2.gameObject.AddComponent<TweenPosition>();
            mNonPersistenLogicMember.w2p2.enabled = false;
            mNonPersistenLogicMember.w2p2.from = new Vector3(-2, 32, 0);
            mNonPersistenLogicMember.w2p2.to = new Vector3(-263, 32, 0);
            mNonPersistenLogicMember.w2p2.duration = 0.2f;
            mNonPersistenLogicMember.w2p2.animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 0f), new Keyframe(1f, 1f, 0f, 0f));

            //wan3 center
            mNonPersistenLogicMember.w3p1 = mNonPersistenLogicMember.WanFa3.gameObject.AddComponent<TweenPosition>();
            mNonPersistenLogicMember.w3p1.enabled = false;
            mNonPersistenLogicMember.w3p1.from = new Vector3(345, 37, 0);
            mNonPersistenLogicMember.w3p1.to = new Vector3(-2, 32, 0);
            mNonPersistenLogicMember.w3p1.duration = 0.2f;
            mNonPersistenLogicMember.w3p1.animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 0f), new Keyframe(1f, 1f, 0f, 0f));

            mNonPersistenLogicMember.w3p2 = mNonPersistenLogicMember.WanFa3.gameObject.AddComponent<TweenPosition>();
            mNonPersistenLogicMember.w3p2.enabled = false;
            mNonPersistenLogicMember.w3p2.from = new Vector3(-2, 32, 0);
            mNonPersistenLogicMember.w3p2.to = new Vector3(-263, 32, 0);
            mNonPersistenLogicMember.w3p2.duration = 0.2f;
            mNonPersistenLogicMember.w3p2.animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 0f), new Keyframe(1f, 1f, 0f, 0f));

            //挑战条出现
            mNonPersistenLogicMember.tiaojian = mNonPersistenLogicMember.TiaoJian.gameObject.AddComponent<TweenScale>();
            mNonPersistenLogicMember.tiaojian.enabled = false;
            mNonPersistenLogicMember.tiaojian.from = new Vector3(0, 1, 1);
            mNonPersistenLogicMember.tiaojian.to = new Vector3(1, 1, 1);
            mNonPersistenLogicMember.tiaojian.style = UITweener.Style.Once;
            mNonPersistenLogicMember.tiaojian.duration = 0.2f;
            mNonPersistenLogicMember.tiaojian.animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 0f), new Keyframe(1f, 1f, 0f, 0f));

            //wan1 center sfan
            mNonPersistenLogicMember.w1s = mNonPersistenLogicMember.WanFa1.gameObject.AddComponent<TweenScale>();
            mNonPersistenLogicMember.w1s.enabled = false;
            mNonPersistenLogicMember.w1s.from = new Vector3(1, 1, 1);
            mNonPersistenLogicMember.w1s.to = new Vector3(0.8f, 0.8f, 1);
            mNonPersistenLogicMember.w1s.style = UITweener.Style.Once;
            mNonPersistenLogicMember.w1s.duration = 0.2f;
            mNonPersistenLogicMember.w1s.animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 0f), new Keyframe(1f, 1f, 0f, 0f));

            //wan1 center zhengfan
            mNonPersistenLogicMember.w1f = mNonPersistenLogicMember.WanFa1.gameObject.AddComponent<TweenScale>();
            mNonPersistenLogicMember.w1f.enabled = false;
            mNonPersistenLogicMember.w1f.from = new Vector3(0.8f, 0.8f, 1);
            mNonPersistenLogicMember.w1f.to = new Vector3(1, 1, 1);
            mNonPersistenLogicMember.w1f.style = UITweener.Style.Once;
            mNonPersistenLogicMember.w1f.duration = 0.2f;
            mNonPersistenLogicMember.w1f.animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 0f), new Keyframe(1f, 1f, 0f, 0f));

            //wan2 center zhengfan
            mNonPersistenLogicMember.w2f = mNonPersistenLogicMember.WanFa2.gameObject.AddComponent<TweenScale>();
            mNonPersistenLogicMember.w2f.enabled = false;
            mNonPersistenLogicMember.w2f.from = new Vector3(0.8f, 0.8f, 1);
            mNonPersistenLogicMember.w2f.to = new Vector3(1, 1, 1);
            mNonPersistenLogicMember.w2f.style = UITweener.Style.Once;
            mNonPersistenLogicMember.w2f.duration = 0.2f;
            mNonPersistenLogicMember.w2f.animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 0f), new Keyframe(1f, 1f, 0f, 0f));

            //wan2 center sfan
            mNonPersistenLogicMember.w2s = mNonPersistenLogicMember.WanFa2.gameObject.AddComponent<TweenScale>();
            mNonPersistenLogicMember.w2s.enabled = false;
            mNonPersistenLogicMember.w2s.from = new Vector3(1, 1, 1);
            mNonPersistenLogicMember.w2s.to = new Vector3(0.8f, 0.8f, 1);
            mNonPersistenLogicMember.w2s.style = UITweener.Style.Once;
            mNonPersistenLogicMember.w2s.duration = 0.2f;
            mNonPersistenLogicMember.w2s.animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 0f), new Keyframe(1f, 1f, 0f, 0f));

            //wan3 center zhengfan
            mNonPersistenLogicMember.w3f = mNonPersistenLogicMember.WanFa3.gameObject.AddComponent<TweenScale>();
            mNonPersistenLogicMember.w3f.enabled = false;
            mNonPersistenLogicMember.w3f.from = new Vector3(0.8f, 0.8f, 1);
            mNonPersistenLogicMember.w3f.to = new Vector3(1, 1, 1);
            mNonPersistenLogicMember.w3f.style = UITweener.Style.Once;
            mNonPersistenLogicMember.w3f.duration = 0.2f;
            mNonPersistenLogicMember.w3f.animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 0f), new Keyframe(1f, 1f, 0f, 0f));

            //wan3 center sfan
            mNonPersistenLogicMember.w3s = mNonPersistenLogicMember.WanFa3.gameObject.AddComponent<TweenScale>();
            mNonPersistenLogicMember.w3s.enabled = false;
            mNonPersistenLogicMember.w3s.from = new Vector3(1, 1, 1);
            mNonPersistenLogicMember.w3s.to = new Vector3(0.8f, 0.8f, 1);
            mNonPersistenLogicMember.w3s.style = UITweener.Style.Once;
            mNonPersistenLogicMember.w3s.duration = 0.2f;
            mNonPersistenLogicMember.w3s.animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 0f), new Keyframe(1f, 1f, 0f, 0f));

        }

        /// <summary>
        /// Plays when a new type arrives through EN_NIER_UPDATERUKOU. It opens ZhuDangUI with 8 at
        /// the start and closes it at the end. All waits use real time, so Time.timeScale does not
        /// stretch them. Worst case: 1.2 s of reroll steps, 1.2 s of highlight pulses and 2.6 s for
        /// the ZhaoCha ending, 5.0 s in total. It finishes with Refresh, which snaps every widget
        /// to the final layout.
        /// </summary>
        IEnumerator ShowAnima(DailyActivityType wanfa)
        {
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ZhuDangUI>().Open(8f);
            // Reroll path: close TiaoJian, slide the previous card from the left slot to the
            // centre while shrinking it, stack the other two cards on it, then fan cards 2 and 3
            // out to the sides.
            if (mNonPersistenLogicMember.IsChongChou)
            {
                mNonPersistenLogicMember.tiaojianfan.enabled = true;
                mNonPersistenLogicMember.tiaojianfan.ResetToBeginning();
                mNonPersistenLogicMember.tiaojianfan.PlayForward();
                yield return new WaitForSecondsRealtime(0.3f);

                if (mNonPersistenLogicMember.ChongChouQiantype == DailyActivityType.E_DAT_PAOKU)
                {
                    mNonPersistenLogicMember.w1p1fan.enabled = true;
                    mNonPersistenLogicMember.w1p1fan.ResetToBeginning();
                    mNonPersistenLogicMember.w1p1fan.PlayForward();

                    mNonPersistenLogicMember.w1sfan.enabled = true;
                    mNonPersistenLogicMember.w1sfan.ResetToBeginning();
                    mNonPersistenLogicMember.w1sfan.PlayForward();
                    yield return new WaitForSecondsRealtime(0.3f);
                    // The other two cards are placed at the moved card's position so they appear
                    // to come out from it, and the moved card gets depth 3.
                    mNonPersistenLogicMember.WanFa2.localPosition = mNonPersistenLogicMember.WanFa1.localPosition;
                    mNonPersistenLogicMember.WanFa3.localPosition = mNonPersistenLogicMember.WanFa1.localPosition;
                    mUI2DBase.GetComponent<UIWidget>(mUI2DBase.GameObject.transform, mWanFa1).depth = 3;
                    CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mWanFa1).gameObject, true);
                    CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mWanFa2).gameObject, true);
                    CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mWanFa3).gameObject, true);
                }
                if (mNonPersistenLogicMember.ChongChouQiantype == DailyActivityType.E_DAT_DAZHUANG)
                {
                    mNonPersistenLogicMember.w2p1fan.enabled = true;
                    mNonPersistenLogicMember.w2p1fan.ResetToBeginning();
                    mNonPersistenLogicMember.w2p1fan.PlayForward();


                    mNonPersistenLogicMember.w2sfan.enabled = true;
                    mNonPersistenLogicMember.w2sfan.ResetToBeginning();
                    mNonPersistenLogicMember.w2sfan.PlayForward();
                    yield return new WaitForSecondsRealtime(0.3f);
                    mNonPersistenLogicMember.WanFa1.localPosition = mNonPersistenLogicMember.WanFa2.localPosition;
                    mNonPersistenLogicMember.WanFa3.localPosition = mNonPersistenLogicMember.WanFa2.localPosition;

                    mUI2DBase.GetComponent<UIWidget>(mUI2DBase.GameObject.transform, mWanFa2).depth = 3;
                    CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mWanFa1).gameObject, true);
                    CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mWanFa2).gameObject, true);
                    CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mWanFa3).gameObject, true);
                }
                if (mNonPersistenLogicMember.ChongChouQiantype == DailyActivityType.E_DAT_ZHAOCHA)
                {
                    mNonPersistenLogicMember.w3p1fan.enabled = true;
                    mNonPersistenLogicMember.w3p1fan.ResetToBeginning();
                    mNonPersistenLogicMember.w3p1fan.PlayForward();


                    mNonPersistenLogicMember.w3sfan.enabled = true;
                    mNonPersistenLogicMember.w3sfan.ResetToBeginning();
                    mNonPersistenLogicMember.w3sfan.PlayForward();
                    yield return new WaitForSecondsRealtime(0.3f);
                    mNonPersistenLogicMember.WanFa1.localPosition = mNonPersistenLogicMember.WanFa3.localPosition;
                    mNonPersistenLogicMember.WanFa2.localPosition = mNonPersistenLogicMember.WanFa3.localPosition;
                    mUI2DBase.GetComponent<UIWidget>(mUI2DBase.GameObject.transform, mWanFa3).depth = 3;
                    CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mWanFa1).gameObject, true);
                    CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mWanFa2).gameObject, true);
                    CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mWanFa3).gameObject, true);
                }


                // Each reroll ends with the same fan-out of cards 2 and 3, whichever card was
                // shown before, which leaves card 1 in the centre.
                yield return new WaitForSecondsRealtime(0.3f);
                mNonPersistenLogicMember.w2p2fan.enabled = true;
                mNonPersistenLogicMember.w2p2fan.ResetToBeginning();
                mNonPersistenLogicMember.w2p2fan.PlayForward();

                mNonPersistenLogicMember.w3p2fan.enabled = true;
                mNonPersistenLogicMember.w3p2fan.ResetToBeginning();
                mNonPersistenLogicMember.w3p2fan.PlayForward();


                yield return new WaitForSecondsRealtime(0.3f);
            }

            // Cleared before the pulses, so the next animation skips the reroll steps unless Again
            // sets the flag again.
            mNonPersistenLogicMember.IsChongChou = false;
            CommonUtils.VisableByRot(mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mChouQu).gameObject, false);
            CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mXuanZhong).gameObject, false);
            CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mShengYuCiShu).gameObject, false);

            Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_040", UISoundManager.UISoundType._force);

            // The loop runs once with i = 0, so each wait is 0.2 s, the same as the tween length.
            // The six steps shrink card 1, grow card 2, shrink card 2, grow card 3, shrink card 3
            // and grow card 1, moving the highlight once around and back to card 1.
            for (int i = 0; i < 1; i++)
            {
                mNonPersistenLogicMember.w1s.enabled = true;
                mNonPersistenLogicMember.w1s.ResetToBeginning();
                mNonPersistenLogicMember.w1s.PlayForward();
                yield return new WaitForSecondsRealtime(0.2f + i / 10f);


                mNonPersistenLogicMember.w2f.enabled = true;
                mNonPersistenLogicMember.w2f.ResetToBeginning();
                mNonPersistenLogicMember.w2f.PlayForward();
                yield return new WaitForSecondsRealtime(0.2f + i / 10f);


                mNonPersistenLogicMember.w2s.enabled = true;
                mNonPersistenLogicMember.w2s.ResetToBeginning();
                mNonPersistenLogicMember.w2s.PlayForward();
                yield return new WaitForSecondsRealtime(0.2f + i / 10f);


                mNonPersistenLogicMember.w3f.enabled = true;
                mNonPersistenLogicMember.w3f.ResetToBeginning();
                mNonPersistenLogicMember.w3f.PlayForward();
                yield return new WaitForSecondsRealtime(0.2f + i / 10f);


                mNonPersistenLogicMember.w3s.enabled = true;
                mNonPersistenLogicMember.w3s.ResetToBeginning();
                mNonPersistenLogicMember.w3s.PlayForward();
                yield return new WaitForSecondsRealtime(0.2f + i / 10f);

                mNonPersistenLogicMember.w1f.enabled = true;
                mNonPersistenLogicMember.w1f.ResetToBeginning();
                mNonPersistenLogicMember.w1f.PlayForward();
                yield return new WaitForSecondsRealtime(0.2f + i / 10f);
            }

            // Ending for the chosen card: raise it to depth 4, gather all three cards to the
            // centre, hide the other two, flash Particle for 0.2 s, slide the chosen card to the
            // left slot and open TiaoJian. The DAZHUANG and ZHAOCHA endings first continue the
            // pulses so the highlight stops on their own card.
            if (wanfa == DailyActivityType.E_DAT_PAOKU)
            {

                mUI2DBase.GetComponent<UIWidget>(mUI2DBase.GameObject.transform, mWanFa1).depth = 4;
                mNonPersistenLogicMember.w1p1.enabled = true;
                mNonPersistenLogicMember.w1p1.ResetToBeginning();
                mNonPersistenLogicMember.w1p1.PlayForward();

                mNonPersistenLogicMember.w2p1.enabled = true;
                mNonPersistenLogicMember.w2p1.ResetToBeginning();
                mNonPersistenLogicMember.w2p1.PlayForward();

                mNonPersistenLogicMember.w3p1.enabled = true;
                mNonPersistenLogicMember.w3p1.ResetToBeginning();
                mNonPersistenLogicMember.w3p1.PlayForward();
                yield return new WaitForSecondsRealtime(0.3f);
                // After the gather the two other cards are hidden, leaving only the chosen one in
                // the centre.
                CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mWanFa2).gameObject, false);
                CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mWanFa3).gameObject, false);

                yield return new WaitForSecondsRealtime(0.3f);

                // Particle is shown for the 0.2 s before the chosen card slides left, and hidden
                // as the slide starts.
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mParticle).gameObject.SetActive(true);

                yield return new WaitForSecondsRealtime(0.2f);
                mNonPersistenLogicMember.w1p2.enabled = true;
                mNonPersistenLogicMember.w1p2.ResetToBeginning();
                mNonPersistenLogicMember.w1p2.PlayForward();
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mParticle).gameObject.SetActive(false);
                yield return new WaitForSecondsRealtime(0.3f);


                // The x scale is set to 0 before TiaoJian is made visible, so it does not appear
                // at full width for a frame; tiaojian then grows x from 0 to 1 and sets z back to
                // 1.
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mTiaoJian).localScale = new Vector3(0, 1, 0);
                CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mTiaoJian).gameObject, true);
                mNonPersistenLogicMember.tiaojian.enabled = true;
                mNonPersistenLogicMember.tiaojian.ResetToBeginning();
                mNonPersistenLogicMember.tiaojian.PlayForward();
                yield return new WaitForSecondsRealtime(0.3f);
            }
            // Two more pulses move the highlight from card 1 to card 2 before the common ending,
            // with 0.3 s waits here instead of 0.2 s.
            if (wanfa == DailyActivityType.E_DAT_DAZHUANG)
            {

                mNonPersistenLogicMember.w1s.enabled = true;
                mNonPersistenLogicMember.w1s.ResetToBeginning();
                mNonPersistenLogicMember.w1s.PlayForward();
                yield return new WaitForSecondsRealtime(0.3f);

                mNonPersistenLogicMember.w2f.enabled = true;
                mNonPersistenLogicMember.w2f.ResetToBeginning();
                mNonPersistenLogicMember.w2f.PlayForward();
                yield return new WaitForSecondsRealtime(0.3f);


                // Depth 4 is set on the chosen card before all three overlap in the centre.
                mUI2DBase.GetComponent<UIWidget>(mUI2DBase.GameObject.transform, mWanFa2).depth = 4;
                mNonPersistenLogicMember.w1p1.enabled = true;
                mNonPersistenLogicMember.w1p1.ResetToBeginning();
                mNonPersistenLogicMember.w1p1.PlayForward();

                mNonPersistenLogicMember.w2p1.enabled = true;
                mNonPersistenLogicMember.w2p1.ResetToBeginning();
                mNonPersistenLogicMember.w2p1.PlayForward();

                mNonPersistenLogicMember.w3p1.enabled = true;
                mNonPersistenLogicMember.w3p1.ResetToBeginning();
                mNonPersistenLogicMember.w3p1.PlayForward();
                yield return new WaitForSecondsRealtime(0.3f);
                CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mWanFa1).gameObject, false);
                CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mWanFa3).gameObject, false);

                yield return new WaitForSecondsRealtime(0.3f);

                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mParticle).gameObject.SetActive(true);

                yield return new WaitForSecondsRealtime(0.2f);
                mNonPersistenLogicMember.w2p2.enabled = true;
                mNonPersistenLogicMember.w2p2.ResetToBeginning();
                mNonPersistenLogicMember.w2p2.PlayForward();
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mParticle).gameObject.SetActive(false);
                yield return new WaitForSecondsRealtime(0.3f);

                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mTiaoJian).localScale = new Vector3(0, 1, 0);
                CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mTiaoJian).gameObject, true);
                mNonPersistenLogicMember.tiaojian.enabled = true;
                mNonPersistenLogicMember.tiaojian.ResetToBeginning();
                mNonPersistenLogicMember.tiaojian.PlayForward();
                yield return new WaitForSecondsRealtime(0.3f);
            }
            // Four more pulses carry the highlight through card 2 to card 3 before the common
            // ending.
            if (wanfa == DailyActivityType.E_DAT_ZHAOCHA)
            {

                mNonPersistenLogicMember.w1s.enabled = true;
                mNonPersistenLogicMember.w1s.ResetToBeginning();
                mNonPersistenLogicMember.w1s.PlayForward();
                yield return new WaitForSecondsRealtime(0.3f);

                mNonPersistenLogicMember.w2f.enabled = true;
                mNonPersistenLogicMember.w2f.ResetToBeginning();
                mNonPersistenLogicMember.w2f.PlayForward();
                yield return new WaitForSecondsRealtime(0.3f);

                mNonPersistenLogicMember.w2s.enabled = true;
                mNonPersistenLogicMember.w2s.ResetToBeginning();
                mNonPersistenLogicMember.w2s.PlayForward();
                yield return new WaitForSecondsRealtime(0.3f);


                mNonPersistenLogicMember.w3f.enabled = true;
                mNonPersistenLogicMember.w3f.ResetToBeginning();
                mNonPersistenLogicMember.w3f.PlayForward();
                yield return new WaitForSecondsRealtime(0.3f);

                mUI2DBase.GetComponent<UIWidget>(mUI2DBase.GameObject.transform, mWanFa3).depth = 4;
                mNonPersistenLogicMember.w1p1.enabled = true;
                mNonPersistenLogicMember.w1p1.ResetToBeginning();
                mNonPersistenLogicMember.w1p1.PlayForward();

                mNonPersistenLogicMember.w2p1.enabled = true;
                mNonPersistenLogicMember.w2p1.ResetToBeginning();
                mNonPersistenLogicMember.w2p1.PlayForward();

                mNonPersistenLogicMember.w3p1.enabled = true;
                mNonPersistenLogicMember.w3p1.ResetToBeginning();
                mNonPersistenLogicMember.w3p1.PlayForward();
                yield return new WaitForSecondsRealtime(0.3f);
                CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mWanFa1).gameObject, false);
                CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mWanFa2).gameObject, false);

                yield return new WaitForSecondsRealtime(0.3f);

                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mParticle).gameObject.SetActive(true);

                yield return new WaitForSecondsRealtime(0.2f);
                mNonPersistenLogicMember.w3p2.enabled = true;
                mNonPersistenLogicMember.w3p2.ResetToBeginning();
                mNonPersistenLogicMember.w3p2.PlayForward();
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mParticle).gameObject.SetActive(false);
                yield return new WaitForSecondsRealtime(0.3f);

                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mTiaoJian).localScale = new Vector3(0, 1, 0);
                CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mTiaoJian).gameObject, true);
                mNonPersistenLogicMember.tiaojian.enabled = true;
                mNonPersistenLogicMember.tiaojian.ResetToBeginning();
                mNonPersistenLogicMember.tiaojian.PlayForward();
                yield return new WaitForSecondsRealtime(0.3f);
            }
            // Enter reappears, and Refresh redraws everything, including the final card position
            // and scale and the TiaoJian texts.
            CommonUtils.VisableByRot(mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mChouQu).gameObject, true);
            Refresh();
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ZhuDangUI>().Close();
            yield return null;
        }
        /// <summary>
        /// Enter button handler, checked in order. No type and no tickets gives a message. A
        /// running cooldown gives a message with the minutes left. With no type, a ticket starts a
        /// type request (optType 0). With a type, the formation must hold enough members before an
        /// entry request is sent. The button's guide step is ended on each path that shows a
        /// message or sends an entry request.
        /// </summary>
        private void ChouQu(GameObject go)
        {

            if (PlayState.mainPlayer.Attribute.CurDailyActType == DailyActivityType.E_DAT_NONE && PlayState.mainPlayer.Attribute.DailyActTicket <= 0)
            {
                GuideUI.Instance().GuideEnd(go.GetInstanceID());
                Event evt1 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt1.AddParam("MSG", StrTable.getStr(100755));
                Singleton<EventManager>.GetSingleton().PostEvent(evt1);
                return;
            }

            if (PlayState.mainPlayer.Attribute.LastDailyPlayTime != "")
            {
                DateTime last = DateTime.Parse(PlayState.mainPlayer.Attribute.LastDailyPlayTime);
                // Remaining cooldown = last play + CDcount - now. The message rounds up to whole
                // minutes as Hours*60 + Minutes + 1, so 1 h 4 min 30 s left reads 65 and exactly 0
                // s left reads 1.
                TimeSpan sp = last.AddSeconds(mNonPersistenLogicMember.CDcount) - CommonUtils.TimeNow;
                if (sp.TotalSeconds >= 0)
                {
                    GuideUI.Instance().GuideEnd(go.GetInstanceID());
                    Event evt1 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                    evt1.AddParam("MSG", string.Format(StrTable.getStr(100756), (sp.Hours* 60+ sp.Minutes+1)));
                    Singleton<EventManager>.GetSingleton().PostEvent(evt1);
                    return;
                }
            }

            // optType 0 asks for a type to be drawn, while Again sends optType 1. Here a ticket
            // count above zero is all that is required.
            if (PlayState.mainPlayer.Attribute.CurDailyActType == DailyActivityType.E_DAT_NONE)
            {
                if (PlayState.mainPlayer.Attribute.DailyActTicket > 0)
                {
                      MsgRequestDailyActType m = new MsgRequestDailyActType();
                      m.optType = 0;
                      Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestDailyActType, m, ENetSession.ENS_C2S);
                    return;
                }
                else
                {
                    GuideUI.Instance().GuideEnd(go.GetInstanceID());
                    Event evt1 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                    evt1.AddParam("MSG", StrTable.getStr(100755));
                    Singleton<EventManager>.GetSingleton().PostEvent(evt1);
                    return;
                }
            }
            else
            {
                GuideUI.Instance().GuideEnd(go.GetInstanceID());
                switch (PlayState.mainPlayer.Attribute.CurDailyActType)
                {
                    case DailyActivityType.E_DAT_PAOKU:
                        // Minimum formation sizes are 1 for PAOKU and 3 for DAZHUANG and ZHAOCHA,
                        // the same sizes OpenChuZhan passes to BuZhenUI.
                        if (PlayState.mainPlayer.GetWuJiangCount(eFormationType.FORMATION_TYPE_PAOKU) < 1)
                        {
                            Event evt1 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                            evt1.AddParam("MSG", StrTable.getStr(100757));
                            Singleton<EventManager>.GetSingleton().PostEvent(evt1);
                            return;
                        }
                        break;
                    case DailyActivityType.E_DAT_DAZHUANG:
                        if (PlayState.mainPlayer.GetWuJiangCount(eFormationType.FORMATION_TYPE_DAZHUANG) < 3)
                        {
                            Event evt1 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                            evt1.AddParam("MSG", StrTable.getStr(100758));
                            Singleton<EventManager>.GetSingleton().PostEvent(evt1);
                            return;
                        }
                        break;
                    case DailyActivityType.E_DAT_ZHAOCHA:
                        if (PlayState.mainPlayer.GetWuJiangCount(eFormationType.FORMATION_TYPE_ZHAOCHA) < 3)
                        {
                            Event evt1 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                            evt1.AddParam("MSG", StrTable.getStr(100758));
                            Singleton<EventManager>.GetSingleton().PostEvent(evt1);
                            return;
                        }
                        break;
                }

                // Recorded in the persistent member before sending, so the entered type and
                // difficulty survive Close.
                mPersistenLogicMember.JinRuLeiXing = PlayState.mainPlayer.Attribute.CurDailyActType;
                mPersistenLogicMember.JinRuNanDu = mNonPersistenLogicMember.nandu;

                // SaoDang false marks a normal entry; OpenSaoDang sends the same message with
                // true.
                MsgRequestEnterDailyActRegion p = new MsgRequestEnterDailyActRegion();
                p.Type = PlayState.mainPlayer.Attribute.CurDailyActType;
                p.Level = mNonPersistenLogicMember.nandu;
                p.SaoDang = false;
                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestEnterDailyActRegion, p, ENetSession.ENS_C2S);

                // The type is saved into BaoCuntype and then cleared locally right after the send.
                // Until the attribute changes again, Refresh draws the selection layout.
                mNonPersistenLogicMember.BaoCuntype = PlayState.mainPlayer.Attribute.CurDailyActType;
                PlayState.mainPlayer.Attribute.CurDailyActType = NetProto.DailyActivityType.E_DAT_NONE;
            }

        }
        /// <summary>
        /// Stopping the animation midway would leave cards between tween positions, so Refresh runs
        /// to snap the layout before the rank list opens.
        /// </summary>
        private void OpenPaiHang(GameObject go)
        {
            if(mNonPersistenLogicMember.mRefresh!=null)
            {
                GameManager.GetSingleton().StopCoroutine(mNonPersistenLogicMember.mRefresh);
                mNonPersistenLogicMember.mRefresh = null;
            }
            Refresh();
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NELYPaiHangUI>().OpenRanListByType();
        }
        /// <summary>
        /// The label text set by Refresh or Again selects the action. String 100752 opens the
        /// formation screen for the current type, with 1 slot for PAOKU and 3 for the others; any
        /// other text opens the shop.
        /// </summary>
        private void OpenChuZhan(GameObject go)
        {
            GuideUI.Instance().GuideEnd(go.GetInstanceID());
            if (mNonPersistenLogicMember.ChuZhanOrJiangLiLabel.text == StrTable.getStr(100752))
            {
                switch (PlayState.mainPlayer.Attribute.CurDailyActType)
                {
                    case DailyActivityType.E_DAT_PAOKU:
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BuZhenUI>().Open(eFormationType.FORMATION_TYPE_PAOKU, 1);
                        break;
                    case DailyActivityType.E_DAT_DAZHUANG:
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BuZhenUI>().Open(eFormationType.FORMATION_TYPE_DAZHUANG, 3);
                        break;
                    case DailyActivityType.E_DAT_ZHAOCHA:
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BuZhenUI>().Open(eFormationType.FORMATION_TYPE_ZHAOCHA, 3);
                        break;
                    // With no current type the click does nothing.
                    default:
                        break;
                }
            }
            else
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NELYShangDianUI>().Open(NELYShangPing.xin);
            }
        }
        /// <summary>
        /// Same stop-and-redraw step as OpenPaiHang, then opens the shop.
        /// </summary>
        private void OpenShangDian(GameObject go)
        {
            GuideUI.Instance().GuideEnd(go.GetInstanceID());
            if(mNonPersistenLogicMember.mRefresh!=null)
            {
                GameManager.GetSingleton().StopCoroutine(mNonPersistenLogicMember.mRefresh);
                mNonPersistenLogicMember.mRefresh = null;
            }
            Refresh();
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NELYShangDianUI>().Open(NELYShangPing.xin);
        }
        /// <summary>
        /// Sweep gates, in order: a nonzero best score at this difficulty, enough currency from
        /// GetAllRMB for the sweep cost, then the saved preference. With preference 0 (also what
        /// PlayerPrefs.GetInt returns for a missing key) and a positive cost, a confirm dialog is
        /// shown. With a zero cost or a nonzero preference the request goes out at once. Each send
        /// saves the type into BaoCuntype and then clears the local type, as ChouQu does.
        /// </summary>
        private void OpenSaoDang(GameObject go)
        {

          

            if (PlayState.mainPlayer.Attribute.MostScore[(int)mNonPersistenLogicMember.nandu] != 0)
            {
                if (PlayState.mainPlayer.Attribute.GetAllRMB() >= Singleton<DailyScoreMgr>.GetSingleton().GetHuaFei().HuaFei)
                {
                    if (PlayerPrefs.GetInt("NELYXianShiSaoDang") == 0)
                    {
                        if (Singleton<DailyScoreMgr>.GetSingleton().GetHuaFei().HuaFei > 0)
                        {
                            // Captured by both lambdas: the fourth callback flips it between 0 and
                            // 1 on each call, and the confirm callback writes its current value to
                            // the preference. Flipping once and then confirming stores 1, so later
                            // sweeps skip the dialog.
                            int baocun = 0;
                            Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancleAndBaoCun(StrTable.getStr(100759), string.Format(StrTable.getStr(100760), Singleton<DailyScoreMgr>.GetSingleton().GetHuaFei().HuaFei), " ", StrTable.getStr(100096), StrTable.getStr(100176), (UI2DBase self) =>
                            {
                                Singleton<MsgBox>.GetSingleton().Hide(self);
                            }, (UI2DBase self) =>
                            {
                                PlayerPrefs.SetInt("NELYXianShiSaoDang", baocun);
                                MsgRequestEnterDailyActRegion p = new MsgRequestEnterDailyActRegion();
                                p.Type = PlayState.mainPlayer.Attribute.CurDailyActType;
                                p.Level = mNonPersistenLogicMember.nandu;
                                p.SaoDang = true;
                                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestEnterDailyActRegion, p, ENetSession.ENS_C2S);

                                mNonPersistenLogicMember.BaoCuntype = PlayState.mainPlayer.Attribute.CurDailyActType;
                                PlayState.mainPlayer.Attribute.CurDailyActType = NetProto.DailyActivityType.E_DAT_NONE;
                                Singleton<MsgBox>.GetSingleton().Hide(self);
                            }, (UI2DBase self) =>
                            {
                                Singleton<MsgBox>.GetSingleton().Hide(self);
                            }, (UI2DBase self) =>
                            {
                                if (baocun == 1)
                                {
                                    baocun = 0;
                                    return;
                                }
                                else
                                {
                                    baocun = 1;
                                    return;
                                }
                            });
                        }
                        else
                        {
                            MsgRequestEnterDailyActRegion p = new MsgRequestEnterDailyActRegion();
                            p.Type = PlayState.mainPlayer.Attribute.CurDailyActType;
                            p.Level = mNonPersistenLogicMember.nandu;
                            p.SaoDang = true;
                            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestEnterDailyActRegion, p, ENetSession.ENS_C2S);

                            mNonPersistenLogicMember.BaoCuntype = PlayState.mainPlayer.Attribute.CurDailyActType;
                            PlayState.mainPlayer.Attribute.CurDailyActType = NetProto.DailyActivityType.E_DAT_NONE;
                        }
                    }
                    else
                    {
                        MsgRequestEnterDailyActRegion p = new MsgRequestEnterDailyActRegion();
                        p.Type = PlayState.mainPlayer.Attribute.CurDailyActType;
                        p.Level = mNonPersistenLogicMember.nandu;
                        p.SaoDang = true;
                        Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestEnterDailyActRegion, p, ENetSession.ENS_C2S);

                        mNonPersistenLogicMember.BaoCuntype = PlayState.mainPlayer.Attribute.CurDailyActType;
                        PlayState.mainPlayer.Attribute.CurDailyActType = NetProto.DailyActivityType.E_DAT_NONE;
                    }
                }
                else
                {
                    // Reached when GetAllRMB is below the sweep cost.
                    Event evt1 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                    evt1.AddParam("MSG", StrTable.getStr(100436));
                    Singleton<EventManager>.GetSingleton().PostEvent(evt1);
                }
            }
            else
            {
                // Reached when there is no best score yet at this difficulty.
                Event evt1 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt1.AddParam("MSG", StrTable.getStr(100761));
                Singleton<EventManager>.GetSingleton().PostEvent(evt1);
            }

        }
        /// <summary>
        /// Reroll. If the player has at least ChongChouHuaFei, it saves the shown type, clears the
        /// local type, marks IsChongChou for ShowAnima and sends optType 1. Otherwise it offers a
        /// dialog whose middle action opens the VIP pay screen.
        /// </summary>
        private void Again(GameObject go)
        {
            if (PlayState.mainPlayer.Attribute.GetAllRMB() >= Singleton<DailyShopMgr>.GetSingleton().ChongChouHuaFei)
            {
                CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mZhaoChaTiShi).gameObject, false);
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBaoXiang).gameObject.SetActive(false);
                CommonUtils.VisableByRot(mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mChouQu).gameObject, false);



                // The shown type goes into both fields: BaoCuntype for result handling and
                // ChongChouQiantype for the reverse slide in ShowAnima.
                mNonPersistenLogicMember.BaoCuntype = PlayState.mainPlayer.Attribute.CurDailyActType;

                mNonPersistenLogicMember.ChongChouQiantype = PlayState.mainPlayer.Attribute.CurDailyActType;
                PlayState.mainPlayer.Attribute.CurDailyActType = NetProto.DailyActivityType.E_DAT_NONE;
                mNonPersistenLogicMember.IsChongChou = true;
                MsgRequestDailyActType m = new MsgRequestDailyActType();
                m.optType = 1;
                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestDailyActType, m, ENetSession.ENS_C2S);
                // Any animation still running is stopped, so it does not overlap the one OnEvent
                // starts on the next EN_NIER_UPDATERUKOU.
                if (mNonPersistenLogicMember.mRefresh != null)
                {
                    GameManager.GetSingleton().StopCoroutine(mNonPersistenLogicMember.mRefresh);
                    mNonPersistenLogicMember.mRefresh = null;
                }
                CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mSaoDang).gameObject, false);
                CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mAgain).gameObject, false);
                CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mNanDu).gameObject, false);

                // Switching the label to string 100754 makes OpenChuZhan open the shop until
                // Refresh sets it back.
                mNonPersistenLogicMember.ChuZhanOrJiangLiLabel.text = StrTable.getStr(100754);

                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mChuZhanKaZhu).gameObject.SetActive(false);
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mJiangLiDuiHuan).gameObject.SetActive(true);
            }

            else
            {
                // The middle action hides the box and posts EN_OPEN_VIP_UI with type PAY; the
                // other two actions only hide it.
                Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(StrTable.getStr(100026), string.Format(StrTable.getStr(100762), Singleton<DailyShopMgr>.GetSingleton().ChongChouHuaFei), "", StrTable.getStr(100096), StrTable.getStr(100099), (UI2DBase self) =>
                {
                    Singleton<MsgBox>.GetSingleton().Hide(self);
                }, (UI2DBase self) =>
                {
                    Singleton<MsgBox>.GetSingleton().Hide(self);
                    Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_VIP_UI);
                    evt.AddParam("type", VIPUIType.PAY);
                    Singleton<EventManager>.GetSingleton().PostEvent(evt);
                    Singleton<MsgBox>.GetSingleton().Hide(self);
                }, (UI2DBase self) =>
                {
                    Singleton<MsgBox>.GetSingleton().Hide(self);
                });
            }
        }
        /// <summary>
        /// Maps chest names to the difficulty's prize fields, 1 to JiangLi60 up to 5 to JiangLi100,
        /// parsed with int.Parse, which throws on non-numeric text. An unmatched name keeps the
        /// value 1. The resulting number is handed to NELYRewardUI.Open.
        /// </summary>
        private void BaoXiangReWard(GameObject go)
        {

            DailyRankPrize tmp = Singleton<DailyRankPrizeMgr>.GetSingleton().GetRankPrizeByNanDu(mNonPersistenLogicMember.nandu);

            int game = 1;

            if (go.name == "1")
            {
                game = int.Parse(tmp.JiangLi60);
            }
            if (go.name == "2")
            {
                game = int.Parse(tmp.JiangLi70);
            }
            if (go.name == "3")
            {
                game = int.Parse(tmp.JiangLi80);
            }
            if (go.name == "4")
            {
                game = int.Parse(tmp.JiangLi90);
            }
            if (go.name == "5")
            {
                game = int.Parse(tmp.JiangLi100);
            }
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NELYRewardUI>().Open(game);
        }
        private void ZhaoChaTS(GameObject go)
        {
            GuideUI.Instance().GuideEnd(go.GetInstanceID());
            // Passes nandu as an int, the same difficulty that Refresh last drew.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NELYZhaoChaDuiBi>().Open((int)mNonPersistenLogicMember.nandu);
        }
        private void ADDmenPiao(GameObject go)
        {
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NELYMenPiaoGouMai>().Open();
        }
        private void OnClickClose(GameObject go)
        {
            Close();
        }
        /// <summary>
        /// Teardown order matters. Update is stopped and the coroutine ended before
        /// mNonPersistenLogicMember is set to null, since both read it. The back and red point
        /// hooks are removed before the 2D UI is destroyed. The lobby and chat are reactivated
        /// after the state becomes closed.
        /// </summary>
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                UnRegistUpdate();
                // RestoreHideAll undoes the HideAll from Open.
                Singleton<UIManager>.GetSingleton().RestoreHideAll();

                UnRegistNonPersistenEvent();
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;

                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().UnRegisterBackEvent();
                Singleton<RedPointSystem>.GetSingleton().GetRedPoint<NELYShopRedPoint>().UnRegisterGameObject();



                // After Destory2DUI the widgets cached in the dropped per-opening state no longer
                // exist.
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;

                Transform daTing = Singleton<UIManager>.GetSingleton().UIRoot2D.transform.Find("DaTingUI");
                Transform chat = Singleton<UIManager>.GetSingleton().UIRoot2D.transform.Find("ChatUI_Mini");
                if (chat != null && !chat.gameObject.activeSelf)
                {
                    chat.gameObject.SetActive(true);
                }
                if (daTing != null && !daTing.gameObject.activeSelf)
                {
                    daTing.gameObject.SetActive(true);
                }
                // ClosePost runs after the screen and its hooks are gone.
                ClosePost("");
            }
        }
        /// <summary>
        /// Handles both event sets on one receiver and returns false in every path. Events arriving
        /// while the screen is closed are dropped, so persistent events have no effect between
        /// Close and the next Open.
        /// </summary>
        private bool OnEvent(Event evt)
        {
           
            if (mState != UIModulesState.open)
            {
                return false;
            }
            EEventName name = evt.GetName();
            switch (name)
            {

              

                case EEventName.EN_UPDATE_NELYMENPIAO:
                    {
                        // Only the two ticket labels are updated; the rest of the screen is not
                        // redrawn.
                        mNonPersistenLogicMember.ShengYuCiShuLabel.text = PlayState.mainPlayer.Attribute.DailyActTicket.ToString();
                        mNonPersistenLogicMember.ShengYu.text = PlayState.mainPlayer.Attribute.DailyActTicket.ToString();
                    }
                    break;
                case EEventName.EN_NIER_UPCurDailyActLevel:
                    {
                        // A difficulty change redraws the whole screen, which also re-evaluates
                        // the level-change prompt.
                        Refresh();
                    }
                    break;
                // A new type has arrived. The handler ends the Enter guide step, stores the type
                // from the info param in BaoCuntype and starts ShowAnima on GameManager. The
                // animation is given CurDailyActType from the player attribute, not the type in
                // the message.
                case EEventName.EN_NIER_UPDATERUKOU:
                    {

                        GuideUI.Instance().GuideEnd(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mChouQu).gameObject.GetInstanceID());
                        NetProto.CMsgDailyuActType p = evt.GetParam("info") as NetProto.CMsgDailyuActType;
                        mNonPersistenLogicMember.BaoCuntype = p.type;

                        mNonPersistenLogicMember.mRefresh = GameManager.GetSingleton().StartCoroutine(ShowAnima(PlayState.mainPlayer.Attribute.CurDailyActType));
                    }
                    break;
                case EEventName.EN_NIER_UPDATESCORE:
                    {
                        mNonPersistenLogicMember.JiFenLabel.text = PlayState.mainPlayer.Attribute.DailyActScore.ToString();
                    }
                    break;
                // Sweep result: a Mark below 60 goes to the fail screen and 60 or more to the win
                // screen, so 59 fails and 60 wins. BaoCuntype is passed because the sweep request
                // cleared CurDailyActType.
                case EEventName.EN_NIER_SAODANGJIEGUO:
                    {
                        mIsSaoDang = true;
                        // The info param is cast with as, so it must carry a
                        // CCMsgResultDailyActToclinet.
                        NetProto.CCMsgResultDailyActToclinet jieguo = evt.GetParam("info") as NetProto.CCMsgResultDailyActToclinet;
                        if (jieguo.Mark < 60)
                        {
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NELYFailUI>().refresh(jieguo, mNonPersistenLogicMember.BaoCuntype);
                        }
                        else
                        {
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NELYWinUI>().refresh(jieguo, mNonPersistenLogicMember.BaoCuntype);
                        }
                    }
                    break;
                // Sends the same normal entry request as the last step of ChouQu for the current
                // type and difficulty, without the formation check or the persistent record.
                case EEventName.EN_NIER_DAZHUANGCHUZHAN:
                    {
                        MsgRequestEnterDailyActRegion p = new MsgRequestEnterDailyActRegion();
                        p.Type = PlayState.mainPlayer.Attribute.CurDailyActType;
                        p.Level = mNonPersistenLogicMember.nandu;
                        p.SaoDang = false;
                        Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestEnterDailyActRegion, p, ENetSession.ENS_C2S);

                        mNonPersistenLogicMember.BaoCuntype = PlayState.mainPlayer.Attribute.CurDailyActType;
                        PlayState.mainPlayer.Attribute.CurDailyActType = NetProto.DailyActivityType.E_DAT_NONE;
                    }
                    break;
            }
            return false;
        }

        /// <summary>
        /// Runs every frame while registered and parses LastDailyPlayTime each time. The countdown
        /// shows total minutes and seconds with two digits each, so 1 h 5 min 7 s left gives 65:07
        /// after string 100763. Once the time has passed, the label is blanked.
        /// </summary>
        public override void Update(float deltaTime)
        {

            if (PlayState.mainPlayer.Attribute.LastDailyPlayTime != "")
            {
                DateTime last = DateTime.Parse(PlayState.mainPlayer.Attribute.LastDailyPlayTime);
                TimeSpan sp = last.AddSeconds(mNonPersistenLogicMember.CDcount) - CommonUtils.TimeNow;
                if (sp.TotalSeconds >= 0)
                {
                    mNonPersistenLogicMember.CD.text = StrTable.getStr(100763) + (sp.Hours * 60 + sp.Minutes).ToString("d2") + ":" + sp.Seconds.ToString("d2");
                }
                else
                {
                    mNonPersistenLogicMember.CD.text = "";
                }

            }
        }

        /// <summary>
        /// Opens BaoDianCommonUI with two fixed keys.
        /// </summary>
        void mBaoDianTiShiOnClick(GameObject go)
        {

            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BaoDianCommonUI>().Open("NierPark", "PlayingInstrution");

        }
    }
}
