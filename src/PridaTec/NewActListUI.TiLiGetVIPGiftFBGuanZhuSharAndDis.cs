/*
 * Builds and runs several activity panels inside the NewActListUI window: a time-limited exchange
 * list, four daily stamina (TiLi) claim slots, a VIP gift panel, and two panels that open social
 * links. Each panel constructor replaces the window's single child named "Node" with a prefab
 * sub-module, binds its buttons through UIButtonDelayMgr, and fills widgets from player attributes
 * and config singletons. Most button clicks end in a NetworkManager.Send or an opened URL. No
 * panel changes its own widgets after sending, so the screen catches up only on a later RefreshUI
 * or RefreshCurJiangLi call. The UpDate methods do per-call work: one rewrites a countdown label,
 * and the other redraws the stamina slots once the next boundary time has passed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using NetProto;
using ProtoBuf;
using static PridaTec.RewardLibrary;

namespace PridaTec
{
    public partial class NewActListUI : BaseUI
    {
        #region --- YYActTimeLimitExChange --- 限时兑换
        private partial class YYActTimeLimitExChange
        {
            // 筛选出要显示的兑换项
            private void ShowCondInList()
            {
                // The visible list is rebuilt from scratch on each call, so entries that no longer
                // qualify drop out and nothing is added twice.
                mMsgYYActGoodsExchangeItem.Clear();

                for (int i = 0; i < mMsgYYActCfg.yy_act_goods_exchange.cfg_list.Count; i++)
                {
                    MsgYYActGoodsExchangeItem mItem = mMsgYYActCfg.yy_act_goods_exchange.cfg_list[i];
                    // An entry is kept only when the main player meets both the level and the VIP
                    // requirement. The checks are inclusive, so a need_level of 30 admits a
                    // level-30 player. The config values are cast to int before comparing.
                    if (PlayState.mainPlayer.Attribute.mLevel >= (int)mItem.need_level && PlayState.mainPlayer.Attribute.mVIPLevel >= (int)mItem.need_vip)
                    {
                        mMsgYYActGoodsExchangeItem.Add(mItem);
                    }
                }
            }

            // 将可兑换项筛选出来放到最上面
            private void SordCondList()
            {
                // The comparator puts exchangeable entries first and orders each group by
                // ascending id. For example, id 5 (exchangeable) and ids 2 and 3 (not
                // exchangeable) sort as 5, 2, 3. Each comparison calls IsCurCondCanExChange twice,
                // and each call rescans the player's exchange records. This sorts only what
                // ShowCondInList collected, so that method has to run first.
                mMsgYYActGoodsExchangeItem.Sort((MsgYYActGoodsExchangeItem a, MsgYYActGoodsExchangeItem b) => {
                    bool aCanExchange = IsCurCondCanExChange(a);
                    bool bCanExchange = IsCurCondCanExChange(b);

                    if (aCanExchange && !bCanExchange)
                    {
                        return -1;
                    }
                    else if (!aCanExchange && bCanExchange)
                    {
                        return 1;
                    }
                    else
                    {
                        // Subtracting the ids gives a negative, zero or positive result, which is
                        // the contract List.Sort expects from a comparison.
                        return a.id - b.id;
                    }
                });
            }

            // 当前兑换项是否可以兑换
            private bool IsCurCondCanExChange(MsgYYActGoodsExchangeItem info)
            {
                // Both conditions must hold: uses remain and the goods check passes. With
                // info.times 3 and 2 already exchanged, the result follows the goods check. With 3
                // exchanged, the result is false whatever the goods are.
                int exchangedTimes = CurCondIsExTimes(info);
                bool mIsEnough = IsCurActAllGoodsIsEnough(info);

                if (exchangedTimes < info.times && mIsEnough)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            // 返回兑换项已兑换次数
            private int CurCondIsExTimes(MsgYYActGoodsExchangeItem info)
            {
                // This is a linear search of the player's records by id, and the first match wins.
                // An item with no record counts as never exchanged and returns 0.
                for (int i = 0; i < mMsgYYActGoodsExhangePlayerData.data_list.Count; i++)
                {
                    if (mMsgYYActGoodsExhangePlayerData.data_list[i].id == info.id)
                    {
                        return mMsgYYActGoodsExhangePlayerData.data_list[i].times;
                    }
                }
                return 0;
            }

            public void UpDate()
            {
                // Only days, hours and minutes go into the format, so seconds are dropped. For
                // example, 1 day 3 h 20 min 59 s is passed as 1, 3, 20.
                TimeSpan timeLeft = mEndTime - CommonUtils.TimeNow;
                CommonUtils.GetComponent<UILabel>(NodePerNode, mDaoJiShiLabel).text = string.Format(StrTable.getStr(100796), timeLeft.Days, timeLeft.Hours, timeLeft.Minutes);
            }
        }
        #endregion

        #region --- YYActTiLiGet ---
        /// <summary>
        /// The panel holds four stamina slots, each with a time window. Slot children are named by
        /// index "0" to "3", and the handlers add one to that name, so slot i maps to mGetTiLiDict
        /// key i + 1.
        /// </summary>
        private class YYActTiLiGet
        {
            BaseUI mBaseUI;
            GameObject NodePerNode;

            /// <summary>
            /// Path templates are formatted with the slot index. For example, "TiLiList/{0}/GetBtn"
            /// with index 2 becomes "TiLiList/2/GetBtn".
            /// </summary>
            string mItemName = "YYActTiLiGetItem";
            string mTexture = "TiLiList/{0}";
            string mBuyBtn = "TiLiList/{0}/BuLingBtn";
            string mBuyPrice = "TiLiList/{0}/BuLingBtn/Label";
            string mGetBtn = "TiLiList/{0}/GetBtn";
            string mGetBtnLabel = "TiLiList/{0}/GetBtn/CanGet";
            string mCanNotGet = "TiLiList/{0}/GetBtn/CanNotGet";
            string mTime = "TiLiList/{0}/Time";
            string mTiLiCount = "TiLiList/{0}/TiLiCount";
            string mGettedMark = "TiLiList/{0}/GettedMark";
            /// <summary>
            /// This is computed once, when the panel object is created. UpDate compares against
            /// this single moment, so one instance redraws itself this way at most once.
            /// </summary>
            DateTime NextTime = Singleton<GetTiLiPropertyMgr>.GetSingleton().GetNextTime(CommonUtils.TimeNow);
            bool isRefresh;

            public YYActTiLiGet(BaseUI baseUI)
            {
                mBaseUI = baseUI;
                // Any previous panel under the shared "Node" name is removed first.
                // DestroyImmediate is used because Unity's Destroy is deferred to the end of the
                // frame, and the new sub-module takes the same "Node" name.
                if (CommonUtils.GetGameObject(mBaseUI.mUI2DBase, "Node") != null)
                {
                    UnityEngine.Object.DestroyImmediate(CommonUtils.GetGameObject(mBaseUI.mUI2DBase, "Node"));
                }

                NodePerNode = mBaseUI.mUI2DBase.AddSubModule(mItemName, "Node", null);
                NodePerNode.transform.localPosition = new Vector3(0, 0, 0);

                // The loop count of 4 matches the prefab's slot children. If TiLiList/0 to
                // TiLiList/3 or their buttons are missing, FindChild returns null and .gameObject
                // throws.
                for (int i = 0; i < 4; i++)
                {
                    // buy tili
                    Singleton<UIButtonDelayMgr>.GetSingleton().Bind(mBaseUI, NodePerNode.transform.FindChild(string.Format(mBuyBtn, i)).gameObject, 1, new UIEventListener.VoidDelegate[] { OnClickBuyBtn });

                    // get tili
                    Singleton<UIButtonDelayMgr>.GetSingleton().Bind(mBaseUI, NodePerNode.transform.FindChild(string.Format(mGetBtn, i)).gameObject, 0, new UIEventListener.VoidDelegate[] { OnClickGetBtn });
                }

                RefreshUI();
            }

            void OnClickBuyBtn(GameObject go)
            {
                // The parent name is the slot index, so a click inside "TiLiList/1" gives id 2.
                // Convert.ToInt32 throws a FormatException if that name is not numeric.
                int mBuyID = Convert.ToInt32(go.transform.parent.name) + 1;
                int mRmb = Singleton<GetTiLiPropertyMgr>.GetSingleton().mGetTiLiDict[mBuyID].mNeedRmb;
                // This dialog is used only when mCurRMB alone is short of the price, GetAllRMB
                // covers it, and the player's CurUsRDTips flag is set. For example, with price 50,
                // mCurRMB 30 and GetAllRMB 80, the dialog shows a shortfall of 20.
                if (PlayState.mainPlayer.Attribute.mCurRMB < mRmb && PlayState.mainPlayer.Attribute.GetAllRMB() >= mRmb
                    && PlayState.mainPlayer.mCompleteMember.CurUsRDTips)
                {
                    Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancleAndBaoCunForBuyGoods(
                        StrTable.getStr(100026),
                        mRmb,
                        mRmb - PlayState.mainPlayer.Attribute.mCurRMB,
                        StrTable.getStr(100096),
                        StrTable.getStr(100176),
                        noUI =>
                        {
                            Singleton<MsgBox>.GetSingleton().Hide(noUI);
                        }, 
                        yesUI =>
                        {
                            CCMsgGetTiLi mCCMsgGetTiLi = new CCMsgGetTiLi();
                            mCCMsgGetTiLi.id = mBuyID;
                            // Setting opt to 1 marks this request as a purchase. OnClickGetBtn
                            // sends the same message type without setting opt.
                            mCCMsgGetTiLi.opt = 1;
                            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestGetTiLi, mCCMsgGetTiLi, ENetSession.ENS_C2S);
                            Singleton<MsgBox>.GetSingleton().Hide(yesUI);
                        },
                        delegate(UI2DBase self)
                        {
                            Singleton<MsgBox>.GetSingleton().Hide(self);
                        },
                        delegate(UI2DBase self)
                        {
                            // The fourth callback flips CurUsRDTips each time it fires. While the
                            // flag is false, later clicks take the standard confirmation in the
                            // else branch.
                            PlayState.mainPlayer.mCompleteMember.CurUsRDTips = !PlayState.mainPlayer.mCompleteMember.CurUsRDTips;
                        },
                        true, null, true);
                }
                else
                {
                    // This is the default path: a confirmation showing the price, where only the
                    // confirm callback checks funds.
                    Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(
                        StrTable.getStr(100034),
                        string.Format(StrTable.getStr(100811), mRmb),
                        "",
                        StrTable.getStr(100096),
                        StrTable.getStr(100028),
                        delegate(UI2DBase self)
                        {
                            Singleton<MsgBox>.GetSingleton().Hide(self);
                        }, 
                        delegate(UI2DBase self)
                        {
                            // Funds are checked again at confirm time against GetAllRMB. If they
                            // are short, RMBLackMsg is shown and no request is sent. The box is
                            // hidden in both cases.
                            if (PlayState.mainPlayer.Attribute.GetAllRMB() >= mRmb)
                            {
                                CCMsgGetTiLi mCCMsgGetTiLi = new CCMsgGetTiLi();
                                mCCMsgGetTiLi.id = mBuyID;
                                mCCMsgGetTiLi.opt = 1;
                                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestGetTiLi, mCCMsgGetTiLi, ENetSession.ENS_C2S);
                            }
                            else
                            {
                                CommonUtils.RMBLackMsg(mRmb);
                            }
                            Singleton<MsgBox>.GetSingleton().Hide(self);
                        }, 
                        delegate(UI2DBase self)
                        {
                            Singleton<MsgBox>.GetSingleton().Hide(self);
                        });
                }
            }
            void OnClickGetBtn(GameObject go)
            {
                // CanNotGet is switched on by RefreshUI only while the slot's window has not
                // opened. Its active flag therefore serves as the too-early check, and the click
                // just posts a short prompt.
                if (go.transform.FindChild("CanNotGet").gameObject.activeSelf)
                {
                    Event mEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                    mEvent.AddParam("MSG", StrTable.getStr(100812));
                    Singleton<EventManager>.GetSingleton().PostEvent(mEvent);
                    return;
                }

                // An already-claimed slot is detected the same way, from the GettedMark sibling
                // under the slot's parent.
                if (go.transform.parent.FindChild("GettedMark").gameObject.activeSelf)
                {
                    Event mEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                    mEvent.AddParam("MSG", StrTable.getStr(100813));
                    Singleton<EventManager>.GetSingleton().PostEvent(mEvent);
                    return;
                }

                CCMsgGetTiLi mCCMsgGetTiLi = new CCMsgGetTiLi();
                // Only the id is set here, so opt keeps its default. That distinguishes this plain
                // claim from the purchase sent with opt 1.
                mCCMsgGetTiLi.id = Convert.ToInt32(go.transform.parent.name) + 1;
                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestGetTiLi, mCCMsgGetTiLi, ENetSession.ENS_C2S);
            }

            public void UpDate()
            {
                // RefreshUI runs once after the clock reaches NextTime. The isRefresh flag stops
                // it from redrawing on every later call, and nothing in this class clears that
                // flag again.
                if (CommonUtils.TimeNow >= NextTime && isRefresh == false)
                {
                    RefreshUI();
                    isRefresh = true;
                }
            }

            public void RefreshUI(bool isKuaTian = false)
            {
                Dictionary<int, GetTiLiProperty> mGetTiliDict = Singleton<GetTiLiPropertyMgr>.GetSingleton().mGetTiLiDict;

                DateTime timeNow = CommonUtils.TimeNow;
                // Before 05:00, the slot windows are built on the previous calendar date unless
                // isKuaTian is true. For example, 03:00 on the 10th uses the 9th's windows.
                if (timeNow.Hour < 5 && isKuaTian == false)
                {
                    timeNow = timeNow.AddDays(-1);
                }

                // Keys are read as i + 1, so the dictionary must hold exactly keys 1 to Count, or
                // the indexer throws KeyNotFoundException. Entry i is drawn into prefab slot i,
                // which only exists for indexes 0 to 3.
                for (int i = 0; i < mGetTiliDict.Count; i++)
                {
                    bool isHaveTiLi = false;	// 是否已领取
                    bool isGetBtn = false;

                    int mIdxId = i + 1;
                    // The config times are minutes since midnight: 750 becomes 12:30 through 750 /
                    // 60 and 750 % 60. A value of 1440 or more gives an hour past 23, which makes
                    // the DateTime constructor throw.
                    int mBeginTime = mGetTiliDict[mIdxId].mBeginTime;
                    int mEndTime = mGetTiliDict[mIdxId].mEndTime;
                    DateTime mBeginTimes = new DateTime(timeNow.Year, timeNow.Month, timeNow.Day, mBeginTime / 60, mBeginTime % 60, 0);
                    DateTime mEndTimes = new DateTime(timeNow.Year, timeNow.Month, timeNow.Day, mEndTime / 60, mEndTime % 60, 0);

                    UITexture mBg = NodePerNode.transform.FindChild(string.Format(mTexture, i)).GetComponent<UITexture>();
                    NodePerNode.transform.FindChild(string.Format(mBuyPrice, i)).GetComponent<UILabel>().text = string.Format(StrTable.getStr(100814), mGetTiliDict[mIdxId].mNeedRmb);
                    // Each slot shows only its start time, zero-padded, such as 09:05.
                    NodePerNode.transform.FindChild(string.Format(mTime, i)).GetComponent<UILabel>().text = string.Format("{0:D2}:{1:D2}", mBeginTimes.Hour, mBeginTimes.Minute);
                    NodePerNode.transform.FindChild(string.Format(mTiLiCount, i)).GetComponent<UILabel>().text = string.Format("x{0}", mGetTiliDict[mIdxId].mTiLiCount);

                    #region --- 属性赋值 ---
                    // A slot counts as claimed if its ID appears anywhere in the player's claimed
                    // list. Duplicate IDs in that list make no difference.
                    List<int> mList = PlayState.mainPlayer.Attribute.mGetTiLiID;
                    for (int j = 0; j < mList.Count; j++)
                    {
                        if (mGetTiliDict[mIdxId].ID == mList[j])
                        {
                            isHaveTiLi = true;
                        }
                    }
                    #endregion


                    #region --- 按钮逻辑控制 ---
                    if (!isHaveTiLi)
                    {
                        // Checks run in order: past the end, then before the begin, otherwise
                        // open. The end test is strict, so at exactly mEndTimes the slot is still
                        // claimable. The windows may sit on the shifted date but are compared with
                        // the real clock. So between 00:00 and 05:00 every window of the previous
                        // day has already ended, and unclaimed slots show the buy button.
                        if (CommonUtils.TimeNow - mEndTimes > TimeSpan.Zero) // 购买状态
                        {
                            isGetBtn = true;
                            Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayTexture(mBaseUI, mBg, "tili_on");
                        }
                        else if (CommonUtils.TimeNow - mBeginTimes < TimeSpan.Zero) // 灰色状态
                        {
                            Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayTexture(mBaseUI, mBg, "tili_off");

                            // UIButtonColor components are turned off so their hover and press
                            // tints do not override the grey look. The open-state branch turns
                            // them back on, because a slot can move between states on the same
                            // objects.
                            UIButtonColor[] uIButtonColors = NodePerNode.transform.FindChild(string.Format(mGetBtn, i)).GetComponents<UIButtonColor>();
                            for (int j = 0; j < uIButtonColors.Length; j++)
                            {
                                uIButtonColors[j].enabled = false;
                            }

                            CommonUtils.BrightGreyIcon(CommonUtils.GetComponent<UISprite>(NodePerNode, string.Format(mGetBtn, i)), false);
                            NodePerNode.transform.FindChild(string.Format(mGetBtnLabel, i)).gameObject.SetActive(false);
                            NodePerNode.transform.FindChild(string.Format(mCanNotGet, i)).gameObject.SetActive(true);
                        }
                        else // 领取状态
                        {
                            Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayTexture(mBaseUI, mBg, "tili_on");

                            UIButtonColor[] uIButtonColors = NodePerNode.transform.FindChild(string.Format(mGetBtn, i)).GetComponents<UIButtonColor>();
                            for (int j = 0; j < uIButtonColors.Length; j++)
                            {
                                uIButtonColors[j].enabled = true;
                            }

                            CommonUtils.BrightGreyIcon(CommonUtils.GetComponent<UISprite>(NodePerNode, string.Format(mGetBtn, i)), true);
                            NodePerNode.transform.FindChild(string.Format(mGetBtnLabel, i)).gameObject.SetActive(true);
                            NodePerNode.transform.FindChild(string.Format(mCanNotGet, i)).gameObject.SetActive(false);
                        }

                        // Exactly one of the buy and claim buttons is active for an unclaimed
                        // slot. GettedMark is cleared so a slot redrawn after a state change does
                        // not keep an old mark.
                        NodePerNode.transform.FindChild(string.Format(mBuyBtn, i)).gameObject.SetActive(isGetBtn);
                        NodePerNode.transform.FindChild(string.Format(mGetBtn, i)).gameObject.SetActive(!isGetBtn);
                        NodePerNode.transform.FindChild(string.Format(mGettedMark, i)).gameObject.SetActive(false);
                    }
                    else // 已领取
                    {
                        // A claimed slot shows the off texture and only the claimed mark, with
                        // both buttons hidden.
                        Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayTexture(mBaseUI, mBg, "tili_off");

                        NodePerNode.transform.FindChild(string.Format(mGetBtn, i)).gameObject.SetActive(false);
                        NodePerNode.transform.FindChild(string.Format(mBuyBtn, i)).gameObject.SetActive(false);
                        NodePerNode.transform.FindChild(string.Format(mGettedMark, i)).gameObject.SetActive(true);
                    }
                    #endregion
                }
            }
        }
        #endregion

        #region --- YYActVIPGift --- VIP礼包
        /// <summary>
        /// The left side shows the VIP reward available now and its claim button. The right side
        /// previews the next VIP level's rewards, or a max-level tip.
        /// </summary>
        private class YYActVIPGift
        {
            BaseUI mBaseUI;
            GameObject NodePerNode;
            UILabel mNowVipLevel;
            UILabel mNowVipLabel;
            UILabel mNowVipBtnLabel;
            UISprite mNowVipBtn;
            UILabel mNextVipLevel;
            UILabel mNextVipLabel;
            UILabel mNextVipBtnLabel;
            UISprite mNextVipBtn;

            string mItemName = "NewActVipGiftUI";
            string mVipNowLabel = "VipNow/Label";
            string mVipNowLevel = "VipNow/VipNum";
            string mVipNowGetBtn = "VipNow/GetButton";
            string mVipNowGetBtnLabel = "VipNow/GetButton/Label";
            string mVipNowTips = "VipNow/Tips";
            /// <summary>
            /// Each side has six reward slots. Rewards beyond six are not shown, and unused slots
            /// are hidden.
            /// </summary>
            string[] mVipNowGoods = new string[] { "VipNow/Goods/0", "VipNow/Goods/1", "VipNow/Goods/2", "VipNow/Goods/3", "VipNow/Goods/4", "VipNow/Goods/5" };

            string mVipNextLabel = "VipNext/VipNum/Label";
            string mVipNextLevel = "VipNext/VipNum";
            string mVipNextGetBtn = "VipNext/GetButton";
            string mVipNextGetBtnLabel = "VipNext/GetButton/Label";
            string mVipNextTips = "VipNext/VipNum/Tips";
            string[] mVipNextGoods = new string[] { "VipNext/Goods/0", "VipNext/Goods/1", "VipNext/Goods/2", "VipNext/Goods/3", "VipNext/Goods/4", "VipNext/Goods/5" };
            string mMaxVipTips = "VipNext/MaxVipTips";

            public YYActVIPGift(BaseUI baseUI)
            {
                mBaseUI = baseUI;
                if (CommonUtils.GetGameObject(mBaseUI.mUI2DBase, "Node") != null)
                {
                    UnityEngine.Object.DestroyImmediate(CommonUtils.GetGameObject(mBaseUI.mUI2DBase, "Node"));
                }

                NodePerNode = mBaseUI.mUI2DBase.AddSubModule(mItemName, "Node", null);
                NodePerNode.transform.localPosition = new Vector3(0, 0, 0);

                // The widgets are looked up once here, so RefreshCurJiangLi can be called
                // repeatedly without searching the hierarchy.
                mNowVipLevel = CommonUtils.GetComponent<UILabel>(NodePerNode, mVipNowLevel);
                mNowVipLabel = CommonUtils.GetComponent<UILabel>(NodePerNode, mVipNowLabel);
                mNowVipBtn = CommonUtils.GetComponent<UISprite>(NodePerNode, mVipNowGetBtn);
                mNowVipBtnLabel = CommonUtils.GetComponent<UILabel>(NodePerNode, mVipNowGetBtnLabel);

                mNextVipLevel = CommonUtils.GetComponent<UILabel>(NodePerNode, mVipNextLevel);
                mNextVipLabel = CommonUtils.GetComponent<UILabel>(NodePerNode, mVipNextLabel);
                mNextVipBtn = CommonUtils.GetComponent<UISprite>(NodePerNode, mVipNextGetBtn);
                mNextVipBtnLabel = CommonUtils.GetComponent<UILabel>(NodePerNode, mVipNextGetBtnLabel);


                Singleton<UIButtonDelayMgr>.GetSingleton().Bind(mBaseUI, NodePerNode.transform.FindChild(mVipNowGetBtn).gameObject, 4, new UIEventListener.VoidDelegate[] { VipNowGetBtn });
                Singleton<UIButtonDelayMgr>.GetSingleton().Bind(mBaseUI, NodePerNode.transform.FindChild(mVipNextGetBtn).gameObject, 4, new UIEventListener.VoidDelegate[] { VipNextGetBtn });

                RefreshCurJiangLi();
            }

            public void RefreshCurJiangLi()
            {
                int mCurVipLevel = PlayState.mainPlayer.Attribute.mVIPLevel;
                int mVipMaxLevel = Singleton<VipManager>.GetSingleton().VIPMaxLevel;
                List<AnyItemInfo> mItemList = new List<AnyItemInfo>();

                mNowVipLevel.text = string.Format("VIP{0}", mCurVipLevel);

                //         当前玩家VIP等级
                // 显示 |                                 | 置灰
                // -------------------------------------------------------------------------
                //      CurGetVipGift      CurVipLevel    VIPMaxLevel
                // 1） CurGetVipGift != -1
                // 	  ① CurGetVipGift == CurVipLevel                                        置灰：领取已完成
                //       1.1、日常推送，从 CurVipLevel 开始
                // 	  ② CurGetVipGift <  CurVipLevel                                        领取还可以领取的
                //       2.1、只推送当前Vip等级和 CurGetVipGift ~ CurVipLevel 之间的部分
                // 2） CurGetVipGift == -1
                //                          当前 Vip == 0
                // 	  ① VipLevel == 0                                                       置灰：领取已完成
                // 	  ② VipLevel != 0                                                       领取还可以领取的(一般不存在这种情况）
                // 3） 推送
                // 	  ① 右侧只推送下级Vip等级对应的奖励
                // 	  ② 如果当前玩家是顶级vip，Label显示已满；如果不是顶级vip，显示当前玩家等级的奖励

                if (PlayState.mainPlayer.mCompleteMember.CurGetVipGift != -1)
                {
                    // When CurGetVipGift equals the current level, the gift is treated as taken.
                    // The button is greyed and its collider disabled so it ignores clicks, and the
                    // current level's full rewards are listed for reference.
                    if (PlayState.mainPlayer.mCompleteMember.CurGetVipGift == mCurVipLevel) // 领取已完成
                    {
                        CommonUtils.NewGreyIcon(mNowVipBtn);
                        mNowVipBtnLabel.text = StrTable.getStr(100243);
                        mNowVipLabel.text = StrTable.getStr(100815);

                        // The collider is toggled only if one exists. Without a collider, only the
                        // grey look changes and clickability is not touched.
                        if (mNowVipBtn.gameObject.GetComponent<BoxCollider>() != null)
                        {
                            mNowVipBtn.gameObject.GetComponent<BoxCollider>().enabled = false;
                        }

                        mItemList = Singleton<VipGiftMgr>.GetSingleton().GetAllRewardOnCurLevel(mCurVipLevel);
                    }
                    else // 领取还可以领取的
                    {
                        mNowVipBtnLabel.text = StrTable.getStr(100242);
                        mNowVipLabel.text = StrTable.getStr(100816);
                        CommonUtils.NewBrightIcon(mNowVipBtn);
                        if (mNowVipBtn.gameObject.GetComponent<BoxCollider>() != null)
                        {
                            mNowVipBtn.gameObject.GetComponent<BoxCollider>().enabled = true;
                        }

                        // Any other recorded level leaves the button live. The listed rewards come
                        // from the recorded level and the current level, for example recorded 2
                        // and current 4.
                        mItemList = Singleton<VipGiftMgr>.GetSingleton().GetVipLevelDifferentReward(PlayState.mainPlayer.mCompleteMember.CurGetVipGift, mCurVipLevel);
                    }
                }
                else
                {
                    // A CurGetVipGift of -1 also leaves the button bright and clickable, listing
                    // the current level's rewards.
                    mNowVipBtnLabel.text = StrTable.getStr(100242);
                    mNowVipLabel.text = StrTable.getStr(100815);
                    CommonUtils.NewBrightIcon(mNowVipBtn);
                    if (mNowVipBtn.gameObject.GetComponent<BoxCollider>() != null)
                    {
                        mNowVipBtn.gameObject.GetComponent<BoxCollider>().enabled = true;
                    }

                    mItemList = Singleton<VipGiftMgr>.GetSingleton().GetAllRewardOnCurLevel(mCurVipLevel);
                }

                // Up to six slots are filled from mItemList. With 8 rewards the last two are not
                // shown; with 3 rewards, slots 3 to 5 are hidden. Each shown entry is copied into
                // a new AnyItemInfo by type, id and count before AnyItemUI draws it.
                for (int i = 0; i < mVipNowGoods.Length; i++)
                {
                    GameObject mHead = CommonUtils.GetGameObject(NodePerNode, mVipNowGoods[i]);
                    if (i < mItemList.Count)
                    {
                        mHead.SetActive(true);
                        AnyItemInfo mItemInfo = Singleton<AnyItemInfoManager>.GetSingleton().CreateAnyItemInfo();
                        mItemInfo.FillData(mItemList[i].mType, mItemList[i].mID, mItemList[i].mNum);
                        new AnyItemUI(mBaseUI, mHead, mItemInfo);
                    }
                    else
                    {
                        mHead.SetActive(false);
                    }
                }

                // At or above the configured max level, the whole right side gives way to the max
                // tip. The >= test treats a level above the max the same way.
                if (mCurVipLevel >= mVipMaxLevel)
                {
                    CommonUtils.GetGameObject(NodePerNode, mMaxVipTips).SetActive(true);
                    CommonUtils.GetGameObject(NodePerNode, mVipNextLevel).SetActive(false);
                    CommonUtils.GetGameObject(NodePerNode, mVipNextGetBtn).SetActive(false);
                    CommonUtils.GetGameObject(NodePerNode, "VipNext/Goods").SetActive(false);
                }
                else
                {
                    CommonUtils.GetGameObject(NodePerNode, mMaxVipTips).SetActive(false);
                    CommonUtils.GetGameObject(NodePerNode, mVipNextLevel).SetActive(true);
                    CommonUtils.GetGameObject(NodePerNode, mVipNextGetBtn).SetActive(true);
                    CommonUtils.GetGameObject(NodePerNode, "VipNext/Goods").SetActive(true);

                    mNextVipLevel.text = string.Format("VIP{0}", mCurVipLevel + 1);

                    // When the current level's gift is taken, the next level's goods come straight
                    // from its config. Each entry is a string array of type, id and count.
                    // int.Parse throws on a non-numeric type or count.
                    if (PlayState.mainPlayer.mCompleteMember.CurGetVipGift == PlayState.mainPlayer.Attribute.mVIPLevel)
                    {
                        mNextVipLabel.text = StrTable.getStr(100817);
                        List<string[]> mNextGoods = Singleton<VipGiftMgr>.GetSingleton().GetCurVipLevelCfg(mCurVipLevel + 1).mGoodsInfo;

                        for (int i = 0; i < mVipNextGoods.Length; i++)
                        {
                            GameObject mHead = CommonUtils.GetGameObject(NodePerNode, mVipNextGoods[i]);
                            if (i < mNextGoods.Count)
                            {
                                mHead.SetActive(true);
                                AnyItemInfo mItemInfo = Singleton<AnyItemInfoManager>.GetSingleton().CreateAnyItemInfo();
                                mItemInfo.FillData((AnyItemType)int.Parse(mNextGoods[i][0]), mNextGoods[i][1], int.Parse(mNextGoods[i][2]));
                                new AnyItemUI(mBaseUI, mHead, mItemInfo);
                            }
                            else
                            {
                                mHead.SetActive(false);
                            }
                        }
                    }
                    else
                    {
                        mNextVipLabel.text = StrTable.getStr(100815);
                        // Otherwise the next level's full reward list is used as is. As on the
                        // left, unused slots are hidden.
                        List<AnyItemInfo> mNextGoods = Singleton<VipGiftMgr>.GetSingleton().GetAllRewardOnCurLevel(mCurVipLevel + 1);
                        for (int i = 0; i < mVipNextGoods.Length; i++)
                        {
                            GameObject mHead = CommonUtils.GetGameObject(NodePerNode, mVipNextGoods[i]);
                            if (i < mNextGoods.Count)
                            {
                                mHead.SetActive(true);
                                new AnyItemUI(mBaseUI, mHead, mNextGoods[i]);
                            }
                            else
                            {
                                mHead.SetActive(false);
                            }
                        }
                    }
                }
            }

            void VipNowGetBtn(GameObject go)
            {
                // The daily-gift request is sent with no body. Nothing on this panel changes until
                // RefreshCurJiangLi runs again.
                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgGetVipGiftEveryDay, null, ENetSession.ENS_C2S);
            }

            void VipNextGetBtn(GameObject go)
            {
                // This button only opens the NewVIPUISystem module and sends nothing.
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NewVIPUISystem>().Open();
            }
        }
        #endregion
        #region --- YYActFBGuanZhu --- Facebook关注
        /// <summary>
        /// The panel shows the follow reward amount, with one button that opens the configured page
        /// and reports the action to the server.
        /// </summary>
        private class YYActFBGuanZhu
        {
            FaceBookRulProperty cfg;
            BaseUI mBaseUI;
            GameObject NodePerNode;
            FaceBookDianZan mFaceBookDianZan;

            private string mItemName = "NewActFollowFB";
            string mGetMoney = "Num";
            string mGuanZhuBtn = "GetBtn";

            private string mSDKName = "";
            public YYActFBGuanZhu(BaseUI baseUI, YYActBase yyactbase)
            {
                mBaseUI = baseUI;
                if (CommonUtils.GetGameObject(mBaseUI.mUI2DBase, "Node") != null)
                {
                    UnityEngine.Object.DestroyImmediate(CommonUtils.GetGameObject(mBaseUI.mUI2DBase, "Node"));
                }

                NodePerNode = mBaseUI.mUI2DBase.AddSubModule(mItemName, "Node", null);
                // This panel and YYActSharAndDis are offset to (107, -27, 0), while the other
                // panels sit at the origin.
                NodePerNode.transform.localPosition = new Vector3(107, -27, 0);

                // The passed base must be a FaceBookDianZan. With any other type, the as-cast
                // yields null and the next line throws a NullReferenceException.
                mFaceBookDianZan = yyactbase as FaceBookDianZan;
                CommonUtils.GetComponent<UILabel>(NodePerNode, mGetMoney).text = mFaceBookDianZan.ActCfg.dian_zhan_prize.ToString();

                Singleton<UIButtonDelayMgr>.GetSingleton().Bind(mBaseUI, NodePerNode.transform.FindChild(mGuanZhuBtn).gameObject, 1, new UIEventListener.VoidDelegate[] { GuanZhuGetBtn });
                
                mSDKName = AndroidSdkConnector.g_SdkName;
                // The link config is looked up once per panel by the current SDK name. It can be
                // null, and the click handler then passes an empty URL.
                cfg = Singleton<FaceBookRulMgr>.GetSingleton().GetUrlInfoBySdkName(mSDKName);
            }

            void GuanZhuGetBtn(GameObject go)
            {
                // The report is sent right after OpenURL, whether or not a URL was configured. Its
                // id is the activity id from the activity config.
                Application.OpenURL(cfg != null ? cfg.mUrlscheme : "");
                MsgYYActProto data = new MsgYYActProto();
                data.id = mFaceBookDianZan.ActCfg.actid;
                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMSG_YY_ACT, data, ENetSession.ENS_C2S);
            }
        }
        #endregion
        #region --- YYActSharAndDis --- 好评和邀请

        /// <summary>
        /// The panel has two buttons: one opens the configured review page and one starts an invite
        /// through FacebookConnector. Both use a URL config chosen by SDK name.
        /// </summary>
        private class YYActSharAndDis
        {
            BaseUI mBaseUI;
            GameObject NodePerNode;
            FaceBookRulProperty cfg;

            private string mItemName = "NewActSharAndDis";

            string mDisBtn = "DisBtn";
            string mSharBtn = "SharBtn";

            private string mSDKName = "";

            public YYActSharAndDis(BaseUI baseUI)
            {
                mBaseUI = baseUI;
                if (CommonUtils.GetGameObject(mBaseUI.mUI2DBase, "Node") != null)
                {
                    UnityEngine.Object.DestroyImmediate(CommonUtils.GetGameObject(mBaseUI.mUI2DBase, "Node"));
                }

                NodePerNode = mBaseUI.mUI2DBase.AddSubModule(mItemName, "Node", null);
                NodePerNode.transform.localPosition = new Vector3(107, -27, 0);

                Singleton<UIButtonDelayMgr>.GetSingleton().Bind(mBaseUI, NodePerNode.transform.FindChild(mDisBtn).gameObject, 1, new UIEventListener.VoidDelegate[] { DisBtn });
                Singleton<UIButtonDelayMgr>.GetSingleton().Bind(mBaseUI, NodePerNode.transform.FindChild(mSharBtn).gameObject, 1, new UIEventListener.VoidDelegate[] { SharBtn });

                mSDKName = AndroidSdkConnector.g_SdkName;
                // This config may be null. Both handlers then fall back to empty strings instead
                // of skipping the call.
                cfg = Singleton<FaceBookRulMgr>.GetSingleton().GetUrlInfoBySdkName(mSDKName);
            }

            void DisBtn(GameObject go)
            {
                // With no config, OpenURL receives an empty string.
                Application.OpenURL(cfg != null ? cfg.mHaoPingUrl : "");
            }

            void SharBtn(GameObject go)
            {
                if (cfg != null)
                {
                    // The invite receives both the invite URL and its wrapper URL. Without a
                    // config, both arguments are empty strings.
                    FacebookConnector.Instance.Invite(cfg.mYaoQingUrl, cfg.mYaoQingWraperUrl);
                }
                else
                {
                    FacebookConnector.Instance.Invite("", "");
                }
            }
        }
        #endregion
    }
}
