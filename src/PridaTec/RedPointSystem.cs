/*
 * Manages the game's red-dot indicators. The constructor builds every indicator, links children to
 * their parents, and indexes each indicator by its concrete type and by the event names it reacts
 * to, then subscribes one receiver to all of those names. Events are not applied when they arrive:
 * OnEvent queues one entry per interested indicator, and Update applies at most two entries per
 * frame, and only once a main player exists. In one region Update also posts an event about once a
 * second. Refresh recomputes every indicator at once, and ClearCacheChangeStateQueue drops pending
 * work.
 */
using System;
using System.Collections.Generic;

namespace PridaTec
{
    public class RedPointSystem : Singleton<RedPointSystem>
    {
        /// <summary>
        /// Pairs an event name with one indicator that listens for it, so one event can be queued
        /// once per listener and applied later.
        /// </summary>
        private struct CareEvent
        {
            public EEventName mEEventName;
            public BaseRedPoint mRedPoint;

            public CareEvent(EEventName eEventName, BaseRedPoint redPoint)
            {
                mEEventName = eEventName;
                mRedPoint = redPoint;
            }
        }

        private EventReceiver mEventReceiver;
        /// <summary>
        /// Seconds gathered toward the next once-a-second event; reset to zero each time that event
        /// is posted.
        /// </summary>
        private float mSecondUpdateTimeDelta;
        /// <summary>
        /// Pending state changes, filled by OnEvent and applied by Update in arrival order.
        /// </summary>
        private Queue<CareEvent> mNeedChangeStateQueue = new Queue<CareEvent>();
        /// <summary>
        /// Holds one indicator per concrete type; registering a second object of the same type
        /// makes Dictionary.Add throw, so each class can be built here only once.
        /// </summary>
        private Dictionary<Type, BaseRedPoint> mAllRedPoint = new Dictionary<Type, BaseRedPoint>();
        /// <summary>
        /// Reverse index from event name to the indicators that list that name in mCareEvent; its
        /// keys decide which events the receiver subscribes to.
        /// </summary>
        private Dictionary<EEventName, List<BaseRedPoint>> mCareEventHelper = new Dictionary<EEventName, List<BaseRedPoint>>();

        /// <summary>
        /// Every InitRedPoint call must happen before the subscription loop at the end, because
        /// only names already in mCareEventHelper get registered. AddParent calls appear both
        /// before and after the matching InitRedPoint calls.
        /// </summary>
        public RedPointSystem()
        {
            ////////////////// DaTing //////////////////
            var daTingJuQingRedPoint = new DaTingJuQingRedPoint();
            InitRedPoint(daTingJuQingRedPoint);


            DaTingYingXiongDianPoint YingXDdianRedPoint = new DaTingYingXiongDianPoint();

            InitRedPoint(YingXDdianRedPoint);
            //成长

            //-1英雄普通抽卡
            TipsForBDcard BDdianRedPoint = new TipsForBDcard();
            InitRedPoint(BDdianRedPoint);
            TipsForRDcard RDdianRedPoint = new TipsForRDcard();
            InitRedPoint(RDdianRedPoint);
            //-10英雄普通抽卡
            TipsForTenBDcard TenBDdianRedPoint = new TipsForTenBDcard();

            InitRedPoint(TenBDdianRedPoint);
            TipsForTenRDcard TenRDdianRedPoint = new TipsForTenRDcard();
            InitRedPoint(TenRDdianRedPoint);
            //1.武将升阶提示
            TipsForWJstarUp WJstarUpRedPoint = new TipsForWJstarUp();
            // An indicator can take several children: YingXDdianRedPoint gets this one and
            // PVPUIStarorBRredPoint below.
            WJstarUpRedPoint.AddParent(YingXDdianRedPoint);
            InitRedPoint(WJstarUpRedPoint);
            //tips for PVPEnter
            TipsForPVPEnter TipsforPVPredPoint = new TipsForPVPEnter();
            InitRedPoint(TipsforPVPredPoint);
            //tips for PVPEnter->PVPUIStar
            TipsForPVPUIStarorBR PVPUIStarorBRredPoint = new TipsForPVPUIStarorBR();
            PVPUIStarorBRredPoint.AddParent(YingXDdianRedPoint);
            InitRedPoint(PVPUIStarorBRredPoint);
            //tips for PVPEnter->PVPUITypeStar
            TipsForPVPStagePrize PVPUITypeStarredPoint = new TipsForPVPStagePrize();
            // TipsforPVPredPoint collects two children, PVPUITypeStarredPoint and
            // PVPUIJiaoXuredPoint.
            PVPUITypeStarredPoint.AddParent(TipsforPVPredPoint);
            InitRedPoint(PVPUITypeStarredPoint);

            //tips for PVPEnter->PVPUIJiaoXueLiang
            TipsForPVPJiaoXue PVPUIJiaoXuredPoint = new TipsForPVPJiaoXue();
            PVPUIJiaoXuredPoint.AddParent(TipsforPVPredPoint);
            InitRedPoint(PVPUIJiaoXuredPoint);

            //tips for `NewShop`
            TipsNewShop tipsNewShopRedPoint = new TipsNewShop();
            InitRedPoint(tipsNewShopRedPoint);

            //tips for FriendChat
            TipsUnionChat tipsFriendChatRedPoint = new TipsUnionChat();
            InitRedPoint(tipsFriendChatRedPoint);
            //tips for 换提赋
            TipsGetTiFuDian tipsGetTiFuDian = new TipsGetTiFuDian();
            InitRedPoint(tipsGetTiFuDian);
            //激活二次登录
            ActivitySecondAward actiRedPoint = new ActivitySecondAward();
            InitRedPoint(actiRedPoint);
            //tips for PYXEnter
            TipsForPyxEnter TipsforPyxredPoint = new TipsForPyxEnter();
            InitRedPoint(TipsforPyxredPoint);

            //主界面四种 红点上面的小箭头
            DaTingLeftJiantouRedPoint redPoint10 = new DaTingLeftJiantouRedPoint();
            InitRedPoint(redPoint10);

            //背包中 ： 合成  和  消耗
            DaTingRedSystemForBeiBao redPoint11 = new DaTingRedSystemForBeiBao();
            InitRedPoint(redPoint11);


            //背包中 ： 合成
            NewBagHeChengRedPoint redPoint12 = new NewBagHeChengRedPoint();
            // redPoint11 groups redPoint12 and redPoint13, and further down it is itself attached
            // under JJCrebackRedPoint.
            redPoint12.AddParent(redPoint11);
            InitRedPoint(redPoint12);

            //背包中 ： 消耗
            NewBagXiaoHaoRedPoint redPoint13 = new NewBagXiaoHaoRedPoint();
            redPoint13.AddParent(redPoint11);
            InitRedPoint(redPoint13);

            //魂兽
            HunsiLvelUpRedPoint redPointHunsiLvelUpRedPoint = new HunsiLvelUpRedPoint();
            InitRedPoint(redPointHunsiLvelUpRedPoint);
            HunsiJinjieRedPoint redPointHunsiJinjieRedPoint = new HunsiJinjieRedPoint();
            InitRedPoint(redPointHunsiJinjieRedPoint);
            HunsiEqRedPoint redPointHunsiEqRedPoint = new HunsiEqRedPoint();
            InitRedPoint(redPointHunsiEqRedPoint);

            var redPointHunsiEnterRedPoint = new HunsiEnterRedPoint();
            InitRedPoint(redPointHunsiEnterRedPoint);

            //提升红点
            TiShengRedPoint tishengR = new TiShengRedPoint();
            InitRedPoint(tishengR);
            TiShengFuWenRedPoint tishengFuWenRedPoint = new TiShengFuWenRedPoint();
            InitRedPoint(tishengFuWenRedPoint);
            // Here the children are linked after their own InitRedPoint, unlike most earlier
            // pairs.
            tishengFuWenRedPoint.AddParent(tishengR);
            TiShengPyxRedPoint tishengpyxRedPoint = new TiShengPyxRedPoint();
            InitRedPoint(tishengpyxRedPoint);
            tishengpyxRedPoint.AddParent(tishengR);
            // redPointHunsiLvelUpRedPoint, registered earlier without a parent, joins tishengR
            // here, so tishengR ends up with three children.
            redPointHunsiLvelUpRedPoint.AddParent(tishengR);
            //符文红点
            FuWenRedPoint fwenR = new FuWenRedPoint();
            InitRedPoint(fwenR);

            FuWenYeQianRedPoint fuwenYeqianR = new FuWenYeQianRedPoint();
            InitRedPoint(fuwenYeqianR);
            FuWenHuZhuPoint fuWenHuZhuRedPoint = new FuWenHuZhuPoint();
            InitRedPoint(fuWenHuZhuRedPoint);
            fuWenHuZhuRedPoint.AddParent(fwenR);

            // fwenR has two parents and one child. This forms a chain fuWenHuZhuRedPoint, fwenR,
            // tishengFuWenRedPoint, tishengR, and finally DaTingDiAnNiuRedPoint once tishengR is
            // linked below.
            fwenR.AddParent(fuwenYeqianR);
            fwenR.AddParent(tishengFuWenRedPoint);

            // jjc红点
            DaTingShiChangRedPoint rebackJJCredpoint = new DaTingShiChangRedPoint();
            InitRedPoint(rebackJJCredpoint);
            HeiShiUiRedPoint heishimerchantsredpoint = new HeiShiUiRedPoint();
            InitRedPoint(heishimerchantsredpoint);
            DaTingHeiShiEnterRedPoint heishiRedPoint = new DaTingHeiShiEnterRedPoint();
            InitRedPoint(heishiRedPoint);
            // Chain heishimerchantsredpoint, heishiRedPoint, rebackJJCredpoint; rebackJJCredpoint
            // is later attached under DaTingDiAnNiuRedPoint.
            heishiRedPoint.AddParent(rebackJJCredpoint);
            heishimerchantsredpoint.AddParent(heishiRedPoint);
            // tipsNewShopRedPoint was built much earlier and is linked only now, because AddParent
            // needs the parent object to exist.
            tipsNewShopRedPoint.AddParent(rebackJJCredpoint);

            //JJC竞技场真容暗指
            JJCZhenRongRedPoint JJCzhenRONGredPoint = new JJCZhenRongRedPoint();
            InitRedPoint(JJCzhenRONGredPoint);

            //通关关卡后魂兽红点
            ZhangJieHunsiEnterRedPoint ZhangJieHunsiRedPoint = new ZhangJieHunsiEnterRedPoint();
            InitRedPoint(ZhangJieHunsiRedPoint);
            ZhangJieHunsiLvelUpRedPoint ZhangJieHunsilvelupredpoint = new ZhangJieHunsiLvelUpRedPoint();
            InitRedPoint(ZhangJieHunsilvelupredpoint);
            ZhangJieHunsiJinjieRedPoint ZhangJieHunsijinjieredpoint = new ZhangJieHunsiJinjieRedPoint();
            InitRedPoint(ZhangJieHunsijinjieredpoint);
            ZhangJieHunsiEqRedPoint ZhangJieHunsiEqRedpoint = new ZhangJieHunsiEqRedPoint();
            InitRedPoint(ZhangJieHunsiEqRedpoint);
            ZhangJieHunsiEqRedpoint.AddParent(ZhangJieHunsiRedPoint);
            ZhangJieHunsijinjieredpoint.AddParent(ZhangJieHunsiRedPoint);
            ZhangJieHunsilvelupredpoint.AddParent(ZhangJieHunsiRedPoint);
            //通关关卡后上阵阵容红点
            ZhangJieZhenRongRedPoint ZhangJiezhenRONGredPoint = new ZhangJieZhenRongRedPoint();
            InitRedPoint(ZhangJiezhenRONGredPoint);

            //阵容坑位红点
            KengWei1RedPoint kengweiRedpoint1 = new KengWei1RedPoint();
            InitRedPoint(kengweiRedpoint1);
            // KengWei2 to KengWei5 are built together and then registered; none of the five
            // KengWei indicators gets a parent here.
            KengWei2RedPoint kengweiRedpoint2 = new KengWei2RedPoint();
            KengWei3RedPoint kengweiRedpoint3 = new KengWei3RedPoint();
            KengWei4RedPoint kengweiRedpoint4 = new KengWei4RedPoint();
            KengWei5RedPoint kengweiRedpoint5 = new KengWei5RedPoint();
            InitRedPoint(kengweiRedpoint2);
            InitRedPoint(kengweiRedpoint3);
            InitRedPoint(kengweiRedpoint4);
            InitRedPoint(kengweiRedpoint5);

            //大厅左下系统小按钮徽标红点
            TipsForDaTingUIBR TipsforDaTingredpoint = new TipsForDaTingUIBR();
            InitRedPoint(TipsforDaTingredpoint);
            // The four draw-card indicators share this parent, which is later attached under
            // DaTingDiAnNiuRedPoint.
            BDdianRedPoint.AddParent(TipsforDaTingredpoint);
            RDdianRedPoint.AddParent(TipsforDaTingredpoint);
            TenBDdianRedPoint.AddParent(TipsforDaTingredpoint);
            TenRDdianRedPoint.AddParent(TipsforDaTingredpoint);

            //大厅右下系统小按钮徽标红点

            TipsForDaTingUIStar TipsforDaTingStarredpoint = new TipsForDaTingUIStar();
            InitRedPoint(TipsforDaTingStarredpoint);


            //试炼商店
            var shiliansredpoint = new JJCShopRedPoint();
            InitRedPoint(shiliansredpoint);

            //每日任务

            TaskRedPoint rebackTasktredpoint = new TaskRedPoint();
            InitRedPoint(rebackTasktredpoint);
            OnceTaskRedPoint rebackonceTasktredpoint = new OnceTaskRedPoint();
            rebackonceTasktredpoint.AddParent(rebackTasktredpoint);
            InitRedPoint(rebackonceTasktredpoint);

            //好友系统
            FriendRedPoint rebacFriendpoint = new FriendRedPoint();
            InitRedPoint(rebacFriendpoint);
            FriendMsgRedPoint rebackFriendMsgpoint = new FriendMsgRedPoint();
            InitRedPoint(rebackFriendMsgpoint);
            FriendRequsetRedPoint rebackFriendRequsepoint = new FriendRequsetRedPoint();
            InitRedPoint(rebackFriendRequsepoint);
            FriendTableRedPoint rebackFriendTablepoint = new FriendTableRedPoint();
            InitRedPoint(rebackFriendTablepoint);
            StrangerMsgRedPoint rebackStrangerMsgpoint = new StrangerMsgRedPoint();
            InitRedPoint(rebackStrangerMsgpoint);

            RiChangRedPoint rebackRedPoint = new RiChangRedPoint();
            InitRedPoint(rebackRedPoint);
            //耐力副本
            RiChangNELYRedPoint rebackBackNELYRedPoint = new RiChangNELYRedPoint();
            InitRedPoint(rebackBackNELYRedPoint);

            //战场副本
            RiChangZhanChangRedPoint rebackBackZhanChangRedPoint = new RiChangZhanChangRedPoint();
            InitRedPoint(rebackBackZhanChangRedPoint);

            //主角剧情
            ZhuDuiRedPoint rebackzhuduiredpoint = new ZhuDuiRedPoint();
            rebackzhuduiredpoint.AddParent(rebackRedPoint);
            InitRedPoint(rebackzhuduiredpoint);

            ShiLianRedPoint shilianredpoint = new ShiLianRedPoint();
            shilianredpoint.AddParent(rebackRedPoint);
            InitRedPoint(shilianredpoint);

            //耐力副本商店
            NELYShopRedPoint NeLyShopredpoint = new NELYShopRedPoint();
            InitRedPoint(NeLyShopredpoint);

            //公会相关的红点
            //可以申请或者邀请进入公会
            //公会贡献率最高的人在大厅的红点，且玩家才开启系统不久（贡献率最高的成员也会收到此条信息的推送）
            GongHuiDaTingShengHeRedPoint unionDaTingShengheRedPointRed = new GongHuiDaTingShengHeRedPoint();
            InitRedPoint(unionDaTingShengheRedPointRed);
            //大厅上公会人员上报身份卡会长有红点的提示
            GongHuiDaTingQingQiuCardPoint unionDaTingQingqiucardRedPointRed = new GongHuiDaTingQingQiuCardPoint();
            InitRedPoint(unionDaTingQingqiucardRedPointRed);

            // 公会大厅祭坛红点
            GongHuiDaTingJiBenXinXiRedPoint unionDaTingJiBenXinXiRedPoint = new GongHuiDaTingJiBenXinXiRedPoint();
            // Children are linked before their parent is registered; the parent object only has to
            // exist for AddParent.
            unionDaTingShengheRedPointRed.AddParent(unionDaTingJiBenXinXiRedPoint);
            unionDaTingQingqiucardRedPointRed.AddParent(unionDaTingJiBenXinXiRedPoint);
            InitRedPoint(unionDaTingJiBenXinXiRedPoint);

            //红点
            GongHuiChangJingDaTingRedPoint unionDaTingChangJingRedPoint = new GongHuiChangJingDaTingRedPoint();
            // Union chain: the two union hall indicators above, unionDaTingJiBenXinXiRedPoint,
            // unionDaTingChangJingRedPoint, unionDaTingMainRedpoint, and then
            // DaTingDiAnNiuRedPoint.
            unionDaTingJiBenXinXiRedPoint.AddParent(unionDaTingChangJingRedPoint);
            InitRedPoint(unionDaTingChangJingRedPoint);

            GongHuiDaTingTaskRedPoint unionDaTingTaskRedpoint = new GongHuiDaTingTaskRedPoint();
            InitRedPoint(unionDaTingTaskRedpoint);

            GongHuiDaTingShangDianRedPoint unionDaTingShangDianRedPoint = new GongHuiDaTingShangDianRedPoint();
            InitRedPoint(unionDaTingShangDianRedPoint);


            //  公会主管篇
            DaTingGongHuiRedPoint unionDaTingMainRedpoint = new DaTingGongHuiRedPoint();
            //公会等级提升
            //公会日常任务
            //公会商店
            unionDaTingChangJingRedPoint.AddParent(unionDaTingMainRedpoint);
            // unionDaTingMainRedpoint collects three children before it is registered.
            unionDaTingTaskRedpoint.AddParent(unionDaTingMainRedpoint);
            unionDaTingShangDianRedPoint.AddParent(unionDaTingMainRedpoint);
            InitRedPoint(unionDaTingMainRedpoint);

            //JJC回顾红点
            JJCRebackRedPoint JJCrebackRedPoint = new JJCRebackRedPoint();
            InitRedPoint(JJCrebackRedPoint);

            // redPoint11 and rebackTasktredpoint gain a parent here; rebackTasktredpoint is also
            // linked to DaTingDiAnNiuRedPoint below, which gives it two parents.
            redPoint11.AddParent(JJCrebackRedPoint);
            rebackTasktredpoint.AddParent(JJCrebackRedPoint);

            // battleFieldShopRedpoint 暗指
            BattlefieldShopRedPoint battleFieldShopRedpoint = new BattlefieldShopRedPoint();
            InitRedPoint(battleFieldShopRedpoint);

            //活动天赋
            TianFuXiLianShengPin TFaddPoint = new TianFuXiLianShengPin();
            InitRedPoint(TFaddPoint);


            // yyActListRedPoint collects seven YYAct children; yyActJuBaoPenRedPoint is the one
            // left out and goes under DaTingHuiKuiAnNiuRedPoint instead.
            YYActListRedPoint yyActListRedPoint = new YYActListRedPoint();
            InitRedPoint(yyActListRedPoint);
            YYActSpecialContRedPoint yyActSpecialContRedPoint = new YYActSpecialContRedPoint();
            InitRedPoint(yyActSpecialContRedPoint);
            yyActSpecialContRedPoint.AddParent(yyActListRedPoint);
            YYActJuBaoPenRedPoint yyActJuBaoPenRedPoint = new YYActJuBaoPenRedPoint();
            InitRedPoint(yyActJuBaoPenRedPoint);

            YYActContinueRechargeRedPoint yyActContinueRechargeRedPoint = new YYActContinueRechargeRedPoint();
            InitRedPoint(yyActContinueRechargeRedPoint);
            yyActContinueRechargeRedPoint.AddParent(yyActListRedPoint);
            YYActGrowthFundRedPoint yyActGrowthFundRedPoint = new YYActGrowthFundRedPoint();
            InitRedPoint(yyActGrowthFundRedPoint);
            yyActGrowthFundRedPoint.AddParent(yyActListRedPoint);
            YYActLimitExchangeRedPoint yyActLimitExchange = new YYActLimitExchangeRedPoint();
            InitRedPoint(yyActLimitExchange);
            yyActLimitExchange.AddParent(yyActListRedPoint);
            YYActVipGiftRedPoint yyActVipGiftRedPoint = new YYActVipGiftRedPoint();
            InitRedPoint(yyActVipGiftRedPoint);
            yyActVipGiftRedPoint.AddParent(yyActListRedPoint);

            YYActGetTiLiRedPoint yyActGetTiLiRedPoint = new YYActGetTiLiRedPoint();
            InitRedPoint(yyActGetTiLiRedPoint);
            yyActGetTiLiRedPoint.AddParent(yyActListRedPoint);

            YYActDanBiChongZhiRedPoint yyActDanBiChongZhiRedPoint = new YYActDanBiChongZhiRedPoint();
            InitRedPoint(yyActDanBiChongZhiRedPoint);
            yyActDanBiChongZhiRedPoint.AddParent(yyActListRedPoint);

            //特权卡
            TeQuanKaRedPoint teqka = new TeQuanKaRedPoint();
            InitRedPoint(teqka);

            //  大厅阵容蠕动
            DaTingZhenRongRedPoint DaTingZhenRongRedPoint = new DaTingZhenRongRedPoint();
            InitRedPoint(DaTingZhenRongRedPoint);


            //  大厅底部按钮提示
            DaTingDiAnNiuRedPoint DaTingDiAnNiuRedPoint = new DaTingDiAnNiuRedPoint();
            // DaTingDiAnNiuRedPoint is a top-level collector with the eight children linked in the
            // lines that follow.
            InitRedPoint(DaTingDiAnNiuRedPoint);
            redPointHunsiEnterRedPoint.AddParent(DaTingDiAnNiuRedPoint);
            TipsforDaTingStarredpoint.AddParent(DaTingDiAnNiuRedPoint);
            TipsforDaTingredpoint.AddParent(DaTingDiAnNiuRedPoint);
            rebackTasktredpoint.AddParent(DaTingDiAnNiuRedPoint);
            tishengR.AddParent(DaTingDiAnNiuRedPoint);
            rebackJJCredpoint.AddParent(DaTingDiAnNiuRedPoint);
            unionDaTingMainRedpoint.AddParent(DaTingDiAnNiuRedPoint);
            DaTingZhenRongRedPoint.AddParent(DaTingDiAnNiuRedPoint);
            // DaTingHuiKuiAnNiuRedPoint gets three children further down: QiTianLeRedPoint, teqka
            // and yyActJuBaoPenRedPoint. FirstChargeRedPoint stays without a parent.
            DaTingHuiKuiAnNiuRedPoint DaTingHuiKuiAnNiuRedPoint = new DaTingHuiKuiAnNiuRedPoint();
            InitRedPoint(DaTingHuiKuiAnNiuRedPoint);

            //七天乐
            QiTianLeRedPoint QiTianLeRedPoint = new QiTianLeRedPoint();
            InitRedPoint(QiTianLeRedPoint);
           
            //首充
            FirstChargeRedPoint FirstChargeRedPoint = new FirstChargeRedPoint();
            InitRedPoint(FirstChargeRedPoint);

            QiTianLeRedPoint.AddParent(DaTingHuiKuiAnNiuRedPoint);
            teqka.AddParent(DaTingHuiKuiAnNiuRedPoint);
            yyActJuBaoPenRedPoint.AddParent(DaTingHuiKuiAnNiuRedPoint);

            // The receiver passes every subscribed event to OnEvent.
            mEventReceiver = new EventReceiver(OnEvent);

            // Subscribes once per distinct event name, since dictionary keys are unique, even when
            // many indicators share a name.
            foreach (var pItem in mCareEventHelper)
            {
                mEventReceiver.RegisterEvent(pItem.Key);
            }
        }

        /// <summary>
        /// Runs ChangeState on every indicator immediately with EN_NONE as the event name,
        /// bypassing both the queue and the per-frame limit.
        /// </summary>
        public void Refresh()
        {
            foreach (var pItem in mAllRedPoint)
            {
                pItem.Value.ChangeState(EEventName.EN_NONE);
            }
        }
        /// <summary>
        /// Drops queued changes without applying them; indicators keep their current state until a
        /// later event or Refresh.
        /// </summary>
        public void ClearCacheChangeStateQueue()
        {
            mNeedChangeStateQueue.Clear();
        }

        /// <summary>
        /// Indexes the indicator by its runtime type and appends it to the list for each name in
        /// its mCareEvent, creating a list on first use. A name listed twice in mCareEvent adds the
        /// indicator twice, so that event would queue it twice.
        /// </summary>
        private void InitRedPoint(BaseRedPoint redPoint)
        {
            mAllRedPoint.Add(redPoint.GetType(), redPoint);

            for (int i = 0; i < redPoint.mCareEvent.Count; ++i)
            {
                List<BaseRedPoint> redPoints;
                if (!mCareEventHelper.TryGetValue(redPoint.mCareEvent[i], out redPoints))
                {
                    redPoints = new List<BaseRedPoint>();
                    mCareEventHelper.Add(redPoint.mCareEvent[i], redPoints);
                }

                redPoints.Add(redPoint);
            }
        }

        /// <summary>
        /// Lookup uses the exact runtime type: asking for a base class returns null even when a
        /// subclass is registered.
        /// </summary>
        public T GetRedPoint<T>() where T : BaseRedPoint
        {
            if (mAllRedPoint.ContainsKey(typeof(T)))
                return mAllRedPoint[typeof(T)] as T;

            return null;
        }

        /// <summary>
        /// Only enqueues work: an event with three listeners adds three entries, and indicators
        /// that don't list the name are not touched.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            List<BaseRedPoint> careEvent;
            if (mCareEventHelper.TryGetValue(evt.GetName(), out careEvent))
            {
                for (int i = 0; i < careEvent.Count; ++i)
                {
                    mNeedChangeStateQueue.Enqueue(new CareEvent(evt.GetName(), careEvent[i]));
                }
            }

            return true;
        }

        public void Update()
        {
            // Until a main player exists, no queued change is applied and the one-second timer
            // does not advance; queued entries wait.
            if (PlayState.mainPlayer == null)
                return;
            int numberPerFrame = 0;
            // Because of the pre-increment and the < 3 test, at most two entries pass per frame:
            // numberPerFrame is 1 and then 2, and at 3 the loop stops. Ten queued changes
            // therefore take five frames.
            while (mNeedChangeStateQueue.Count > 0 && ++numberPerFrame < 3)
            {
                var careEvent = mNeedChangeStateQueue.Dequeue();
                careEvent.mRedPoint.ChangeState(careEvent.mEEventName);
            }

            // The periodic event is handled only when regionResId is 1.
            if (1u == PlayState.regionResId)
            {
                // Posts once more than a second has gathered, then resets, and the posting frame
                // adds no delta. With 0.016 s frames, 63 frames add up to 1.008 and the 64th
                // posts.
                if (mSecondUpdateTimeDelta > 1.0f)
                {
                    Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_REDPOINT_SECOND_UPDATE), mEventReceiver);
                    mSecondUpdateTimeDelta = 0.0f;
                    return;
                }

                mSecondUpdateTimeDelta += UnityEngine.Time.unscaledDeltaTime;
            }
        }
    }
}
