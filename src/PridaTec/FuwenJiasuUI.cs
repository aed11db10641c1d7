/*
 * Shows a countdown to the next free collection and lets the player collect early, either by
 * paying diamonds or by spending one of two configured items. The remaining time is always rebuilt
 * from the player's FuWenPowStartTime plus the configured hours, minus the client clock; it drives
 * a fill sprite, a particle shape and the diamond prices. Open builds the per-open state and binds
 * the buttons, Update refreshes on timers and runs hold-to-repeat, and every action sends
 * MsgFuWenPowOpt with opt 1 to 4. While a fill animation plays, Update is unregistered and
 * colliders are disabled until ValueEnd restores them; EN_UPDATE_FUWEN refreshes the counts after
 * the server answers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PridaTec
{
    /// <summary>
    /// Panel module whose Init, Open, Update, Close and UnInit move mState through init, open,
    /// close and unInit; Init must run before Open because Open and Update read the hours Init
    /// parses.
    /// </summary>
    class FuwenJiasuUI : BaseUI
    {

        /// <summary>
        /// Snapshot of the held item's inventory count, taken at the first repeat of a hold and
        /// then decremented locally on each repeat without asking the inventory again; it is
        /// static, so every instance shares it.
        /// </summary>
        private static int CurGoodsCount = 0;
        /// <summary>
        /// Becomes true once a hold has taken its snapshot; LongClickUp clears it so the next hold
        /// reads fresh values.
        /// </summary>
        bool IsUseup = false;
        /// <summary>
        /// Limits the "no items" or "already full" prompt to once per hold; LongClickUp clears it.
        /// </summary>
        bool IsFirst = false;
        /// <summary>
        /// Remaining time simulated during a hold, reduced locally by each consumed item so the
        /// label counts down before the server answers.
        /// </summary>
        private TimeSpan timesp1;
        string mUIName = "FuwenJiasuUI";
        /// <summary>
        /// Paths relative to the panel root, resolved in Open and UpdatGoods; they must match the
        /// prefab hierarchy exactly.
        /// </summary>
        string Fuwenyeti = "Left/Fuwendikuang/fuwenboli/fuwenyeti";
        string shouhuotime = "Left/text/shouhuotime";
        string shouhuonum = "Left/text/shouhuonum";
        string zuanshione = "Right/Btn/OneZuanshi/suanshinum";
        string zuanshiten = "Right/Btn/FiveZuanshi/suanshinum";
        string zuanshioneBtn = "Right/Btn/GetOneBTn";
        string zuanshitenBtn = "Right/Btn/GetFiveBtn";
        string shouhuoBtn = "Right/Btn/ShouhuoBtn";
        string closeBtn = "CloseBtn";
        /// <summary>
        /// The suffix after "_" in these node names is parsed as an index into GoddsIdList and
        /// GoodsTiem, so _0 must stay the first added item and _1 the second.
        /// </summary>
        string goods2 = "Right/Goods/RewardGoodsItem_1";
        string goods1 = "Right/Goods/RewardGoodsItem_0";
        string goods1num = "Right/Goods/RewardGoodsItem_0/Num";
        string goods2num = "Right/Goods/RewardGoodsItem_1/Num";
        string nums = "Left/longclickitemnums";
        string gets = "Right/Btn/GetFiveBtn/Label";
        string yetiPar = "Left/Fuwendikuang/fuwenboli/FWParGob/Particle";
        string shouhuoPar = "Right/Btn/Particle";
        /// <summary>
        /// Widget references and state that live only while the panel is open; Open creates it and
        /// Close destroys it and sets it to null.
        /// </summary>
        public class NonPersistenLogicMember
        {
            /// <summary>
            /// True while a goods slot is pressed; Update accumulates hold time only while it is
            /// set.
            /// </summary>
            public bool trigger;

            public int longitems = 0;
            /// <summary>
            /// Multiplier on the 0.5 s repeat interval. Each repeat lowers it by 0.12, down to a
            /// floor of 0.1, so the intervals run 0.5, 0.44, 0.38 s and so on until they settle at
            /// 0.05 s.
            /// </summary>
            public float speed = 1;
            /// <summary>
            /// Hold time since the last repeat; it is reset to 0 after each repeat and on release.
            /// </summary>
            public float time = 0;
            public string CurGoodsId;
            /// <summary>
            /// Filled in Open from param[6] and then param[7], so the list position equals the
            /// slot-name suffix.
            /// </summary>
            public List<string> GoddsIdList = new List<string>();//物品ID 0是符文精华，1是符文碎片
            /// <summary>
            /// Minutes each item removes from the wait, parsed from the item config's mCustomParam1
            /// and compared against the remaining minutes.
            /// </summary>
            public List<int> GoodsTiem = new List<int>();//物品兑换时间
            public List<UILabel> GoodsNum = new List<UILabel>();//物品数量
            public List<float> GoodsValue = new List<float>();//物品使用增加点击数

            public UISprite FuwenYeti;
            public UILabel GetTime;
            public UILabel GetNum;
            public UILabel ZuanshiOne;
            public UILabel ZuanshiTen;
            public UILabel ZunshiGets;
            public bool isCanGet = false;//是否可以兑换
            public GameObject ShouhuoBtn;
            public int FuwenLvel;
            public UILabel LongNums;
            /// <summary>
            /// Items consumed during the current hold; it is shown as "x{n}" and sent as GoodsNum
            /// on release, then reset to 0.
            /// </summary>
            public int longClickItems = 0;
            /// <summary>
            /// Slot index parsed from the pressed object's name in OnPressed; it selects GoodsTiem
            /// and GoodsNum.
            /// </summary>
            public int CurGoodIndex;
            /// <summary>
            /// Animates FuwenYeti's fill. Its mValueFinishHandel and mValueZero callbacks are
            /// switched between ValueEnd and ValueFill depending on which action started the
            /// animation.
            /// </summary>
            public SpriteAmount YetiAnount;
            public NGUIParticle YeTiPar;
            public ParticleSystem YTpar;
            public NGUIParticle ShouHuoPar;
            /// <summary>
            /// The coroutine runs on the GameManager rather than on this panel, so it does not stop
            /// by itself when the panel closes.
            /// </summary>
            public Coroutine mStarAnimation;
            /// <summary>
            /// Called from Close; stops the coroutine before the static member is nulled, since
            /// Play reads that member on every step.
            /// </summary>
            public void Destory()
            {
                if (mStarAnimation != null)
                {
                    GameManager.GetSingleton().StopCoroutine(mStarAnimation);
                    mStarAnimation = null;
                }
            }
        }

        /// <summary>
        /// State kept across Close and Open; created once in Init.
        /// </summary>
        class PersistenLogicMember
        {
            /// <summary>
            /// 符文精华兑换时间
            /// </summary>
            public int ShouHuoTime = 0;
        }
        /// <summary>
        /// Static so the static Play coroutine can reach the particle; it is null whenever the
        /// panel is closed.
        /// </summary>
        public static NonPersistenLogicMember mNonPersistenLogicMember;

        PersistenLogicMember mPersistenLogicMember;
        EventReceiver mEventReceiver;

        void RegistNonPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.EN_UPDATE_FUWEN);//更新符文数据
        }

        void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_UPDATE_FUWEN);
        }

        /// <summary>
        /// When true, Update skips the countdown label, fill and price refresh. It is set when the
        /// wait reaches zero or a hold starts, and cleared by EN_UPDATE_FUWEN and Close.
        /// </summary>
        bool isCanGet = false;
        /// <summary>
        /// OnEvent reads this to re-enable GetOneBox after a free collection from the diamond
        /// button.
        /// </summary>
        bool IsFreeGetSent = false;//免费领取已发送，等待回包
        /// <summary>
        /// Counts up to 30 s between price and particle-shape refreshes; Open and OnEvent set it to
        /// 30 so the next Update refreshes at once.
        /// </summary>
        float time;//三十秒计时
        /// <summary>
        /// Set after a hold lasts over 1 s; LongClickUp then disables both goods colliders if items
        /// were consumed.
        /// </summary>
        bool longClick = false;//长按装态
        float longtime = 0;


        /// <summary>
        /// Remaining wait, computed as start time + ShouHuoTime hours − client now. A value of zero
        /// or less means a free collection is available.
        /// </summary>
        TimeSpan timesp;

        /// <summary>
        /// These colliders are disabled while a request or animation is pending, and ValueEnd turns
        /// them back on.
        /// </summary>
        BoxCollider Goods1Box;
        BoxCollider Goods2Box;
        BoxCollider GetOneBox;
        BoxCollider GetMoreBox;

        /// <summary>
        /// int.Parse throws if param[0] is not numeric, which would stop the panel from
        /// initialising.
        /// </summary>
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(OnEvent);
            mPersistenLogicMember.ShouHuoTime = int.Parse(Singleton<FuwenParamMgr>.GetSingleton().GetParam()[0]);//找表符文兑换时间(小时)
            mState = UIModulesState.init;
        }

        /// <summary>
        /// Unregisters Update and drops the receiver; it does not close an open panel.
        /// </summary>
        public override void UnInit()
        {
            UnRegistUpdate();
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// Acts only when open. Update is unregistered before the member object is nulled, because
        /// Update dereferences it every frame.
        /// </summary>
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                UnRegistUpdate();
                UnRegistNonPersistenEvent();
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;
                isCanGet = false;
                IsFreeGetSent = false;
            }
        }

        /// <summary>
        /// Server-driven refresh after any opt request: it updates the counts and labels,
        /// re-enables the countdown and collect-button logic, and sets time to 30 so prices
        /// recompute on the next frame.
        /// </summary>
        bool OnEvent(Event evt)
        {
            EEventName name = evt.GetName();
            switch (name)
            {
                case EEventName.EN_UPDATE_FUWEN:
                    {
                        UpdatGoods();
                        RefreshLable();
                        isCanGet = false;
                        IsjudgeTime = true;
                        time = 30;
                        if (IsFreeGetSent)
                        {
                            GetOneBox.enabled = true;
                            IsFreeGetSent = false;
                        }
                    }
                    break;
            }
            return false;
        }
        /// <summary>
        /// When false, Update leaves the collect button alone; OnPressed clears it during a hold
        /// and EN_UPDATE_FUWEN sets it again.
        /// </summary>
        bool IsjudgeTime = true;
        /// <summary>
        /// Starts at 1 so the first Update after opening refreshes the countdown label immediately.
        /// </summary>
        float time1 = 1;
        /// <summary>
        /// Recomputes timesp every frame from the stored start time, then runs three independent
        /// blocks: the timed label, fill and price refresh, the collect-button toggle, and
        /// hold-to-repeat.
        /// </summary>
        public override void Update(float deltaTime)
        {
            //计算是否可以领取
            timesp = DateTime.ParseExact(PlayState.mainPlayer.Attribute.FuWenPowStartTime, "yyyy-MM-dd HH:mm:ss", null) + new TimeSpan(mPersistenLogicMember.ShouHuoTime, 0, 0) - CommonUtils.ClientTimeNow;

            if (!isCanGet)
            {
                time1 += Time.deltaTime;
                if (time1 > 1)
                {
                    // Refreshed at most once per second; only the Hours, Minutes and Seconds
                    // components are passed to the format string.
                    mNonPersistenLogicMember.GetTime.text = string.Format(StrTable.getStr(100563), timesp.Hours, timesp.Minutes, timesp.Seconds);
                    // Fill equals the elapsed share of the wait. For example, with 8 configured
                    // hours (480 min) and 2 h 30 min left, it is 1 − 150/480 = 0.6875.
                    mNonPersistenLogicMember.FuwenYeti.fillAmount = 1 - ((float)(timesp.Hours * 60 + timesp.Minutes) / (float)(int.Parse(Singleton<FuwenParamMgr>.GetSingleton().GetParam()[0]) * 60));
                    time1 = 0;
                }
                time += Time.deltaTime;
                // Prices and the particle shape refresh every 30 s rather than every frame.
                if (time > 30)
                {
                    // Distance of the fill from half: a fill of 0.6875 gives 0.5 − 0.3125 =
                    // 0.1875, and a fill of 0.2 gives 0.3.
                    float tem = mNonPersistenLogicMember.FuwenYeti.fillAmount > 0.5 ? (float)(0.5 - (1 - mNonPersistenLogicMember.FuwenYeti.fillAmount)) : (float)(0.5 - mNonPersistenLogicMember.FuwenYeti.fillAmount);
                    // Near empty or near full, the particle surface is hidden instead of shaped.
                    if (mNonPersistenLogicMember.FuwenYeti.fillAmount > 0.03f && mNonPersistenLogicMember.FuwenYeti.fillAmount < 0.97f)
                    {
                        // Width is the chord 2·sqrt(165² − (330·tem)²) of a circle of radius 165.
                        // With tem 0.1875 the width is about 305.9 and the height is 270 − 85.77 ≈
                        // 184.2; at tem 0.5 the width reaches 0.
                        mNonPersistenLogicMember.YeTiPar.transform.localScale = new Vector3((float)Math.Sqrt((float)Math.Pow(165, 2) - (float)Math.Pow(330 * tem, 2)) * 2, (270 - 457.4468f * tem), 0);
                        // From fill 0.3 upward the particle sits at 170·fill; below that it is
                        // lowered further by 4 + 20·(0.2 − fill). For example, fill 0.1 gives 17 −
                        // 6 = 11.
                        if (mNonPersistenLogicMember.FuwenYeti.fillAmount >= 0.3f)
                        {

                            mNonPersistenLogicMember.YeTiPar.transform.localPosition = new Vector3(0, 170f * mNonPersistenLogicMember.FuwenYeti.fillAmount, 0);
                        }
                        else
                        {
                            mNonPersistenLogicMember.YeTiPar.transform.localPosition = new Vector3(0, 170 * mNonPersistenLogicMember.FuwenYeti.fillAmount - (4 - (-20) * (0.2f - mNonPersistenLogicMember.FuwenYeti.fillAmount)), 0);
                        }
                    }
                    else
                    {
                        mNonPersistenLogicMember.YeTiPar.gameObject.SetActive(false);
                    }
                    // The single price is the rate for the next paid collection
                    // (UseZuanShiChongNengCount + 1) times the remaining minutes, divided by
                    // param[10] and rounded up. A rate of 2 with 150 minutes and a divisor of 60
                    // shows ceil(300/60) = 5.
                    if (Singleton<FuwenDiamondMgr>.GetSingleton().GetExpaned((PlayState.mainPlayer.Attribute.UseZuanShiChongNengCount + 1)) * (timesp.Hours * 60 + timesp.Minutes) > 0)
                    {
                        mNonPersistenLogicMember.ZuanshiOne.text = Math.Ceiling((float)(Singleton<FuwenDiamondMgr>.GetSingleton().GetExpaned((PlayState.mainPlayer.Attribute.UseZuanShiChongNengCount + 1)) * (timesp.Hours * 60 + timesp.Minutes)) / float.Parse(Singleton<FuwenParamMgr>.GetSingleton().GetParam()[10])).ToString();
                        // The multi price covers min(VIP cap − collections used, 5) collections
                        // through GetMore.
                        mNonPersistenLogicMember.ZuanshiTen.text = Math.Ceiling(GetMore((PlayState.mainPlayer.Attribute.UseZuanShiChongNengCount + 1), ((Singleton<VipManager>.GetSingleton().FuWenShouHuoCount - PlayState.mainPlayer.Attribute.GetFWPowCount) > 5 ? 5 : (Singleton<VipManager>.GetSingleton().FuWenShouHuoCount - PlayState.mainPlayer.Attribute.GetFWPowCount)), timesp) / float.Parse(Singleton<FuwenParamMgr>.GetSingleton().GetParam()[10])).ToString();
                    }
                    else
                    {
                        // When the product is zero or negative, the single price shows "0", while
                        // the multi price is still computed.
                        mNonPersistenLogicMember.ZuanshiOne.text = "0";
                        mNonPersistenLogicMember.ZuanshiTen.text = Math.Ceiling(GetMore((PlayState.mainPlayer.Attribute.UseZuanShiChongNengCount + 1), ((Singleton<VipManager>.GetSingleton().FuWenShouHuoCount - PlayState.mainPlayer.Attribute.GetFWPowCount) > 5 ? 5 : (Singleton<VipManager>.GetSingleton().FuWenShouHuoCount - PlayState.mainPlayer.Attribute.GetFWPowCount)), timesp) / float.Parse(Singleton<FuwenParamMgr>.GetSingleton().GetParam()[10])).ToString();
                    }
                    // Resetting here makes the next refresh exactly 30 s later.
                    time = 0;
                }
            }
            if (IsjudgeTime)
            {
                // Once the wait is over, the collect button appears and the countdown label fades
                // to near-invisible.
                if (timesp <= new TimeSpan(0, 0, 0))
                {
                    isCanGet = true;
                    mNonPersistenLogicMember.ShouhuoBtn.SetActive(true);
                    mNonPersistenLogicMember.GetTime.alpha = 0.02f;
                }
                else
                {
                    // The label is cleared and the button hidden only on the transition, not on
                    // every frame.
                    if (mNonPersistenLogicMember.ShouhuoBtn.activeSelf == true)
                    {
                        mNonPersistenLogicMember.GetTime.text = string.Empty;
                        mNonPersistenLogicMember.GetTime.alpha = 1;
                        mNonPersistenLogicMember.ShouhuoBtn.SetActive(false);
                    }


                }
            }
            // A press held for more than 1 s counts as a long click for LongClickUp.
            if (mNonPersistenLogicMember.trigger)
            {
                longtime += Time.deltaTime;
                if (longtime > 1f)
                {
                    longClick = true;
                }

            }


            if (mNonPersistenLogicMember.trigger)
            {
                mNonPersistenLogicMember.time += Time.deltaTime;
            }

            // Each time the accumulated hold passes 0.5·speed seconds, one item is consumed
            // locally through LongClick and the interval shrinks.
            if (mNonPersistenLogicMember.time > 0.5f * (mNonPersistenLogicMember.speed))
            {

                LongClick(mNonPersistenLogicMember.CurGoodsId);
                mNonPersistenLogicMember.speed -= 0.12f;
                if (mNonPersistenLogicMember.speed < 0.1f)
                {
                    mNonPersistenLogicMember.speed = 0.1f;
                }
                mNonPersistenLogicMember.time = 0;

            }

        }
        /// <summary>
        /// Sums the price over Getnum consecutive paid collections, starting at count PlayerGetnum.
        /// The first uses the remaining minutes; each later one uses the full period. For example,
        /// start 3, count 3, 150 min left and 480 min per period give r3·150 + r4·480 + r5·480. A
        /// Getnum of zero or less returns 0, and a negative total is raised to 0.
        /// </summary>
        int GetMore(int PlayerGetnum, int Getnum, TimeSpan timesp)
        {
            int tem = 0;
            for (int i = PlayerGetnum; i < PlayerGetnum + Getnum; i++)
            {
                if (i == PlayerGetnum)
                {
                    tem += Singleton<FuwenDiamondMgr>.GetSingleton().GetExpaned(i) * ((timesp.Hours * 60 + timesp.Minutes));
                }
                else
                {
                    tem += Singleton<FuwenDiamondMgr>.GetSingleton().GetExpaned(i) * (int.Parse(Singleton<FuwenParamMgr>.GetSingleton().GetParam()[0]) * 60);
                }
            }
            return tem >= 0 ? tem : 0;
        }
        /// <summary>
        /// Does nothing if the panel is already open. Otherwise it creates the panel and state,
        /// resolves the widgets, sets the initial fill, particle and button from a fresh timesp,
        /// builds the two item slots, binds the buttons and fills in the prices.
        /// </summary>
        public void Open()
        {
            if (mState == UIModulesState.open)
            {
                return;
            }
            // A new state object per open, so values from a previous session do not carry over.
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_5000, UI2DBase.IntractiveWhitSceneType.Default);
            mState = UIModulesState.open;
            RegistNonPersistenEvent();
            mUI2DBase.Show("");
            mNonPersistenLogicMember.FuwenYeti = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, Fuwenyeti).GetComponent<UISprite>();
            mNonPersistenLogicMember.GetNum = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, shouhuonum).GetComponent<UILabel>();
            mNonPersistenLogicMember.GetTime = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, shouhuotime).GetComponent<UILabel>();
            mNonPersistenLogicMember.ZuanshiOne = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, zuanshione).GetComponent<UILabel>();
            mNonPersistenLogicMember.ZuanshiTen = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, zuanshiten).GetComponent<UILabel>();
            mNonPersistenLogicMember.ShouhuoBtn = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, shouhuoBtn).gameObject;
            mNonPersistenLogicMember.LongNums = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, nums).GetComponent<UILabel>();
            mNonPersistenLogicMember.ZunshiGets = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, gets).GetComponent<UILabel>();
            mNonPersistenLogicMember.YetiAnount = mNonPersistenLogicMember.FuwenYeti.GetComponent<SpriteAmount>();
            // Both animation callbacks start as ValueEnd, which re-enables input and Update when
            // an animation ends.
            mNonPersistenLogicMember.YetiAnount.mValueFinishHandel = ValueEnd;
            mNonPersistenLogicMember.YetiAnount.mValueZero = ValueEnd;
            mNonPersistenLogicMember.YeTiPar = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, yetiPar).GetComponent<NGUIParticle>();
            mNonPersistenLogicMember.ShouHuoPar = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, shouhuoPar).GetComponent<NGUIParticle>();


            Goods1Box = CommonUtils.GetGameObject(mUI2DBase.GameObject, goods1).GetComponent<BoxCollider>();
            Goods2Box = CommonUtils.GetGameObject(mUI2DBase.GameObject, goods2).GetComponent<BoxCollider>();
            GetOneBox = CommonUtils.GetGameObject(mUI2DBase.GameObject, zuanshioneBtn).GetComponent<BoxCollider>();
            GetMoreBox = CommonUtils.GetGameObject(mUI2DBase.GameObject, zuanshitenBtn).GetComponent<BoxCollider>();
            // Computed here so the initial fill and prices are correct before the first Update
            // runs.
            timesp = DateTime.ParseExact(PlayState.mainPlayer.Attribute.FuWenPowStartTime, "yyyy-MM-dd HH:mm:ss", null) + new TimeSpan(mPersistenLogicMember.ShouHuoTime, 0, 0) - CommonUtils.ClientTimeNow;

      
            // The particle is created before its scale and position are set below.
            mNonPersistenLogicMember.YeTiPar.HandleCreate();
            mNonPersistenLogicMember.FuwenYeti.fillAmount = 1 - ((float)(timesp.Hours * 60 + timesp.Minutes) / (float)(int.Parse(Singleton<FuwenParamMgr>.GetSingleton().GetParam()[0]) * 60));
            float tem = mNonPersistenLogicMember.FuwenYeti.fillAmount > 0.5 ? (float)(0.5 - (1 - mNonPersistenLogicMember.FuwenYeti.fillAmount)) : (float)(0.5 - mNonPersistenLogicMember.FuwenYeti.fillAmount);
            if (mNonPersistenLogicMember.FuwenYeti.fillAmount > 0.03f && mNonPersistenLogicMember.FuwenYeti.fillAmount < 0.97f)
            {
                mNonPersistenLogicMember.YeTiPar.transform.localScale = new Vector3((float)Math.Sqrt((float)Math.Pow(165, 2) - (float)Math.Pow(330 * tem, 2)) * 2, (270 - 457.4468f * tem), 0);
                if (mNonPersistenLogicMember.FuwenYeti.fillAmount >= 0.3f)
                {

                    mNonPersistenLogicMember.YeTiPar.transform.localPosition = new Vector3(0, 170f * mNonPersistenLogicMember.FuwenYeti.fillAmount, 0);
                }
                else
                {
                    mNonPersistenLogicMember.YeTiPar.transform.localPosition = new Vector3(0, 170 * mNonPersistenLogicMember.FuwenYeti.fillAmount - (4 - (-20) * (0.2f - mNonPersistenLogicMember.FuwenYeti.fillAmount)), 0);
                }
            }
            else
            {
                // Outside the 0.03 to 0.97 range the particle is scaled to zero here, whereas
                // Update deactivates it instead.
                mNonPersistenLogicMember.YeTiPar.gameObject.transform.localScale = new Vector3(0, 0, 0);
            }
            if (timesp <= new TimeSpan(0, 0, 0))
            {
                isCanGet = true;
                mNonPersistenLogicMember.ShouhuoBtn.SetActive(true);
                mNonPersistenLogicMember.GetTime.alpha = 0.02f;
            }
            else
            {
                if (mNonPersistenLogicMember.ShouhuoBtn.activeSelf == true)
                {
                    mNonPersistenLogicMember.GetTime.alpha = 1;
                    mNonPersistenLogicMember.ShouhuoBtn.SetActive(false);
                }
            }

            // Update runs from the next frame on; the slot setup below completes within this call.
            RegistUpdate();

            // Slot 0 is built from param[6] and slot 1 from param[7]; the order of the Add calls
            // must match the _0 and _1 node suffixes.
            mNonPersistenLogicMember.GoddsIdList.Clear();
            GoodsPropertyCfg cfg1 = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(Singleton<FuwenParamMgr>.GetSingleton().GetParam()[6]);
            AnyItemInfo info1 = new AnyItemInfo();
            info1.mID = Singleton<FuwenParamMgr>.GetSingleton().GetParam()[6];
            info1.mPinZhi = (NetProto.PinZhi)cfg1.mQuality;
            info1.mNum = CommonUtils.GetGoodsCount(info1.mID);
            // A tap goes to SendGetByGood and a press or release goes to OnPressed; the default
            // press handling is turned off.
            info1.mOnClick = SendGetByGood;
            info1.mOnPress = OnPressed;
            info1.mDefaultOnPressEnable = false;
            info1.Icon[0] = cfg1.mIconAtlasName;
            info1.Icon[1] = cfg1.mIconSpriteName;
            new AnyItemUI(this, CommonUtils.GetGameObject(mUI2DBase.GameObject, goods1), info1);
            (CommonUtils.GetGameObject(mUI2DBase.GameObject, goods1).transform.FindChild("dis")).GetComponent<UILabel>().text = string.Format(StrTable.getStr(100564), int.Parse(cfg1.mCustomParam1) / 60f);
            mNonPersistenLogicMember.GoddsIdList.Add(info1.mID);
            mNonPersistenLogicMember.GoodsTiem.Clear();
            // GoodsTiem keeps the item's configured minutes; the "dis" label is given that value
            // divided by 60.
            mNonPersistenLogicMember.GoodsTiem.Add(int.Parse(cfg1.mCustomParam1));

            GoodsPropertyCfg cfg2 = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(Singleton<FuwenParamMgr>.GetSingleton().GetParam()[7]);
            AnyItemInfo info2 = new AnyItemInfo();
            info2.mID = Singleton<FuwenParamMgr>.GetSingleton().GetParam()[7];
            info2.mPinZhi = (NetProto.PinZhi)cfg2.mQuality;
            info2.mNum = CommonUtils.GetGoodsCount(info2.mID);
            info2.mOnClick = SendGetByGood;
            info2.mOnPress = OnPressed;
            info2.mDefaultOnPressEnable = false;
            info2.Icon[0] = cfg2.mIconAtlasName;
            info2.Icon[1] = cfg2.mIconSpriteName;
            new AnyItemUI(this, CommonUtils.GetGameObject(mUI2DBase.GameObject, goods2), info2);
            (CommonUtils.GetGameObject(mUI2DBase.GameObject, goods2).transform.FindChild("dis")).GetComponent<UILabel>().text = string.Format(StrTable.getStr(100564), int.Parse(cfg2.mCustomParam1) / 60f);
            mNonPersistenLogicMember.GoddsIdList.Add(info2.mID);
            mNonPersistenLogicMember.GoodsTiem.Add(int.Parse(cfg2.mCustomParam1));

            // GoodsNum labels are indexed by slot, like GoddsIdList.
            mNonPersistenLogicMember.GoodsNum.Clear();
            mNonPersistenLogicMember.GoodsNum.Add(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, goods1num).GetComponent<UILabel>());
            mNonPersistenLogicMember.GoodsNum.Add(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, goods2num).GetComponent<UILabel>());

            // 按钮绑定
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, zuanshioneBtn).gameObject, 0, SendGetOne);
            // Delay 0 for each bound button.
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, zuanshitenBtn).gameObject, 0, SendGetTen);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, shouhuoBtn).gameObject, 0, SendGet);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, closeBtn).gameObject, 0, CloseClick);
            // Initial prices use the same formulas as the 30-second refresh in Update.
            mNonPersistenLogicMember.ZuanshiOne.text = Math.Ceiling((float)(Singleton<FuwenDiamondMgr>.GetSingleton().GetExpaned((PlayState.mainPlayer.Attribute.UseZuanShiChongNengCount + 1)) * (timesp.Hours * 60 + timesp.Minutes)) / float.Parse(Singleton<FuwenParamMgr>.GetSingleton().GetParam()[10])).ToString();
            mNonPersistenLogicMember.ZuanshiTen.text = Math.Ceiling(GetMore((PlayState.mainPlayer.Attribute.UseZuanShiChongNengCount + 1), (Singleton<VipManager>.GetSingleton().FuWenShouHuoCount - PlayState.mainPlayer.Attribute.GetFWPowCount) > 5 ? 5 : (Singleton<VipManager>.GetSingleton().FuWenShouHuoCount - PlayState.mainPlayer.Attribute.GetFWPowCount), timesp) / float.Parse(Singleton<FuwenParamMgr>.GetSingleton().GetParam()[10])).ToString();
            RefreshLable();
            UpdatGoods();

            // Forces the 30-second block to run on the first Update.
            time = 30;
        }

        /// <summary>
        /// Checks, in order: the VIP collection cap, a free collection if the wait is over, too few
        /// diamonds in total (offers the pay screen), and a partial shortfall while CurUsRDTips is
        /// on (confirmation dialog). Otherwise it sends opt 1 and animates the fill to full.
        /// </summary>
        void SendGetOne(GameObject obj)//发送此条是领取一次
        {
            // When the used count has reached the VIP cap, only a prompt is shown.
            if (PlayState.mainPlayer.Attribute.GetFWPowCount >= Singleton<VipManager>.GetSingleton().FuWenShouHuoCount)
            {
                BoxMsg(StrTable.getStr(100565));//提示次数已经上限
                return;
            }

            Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_045", UISoundManager.UISoundType._force, 0f);
            // Recomputed at click time so the free-versus-paid decision uses the current clock.
            timesp = DateTime.ParseExact(PlayState.mainPlayer.Attribute.FuWenPowStartTime, "yyyy-MM-dd HH:mm:ss", null) + new TimeSpan(mPersistenLogicMember.ShouHuoTime, 0, 0) - CommonUtils.ClientTimeNow;
            if (timesp <= new TimeSpan(0, 0, 0))//如果可以免费领取就直接领取，跳出此条函数
            {
                NetProto.MsgFuWenPowOpt info = new NetProto.MsgFuWenPowOpt();
                info.opt = 4;//"当玩家  自然  领取一个符文精华" 

                Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgrequestFuWenPowOpt, info);
                // The button stays disabled until the server answers with EN_UPDATE_FUWEN, so
                // repeated taps cannot send duplicate requests.
                GetOneBox.enabled =  false;
                // Marks the request so OnEvent re-enables GetOneBox when the update arrives.
                IsFreeGetSent = true;
                mNonPersistenLogicMember.ShouHuoPar.HandleCreate();
                return;
            }
            // The price is compared against GetAllRMB, the total balance, using the same formula
            // as the displayed single price.
            if (PlayState.mainPlayer.Attribute.GetAllRMB() < Math.Ceiling((float)(Singleton<FuwenDiamondMgr>.GetSingleton().GetExpaned((PlayState.mainPlayer.Attribute.UseZuanShiChongNengCount + 1)) * (timesp.Hours * 60 + timesp.Minutes)) / float.Parse(Singleton<FuwenParamMgr>.GetSingleton().GetParam()[10])))
            {
                Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(StrTable.getStr(100026),
                    string.Format(StrTable.getStr(100566), Math.Ceiling((float)(Singleton<FuwenDiamondMgr>.GetSingleton().GetExpaned((PlayState.mainPlayer.Attribute.UseZuanShiChongNengCount + 1)) * (timesp.Hours * 60 + timesp.Minutes)) / float.Parse(Singleton<FuwenParamMgr>.GetSingleton().GetParam()[10]))),
                    "",
                    StrTable.getStr(100096),
                    StrTable.getStr(100099),
                    (UI2DBase self) => { Singleton<MsgBox>.GetSingleton().Hide(self); },
                    (UI2DBase self) => {
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                        Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_VIP_UI);
                        evt.AddParam("type", VIPUIType.PAY);
                        Singleton<EventManager>.GetSingleton().PostEvent(evt);
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                        // After posting the pay-screen event, this panel closes itself.
                        Close();
                    },
                    (UI2DBase self) => { Singleton<MsgBox>.GetSingleton().Hide(self); });

                return;

            }
            int cost = (int)Math.Ceiling((float)(Singleton<FuwenDiamondMgr>.GetSingleton().GetExpaned((PlayState.mainPlayer.Attribute.UseZuanShiChongNengCount + 1)) * (timesp.Hours * 60 + timesp.Minutes)) / float.Parse(Singleton<FuwenParamMgr>.GetSingleton().GetParam()[10]));
            // The confirmation path applies only when mCurRMB alone is short but the total covers
            // the cost and CurUsRDTips is on; the dialog is given the cost and the shortfall cost
            // − mCurRMB.
            if (PlayState.mainPlayer.Attribute.mCurRMB < cost && PlayState.mainPlayer.Attribute.GetAllRMB() >= cost && PlayState.mainPlayer.mCompleteMember.CurUsRDTips == true)
            {
                Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancleAndBaoCunForBuyGoods(StrTable.getStr(100026), cost, (cost - PlayState.mainPlayer.Attribute.mCurRMB), StrTable.getStr(100096), StrTable.getStr(100176),
                   (UI2DBase self) => { Singleton<MsgBox>.GetSingleton().Hide(self); },
                    (UI2DBase self) =>
                    {
                        NetProto.MsgFuWenPowOpt info = new NetProto.MsgFuWenPowOpt();
                        info.opt = 1;//"当玩家  用钻石  领取一个符文精华" 
                        Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgrequestFuWenPowOpt, info);
                        GetOneBox.enabled =  false;
                        // Update is unregistered so it cannot overwrite the fill while the sprite
                        // animates to full; ValueFill then runs once when the animation finishes.
                        mNonPersistenLogicMember.YetiAnount.mValueFinishHandel = ValueFill;
                        UnRegistUpdate();
                        mNonPersistenLogicMember.YetiAnount.mGrowValue = 0.06f;
                        mNonPersistenLogicMember.YetiAnount.AddValue(1 - mNonPersistenLogicMember.FuwenYeti.fillAmount);                       
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                    },
                   (UI2DBase self) => { Singleton<MsgBox>.GetSingleton().Hide(self); },
                     (UI2DBase self) => { PlayState.mainPlayer.mCompleteMember.CurUsRDTips = !PlayState.mainPlayer.mCompleteMember.CurUsRDTips; });


                return;
            }

            // Direct purchase when mCurRMB covers the cost or CurUsRDTips is off.
            NetProto.MsgFuWenPowOpt info1 = new NetProto.MsgFuWenPowOpt();
            info1.opt = 1;//"当玩家  用钻石  领取一个符文精华" 
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgrequestFuWenPowOpt, info1);
            GetOneBox.enabled =  false;
            mNonPersistenLogicMember.YetiAnount.mValueFinishHandel = ValueFill;
            UnRegistUpdate();
            mNonPersistenLogicMember.YetiAnount.mGrowValue = 0.06f;
            mNonPersistenLogicMember.YetiAnount.AddValue(1 - mNonPersistenLogicMember.FuwenYeti.fillAmount);
            
        }

        /// <summary>
        /// Buys several collections at once. The count is min(VIP cap − used, 5), for example 3
        /// when the cap is 10 and 7 are used; there is no free branch here.
        /// </summary>
        void SendGetTen(GameObject obj)//连续领取
        {
            if (PlayState.mainPlayer.Attribute.GetFWPowCount >= Singleton<VipManager>.GetSingleton().FuWenShouHuoCount)
            {
                BoxMsg(StrTable.getStr(100565));
                return;
            }

            timesp = DateTime.ParseExact(PlayState.mainPlayer.Attribute.FuWenPowStartTime, "yyyy-MM-dd HH:mm:ss", null) + new TimeSpan(mPersistenLogicMember.ShouHuoTime, 0, 0) - CommonUtils.ClientTimeNow;
            // The total price comes from GetMore over the same count that the label shows.
            if (PlayState.mainPlayer.Attribute.GetAllRMB() < Math.Ceiling(GetMore((PlayState.mainPlayer.Attribute.UseZuanShiChongNengCount + 1), (Singleton<VipManager>.GetSingleton().FuWenShouHuoCount - PlayState.mainPlayer.Attribute.GetFWPowCount) > 5 ? 5 : (Singleton<VipManager>.GetSingleton().FuWenShouHuoCount - PlayState.mainPlayer.Attribute.GetFWPowCount), timesp) / float.Parse(Singleton<FuwenParamMgr>.GetSingleton().GetParam()[10])))
            {
                Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(StrTable.getStr(100026),
                                  string.Format(StrTable.getStr(100566), Math.Ceiling(GetMore((PlayState.mainPlayer.Attribute.UseZuanShiChongNengCount + 1), (Singleton<VipManager>.GetSingleton().FuWenShouHuoCount - PlayState.mainPlayer.Attribute.GetFWPowCount) > 5 ? 5 : (Singleton<VipManager>.GetSingleton().FuWenShouHuoCount - PlayState.mainPlayer.Attribute.GetFWPowCount), timesp) / float.Parse(Singleton<FuwenParamMgr>.GetSingleton().GetParam()[10]))),
                                  "",
                                 StrTable.getStr(100096),
                                 StrTable.getStr(100099),
                                 (UI2DBase self) => { Singleton<MsgBox>.GetSingleton().Hide(self); },
                                 (UI2DBase self) =>
                                 {
                                     Singleton<MsgBox>.GetSingleton().Hide(self);
                                     Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_VIP_UI);
                                     evt.AddParam("type", VIPUIType.PAY);
                                     Singleton<EventManager>.GetSingleton().PostEvent(evt);
                                     Singleton<MsgBox>.GetSingleton().Hide(self);
                                 },
                                 (UI2DBase self) => { Singleton<MsgBox>.GetSingleton().Hide(self); });
                return;
            }

            NetProto.MsgFuWenPowOpt info = new NetProto.MsgFuWenPowOpt();
            // Unlike opt 1, this request disables GetMoreBox and starts one particle burst per
            // collection.
            info.opt = 2;//"当玩家  用钻石  恢复  指定数量的符文精华" 
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgrequestFuWenPowOpt, info);
            GetMoreBox.enabled = false;
            UnRegistUpdate();
            mNonPersistenLogicMember.YetiAnount.mValueFinishHandel = ValueFill;
            int value = (Singleton<VipManager>.GetSingleton().FuWenShouHuoCount - PlayState.mainPlayer.Attribute.GetFWPowCount) > 5 ? 5 : (Singleton<VipManager>.GetSingleton().FuWenShouHuoCount - PlayState.mainPlayer.Attribute.GetFWPowCount);
            mNonPersistenLogicMember.YetiAnount.mGrowValue = 0.1f;
            // The amount passed to the animation is the collection count minus the current fill.
            mNonPersistenLogicMember.YetiAnount.AddValue(value - mNonPersistenLogicMember.FuwenYeti.fillAmount);
            // Kept so Destory can stop it if the panel closes mid-sequence.
            mNonPersistenLogicMember.mStarAnimation = GameManager.GetSingleton().StartCoroutine(Play(value));
              
			
        }
        /// <summary>
        /// Plays value bursts and sounds 0.4 s apart in real time, unaffected by timeScale. It
        /// reads the static member on each step, so it relies on Destory stopping it before that
        /// member is nulled.
        /// </summary>
        static IEnumerator Play(int value)
        {
            while (value > 0)
            {
                mNonPersistenLogicMember.ShouHuoPar.HandleCreate();
                value--;
                Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_045", UISoundManager.UISoundType._force, 0f);
                yield return new WaitForSecondsRealtime(0.4f);
            }
            yield return null;
        }

        /// <summary>
        /// Bound to the collect button that appears once the wait is over. It sends opt 4, empties
        /// the fill immediately and plays the particle; the cap check is the same as for the
        /// diamond buttons.
        /// </summary>
        void SendGet(GameObject obj)//只领取一次
        {
            if (PlayState.mainPlayer.Attribute.GetFWPowCount >= Singleton<VipManager>.GetSingleton().FuWenShouHuoCount)
            {
                BoxMsg(StrTable.getStr(100565));
                return;
            }

            NetProto.MsgFuWenPowOpt info = new NetProto.MsgFuWenPowOpt();
            info.opt = 4;//"当玩家  自然  领取一个符文精华" 

            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgrequestFuWenPowOpt, info);
            mNonPersistenLogicMember.FuwenYeti.fillAmount = 0;
            mNonPersistenLogicMember.ShouHuoPar.HandleCreate();

            Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_044", UISoundManager.UISoundType._force, 0f);
        }
        /// <summary>
        /// With a cap of 10 and 7 used, the count label reads "3/10" and the multi-collect label
        /// receives min(3, 5) = 3.
        /// </summary>
        void RefreshLable()//刷新
        {
            mNonPersistenLogicMember.ZunshiGets.text = string.Format(StrTable.getStr(100567), ((Singleton<VipManager>.GetSingleton().FuWenShouHuoCount - PlayState.mainPlayer.Attribute.GetFWPowCount) > 5 ? 5 : (Singleton<VipManager>.GetSingleton().FuWenShouHuoCount - PlayState.mainPlayer.Attribute.GetFWPowCount)));
            mNonPersistenLogicMember.GetNum.text = (Singleton<VipManager>.GetSingleton().FuWenShouHuoCount - PlayState.mainPlayer.Attribute.GetFWPowCount) + "/" + Singleton<VipManager>.GetSingleton().FuWenShouHuoCount;
        }

        void CloseClick(GameObject obj)
        {
            Close();
        }

        /// <summary>
        /// The slot index comes from the digits after "_" in the pressed object's name. A press
        /// starts hold tracking and suspends the countdown and button logic; a release sends what
        /// the hold consumed.
        /// </summary>
        public void OnPressed(GameObject go, bool state)
        {
            mNonPersistenLogicMember.CurGoodIndex = int.Parse(go.name.Substring(go.name.IndexOf("_") + 1));
            if (state) //当手指按下
            {
                mNonPersistenLogicMember.trigger = true;
                mNonPersistenLogicMember.CurGoodsId = mNonPersistenLogicMember.GoddsIdList[int.Parse(go.name.Substring(go.name.IndexOf("_") + 1))];
                mNonPersistenLogicMember.LongNums.alpha = 1;
                mNonPersistenLogicMember.LongNums.text = "";
                // Stops Update's countdown refresh from overwriting the simulated countdown during
                // the hold.
                isCanGet = true;//不处理
                IsjudgeTime = false;
            }
            else//当手指抬起
            {

                mNonPersistenLogicMember.trigger = false;
                LongClickUp();
                // Cleared after LongClickUp, because LongClickUp sends this count.
                mNonPersistenLogicMember.longClickItems = 0;
            }
        }
        /// <summary>
        /// 长按逻辑
        /// </summary>
        void LongClick(string id)
        {
            if (!IsUseup)
            {
                CurGoodsCount = CommonUtils.GetGoodsCount(id);
                timesp1 = DateTime.ParseExact(PlayState.mainPlayer.Attribute.FuWenPowStartTime, "yyyy-MM-dd HH:mm:ss", null) + new TimeSpan(mPersistenLogicMember.ShouHuoTime, 0, 0) - CommonUtils.ClientTimeNow;
                IsUseup = true;
            }


            // Item count exhausted: the prompt shows once per hold and no further items are
            // consumed.
            if (CurGoodsCount <= 0)//道具超出数量
            {
                if (!IsFirst)
                {
                    BoxMsg(StrTable.getStr(100568));
                    IsFirst = true;
                }
                return;
            }

            // Wait already over in the simulation: the prompt shows once and no further items are
            // consumed.
            if (timesp1 <= new TimeSpan(0, 0, 0))//已领取完，提示
            {
                if (!IsFirst)
                {
                    BoxMsg(StrTable.getStr(100569));
                    IsFirst = true;
                }
                return;
            }
            GoodsPropertyCfg cfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mNonPersistenLogicMember.CurGoodsId);

            if (timesp1 > new TimeSpan(0, 0, 0))
            {
                // If the item covers the remaining minutes, the fill goes to just under full
                // (0.005 short) so it does not reach 1. Otherwise it grows by item minutes / total
                // minutes, for example 60/480 = 0.125.
                if (timesp1.Hours * 60 + timesp1.Minutes <= mNonPersistenLogicMember.GoodsTiem[mNonPersistenLogicMember.CurGoodIndex])
                {
                    // The animation is reset before each step so the steps do not stack.
                    mNonPersistenLogicMember.YetiAnount.Reset();
                    mNonPersistenLogicMember.YetiAnount.AddValue(1 - mNonPersistenLogicMember.FuwenYeti.fillAmount - 0.005f);
                    
                }

                else
                {
                    mNonPersistenLogicMember.YetiAnount.Reset();
                    mNonPersistenLogicMember.YetiAnount.AddValue((int.Parse(cfg.mCustomParam1)) / (float)(int.Parse(Singleton<FuwenParamMgr>.GetSingleton().GetParam()[0]) * 60));
                   
                }
                mNonPersistenLogicMember.GetTime.alpha = 1;
                mNonPersistenLogicMember.ShouhuoBtn.SetActive(false);
            }
            else
            {
                mNonPersistenLogicMember.ShouhuoBtn.SetActive(true);
                mNonPersistenLogicMember.GetTime.alpha = 0.02f;
            }

            // The simulated time drops by the item's minutes in whole hours (integer division, so
            // 120 min gives 2 h).
            if (mNonPersistenLogicMember.CurGoodsId == mNonPersistenLogicMember.GoddsIdList[0])//物品1
            {
                timesp1 -= new TimeSpan((mNonPersistenLogicMember.GoodsTiem[0] / 60), 0, 0);
            }
            else if (mNonPersistenLogicMember.CurGoodsId == mNonPersistenLogicMember.GoddsIdList[1])//物品2
            {
                timesp1 -= new TimeSpan((mNonPersistenLogicMember.GoodsTiem[1] / 60), 0, 0);
            }
            CurGoodsCount--;
            // When the simulated wait reaches zero, the countdown label is hidden completely.
            if (timesp1 <= new TimeSpan(0, 0, 0))
            {
                mNonPersistenLogicMember.GetTime.alpha = 0;
            }
            mNonPersistenLogicMember.GetTime.text = string.Format(StrTable.getStr(100563), timesp1.Hours, timesp1.Minutes, timesp1.Seconds);
            // The slot's count label shows the locally decremented snapshot, ahead of the server's
            // reply.
            mNonPersistenLogicMember.GoodsNum[mNonPersistenLogicMember.CurGoodIndex].text = CurGoodsCount.ToString();
            mNonPersistenLogicMember.longClickItems++;
            mNonPersistenLogicMember.LongNums.text = "x" + mNonPersistenLogicMember.longClickItems.ToString();
            // Restarting the tween pulses the "xN" label on every repeat.
            mNonPersistenLogicMember.LongNums.GetComponent<TweenScale>().ResetToBeginning();
            mNonPersistenLogicMember.LongNums.GetComponent<TweenScale>().PlayForward();
        }

        /// <summary>
        /// 长按物品完毕
        /// </summary>
        void LongClickUp()
        {
            mNonPersistenLogicMember.longitems = 0;
            IsUseup = false;
            IsFirst = false;
            mNonPersistenLogicMember.speed = 1;
            mNonPersistenLogicMember.time = 0;
            mNonPersistenLogicMember.LongNums.alpha = 0.02f;
            SendGetByGoods(mNonPersistenLogicMember.CurGoodsId, mNonPersistenLogicMember.longClickItems);
            // Only holds longer than 1 s that consumed items disable the goods colliders; the next
            // ValueEnd turns them back on.
            if (longClick)
            {

                if (mNonPersistenLogicMember.longClickItems > 0)
                {
                    Goods1Box.enabled = false;
                    Goods2Box.enabled = false;
                }
                longClick = false;
                longtime = 0;
            }

        }

        /// <summary>
        /// A tap on an item slot consumes one item and sends opt 3 with GoodsNum 1. Only a strictly
        /// negative remaining time shows the "already full" prompt, so exactly zero still sends.
        /// </summary>
        void SendGetByGood(GameObject obj)//根据物品发送请求
        {
            Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_044", UISoundManager.UISoundType._force, 0f);
            int index = int.Parse(obj.name.Substring(obj.name.IndexOf("_") + 1));//根据按钮物体的名字确定物品序号
            TimeSpan _timesp = DateTime.ParseExact(PlayState.mainPlayer.Attribute.FuWenPowStartTime, "yyyy-MM-dd HH:mm:ss", null) + new TimeSpan(mPersistenLogicMember.ShouHuoTime, 0, 0) - CommonUtils.ClientTimeNow;
            if (_timesp < new TimeSpan(0, 0, 0))
            {
                BoxMsg(StrTable.getStr(100569));//以兑换
            }
            else
            {
                // The live inventory is checked here, not the hold snapshot.
                if (CommonUtils.GetGoodsCount(mNonPersistenLogicMember.GoddsIdList[index]) <= 0)
                {
                    BoxMsg(StrTable.getStr(100570));//提示物品不足
                    return;
                }
                NetProto.MsgFuWenPowOpt info = new NetProto.MsgFuWenPowOpt();
                info.opt = 3;//玩家使用符文材料恢复符文值
                info.GoodsName = mNonPersistenLogicMember.GoddsIdList[index];
                info.GoodsNum = 1;
                Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgrequestFuWenPowOpt, info);
                GoodsPropertyCfg cfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(info.GoodsName);
                // The zero callback is set to ValueEnd, so the collider disabled below comes back
                // when the animation ends.
                mNonPersistenLogicMember.YetiAnount.mGrowValue = 0.02f;
                mNonPersistenLogicMember.YetiAnount.mValueZero = ValueEnd;
                UnRegistUpdate();
                // The same cap as in LongClick: an item longer than the remaining wait only fills
                // to just below full.
                if (_timesp.Hours * 60 + _timesp.Minutes <= mNonPersistenLogicMember.GoodsTiem[index])
                {
                    mNonPersistenLogicMember.YetiAnount.AddValue(1 - mNonPersistenLogicMember.FuwenYeti.fillAmount - 0.001f);	//待领取时间达到非常接近但不足以触发领取函数
                }
                else
                {
                    mNonPersistenLogicMember.YetiAnount.AddValue((int.Parse(cfg.mCustomParam1)) / (float)(int.Parse(Singleton<FuwenParamMgr>.GetSingleton().GetParam()[0]) * 60));
                }
                // Remembered so ValueEnd can re-enable exactly this slot's collider.
                ClickTrans = obj.GetComponent<BoxCollider>();
                ClickTrans.enabled =  false;
            }
        }
        BoxCollider ClickTrans;
        /// <summary>
        /// Sends opt 3 with an arbitrary count; used on hold release.
        /// </summary>
        void SendGetByGoods(string goodid, int num)
        {
            NetProto.MsgFuWenPowOpt info = new NetProto.MsgFuWenPowOpt();
            info.opt = 3;//玩家使用符文材料自动恢复符文值
            info.GoodsName = goodid;
            info.GoodsNum = num;
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgrequestFuWenPowOpt, info);
        }
        /// <summary>
        /// Finish callback for the diamond purchases. It recomputes the fill from timesp as it was
        /// at click time, clears itself so it runs once, and restarts the particle.
        /// </summary>
        void ValueFill()
        {
            mNonPersistenLogicMember.FuwenYeti.fillAmount = 1 - ((float)(timesp.Hours * 60 + timesp.Minutes) / (float)(int.Parse(Singleton<FuwenParamMgr>.GetSingleton().GetParam()[0]) * 60));
            if (mNonPersistenLogicMember.YetiAnount.mValueFinishHandel != null)
            {
                mNonPersistenLogicMember.YetiAnount.mValueFinishHandel = null;
            }
            mNonPersistenLogicMember.ShouHuoPar.HandleDelete();
            mNonPersistenLogicMember.ShouHuoPar.HandleCreate();
            
        }
        /// <summary>
        /// Shared end-of-animation callback. It re-enables the remembered slot collider and all
        /// four button colliders, clears any finish handler, and re-registers Update so the
        /// countdown resumes.
        /// </summary>
        void ValueEnd()
        {
            if (ClickTrans != null)
            {
                ClickTrans.enabled =  true;
            }
            if (mNonPersistenLogicMember.YetiAnount.mValueFinishHandel != null)
            {
                mNonPersistenLogicMember.YetiAnount.mValueFinishHandel = null;
            }            
            if (!Goods1Box.enabled)
            {
                Goods1Box.enabled =  true;
            }
            if (!Goods2Box.enabled)
            {
                Goods2Box.enabled =  true;
            }
            if (!GetOneBox.enabled)
            {
                GetOneBox.enabled =  true;
            }
            if (!GetMoreBox.enabled)
            {
                GetMoreBox.enabled =  true;
            }
            RegistUpdate();
        }//使用符文后回调函数

        /// <summary>
        /// Writes both item counts from the inventory and greys out the icon of any item with zero
        /// or fewer.
        /// </summary>
        void UpdatGoods()//刷新物品数量
        {
            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, goods1num).GetComponent<UILabel>().text = CommonUtils.GetGoodsCount(Singleton<FuwenParamMgr>.GetSingleton().GetParam()[6]).ToString();
            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, goods2num).GetComponent<UILabel>().text = CommonUtils.GetGoodsCount(Singleton<FuwenParamMgr>.GetSingleton().GetParam()[7]).ToString();
            if (CommonUtils.GetGoodsCount(Singleton<FuwenParamMgr>.GetSingleton().GetParam()[6]) <= 0)
            {
                BrightGreyIcon(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, "Right/Goods/RewardGoodsItem_0/Icon").GetComponent<UISprite>(), false);
            }
            else
            {
                BrightGreyIcon(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, "Right/Goods/RewardGoodsItem_0/Icon").GetComponent<UISprite>(), true);
            }
            if (CommonUtils.GetGoodsCount(Singleton<FuwenParamMgr>.GetSingleton().GetParam()[7]) <= 0)
            {
                BrightGreyIcon(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, "Right/Goods/RewardGoodsItem_1/Icon").GetComponent<UISprite>(), false);
            }
            else
            {
                BrightGreyIcon(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, "Right/Goods/RewardGoodsItem_1/Icon").GetComponent<UISprite>(), true);
            }

        }

        /// <summary>
        /// Shows msg as a short prompt by posting EN_SHORTPROMPT_SHOW_MSG.
        /// </summary>
        void BoxMsg(string msg)
        {
            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
            evt.AddParam("MSG", msg);
            Singleton<EventManager>.GetSingleton().PostEvent(evt);
        }

        /// <summary>
        /// Bright sets white; otherwise the sprite is darkened to 0.32 grey with full alpha.
        /// </summary>
        void BrightGreyIcon(UISprite sprite, bool bright)
        {
            if (bright)
            {
                sprite.color = new Color(1, 1, 1, 1);
            }
            else
            {
                sprite.color = new Color(0.32f, 0.32f, 0.32f, 1);
            }
        }
    }
}
