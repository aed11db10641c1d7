/*
 * Drives three panels of the activity screen. RefreshAdvanceForCharge redraws the
 * continuous-recharge chests, the final-reward effect and the progress bar, and starts or stops
 * the chest wobble tween through AddBaoXiangCanGetTween and DeleteBaoXiangCanGetTween.
 * DanBiChongZhi here only declares fields. SpecialRecharge filters task conditions by player level
 * and VIP, sorts them by claim status and shows them in a UIWrapContent that recycles at most five
 * rows. Each recycled row is mapped back to its condition through mActID, which the claim button
 * reads to send the request. UpDate keeps the countdown label current.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ResourceControl;
using NetProto;

namespace PridaTec {
    /// <summary>
    /// 新活动界面
    /// </summary>
    public partial class NewActListUI : BaseUI {

        /// <summary>
        /// 连续充值模块
        /// </summary>
        private partial class ContinuousRecharge {

            /// <summary>
            /// Reads mActInfo for the number of prize days and mRechargeData for claim progress,
            /// then updates every chest slot, the final chest effect and the slider in one pass, so
            /// it can be called again after any data change.
            /// </summary>
            void RefreshAdvanceForCharge() {
                //七天领取框
                int mEveryDayLength = mActInfo.EndPrizeDayCount;
                // Every slot in mRewardItem is visited. Only the first EndPrizeDayCount slots are
                // shown. For example, with 7 slots and EndPrizeDayCount 5, slots 0 to 4 are active
                // and slots 5 and 6 are hidden.
                for (int i = 0; i < mRewardItem.Length; i++) {
                    GameObject RewardItemObj = CommonUtils.GetGameObject(NodePerNode, mRewardItem[i]);
                    UISprite RewardItemImage = RewardItemObj.GetComponent<UISprite>();
                    if (i < mEveryDayLength) {
                        RewardItemObj.SetActive(true);
                        //特效
                        NGUIParticle CostItemParss = RewardItemObj.transform.FindChild("Particle").GetComponent<NGUIParticle>();
                        // Slot i stands for day i+1. With GetPrizeCount 2, slots 0 and 1 count as
                        // opened and show the IsGet mark, while slots 2 and up stay closed.
                        if (i + 1 > mRechargeData.GetPrizeCount) {
                            //未开启状态
                            CommonUtils.SetIcon(RewardItemImage, mUnOpenBaoXiangAltas, mUnOpenBaoXiangSpr);                          
                            // Closed chests stay bright, while opened ones below are greyed, so
                            // claimed days read as done.
                            CommonUtils.NewBrightIcon(RewardItemImage);
                            CommonUtils.GetGameObject(RewardItemObj, "IsGet").SetActive(false);
                        }
                        else {
                            // 开启状态
                            CommonUtils.SetIcon(RewardItemImage, mOpenedBaoXiangAltas, mOpenedBaoXiangSpr);
                            CommonUtils.NewGreyIcon(RewardItemImage);
                            CommonUtils.GetGameObject(RewardItemObj, "IsGet").SetActive(true);
                        }

                        //有可以领取的奖励 并且当天没有领取
                        if (mRechargeData.GetPrizeToday < 1 && i == mRechargeData.GetPrizeCount && mRechargeData.CurDayChargeZuanShi >= mActInfo.PrizeEveryDay[mRechargeData.GetPrizeCount].needchargezuanshi) {
                            CostItemParss.HandleCreate();
                            AddBaoXiangCanGetTween(RewardItemObj);
                        }
                        else {
                            // Every other visible slot loses its particle and tween, so a chest
                            // that was claimable on an earlier refresh stops animating once
                            // claimed.
                            CostItemParss.HandleDelete();
                            DeleteBaoXiangCanGetTween(RewardItemObj);
                        }
                    }
                    else {
                        RewardItemObj.SetActive(false);
                    }

                }

                // The final chest's particle follows IsCanGetFinalReward on each refresh, in both
                // directions.
                GameObject objeFinallGift = CommonUtils.GetGameObject(NodePerNode, mFinalReward);
                if (IsCanGetFinalReward()) {
                    NGUIParticle CostItemParss = objeFinallGift.transform.FindChild("Particle").GetComponent<NGUIParticle>();
                    CostItemParss.HandleCreate();
                }
                else {
                    NGUIParticle CostItemParss = objeFinallGift.transform.FindChild("Particle").GetComponent<NGUIParticle>();
                    CostItemParss.HandleDelete();
                }

                //进度条
                UISlider mProgressbar = CommonUtils.GetComponent<UISlider>(NodePerNode, mSlider);
                // The fill is (RechangeDayCount - 1) / EndPrizeDayCount. For example,
                // RechangeDayCount 3 with 7 days gives 2/7 ≈ 0.29. Once the count reaches the day
                // total, the bar is set full.
                if (mRechargeData.RechangeDayCount < mEveryDayLength) {
                    mProgressbar.value = (float)(mRechargeData.RechangeDayCount - 1) / (float)mEveryDayLength;
                }
                else {
                    mProgressbar.value = 1f;
                }

               

            }

            /// <summary>
            /// 增加第一天到达第七天宝箱领取动画
            /// </summary>
            /// <param name="obj"></param>
            void AddBaoXiangCanGetTween(GameObject obj) {
                // Clearing first keeps repeated calls from stacking a second TweenRotation or
                // TweenScale on the same chest, and resets its pose before the new loop starts.
                DeleteBaoXiangCanGetTween(obj);

                // Rotation spans -30 to 30 degrees about z and loops every 3 seconds. The curve
                // below decides where in that range the chest sits at each moment.
                TweenRotation tweenRotation = obj.AddComponent<TweenRotation>();
                tweenRotation.from = new Vector3(0f, 0f, -30f);
                tweenRotation.to = new Vector3(0f, 0f, 30f);
                tweenRotation.style = UITweener.Style.Loop;
                tweenRotation.duration = 3f;



                // Curve values are lerp factors between from and to. A value of 0.5 means 0
                // degrees, 0.81 means -30 + 60 × 0.81 ≈ 18.7 degrees, and 0.28 means about -13.3
                // degrees. The keys therefore swing back and forth around upright.
                Keyframe[] RotationKey = new Keyframe[8];
                RotationKey[0] = new Keyframe(0.0999422f, 0.5006788f, 0f, 0f);
                RotationKey[1] = new Keyframe(0.1366948f, 0.8116739f, 0f, 0f);
                RotationKey[2] = new Keyframe(0.1812834f, 0.2788923f, -0.01609325f, -0.01609325f);
                RotationKey[3] = new Keyframe(0.2308297f, 0.7050059f, 0.003576279f, 0.003576279f);
                RotationKey[4] = new Keyframe(0.2565241f, 0.329331f, -0.004172325f, -0.004172325f);
                RotationKey[5] = new Keyframe(0.2853501f, 0.6094328f, 0.00923872f, 0.00923872f);
                RotationKey[6] = new Keyframe(0.3061852f, 0.3769117f, 0.002384186f, 0.002384186f);
                RotationKey[7] = new Keyframe(0.3263229f, 0.5036147f, 0.007748604f, 0.007748604f);
                tweenRotation.animationCurve = new AnimationCurve(RotationKey);


                // The scale is Lerp(1, 0.8, v) = 1 - 0.2v. A curve value near 0.2 gives 0.96, the
                // spike to about 1.0 gives 0.8, and values near 0 give full size 1.0.
                TweenScale tweenScale = obj.AddComponent<TweenScale>();
                tweenScale.from = Vector3.one;
                tweenScale.to = new Vector3(0.8f, 0.8f, 0.8f);
                tweenScale.style = UITweener.Style.Loop;
                tweenScale.duration = 3f;

                Keyframe[] ScaleKey = new Keyframe[7];
                ScaleKey[0] = new Keyframe(0f, 0.1999833f, -0.002790052f, -0.002790052f);
                ScaleKey[1] = new Keyframe(0.09997226f, 0.2000328f, -0.007442456f, -0.007442456f);
                ScaleKey[2] = new Keyframe(0.1502192f, 1.000936f, 0f, 0f);
                ScaleKey[3] = new Keyframe(0.2001345f, 0.001704207f, -0.0006887536f, -0.0006887536f);
                ScaleKey[4] = new Keyframe(0.4007437f, -0.0004186647f, 0.02478421f, 0.02478421f);
                ScaleKey[5] = new Keyframe(0.4501803f, 0.2000117f, -0.01902164f, -0.01902164f);
                ScaleKey[6] = new Keyframe(0.9999629f, 0.2001235f, 0.01851538f, 0.01851538f);
                tweenScale.animationCurve = new AnimationCurve(ScaleKey);
            }
            /// <summary>
            /// 清除第一天到达第七天动画
            /// </summary>
            /// <param name="obj"></param>
            void DeleteBaoXiangCanGetTween(GameObject obj) {
                // DestroyImmediate removes the tween right away rather than at frame end. As a
                // result, the AddComponent that follows in AddBaoXiangCanGetTween does not run
                // alongside a tween still pending destruction.
                TweenRotation tweentotation = obj.GetComponent<TweenRotation>();
                if (null != tweentotation) {
                    MonoBehaviour.DestroyImmediate(tweentotation);
                }
                TweenScale tweenscale = obj.GetComponent<TweenScale>();
                if (null != tweenscale) {
                    MonoBehaviour.DestroyImmediate(tweenscale);
                }

                // Removing the tweens leaves the chest at whatever angle and scale it had
                // mid-loop, so both are reset to rest here.
                obj.transform.localRotation = Quaternion.identity;
                obj.transform.localScale = Vector3.one;
            }
        }


        /// <summary>
        /// 单笔充值模块
        /// </summary>
        private partial class DanBiChongZhi {
            // 父类
            private BaseUI mBaseUI;
            /// <summary>
            /// Activity config message, kept beside the condition config and the player's condition
            /// data below.
            /// </summary>
            private NetProto.MsgYYActCfg YYActInfo;
            // 单笔充值活动信息
            private NetProto.MsgYYActCondCfg mActInfo;
            // 单笔充值活动数据
            private NetProto.MsgYYActCondPlayerData mRechargeData;
            // 模块节点
            private GameObject NodePerNode;
            /// <summary>
            /// Typed activity object for this module.
            /// </summary>
            private YYACTDanBiChongZhi mMsgContinueActCfg;
            /// <summary>
            /// Table component for this module's layout.
            /// </summary>
            private UITable mUITable;
        }

        /// <summary>
        /// Special-recharge task list. It is built once in the constructor, then kept current
        /// through WrapCallBack, the claim button and UpDate.
        /// </summary>
        private class SpecialRecharge {

            // 父类
            private BaseUI mBaseUI;
            // 模块节点
            private GameObject NodePerNode;
            // 滚动条节点
            private GameObject ScrollItem;
            public YYACTSpecialRecharge mYYACTSpecialRecharge;
            public MsgYYActCondPlayerData mMsgYYActCondPlayerData;
            /// <summary>
            /// Current progress counts indexed by a condition's target_type. RefreshItem reads it
            /// to show current out of target.
            /// </summary>
            public int[] mMsgYYActCondCntinfo;
            /// <summary>
            /// Holds only the conditions that pass the level and VIP check. SordList reorders it in
            /// place, and the positions stored in mActID index into it, so any reorder must be
            /// followed by a row refresh.
            /// </summary>
            public List<MsgYYActCondCfgItem> mMsgYYActCondCfgItem;     // 预处理条件,满足解锁的条件会预先添加到该列表
            private string mActItem = "SpecialActUI";
            private string mDaoJiShiLabel = "DaoJiShiLabel";
            private string mSpecialActUIScrollItem = "SpecialActUIScrollItem";
            private string mSpecialActUIItem = "SpecialActUIItem";
            /// <summary>
            /// Format pattern filled with rewardindex + 1, giving reward slot child names "1" to
            /// "4".
            /// </summary>
            private string mRewardGoods = "{0}";
            private string mTypeLabel = "TypeLabel";
            private string mTypeFinishLabel = "TypeFinishLabel";
            private string mBtn = "Btn";
            private string mUnFinish = "UnFinish";
            private string mHadGet = "HadGet";
            /// <summary>
            /// Path to the Tips child under the countdown label, shown only for daily-reset
            /// activities.
            /// </summary>
            private string mIsDaily = "DaoJiShiLabel/Tips";
            private string mShowFlag = "ShowFlag";
            // 子项对应的条件索引
            public Dictionary<GameObject, int> mActID = new Dictionary<GameObject,int>();

            /// <summary>
            /// cfg must be a YYACTSpecialRecharge. The as cast yields null for any other type, and
            /// the following line then dereferences it.
            /// </summary>
            public SpecialRecharge( BaseUI BaseUI, YYActBase cfg )
            {
                mBaseUI = BaseUI;
                mYYACTSpecialRecharge = cfg as YYACTSpecialRecharge;
                mMsgYYActCondPlayerData = mYYACTSpecialRecharge.mMsgYYActCondPlayerData;
                mMsgYYActCondCntinfo = mYYACTSpecialRecharge.mMsgYYActCondCnt;
                // Must run before CreatItemCont, which sizes the wrap range and row count from the
                // filtered list.
                ShowCondInList();

                // Any earlier "Node" under the UI root is destroyed first, so rebuilding the panel
                // does not leave two copies.
                if (CommonUtils.GetGameObject(mBaseUI.mUI2DBase, "Node") != null)
                {
                    MonoBehaviour.DestroyImmediate(CommonUtils.GetGameObject(mBaseUI.mUI2DBase, "Node"));
                }
                // Attaches the panel under the UI root and pins it at the local origin. The item
                // scroll and labels are then looked up beneath it.
                NodePerNode = mBaseUI.mUI2DBase.AddSubModule(mActItem, "Node");
                NodePerNode.transform.localPosition = new Vector3(0f, 0f, 0f);
                CreatItemCont();

                // 判断是否需要每日重置,显示towday还是time
                if (mYYACTSpecialRecharge.ActCfg.is_daily)
                {
                    // The Tips hint is active only when the activity resets daily.
                    CommonUtils.GetGameObject(NodePerNode, mIsDaily).SetActive(true);
                }
                else
                {
                    CommonUtils.GetGameObject(NodePerNode, mIsDaily).SetActive(false);
                }

                // The ShowFlag label takes the activity description text straight from the config.
                CommonUtils.GetComponent<UILabel>(NodePerNode, mShowFlag).text = mYYACTSpecialRecharge.ActCfg.act_desc;
            }
            /// <summary>
            /// Rebuilds mMsgYYActCondCfgItem from scratch on each call, keeping config order until
            /// SordList runs.
            /// </summary>
            private void ShowCondInList()
            {
                // 预处理任务条件,不满足条件的任务不用显示不用排序
                mMsgYYActCondCfgItem = new List<MsgYYActCondCfgItem>();
                for (int index = 0; index < mYYACTSpecialRecharge.ActCfg.yy_act_special_cond_cfg.cfg.cfg_item_list.Count; index++)
                {
                    MsgYYActCondCfgItem mData = mYYACTSpecialRecharge.ActCfg.yy_act_special_cond_cfg.cfg.cfg_item_list[index];
                    // Both thresholds are inclusive. A level 30, VIP 2 player keeps a condition
                    // needing level 20 and VIP 2, but drops one needing level 35.
                    if (PlayState.mainPlayer.Attribute.mLevel >= mData.need_level && PlayState.mainPlayer.Attribute.mVIPLevel >= mData.need_vip)
                    {
                        mMsgYYActCondCfgItem.Add(mData);
                    }
                }
            }
            // 创建 CreatItemCont 子项
            public void CreatItemCont()
            {
                // The old scroll widget is removed before a new one is added, so calling
                // CreatItemCont again replaces rather than duplicates rows.
                if ( CommonUtils.GetGameObject(NodePerNode, mSpecialActUIScrollItem) != null )
                {
                    MonoBehaviour.DestroyImmediate(CommonUtils.GetGameObject(NodePerNode, mSpecialActUIScrollItem));
                }
                ScrollItem = mBaseUI.mUI2DBase.AddSubModule(mSpecialActUIScrollItem, mSpecialActUIScrollItem, "Node");
                // Fixed offset of the scroll area inside the panel.
                ScrollItem.transform.localPosition = new Vector3(108.8f, -89f, 0f);
                GameObject Wrap = CommonUtils.GetGameObject(ScrollItem, "Wrap");
                UIWrapContent WrapContent = Wrap.GetComponent<UIWrapContent>();

                int itemCount = mMsgYYActCondCfgItem.Count;
                // The wrap counts real indices downward from 0, so n items span 0 to -(n-1), which
                // WrapCallBack negates back to list positions. For example, 8 items give minIndex
                // -7. With zero or one item the bound is set to 1 instead.
                WrapContent.minIndex = (itemCount <= 1) ? 1 : -itemCount + 1;
                WrapContent.maxIndex = 0;

                // 创建itemcont前,排序
                SordList();

                // 给wrap赋值
                WrapContent.onInitializeItem = WrapCallBack;
                // The row prefab is loaded once and at most five copies are made, with
                // UIWrapContent recycling them while scrolling. Twelve conditions still give 5
                // rows, and three give 3.
                GameObject item = ResourceControl.ResourceManager.LoadPrefabCareLocal(mSpecialActUIItem);
                int maxvalue = itemCount > 5 ? 5 : itemCount;
                for (int index = 0; index < maxvalue; ++index)
                {
                    GameObject row = GameObject.Instantiate(item) as GameObject;
                    CommonUtils.AddChild(Wrap, row);
                }
            }
            /// <summary>
            /// Called by UIWrapContent whenever a row is placed at a new real index. It turns that
            /// index into a list position and redraws the row.
            /// </summary>
            void WrapCallBack(GameObject go, int wrapIndex, int realIndex)
            {
                int index = -realIndex;
                // Rows whose position falls past the end of the list are hidden rather than
                // filled.
                if (index < mMsgYYActCondCfgItem.Count)
                {
                    // 第一步设置弹出框显示
                    go.SetActive(true);
                    // 第二步刷新item
                    RefreshItem(go, index);
                    // 第三步存储实际数据
                    int id;
                    // Rows are reused, so the map is keyed by the row object and overwritten on
                    // each reassignment. GetButtonOkClick relies on this to know which condition a
                    // row shows right now.
                    if (mActID.TryGetValue(go, out id))
                    {
                        mActID[go] = index;
                    }
                    else
                    {
                        mActID.Add(go, index);
                    }
                }
                else
                {
                    // 设置item不可见
                    go.SetActive(false);
                }
            }

            /// <summary>
            /// 按照是否完成排序
            /// </summary>
            void SordList()
            {
                // Sorts by status code, highest first: 3 (finished, not claimed), then 2
                // (unfinished), then 1 (claimed). Ties go by ascending id. For example, ids 5
                // (status 1), 2 (status 3) and 4 (status 2) end up ordered 2, 4, 5.
                mMsgYYActCondCfgItem.Sort((a, b) =>
                {
                    int aStatus = CurContIsFinish(a);
                    int bStatus = CurContIsFinish(b);
                    if (aStatus > bStatus)
                    {
                        return -1;
                    }
                    else if (aStatus < bStatus)
                    {
                        return 1;
                    }
                    else
                    {
                        return a.id - b.id;
                    }
                });
            }
            // 1已经完成，2未完成，3完成未领取
            int CurContIsFinish(MsgYYActCondCfgItem cond)
            {
                // With no condition or no player data, the item counts as unfinished (2).
                if (cond == null || mMsgYYActCondPlayerData == null)
                    return 2;
                // Linear search of the player's finish records, where the first record with a
                // matching id decides. is_get gives 1, a match without is_get gives 3, and no
                // match gives 2. The sort calls this for both sides of every comparison.
                for (int index = 0; index < mMsgYYActCondPlayerData.finish_data_list.Count; index++)
                {
                    if (cond.id == mMsgYYActCondPlayerData.finish_data_list[index].id)
                    {
                        if (mMsgYYActCondPlayerData.finish_data_list[index].is_get)
                        {
                            return 1;
                        }
                        else
                        {
                            return 3;
                        }
                    }                    
                }
                return 2;
            }

            // 刷新子项
            public void RefreshItem(GameObject go, int index)
            {
                // index must be a valid position in the current, already sorted list.
                MsgYYActCondCfgItem mData = mMsgYYActCondCfgItem[index];
                // 显示奖励物品
                for (int rewardindex = 0; rewardindex < 4; rewardindex++)
                {
                    // There are four fixed reward slots per row. Awards past the fourth are not
                    // shown, and unused slots are hidden.
                    GameObject rewardgoods = CommonUtils.GetGameObject(go, string.Format(mRewardGoods, rewardindex + 1));
                    // 有这么多物品
                    if (rewardindex < mData.award_list.Count)
                    {
                        rewardgoods.SetActive(true);
                        MsgActGoodsCfg goods = mData.award_list[rewardindex];
                        // A fresh item info and AnyItemUI are built for the slot on every refresh
                        // of the row, with press handling enabled.
                        AnyItemInfo iteminfo = Singleton<AnyItemInfoManager>.GetSingleton().CreateAnyItemInfo();
                        iteminfo.FillData((RewardLibrary.AnyItemType)goods.type, goods.name, goods.count);
                        iteminfo.mDefaultOnPressEnable = true;
                        new AnyItemUI(mBaseUI, rewardgoods, iteminfo);
                    }
                    // 没有
                    else
                    {
                        rewardgoods.SetActive(false);
                    }
                }

                // The status picks exactly one of the button, the claimed mark or the unfinished
                // mark to be active.
                int isFinish = CurContIsFinish(mData);
                if ( isFinish == 1 )
                {
                    CommonUtils.GetGameObject(go, mBtn).SetActive(false);
                    CommonUtils.GetGameObject(go, mHadGet).SetActive(true);
                    CommonUtils.GetGameObject(go, mUnFinish).SetActive(false);
                }
                else if ( isFinish == 3)
                {
                    CommonUtils.GetGameObject(go, mBtn).SetActive(true);
                    CommonUtils.GetGameObject(go, mHadGet).SetActive(false);
                    CommonUtils.GetGameObject(go, mUnFinish).SetActive(false);
                    // Only claimable rows get the click binding. The handler receives the button
                    // object, whose parent is the row used as the mActID key.
                    Singleton<UIButtonDelayMgr>.GetSingleton().Bind(mBaseUI, CommonUtils.GetComponent<UISprite>(go, mBtn).gameObject, 9, new UIEventListener.VoidDelegate[] { GetButtonOkClick }, null, null, false);
                }
                else
                {
                    CommonUtils.GetGameObject(go, mBtn).SetActive(false);
                    CommonUtils.GetGameObject(go, mHadGet).SetActive(false);
                    CommonUtils.GetGameObject(go, mUnFinish).SetActive(true);
                }

                // target_name
                string title = "";

                // The default title is the golden-coloured target_name. The dungeon case below
                // replaces it.
                title = CommonUtils.ColorText(mData.target_name, CommonUtils.Color.golden);

                int dailyNum = 0;
                //每日任务完成个数
                foreach (KeyValuePair<UInt32, DailyTaskInfo> sDailyTask in PlayState.mainPlayer.mCompleteMember.mAllDailyTaskInfo)
                {
                    if (sDailyTask.Value.mIsPrized)
                    {
                        dailyNum += 1;
                    }
                }
                // 当前拥有数量
                int curTargetCnt = mMsgYYActCondCntinfo[mData.target_type];


                // 条件进度
                string content = "";
                // Most target types show "( current/target )" from the count table. For example,
                // count 4 with target_param 10 renders "( 4/10 )".
                msg_php.E_YYAct_TargetType mtype = (msg_php.E_YYAct_TargetType)mData.target_type;
                switch (mtype)
                {
                    case msg_php.E_YYAct_TargetType.E_YY_TT_NONE:
                        // 无需条件
                        content = "";
                        break;

                    // Login is always shown as 1/1.
                    case msg_php.E_YYAct_TargetType.E_YY_TT_LOGIN:
                        // 登陆
                        content = string.Format("( {0}/{1} )", 1, 1);
                        break;

                    case msg_php.E_YYAct_TargetType.E_YY_TT_PLAYER_LEVEL:
                        content = string.Format("( {0}/{1} )", curTargetCnt, mData.target_param);
                        break;

                    case msg_php.E_YYAct_TargetType.E_YY_TT_JJC_WIN:
                        content = string.Format("( {0}/{1} )", curTargetCnt, mData.target_param);
                        break;

                    case msg_php.E_YYAct_TargetType.E_YY_TT_JJC_XUN_ZHANG:
                        content = string.Format("( {0}/{1} )", curTargetCnt, mData.target_param);
                        break;

                    // target_param packs the difficulty in its last decimal digit and the stage id
                    // above it. For example, 20051 gives difficulty 1 and id 2005, and id 2005
                    // splits into chapter 2 and instance 5.
                    case msg_php.E_YYAct_TargetType.E_YY_TT_FB_SUCCESS:
                        //开通普通副本和精英副本
                        int difficulty = mData.target_param % 10;
                        int id = mData.target_param / 10;
                        int ChapterId = id / 1000;
                        int InstanceId = id % 1000;

                        string trNameFB;
                        // Difficulty 1 selects one string-table label and any other value selects
                        // the other.
                        if (difficulty == 1)
                            trNameFB = StrTable.getStr(100083);
                        else
                            trNameFB = StrTable.getStr(100102);
                        // The stage config is fetched by the unpacked id, and its name fills the
                        // composed stage text.
                        RegionPropertyCfg region = Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg((UInt32)id);

                        string name = string.Format(StrTable.getStr(100795), trNameFB, ChapterId, InstanceId, region.mName);
                        // Here target_name is used as a format pattern, with the composed stage
                        // text as its argument.
                        title = CommonUtils.ColorText(string.Format(mData.target_name, name), CommonUtils.Color.golden);

                        // Progress here comes from the claim status, not the count table: 1/1 once
                        // finished (status 1 or 3), otherwise 0/1.
                        if (isFinish != 2)
                        {
                            content = string.Format("( {0}/{1} )", 1, 1);
                        }
                        else
                        {
                            content = string.Format("( {0}/{1} )", 0, 1);
                        }
                        break;

                    case msg_php.E_YYAct_TargetType.E_YY_TT_DRAW_CARD:
                        // 累计招将
                        content = string.Format("( {0}/{1} )", curTargetCnt, mData.target_param);
                        break;

                    case msg_php.E_YYAct_TargetType.E_YY_TT_DAILY_TASK:
                        // 每日任务
                        content = string.Format("( {0}/{1} )", curTargetCnt, mData.target_param);
                        break;

                    case msg_php.E_YYAct_TargetType.E_YY_TT_BUY_JIN_BI_CNT:
                        // 购买金币次数
                        content = string.Format("( {0}/{1} )", curTargetCnt, mData.target_param);
                        break;

                    case msg_php.E_YYAct_TargetType.E_YY_TT_BUY_TILI_CNT:
                        // 购买体力次数
                        content = string.Format("( {0}/{1} )", curTargetCnt, mData.target_param);
                        break;

                    case msg_php.E_YYAct_TargetType.E_YY_TT_CHARGE_TODAY:
                        // 单笔充值
                        content = string.Format("( {0}/{1} )", curTargetCnt, mData.target_param);
                        break;

                    case msg_php.E_YYAct_TargetType.E_YY_TT_EQUIP_JINLIAN_LEVEL_CNT:
                        // 装备精炼次数
                        content = string.Format("( {0}/{1} )", curTargetCnt, mData.target_param);
                        break;

                    case msg_php.E_YYAct_TargetType.E_YY_TT_EQUIP_LEVEL_UP_CNT:
                        // 装备强化次数
                        content = string.Format("( {0}/{1} )", curTargetCnt, mData.target_param);
                        break;

                    case msg_php.E_YYAct_TargetType.E_YY_TT_EQUIP_PINZHI_CNT:
                        // 装备进阶次数
                        content = string.Format("( {0}/{1} )", curTargetCnt, mData.target_param);
                        break;

                    case msg_php.E_YYAct_TargetType.E_YY_TT_EQUIP_STAR_CNT:
                        // 装备升星
                        content = string.Format("( {0}/{1} )", curTargetCnt, mData.target_param);
                        break;

                    case msg_php.E_YYAct_TargetType.E_YY_TT_FIGHT_POWER:
                        // 战斗力
                        content = string.Format("( {0}/{1} )", curTargetCnt, mData.target_param);
                        break;

                    case msg_php.E_YYAct_TargetType.E_YY_TT_FINISH_JINYING_FB_CNT:
                        // 打通精英副本次数
                        content = string.Format("( {0}/{1} )", curTargetCnt, mData.target_param);
                        break;

                    case msg_php.E_YYAct_TargetType.E_YY_TT_FINISH_NORMAL_FB_CNT:
                        // 打通普通副本次数
                        content = string.Format("( {0}/{1} )", curTargetCnt, mData.target_param);
                        break;

                    // Progress is 1/1 if the player owns a hero whose id equals target_param, and
                    // 0/1 otherwise.
                    case msg_php.E_YYAct_TargetType.E_YY_TT_GET_HERO:
                        // 获得hero
                        WuJiangInfo wuJiangInfo = PlayState.mainPlayer.GetWuJiangDataByID(mData.target_param);
                        content = string.Format("( {0}/{1} )", wuJiangInfo == null?0:1,1);
                        break;

                    case msg_php.E_YYAct_TargetType.E_YY_TT_HERO_LEVEL_UP_CNT:
                        // 武将升级次数
                        content = string.Format("( {0}/{1} )", curTargetCnt, mData.target_param);
                        break;

                    case msg_php.E_YYAct_TargetType.E_YY_TT_HERO_PINZHI_CNT:
                        // 武将进阶次数
                        content = string.Format("( {0}/{1} )", curTargetCnt, mData.target_param);
                        break;

                    case msg_php.E_YYAct_TargetType.E_YY_TT_HERO_STAR_CNT:
                        // 武将升星次数
                        content = string.Format("( {0}/{1} )", curTargetCnt, mData.target_param);
                        break;

                    case msg_php.E_YYAct_TargetType.E_YY_TT_LOGIN_ADD_UP:
                        // 累积登录n天
                        content = string.Format("( {0}/{1} )", curTargetCnt, mData.target_param);
                        break;

                    // Shows the full target once finished and 0 before, never a partial amount.
                    case msg_php.E_YYAct_TargetType.E_YY_TT_MAKE_DIAMOND_VALUE:
                        // 本日充值n点券
                        content = string.Format("( {0}/{1} )", isFinish != 2?mData.target_param:0, mData.target_param);
                        break;

                    case msg_php.E_YYAct_TargetType.E_YY_TT_MAX_ARENA_RANKING:
                        // 竞技场最高排名
                        content = string.Format("( {0}/{1} )", curTargetCnt, mData.target_param);
                        break;

                    case msg_php.E_YYAct_TargetType.E_YY_TT_TOTAL_COST_DIAMOND:
                        // 累积消费n点券
                        content = string.Format("( {0}/{1} )", curTargetCnt, mData.target_param);
                        break;

                    case msg_php.E_YYAct_TargetType.E_YY_TT_TOTAL_MAKE_DIAMOND:
                        // 单日累计充值
                        content = string.Format("( {0}/{1} )", curTargetCnt, mData.target_param);
                        break;

                    case msg_php.E_YYAct_TargetType.E_YY_TT_LXJJC_WIN_CNT:
                        // 个人跨服胜利次数
                        content = string.Format("( {0}/{1} )", curTargetCnt, mData.target_param);
                        break;

                    // Types not listed leave the progress text empty.
                    default:
                        break;

                }

                // 未完成状态,条件变红
                if (isFinish != 2)
                {
                    // Any status other than unfinished (2) is drawn white, and unfinished is drawn
                    // red. This is applied to the empty text as well.
                    content = CommonUtils.ColorText(content, CommonUtils.Color.white);
                }
                else
                {
                    content = CommonUtils.ColorText(content, CommonUtils.Color.red);
                }

                // Title and progress are joined with three spaces into the single row label.
                CommonUtils.GetComponent<UILabel>(go, mTypeLabel).text = string.Format("{0}   {1}", title, content);
            }
            // 执行动作
            void GetButtonOkClick(GameObject go)
            {
                // 取出该子项对应的条件索引
                GameObject updateObject = go.transform.parent.gameObject;
                // The row must have passed through WrapCallBack, or the dictionary lookup throws.
                // The stored position is read against the list's current order.
                int index = mActID[updateObject];
                // 发包
                MsgYYActProto msgYYActProto = new MsgYYActProto();
                int condid = mMsgYYActCondCfgItem[index].id;
                msgYYActProto.yy_act_special_cond = new MsgYYCondActOnProto();
                msgYYActProto.yy_act_special_cond.id = condid;
                msgYYActProto.id = mYYACTSpecialRecharge.ActCfg.actid;
                // Only sends the claim request with the condition id and activity id. The row is
                // not redrawn here.
                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMSG_YY_ACT, msgYYActProto, ENetSession.ENS_C2S);
            }

            public void UpDate()
            {
                // Remaining time is activity end minus current time. After the end it becomes
                // negative.
                DateTime endTime = Singleton<ActivityManager>.GetSingleton().GetActivityEndTime(mYYACTSpecialRecharge.ActCfg);
                TimeSpan timeSpan = endTime - CommonUtils.TimeNow;
                // Does nothing if the countdown label node is missing.
                if ( null == CommonUtils.GetTransform(NodePerNode, mDaoJiShiLabel))
                {
                    return;
                }
                if (null != CommonUtils.GetComponent<UILabel>(NodePerNode, mDaoJiShiLabel))
                {
                    // Only whole days, hours and minutes are shown. For example, 1 day 3 h 20 min
                    // 45 s displays as 1, 3 and 20, with seconds dropped.
                    CommonUtils.GetComponent<UILabel>(NodePerNode, mDaoJiShiLabel).text = string.Format(StrTable.getStr(100796), timeSpan.Days, timeSpan.Hours, timeSpan.Minutes);
                }
            }
        }

    }
}
