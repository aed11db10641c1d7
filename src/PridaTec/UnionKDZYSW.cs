/*
 * Runs an NGUI screen for one war-of-ore encounter. Open builds the 2D UI from a guard record and
 * a player record, fills the fixed panel, binds three buttons and starts a timer. Update counts
 * that timer down in unscaled time and sends a TUXI_FIGHT request when it runs out. The button
 * handlers check the player's currency and send BUY_WIN, CALL_HELP or TUXI_FIGHT messages,
 * sometimes after a confirmation box. Server replies come back through OnEvent, which recomputes
 * costs and starts the power animation. All per-opening state lives in the static
 * NonPersistenLogicMember, which Open creates and Close destroys.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using ProtoBuf;

namespace PridaTec
{
    /// <summary>
    /// Lifecycle: Init creates the event receiver, Open shows the screen, Close tears it down, and
    /// UnInit drops the receiver. The mState checks stop Open and Close from running twice.
    /// </summary>
    public class UnionKDZYSW : BaseUI
    {
        /// <summary>
        /// Static, so all instances share it. It is null before Open and after Close. Update,
        /// OnEvent and the click handlers use it without a null check, so they must only run while
        /// the screen is open.
        /// </summary>
        public static NonPersistenLogicMember mNonPersistenLogicMember;
        /// <summary>
        /// Holds the state for one opening of the screen: the records from the server, the timer
        /// values, the last power shown and the current costs of the two paid actions.
        /// </summary>
        public class NonPersistenLogicMember
        {
            public Coroutine mRefresh;
            //tuxiduifang
            public NetProto.MsgWOOPlayerData mTuXiInfo;

            /// <summary>
            /// Stops mRefresh through GameManager, which is the object that owns such coroutines.
            /// Coroutines that OnEvent starts with ShowAnimation are not stored here, so they can
            /// keep running after Close.
            /// </summary>
            public void Destory()
            {
                if(mRefresh!=null)
                {
                    GameManager.GetSingleton().StopCoroutine(mRefresh);
                    mRefresh=null;
                }
            }

            /// <summary>
            /// Open replaces this with the guard record. Its fight_v is the divisor in both
            /// percentage calculations, and its guard_count sets how many enemy slots are shown.
            /// </summary>
            public NetProto.MsgRetCreateGuard mShouWeiInfo = new NetProto.MsgRetCreateGuard();

            public bool isFirst = true;
            /// <summary>
            /// Seconds left on the timer. The starting value of -1 keeps Update idle until Open
            /// loads FirstDaoJiShi. When a reply with user_data 27 arrives, OnEvent resets it to
            /// NotFirstDaoJiShi.
            /// </summary>
            public float mDaoJiShi = -1;
            /// <summary>
            /// GongJiClick clears this flag. Update then skips the countdown for the rest of this
            /// opening, even if OnEvent resets mDaoJiShi later.
            /// </summary>
            public bool mCanDaoJiShi = true;
            /// <summary>
            /// Adds up unscaled frame time so the timer label is redrawn about once a second
            /// instead of every frame.
            /// </summary>
            public float control = 0;
            /// <summary>
            /// The last power value given to the "+N" label. Open seeds it with the helper's
            /// fight_v plus MaxFightPow, and ShowAnimation replaces it with each new value.
            /// </summary>
            public int mLaoZhangLi=0;
            /// <summary>
            /// Runs when Open constructs the member, so WarOfOreCfg must be ready by then. It holds
            /// the help cost at a call count of 0, and OnEvent updates it from later replies.
            /// </summary>
            public int mCurHelpXiaoHao = Singleton<WarOfOreCfg>.GetSingleton().GetHJZYbyCiShu(0);
            /// <summary>
            /// Stays 0 until refreshGuDing or OnEvent computes the buy cost. MaiTongClick compares
            /// the player's currency against this value.
            /// </summary>
            public int mCurMaiTongXiaoHao = 0;

        }
        /// <summary>
        /// Name of the prefab that Open passes to UIManager.Create2DUI.
        /// </summary>
        private string mUIName = "GongHuiTuXiZYSW";
        private string mKillEvent = "KillEvent";
        private string mClose = "Back/Close";
        /// <summary>
        /// Every path below is looked up from the root of the created UI. The slot children under
        /// DiRen and We are found by number, so the prefab must have children with those names.
        /// </summary>
        private string mDiRen = "CenTer/GuDing/DiRen";
        private string mDiRenFight = "CenTer/GuDing/DiRen/FightValue";
        private string mWe = "CenTer/GuDing/We";
        private string mWeFight = "CenTer/GuDing/We/FightValue";

        private string mShengLv = "CenTer/GuDing/ShengLv";
        private string mBianHua1 = "CenTer/BianHua1";
        private string mBianHua = "CenTer/BianHua";
        private string mDaoJiShi  = "CenTer/BianHua/DaoJiShi";
        private string mMaiTong = "CenTer/BianHua/MaiTong";
        private string mZhiYuan = "CenTer/BianHua/ZhiYuan";
        private string mGongJi = "CenTer/BianHua/GongJi";
        private string mMaiTongNumber = "CenTer/BianHua/MaiTong/Number";
        private string mShengYuCiShu = "CenTer/BianHua/MaiTong/ShengYuCiShu";
        private string mZhiYuanNumber = "CenTer/BianHua/ZhiYuan/Number";


        private string mDaRen = "CenTer/GuDing/We/DaRen";
        private string mAddFight = "CenTer/GuDing/We/AddFight";
        /// <summary>
        /// Created in Init. It is registered for events only between Open and Close.
        /// </summary>
        private EventReceiver mEventReceiver;
        /// <summary>
        /// Events are registered only while the screen is open. This keeps OnEvent from touching
        /// mNonPersistenLogicMember while it is null.
        /// </summary>
        private void RegistNonPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.EN_Battle_ActProto);
        }

        private void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_Battle_ActProto);
        }

        /// <summary>
        /// Must run before Open. Open and Close both register and unregister events through this
        /// receiver.
        /// </summary>
        public override void Init()
        {
            mEventReceiver = new EventReceiver(new LogicEventHandler(OnEvent));

            mState = UIModulesState.init;
        }


        /// <summary>
        /// Close should run before this. Close unregisters events through mEventReceiver, which is
        /// null after this call.
        /// </summary>
        public override void UnInit()
        {
            mEventReceiver = null;

            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// Teardown order matters. Update and the event are unregistered first, so neither runs
        /// against the member that is nulled next. After that the UI is hidden and destroyed.
        /// Because of the open-state check, a second call does nothing.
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
            }
        }
        /// <summary>
        /// Handles a war-of-ore reply. A reply with user_data 27 resets the timer, plays the helper
        /// animation and recomputes both costs. Any reply whose helper has positive fight_v also
        /// rewrites the power label. The method returns false in every case.
        /// </summary>
        bool OnEvent(Event evt)
        {
            EEventName eEventName = evt.GetName();

            if (eEventName == EEventName.EN_Battle_ActProto)
            {

                // The "as" cast gives null if the parameter is not a MsgActProtos. In that case
                // the next line throws a NullReferenceException.
                NetProto.MsgActProtos info = (evt.GetParam("info") as NetProto.MsgActProtos);
                if (info.act_type == NetProto.eActType.AT_WAR_OF_ORE)
                {
                    if (info.war_of_ore != null && info.war_of_ore.act_data != null)
                    {

                        // Only the value 27 runs this block. Replies with other values go straight
                        // to the power check below.
                        if (info.war_of_ore.act_data.user_data == 27)
                        {
                            mNonPersistenLogicMember.mDaoJiShi = Singleton<WarOfOreCfg>.GetSingleton().NotFirstDaoJiShi;
                            mNonPersistenLogicMember.mTuXiInfo = info.war_of_ore.act_data;
                            // The coroutine runs on GameManager, not on this screen, and its
                            // handle is not kept, so Close cannot stop it.
                            GameManager.GetSingleton().StartCoroutine(ShowAnimation((int)mNonPersistenLogicMember.mTuXiInfo.helper_for_cli.count,
                                (int)mNonPersistenLogicMember.mTuXiInfo.helper_for_cli.fight_v,
                                (int)mNonPersistenLogicMember.mTuXiInfo.helper_for_cli.id));
                            // The help cost now comes from the server's call_help_count. It also
                            // becomes the cost that ZhiYuanClick checks.
                            int ZhiYuanCount = Singleton<WarOfOreCfg>.GetSingleton().GetHJZYbyCiShu((int)mNonPersistenLogicMember.mTuXiInfo.wk.call_help_count);
                            mNonPersistenLogicMember.mCurHelpXiaoHao = ZhiYuanCount;
                            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mZhiYuanNumber).text = ZhiYuanCount.ToString();

                            // The buy cost is a float and is cut down to an int when shown and
                            // stored. For example, a base of 10 plus 1.5 × 3 gives 14.5, which
                            // becomes 14.
                            float buyWinCost = Singleton<WarOfOreCfg>.GetSingleton().HuiLuJiChuZhi + Singleton<WarOfOreCfg>.GetSingleton().PingJunShouWeiHuJiaoCiShu * ZhiYuanCount;
                            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mMaiTongNumber).text = ((int)buyWinCost).ToString();
                            
                                mNonPersistenLogicMember.mCurMaiTongXiaoHao = (int)(buyWinCost);
                            
                           
                        }


                        // This runs for any reply that reaches this point, not only 27. It writes
                        // the same label that the grow component in ShowAnimation animates.
                        if ((info.war_of_ore.act_data != null) && (info.war_of_ore.act_data.helper_for_cli != null) && (info.war_of_ore.act_data.helper_for_cli.fight_v > 0))
                        {
                            refreshZhanli((int)info.war_of_ore.act_data.helper_for_cli.fight_v);
                        }

                    }

                }

            }

            return false;
        }

        /// <summary>
        /// Replaces the helper particle effect with the one configured for texiaoid and plays the
        /// scale tween. It then animates the power label toward newzhanli and shows "+delta" for
        /// one second. Half a second later it hides the helper tween and calls refreshXiaoRen. For
        /// example, if mLaoZhangLi is 1200 and newzhanli is 1500, the label shows "+300" and 1500
        /// is stored.
        /// </summary>
        private IEnumerator ShowAnimation(int renshu, int newzhanli, int texiaoid)
        { 
 
            TweenScale tweenPos1 = mUI2DBase.GetComponent<TweenScale>(mUI2DBase.GameObject.transform, mDaRen);
            // The old effect is deleted before the new one is created, so repeated replies do not
            // stack effects.
            tweenPos1.gameObject.transform.FindChild("Particle").GetComponent<NGUIParticle>().HandleDelete();
            tweenPos1.gameObject.transform.FindChild("Particle").GetComponent<NGUIParticle>().HandleCreate(Singleton<WarOfOreHelpCfgMgr>.GetSingleton().GetById(texiaoid).texiao);
            tweenPos1.gameObject.SetActive(true); 
            tweenPos1.ResetToBeginning();
            tweenPos1.PlayForward();
            // int.Parse throws a FormatException if the power label does not hold a plain integer.
            int temp = int.Parse(mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mWeFight).text);
            int addFight = newzhanli - mNonPersistenLogicMember.mLaoZhangLi;
            mNonPersistenLogicMember.mLaoZhangLi = newzhanli;
            // Adds a grow component to the power label. Its deltaValue and target value are set on
            // the next lines.
            NumberTextGrowScript growScript = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mWeFight).gameObject.AddComponent<NumberTextGrowScript>();
            growScript.Reset();
            growScript.deltaValue = 1;            //数字跳跃的间隔时间
            growScript.value = newzhanli;

            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mAddFight).text = "+" + addFight.ToString();

            TweenScale tweenPos2 = mUI2DBase.GetComponent<TweenScale>(mUI2DBase.GameObject.transform, mAddFight);

            tweenPos2.gameObject.SetActive(true);
            // Real-time waits ignore Time.timeScale, the same as the unscaled countdown in Update.
            yield return new WaitForSecondsRealtime(1);

            // A destroyed Unity object compares equal to null, so this check still works after
            // Close destroys the UI.
            if (tweenPos2 != null && tweenPos2.gameObject != null)
            {
                tweenPos2.gameObject.SetActive(false);
            }

            yield return new WaitForSecondsRealtime(0.5f);

            if (tweenPos1 != null && tweenPos1.gameObject != null)
            {
                tweenPos1.gameObject.SetActive(false);
            }

            // The member is null once Close has run. Without this check the refresh would throw.
            if (mNonPersistenLogicMember != null && mNonPersistenLogicMember.mTuXiInfo != null)
                refreshXiaoRen(mNonPersistenLogicMember.mTuXiInfo);
            yield return null;

        }

        /// <summary>
        /// Runs only while the flag is set and time remains. Once the timer reaches zero, the outer
        /// test fails on the next frame. So the request is sent once, until OnEvent sets a new
        /// time.
        /// </summary>
        public override void Update(float deltaTime)
        {
            if (mNonPersistenLogicMember.mCanDaoJiShi && mNonPersistenLogicMember.mDaoJiShi > 0)
            {
                // Uses unscaled time so the countdown is not slowed or paused by Time.timeScale.
                mNonPersistenLogicMember.mDaoJiShi-=Time.unscaledDeltaTime;
                mNonPersistenLogicMember.control+=Time.unscaledDeltaTime;
                // For example, frames of 0.4, 0.4 and 0.3 seconds bring control to 1.1. The label
                // is then redrawn and control goes back to 0, dropping the extra 0.1.
                if (mNonPersistenLogicMember.control>=1f)
                {
                    // The int cast drops the fraction, so 4.7 seconds left is shown as 4.
                    mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mDaoJiShi).text = string.Format(StrTable.getStr(100068), ((int)mNonPersistenLogicMember.mDaoJiShi));
                    mNonPersistenLogicMember.control=0f;
                }

                if (mNonPersistenLogicMember.mDaoJiShi <= 0)
                {
                    // Builds the same TUXI_FIGHT request that GongJiClick sends by hand.
                    NetProto.MsgActProtos info = new NetProto.MsgActProtos();
                    info.act_type = NetProto.eActType.AT_WAR_OF_ORE;
                    info.war_of_ore = new NetProto.MsgWarOfOreProto();
                    info.war_of_ore.sub_proto = NetProto.MsgWarOfOreProto.eSubProtoID.TUXI_FIGHT;
                    Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_C2SMsgActProto, info, ENetSession.ENS_C2S);

                }
            }
        }

        /// <summary>
        /// Returns early if already open. Otherwise it creates a new member and the UI, then
        /// registers events and Update. tuxiinfo and its helper_for_cli must be non-null, because
        /// the power seed below reads them.
        /// </summary>
        public void Open(NetProto.MsgRetCreateGuard info, NetProto.MsgWOOPlayerData tuxiinfo)
        {
            if (mState==UIModulesState.open)
            {
                return;
            }
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1910, UI2DBase.IntractiveWhitSceneType.Default);
            mState = UIModulesState.open;
            RegistNonPersistenEvent();
            mUI2DBase.Show("");
            RegistUpdate();

            mNonPersistenLogicMember.mCanDaoJiShi = true;

            mNonPersistenLogicMember.mShouWeiInfo = info;
            mNonPersistenLogicMember.mTuXiInfo = tuxiinfo;
            // For example, a helper fight_v of 300 and a MaxFightPow of 1200 seed 1500. That
            // becomes the baseline for the first "+N" in ShowAnimation.
            mNonPersistenLogicMember.mLaoZhangLi = (int)tuxiinfo.helper_for_cli.fight_v + PlayState.mainPlayer.mCompleteMember.MaxFightPow;
            // All three buttons go through UIButtonDelayMgr with the same delay module, rather
            // than through direct NGUI listeners.
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this,
 mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mMaiTong).gameObject,
 UIButtonDelayMgr.DelayModule.delayModule4,
 new UIEventListener.VoidDelegate[] { MaiTongClick });

            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this,
mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mZhiYuan).gameObject,
UIButtonDelayMgr.DelayModule.delayModule4,
new UIEventListener.VoidDelegate[] { ZhiYuanClick });

            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this,
mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mGongJi).gameObject,
UIButtonDelayMgr.DelayModule.delayModule4,
new UIEventListener.VoidDelegate[] { GongJiClick });
            // The timer is set before refreshGuDing, so the label that method writes shows the
            // starting value.
            mNonPersistenLogicMember.mDaoJiShi = Singleton<WarOfOreCfg>.GetSingleton().FirstDaoJiShi;
            refreshGuDing();
        }

        /// <summary>
        /// Sets the label text directly, with no animation. A grow component that ShowAnimation has
        /// attached may also write to this label.
        /// </summary>
        public void refreshZhanli(int zhanli)
        {
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mWeFight).text = zhanli.ToString();
        }

        /// <summary>
        /// Enables slots 1 to count+1 under We, capped at 5. For example, a count of 2 enables
        /// slots 1, 2 and 3, and a count of 7 enables slots 1 to 5. Slots are only turned on, never
        /// off. The method then recomputes the percentage and the help cost.
        /// </summary>
        public void refreshXiaoRen(NetProto.MsgWOOPlayerData bangzhu)
        {
            if (mState!=UIModulesState.open)
            {
                return;
            }
            int count = (int)bangzhu.helper_for_cli.count;
            if (count <= 4)
            {
                for (int i = 0; i <= count; i++)
                {
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mWe + "/" + (i + 1).ToString()).gameObject.SetActive(true);
                }
            }
            else
            {
                for (int i = 0; i <= 4; i++)
                {
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mWe + "/" + (i + 1).ToString()).gameObject.SetActive(true);
                }
            }


            int ATFR = (int)mNonPersistenLogicMember.mShouWeiInfo.fight_v;
            // Integer percentage of the player's max power plus current helper power over guard
            // power, clamped to 100 when displayed. For example, 800 against 1000 gives 80%. A
            // guard power of 0 throws DivideByZeroException.
            int ShengLv = ((int)(PlayState.mainPlayer.mCompleteMember.MaxFightPow + bangzhu.wk.cur_help_fightv) * 100) / ATFR;
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mShengLv).text = (ShengLv > 100 ? 100 : ShengLv) + "%";

            // Reads call_help_count from the stored mTuXiInfo, not from the bangzhu parameter.
            // ShowAnimation passes that same stored object.
            int ZhiYuanCount = Singleton<WarOfOreCfg>.GetSingleton().GetHJZYbyCiShu((int)mNonPersistenLogicMember.mTuXiInfo.wk.call_help_count);           
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mZhiYuanNumber).text = ZhiYuanCount.ToString();
        }

        /// <summary>
        /// Fills the fixed panel. It shows enemy slots from guard_count, the enemy power, our power
        /// as MaxFightPow plus cur_help_fightv, and the percentage against guard power. It also
        /// shows the timer, both costs and the remaining purchases.
        /// </summary>
        public void refreshGuDing()
        {
            int count = (int)mNonPersistenLogicMember.mShouWeiInfo.guard_count;
            // A count up to 4 enables slots 1 to count, and a higher count enables slots 1 to 5.
            // For example, 3 enables 1, 2 and 3, and 0 enables none.
            if (count <= 4)
            {
                for (int i = 0; i < count; i++)
                {
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mDiRen + "/" + (i + 1).ToString()).gameObject.SetActive(true);
                }
            }
            else
            {
                for (int i = 0; i <= 4; i++)
                {
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mDiRen + "/" + (i + 1).ToString()).gameObject.SetActive(true);
                }
            }

            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mDiRenFight).text = mNonPersistenLogicMember.mShouWeiInfo.fight_v.ToString();
            // Our first slot is always shown, whatever the helper count.
            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mWe + "/" + 1).gameObject.SetActive(true);
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mWeFight).text = (PlayState.mainPlayer.mCompleteMember.MaxFightPow + mNonPersistenLogicMember.mTuXiInfo.wk.cur_help_fightv).ToString();
            int TXFR = (int)(mNonPersistenLogicMember.mShouWeiInfo.fight_v);
            int ShengLv = ((int)(PlayState.mainPlayer.mCompleteMember.MaxFightPow + mNonPersistenLogicMember.mTuXiInfo.wk.cur_help_fightv) * 100) / TXFR;
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mShengLv).text = (ShengLv > 100 ? 100 : ShengLv) + "%";
            // Passes the float timer to the format string directly, while Update passes an int
            // cast of it.
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mDaoJiShi).text = string.Format(StrTable.getStr(100068), (mNonPersistenLogicMember.mDaoJiShi));

            if (mNonPersistenLogicMember.mTuXiInfo != null)
            {
                int ZhiYuanCount = Singleton<WarOfOreCfg>.GetSingleton().GetHJZYbyCiShu((int)mNonPersistenLogicMember.mTuXiInfo.wk.call_help_count);
                mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mZhiYuanNumber).text = ZhiYuanCount.ToString();
                float buyWinCost = Singleton<WarOfOreCfg>.GetSingleton().HuiLuJiChuZhi + Singleton<WarOfOreCfg>.GetSingleton().PingJunShouWeiHuJiaoCiShu * ZhiYuanCount;
                mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mMaiTongNumber).text = ((int)buyWinCost).ToString();

                    mNonPersistenLogicMember.mCurMaiTongXiaoHao = (int)(buyWinCost);
                   
                // Remaining purchases are HuiLuMaxCout minus buy_win_count. A positive result gets
                // one colour prefix and any other result gets a different one. For example, a
                // maximum of 3 with 1 bought shows "2/3".
                if (Singleton<WarOfOreCfg>.GetSingleton().HuiLuMaxCout - (long)mNonPersistenLogicMember.mTuXiInfo.wk.buy_win_count > 0)
                {
                    mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mShengYuCiShu).text = "[00FF00FF]" + (Singleton<WarOfOreCfg>.GetSingleton().HuiLuMaxCout - mNonPersistenLogicMember.mTuXiInfo.wk.buy_win_count).ToString() + "/" + Singleton<WarOfOreCfg>.GetSingleton().HuiLuMaxCout.ToString();
                }
                else
                {
                    mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mShengYuCiShu).text = "[FF0000FF]" + (Singleton<WarOfOreCfg>.GetSingleton().HuiLuMaxCout - mNonPersistenLogicMember.mTuXiInfo.wk.buy_win_count).ToString() + "/" + Singleton<WarOfOreCfg>.GetSingleton().HuiLuMaxCout.ToString();
                }
            }

        }

        public void refreshBianHua()
        {
        }

        /// <summary>
        /// Hides the BianHua panel and shows BianHua1 in its place, but only while the screen is
        /// open.
        /// </summary>
        public void refreshBianHua1()
        {
            if (mState!=UIModulesState.open)
            {
                return;
            }
            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBianHua).gameObject.SetActive(false);
            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBianHua1).gameObject.SetActive(true);
        }

        /// <summary>
        /// Slot names start at 0 here. Both branches enable slots 0 to count.
        /// </summary>
        public void refreshRenShu(int count)
        {
            if (count <= 5)
            {
                for (int i = 0; i <= count; i++)
                {
                    // Builds the child name from i without adding 1, unlike the other slot loops
                    // in this class.
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mWe + "/" + i.ToString()).gameObject.SetActive(true);
                }
            }
            else
            {
                for (int i = 0; i <= count; i++)
                {
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mWe + "/" + i.ToString()).gameObject.SetActive(true);
                }
            }
        }

        /// <summary>
        /// First checks the purchase limit, then the total currency. If the current balance alone
        /// is too small, the total is enough and CurUsRDTips is set, a box shows the cost and the
        /// shortfall. Otherwise BUY_WIN is sent at once. For example, with a cost of 100, a balance
        /// of 60, a total of 150 and the tips flag set, the box shows a shortfall of 40.
        /// </summary>
        public void MaiTongClick(GameObject obj)
        {
            if (Singleton<WarOfOreCfg>.GetSingleton().HuiLuMaxCout > mNonPersistenLogicMember.mTuXiInfo.wk.buy_win_count)
            {
                if (PlayState.mainPlayer.Attribute.GetAllRMB() >= mNonPersistenLogicMember.mCurMaiTongXiaoHao)
                {
                    // Declared outside the lambdas because both paths below assign it, and the
                    // confirm callback captures it.
                    NetProto.MsgActProtos info = null;
                    if (PlayState.mainPlayer.Attribute.mCurRMB < mNonPersistenLogicMember.mCurMaiTongXiaoHao
                        && PlayState.mainPlayer.Attribute.GetAllRMB() >= mNonPersistenLogicMember.mCurMaiTongXiaoHao
                        && PlayState.mainPlayer.mCompleteMember.CurUsRDTips)
                    {
                        #region Msg询问
                        // The callbacks follow the box's parameter order. The second one sends
                        // BUY_WIN and closes the box. The fourth flips CurUsRDTips, and once that
                        // is off, later clicks skip this box.
                        Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancleAndBaoCunForBuyGoods
                            (
                            StrTable.getStr(100026),
                            mNonPersistenLogicMember.mCurMaiTongXiaoHao,
                            mNonPersistenLogicMember.mCurMaiTongXiaoHao - PlayState.mainPlayer.Attribute.mCurRMB,
                            StrTable.getStr(100096),
                            StrTable.getStr(100176),
                            (self) =>
                            {
                                Singleton<MsgBox>.GetSingleton().Hide(self);
                            },
                            (self) =>
                            {
                                info = new NetProto.MsgActProtos();
                                info.act_type = NetProto.eActType.AT_WAR_OF_ORE;
                                info.war_of_ore = new NetProto.MsgWarOfOreProto();
                                info.war_of_ore.sub_proto = NetProto.MsgWarOfOreProto.eSubProtoID.BUY_WIN;
                                info.war_of_ore.intv = new NetProto.MsgInt();
                                // The request carries an intv value of 1.
                                info.war_of_ore.intv.value = 1;
                                Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_C2SMsgActProto, info, ENetSession.ENS_C2S);

                                Singleton<MsgBox>.GetSingleton().Hide(self);
                            },
                            (self) =>
                            {
                                Singleton<MsgBox>.GetSingleton().Hide(self);
                            },
                            (self) =>
                            {
                                PlayState.mainPlayer.mCompleteMember.CurUsRDTips = !PlayState.mainPlayer.mCompleteMember.CurUsRDTips;
                            },
                            true);
                        #endregion
                    }
                    else
                    {

                        info = new NetProto.MsgActProtos();
                        info.act_type = NetProto.eActType.AT_WAR_OF_ORE;
                        info.war_of_ore = new NetProto.MsgWarOfOreProto();
                        info.war_of_ore.sub_proto = NetProto.MsgWarOfOreProto.eSubProtoID.BUY_WIN;
                        info.war_of_ore.intv = new NetProto.MsgInt();
                        info.war_of_ore.intv.value = 1;
                        Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_C2SMsgActProto, info, ENetSession.ENS_C2S);

              
                    }

                    

                }
                else
                {
                    // Total currency is below the cost. The second callback posts EN_OPEN_VIP_UI
                    // with the PAY type, and it calls Hide both before and after posting.
                    Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(
                        StrTable.getStr(100026),
                        string.Format(StrTable.getStr(101105), (mNonPersistenLogicMember.mCurMaiTongXiaoHao)),
                        "",
                        StrTable.getStr(100096),
                        StrTable.getStr(100099),
                        (self) =>
                        {
                            Singleton<MsgBox>.GetSingleton().Hide(self);
                        },
                        (self) =>
                        {
                            Singleton<MsgBox>.GetSingleton().Hide(self);
                            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_VIP_UI);
                            evt.AddParam("type", VIPUIType.PAY);
                            Singleton<EventManager>.GetSingleton().PostEvent(evt);
                            Singleton<MsgBox>.GetSingleton().Hide(self);
                        },
                        (self) =>
                        {
                            Singleton<MsgBox>.GetSingleton().Hide(self);
                        },
                    null);
                }
            }
            else
            {
                // The purchase limit is reached, so only a short prompt event is posted and
                // nothing is sent.
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt.AddParam("MSG", StrTable.getStr(101106));
                Singleton<EventManager>.GetSingleton().PostEvent(evt);
            }
        }

        /// <summary>
        /// Works like MaiTongClick but has no limit on purchases, and its CALL_HELP request carries
        /// no intv. It checks mCurHelpXiaoHao, which comes from the config at count 0 until OnEvent
        /// replaces it. refreshGuDing does not update it.
        /// </summary>
        public void ZhiYuanClick(GameObject obj)
        {
            if (PlayState.mainPlayer.Attribute.GetAllRMB() >= mNonPersistenLogicMember.mCurHelpXiaoHao)
            {
                if (PlayState.mainPlayer.Attribute.mCurRMB < mNonPersistenLogicMember.mCurHelpXiaoHao
                        && PlayState.mainPlayer.Attribute.GetAllRMB() >= mNonPersistenLogicMember.mCurHelpXiaoHao
                        && PlayState.mainPlayer.mCompleteMember.CurUsRDTips)
                {
                    #region Msg询问
                    Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancleAndBaoCunForBuyGoods
                        (
                        StrTable.getStr(100026),
                        mNonPersistenLogicMember.mCurHelpXiaoHao,
                        mNonPersistenLogicMember.mCurHelpXiaoHao - PlayState.mainPlayer.Attribute.mCurRMB,
                        StrTable.getStr(100096),
                        StrTable.getStr(100176),
                        (self) =>
                        {
                            Singleton<MsgBox>.GetSingleton().Hide(self);
                        },
                        (self) =>
                        {
                            NetProto.MsgActProtos info = new NetProto.MsgActProtos();
                            info.act_type = NetProto.eActType.AT_WAR_OF_ORE;
                            info.war_of_ore = new NetProto.MsgWarOfOreProto();
                            info.war_of_ore.sub_proto = NetProto.MsgWarOfOreProto.eSubProtoID.CALL_HELP;

                            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_C2SMsgActProto, info, ENetSession.ENS_C2S);
                            Singleton<MsgBox>.GetSingleton().Hide(self);
                        },
                        (self) =>
                        {

                            Singleton<MsgBox>.GetSingleton().Hide(self);
                        },
                        (self) =>
                        {
                            PlayState.mainPlayer.mCompleteMember.CurUsRDTips = !PlayState.mainPlayer.mCompleteMember.CurUsRDTips;
                        },
                        true);
                    #endregion
                }
                else
                {
                                           NetProto.MsgActProtos info = new NetProto.MsgActProtos();
                                info.act_type = NetProto.eActType.AT_WAR_OF_ORE;
                                info.war_of_ore = new NetProto.MsgWarOfOreProto();
                                info.war_of_ore.sub_proto = NetProto.MsgWarOfOreProto.eSubProtoID.CALL_HELP;

                                Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_C2SMsgActProto, info, ENetSession.ENS_C2S);
                    
                }


               

            }
            else
            {
                Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(
                                        StrTable.getStr(100026),
                                        string.Format(StrTable.getStr(101105), (mNonPersistenLogicMember.mCurHelpXiaoHao)),
                                                "",
                                        StrTable.getStr(100096),
                                        StrTable.getStr(100099),
                                        (self) =>
                                        {
                                            Singleton<MsgBox>.GetSingleton().Hide(self);
                                        },
                                        (self) =>
                                        {
                                            Singleton<MsgBox>.GetSingleton().Hide(self);
                                            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_VIP_UI);
                                            evt.AddParam("type", VIPUIType.PAY);
                                            Singleton<EventManager>.GetSingleton().PostEvent(evt);
                                            Singleton<MsgBox>.GetSingleton().Hide(self);
                                        },
                                        (self) =>
                                        {
                                            Singleton<MsgBox>.GetSingleton().Hide(self);
                                        },
                                    null);
            }
        }

        /// <summary>
        /// Sends TUXI_FIGHT right away and clears mCanDaoJiShi. Update then stops counting and will
        /// not send its own TUXI_FIGHT when the timer runs out.
        /// </summary>
        public void GongJiClick(GameObject obj)
        {
            NetProto.MsgActProtos info = new NetProto.MsgActProtos();
            info.act_type = NetProto.eActType.AT_WAR_OF_ORE;
            info.war_of_ore = new NetProto.MsgWarOfOreProto();
            info.war_of_ore.sub_proto = NetProto.MsgWarOfOreProto.eSubProtoID.TUXI_FIGHT;
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_C2SMsgActProto, info, ENetSession.ENS_C2S);
            mNonPersistenLogicMember.mCanDaoJiShi = false;
        }

        /// <summary>
        /// Closes the screen. It takes a GameObject so that it matches the click delegate
        /// signature.
        /// </summary>
        private void back(GameObject obj)
        {
            Close();
        }
    }
}
