/*
 * Drives the two backup slots of a battle HUD, where slot i shows mWuJiang[i + 3], so a non-null
 * array must hold at least five entries. The constructor caches per-slot widgets, registers for
 * battle events and sets the initial visibility. Refresh redraws portraits, cost labels, HP bars
 * and grey state, and decides whether the switch button and the rotation icon show. OnClickSwitch
 * swaps entries 3 and 4 and redraws. Update runs per frame and tracks HP. While mIsUpdate is set
 * by BeginFight or by events, it also draws energy masks and plays a ready effect when a slot's
 * switch cost becomes affordable.
 */
using UnityEngine;
using ResourceControl;
using System;

namespace PridaTec
{
    public class WuJiangBackupQueue : SubBaseUI
    {
        #region 字符串常量
        private static string mIcon = "Icon";
        private static string mFei = "Fei";
        private static string mFeiSprite = "Fei/Sprite";
        private static string mBlood = "Blood";
        private static string mMask = "Mask";
        private static string mEffName = "Effect";
        private static string mFeiCount = "XiaoHao/Num";
        private static string mSwitch = "Switch";
        private static string mRotationIcon = "0/Rotation";
        #endregion
        #region 数据
        /// <summary>
        /// The caller's array is kept by reference and only entries 3 and 4 are displayed;
        /// OnClickSwitch swaps them in place, so the caller sees the new order too.
        /// </summary>
        public WuJiang[] mWuJiang;
        #endregion
        #region 组件
        Transform[] mWuJiangTrans = new Transform[2];
        UISlider[] mUISlider = new UISlider[2];
        UISprite[] mMaskSprite = new UISprite[2];
        NGUIParticle[] mEffect = new NGUIParticle[2];
        /// <summary>
        /// True for a slot while its mask shows the slot as unaffordable; Update plays the ready
        /// effect only when a slot leaves this state, so the effect fires once per transition.
        /// </summary>
        bool[] mIsInCD = new bool[2];
        GameObject mSwitchObj;
        #endregion


        /// <summary>
        /// Gates the energy-mask part of Update; BeginFight and the EN_CAN_FIGHT, EN_MapLoadFinish,
        /// EN_Battle_Finsh and EN_STOP_ENERGY events set it.
        /// </summary>
        private bool mIsUpdate;
        public bool mIsOpen = true;
        //能否切换
        private bool mIsCanSwitch = true;
        private BattleType mBattleType;
        EventReceiver mEventReceiver;

        public WuJiangBackupQueue(BaseUI baseUI, GameObject root, WuJiang[] wj = null,BattleType battleType = BattleType.BTTYPE_NONE)
            : base(baseUI, root)
        {
            // Every event registered here is unregistered in Destory, and OnEvent receives them
            // all.
            mEventReceiver = new EventReceiver(OnEvent);

            mEventReceiver.RegisterEvent(EEventName.EN_SHOW_BACKUP);
            mEventReceiver.RegisterEvent(EEventName.EN_HIDE_BACKUP);

            mEventReceiver.RegisterEvent(EEventName.EN_SHOW_BACKUP_CHANGE);
            mEventReceiver.RegisterEvent(EEventName.EN_HIDE_BACKUP_CHANGE);

            mEventReceiver.RegisterEvent(EEventName.EN_Battle_MingJiangEnergyModify);

            mEventReceiver.RegisterEvent(EEventName.EN_CAN_FIGHT);
            mEventReceiver.RegisterEvent(EEventName.EN_MapLoadFinish);
            mEventReceiver.RegisterEvent(EEventName.EN_Battle_Pause);
            mEventReceiver.RegisterEvent(EEventName.EN_Battle_Finsh);
            mEventReceiver.RegisterEvent(EEventName.EN_STOP_ENERGY);
            mEventReceiver.RegisterEvent(EEventName.EN_WUJIANG_DIED);
            mEventReceiver.RegisterEvent(EEventName.En_ChangeWJ_Energy_Change);

            for (int i = 0; i < 2; ++i)
            {
                // Slot widgets are found under the child names "0" and "1", and these per-slot
                // arrays are sized for exactly two slots.
                mWuJiangTrans[i] = mRoot.transform.FindChild(i.ToString());
                mEffect[i] = mWuJiangTrans[i].FindChild(mEffName).gameObject.GetComponent<NGUIParticle>();
                mMaskSprite[i] = mWuJiangTrans[i].FindChild(mMask).gameObject.GetComponent<UISprite>();
                mUISlider[i] = mWuJiangTrans[i].FindChild(mBlood).gameObject.GetComponent<UISlider>();
            }
            mIsInCD[0] = false;
            mIsInCD[1] = false;
            mWuJiang = wj;
            //阵容管理器不用替换的情况
            mBattleType = battleType;
            mIsCanSwitch = (battleType == BattleType.BTTYPE_ARENA_O ? false : true);
            // The cost label shows the switch cost computed with no specific unit passed in; the
            // En_ChangeWJ_Energy_Change event recomputes it the same way.
            mRoot.transform.FindChild(mFeiCount).gameObject.GetComponent<UILabel>().text = Convert.ToString(PlayState.mainPlayer.ChangeWJEnergyConsume(null,null));
            mSwitchObj = root.transform.FindChild(mSwitch).gameObject;

            Refresh();

           // A null array, or one with both backup entries empty, hides the whole queue and clears
           // mIsOpen; the switch button is still bound below.
           if (mWuJiang == null || (mWuJiang[3] == null && mWuJiang[4] == null))
            {
                mRoot.SetActive(false);
                mIsOpen = false;
            }
            

            // 绑定时需注意，我们有时候需要隔帧开始，但不能更改激活状态，只能更改延迟触发方式
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(baseUI, mSwitchObj, 4, new UIEventListener.VoidDelegate[] { OnClickSwitch });

            if (mWuJiang == null)
            {
                return;
            }

            // The same rule recurs in Refresh and in the death handler. The button needs both
            // backups present and alive, plus mIsCanSwitch. The rotation icon follows whether
            // entry 3 is alive, and it is left as it is when entry 3 is null.
            if (mWuJiang[3] == null || mWuJiang[4] == null || mWuJiang[3].IsInDead || mWuJiang[4].IsInDead)
            {
                mSwitchObj.SetActive(false);
            }
            else
            {
                mSwitchObj.SetActive(mIsCanSwitch);
            }

            if (mWuJiang[3] != null && mWuJiang[3].IsInDead)
            {
                mRoot.transform.FindChild(mRotationIcon).gameObject.SetActive(false);
            }
            else if (mWuJiang[3] != null)
            {
                mRoot.transform.FindChild(mRotationIcon).gameObject.SetActive(true);
            }
        }
        public override void Destory()
        {
            // 事件
            mEventReceiver.UnregisterEvent(EEventName.EN_SHOW_BACKUP);
            mEventReceiver.UnregisterEvent(EEventName.EN_HIDE_BACKUP);

            mEventReceiver.UnregisterEvent(EEventName.EN_SHOW_BACKUP_CHANGE);
            mEventReceiver.UnregisterEvent(EEventName.EN_HIDE_BACKUP_CHANGE);

            mEventReceiver.UnregisterEvent(EEventName.EN_Battle_MingJiangEnergyModify);

            mEventReceiver.UnregisterEvent(EEventName.EN_CAN_FIGHT);
            mEventReceiver.UnregisterEvent(EEventName.EN_MapLoadFinish);

            mEventReceiver.UnregisterEvent(EEventName.EN_Battle_Pause);
            mEventReceiver.UnregisterEvent(EEventName.EN_Battle_Finsh);
            mEventReceiver.UnregisterEvent(EEventName.EN_STOP_ENERGY);
            mEventReceiver.UnregisterEvent(EEventName.EN_WUJIANG_DIED);
            mEventReceiver.UnregisterEvent(EEventName.En_ChangeWJ_Energy_Change);

            // 引用
            mEventReceiver = null;
            mWuJiang = null;

            // Pooled particle instances attached to the slot effects are returned to the pool and
            // detached before base cleanup.
            for (int i = 0; i < 2; ++i)
            {
                if (mEffect[i].mInstance != null)
                {
                    Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(mEffect[i].mInstance, false);
                    mEffect[i].UnHandleMatche();
                }
            }

            base.Destory();
        }

     

        //确定切换点击事件
        private void OnClickSwitch(GameObject go)
        {
            if (mWuJiang == null)
            {
                return;
            }

            // Swapping entries 3 and 4 moves the second backup into the front slot, which is the
            // one IsReady checks; Refresh then redraws both slots and the button state.
            WuJiang temp = mWuJiang[3];
            mWuJiang[3] = mWuJiang[4];
            mWuJiang[4] = temp;

            Refresh();

            GuideUI.Instance().GuideEnd(go.GetInstanceID());
        }

        public void Refresh()
        {
            if (mWuJiang == null)
            {
                return;
            }
            // offsetindex ends as the number of leading non-null backup entries. The loop stops at
            // the first null, so when entry 3 is null, entry 4 is not drawn either and both slots
            // are hidden below.
            int offsetindex = 0;
            for (int i = 0; i < (mWuJiang.Length - 3); ++i)
            {
                if(mWuJiang[i + 3] == null)
                    break;

                // 头像
                Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayIcon(mBaseUI, mWuJiangTrans[i].FindChild(mIcon).gameObject.GetComponent<UISprite>(),
                      mWuJiang[i + 3].WuJiangInfo.WuJiangCfg.uBigHeadAtalsName, mWuJiang[i + 3].WuJiangInfo.WuJiangCfg.uBigHeadSpriteName, 2);
                // 费
                Player.SkillCD skillInfo = (mWuJiang[i + 3].GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG)) as Player.SkillCD;
                // For non-negative values, the cost is rounded half up to an integer: 2.5 shows 3
                // and 2.4 shows 2.
                mWuJiangTrans[i].FindChild(mFei).gameObject.GetComponent<UILabel>().text = ((int)(skillInfo.SkillEnergyValue + 0.5f)).ToString();
                // 血条
                mWuJiangTrans[i].FindChild(mBlood).gameObject.GetComponent<UISlider>().value =
                    (float)mWuJiang[i + 3].Attribute.mCurHp / (float)mWuJiang[i + 3].Attribute.mMaxHp;
                // Dead units grey the frame, cost icon and portrait, and live ones restore them;
                // this is how swapping a live unit into a greyed slot brightens it.
                if (mWuJiang[i + 3].IsInDead)
                {
                    CommonUtils.NewGreyIcon(mWuJiangTrans[i].gameObject.GetComponent<UISprite>());
                    CommonUtils.NewGreyIcon(mWuJiangTrans[i].FindChild(mFeiSprite).gameObject.GetComponent<UISprite>());
                    CommonUtils.NewGreyIcon(mWuJiangTrans[i].FindChild(mIcon).gameObject.GetComponent<UISprite>());
                    
                }
                else
                {
                    CommonUtils.NewBrightIcon(mWuJiangTrans[i].gameObject.GetComponent<UISprite>());
                    CommonUtils.NewBrightIcon(mWuJiangTrans[i].FindChild(mFeiSprite).gameObject.GetComponent<UISprite>());
                    CommonUtils.NewBrightIcon(mWuJiangTrans[i].FindChild(mIcon).gameObject.GetComponent<UISprite>());
                }
                offsetindex = i + 1;
            }

            //多余部分
            for (int i = offsetindex; i < 2; ++i)
            {
                // Slots past the filled count are hidden by their child names through
                // VisableByRot.
                CommonUtils.VisableByRot(mRoot.transform.FindChild(i.ToString()).gameObject, false);
            }
            if (mWuJiang[3] == null || mWuJiang[4] == null || mWuJiang[3].IsInDead ||mWuJiang[4].IsInDead)
            {
                mSwitchObj.SetActive(false);
            }
            else
            {
                mSwitchObj.SetActive(mIsCanSwitch);
            }

            if (mWuJiang[3] != null && mWuJiang[3].IsInDead)
            {
                mRoot.transform.FindChild(mRotationIcon).gameObject.SetActive(false);
            }
            else if (mWuJiang[3] != null)
            {
                mRoot.transform.FindChild(mRotationIcon).gameObject.SetActive(true);
            }
        }

        //双端预判使用,down为玩家当前武将，不为null时计算武将降低档次的切换消耗
        public bool IsReady(WuJiang down = null)
        {
            if (mWuJiang == null)
            {
                return false;
            }
            // Ready means entry 3 exists, is alive, and the player's energy covers its switch cost
            // computed with down. Slot 4 is never considered.
            return mWuJiang[3] != null &&  PlayState.mainPlayer.Attribute.mCurEnergy >= PlayState.mainPlayer.ChangeWJEnergyConsume(mWuJiang[3],down) && !mWuJiang[3].IsInDead;
        }

        public bool IsEmpty()
        {
            // A null array counts as not empty; only an array whose entries 3 and 4 are both null
            // is empty.
            if (mWuJiang == null)
            {
                return false;
            }
            if (mWuJiang[3] == null && mWuJiang[4] == null)
            {
                return true;
            }
            return false;
        }

        public void BeginFight(bool begin)
        {
            mIsUpdate = begin;
        }
        public void Update(float fDeltaTime)
        {
            if (mWuJiang == null) { return; }
            // HP bars follow current HP over max HP on every call, even while mIsUpdate is false.
            for (int i = 0; i < (mWuJiang.Length- 3); ++i)
            {
                if (mWuJiang[i +3] != null)
                {
                    mUISlider[i].value = (float)mWuJiang[i + 3].Attribute.mCurHp / (float)mWuJiang[i + 3].Attribute.mMaxHp;
                }
            }
            if (!mIsUpdate)
            {
                return;
            }

            bool needResetMask = true;
            // Applies when the player cannot spend energy on dead units and the battle is one of
            // the three arena types. If a dead unit is found among the first Length - 3 entries
            // (indices 0 and 1 for a five-entry array), energy masks are not updated. In that
            // case, each live slot still marked in CD is cleared and gets the ready effect.
            if (!PlayState.mainPlayer.Attribute.mIsUseEnergyDeadWJ)
            {
                if (mBattleType == BattleType.BTTYPE_ARENA || mBattleType == BattleType.BTTYPE_ARENA_L || mBattleType == BattleType.BTTYPE_ARENA_O)
                {
                    bool hasDead = false;
                    for (int i = 0; i < (mWuJiang.Length - 3); ++i)
                    {
                        if (mWuJiang[i] != null && mWuJiang[i].IsInDead)
                        {
                            hasDead = true;
                            break;
                        }
                    }
                    if (hasDead)
                    {
                        needResetMask = false;
                        for (int i = 0; i < (mWuJiang.Length - 3); ++i)
                        {
                            if (mWuJiang[i + 3] != null && !mWuJiang[i + 3].IsInDead && mIsInCD[i])
                            {
                                mMaskSprite[i].fillAmount = 0;
                                mIsInCD[i] = false;

                                // 刷新特效
                                if (mEffect[i].mInstance != null)
                                {
                                    // The old pooled instance is returned and detached before a
                                    // new one is fetched by name and attached, so each slot holds
                                    // one effect instance at a time.
                                    Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(mEffect[i].mInstance, false);
                                    mEffect[i].UnHandleMatche();
                                }

                                mEffect[i].HandleMatche(Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_ui_hx_qiehuan_tishi", false, 0, false).ParticleGO, false);
                            }
                        }
                    }
                }
            }

            if (needResetMask)
            {
                // A live slot whose switch cost exceeds current energy gets a mask fill of one
                // minus the energy-to-cost ratio and is marked in CD. Once energy covers the cost,
                // a slot that was in CD has its mask cleared and the ready effect played. Dead
                // slots are left to the death handler.
                for (int i = 0; i < (mWuJiang.Length - 3); ++i)
                {
                    if (mWuJiang[i+3] != null && !mWuJiang[i+3].IsInDead 
                        && PlayState.mainPlayer.Attribute.mCurEnergy < PlayState.mainPlayer.ChangeWJEnergyConsume(mWuJiang[i + 3],null))
                    {
                        mMaskSprite[i].fillAmount = 1 - (PlayState.mainPlayer.Attribute.mCurEnergy / PlayState.mainPlayer.ChangeWJEnergyConsume(mWuJiang[i + 3],null));
                        if (mIsInCD[i] != true)
                            mIsInCD[i] = true;
                    }
                    else if( mWuJiang[i + 3] != null && !mWuJiang[i + 3].IsInDead && mIsInCD[i])
                    {
                        mMaskSprite[i].fillAmount = 0;
                        mIsInCD[i] = false;

                        // 刷新特效
                        if (mEffect[i].mInstance != null)
                        {
                            Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(mEffect[i].mInstance, false);
                            mEffect[i].UnHandleMatche();
                        }

                        mEffect[i].HandleMatche(Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_ui_hx_qiehuan_tishi", false, 0, false).ParticleGO, false);
                    }
                }
            }
        }

        bool OnEvent(Event evt)
        {
            switch (evt.GetName())
            {
                case EEventName.EN_SHOW_BACKUP:
                    {
                        // The index parameter is a comma-separated list of 1-based slot numbers,
                        // so "1,2" affects slots 0 and 1; numbers of 3 or more fail the length
                        // check and are skipped.
                        string[] ids = Convert.ToString(evt.GetParam("index")).Split(',');
                        foreach(var wjindex in ids)
                        {
                            int index = Convert.ToInt32(wjindex)-1;
                            if (mWuJiangTrans.Length > index && mWuJiangTrans[index] != null)
                                mWuJiangTrans[index].gameObject.SetActive(true);
                        }
                    }
                    
                    break;
                case EEventName.EN_HIDE_BACKUP:
                    {
                        string[] ids = Convert.ToString(evt.GetParam("index")).Split(',');
                        foreach (var wjindex in ids)
                        {
                            int index = Convert.ToInt32(wjindex)-1;
                            if (mWuJiangTrans.Length > index && mWuJiangTrans[index] != null)
                                mWuJiangTrans[index].gameObject.SetActive(false);
                        }
                    }
                    break;
                case EEventName.EN_SHOW_BACKUP_CHANGE:
                    // Sets the button straight from the flag; the present-and-alive checks are
                    // applied again at the next Refresh or death event.
                    mIsCanSwitch = true;
                    mSwitchObj.SetActive(mIsCanSwitch);
                    break;
                case EEventName.EN_HIDE_BACKUP_CHANGE:
                    mIsCanSwitch = false;
                    mSwitchObj.SetActive(false);
                    break;
                case EEventName.EN_WUJIANG_DIED:
                    {
                        WuJiang pDieUnit = evt.GetParam("DeathUnit") as WuJiang;
                        // Deaths of units owned by other players, and events that arrive when
                        // there is no array, are ignored.
                        if(pDieUnit == null || mWuJiang == null || pDieUnit.ParentPlayerGUID != PlayState.mainPlayer.Attribute.mGuid)
                            return true;

                        for (int i = 0;i < 2 ;++i)
                        {
                            // The dead unit is matched to a slot by server guid; that slot's mask
                            // is cleared and its widgets greyed without a full Refresh.
                            if (mWuJiang[i + 3] != null && mWuJiang[i + 3].GuidFromServer == pDieUnit.mGuidFromServer)
                            {
                                mMaskSprite[i].fillAmount = 0;
                                CommonUtils.NewGreyIcon(mWuJiangTrans[i].gameObject.GetComponent<UISprite>());
                                CommonUtils.NewGreyIcon(mWuJiangTrans[i].FindChild(mFeiSprite).gameObject.GetComponent<UISprite>());
                                CommonUtils.NewGreyIcon(mWuJiangTrans[i].FindChild(mIcon).gameObject.GetComponent<UISprite>());
                            }
                        }
                        if (mWuJiang[3] == null || mWuJiang[4] == null || mWuJiang[3].IsInDead || mWuJiang[4].IsInDead)
                        {
                            mSwitchObj.SetActive(false);
                        }
                        else
                        {
                            mSwitchObj.SetActive(mIsCanSwitch);
                        }

                        if (mWuJiang[3] != null && mWuJiang[3].IsInDead)
                        {
                            mRoot.transform.FindChild(mRotationIcon).gameObject.SetActive(false);
                        }
                        else if (mWuJiang[3] != null)
                        {
                            mRoot.transform.FindChild(mRotationIcon).gameObject.SetActive(true);
                        }
                        break;
                    }
                case EEventName.EN_Battle_MingJiangEnergyModify:
                    Refresh();
                    break;
                case EEventName.EN_CAN_FIGHT:
                    mIsUpdate = true;
                    break;
                case EEventName.EN_MapLoadFinish:
                    {
                        // In server-driven real PVP, map load does not start updates; only
                        // EN_CAN_FIGHT or BeginFight does.
                        if (GameManager.GetSingleton().IsServerRealPVP)
                            return true;

                        mIsUpdate = true;
                        break;
                    }
                case EEventName.EN_Battle_Finsh:
                    mIsUpdate = false;
                    break;
                case EEventName.EN_STOP_ENERGY:
                    {
                        // isPause must be a boxed bool; pausing stops the energy-mask updates and
                        // resuming restarts them.
                        bool isPause = (bool)evt.GetParam("isPause");
                        mIsUpdate = !isPause;
                        break;
                    }
                case EEventName.En_ChangeWJ_Energy_Change:
                    mRoot.transform.FindChild(mFeiCount).gameObject.GetComponent<UILabel>().text = Convert.ToString(PlayState.mainPlayer.ChangeWJEnergyConsume(null,null));
                    break;
            }
            // Every event, whether handled or ignored, returns true.
            return true;
        }
    }
}
