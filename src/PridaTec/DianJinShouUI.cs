/*
 * Runs a window where the player makes repeat purchases against a daily cap, one or ten at a time.
 * Open builds the main window and a hidden result panel, then fills labels from the next price in
 * BuyXXXInRMBProperty.mDictBuyJinBi and from the VipManager cap. The two buy buttons check funds
 * and the cap, then send MsgBuyJinBi. Each result passed to GetBuyJinBiRetMsg shows the panel,
 * spawns a particle effect, records its target rotation and starts a timed spin; Update ends the
 * spin by snapping each effect to its recorded rotation. Clicking the panel background clears the
 * effects, and Close tears down both windows and the per-open state.
 */
using NetProto;
using System;
using System.Collections.Generic;
using UnityEngine;
namespace PridaTec
{
    class DianJinShouUI : BaseUI
    {
        /// <summary>
        /// Prefab name passed to Create2DUI for the main window. The path strings below are child
        /// paths under that window's root, except the DanChou and LianChou ones, which are looked
        /// up under the result panel.
        /// </summary>
        private string mUIName = "DianJinShou";

        private string mClose = "Close";

        private string mShengYuDesc = "Diban/ShengYuDesc";

        private string mZuanShiCount = "Diban/ZuanShi/Count";

        private string mJinBiCount = "Diban/JinBi/Count";

        private string mTenTimeBtn = "Diban/TenTimeBtn";

        private string mTenTimeBtnCount = "Diban/TenTimeBtn/Label";

        private string mOneTimeBtn = "Diban/OneTimeBtn";

        private string DiKuangTable = "DiKuang/Scroll View/Table";

        /// <summary>
        /// Prefab name of the result panel, which Open creates at the same depth level as the main
        /// window and keeps inactive until GetBuyJinBiRetMsg shows it.
        /// </summary>
        private string mBaoJiPanleUIName = "CallDianJin";

        private string mDanChou = "DanChou";

        private string mShiLian = "LianChou";

        private string mSaiZiModelParticle = "DanChou/Effect";

        /// <summary>
        /// For ten-purchase results the index is appended straight to this path, so index 3
        /// resolves "LianChou/Effect3".
        /// </summary>
        private string mSaiZiModelOfShiLian = "LianChou/Effect";

        private string mBaoJiText = "DanChou/baoji";

        private string mNotBaoJiText = "DanChou/notbaoji";

        /// <summary>
        /// Set by GetBuyJinBiRetMsg and cleared by Update once mCurTime reaches mPlayTime; while it
        /// is true, Update keeps the TweenRotation components enabled.
        /// </summary>
        private bool isRotation = false;

        /// <summary>
        /// Gains one JinBiReward per result, each built into mGetRewardTable.
        /// </summary>
        private List<JinBiReward> listJinBiReward = new List<JinBiReward>();

        /// <summary>
        /// Six Euler rotations indexed by msg.ratio - 1, with ratio 6 and above sharing the last
        /// entry; see GetBuyJinBiRetMsg.
        /// </summary>
        private List<Vector3> listVectorRot = new List<Vector3> { 
            new Vector3(-35f, 60f, 45f), 
            new Vector3(-35f, 60f, 135f), 
            new Vector3(-35f, 60f, -135f), 
            new Vector3(-35f, 55f, -40f), 
            new Vector3(45f, 0f, 135f), 
            new Vector3(-30f, 180f, 45f)
         };

        /// <summary>
        /// Rotation chosen for the latest result. It is also appended to mListRotationVec so Update
        /// can restore it once spinning stops.
        /// </summary>
        private Vector3 mRotationVec;

        private NonPersistenLogicMember mNonPersistenLogicMember;

        private PersistenLogicMember mPersistenLogicMember;

        private EventReceiver mEventReceiver;

        /// <summary>
        /// Spin duration compared against mCurTime, which sums the deltaTime values passed to
        /// Update.
        /// </summary>
        private float mPlayTime = 0.5f;

        private float mCurTime = 0f;

        /// <summary>
        /// Holds everything that exists only while the window is open. Open creates it, and Close
        /// destroys it and nulls the reference, so code that touches it must run only in the open
        /// state.
        /// </summary>
        private class NonPersistenLogicMember
        {
            public UILabel mShengYuCount;

            public UILabel mZuanShiCount;

            public UILabel mJinBiCount;

            public UITable mGetRewardTable;

            public UI2DBase mBaoJiPanleUI;

            /// <summary>
            /// mListSaiziParticle and mListRotationVec are parallel lists: entry j of each comes
            /// from the same result, and Update reads rotation j for particle j, so entries are
            /// added and cleared together.
            /// </summary>
            public List<NGUIParticle> mListSaiziParticle = new List<NGUIParticle>();

            public List<Vector3> mListRotationVec = new List<Vector3>();

            /// <summary>
            /// Only drops references; Close hides and destroys the panel itself before calling
            /// this.
            /// </summary>
            public void Destory()
            {
                mBaoJiPanleUI = null;
                if (mListSaiziParticle != null)
                {
                    mListSaiziParticle.Clear();
                    mListSaiziParticle = null;
                }
                if (mListRotationVec != null)
                {
                    mListRotationVec.Clear();
                    mListRotationVec = null;
                }
            }
        }

        private class PersistenLogicMember
        {
        }

        private void RegistNonPersistenEvent()
        {
        }

        private void UnRegistNonPersistenEvent()
        {
        }

        private void RegistPersistenEvent()
        {
        }

        private void UnRegistPersistenEvent()
        {
        }

        /// <summary>
        /// Creates the state that survives closing and sets up the receiver, whose handler OnEvent
        /// returns false for every event.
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
        /// Does nothing if the window is already open. When today's purchase count has reached the
        /// VipManager cap, it only shows a message box whose first button opens NewVIPUISystem.
        /// Otherwise it builds both windows and fills the labels.
        /// </summary>
        public void Open()
        {
            if (mState != UIModulesState.open)
            {
                if (Singleton<VipManager>.GetSingleton().BuyJinBiMaxTimesEveryday <= PlayState.mainPlayer.Attribute.mBuyJinBiToday)
                {
                    Singleton<MsgBox>.GetSingleton().ShowOneButtonCancle(StrTable.getStr(100026u, "Code.txt"), StrTable.getStr(100500u, "Code.txt"), "", StrTable.getStr(100363u, "Code.txt"), delegate (UI2DBase self)
                    {
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NewVIPUISystem>().Open();
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                    }, delegate (UI2DBase self)
                    {
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                    });
                }
                else
                {
                    // The per-open state must exist before the windows are stored in it.
                    mNonPersistenLogicMember = new NonPersistenLogicMember();
                    mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1910, UI2DBase.IntractiveWhitSceneType.Default);
                    mUI2DBase.Show();
                    mState = UIModulesState.open;
                    mNonPersistenLogicMember.mBaoJiPanleUI = Singleton<UIManager>.GetSingleton().Create2DUI(mBaoJiPanleUIName, UI2DBase.DepthLevel.Level_1910, UI2DBase.IntractiveWhitSceneType.Default);
                    mNonPersistenLogicMember.mBaoJiPanleUI.Show();
                    // The panel is created and shown so its objects exist, then deactivated until
                    // the first result arrives.
                    mNonPersistenLogicMember.mBaoJiPanleUI.GameObject.SetActive(false);
                    // Clicking the panel's Beijing child runs HideBaoJiPanle, which hides the
                    // panel and deletes the effects.
                    UIEventListener.Get(mNonPersistenLogicMember.mBaoJiPanleUI.GameObject.transform.FindChild("Beijing").gameObject).onClick += HideBaoJiPanle;
                    int nextPrice = 0;
                    // Prices are keyed by the 1-based purchase number, so with 3 buys today this
                    // reads key 4. TryGetValue leaves nextPrice at 0 when the key is absent.
                    Singleton<BuyXXXInRMBProperty>.GetSingleton().mDictBuyJinBi.TryGetValue(PlayState.mainPlayer.Attribute.mBuyJinBiToday + 1, out nextPrice);
                    // A missing or zero price falls back to the entry whose key equals the
                    // dictionary's Count - 1. The > 0 test holds for any non-negative purchase
                    // count.
                    if (nextPrice == 0 && PlayState.mainPlayer.Attribute.mBuyJinBiToday + 1 > 0)
                    {
                        nextPrice = Singleton<BuyXXXInRMBProperty>.GetSingleton().mDictBuyJinBi[Singleton<BuyXXXInRMBProperty>.GetSingleton().mDictBuyJinBi.Count - 1];
                    }
                    mNonPersistenLogicMember.mZuanShiCount = mUI2DBase.GameObject.transform.FindChild(mZuanShiCount).GetComponent<UILabel>();
                    mNonPersistenLogicMember.mZuanShiCount.text = nextPrice.ToString();
                    Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mClose).gameObject, 1, new UIEventListener.VoidDelegate[] { OnClickClose }, null, null, false);
                    Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mTenTimeBtn).gameObject, 1, new UIEventListener.VoidDelegate[] { OnClickTenTimeBtn }, null, null, false);
                    Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mOneTimeBtn).gameObject, 1, new UIEventListener.VoidDelegate[] { OnClickOneTimeBtn }, null, null, false);
                    mNonPersistenLogicMember.mShengYuCount = mUI2DBase.GameObject.transform.FindChild(mShengYuDesc).GetComponent<UILabel>();
                    // The format receives the remaining purchases and the cap; for example, a cap
                    // of 20 with 15 bought passes 5 and 20.
                    mNonPersistenLogicMember.mShengYuCount.text = string.Format(StrTable.getStr(100359u, "Code.txt"), Singleton<VipManager>.GetSingleton().BuyJinBiMaxTimesEveryday - PlayState.mainPlayer.Attribute.mBuyJinBiToday, Singleton<VipManager>.GetSingleton().BuyJinBiMaxTimesEveryday);
                    // With 10 or more purchases left, the button shows a fixed string; otherwise
                    // the remaining count is formatted in, so 4 left passes 4.
                    mUI2DBase.GameObject.transform.FindChild(mTenTimeBtnCount).GetComponent<UILabel>().text = ((Singleton<VipManager>.GetSingleton().BuyJinBiMaxTimesEveryday - PlayState.mainPlayer.Attribute.mBuyJinBiToday >= 10) ? StrTable.getStr(100501u, "Code.txt") : string.Format(StrTable.getStr(100502u, "Code.txt"), Singleton<VipManager>.GetSingleton().BuyJinBiMaxTimesEveryday - PlayState.mainPlayer.Attribute.mBuyJinBiToday));
                    mNonPersistenLogicMember.mJinBiCount = mUI2DBase.GameObject.transform.FindChild(mJinBiCount).GetComponent<UILabel>();
                    mNonPersistenLogicMember.mJinBiCount.text = Singleton<VipManager>.GetSingleton().BuyJinBiBaseValue.ToString();
                    mNonPersistenLogicMember.mGetRewardTable = mUI2DBase.GameObject.transform.FindChild(DiKuangTable).GetComponent<UITable>();
                    // Registers this module for Update calls. Close unregisters it first, before
                    // destroying the state that Update reads.
                    RegistUpdate();
                    RegistNonPersistenEvent();
                    OpenPost();
                }
            }
        }

        /// <summary>
        /// Teardown runs only from the open state, in the reverse order of Open: the result panel
        /// is destroyed before the member object is cleared, then the main window goes.
        /// </summary>
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                UnRegistUpdate();
                UnRegistNonPersistenEvent();
                mNonPersistenLogicMember.mBaoJiPanleUI.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mNonPersistenLogicMember.mBaoJiPanleUI);
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;
                ClosePost();
            }
        }

        private bool OnEvent(Event evt)
        {
            return false;
        }

        /// <summary>
        /// While isRotation is set, keeps every recorded effect's TweenRotation enabled until
        /// mCurTime reaches mPlayTime. On the first frame past that, it disables the tweens and
        /// snaps each effect to its recorded rotation. For example, at about 0.0167 s per frame,
        /// the tween stays on for roughly 30 frames.
        /// </summary>
        public override void Update(float deltaTime)
        {
            if (isRotation)
            {
                if (mCurTime < mPlayTime)
                {
                    if (mNonPersistenLogicMember.mListSaiziParticle != null)
                    {
                        for (int i = 0; i < mNonPersistenLogicMember.mListSaiziParticle.Count; i++)
                        {
                            mNonPersistenLogicMember.mListSaiziParticle[i].mInstance.transform.GetComponent<TweenRotation>().enabled = true;
                        }
                    }
                    mCurTime += deltaTime;
                }
                else
                {
                    // Resetting mCurTime here lets the next result start a full spin.
                    mCurTime = 0f;
                    isRotation = false;
                    if (mNonPersistenLogicMember.mListSaiziParticle != null)
                    {
                        for (int j = 0; j < mNonPersistenLogicMember.mListSaiziParticle.Count; j++)
                        {
                            mNonPersistenLogicMember.mListSaiziParticle[j].mInstance.transform.GetComponent<TweenRotation>().enabled = false;
                            // Index j must exist in mListRotationVec; the two lists grow together
                            // in GetBuyJinBiRetMsg.
                            if (mNonPersistenLogicMember.mListRotationVec == null)
                            {
                                continue;
                            }
                            mNonPersistenLogicMember.mListSaiziParticle[j].mInstance.transform.rotation = Quaternion.Euler(mNonPersistenLogicMember.mListRotationVec[j].x, mNonPersistenLogicMember.mListRotationVec[j].y, mNonPersistenLogicMember.mListRotationVec[j].z);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Recomputes the price, remaining-count and ten-button labels with the same rules as Open.
        /// Returns early when not open, because the labels live in mNonPersistenLogicMember.
        /// </summary>
        public void Refresh()
        {
            if (mState != UIModulesState.open)
            {
                return;
            }
            int nextPrice = 0;
            Singleton<BuyXXXInRMBProperty>.GetSingleton().mDictBuyJinBi.TryGetValue(PlayState.mainPlayer.Attribute.mBuyJinBiToday + 1, out nextPrice);
            if (nextPrice == 0 && PlayState.mainPlayer.Attribute.mBuyJinBiToday + 1 > 0)
            {
                nextPrice = Singleton<BuyXXXInRMBProperty>.GetSingleton().mDictBuyJinBi[Singleton<BuyXXXInRMBProperty>.GetSingleton().mDictBuyJinBi.Count - 1];
            }
            mNonPersistenLogicMember.mZuanShiCount.text = nextPrice.ToString();
            mNonPersistenLogicMember.mShengYuCount.text = string.Format(StrTable.getStr(100359u, "Code.txt"), Singleton<VipManager>.GetSingleton().BuyJinBiMaxTimesEveryday - PlayState.mainPlayer.Attribute.mBuyJinBiToday, Singleton<VipManager>.GetSingleton().BuyJinBiMaxTimesEveryday);
            mUI2DBase.GameObject.transform.FindChild(mTenTimeBtnCount).GetComponent<UILabel>().text = ((Singleton<VipManager>.GetSingleton().BuyJinBiMaxTimesEveryday - PlayState.mainPlayer.Attribute.mBuyJinBiToday >= 10) ? StrTable.getStr(100501u, "Code.txt") : string.Format(StrTable.getStr(100502u, "Code.txt"), Singleton<VipManager>.GetSingleton().BuyJinBiMaxTimesEveryday - PlayState.mainPlayer.Attribute.mBuyJinBiToday));
        }

        private void OnClickClose(GameObject go)
        {
            Close();
        }

        /// <summary>
        /// Sums the prices of the next ten purchases, skipping any past the daily cap, then picks
        /// one of four outcomes: not enough funds, cap reached, a confirmation before mixing
        /// currencies, or a direct send.
        /// </summary>
        private void OnClickTenTimeBtn(GameObject go)
        {
            int totalPrice = 0;
            // Example: with 7 bought and a cap of 10, only purchases 8, 9 and 10 are counted, so
            // totalPrice is the sum of three prices.
            for (int i = 1; i <= 10; i++)
            {
                if (PlayState.mainPlayer.Attribute.mBuyJinBiToday + i <= Singleton<VipManager>.GetSingleton().BuyJinBiMaxTimesEveryday)
                {
                    int value = 0;
                    Singleton<BuyXXXInRMBProperty>.GetSingleton().mDictBuyJinBi.TryGetValue(PlayState.mainPlayer.Attribute.mBuyJinBiToday + i, out value);
                    if (value == 0 && PlayState.mainPlayer.Attribute.mBuyJinBiToday + i > 0)
                    {
                        value = Singleton<BuyXXXInRMBProperty>.GetSingleton().mDictBuyJinBi[Singleton<BuyXXXInRMBProperty>.GetSingleton().mDictBuyJinBi.Count - 1];
                    }
                    totalPrice += value;
                }
            }
            // Compares against mCurRMB plus mCurRealRMB. The totalPrice != 0 test makes a zero
            // total, which occurs when no purchases remain, fall through to the cap message below.
            if (totalPrice > PlayState.mainPlayer.Attribute.mCurRMB + PlayState.mainPlayer.Attribute.mCurRealRMB && totalPrice != 0)
            {
                Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_005", UISoundManager.UISoundType._continue);
                // The second button sends EN_OPEN_VIP_UI with the PAY type; the other two only
                // close the box.
                Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(StrTable.getStr(100026u, "Code.txt"), string.Format(StrTable.getStr(100503u, "Code.txt"), totalPrice), "", StrTable.getStr(100096u, "Code.txt"), StrTable.getStr(100099u, "Code.txt"), delegate (UI2DBase self)
                {
                    Singleton<MsgBox>.GetSingleton().Hide(self);
                }, delegate (UI2DBase self)
                {
                    Event @event = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_VIP_UI);
                    @event.AddParam("type", VIPUIType.PAY);
                    Singleton<EventManager>.GetSingleton().SendEvent(@event);
                    Singleton<MsgBox>.GetSingleton().Hide(self);
                }, delegate (UI2DBase self)
                {
                    Singleton<MsgBox>.GetSingleton().Hide(self);
                });
            }
            else if (Singleton<VipManager>.GetSingleton().BuyJinBiMaxTimesEveryday - PlayState.mainPlayer.Attribute.mBuyJinBiToday == 0)
            {
                // Reached when no purchases remain today; a short prompt is posted and nothing is
                // sent.
                Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_005", UISoundManager.UISoundType._continue);
                Event event2 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                event2.AddParam("MSG", StrTable.getStr(100504u, "Code.txt"));
                Singleton<EventManager>.GetSingleton().PostEvent(event2);
            }
            else if (PlayState.mainPlayer.Attribute.mCurRMB < totalPrice && PlayState.mainPlayer.Attribute.GetAllRMB() >= totalPrice && PlayState.mainPlayer.mCompleteMember.CurUsRDTips)
            {
                // Reached when mCurRMB alone falls short but GetAllRMB covers the total and
                // CurUsRDTips is set. The box shows the total and the amount beyond mCurRMB; for
                // example, a total of 300 with mCurRMB at 120 shows 180. Only the second button
                // sends the request.
                Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancleAndBaoCunForBuyGoods(StrTable.getStr(100026u, "Code.txt"), totalPrice, totalPrice - PlayState.mainPlayer.Attribute.mCurRMB, StrTable.getStr(100096u, "Code.txt"), StrTable.getStr(100176u, "Code.txt"), delegate (UI2DBase self)
                {
                    Singleton<MsgBox>.GetSingleton().Hide(self);
                }, delegate (UI2DBase self)
                {
                    Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgBuyJinBi, new MsgBuyJinBi
                    {
                        times = 10
                    });
                    Singleton<MsgBox>.GetSingleton().Hide(self);
                }, delegate (UI2DBase self)
                {
                    Singleton<MsgBox>.GetSingleton().Hide(self);
                }, delegate
                {
                    // The last callback flips CurUsRDTips, letting the player turn this
                    // confirmation off; once it is false, later buys take the direct send below.
                    PlayState.mainPlayer.mCompleteMember.CurUsRDTips = !PlayState.mainPlayer.mCompleteMember.CurUsRDTips;
                }, true, null, true, UI2DBase.DepthLevel.Level_5000);
            }
            else
            {
                // times is 10 here no matter how many purchases were counted into totalPrice.
                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgBuyJinBi, new MsgBuyJinBi
                {
                    times = 10
                });
            }
        }

        /// <summary>
        /// Gives the same four outcomes as the ten-purchase button for a single purchase, priced
        /// with the same lookup and fallback as Open. The funds check comes first, before the cap
        /// check.
        /// </summary>
        private void OnClickOneTimeBtn(GameObject go)
        {
            int price = 0;
            Singleton<BuyXXXInRMBProperty>.GetSingleton().mDictBuyJinBi.TryGetValue(PlayState.mainPlayer.Attribute.mBuyJinBiToday + 1, out price);
            if (price == 0 && PlayState.mainPlayer.Attribute.mBuyJinBiToday + 1 > 0)
            {
                price = Singleton<BuyXXXInRMBProperty>.GetSingleton().mDictBuyJinBi[Singleton<BuyXXXInRMBProperty>.GetSingleton().mDictBuyJinBi.Count - 1];
            }
            if (price > PlayState.mainPlayer.Attribute.mCurRMB + PlayState.mainPlayer.Attribute.mCurRealRMB)
            {
                Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_005", UISoundManager.UISoundType._continue);
                Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(StrTable.getStr(100026u, "Code.txt"), string.Format(StrTable.getStr(100503u, "Code.txt"), price), "", StrTable.getStr(100096u, "Code.txt"), StrTable.getStr(100099u, "Code.txt"), delegate (UI2DBase self)
                {
                    Singleton<MsgBox>.GetSingleton().Hide(self);
                }, delegate (UI2DBase self)
                {
                    Event event2 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_VIP_UI);
                    event2.AddParam("type", VIPUIType.PAY);
                    Singleton<EventManager>.GetSingleton().SendEvent(event2);
                    Singleton<MsgBox>.GetSingleton().Hide(self);
                }, delegate (UI2DBase self)
                {
                    Singleton<MsgBox>.GetSingleton().Hide(self);
                });
            }
            else if (Singleton<VipManager>.GetSingleton().BuyJinBiMaxTimesEveryday - PlayState.mainPlayer.Attribute.mBuyJinBiToday == 0)
            {
                Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_005", UISoundManager.UISoundType._continue);
                Event event3 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                event3.AddParam("MSG", StrTable.getStr(100504u, "Code.txt"));
                Singleton<EventManager>.GetSingleton().PostEvent(event3);
            }
            else if (PlayState.mainPlayer.Attribute.mCurRMB < price && PlayState.mainPlayer.Attribute.GetAllRMB() >= price && PlayState.mainPlayer.mCompleteMember.CurUsRDTips)
            {
                Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancleAndBaoCunForBuyGoods(StrTable.getStr(100026u, "Code.txt"), price, price - PlayState.mainPlayer.Attribute.mCurRMB, StrTable.getStr(100096u, "Code.txt"), StrTable.getStr(100176u, "Code.txt"), delegate (UI2DBase self)
                {
                    Singleton<MsgBox>.GetSingleton().Hide(self);
                }, delegate (UI2DBase self)
                {
                    Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgBuyJinBi, new MsgBuyJinBi
                    {
                        times = 1
                    });
                    Singleton<MsgBox>.GetSingleton().Hide(self);
                }, delegate (UI2DBase self)
                {
                    Singleton<MsgBox>.GetSingleton().Hide(self);
                }, delegate
                {
                    PlayState.mainPlayer.mCompleteMember.CurUsRDTips = !PlayState.mainPlayer.mCompleteMember.CurUsRDTips;
                }, true, null, true, UI2DBase.DepthLevel.Level_5000);
            }
            else
            {
                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgBuyJinBi, new MsgBuyJinBi
                {
                    times = 1
                });
            }
        }

        /// <summary>
        /// Displays one result. A ratio of 1 shows the notbaoji text and any other value shows the
        /// baoji text. isLianChou selects the LianChou group and the effect slot numbered by index;
        /// otherwise the DanChou group is used. It then creates the effect, sets its rotation from
        /// ratio, records it, shows the panel, starts the spin and refreshes the labels.
        /// </summary>
        public void GetBuyJinBiRetMsg(CCMsgBuyJinBi_OneRet msg, bool isLianChou, int index)
        {
            NGUIParticle die = null;
            if (msg.ratio == 1)
            {
                CommonUtils.GetTransform(mNonPersistenLogicMember.mBaoJiPanleUI, mBaoJiText).gameObject.SetActive(false);
                CommonUtils.GetTransform(mNonPersistenLogicMember.mBaoJiPanleUI, mNotBaoJiText).gameObject.SetActive(true);
            }
            else
            {
                CommonUtils.GetTransform(mNonPersistenLogicMember.mBaoJiPanleUI, mBaoJiText).gameObject.SetActive(true);
                CommonUtils.GetTransform(mNonPersistenLogicMember.mBaoJiPanleUI, mNotBaoJiText).gameObject.SetActive(false);
            }
            if (!isLianChou)
            {
                CommonUtils.GetTransform(mNonPersistenLogicMember.mBaoJiPanleUI, mDanChou).gameObject.SetActive(true);
                CommonUtils.GetTransform(mNonPersistenLogicMember.mBaoJiPanleUI, mShiLian).gameObject.SetActive(false);
                die = CommonUtils.GetComponent<NGUIParticle>(mNonPersistenLogicMember.mBaoJiPanleUI, mSaiZiModelParticle);
                die.HandleCreate("DJS_shaizi");
            }
            else
            {
                CommonUtils.GetTransform(mNonPersistenLogicMember.mBaoJiPanleUI, mDanChou).gameObject.SetActive(false);
                CommonUtils.GetTransform(mNonPersistenLogicMember.mBaoJiPanleUI, mShiLian).gameObject.SetActive(true);
                die = CommonUtils.GetComponent<NGUIParticle>(mNonPersistenLogicMember.mBaoJiPanleUI, mSaiZiModelOfShiLian + index);
                die.HandleCreate("DJS_shaizi");
            }
            // Maps ratio to a rotation: 1 gives entry 0, 5 gives entry 4, and 6 or more gives
            // entry 5. ratio must be at least 1, since 0 would index -1.
            if (msg.ratio >= 6)
            {
                mRotationVec = listVectorRot[5];
            }
            else
            {
                mRotationVec = listVectorRot[msg.ratio - 1];
            }
            // The new effect instance is scaled 100 times on each axis before it is rotated.
            die.mInstance.transform.localScale = new Vector3(100f, 100f, 100f);
            die.mInstance.transform.rotation = Quaternion.Euler(mRotationVec.x, mRotationVec.y, mRotationVec.z);
            // Appended together with the particle below, so both lists keep matching indices for
            // Update.
            mNonPersistenLogicMember.mListRotationVec.Add(mRotationVec);
            mNonPersistenLogicMember.mListSaiziParticle.Add(die);
            mNonPersistenLogicMember.mBaoJiPanleUI.GameObject.SetActive(true);
            // Starts the spin in Update. If a spin is already running, mCurTime is not reset, so
            // the new effect only spins for the time that remains.
            isRotation = true;
            // Redraws the labels from the player's current purchase count.
            Refresh();
            listJinBiReward.Add(new JinBiReward(mNonPersistenLogicMember.mGetRewardTable, msg));
        }

        /// <summary>
        /// Hides the panel, deletes every effect created since it was last hidden, and clears both
        /// lists so the next results start at index 0 in each.
        /// </summary>
        private void HideBaoJiPanle(GameObject go)
        {
            mNonPersistenLogicMember.mBaoJiPanleUI.GameObject.SetActive(false);
            foreach (NGUIParticle item in mNonPersistenLogicMember.mListSaiziParticle)
            {
                item.HandleDelete();
            }
            mNonPersistenLogicMember.mListSaiziParticle.Clear();
            mNonPersistenLogicMember.mListRotationVec.Clear();
        }
    }
}
