/*
 * Drives a two-chest draw screen. BuyTreasureSystem opens and closes the 2D UI, keeps the JinBi
 * and RMB balance labels current, and turns button clicks into draw checks through CanDraw and
 * Draw. Nested helpers each run one part of the screen: EnterModules shows the two chest entries
 * with their free or paid state and countdowns, DrawModules shows the once/ten purchase panel for
 * the chosen type, and ViewAwardModules with AwardModules shows drawn rewards. Every per-opening
 * helper lives in one NonPersistenLogicMember that Open creates and Close destroys, so panel state
 * and the pending-reply flag start fresh each time. Init must run before Open so the event
 * receiver exists, and OnEvent reacts only while the screen is open.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ResourceControl;
using NetProto;

namespace PridaTec
{
    public class BuyTreasureSystem
    {
        /// <summary>
        /// Used for callbacks with no arguments: the countdown-end callbacks the outer class hands
        /// to EnterModules, and the finish handle of AwardModules.
        /// </summary>
        public delegate void VoidDelegate();
        /// <summary>
        /// Carries a (type, single) pair, the same pair CanDraw and Draw take; ViewAwardModules
        /// stores one as its draw-again handler.
        /// </summary>
        public delegate void IntBoolDelegate(int value1, bool value2);

        /// <summary>
        /// Groups everything that must exist only while the screen is open. Open builds a new
        /// instance, and Close calls Destory and then drops it, so both first-update flags and
        /// mWattingMsgBack reset on every opening.
        /// </summary>
        private class NonPersistenLogicMember
        { 
            /// <summary>
            /// Releases the three panel helpers. Each helper's UnInit clears its own references,
            /// and ViewAwardModules.Uninit also closes its plane if it is open.
            /// </summary>
            public void Destory()
            { 
                mViewAwardModules.Uninit();
                mDrawModules.UnInit();
                mEnterModules.UnInit();
            }

            /// <summary>
            /// Stays true until the first JinBi label change after opening. That first change
            /// writes the number without the scale tween, so filling the label on open does not
            /// animate it.
            /// </summary>
            public bool mFirstUpdateJinBi = true;
            /// <summary>
            /// Follows the same rule as mFirstUpdateJinBi, applied to the RMB label.
            /// </summary>
            public bool mFirstUpdateRMB = true;
            /// <summary>
            /// While true, CanDraw refuses every draw, so a second request cannot start before the
            /// reply event arrives.
            /// </summary>
            public bool mWattingMsgBack = false;               
            public EnterModules mEnterModules = new EnterModules();
            public DrawModules mDrawModules = new DrawModules();
            public ViewAwardModules mViewAwardModules = new ViewAwardModules();
        }

        /// <summary>
        /// Moves through init (Init), open (Open), close (Close) and unInit (UnInit). Open returns
        /// early when the state is already open, and Close and OnEvent act only when it is open.
        /// </summary>
        private UIModulesState mState;  
        private string mUIName = "ChouBaoXiang";      
        private UI2DBase mUI2DBase;
        /// <summary>
        /// These child paths are resolved under the created UI root with FindChild. The result's
        /// gameObject is read without a null check, so a path that matches no node throws at that
        /// point.
        /// </summary>
        private string mGold = "XianShi_5_30/JinBi";
        private string mRMB = "XianShi_5_30/ZhuanShi";
        private string mGoldCount = "XianShi_5_30/JinBi/ShuLiang";
        private string mRMBCount = "XianShi_5_30/ZhuanShi/ShuLiang";
        private string mReturn = "XianShi_5_30/RuKou/XianShi_5_20/FanHui";
        /// <summary>
        /// Created in Init and cleared in UnInit. Its handler is OnEvent, and it receives the four
        /// events registered in Init.
        /// </summary>
        private EventReceiver mEventReceiver;      
        /// <summary>
        /// Null between Close and the next Open. Refresh, CanDraw, the click handlers and the
        /// countdown callbacks all reach through it, so they depend on Open having run first.
        /// </summary>
        private NonPersistenLogicMember mNonPersistenLogicMember;
        /// <summary>
        /// Appends the screen prefab and the reward item prefab so both can be loaded ahead of
        /// Open. The list is passed by ref and only added to; no duplicate check is made.
        /// </summary>
        public void GetPreLoadPrefab(ref List<string> allPrefabsName)
        {
            allPrefabsName.Add(mUIName);           
            allPrefabsName.Add(AwardModules.mAwardName);
        }
                
        /// <summary>
        /// Subscribes to balance changes, free-draw data updates, draw replies and ten-draw
        /// discount updates. Events take effect only after Open, because OnEvent checks mState
        /// first.
        /// </summary>
        public void Init()
        {
            mEventReceiver = new EventReceiver(new LogicEventHandler(OnEvent));
            mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_UPDATE_ATTRIBUTE);
            mEventReceiver.RegisterEvent(EEventName.EN_CHOUBAOXIANG_UPDATE);
            mEventReceiver.RegisterEvent(EEventName.EN_CHOUBAOXIANG_RET);
            mEventReceiver.RegisterEvent(EEventName.EN_CHOUBAOXIANG_ZS10_UPDATE);

            mState = UIModulesState.init;
        }

        /// <summary>
        /// Unregisters the same four events Init registered and drops the receiver. It does not
        /// touch the UI or the panel helpers, so a screen that is still open stays built.
        /// </summary>
        public void UnInit()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_UPDATE_ATTRIBUTE);
            mEventReceiver.UnregisterEvent(EEventName.EN_CHOUBAOXIANG_UPDATE);
            mEventReceiver.UnregisterEvent(EEventName.EN_CHOUBAOXIANG_RET);
            mEventReceiver.UnregisterEvent(EEventName.EN_CHOUBAOXIANG_ZS10_UPDATE);
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }

        public void Update()
        {       
        }

        /// <summary>
        /// Order matters here. The helper holder must exist before Refresh uses it, and Create2DUI
        /// must supply the root before BindEvent and Refresh look up its children. The UI is shown
        /// only after its labels and panels are filled. A second Open while open returns at the
        /// guard, so handlers are not bound twice.
        /// </summary>
        public void Open()
        {   
            if(UIModulesState.open == mState)
            {
                return;
            }

            // Posts an event that asks the main lobby UI to hide; Close sends the matching show
            // event.
            Event UIevt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_HIDE_DATING_MAINUI);
            Singleton<EventManager>.GetSingleton().PostEvent(UIevt);
            
            mNonPersistenLogicMember  = new NonPersistenLogicMember();

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
            BindEvent();
            Refresh();

            mUI2DBase.Show();

            mState = UIModulesState.open;
        }

        /// <summary>
        /// Hooks the return button to Close, the JinBi area to the buy-JinBi dialog, and the
        /// ZhuanShi area to the VIP pay screen.
        /// </summary>
        private void BindEvent()
        {
            UnityEngine.GameObject obj;
            
            obj = mUI2DBase.GameObject.transform.FindChild(mReturn).gameObject; 
            UIEventListener.Get(obj).onClick += EnterCloseOnClick;         
            obj = mUI2DBase.GameObject.transform.FindChild(mGold).gameObject;
            UIEventListener.Get(obj).onClick += OnGoldClick;
            obj = mUI2DBase.GameObject.transform.FindChild(mRMB).gameObject;
            UIEventListener.Get(obj).onClick += OnZuanShiClick;
        }

        private void OnGoldClick(GameObject obj)
        {
            Singleton<UIModulesManager>.GetSingleton().BuyJinBiDialog.Open();
        }
        private void OnZuanShiClick(GameObject obj)
        {
            // Opens the VIP screen on its pay tab by sending EN_OPEN_VIP_UI with the "type"
            // parameter set to VIPUIType.PAY.
            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_VIP_UI);
            evt.AddParam("type",VIPUIType.PAY);
            Singleton<EventManager>.GetSingleton().SendEvent(evt);
        }
       
        /// <summary>
        /// Balances are filled first, then the panels are wired. DrawModules gets the four draw
        /// clicks, and EnterModules gets the two chest clicks plus two callbacks that run when a
        /// free-draw countdown ends. ResetTime then loads the player's free-draw data and builds
        /// the entry labels and countdowns; it needs the UI root that EnterModules.Init stored.
        /// Last, ViewAwardModules gets its draw-again handler.
        /// </summary>
        private void Refresh()
        {
            UpdateJingBi();
            UpdateRMB();

            mNonPersistenLogicMember.mDrawModules.Init(mUI2DBase, JBDrawOnceOnClick, JBDrawTenOnClick, JSDrawOnceOnClick, JSDrawTenOnClick);
            mNonPersistenLogicMember.mEnterModules.Init(mUI2DBase, JBTreasureOnClick, JSTreasureOnClick,
                                                        () => { //明鹰宝箱免费倒计时完成，刷新界面                                                            
                                                            // Runs after the MingYing countdown reaches zero and
                                                            // the entries are redrawn. If the purchase panel is
                                                            // open on type 1, it is redrawn so its once price
                                                            // can switch to the free text. An open reward view
                                                            // is given both current free states.
                                                            if (UIModulesState.open == mNonPersistenLogicMember.mDrawModules.State && 1 == mNonPersistenLogicMember.mDrawModules.Type)
                                                            {
                                                                mNonPersistenLogicMember.mDrawModules.Reset(1, mNonPersistenLogicMember.mEnterModules.MingYingDrawOnceFree());
                                                            }

                                                            if (UIModulesState.open == mNonPersistenLogicMember.mViewAwardModules.State)
                                                            {
                                                                mNonPersistenLogicMember.mViewAwardModules.DrawButtonChangeFree(mNonPersistenLogicMember.mEnterModules.MingYingDrawOnceFree(), mNonPersistenLogicMember.mEnterModules.HuangJingDrawOnceFree());
                                                            }
                                                        },
                                                        () => { //皇金宝箱免费倒计时完成，刷新界面                                                            
                                                            // The HuangJing counterpart of the type 1 callback:
                                                            // it redraws only a purchase panel that is open on
                                                            // type 2, then updates an open reward view the same
                                                            // way.
                                                            if (UIModulesState.open == mNonPersistenLogicMember.mDrawModules.State && 2 == mNonPersistenLogicMember.mDrawModules.Type)
                                                            {
                                                                mNonPersistenLogicMember.mDrawModules.Reset(2, mNonPersistenLogicMember.mEnterModules.HuangJingDrawOnceFree());
                                                            }
                                         
                                                            if (UIModulesState.open == mNonPersistenLogicMember.mViewAwardModules.State)
                                                            {
                                                                mNonPersistenLogicMember.mViewAwardModules.DrawButtonChangeFree(mNonPersistenLogicMember.mEnterModules.MingYingDrawOnceFree(), mNonPersistenLogicMember.mEnterModules.HuangJingDrawOnceFree());
                                                            }
                                                        });

            // The last free-draw times arrive as strings that EnterModules parses in "yyyy-MM-dd
            // HH:mm:ss" form. freeJinBiDrawTimeLeft gates only the MingYing free draw.
            mNonPersistenLogicMember.mEnterModules.ResetTime(PlayState.mainPlayer.Attribute.lastJBFreeDrawTime, PlayState.mainPlayer.Attribute.lastZSFreeDrawTime, PlayState.mainPlayer.Attribute.freeJinBiDrawTimeLeft);
            mNonPersistenLogicMember.mViewAwardModules.Init(mUI2DBase,
                                                            (int value1, bool value2) => {
                                                                // The draw-again handler checks CanDraw before
                                                                // closing the reward view, so a failed check (reply
                                                                // pending or balance short) leaves the view open.
                                                                // Draw then runs CanDraw a second time.
                                                                if (CanDraw(value1, value2))
                                                                {
                                                                    mNonPersistenLogicMember.mViewAwardModules.Close();
                                                                    Draw(value1, value2);
                                                                } 
                                                            });
        }
                   
        /// <summary>
        /// Tears down in reverse of Open. The lobby UI is shown again, and the helpers are
        /// destroyed while mUI2DBase still exists, because EnterModules removes its model and
        /// countdowns and the other two hide planes found under that root. Only then is the UI
        /// hidden and destroyed. Outside the open state the method does nothing, so a repeated
        /// Close has no effect.
        /// </summary>
        public void Close()
        {   
            if(UIModulesState.open == mState)
            {
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHOW_DATING_MAINUI);
                Singleton<EventManager>.GetSingleton().SendEvent(evt);

                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;

                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;

                mState = UIModulesState.close;
            }
        }

        private void EnterCloseOnClick(GameObject obj)
        {
            Close();
        }

        /// <summary>
        /// Formats mCurJinBi with "N0", which groups thousands and drops decimals; for example,
        /// 1234567 becomes "1,234,567" under a comma-grouping culture. Label and shadow are
        /// rewritten only when the text differs, and every change after the first replays the scale
        /// tween from its start.
        /// </summary>
        private void UpdateJingBi()
        {
            GameObject JingBiLabel = mUI2DBase.GameObject.transform.FindChild(mGoldCount).gameObject;
            GameObject JingBiLabelSha = mUI2DBase.GameObject.transform.FindChild(mGoldCount + "/Shadow").gameObject;
            string old = JingBiLabel.GetComponent<UILabel>().text;
            string num = PlayState.mainPlayer.Attribute.mCurJinBi.ToString("N0");
            if (old != num)
            {
                if (!mNonPersistenLogicMember.mFirstUpdateJinBi)
                {
                    JingBiLabel.GetComponent<TweenScale>().ResetToBeginning();
                    JingBiLabel.GetComponent<TweenScale>().PlayForward();
                }
                else
                {
                    mNonPersistenLogicMember.mFirstUpdateJinBi = false;
                }

                JingBiLabel.GetComponent<UILabel>().text = num;
                JingBiLabelSha.GetComponent<UILabel>().text = num;
            }
        }

        /// <summary>
        /// Follows the same flow as UpdateJingBi, using mCurRMB, the ZhuanShi labels and its own
        /// first-update flag.
        /// </summary>
        private void UpdateRMB()
        {
            GameObject ZuanShiLabel = mUI2DBase.GameObject.transform.FindChild(mRMBCount).gameObject;
            GameObject ZuanShiLabelSha = mUI2DBase.GameObject.transform.FindChild(mRMBCount + "/Shadow").gameObject;
            string old = ZuanShiLabel.GetComponent<UILabel>().text;
            string num = PlayState.mainPlayer.Attribute.mCurRMB.ToString("N0");
            if (old != num)
            {
                if (!mNonPersistenLogicMember.mFirstUpdateRMB)
                {
                    ZuanShiLabel.GetComponent<TweenScale>().ResetToBeginning();
                    ZuanShiLabel.GetComponent<TweenScale>().PlayForward();
                }
                else
                {
                    mNonPersistenLogicMember.mFirstUpdateRMB = false;
                }
                
                ZuanShiLabel.GetComponent<UILabel>().text = num;
                ZuanShiLabelSha.GetComponent<UILabel>().text = num;
            }
        }

        private void JBTreasureOnClick(GameObject obj)
        {
            // Opens the purchase panel on type 1 with the current MingYing free state, which
            // decides whether the once price shows the free text. DrawModules.Open ignores the
            // call if a panel is already open.
            mNonPersistenLogicMember.mDrawModules.Open(1, mNonPersistenLogicMember.mEnterModules.MingYingDrawOnceFree());
        }

        private void JSTreasureOnClick(GameObject obj)
        {
            // The type 2 counterpart, passing the HuangJing free state.
            mNonPersistenLogicMember.mDrawModules.Open(2, mNonPersistenLogicMember.mEnterModules.HuangJingDrawOnceFree());
        }

        /// <summary>
        /// A reply still pending returns false. A single draw while the chest's free draw is
        /// available skips the price check. Any other draw compares the balance with the matching
        /// price and shows the lack message when it is short. Example: type 1, ten draws,
        /// mJBPrice_10 = 2000 and mCurJinBi = 1500 shows the JinBi lack message for 2000 and
        /// returns false. Types other than 1 and 2 fall through to true.
        /// </summary>
        private bool CanDraw(int type, bool single)
        {
            if(mNonPersistenLogicMember.mWattingMsgBack)
            {
                return false;
            }

            if (1 == type)
            { 
                if(!single || !(mNonPersistenLogicMember.mEnterModules.MingYingDrawOnceFree()))
                {                    
                    int costNum = single ? Singleton<DrawBaoXiangProperty>.GetSingleton().mJBPrice_Once : Singleton<DrawBaoXiangProperty>.GetSingleton().mJBPrice_10;
                    if (PlayState.mainPlayer.Attribute.mCurJinBi < costNum)
                    {
                        CommonUtils.JinBiLackMsg(costNum, UI2DBase.DepthLevel.Level_1920);                       
                        return false;
                    }
                }
            }
            else if (2 == type)
            {
                // For type 2 ten draws, the check uses the discounted price mZSPrice_10_ZheKou
                // rather than mZSPrice_10, which matches the discounted price DrawModules shows
                // when it is lower.
                if (!single || !(mNonPersistenLogicMember.mEnterModules.HuangJingDrawOnceFree()))
                {                    
                    int costNum = single ? Singleton<DrawBaoXiangProperty>.GetSingleton().mZSPrice_Once : Singleton<DrawBaoXiangProperty>.GetSingleton().mZSPrice_10_ZheKou;
                    if (PlayState.mainPlayer.Attribute.mCurRMB < costNum)
                    {
                        CommonUtils.RMBLackMsg(costNum, UI2DBase.DepthLevel.Level_1900);
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Checks CanDraw again because the four purchase-panel buttons call Draw directly, with no
        /// earlier check. Each branch builds a CCMsgRequestDrawBaoXiang carrying isSingle.
        /// </summary>
        private void Draw(int type, bool single)
        {
            if (!CanDraw(type,single))
            {
                return;
            }
            if (1 == type)
            {
                NetProto.CCMsgRequestDrawBaoXiang msg = new NetProto.CCMsgRequestDrawBaoXiang();
                msg.isSingle = single;
                return;
            }
            else if (2 == type)
            {
                NetProto.CCMsgRequestDrawBaoXiang msg = new NetProto.CCMsgRequestDrawBaoXiang();
                msg.isSingle = single;
                // Type 2 sends the request as NET_CCMsgRequestZuanShiDrawBaoXiang over the C2S
                // session. The answer is handled in OnEvent as EN_CHOUBAOXIANG_RET.
                Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestZuanShiDrawBaoXiang, msg, ENetSession.ENS_C2S);
            }
            else
            {
                // Any type other than 1 or 2 fails this assertion. System.Diagnostics.Debug.Assert
                // only takes effect in builds that define DEBUG.
                System.Diagnostics.Debug.Assert(false);
            }
            
            // The flag is set after a draw request is sent, and it is cleared only in OnEvent on
            // EN_CHOUBAOXIANG_RET.
            mNonPersistenLogicMember.mWattingMsgBack = true;
        }

        private void JBDrawOnceOnClick(GameObject obj)
        {
            // The four panel buttons map to (type, single) as follows: JB once (1, true), JB ten
            // (1, false), JS once (2, true), JS ten (2, false).
            Draw(1, true);
        }

        private void JBDrawTenOnClick(GameObject obj)
        {
            Draw(1, false);
        }

        private void JSDrawOnceOnClick(GameObject obj)
        {
            Draw(2, true);
        }

        private void JSDrawTenOnClick(GameObject obj)
        {
            Draw(2, false);
        }
        
        /// <summary>
        /// Ignores every event unless the screen is open, which also keeps it from reaching into
        /// mNonPersistenLogicMember while that is null. Returns true on every path.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            if(UIModulesState.open == mState)
            {
                switch (evt.GetName())
                {
                    case EEventName.EN_MAINPLAYER_UPDATE_ATTRIBUTE:
                        {
                            // Both labels are compared with fresh text, and only the ones whose
                            // text changed are rewritten and animated.
                            UpdateJingBi();
                            UpdateRMB();
                        }
                        break;
                    case EEventName.EN_CHOUBAOXIANG_UPDATE:
                        {
                            // New free-draw data deletes the running countdowns and rebuilds both
                            // chest entries from the player attributes.
                            mNonPersistenLogicMember.mEnterModules.ResetTime(PlayState.mainPlayer.Attribute.lastJBFreeDrawTime, PlayState.mainPlayer.Attribute.lastZSFreeDrawTime, PlayState.mainPlayer.Attribute.freeJinBiDrawTimeLeft);
                        }
                        break;
                    case EEventName.EN_CHOUBAOXIANG_RET:
                        {
                            // A draw reply closes the purchase panel and clears the pending flag,
                            // so CanDraw allows the next draw.
                            mNonPersistenLogicMember.mDrawModules.Close();                        
                            mNonPersistenLogicMember.mWattingMsgBack = false;
                        }
                        break;
                    case EEventName.EN_CHOUBAOXIANG_ZS10_UPDATE:
                        {
                            // A discount change updates the entry marker and the HuangJing
                            // ten-draw price. RefreshHuangJin10Price writes into the HuangJing
                            // plane even while that plane is hidden.
                            mNonPersistenLogicMember.mEnterModules.RefreshZheKou();
                            mNonPersistenLogicMember.mDrawModules.RefreshHuangJin10Price();
                        }
                        break;
                    default: break;
                }
            }

            return true;
        }



        /******************************************************************************/
        /*                          EnterModules                                      */
        /******************************************************************************/
        private class EnterModules
        {
            /// <summary>
            /// Stores the UI root first, because every later step finds nodes under it. Creates the
            /// background model and shows its render texture on the BeiJing UITexture. Stores the
            /// click callbacks before BindEvent subscribes the stored fields, then sets the
            /// discount marker. Countdowns are not built here; the outer Refresh calls ResetTime
            /// right after this.
            /// </summary>
            public void Init(UI2DBase ui2DBase, 
                             UIEventListener.VoidDelegate mingYingTreasureOnClick, 
                             UIEventListener.VoidDelegate huangJingTreasureOnClick,
                             VoidDelegate mingYingOnceFreeActive,
                             VoidDelegate huangJingOnceFreeActive)
            {
                mUI2DBase = ui2DBase;

                mBeiJing3DModel = Singleton<UIModelManager>.GetSingleton().CreateUIPrefabModel("CBX", 1024, 4.32f, 24);
                UITexture bgTexture = mUI2DBase.GameObject.transform.FindChild(mBeiJing).gameObject.GetComponent<UITexture>();
                bgTexture.mainTexture = mBeiJing3DModel.renderTexture;

                mMingYingTreasureOnClick = mingYingTreasureOnClick;
                mHuangJingTreasureOnClick = huangJingTreasureOnClick;

                mMingYingOnceFreeActive = mingYingOnceFreeActive;
                mHuangJingOnceFreeActive = huangJingOnceFreeActive;

                BindEvent();
                RefreshZheKou();
            }

            /// <summary>
            /// Removes the background model, deletes any countdown still held in either field from
            /// CountDownManager, and nulls the finish callbacks so no further calls reach the outer
            /// class.
            /// </summary>
            public void UnInit()
            {
                mUI2DBase = null;

                Singleton<UIModelManager>.GetSingleton().RemoveUIRender(mBeiJing3DModel);
                mBeiJing3DModel = null;

                mMingYingTreasureOnClick = null;
                mHuangJingTreasureOnClick = null;

                if (null != mMingYingCountDownLabel)
                {
                    Singleton<CountDownManager>.GetSingleton().Delete(mMingYingCountDownLabel);
                    mMingYingCountDownLabel = null;
                }

                if (null != mHuangJingCountDownLabel)
                {
                    Singleton<CountDownManager>.GetSingleton().Delete(mHuangJingCountDownLabel);
                    mHuangJingCountDownLabel = null;
                }

                mMingYingOnceFreeActive = null;
                mHuangJingOnceFreeActive = null;
            }

            /// <summary>
            /// Stores the data that Refresh and the two free checks read, and deletes both current
            /// countdowns before Refresh builds new ones. Without the delete, Refresh would
            /// overwrite the fields through its out parameters and lose the handles of countdowns
            /// still running.
            /// </summary>
            public void ResetTime(string lastJBFreeDrawTime, string lastZSFreeDrawTime, int freeJinBiDrawTimeLeft)
            {
                mLastJBFreeDrawTime = lastJBFreeDrawTime;
                mLastZSFreeDrawTime = lastZSFreeDrawTime;
                mFreeJinBiDrawTimeLeft = freeJinBiDrawTimeLeft;

                if (null != mMingYingCountDownLabel)
                {
                    Singleton<CountDownManager>.GetSingleton().Delete(mMingYingCountDownLabel);
                    mMingYingCountDownLabel = null;
                }

                if (null != mHuangJingCountDownLabel)
                {
                    Singleton<CountDownManager>.GetSingleton().Delete(mHuangJingCountDownLabel);
                    mHuangJingCountDownLabel = null;
                }

                Refresh();
            }

            private void BindEvent()
            {
                GameObject mingYingGO = mUI2DBase.GameObject.transform.FindChild(mMingYingTreasure).gameObject; 
                UIEventListener.Get(mingYingGO).onClick += mMingYingTreasureOnClick;

                GameObject huangJingGO = mUI2DBase.GameObject.transform.FindChild(mHuangJingTreasure).gameObject;
                UIEventListener.Get(huangJingGO).onClick += mHuangJingTreasureOnClick;
            }

            /// <summary>
            /// All four free/paid nodes are hidden first, so that for each chest only the branch
            /// chosen below ends active. A free chest shows its free node with a count. A paid
            /// chest shows its paid node with the once price and a countdown whose finish handler
            /// reruns this method.
            /// </summary>
            private void Refresh()
            {
                GameObject mingYingTake = mUI2DBase.GameObject.transform.FindChild(mMingYingTreasure).gameObject;
                GameObject huangJingTake = mUI2DBase.GameObject.transform.FindChild(mHuangJingTreasure).gameObject;

                mingYingTake.transform.FindChild(mFreeTake).gameObject.SetActive(false);
                mingYingTake.transform.FindChild(mPayTake).gameObject.SetActive(false);
                huangJingTake.transform.FindChild(mFreeTake).gameObject.SetActive(false);
                huangJingTake.transform.FindChild(mPayTake).gameObject.SetActive(false);

                if (MingYingDrawOnceFree())
                {  
                    mingYingTake.transform.FindChild(mFreeTake).gameObject.SetActive(true);

                    // Shows mFreeJinBiDrawTimeLeft against mJBOnceFreeTimes; with 3 left of 5, the
                    // label reads "3/5".
                    FreeTakeRefresh(mingYingTake, mFreeJinBiDrawTimeLeft, Singleton<DrawBaoXiangProperty>.GetSingleton().mJBOnceFreeTimes);
                }
                else
                {
                    mingYingTake.transform.FindChild(mPayTake).gameObject.SetActive(true);
                    // With free draws left, the countdown runs until the cooldown ends. mJBFreeCD
                    // is in minutes, so with mJBFreeCD = 10 and the last free draw 420 s ago, the
                    // label counts 600 − 420 = 180 s.
                    if (0 != mFreeJinBiDrawTimeLeft)
                    {
                        DateTime lastFreeDrawTime;
                        DateTime.TryParseExact(mLastJBFreeDrawTime, "yyyy-MM-dd HH:mm:ss", null, System.Globalization.DateTimeStyles.None, out lastFreeDrawTime);
                        PayTakeRefresh(mingYingTake, Singleton<DrawBaoXiangProperty>.GetSingleton().mJBPrice_Once, Singleton<DrawBaoXiangProperty>.GetSingleton().mJBFreeCD * 60 - (int)(CommonUtils.TimeNow - lastFreeDrawTime).TotalSeconds, out mMingYingCountDownLabel, MingYingCountDownFinish);
                    }
                    else
                    {
                        // With no free draws left, counts down to 05:00 of the day after the
                        // current date, which is built from the current date's parts. At 22:30
                        // that gives 6.5 h, or 23400 s.
                        DateTime tomorrowTime = new DateTime(CommonUtils.TimeNow.Year, CommonUtils.TimeNow.Month, CommonUtils.TimeNow.Day, 5, 0, 0);
                        tomorrowTime = tomorrowTime.AddDays(1); 
                        PayTakeRefresh(mingYingTake, Singleton<DrawBaoXiangProperty>.GetSingleton().mJBPrice_Once, (int)(tomorrowTime - CommonUtils.TimeNow).TotalSeconds, out mMingYingCountDownLabel, MingYingCountDownFinish);
                    }
                }

                if (HuangJingDrawOnceFree())
                {
                    huangJingTake.transform.FindChild(mFreeTake).gameObject.SetActive(true);
                    // The HuangJing free state is shown as a fixed "1/1".
                    FreeTakeRefresh(huangJingTake, 1, 1);
                }
                else
                {
                    huangJingTake.transform.FindChild(mPayTake).gameObject.SetActive(true);
                    DateTime lastFreeDrawTime;
                    DateTime.TryParseExact(mLastZSFreeDrawTime, "yyyy-MM-dd HH:mm:ss", null, System.Globalization.DateTimeStyles.None, out lastFreeDrawTime);
                    // Uses the same cooldown arithmetic as MingYing, with mZSFreeCD and the ZS
                    // last free time. No remaining-count branch applies to this chest.
                    PayTakeRefresh(huangJingTake, Singleton<DrawBaoXiangProperty>.GetSingleton().mZSPrice_Once, Singleton<DrawBaoXiangProperty>.GetSingleton().mZSFreeCD * 60 - (int)(CommonUtils.TimeNow - lastFreeDrawTime).TotalSeconds, out mHuangJingCountDownLabel, HuangJingCountDownFinish);
                }
            }

            private bool OnEvent(Event evt)
            { 
                return true;
            }

            /// <summary>
            /// Static child paths shared by both chest entries. mFreeTake, mPayTake and the paths
            /// beneath them are relative to each chest node.
            /// </summary>
            private static string mBeiJing = "XianShi_5_30/RuKou/XianShi_5_20/BeiJing";
            private static string mMingYingTreasure = "XianShi_5_30/RuKou/XianShi_5_20/MiYinBaoXiang";
            private static string mHuangJingTreasure = "XianShi_5_30/RuKou/XianShi_5_20/HuangJinBaoXiang";
            private static string mFreeTake = "MianFeiZhong";
            private static string mFreeTake_Times = "MianFeiZhong/MianFeiCiShu";
            private static string mPayTake = "ShouFeiZhong";
            private static string mPayTake_Price = "ShouFeiZhong/JiaGe";
            private static string mPayTake_CountDown = "ShouFeiZhong/DaoJiShi";

            private UI2DBase mUI2DBase;

            /// <summary>
            /// The discount marker on the HuangJing entry and the name of its label child, both
            /// used by RefreshZheKou.
            /// </summary>
            private string mHuangJingDaZheFlag = "XianShi_5_30/RuKou/XianShi_5_20/HuangJinBaoXiang/zs10Price/dazhe";
            private string mHuangJingDaZheFlagLabel = "Label";

            /// <summary>
            /// The last free-draw times in "yyyy-MM-dd HH:mm:ss" form and the remaining MingYing
            /// free count. Only ResetTime sets them.
            /// </summary>
            private string mLastJBFreeDrawTime;
            private string mLastZSFreeDrawTime;
            private int mFreeJinBiDrawTimeLeft;

            private UIPrefabModel mBeiJing3DModel;


            private UIEventListener.VoidDelegate mMingYingTreasureOnClick; 
            private UIEventListener.VoidDelegate mHuangJingTreasureOnClick;

            /// <summary>
            /// Handles of running countdowns, null when none runs. PayTakeRefresh assigns them, and
            /// ResetTime, UnInit or the matching finish handler deletes them.
            /// </summary>
            private CountDownManager.CountDownWithLabel mMingYingCountDownLabel;
            private CountDownManager.CountDownWithLabel mHuangJingCountDownLabel;

            /// <summary>
            /// Outer-class callbacks, run after a countdown ends and the entries have been redrawn.
            /// </summary>
            private VoidDelegate mMingYingOnceFreeActive;
            private VoidDelegate mHuangJingOnceFreeActive;

            #region intern


            /// <summary>
            /// Shows the discount marker with GetZS10ZheKouString when the discounted ten-draw
            /// price is below the full price. An equal or higher discounted price hides the marker.
            /// </summary>
            public void RefreshZheKou()
            {
                if (Singleton<DrawBaoXiangProperty>.GetSingleton().mZSPrice_10_ZheKou < Singleton<DrawBaoXiangProperty>.GetSingleton().mZSPrice_10)
                {
                    GameObject dazhe = mUI2DBase.GameObject.transform.FindChild(mHuangJingDaZheFlag).gameObject;

                    dazhe.SetActive(true);

                    string curZheKou = Singleton<DrawBaoXiangProperty>.GetSingleton().GetZS10ZheKouString();

                    dazhe.transform.FindChild(mHuangJingDaZheFlagLabel).GetComponent<UILabel>().text = curZheKou;
                }
                else
                {
                    GameObject dazhe = mUI2DBase.GameObject.transform.FindChild(mHuangJingDaZheFlag).gameObject;
                    dazhe.SetActive(false);
                }
            }



            private void FreeTakeRefresh(GameObject typeObject, int freeCount, int totalCount)
            {
                // Writes "free/total" to the free-count label and its shadow.
                CommonUtils.SetLabelWithShadow(typeObject, mFreeTake_Times, "Shadow", freeCount.ToString() + "/" + totalCount.ToString());
            }

            /// <summary>
            /// Writes the price to the paid label, then starts a countdown of time seconds on the
            /// countdown label and its shadow. The handle comes back through the out parameter, and
            /// finishHandle runs when the countdown ends.
            /// </summary>
            private void PayTakeRefresh(GameObject typeObject, int Price, int time, out CountDownManager.CountDownWithLabel countDownLabel, CountDownManager.VoidDelegate finishHandle)
            {
                CommonUtils.SetLabelWithShadow(typeObject, mPayTake_Price, "Shadow", Price.ToString());

                countDownLabel = Singleton<CountDownManager>.GetSingleton().CreateCountDownLabel(time,
                                                                                                typeObject.transform.FindChild(mPayTake_CountDown).gameObject.GetComponent<UILabel>(),
                                                                                                typeObject.transform.FindChild(mPayTake_CountDown + "/Shadow").gameObject.GetComponent<UILabel>(),
                                                                                                finishHandle);

            }

            private void MingYingCountDownFinish()
            {
                // Deletes its own countdown and nulls the field before Refresh, which may store a
                // new handle in the same field. After the entries are redrawn, the outer callback
                // runs so that open panels pick up the new free state.
                Singleton<CountDownManager>.GetSingleton().Delete(mMingYingCountDownLabel);
                mMingYingCountDownLabel = null;

                Refresh();

                if (null != mMingYingOnceFreeActive)
                {
                    mMingYingOnceFreeActive();
                }
            }

            private void HuangJingCountDownFinish()
            {
                // The HuangJing counterpart of MingYingCountDownFinish, with the same order of
                // delete, redraw and callback.
                Singleton<CountDownManager>.GetSingleton().Delete(mHuangJingCountDownLabel);
                mHuangJingCountDownLabel = null;

                Refresh();

                if (null != mHuangJingOnceFreeActive)
                {
                    mHuangJingOnceFreeActive();
                }
            }

            /// <summary>
            /// A MingYing free draw needs a nonzero remaining count plus either an empty last time
            /// or more than mJBFreeCD minutes since it. With mJBFreeCD = 10 the limit is 600 s, so
            /// 601 s elapsed gives true and exactly 600 s gives false.
            /// </summary>
            public bool MingYingDrawOnceFree()
            {
                if (0 == mFreeJinBiDrawTimeLeft)
                {
                    return false;
                }
                else
                {
                    if ("" == mLastJBFreeDrawTime)
                    {
                        return true;
                    }
                    DateTime lastFreeDrawTime;
                    // The TryParseExact result is ignored. A string that fails to parse leaves
                    // DateTime.MinValue, so the elapsed time far exceeds the cooldown and the
                    // check returns true.
                    DateTime.TryParseExact(mLastJBFreeDrawTime, "yyyy-MM-dd HH:mm:ss", null, System.Globalization.DateTimeStyles.None, out lastFreeDrawTime);
                    if ((CommonUtils.TimeNow - lastFreeDrawTime).TotalSeconds > Singleton<DrawBaoXiangProperty>.GetSingleton().mJBFreeCD * 60)
                    {
                        return true;
                    }
                    return false;
                } 
            }

            /// <summary>
            /// The same cooldown test as MingYingDrawOnceFree, using mZSFreeCD and the ZS last
            /// time, but with no remaining-count gate.
            /// </summary>
            public bool HuangJingDrawOnceFree()
            {
                if ("" == mLastZSFreeDrawTime)
                {
                    return true;
                }

                DateTime lastFreeDrawTime;
                DateTime.TryParseExact(mLastZSFreeDrawTime, "yyyy-MM-dd HH:mm:ss", null, System.Globalization.DateTimeStyles.None, out lastFreeDrawTime);
                if ((CommonUtils.TimeNow - lastFreeDrawTime).TotalSeconds > Singleton<DrawBaoXiangProperty>.GetSingleton().mZSFreeCD * 60)
                {
                    return true;
                }
                return false;
            }

            #endregion intern
        }

        /******************************************************************************/
        /*                          DrawModules                                       */
        /******************************************************************************/
        private class DrawModules
        {
            /// <summary>
            /// Paths to the two purchase planes. Both planes share one child layout, so a single
            /// set of relative paths serves either plane.
            /// </summary>
            private static String MingYingPlane = "XianShi_5_30/MinYingChouQuMianBan";
            private static String mHuangJingPlane = "XianShi_5_30/HuangJinChouQuMianBan";
            private static String mOncePrice = "XianShi_5_20/YiCiJiaGei";
            private static String mTenPrice = "XianShi_5_20/ShiCiJiaGei";
            private static String mOnceButton = "XianShi_5_20/YiCiAnNiu";
            private static String mTenButton = "XianShi_5_20/ShiCiAnNiu";
            private static String mCloseButton1 = "XianShi_5_20/GuanBi";
            private static String mCloseButton2 = "QuanPingZhuDang";

            /// <summary>
            /// The discount group inside a plane, and the paths of its price and text labels
            /// relative to that group.
            /// </summary>
            private static String mTenPriceZhekou = "XianShi_5_20/dazhe";
            private static String mTemPriceZheKouJiage = "ShiCiJiaGei";
            private static String mTemPriceZheKou = "Sprite/Label";
                        
            private UI2DBase mUI2DBase;
            private UIModulesState mState;
            private UIEventListener.VoidDelegate mDrawJBOnceOnClick;
            private UIEventListener.VoidDelegate mDrawJBTenOnClick;
            private UIEventListener.VoidDelegate mDrawJSOnceOnClick;
            private UIEventListener.VoidDelegate mDrawJSTenOnClick;

            /// <summary>
            /// Starts at 1; Open and Reset set it. Refresh shows the MingYing plane for 1 and the
            /// HuangJing plane for 2, and leaves both hidden for any other value.
            /// </summary>
            private int mType = 1;
            /// <summary>
            /// When true, the once price label shows the StrTable string in place of the numeric
            /// price.
            /// </summary>
            private bool mOnceFree;
                        
            /// <summary>
            /// Stores the four callbacks before EventBind subscribes the stored fields. The planes
            /// stay as they are until Open.
            /// </summary>
            public void Init(UI2DBase ui2DBase, 
                             UIEventListener.VoidDelegate drawJBOnceOnClick, 
                             UIEventListener.VoidDelegate drawJBTenOnClick, 
                             UIEventListener.VoidDelegate drawJSOnceOnClick, 
                             UIEventListener.VoidDelegate drawJSTenOnClick)
            {
                mUI2DBase = ui2DBase;
                
                mDrawJBOnceOnClick = drawJBOnceOnClick;
                mDrawJBTenOnClick = drawJBTenOnClick;
                mDrawJSOnceOnClick = drawJSOnceOnClick;
                mDrawJSTenOnClick = drawJSTenOnClick;

                EventBind();

                mState = UIModulesState.init;
            }

            /// <summary>
            /// Calls Close first so the planes are hidden while the UI root is still valid, then
            /// drops the callbacks. mUI2DBase itself is kept.
            /// </summary>
            public void UnInit()
            {
                Close();
                
                mDrawJBOnceOnClick = null;
                mDrawJBTenOnClick = null;
                mDrawJSOnceOnClick = null;
                mDrawJSTenOnClick = null;

                mState = UIModulesState.unInit;
            }

            /// <summary>
            /// Ignored while a panel is already open, so clicking the other chest does nothing
            /// until Close runs.
            /// </summary>
            public void Open(int type, bool onceFree)
            {
                if(UIModulesState.open == mState)
                    return;

                mType = type;
                mOnceFree = onceFree;
                Refresh();

                mState = UIModulesState.open;
            }

            /// <summary>
            /// Redraws without the open guard and without changing state. The outer countdown
            /// callbacks call it only while the panel is open, so the free text appears at once.
            /// </summary>
            public void Reset(int type, bool onceFree)
            {
                mType = type;
                mOnceFree = onceFree;
                Refresh();
            }

            /// <summary>
            /// Hides both planes and sets the state to close; has no effect unless the panel is
            /// open.
            /// </summary>
            public void Close()
            {
                if(UIModulesState.open == mState)
                {
                    GameObject mingYingChoQu = mUI2DBase.GameObject.transform.FindChild(MingYingPlane).gameObject;
                    GameObject huangJingChouQu = mUI2DBase.GameObject.transform.FindChild(mHuangJingPlane).gameObject;
                    mingYingChoQu.SetActive(false);
                    huangJingChouQu.SetActive(false);

                    mState = UIModulesState.close;
                }
            }

            public UIModulesState State
            {
                get
                {
                    return mState;
                }
            }

            /// <summary>
            /// Read together with State by the outer countdown callbacks, so that only a panel of
            /// the matching type is redrawn.
            /// </summary>
            public int Type
            {
                get
                {
                    return mType;
                }
            }

            private void CloseOnClick(GameObject obj)
            {
                Close();
            }
            
            /// <summary>
            /// Binds the once and ten buttons of each plane to the outer draw callbacks. On each
            /// plane, both close buttons (mCloseButton1 and mCloseButton2) go to CloseOnClick.
            /// </summary>
            private void EventBind()
            {
                GameObject obj;
                obj = mUI2DBase.GameObject.transform.FindChild(MingYingPlane + "/" + mOnceButton).gameObject; 
                UIEventListener.Get(obj).onClick += mDrawJBOnceOnClick;
                obj = mUI2DBase.GameObject.transform.FindChild(MingYingPlane + "/" + mTenButton).gameObject;
                UIEventListener.Get(obj).onClick += mDrawJBTenOnClick;

                obj = mUI2DBase.GameObject.transform.FindChild(mHuangJingPlane + "/" + mOnceButton).gameObject;
                UIEventListener.Get(obj).onClick += mDrawJSOnceOnClick;
                obj = mUI2DBase.GameObject.transform.FindChild(mHuangJingPlane + "/" + mTenButton).gameObject;
                UIEventListener.Get(obj).onClick += mDrawJSTenOnClick;
                

                obj = mUI2DBase.GameObject.transform.FindChild(mHuangJingPlane + "/" + mCloseButton1).gameObject;
                UIEventListener.Get(obj).onClick += CloseOnClick;
                obj = mUI2DBase.GameObject.transform.FindChild(mHuangJingPlane + "/" + mCloseButton2).gameObject;
                UIEventListener.Get(obj).onClick += CloseOnClick;

                obj = mUI2DBase.GameObject.transform.FindChild(MingYingPlane + "/" + mCloseButton1).gameObject;
                UIEventListener.Get(obj).onClick += CloseOnClick;
                obj = mUI2DBase.GameObject.transform.FindChild(MingYingPlane + "/" + mCloseButton2).gameObject;
                UIEventListener.Get(obj).onClick += CloseOnClick;
            }
 
            /// <summary>
            /// Hides both planes, then shows one according to mType and fills its prices from
            /// DrawBaoXiangProperty. The once price is written as a number first, and then
            /// overwritten with the free text when mOnceFree is set.
            /// </summary>
            private void Refresh()
            {
                GameObject mingYingChoQu = mUI2DBase.GameObject.transform.FindChild(MingYingPlane).gameObject;
                GameObject huangJingChouQu = mUI2DBase.GameObject.transform.FindChild(mHuangJingPlane).gameObject;

                mingYingChoQu.SetActive(false);
                huangJingChouQu.SetActive(false);

                switch(mType)
                {
                    case 1:
                        {
                            mingYingChoQu.SetActive(true);
                            CommonUtils.SetLabelWithShadow(mingYingChoQu, mOncePrice, "Shadow", Singleton<DrawBaoXiangProperty>.GetSingleton().mJBPrice_Once.ToString());
                            CommonUtils.SetLabelWithShadow(mingYingChoQu, mTenPrice, "Shadow", Singleton<DrawBaoXiangProperty>.GetSingleton().mJBPrice_10.ToString());
                            if(mOnceFree)
                            {
                                CommonUtils.SetLabelWithShadow(mingYingChoQu, mOncePrice, "Shadow", StrTable.getStr(101283));
                            }
                        }
                        break;
                    case 2:
                        {
                            huangJingChouQu.SetActive(true);
                            CommonUtils.SetLabelWithShadow(huangJingChouQu, mOncePrice, "Shadow", Singleton<DrawBaoXiangProperty>.GetSingleton().mZSPrice_Once.ToString());
                            
                            // The type 2 ten-draw price goes through RefreshHuangJin10Price, so it
                            // matches what the discount-update event writes.
                            RefreshHuangJin10Price();

                            if (mOnceFree)
                            {
                                CommonUtils.SetLabelWithShadow(huangJingChouQu, mOncePrice, "Shadow", StrTable.getStr(101283));
                            }
                        }
                        break;
                    default: break;
                }
            }

            /// <summary>
            /// With a discount, the discount group shows the discounted price and
            /// GetZS10ZheKouString, and the ten-price label gets the full price behind a "[545454]"
            /// prefix. Without a discount, the group is hidden and the full price is written alone.
            /// Example: mZSPrice_10 = 2800 with mZSPrice_10_ZheKou = 2500 shows 2500 in the group
            /// and the prefixed 2800 in the label.
            /// </summary>
            public void RefreshHuangJin10Price()
            {
                GameObject huangJingChouQu = mUI2DBase.GameObject.transform.FindChild(mHuangJingPlane).gameObject;
                GameObject zheKou = huangJingChouQu.transform.FindChild(mTenPriceZhekou).gameObject;
                if (Singleton<DrawBaoXiangProperty>.GetSingleton().mZSPrice_10_ZheKou < Singleton<DrawBaoXiangProperty>.GetSingleton().mZSPrice_10)
                {
                    zheKou.SetActive(true);
                    zheKou.transform.FindChild(mTemPriceZheKouJiage).GetComponent<UILabel>().text = Singleton<DrawBaoXiangProperty>.GetSingleton().mZSPrice_10_ZheKou.ToString();
                    zheKou.transform.FindChild(mTemPriceZheKou).GetComponent<UILabel>().text = Singleton<DrawBaoXiangProperty>.GetSingleton().GetZS10ZheKouString();
                    CommonUtils.SetLabelWithShadow(huangJingChouQu, mTenPrice, "Shadow", "[545454]" + Singleton<DrawBaoXiangProperty>.GetSingleton().mZSPrice_10.ToString());
                }
                else
                {
                    zheKou.SetActive(false);
                    CommonUtils.SetLabelWithShadow(huangJingChouQu, mTenPrice, "Shadow", Singleton<DrawBaoXiangProperty>.GetSingleton().mZSPrice_10.ToString());
                }
            }
        }

        /******************************************************************************/
        /*                          ViewAwardModules                                  */
        /******************************************************************************/

        private class ViewAwardModules
        {      
            /// <summary>
            /// The reward view plane. The paths below it are relative and are resolved from
            /// mAwardViewPlaneObject.
            /// </summary>
            private string mAwardViewPlane = "XianShi_5_30/JiangPingZhanShi";
            private string mFirstTreasureEffect = "XianShi_5_20/BaoXiang";
            private string mLastDrawFunction = "XianShi_5_20/ChouQuGongNeng";
            private string mAwardNode = "XianShi_5_20/JiangPing";
            private string mDingWei = "XianShi_5_20/DingWei";
            private string mDingWeiStar = "XianShi_5_20/DingWei/QiShi";
            private string mDrawHuoBiIcon_JinBi = "XianShi_5_20/ChouQuGongNeng/JinBi";
            private string mDrawHuoBiIcon_RMB = "XianShi_5_20/ChouQuGongNeng/RMB";
            private string mDrawPrice = "XianShi_5_20/ChouQuGongNeng/JiaGei";
            private string mDrawCloseButton = "XianShi_5_20/ChouQuGongNeng/QueDing";
            private string mDrawAgainButton = "XianShi_5_20/ChouQuGongNeng/ZaiChou";
            private string mDrawAgain_name_Once = "XianShi_5_20/ChouQuGongNeng/ZaiChou/YiCi";
            private string mDrawAgain_name_Ten = "XianShi_5_20/ChouQuGongNeng/ZaiChou/ShiCi";
            private string mExternGetSuiPianPlane = "XianShi_5_20/YiWaiHuoDe";
            private string mExternGetSuiPian_Name = "XianShi_5_20/YiWaiHuoDe/XianShi_5_20/MingCheng";
            private string mExternGetSuiPian_PinJie = "XianShi_5_20/YiWaiHuoDe/XianShi_5_20/PingJieKuang";
            private string mExternGetSuiPian_Head = "XianShi_5_20/YiWaiHuoDe/XianShi_5_20/TouXiang";
            private string mExternGetSuiPian_Count = "XianShi_5_20/YiWaiHuoDe/XianShi_5_20/ShuLiang";

            private string mMingYingBaoXiangModel = "MingYingBaoXiang";
            private string mHuangJingBaoXiangModel = "HuangJingBaoXiang"; 

            private UI2DBase mUI2DBase;
            /// <summary>
            /// The reward entries currently shown. Close calls Uninit on each one, which destroys
            /// its object, and then clears the list.
            /// </summary>
            private List<AwardModules> mAllAwards = new List<AwardModules>();
            private UIModulesState mState;
            private EventReceiver mEventReceiver;
            private GameObject mAwardViewPlaneObject;
            private GameObject mBaoXiangModel;
            /// <summary>
            /// Set in Init to the outer handler, which checks CanDraw before closing the view and
            /// drawing; cleared in Uninit.
            /// </summary>
            private IntBoolDelegate mDrawAgainHandle;

            public ViewAwardModules()
            {
            }

            public UIModulesState State
            {
                get
                {
                    return mState;
                }
            }

            /// <summary>
            /// Finds the plane once and keeps it in mAwardViewPlaneObject for Close and BindEvent
            /// to use. A receiver is created here, but no event is registered on it.
            /// </summary>
            public void Init(UI2DBase ui2DBase, IntBoolDelegate DrawAgainHandle)
            {
                mUI2DBase = ui2DBase;
                mDrawAgainHandle = DrawAgainHandle;

                mEventReceiver = new EventReceiver(new LogicEventHandler(OnEvent));
                mAwardViewPlaneObject = mUI2DBase.GameObject.transform.FindChild(mAwardViewPlane).gameObject;
                mState = UIModulesState.init;

                BindEvent();
            }

            /// <summary>
            /// Drops the receiver and the draw-again handler, then closes the view if it is open.
            /// </summary>
            public void Uninit()
            {
                mEventReceiver = null;
                mDrawAgainHandle = null;                
                Close();
            }

            /// <summary>
            /// Returns an open view to its starting look: the chest model is destroyed, the chest
            /// effect's tween listeners are cleared and the effect goes back to the origin, and
            /// every reward is uninitialised. Currency icons and draw-again labels are hidden, the
            /// function bar's alpha goes to zero and its tween resets, and the plane is hidden
            /// last.
            /// </summary>
            public void Close()
            {
                if(UIModulesState.open == mState)
                {                    
                    if (mBaoXiangModel != null) {
                        GameObject.DestroyImmediate(mBaoXiangModel);
                        mBaoXiangModel = null;
                    }

                    

                    GameObject baoXiangEffect = mAwardViewPlaneObject.transform.FindChild(mFirstTreasureEffect).gameObject;
                    // Clearing onFinished before ResetToBeginning removes the listeners added for
                    // this view, so they are not carried into the next one.
                    baoXiangEffect.GetComponent<TweenPosition>().onFinished.Clear();                    
                    baoXiangEffect.GetComponent<TweenPosition>().ResetToBeginning();
                    baoXiangEffect.transform.localPosition = Vector3.zero;


                    for (int i = 0; i < mAllAwards.Count; ++i)
                    {
                        mAllAwards[i].Uninit();
                    }
                    mAllAwards.Clear();



                    GameObject lastDrawFunc = mAwardViewPlaneObject.transform.FindChild(mLastDrawFunction).gameObject;
                    GameObject jinBi = mAwardViewPlaneObject.transform.FindChild(mDrawHuoBiIcon_JinBi).gameObject;
                    jinBi.SetActive(false);

                    GameObject rmb = mAwardViewPlaneObject.transform.FindChild(mDrawHuoBiIcon_RMB).gameObject;
                    rmb.SetActive(false);

                    GameObject onceFree = mAwardViewPlaneObject.transform.FindChild(mDrawAgain_name_Once).gameObject;
                    onceFree.SetActive(false);

                    GameObject tenFree = mAwardViewPlaneObject.transform.FindChild(mDrawAgain_name_Ten).gameObject;
                    tenFree.SetActive(false);

                    lastDrawFunc.GetComponent<UIWidget>().alpha = 0f;
                    lastDrawFunc.GetComponent<TweenAlpha>().ResetToBeginning();
                    lastDrawFunc.SetActive(false);

                    mAwardViewPlaneObject.SetActive(false);

                    mState = UIModulesState.close;
                }
            }

            private void BindEvent()
            {
                GameObject obj;

                //关闭领取界面
                obj = mAwardViewPlaneObject.transform.FindChild(mDrawCloseButton).gameObject;
                // The confirm button closes the view.
                UIEventListener.Get(obj).onClick += CloseOnClick;

                //再次抽取
                obj = mAwardViewPlaneObject.transform.FindChild(mDrawAgainButton).gameObject;
                // The draw-again button is routed to DrawAgain.
                UIEventListener.Get(obj).onClick += DrawAgain;
            }

            /// <summary>
            /// Enables the chest effect's position tween and moves mBaoXiangModel under the effect
            /// node, so the model moves with the effect.
            /// </summary>
            private void Refresh()
            {
                GameObject baoXiangEffect = mAwardViewPlaneObject.transform.FindChild(mFirstTreasureEffect).gameObject;
                baoXiangEffect.GetComponent<TweenPosition>().enabled = true;

                mBaoXiangModel.transform.parent = baoXiangEffect.transform;
                
            }

            private void OpenExternGetSuiPian()
            {
            }

            private void CloseOnClick(GameObject obj)
            {
                Close();
            }

            private void DrawAgain(GameObject obj)
            {
            }
            

            public void DrawButtonChangeFree(bool JBFree, bool ZSFree)
            {
            }
        
            /// <summary>
            /// Returns false while the view is not open, and true otherwise.
            /// </summary>
            private bool OnEvent(Event evt)
            {
                if(UIModulesState.open != mState)
                    return false;

                switch (evt.GetName())
                {                   
                    default:
                        break;
                }                

                return true;
            }
        }

        /******************************************************************************/
        /*                          AwardModules                                      */
        /******************************************************************************/
        private class AwardModules
        {
            /// <summary>
            /// Set only between Go on a hero reward and the arrival of EN_SG_VIEW_WUJIANG_FINISH.
            /// Uninit unregisters it if it is still set.
            /// </summary>
            private EventReceiver mEventReceiver;
            private GameObject mParentNode;
            /// <summary>
            /// The begin and end nodes become the TweenTransform's from and to when the item is
            /// shown.
            /// </summary>
            private GameObject mBeginNode;
            private GameObject mEndNode;
            private CCMsgDrawBaoXiangAwrad mAwardInfo;
            /// <summary>
            /// Called once from Finish after the move tween ends, then cleared.
            /// </summary>
            private VoidDelegate mFinishHandle;
            private GameObject mAwardGameObject;
            /// <summary>
            /// A value of 3 or more makes Finish show the three-star effect; item rewards set 0.
            /// </summary>
            private int mStartCount = 0;//星级数

            private string mPinJieKuang = "PinJieKuang";
            private string mWuPing = "WuPing";
            private string mTouXiang = "TouXiang";
            private string mStar = "XinJi";
            private string mName = "MingCheng";

            private string mBeiJing_Zi = "BeiJing/Zi";
            private string mBeiJing_Lan = "BeiJing/Lan";
            private string mBeiJing_Jin = "BeiJing/Jin";
            private string mSuiPianIcon = "SuiPianTuBiao";

            private string mCount = "ShuLiang";

            /// <summary>
            /// The outer GetPreLoadPrefab also uses this prefab name, so the item prefab is
            /// preloaded together with the screen.
            /// </summary>
            internal static string mAwardName = "ChouBaoXiangWuPing_Item";

            private string mHighQualityEquipEffect = "GaoPingZhiZhuangBeiXiaoGuo";
            private string mThreeStarEffect = "SanXingXiaoGuo";
            
            public AwardModules()
            {
                
            }

            /// <summary>
            /// Instantiates the item prefab, hooks the press handler and the tween-finish handler,
            /// and fills the look by reward type. It then deactivates the object, so nothing shows
            /// until Go. Reward types other than HERO and ITEM leave the item unfilled.
            /// </summary>
            public void Init(CCMsgDrawBaoXiangAwrad awardInfo, VoidDelegate finishHandle, GameObject parentNode, GameObject beginNode, GameObject endNode)
            {
                mAwardInfo = awardInfo;
                mFinishHandle = finishHandle;
                mParentNode = parentNode;
                mBeginNode = beginNode;
                mEndNode = endNode;

                mAwardGameObject = (GameObject)GameObject.Instantiate(ResourceManager.LoadPrefabCareLocal(mAwardName));

                //长按事件
                UIEventListener.Get(mAwardGameObject).onPress += AwardOnPress;

                mAwardGameObject.GetComponent<TweenTransform>().onFinished.Add(new EventDelegate(this.Finish));
                
                switch (mAwardInfo.type)
                {
                    case (int)CCMsgDrawBaoXiangAwrad.Type.HERO:
                        {
                            // Hero rewards are read from the player's hero list by index, so the
                            // hero must already be in that list when the reward is built.
                            WuJiangInfo wuJiangInfo = PlayState.mainPlayer.GetWuJiangDataByID(mAwardInfo.roles.index);
                            if (null == wuJiangInfo)
                            {
                                UnityEngine.Debug.LogException(new Exception("can't find WuJiang,index : " + mAwardInfo.roles.index));
                            }

                            // Heroes go through Refresh with quality 1, count 1, the hero flag and
                            // EPT_UNKNOW, which selects the portrait node, the hero star icons and
                            // the Jin background.
                            Refresh(1, wuJiangInfo.Stars, wuJiangInfo.WuJiangCfg.strName, 1, true, PublicEnum.EGoodsPropertyType.EPT_UNKNOW, false, wuJiangInfo.WuJiangCfg.uBigHeadAtalsName, wuJiangInfo.WuJiangCfg.uBigHeadSpriteName);
                            mStartCount = wuJiangInfo.Stars;
                        }
                        break;
                    case (int)CCMsgDrawBaoXiangAwrad.Type.ITEM:
                        {
                            MainPlayerGoodsInfo goodsInfo = null;
                            // The player's own copy is looked up only for the log message;
                            // everything displayed comes from the GoodsPropertyCfg for oriName.
                            PlayState.mainPlayer.Attribute.mGoodsList.TryGetValue(mAwardInfo.items.oriName, out goodsInfo);
                            if (null == goodsInfo)
                            {
                                UnityEngine.Debug.LogException(new Exception("mGoodsList can't find Goods OrgName:" + mAwardInfo.items.oriName));
                            }

                            GoodsPropertyCfg goodsCfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mAwardInfo.items.oriName);
                            // Items pass their config quality, zero stars, the reward count and
                            // the goods attribute; the attribute decides whether the fragment icon
                            // shows.
                            Refresh((uint)goodsCfg.mQuality, 0, goodsCfg.mDisplayName, mAwardInfo.items.count, false, goodsCfg.mAttribute, false, goodsCfg.mIconAtlasName, goodsCfg.mIconSpriteName);
                            mStartCount = 0;//星级数
                        }

                        break;
                }              
                mAwardGameObject.SetActive(false);

            }

            /// <summary>
            /// Unregisters the receiver if the hero view never finished, drops the finish handle
            /// and destroys the item object immediately.
            /// </summary>
            public void Uninit()
            {
                if (null != mEventReceiver)
                {
                    mEventReceiver.UnregisterEvent(EEventName.EN_SG_VIEW_WUJIANG_FINISH);
                    mEventReceiver = null;
                }
                mFinishHandle = null;
                GameObject.DestroyImmediate(mAwardGameObject);
            }

            public void SetFinishHandle(VoidDelegate finishHandle)
            {
                mFinishHandle = finishHandle;
            }

            /// <summary>
            /// A hero first opens the hero view with its name, model, stars, config and
            /// descriptions, and its item appears only when EN_SG_VIEW_WUJIANG_FINISH arrives. Any
            /// other reward attaches to mParentNode straight away. Activation comes last, after
            /// from and to are set on the TweenTransform.
            /// </summary>
            public void Go()
            {
                if (mAwardInfo.type == (int)CCMsgDrawBaoXiangAwrad.Type.HERO)
                {
                    mEventReceiver = new EventReceiver(new LogicEventHandler(OnEvent));
                    mEventReceiver.RegisterEvent(EEventName.EN_SG_VIEW_WUJIANG_FINISH);
                    WuJiangInfo wuJiang = PlayState.mainPlayer.GetWuJiangDataByID(mAwardInfo.roles.index);
                    Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_SG_VIEW_WUJIANG_UI);

                    evt.AddParam("Type", 1);
                    evt.AddParam("DisPlayName", wuJiang.WuJiangCfg.strName);
                    evt.AddParam("ModeName", wuJiang.WuJiangCfg.strModel);
                    evt.AddParam("StarCount", wuJiang.Stars);
                    evt.AddParam("WuJiangCfg", wuJiang.WuJiangCfg);
                    evt.AddParam("HeroDingWei", wuJiang.WuJiangCfg.mDingWeiDesc);
                    evt.AddParam("HeroDesc", wuJiang.WuJiangCfg.mLifeDesc);
                    Singleton<EventManager>.GetSingleton().PostEvent(evt);
                }
                else
                {
                    CommonUtils.AddChild(mParentNode, mAwardGameObject);
                    mAwardGameObject.GetComponent<TweenTransform>().from = mBeginNode.transform;
                    mAwardGameObject.GetComponent<TweenTransform>().to = mEndNode.transform;
                    mAwardGameObject.SetActive(true);
                }
            }

            /// <summary>
            /// Runs when the move tween finishes. It enables the name fade, shows the three-star
            /// effect at 3 or more stars, then calls the finish handle once and clears it.
            /// </summary>
            private void Finish()
            {
                mAwardGameObject.gameObject.transform.FindChild(mName).gameObject.GetComponent<TweenAlpha>().enabled = true;
                if (mStartCount >= 3)
                {
                    GameObject ThreeStarEffect = mAwardGameObject.gameObject.transform.FindChild(mThreeStarEffect).gameObject;
                    ThreeStarEffect.SetActive(true);
                }              
               
                mFinishHandle();
                mFinishHandle = null;
            }           

            /// <summary>
            /// Builds the item's look: a quality frame from jieDuan, a portrait or item icon,
            /// stars, and a count only above 1 (5 shows "5", 1 shows nothing). It adds the fragment
            /// icon for EPT_WUJIANG_SUIPIAN, a blue or purple background by quality, and the Jin
            /// background for heroes with EPT_UNKNOW. The name label also receives jieDuan as an
            /// int.
            /// </summary>
            private void Refresh(uint jieDuan, int star, string name, int count, bool isWuJiang, PublicEnum.EGoodsPropertyType isSuiPian, bool isEquip, string iconAtlas, string iconSprite)
            {
                CommonUtils.SetGoodsQualityIcon(mAwardGameObject.gameObject.transform.FindChild(mPinJieKuang).gameObject.GetComponent<UISprite>(), jieDuan);

                if(isWuJiang)
                {
                    mAwardGameObject.gameObject.transform.FindChild(mTouXiang).gameObject.SetActive(true);
                    CommonUtils.SetIcon(mAwardGameObject.gameObject.transform.FindChild(mTouXiang).gameObject.GetComponent<UISprite>(), iconAtlas, iconSprite);
                }
                else
                {
                    mAwardGameObject.gameObject.transform.FindChild(mWuPing).gameObject.SetActive(true);
                    CommonUtils.SetIcon(mAwardGameObject.gameObject.transform.FindChild(mWuPing).gameObject.GetComponent<UISprite>(), iconAtlas, iconSprite);
                }

                if(!isWuJiang)
                {
                    // Item stars enable the children "XinJi/1" through "XinJi/star"; a star count
                    // of zero enables none.
                    for (int i = 1; i <= star; i++)
                    {
                        mAwardGameObject.gameObject.transform.FindChild(mStar + "/" + i.ToString()).gameObject.SetActive(true);
                    }
                }
                else
                {
                    // For heroes, GetStarViewCount gives the number of icons, and
                    // UpdateWuJiangStarIcon sets each sprite before it is enabled.
                    for (int i = 1; i <= WuJiangUpStarProperty.GetStarViewCount(star); i++)
                    {
                        WuJiangUpStarProperty.UpdateWuJiangStarIcon(star, i, mAwardGameObject.gameObject.transform.FindChild(mStar + "/" + i.ToString()).gameObject.GetComponent<UISprite>(), false);
                        mAwardGameObject.gameObject.transform.FindChild(mStar + "/" + i.ToString()).gameObject.SetActive(true);
                    }
                }

                if (count > 1)
                {
                    mAwardGameObject.gameObject.transform.FindChild(mCount).gameObject.GetComponent<UILabel>().text = count.ToString();
                    mAwardGameObject.gameObject.transform.FindChild(mCount).gameObject.SetActive(true);
                }

                GameObject suiPianObject = mAwardGameObject.gameObject.transform.FindChild(mSuiPianIcon).gameObject;
                if(PublicEnum.EGoodsPropertyType.EPT_WUJIANG_SUIPIAN == isSuiPian)
                {
                    CommonUtils.SetIcon(suiPianObject.GetComponent<UISprite>(), "JiChuTuBiao_New_1", "jslb_linghunshi");
                    suiPianObject.SetActive(true);
                }

                if ((uint)PublicEnum.EGOODS_JIEDUAN.EGJ_BLUE == jieDuan)
                {
                    mAwardGameObject.gameObject.transform.FindChild(mBeiJing_Lan).gameObject.SetActive(true);
                }
                else if ((uint)PublicEnum.EGOODS_JIEDUAN.EGJ_PUPLE == jieDuan)
                {
                    mAwardGameObject.transform.FindChild(mBeiJing_Zi).gameObject.SetActive(true);
                }
                if(isWuJiang && PublicEnum.EGoodsPropertyType.EPT_UNKNOW == isSuiPian)
                {
                    mAwardGameObject.transform.FindChild(mBeiJing_Jin).gameObject.SetActive(true);
                }

                CommonUtils.SetLabelWithShadow(mAwardGameObject, mName, "Shadow", name, (int)jieDuan);
            }

            private void AwardOnPress(GameObject obj, bool state)
            {
                // A press shows a tooltip at the mouse position, and the release hides it. Heroes
                // get the name tooltip; items get the goods tooltip for oriName.
                switch (mAwardInfo.type)
                {
                    case (int)CCMsgDrawBaoXiangAwrad.Type.HERO:
                        //星将
                        {
                            WuJiangInfo wuJiangInfo = PlayState.mainPlayer.GetWuJiangDataByID(mAwardInfo.roles.index);
                            if (state)
                            {                               
                                             
                                Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Show(wuJiangInfo.WuJiangCfg.strName,
                                    new Vector2(UnityEngine.Input.mousePosition.x, UnityEngine.Input.mousePosition.y));
                            }
                            else
                            {
                                Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Hide();
                            }
                        }
                        break;
                    case (int)CCMsgDrawBaoXiangAwrad.Type.ITEM:
                        {
                            //物品
                            if (state)
                            {
                                Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Show(mAwardInfo.items.oriName, new Vector2(UnityEngine.Input.mousePosition.x, UnityEngine.Input.mousePosition.y), null);
                            }
                            else
                            {
                                Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Hide();
                            }
                        }
                        break;
                    default: break;
                }
            }
            /// <summary>
            /// Unregisters first so this handler runs only once, then attaches and activates the
            /// item with the same steps as the non-hero branch of Go; the two sequences must stay
            /// in step.
            /// </summary>
            private bool OnEvent(Event evt)
            {
                switch (evt.GetName())
                {
                    case EEventName.EN_SG_VIEW_WUJIANG_FINISH:
                        {
                            mEventReceiver.UnregisterEvent(EEventName.EN_SG_VIEW_WUJIANG_FINISH);
                            mEventReceiver = null;
                            CommonUtils.AddChild(mParentNode, mAwardGameObject);
                            mAwardGameObject.GetComponent<TweenTransform>().from = mBeginNode.transform;
                            mAwardGameObject.GetComponent<TweenTransform>().to = mEndNode.transform;
                            mAwardGameObject.SetActive(true);
                        }
                        break; 
                    default:
                        break;
                }
                return true;
            }       
        }       
    }
}
