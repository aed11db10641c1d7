/*
 * Drives a skill button that has a cooldown countdown and an optional limit on uses, plus a pop-up
 * row of target icons placed over units on screen. There are two target modes. When SetWuJiang has
 * supplied an array, the first three living WuJiang are the targets; otherwise up to ten Monsters
 * are tracked through region create, destroy and death events. Clicking the button toggles the
 * icons. Clicking an icon, or cancelling through ZuDang or through input events, posts
 * EN_INPUT_JIHUO_CMD with the chosen index or id or with Selecting. CountTime, mCountNum,
 * mJiHuoEnable and the shown flag are shared by every path. Update must be called each frame, and
 * Destory unregisters the events the constructor registered.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using ProtoBuf;
namespace PridaTec
{
    public class JiHuoUI : SubBaseUI
    {

        private static string mIcon = "Icon";
        private static string mCD = "CD";
        private static string mEffName = "Effect";
        private static string mCountName = "Num";
        private static string mZuDang = "ZuDang";
        /// <summary>
        /// Formatted with a slot index, so slot 2 resolves to "2/Icon" and "2/BK" under mRoot;
        /// slots themselves are children named "0" to "9".
        /// </summary>
        private static string mIconName = "{0}/Icon";
        private static string mBK = "{0}/BK";
        public UISprite jiHuoSprite;
        public UILabel CDLabel;
        public UILabel CountLabel;
        public NGUIParticle mEffect;
        //倒计时
        public float CountTime;
        /// <summary>
        /// Gates only the countdown part of Update. UseCount and BeginCountDown set it, and
        /// EndCountDown clears it.
        /// </summary>
        public bool mIsUpdate;
        /// <summary>
        /// Remaining uses; int.MaxValue marks unlimited mode, which hides CountLabel and makes
        /// UseCount apply mNoLimitCDTime instead of decrementing.
        /// </summary>
        public int mCountNum;
        public bool mIsLimitNum = true;
        
        //武将列表 队伍0有
        public WuJiang[] mWuJiang;
        //武将列表 队伍1有
        List<WuJiang> listWuJiang;
        //怪物列表
        List<Monster> listMonster;

        /// <summary>
        /// True while the target icons are open. OnClickJiHuo toggles it, CloseJiHuoWJUI clears it,
        /// and while it is set Update repositions and re-syncs the icons every frame.
        /// </summary>
        bool mIsShowJiHuoTouXiang;
        /// <summary>
        /// Cooldown applied after each use in unlimited mode.
        /// </summary>
        public float mNoLimitCDTime;
        /// <summary>
        /// Set by EN_SHOW_JIHUO's "open" parameter and by EN_JIHUO_STATE. When false, clicks and
        /// prompts return early and IsReady reports false.
        /// </summary>
        bool mJiHuoEnable = true;

        /// <summary>
        /// isLimitNum of zero or less means unlimited uses, noLimitCDTime of zero or less falls
        /// back to FightCfg.mJiHuoCD, and inValidZhuDang keeps the ZuDang panel hidden when the
        /// button is clicked.
        /// </summary>
        public JiHuoUI(BaseUI baseUI,GameObject root,int isLimitNum,float noLimitCDTime = 0,bool inValidZhuDang = false)
            :base(baseUI, root)
        {
            listWuJiang = new List<WuJiang>();
            listMonster = new List<Monster>();
            mEventReceiver = new EventReceiver(OnEvent);
            mEventReceiver.RegisterEvent(EEventName.EN_HIDE_JIHUO);
            mEventReceiver.RegisterEvent(EEventName.EN_SHOW_JIHUO);
            mEventReceiver.RegisterEvent(EEventName.EN_CLEAR_JIHUO_CD);
            mEventReceiver.RegisterEvent(EEventName.EN_WUJIANG_DIED);
            mEventReceiver.RegisterEvent(EEventName.EN_INPUT_BLINK_CMD);
            mEventReceiver.RegisterEvent(EEventName.EN_INPUT_CHANGE_PIONEER);
            mEventReceiver.RegisterEvent(EEventName.EN_USE_MINGJIANGSKILL);
            mEventReceiver.RegisterEvent(EEventName.EN_REGIONMONSTER_DESTORY);
            mEventReceiver.RegisterEvent(EEventName.EN_REGIONMONSTER_CREATE);
            mEventReceiver.RegisterEvent(EEventName.EN_MONSTER_DIED);
            mEventReceiver.RegisterEvent(EEventName.EN_JIHUO_STATE);

            // For example, 3 gives three uses with "3" on CountLabel, while 0 or -1 gives
            // int.MaxValue and no label.
            if (isLimitNum <= 0)
            {
                mIsLimitNum = false;
                mCountNum = int.MaxValue;
            }
            else
            {
                mIsLimitNum = true;
                mCountNum = isLimitNum;
            }

            // Refresh must run before the icon calls below because it fetches jiHuoSprite, the
            // labels and mEffect. It runs while CountTime still holds its default 0, so its
            // collider choice depends only on mCountNum.
            Refresh();

            // The icon starts grey and only the PVE branch brightens it at once; in the other
            // cases the countdown end in Update brightens it, once mIsUpdate is set.
            CommonUtils.NewGreyIcon(jiHuoSprite);

            PlayState ps = Singleton<GameStateManager>.GetSingleton().getState(GameStateType.GS_Play) as PlayState;
            // Initial cooldown by battle type: ZHAOCHA gets 0.1 so the first counted tick ends it,
            // PVE starts ready, and every other type takes FightCfg.mJiHuoInitCD.
            if (ps.BattleController.GetType() == BattleType.BTTYPE_ZHAOCHA)
            {
                CountTime = 0.1f;
            }
            else if (ps.BattleController.GetType() == BattleType.BTTYPE_PVE)
            {
                CountTime = 0;
                CommonUtils.NewBrightIcon(jiHuoSprite);
            }
            else
                CountTime = Singleton<FightCfg>.GetSingleton().mJiHuoInitCD;

            // The visibility is set twice; the call through OpeningConditionProperty below
            // overrides this one, so that condition decides the final state.
            if (CommonUtils.ReachCondition(100))
            {
                root.SetActive(true);
            }
            else
            {
                root.SetActive(false);
            }
            root.SetActive(CommonUtils.ReachCondition(Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(100)));

            // Clicking ZuDang cancels selection: it hides the icons and posts Selecting false, the
            // same signal sent for the pioneer change, blink and skill events in OnEvent.
            UIEventListener.Get(mRoot.transform.FindChild(mZuDang).gameObject).onClick = delegate(GameObject go)
                {
                    CloseJiHuoWJUI();
                    Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_INPUT_JIHUO_CMD);
                    evt.AddParam("Selecting", false);
                    Singleton<EventManager>.GetSingleton().PostEvent(evt);
                };

            // Slot nodes that are missing are skipped. Each slot's click goes to OnClickJiHuoWJ,
            // which reads the slot index back from the node name.
            for (int i = 0; i < 10; ++i)
            {
                Transform tran = mRoot.transform.FindChild(i.ToString());
                if (tran != null)
                {
                    UIEventListener.Get(tran.gameObject).onClick = OnClickJiHuoWJ;
                }
            }
            mIsShowJiHuoTouXiang = false;
            if (noLimitCDTime <= 0)
            {
                mNoLimitCDTime = Singleton<FightCfg>.GetSingleton().mJiHuoCD;
            }
            else
            {
                mNoLimitCDTime = noLimitCDTime;
            }
            // PosOffsetLimit packs the clamp rectangle for icon positions: x and y are the
            // horizontal min and max, z and w the vertical ones, each 35 inside ZuDang's edges. A
            // ZuDang at (0,0) that is 400 wide and 200 high gives x in [-165,165] and y in
            // [-65,65].
            Transform zuDang = mRoot.transform.FindChild(mZuDang);
            UIWidget widgetZuDang = zuDang.gameObject.GetComponent<UIWidget>();
            PosOffsetLimit.x = zuDang.localPosition.x - widgetZuDang.width / 2f + 35f;
            PosOffsetLimit.y = zuDang.localPosition.x + widgetZuDang.width / 2f - 35f;
            PosOffsetLimit.z = zuDang.localPosition.y - widgetZuDang.height / 2f + 35f;
            PosOffsetLimit.w = zuDang.localPosition.y + widgetZuDang.height / 2f - 35f;


            // When true, OnClickJiHuo leaves ZuDang's visibility untouched.
            mInValidZhuDang = inValidZhuDang;
        }

        /// <summary>
        /// Unregisters the same eleven events the constructor registered, returns any attached
        /// particle to the pool, then lets the base class finish.
        /// </summary>
        public override void Destory()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_HIDE_JIHUO);
            mEventReceiver.UnregisterEvent(EEventName.EN_SHOW_JIHUO);
            mEventReceiver.UnregisterEvent(EEventName.EN_CLEAR_JIHUO_CD);
            mEventReceiver.UnregisterEvent(EEventName.EN_WUJIANG_DIED);
            mEventReceiver.UnregisterEvent(EEventName.EN_INPUT_BLINK_CMD);
            mEventReceiver.UnregisterEvent(EEventName.EN_INPUT_CHANGE_PIONEER);
            mEventReceiver.UnregisterEvent(EEventName.EN_USE_MINGJIANGSKILL);
            mEventReceiver.UnregisterEvent(EEventName.EN_REGIONMONSTER_DESTORY);
            mEventReceiver.UnregisterEvent(EEventName.EN_REGIONMONSTER_CREATE);
            mEventReceiver.UnregisterEvent(EEventName.EN_MONSTER_DIED);
            mEventReceiver.UnregisterEvent(EEventName.EN_JIHUO_STATE);
            mEventReceiver = null;
            mWuJiang = null;
            listMonster = null;
            listWuJiang.Clear();
            listWuJiang = null;
            // mInstance is non-null once HandleMatche has attached a pooled particle; it is handed
            // back to ParticlePoolManager and detached.
            if (mEffect.mInstance != null)
            {
                Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(mEffect.mInstance);
                mEffect.UnHandleMatche();
            }
            base.Destory();
        }

        /// <summary>
        /// Any non-null array switches every branch of this class to WuJiang mode, so listMonster
        /// is ignored from then on.
        /// </summary>
        public void SetWuJiang(WuJiang[] wujiang)
        {
            mWuJiang = wujiang;
            RefreshJiHuoTarget();
        }

        /// <summary>
        /// Maps an index into mWuJiang to its slot in listWuJiang, or -1 when the index is out of
        /// range, the entry is null, or it was left out as dead. With mWuJiang = [A dead, B, C],
        /// listWuJiang is [B, C], so index 1 returns 0.
        /// </summary>
        public int GetJiHuoIndexByWJIndex(int index)
        {
            if (mWuJiang != null && index < mWuJiang.Length && mWuJiang[index] != null)
            {
                for (int i = 0; i < listWuJiang.Count; ++i)
                    if (listWuJiang[i] == mWuJiang[index])
                        return i;
            }
            return -1;
        }
        /// <summary>
        /// Rebuilds the slot list and slot icons. It expects mWuJiang to hold at least three
        /// entries, since indices 0 to 2 are read directly.
        /// </summary>
        public void RefreshJiHuoTarget()
        {
            if (mWuJiang != null)
            {
                // The list is compacted, skipping null and dead entries, so slot i always shows
                // listWuJiang[i] and OnClickJiHuoWJ can index the list by slot name.
                listWuJiang.Clear();
                for (int i = 0; i < 3; ++i)
                {
                    if (mWuJiang[i] != null && !mWuJiang[i].IsDie)
                    {
                        listWuJiang.Add(mWuJiang[i]);
                    }
                }
                for (int i = 0; i < 3; ++i)
                {
                    // A targetable slot gets its head icon and follows the current shown state;
                    // any slot past the list or untargetable is hidden.
                    if (i < listWuJiang.Count && listWuJiang[i].mCanBeTarget)
                    {
                        Transform tran = mRoot.transform.FindChild(string.Format(mIconName, i));
                        if (tran == null)
                        {
                            Crasheye.SendScriptException("JiHuoUI_mIconName node not find", "", "");
                        }
                        UISprite sprite = tran.gameObject.GetComponent<UISprite>();
                        if (sprite == null)
                        {
                            Crasheye.SendScriptException("JiHuoUI_mIconSprite UISprite not find", "", "");
                        }
                        if (listWuJiang[i].WuJiangInfo == null)
                        {
                            Crasheye.SendScriptException("JiHuoUI WuJiangInfo not find", "", "");
                        }
                        if (listWuJiang[i].WuJiangInfo.WuJiangCfg == null)
                        {
                            Crasheye.SendScriptException("JiHuoUI WuJiangCfg not find", "", "");
                        }
                        CommonUtils.SetIcon(sprite, listWuJiang[i].WuJiangInfo.WuJiangCfg.uSmallHeadAtalsName, listWuJiang[i].WuJiangInfo.WuJiangCfg.uSmallHeadSpriteName);
                        mRoot.transform.FindChild(i.ToString()).gameObject.SetActive(mIsShowJiHuoTouXiang);
                    }
                    else
                    {
                        mRoot.transform.FindChild(i.ToString()).gameObject.SetActive(false);
                    }
                }
            }
            else
            {
                // Monster mode uses up to ten slots in listMonster order, so removing one monster
                // shifts every later monster down one slot.
                for (int i = 0; i < 10; ++i)
                {
                    if (i < listMonster.Count && listMonster[i].mCanBeTarget && listMonster[i].mActive)
                    {
                        Transform tran = mRoot.transform.FindChild(string.Format(mIconName, i));
                        if (tran == null)
                        {
                            Crasheye.SendScriptException("JiHuoUI_mIconName node not find M", "", "");
                        }
                        UISprite sprite = tran.gameObject.GetComponent<UISprite>();
                        if (sprite == null)
                        {
                            Crasheye.SendScriptException("JiHuoUI_mIconSprite UISprite not find M", "", "");
                        }
                        if(listMonster[i].Attribute == null)
                        {
                            Crasheye.SendScriptException("listMonster[i].Attribute null", "", "");
                        }
                        if (listMonster[i].Attribute.mMonsterProperty == null)
                        {
                            Crasheye.SendScriptException("JiHuoUI mMonsterProperty null", "", "");
                        }
                        CommonUtils.SetIcon(sprite, listMonster[i].Attribute.mMonsterProperty.SmallHeadIconAtlasName, listMonster[i].Attribute.mMonsterProperty.SmallHeadIconSpriteNmae);
                        mRoot.transform.FindChild(i.ToString()).gameObject.SetActive(mIsShowJiHuoTouXiang);
                    }
                    else
                    {
                        mRoot.transform.FindChild(i.ToString()).gameObject.SetActive(false);
                    }
                }
            }
        }
        /// <summary>
        /// Hides three slots in WuJiang mode, or all ten in monster mode, plus ZuDang, and clears
        /// the shown flag. It posts no event itself; its callers post Selecting false where needed.
        /// </summary>
        public void CloseJiHuoWJUI()
        {
            if (mWuJiang != null)
            {
                for (int i = 0; i < 3; ++i)
                {
                    Transform tran = mRoot.transform.FindChild(i.ToString());
                    if (tran == null)
                    {
                        Crasheye.SendScriptException("JiHuoUI_Name node not find", "", "");
                    }
                    tran.gameObject.SetActive(false);
                }
            }
            else
            {
                for (int i = 0; i < 10; ++i)
                {
                    Transform tran = mRoot.transform.FindChild(i.ToString());
                    if (tran == null)
                    {
                        Crasheye.SendScriptException("JiHuoUI_Name node not find M", "", "");
                    }
                    tran.gameObject.SetActive(false);
                }
            }
            mRoot.transform.FindChild(mZuDang).gameObject.SetActive(false);
            mIsShowJiHuoTouXiang = false;
        }
        bool mInValidZhuDang;
        /// <summary>
        /// Re-fetches the widget references and clears the CD text. The collider is enabled only
        /// when uses remain and CountTime is at or below zero, and the click is bound through
        /// UIButtonDelayMgr under the EF_JiHuoUI index to OnClickJiHuo.
        /// </summary>
        public void Refresh()
        {
            CommonUtils.VisableByRot(mRoot.gameObject, true);
            jiHuoSprite = mRoot.transform.FindChild(mIcon).gameObject.GetComponent<UISprite>();
            CommonUtils.NewBrightIcon(jiHuoSprite);
            CDLabel = mRoot.transform.FindChild(mCD).gameObject.GetComponent<UILabel>();
            CDLabel.text = "";
            mEffect = mRoot.transform.FindChild(mEffName).gameObject.GetComponent<NGUIParticle>();
            CountLabel = mRoot.transform.FindChild(mCountName).gameObject.GetComponent<UILabel>();
            // int.MaxValue is the unlimited marker set by the constructor and SetCountLimit.
            if (mCountNum == int.MaxValue)
            {
                CountLabel.gameObject.SetActive(false);
            }
            else
            {
                CountLabel.text = mCountNum.ToString();
            }
            if (mCountNum > 0 && CountTime <= 0)
            {
                mRoot.GetComponent<BoxCollider>().enabled = true;
            }
            else
            {
                mRoot.GetComponent<BoxCollider>().enabled = false;
            }
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(mBaseUI, mRoot, (int)UIButtonDelayMgr.EForceIndex.EF_JiHuoUI, OnClickJiHuo);
        }
        //设置激活UI限制
        public void SetCountLimit(bool isLimit,bool isResetCountDown = false)
        {
            mIsLimitNum = isLimit;
            if (isResetCountDown)
            {
                CountTime = 0;
            }
            if (!mIsLimitNum)
            {
                mCountNum = int.MaxValue;
                CountLabel.gameObject.SetActive(false);
                // Ready with no local countdown: replay the flash particle, brighten and enable.
                // If CountTime is above zero while TeamManager reports ready, neither branch runs
                // and the running countdown continues.
                if (CountTime <= 0 && Singleton<TeamManager>.GetSingleton().IsJiHuoReady(UNIT_TEAM.MAINPLAYER_TEAM))
                {
                    if (mEffect.mInstance != null)
                    {
                        Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(mEffect.mInstance);
                        mEffect.UnHandleMatche();
                    }
                    mEffect.HandleMatche(Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_ui_hx_shuzhijiesuan_shanguang_huangse", false, 0, false).ParticleGO, false);
                    jiHuoSprite = mRoot.transform.FindChild(mIcon).gameObject.GetComponent<UISprite>();
                    CommonUtils.NewBrightIcon(jiHuoSprite);
                    mRoot.GetComponent<BoxCollider>().enabled = true;
                }
                else if (!Singleton<TeamManager>.GetSingleton().IsJiHuoReady(UNIT_TEAM.MAINPLAYER_TEAM))
                {
                    // Not ready per TeamManager: adopt its remaining time so the local countdown
                    // matches, and block clicks.
                    CountTime = Singleton<TeamManager>.GetSingleton().JiHuoLeftTime(UNIT_TEAM.MAINPLAYER_TEAM);
                    mRoot.GetComponent<BoxCollider>().enabled = false;
                }
            }
        }
        /// <summary>
        /// Toggles the target icons. Each slot is first set to the new state, then hidden if its
        /// unit cannot be targeted. Newly shown slots restart their fade and their BK scale tweens.
        /// </summary>
        public void OnClickJiHuo(GameObject go)
        {
            if (!mJiHuoEnable)
            {
                return;
            }
            mIsShowJiHuoTouXiang = !mIsShowJiHuoTouXiang;
            if (mWuJiang != null)
            {
                for (int i = 0; i < listWuJiang.Count; ++i)
                {
                        mRoot.transform.FindChild(i.ToString()).gameObject.SetActive(mIsShowJiHuoTouXiang);

                        if (!listWuJiang[i].mCanBeTarget)
                        {
                            mRoot.transform.FindChild(i.ToString()).gameObject.SetActive(false);
                        }
                        if (mIsShowJiHuoTouXiang && listWuJiang[i].mCanBeTarget)
                        {
                            mRoot.transform.FindChild(i.ToString()).gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
                            mRoot.transform.FindChild(i.ToString()).gameObject.GetComponent<TweenAlpha>().PlayForward();

                            mRoot.transform.FindChild(string.Format(mBK, i)).gameObject.GetComponent<TweenScale>().ResetToBeginning();
                            mRoot.transform.FindChild(string.Format(mBK, i)).gameObject.GetComponent<TweenScale>().PlayForward();
                        }
                }
            }
            else
            {
                // Capped at ten because only slots "0" to "9" exist.
                for (int i = 0; i < listMonster.Count && i < 10; ++i)
                {
                    mRoot.transform.FindChild(i.ToString()).gameObject.SetActive(mIsShowJiHuoTouXiang);

                    if (!listMonster[i].mCanBeTarget || !listMonster[i].mActive)
                    {
                        mRoot.transform.FindChild(i.ToString()).gameObject.SetActive(false);
                    }
                    if (mIsShowJiHuoTouXiang && listMonster[i].mCanBeTarget && listMonster[i].mActive)
                    {
                        mRoot.transform.FindChild(i.ToString()).gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
                        mRoot.transform.FindChild(i.ToString()).gameObject.GetComponent<TweenAlpha>().PlayForward();
                        mRoot.transform.FindChild(string.Format(mBK, i)).gameObject.GetComponent<TweenScale>().ResetToBeginning();
                        mRoot.transform.FindChild(string.Format(mBK, i)).gameObject.GetComponent<TweenScale>().PlayForward();
                    }
                }
            }
            // go is the clicked button object, kept active whichever way the toggle went.
            go.SetActive(true);
            if (!mInValidZhuDang)
            {
                mRoot.transform.FindChild(mZuDang).gameObject.SetActive(mIsShowJiHuoTouXiang);
            }

            // Positions are computed right away when opening, so the icons are placed before the
            // next Update.
            if (mIsShowJiHuoTouXiang)
            {
                UpdateJiHuoPos();
            }
            // Listeners learn whether selection is now open (true) or closed (false).
            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_INPUT_JIHUO_CMD);
            evt.AddParam("Selecting", mIsShowJiHuoTouXiang);
            Singleton<EventManager>.GetSingleton().PostEvent(evt);
        }
        /// <summary>
        /// The slot node's name is parsed as the list index. Clicking "1" sends
        /// listWuJiang[1].WuJiangInfo.Index as "WJIndex" in WuJiang mode, or listMonster[1].Id as
        /// "MonsterId" in monster mode, and then closes the icons.
        /// </summary>
        public void OnClickJiHuoWJ(GameObject go)
        {
            if (mWuJiang != null)
            {
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_INPUT_JIHUO_CMD);
                evt.AddParam("WJIndex", listWuJiang[Convert.ToInt32(go.name)].WuJiangInfo.Index);
                Singleton<EventManager>.GetSingleton().PostEvent(evt);
            }
            else
            {
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_INPUT_JIHUO_CMD);
                evt.AddParam("MonsterId", listMonster[Convert.ToInt32(go.name)].Id);
                Singleton<EventManager>.GetSingleton().PostEvent(evt);
            }
            CloseJiHuoWJUI();
        }
        /// <summary>
        /// Does nothing while cooling down. Unlimited mode starts an mNoLimitCDTime countdown.
        /// Limited mode spends one use and starts a FightCfg.mJiHuoCD countdown; the last use
        /// starts none.
        /// </summary>
        public void UseCount()
        {
            if (CountTime > 0)
            {
                return;
            }
            if (mCountNum == int.MaxValue)
            {
                CountTime = mNoLimitCDTime;
                CDLabel.text = CountTime.ToString();
                mIsUpdate = true;
                CommonUtils.NewGreyIcon(jiHuoSprite);
                mRoot.GetComponent<BoxCollider>().enabled = false;
                return;
            }

            // With 1 use left the count drops to 0 with no countdown, so the button stays grey
            // with clicks blocked. With 3 left it becomes 2 and a countdown starts.
            if (mCountNum <= 1)
            {
                mCountNum = 0;
            }
            else
            {
                mCountNum--;
                CountTime = Singleton<FightCfg>.GetSingleton().mJiHuoCD;

                CDLabel.text = CountTime.ToString();         
                mIsUpdate = true;                 
            }
            CommonUtils.NewGreyIcon(jiHuoSprite);
            CountLabel.text = mCountNum.ToString();
            mRoot.GetComponent<BoxCollider>().enabled = false;
        }
        /// <summary>
        /// Ready means no countdown, at least one use, and enabled; unlimited mode always passes
        /// the count check because of int.MaxValue.
        /// </summary>
        public bool IsReady()
        {
            if(CountTime <= 0 && mCountNum >= 1 && mJiHuoEnable)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Prompt throttle that Update decrements every frame. Starting at 1 suppresses prompts
        /// during the first second.
        /// </summary>
        float mShowTiShiCD = 1;
        /// <summary>
        /// Shows at most one prompt per second. The throttle is reset before deciding which prompt
        /// applies, so a call that shows nothing still uses up the second.
        /// </summary>
        public void ShowTiShi()
        {
            if (!mJiHuoEnable)
            {
                return;
            }
            if (mShowTiShiCD <= 0)
            {
                mShowTiShiCD = 1;
            }
            else
            {
                return;
            }
            // Uses remain, or the mode is unlimited, but the countdown is running: show string
            // 101258. With zero uses, 101259 is shown instead.
            if (!mIsLimitNum || mCountNum >= 1)
            {
                if (CountTime > 0)
                {
                    Singleton<ShortPromptInDaTingSystem>.GetSingleton().PopShortPrompt(StrTable.getStr(101258));
                    return;
                }
            }
            if (mCountNum == 0)
            {
                Singleton<ShortPromptInDaTingSystem>.GetSingleton().PopShortPrompt(StrTable.getStr(101259));
            }
        }
        /// <summary>
        /// Only pauses the countdown; Update still repositions the icons and decrements the prompt
        /// throttle.
        /// </summary>
        public void EndCountDown()
        {
            mIsUpdate = false;
        }
        public void BeginCountDown()
        {
            mIsUpdate = true;
        }
        /// <summary>
        /// A slot's UI position paired with its slot index, so the index survives sorting.
        /// </summary>
        class PosInfo
        {
            public Vector3 pos;
            public int index;
        }
        /// <summary>
        /// Ten preallocated entries indexed by slot and reused on every call rather than allocated
        /// per frame.
        /// </summary>
        PosInfo[] posInfo = new PosInfo[]
        {
            new PosInfo(),
            new PosInfo(),
            new PosInfo(),
            new PosInfo(),
            new PosInfo(),
            new PosInfo(),
            new PosInfo(),
            new PosInfo(),
            new PosInfo(),
            new PosInfo(),
        };
        /// <summary>
        /// Clamp rectangle filled by the constructor from ZuDang's size.
        /// </summary>
        Vector4 PosOffsetLimit = Vector4.zero;
        /// <summary>
        /// Scratch vector reused for each projection.
        /// </summary>
        Vector3 v3 = Vector3.zero;
        /// <summary>
        /// Minimum spacing, in UI units, between horizontally adjacent icons.
        /// </summary>
        float miniDis = 100f;
        /// <summary>
        /// Lift applied after projection so icons sit above the heads.
        /// </summary>
        float upOffset = 75f;
        List<PosInfo> listPos = new List<PosInfo>();
        /// <summary>
        /// Projects each target's head point to screen, converts it to UI units centred on zero,
        /// makes it relative to mRoot and its parent, lifts it, clamps it into the ZuDang
        /// rectangle, then spreads out any icons that sit too close.
        /// </summary>
        public void UpdateJiHuoPos()
        {
            listPos.Clear();
            if (mWuJiang != null)
            {
                for (int i = 0; i < listWuJiang.Count; ++i)
                {
                    WuJiang wj = listWuJiang[i];
                    Transform model = wj.GetDynamicModel().mGameObject.transform;

                    v3.x = model.position.x;
                    v3.y = model.position.y + wj.HeadheightWorld + 0.3f;
                    v3.z = model.position.z;

                    v3 = Singleton<CameraManager>.GetSingleton().Camera.WorldToScreenPoint(v3);

                    // Scales pixels to UI units and moves the origin to the centre. With
                    // pixelWidth 1920 and activeWidth 1280, screen x 960 becomes 640 and then 0.
                    v3.x *= Singleton<UIManager>.GetSingleton().activeWidth / Singleton<CameraManager>.GetSingleton().Camera.pixelWidth;
                    v3.x -= Singleton<UIManager>.GetSingleton().activeWidth / 2f;
                    v3.y *= Singleton<UIManager>.GetSingleton().activeHeight / Singleton<CameraManager>.GetSingleton().Camera.pixelHeight;
                    v3.y -= Singleton<UIManager>.GetSingleton().activeHeight / 2f;

                    v3 = v3 - mRoot.transform.localPosition - mRoot.transform.parent.localPosition;
                    v3.y += upOffset;
                    v3.x = Mathf.Clamp(v3.x, PosOffsetLimit.x, PosOffsetLimit.y);
                    v3.y = Mathf.Clamp(v3.y, PosOffsetLimit.z, PosOffsetLimit.w);

                    posInfo[i].pos = v3;
                    posInfo[i].index = i;
                    listPos.Add(posInfo[i]);
                }
            }
            else
            {
                // Dead monsters get no position. Bosses aim at half their head height plus 0.15,
                // while other units use full head height plus 0.3.
                for (int i = 0; i < listMonster.Count && i < 10; ++i)
                {
                    if (!listMonster[i].IsDie)
                    {
                        Monster monster = listMonster[i];
                        Transform model = monster.GetDynamicModel().mGameObject.transform;

                        v3.x = model.position.x;
                        if (monster.Attribute.mMonsterProperty.IsBoss)
                        {
                            v3.y = model.position.y + monster.HeadheightWorld * 0.5f + 0.15f; 
                        }
                        else
                        {
                            v3.y = model.position.y + monster.HeadheightWorld + 0.3f;
                        }
                        v3.z = model.position.z;

                        v3 = Singleton<CameraManager>.GetSingleton().Camera.WorldToScreenPoint(v3);

                        v3.x *= Singleton<UIManager>.GetSingleton().activeWidth / Singleton<CameraManager>.GetSingleton().Camera.pixelWidth;
                        v3.x -= Singleton<UIManager>.GetSingleton().activeWidth / 2f;
                        v3.y *= Singleton<UIManager>.GetSingleton().activeHeight / Singleton<CameraManager>.GetSingleton().Camera.pixelHeight;
                        v3.y -= Singleton<UIManager>.GetSingleton().activeHeight / 2f;

                        v3 = v3 - mRoot.transform.localPosition - mRoot.transform.parent.localPosition;
                        v3.y += upOffset;
                        v3.x = Mathf.Clamp(v3.x, PosOffsetLimit.x, PosOffsetLimit.y);
                        v3.y = Mathf.Clamp(v3.y, PosOffsetLimit.z, PosOffsetLimit.w);
                        posInfo[i].pos = v3;
                        posInfo[i].index = i;
                        listPos.Add(posInfo[i]);
                    }
                }
            }

            // After sorting by x, each icon is pushed to at least miniDis from its left neighbour
            // along their offset. A at (0,0) and B at (60,0) are 60 apart, so B moves to (100,0).
            if (listPos.Count > 1)
            {

                listPos.Sort(delegate(PosInfo v1, PosInfo v2)
                    {
                        return v1.pos.x > v2.pos.x ? 1 : (v1.pos.x < v2.pos.x ? -1 : 0 );
                    });

                PosInfo[] pos = listPos.ToArray();
                for (int i = 0; i < listPos.Count - 1; ++i)
                {
                    Vector3 offset = (pos[i + 1].pos - pos[i].pos);
                    if (offset.sqrMagnitude < miniDis * miniDis)
                    {
                        offset = offset.normalized * miniDis;
                        // pos holds the same PosInfo objects, so a moved entry is the reference
                        // for the next pair and pushes cascade rightward. These pushes happen
                        // after clamping and can leave the rectangle. Two identical positions give
                        // a zero offset, which Unity normalizes to zero, so they stay stacked.
                        pos[i + 1].pos = pos[i].pos + offset;
                    }
                }

                for (int i = 0; i < pos.Length; ++i)
                {
                    mRoot.transform.FindChild(pos[i].index.ToString()).localPosition = pos[i].pos;
                }
            }
            else if (listPos.Count == 1)
            {
                // A single entry goes to slot "0" without any spacing step.
                mRoot.transform.FindChild("0").localPosition = listPos[0].pos;
            }


        }
      
        /// <summary>
        /// Order per frame: reposition open icons, tick the prompt throttle, then run the countdown
        /// only when mIsUpdate is set.
        /// </summary>
        public void Update(float fDeltaTime)
        {
            if (mIsShowJiHuoTouXiang)
            {
                UpdateJiHuoPos();
            }
            //鸡汤提示时间
            mShowTiShiCD -= fDeltaTime;

            if (!mIsUpdate)
            {
                return;
            }
            if (CountTime > 0)
            {
                // Uses unscaled time, so the countdown ignores Time.timeScale and the fDeltaTime
                // passed in.
                CountTime -= Time.unscaledDeltaTime;

                if (CountTime > 0)
                {
                    // Adding 0.9 before truncating rounds the display up for most fractions: 2.3
                    // shows 3, but 2.05 shows 2.
                    CDLabel.text = Convert.ToString((int)(CountTime + 0.9f));
                    mRoot.GetComponent<BoxCollider>().enabled = false;
                }
                else
                {
                    // Countdown finished: clear the text, brighten, let clicks through only if
                    // enabled, and replace any attached particle with a fresh flash from the pool.
                    CDLabel.text = "";               
                    CommonUtils.NewBrightIcon(jiHuoSprite);
                    mRoot.GetComponent<BoxCollider>().enabled = mJiHuoEnable;
                    if (mEffect.mInstance != null)
                    {
                        Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(mEffect.mInstance);
                        mEffect.UnHandleMatche();
                    }
                    mEffect.HandleMatche(Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_ui_hx_shuzhijiesuan_shanguang_huangse", false, 0, false).ParticleGO, false);
                }
            }

     
            // While the icons are open, slot visibility is re-synced each frame, so units that
            // stop being targetable or active are hidden without a rebuild.
            if (mJiHuoEnable && mIsShowJiHuoTouXiang)
            {

                if (mWuJiang != null && mIsShowJiHuoTouXiang)
                {
                    for (int i = 0; i < listWuJiang.Count; ++i)
                    {
                        if (listWuJiang[i].mCanBeTarget)
                        {
                            mRoot.transform.FindChild(i.ToString()).gameObject.SetActive(mIsShowJiHuoTouXiang);
                        }
                        else
                        {
                            mRoot.transform.FindChild(i.ToString()).gameObject.SetActive(false);
                        }
                    }
                }
                else if (mIsShowJiHuoTouXiang)
                {
                    for (int i = 0; i < listMonster.Count && i < 10; ++i)
                    {
                        if (!listMonster[i].mCanBeTarget || !listMonster[i].mActive)
                        {
                            mRoot.transform.FindChild(i.ToString()).gameObject.SetActive(false);
                        }
                        else
                        {
                            mRoot.transform.FindChild(i.ToString()).gameObject.SetActive(mIsShowJiHuoTouXiang);
                        }
                    }
                }
            }
        }
        EventReceiver mEventReceiver;
        /// <summary>
        /// Dispatches registered events; the return value is false in every case.
        /// </summary>
        bool OnEvent(Event evt)
        {
            switch (evt.GetName())
            {
                case EEventName.EN_HIDE_JIHUO:
                    mRoot.SetActive(false);
                    break;
                case EEventName.EN_SHOW_JIHUO:
                    // "open" defaults to true when absent. It sets both the enable flag and the
                    // collider, and the root is shown either way.
                    bool open = true;
                    if (evt.HasParam("open"))
                    {
                        open = (bool)evt.GetParam("open");
                    }
                    mRoot.SetActive(true);
                    mJiHuoEnable = open;
                    mRoot.GetComponent<BoxCollider>().enabled = open;
                    break;
                case EEventName.EN_CLEAR_JIHUO_CD:
                    break;
                case EEventName.EN_WUJIANG_DIED:
                    RefreshJiHuoTarget();
                    break;
                case EEventName.EN_INPUT_CHANGE_PIONEER:
                case EEventName.EN_INPUT_BLINK_CMD:
                case EEventName.EN_USE_MINGJIANGSKILL:
                    CloseJiHuoWJUI();
                    Event evt1 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_INPUT_JIHUO_CMD);
                    evt1.AddParam("Selecting", false);
                    Singleton<EventManager>.GetSingleton().PostEvent(evt1);
                    break;
                case EEventName.EN_REGIONMONSTER_CREATE:
                    // Only monsters that are alive, flagged mIsCanJiHuo and not on the main player
                    // team become targets.
                    Monster mm = evt.GetParam("Monster") as Monster;
                    if (!mm.IsDie && mm.Attribute.mMonsterProperty.mIsCanJiHuo && mm.mTeam != UNIT_TEAM.MAINPLAYER_TEAM)
                    {
                        listMonster.Add(mm);
                        RefreshJiHuoTarget();
                    }
                    break;
                case EEventName.EN_REGIONMONSTER_DESTORY:
                    {
                        Monster monster = evt.GetParam("Monster") as Monster;
                        if (listMonster.Contains(monster))
                        {
                            listMonster.Remove(monster);
                            RefreshJiHuoTarget();
                        }
                        break;
                    }
                // Death and region destruction both drop the monster and rebuild slots, so later
                // monsters shift down.
                case EEventName.EN_MONSTER_DIED:
                    {
                        Monster monster = evt.GetParam("DeathUnit") as Monster;
                        if (listMonster.Contains(monster))
                        {
                            listMonster.Remove(monster);
                            RefreshJiHuoTarget();
                        }
                        break;
                    }
                case EEventName.EN_JIHUO_STATE:
                    // Changes only the flag. The collider follows it at the next countdown end in
                    // Update or the next EN_SHOW_JIHUO.
                    mJiHuoEnable = (bool)evt.GetParam("State");
                    break;
            }
            return false;
        }
        //被禁用掉
        public void Grey()
        {
            //禁用激活按钮
            mRoot.GetComponent<BoxCollider>().enabled = false;
            // ZuDang's collider is disabled too, so tapping the panel cannot post the cancel
            // event.
            mRoot.transform.FindChild(mZuDang).gameObject.GetComponent<BoxCollider>().enabled = false;

            // Hides all ten slots whichever mode is active, skipping missing nodes.
            for (int i = 0; i < 10; ++i)
            {
                Transform icon = mRoot.transform.FindChild(i.ToString());
                if (icon != null)
                {
                    icon.gameObject.SetActive(false);
                }
            }

            // Leaves mJiHuoEnable, CountTime and mCountNum unchanged, so if a countdown is still
            // running, its end in Update restores the brightness and sets the collider from
            // mJiHuoEnable.
            CommonUtils.NewGreyIcon(mRoot.GetComponent<UISprite>());
            CommonUtils.NewGreyIcon(jiHuoSprite);
            CountLabel.color = Color.grey;
            CDLabel.text = "";
            CommonUtils.NewGreyIcon(CommonUtils.GetComponent<UISprite>(mRoot, "Num/Sprite"));
            
        }
    }
}
