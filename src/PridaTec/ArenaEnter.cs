/*
 * Drives the arena entry screen. Open builds the 2D UI, wires the mode buttons, registers for
 * EN_Battle_ActProto and a back button on TopUI, and hides every other 2D UI. It then refreshes
 * mode availability and the daily chest. RefreshDayPrize compares ArenaProperty.mDayPrizes with
 * the player's mDayPrizeInfo to set mGet (a claimable key) and mGetting (the smallest key with no
 * record), and those two fields pick one of three chest looks. Clicking a claimable chest sends a
 * WIN_PRIZE request for mGet, and OnEvent handles the reply by refreshing the chest and showing
 * the prize. Close undoes the registrations and restores the hidden UIs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using NetProto;

namespace PridaTec
{
    public class ArenaEnter : BaseUI{
        string mUIName = "ArenaEnter";
        string mNoOpen = "NoOpen";
        /// <summary>
        /// int.MaxValue means no key was found; RefreshDayPrize sets it to a mDayPrizes key whose
        /// player record equals 2, and OnClickGetBaoXiang sends it as prize_req.
        /// </summary>
        int mGet = int.MaxValue;     // 已经达成的
        /// <summary>
        /// Smallest mDayPrizes key with no entry in the player's mDayPrizeInfo, or int.MaxValue
        /// when every key has one.
        /// </summary>
        int mGetting = int.MaxValue; // 正在达成的
        EventReceiver mEventReceiver;
        /// <summary>
        /// Particle holder under BaoXiang/Effect; its mInstance goes back to ParticlePoolManager
        /// whenever the chest leaves the claimable state and on Close.
        /// </summary>
        NGUIParticle mEffect = null;

        public override void Init()
        {
            // The receiver is created once here but registered only while the screen is open, so
            // Init must run before Open.
            mEventReceiver = new EventReceiver(OnEvent);
            mState = UIModulesState.init;
        }

        public override void UnInit()
        {
            mState = UIModulesState.unInit;
        }

        public void Open(bool beginShow=true)
        {
            // A second Open while already open is ignored, so buttons and events are not wired
            // twice.
            if (mState == UIModulesState.open)
            {
                return;
            }

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName,
                UI2DBase.DepthLevel.Level_1000,
                UI2DBase.IntractiveWhitSceneType.Default);
            // Each mode button is found by the child name formed from its eArenaMode value as an
            // integer string; all three share OnClickArenaMode, which tells them apart by that
            // name.
            UIEventListener.Get(mUI2DBase.FindChild(Convert.ToString((int)(eArenaMode.GD))).gameObject).onClick
                = OnClickArenaMode;
            UIEventListener.Get(mUI2DBase.FindChild(Convert.ToString((int)(eArenaMode.BJT))).gameObject).onClick
                = OnClickArenaMode;
            UIEventListener.Get(mUI2DBase.FindChild(Convert.ToString((int)(eArenaMode.WDPM))).gameObject).onClick
                = OnClickArenaMode;

            mGet = int.MaxValue;
            mGetting = int.MaxValue;
            mEffect = mUI2DBase.FindChild("BaoXiang").FindChild("Effect").gameObject.GetComponent<NGUIParticle>();
            mUI2DBase.Show("");
            // State must be open before RefreshDayPrize runs below, because that method returns
            // early otherwise.
            mState = UIModulesState.open;

            // Lets OnEvent receive the server reply to the chest claim; Close unregisters it.
            mEventReceiver.RegisterEvent(EEventName.EN_Battle_ActProto);

            // 返回按钮
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().RegisterBackEvent(
                OnClickClose,
                StrTable.getStr(101428),
                new List<PublicEnum.MoneyType>(){
                PublicEnum.MoneyType.MT_JJCBi,
                PublicEnum.MoneyType.MT_RedDiamond,
                PublicEnum.MoneyType.MT_BlueDiamond,
                PublicEnum.MoneyType.MT_JinBi,
            });

            // Hides every other 2D UI except this one; Close calls RestoreHideAll to bring them
            // back.
            Singleton<UIManager>.GetSingleton().HideAll(new UI2DBase[] { mUI2DBase });

            RefreshModeState();
            RefreshDayPrize();

            //临时处理引导绝对坐标问题
            if (!beginShow)
                mUI2DBase.GameObject.SetActive(false);
            OpenPost();
        }

        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                // The chest effect is returned to the pool before the UI is destroyed, but only if
                // an instance is attached.
                if (null != mEffect.mInstance)
                {
                    Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(
                        mEffect.mInstance,false);
                    mEffect.UnHandleMatche();
                }
                mUI2DBase.mActiveChangeCallback = null;
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().UnRegisterBackEvent();
                mEventReceiver.UnregisterEvent(EEventName.EN_Battle_ActProto);
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                // 防止注册的其他界面被销毁
                Singleton<UIManager>.GetSingleton().RestoreHideAll();
                mState = UIModulesState.close;

                ClosePost("");
            }
        }

        void OnClickClose(GameObject go)
        {
            Close();
        }

        void OnClickArenaMode(GameObject go)
        {
            // 任意按钮都会触发引导
            GuideUI.Instance().GuideEnd(go.GetInstanceID());

            // The names "0" and "1" come from the integer values of eArenaMode used in Open; any
            // other button name only ends the guide step above.
            if (go.name == "0")
            {
                //角斗场
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<JJCPaiMingPVPUI>().Open();
            }
            else if (go.name == "1")
            {
                // 强者之路
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaMainUI>().Open(false);
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaMainUI>().Refresh();
            }
        }

        void OnClickGetBaoXiang(GameObject go)
        {
            // 领取宝箱
            MsgActProtos msgActProtos = new MsgActProtos();
            // Claims the daily chest for the key in mGet; this handler is attached only in the
            // RefreshDayPrize branch where mGet is below int.MaxValue.
            msgActProtos.act_type = NetProto.eActType.AT_ARENA;
            msgActProtos.arena = new MsgArenaProto();
            msgActProtos.arena.sub_proto = MsgArenaProto.eSubProtoID.WIN_PRIZE;
            msgActProtos.arena.prize_req = mGet;
            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgActProto,
                msgActProtos, ENetSession.ENS_C2S);
        }

        bool OnEvent(Event evt)
        {
            if (evt.GetName() == EEventName.EN_Battle_ActProto)
            {
                // A parameter that is not a MsgActProtos becomes null through the as-cast and is
                // skipped.
                MsgActProtos msgActProtos = evt.GetParam("info") as MsgActProtos;
                if (null != msgActProtos)
                {
                    // Replies for both the regular arena and the for-fun arena are handled, as
                    // long as the sub-protocol is WIN_PRIZE.
                    if (msgActProtos.act_type == eActType.AT_ARENA_FOR_FUN ||
                        msgActProtos.act_type == eActType.AT_ARENA)
                    {
                        if (msgActProtos.arena.sub_proto ==
                            MsgArenaProto.eSubProtoID.WIN_PRIZE)
                        {
                            // Ends the guide step tied to the chest object, then recomputes mGet
                            // and mGetting so the chest shows its new state.
                            GuideUI.Instance().GuideEnd(((mUI2DBase.FindChild("BaoXiang")).gameObject).GetInstanceID());
                            RefreshDayPrize();

                            int bigAwardId;
                            // The reply's arena_prize.key is looked up in mDayPrizes to get a
                            // reward library id; if the key is absent, no dialog is shown.
                            if (Singleton<ArenaProperty>.GetSingleton().mDayPrizes.TryGetValue(msgActProtos.arena.arena_prize.key, out bigAwardId))
                            {
                                List<RewardLibrary.RewardInfo> allReward =
                                    Singleton<RewardLibrary>.GetSingleton().GetAllRewardInfo(bigAwardId);
                                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PrizeDialog>(
                                    ).Open(allReward, null, false, false, "");
                            }
                        }
                    }
                }
            }
            // Returns true for every event, whether or not it was handled.
            return true;
        }
        /// <summary>
        /// 增加宝箱可领取表现
        /// </summary>
        /// <param name="obj"></param>
        void AddBaoXiangCanGetTween(GameObject obj)
        {
            //先删除
            DeleteBaoXiangCanGetTween(obj);
            //晃动
            TweenRotation t = obj.AddComponent<TweenRotation>();
            // Rotation loops between -30 and 30 degrees on z over 3 seconds, shaped by the curve
            // below; the delete call before it keeps repeated refreshes from stacking tween
            // components.
            t.from = new Vector3(0, 0, -30);
            t.to = new Vector3(0, 0, 30);
            t.style = UITweener.Style.Loop;
            t.duration = 3.0f;
            Keyframe[] keyframes = new Keyframe[8];
            keyframes[0] = new Keyframe(0.0999422f, 0.5006788f, 0f, 0f);
            keyframes[1] = new Keyframe(0.1366948f, 0.8116739f, 0f, 0f);
            keyframes[2] = new Keyframe(0.1812834f, 0.2788923f, -0.01609325f, -0.01609325f);
            keyframes[3] = new Keyframe(0.2308297f, 0.7050059f, 0.003576279f, 0.003576279f);
            keyframes[4] = new Keyframe(0.2565241f, 0.329331f, -0.004172325f, -0.004172325f);
            keyframes[5] = new Keyframe(0.2853501f, 0.6094328f, 0.00923872f, 0.00923872f);
            keyframes[6] = new Keyframe(0.3061852f, 0.3769117f, 0.002384186f, 0.002384186f);
            keyframes[7] = new Keyframe(0.3263229f, 0.5036147f, 0.007748604f, 0.007748604f);
            t.animationCurve = new AnimationCurve(keyframes);

            // 震动
            TweenScale t2 = obj.AddComponent<TweenScale>();
            // Scale loops between full size and 0.8 over 3 seconds, shaped by its own curve.
            t2.from = Vector3.one;
            t2.to = new Vector3(0.8f, 0.8f, 0.8f);
            t2.style = UITweener.Style.Loop;
            t2.duration = 3.0f;
            keyframes = new Keyframe[7];
            keyframes[0] = new Keyframe(0f, 0.1999833f, -0.002790052f, -0.002790052f);
            keyframes[1] = new Keyframe(0.09997226f, 0.2000328f, -0.007442456f, -0.007442456f);
            keyframes[2] = new Keyframe(0.1502192f, 1.000936f, 0f, 0f);
            keyframes[3] = new Keyframe(0.2001345f, 0.001704207f, -0.0006887536f, -0.0006887536f);
            keyframes[4] = new Keyframe(0.4007437f, -0.0004186647f, 0.02478421f, 0.02478421f);
            keyframes[5] = new Keyframe(0.4501803f, 0.2000117f, -0.01902164f, -0.01902164f);
            keyframes[6] = new Keyframe(0.9999629f, 0.2001235f, 0.01851538f, 0.01851538f);
            t2.animationCurve = new AnimationCurve(keyframes);
        }
        /// <summary>
        /// 删除宝箱可领取表现
        /// </summary>
        /// <param name="obj"></param>
        void DeleteBaoXiangCanGetTween(GameObject obj)
        {
            // DestroyImmediate removes the tweens at once rather than at frame end, before
            // AddBaoXiangCanGetTween adds fresh ones.
            TweenRotation tr = obj.GetComponent<TweenRotation>();
            if (null != tr)
            {
                UnityEngine.Object.DestroyImmediate(tr);
            }
            TweenScale ts = obj.GetComponent<TweenScale>();
            if (null != ts)
            {
                UnityEngine.Object.DestroyImmediate(ts);
            }
            // Resets rotation and scale, because the removed tweens leave the chest at whatever
            // pose they last set.
            obj.transform.localRotation = Quaternion.identity;
            obj.transform.localScale = Vector3.one;
        }

        /// <summary>
        /// 刷新模式开放状态
        /// </summary>
        void RefreshModeState()
        {
            // 强者之路
            Transform qiangZheZhiLu = mUI2DBase.FindChild(Convert.ToString((int)(eArenaMode.GD)));
            // When the qiangzhezhilu opening condition fails, the GD button shows its NoOpen
            // overlay with CommonUtils.mReachConditionTiShiStr and its collider is disabled, so it
            // cannot be clicked.
            if (!CommonUtils.ReachCondition(
                    Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(
                        (int)(eOpeningConditionType.qiangzhezhilu)), true))
            {
                Transform noOpen = qiangZheZhiLu.FindChild(mNoOpen);
                noOpen.gameObject.SetActive(true);
                noOpen.FindChild("Label").gameObject.GetComponent<UILabel>().text = CommonUtils.mReachConditionTiShiStr;
                mUI2DBase.FindChild(Convert.ToString((int)(eArenaMode.GD))).gameObject.GetComponent<BoxCollider>().enabled = false;
            }
            else
            {
                mUI2DBase.FindChild(Convert.ToString((int)(eArenaMode.GD))).gameObject.GetComponent<BoxCollider>().enabled = true;
                // The player variable ArenaEnterModeOpen1 stays empty until the unlock animation
                // has played once; after that the overlay is simply hidden.
                if (string.IsNullOrEmpty(PlayState.mainPlayer.GetPlayerVaris("ArenaEnterModeOpen1")))
                {
                    // Order matters here: the CloseOpenDoor animation runs first. Its callback
                    // shows the overlay, marks the variable as played and starts the effect, and
                    // the effect's completion hides the overlay again.
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<CloseOpenDoor>().Open(() =>
                    {
                        mUI2DBase.FindChild(Convert.ToString((int)(eArenaMode.GD))).
                        FindChild(mNoOpen).gameObject.SetActive(true);
                        PlayState.mainPlayer.SetPlayerVaris("ArenaEnterModeOpen1", "played");
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PlayUIEffect>()
                            .Open("eff_ui_hx_jjc_rukou_02", 1.2f, -331.5f, 52f, () => 
                            {
                                mUI2DBase.FindChild(Convert.ToString((int)(eArenaMode.GD))).
                                    FindChild(mNoOpen).gameObject.SetActive(false);
                            });
                    });
                }
                else
                {
                    qiangZheZhiLu.FindChild(mNoOpen).gameObject.SetActive(false);
                }
            }

            // 约战
            Transform yueZhan = mUI2DBase.FindChild(Convert.ToString((int)(eArenaMode.BJT)));
            // Same availability check as above, using the biaojuetai condition for the BJT button.
            if (!CommonUtils.ReachCondition(
                    Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(
                        (int)(eOpeningConditionType.biaojuetai)), true))
            {
                Transform noOpen = yueZhan.FindChild(mNoOpen);
                noOpen.gameObject.SetActive(true);
                noOpen.FindChild("Label").gameObject.GetComponent<UILabel>().text = CommonUtils.mReachConditionTiShiStr;
                mUI2DBase.FindChild(Convert.ToString((int)(eArenaMode.BJT))).gameObject.GetComponent<BoxCollider>().enabled = false;
            }
            else
            {
                mUI2DBase.FindChild(Convert.ToString((int)(eArenaMode.BJT))).gameObject.GetComponent<BoxCollider>().enabled = true;
                if (string.IsNullOrEmpty(PlayState.mainPlayer.GetPlayerVaris("ArenaEnterModeOpen2")))
                {
                    // Unlike the GD branch, the variable is set at once and the effect plays
                    // without the door animation, at x 0 instead of -331.5.
                    PlayState.mainPlayer.SetPlayerVaris("ArenaEnterModeOpen2", "played");
                    mUI2DBase.FindChild(Convert.ToString((int)(eArenaMode.BJT))).
                            FindChild(mNoOpen).gameObject.SetActive(true);
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PlayUIEffect>()
                        .Open("eff_ui_hx_jjc_rukou_02", 1.2f, 0, 52f, () =>
                        {
                            mUI2DBase.FindChild(Convert.ToString((int)(eArenaMode.BJT))).
                            FindChild(mNoOpen).gameObject.SetActive(false);
                        });
                }
                else
                {
                    yueZhan.FindChild(mNoOpen).gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// 是否有可领取的日奖励
        /// </summary>
        public static bool IsCanGetPrize()
        {
            // Same scan as RefreshDayPrize but on locals, so it needs no open screen; the result
            // is true when any mDayPrizes key has a player record equal to 2.
            int get = int.MaxValue;     // 已经达成的
            int getting = int.MaxValue; // 正在达成的
            foreach (KeyValuePair<int, int> kvp in Singleton<ArenaProperty>.GetSingleton().mDayPrizes)
            {
                if (PlayState.mainPlayer.mCompleteMember.mArenaInfo.mDayPrizeInfo.ContainsKey(kvp.Key))
                {
                    if (PlayState.mainPlayer.mCompleteMember.mArenaInfo.mDayPrizeInfo[kvp.Key] == 2 &&
                        PlayState.mainPlayer.mCompleteMember.mArenaInfo.mDayPrizeInfo[kvp.Key] <= get)
                    {
                        get = kvp.Key;
                    }
                }
                else
                {
                    if (kvp.Key <= getting)
                    {
                        getting = kvp.Key;
                    }
                }
            }
            if (get < int.MaxValue)
            {
                return true;
            }
            return false;
        }

        void RefreshDayPrize()
        {
            // Reads children of mUI2DBase, so it returns early unless the screen is open.
            if (mState != UIModulesState.open)
            {
                return;
            }

            Transform baoXiang = mUI2DBase.FindChild("BaoXiang");
            mGet = int.MaxValue;     // 已经达成的
            mGetting = int.MaxValue; // 正在达成的
            foreach (KeyValuePair<int, int> kvp in Singleton<ArenaProperty>.GetSingleton().mDayPrizes)
            {
                // A key with a player record is claimable when that record is 2; a key without a
                // record counts toward mGetting, which ends as the smallest such key. Example:
                // keys 5, 10 and 20 with records {5:2} give mGet 5 and mGetting 10.
                if (PlayState.mainPlayer.mCompleteMember.mArenaInfo.mDayPrizeInfo.ContainsKey(kvp.Key))
                {
                    if (PlayState.mainPlayer.mCompleteMember.mArenaInfo.mDayPrizeInfo[kvp.Key] == 2 &&
                        PlayState.mainPlayer.mCompleteMember.mArenaInfo.mDayPrizeInfo[kvp.Key] <= mGet)
                    {
                        mGet = kvp.Key;
                    }
                }
                else
                {
                    if (kvp.Key <= mGetting)
                    {
                        mGetting = kvp.Key;
                    }
                }
            }
            // 显示文字
            if (mGetting == 1 || (mGet == int.MaxValue && mGetting == int.MaxValue))
            {
                // Text 101277 is used when the next unreached key is 1 or when every key already
                // has a record; otherwise 101278 is used.
                mUI2DBase.FindChild("Info").gameObject.GetComponent<UILabel>().text = 
                    StrTable.getStr(101277);
            }
            else
            {
                mUI2DBase.FindChild("Info").gameObject.GetComponent<UILabel>().text =
                   StrTable.getStr(101278);
            }

            // Three chest states follow. With no key left, the chest is disabled with no effect or
            // tween. With a claimable key, it is clickable with a particle effect and a shake.
            // With only unreached keys, it is disabled and shows a countdown label.
            if (mGet == int.MaxValue && mGetting == int.MaxValue)
            {
                // 挑战任务>=20次
                baoXiang.gameObject.GetComponent<BoxCollider>().enabled = false;
                CommonUtils.SetIcon(baoXiang.gameObject.GetComponent<UISprite>(),
                    "JiChuTuBiao5", "JJC_baoxiang3");

                if (null != mEffect.mInstance)
                {
                    Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(
                        mEffect.mInstance,false);
                    mEffect.UnHandleMatche();
                }

                baoXiang.FindChild("Label").gameObject.GetComponent<UILabel>().text =
                    StrTable.getStr(101279);

                DeleteBaoXiangCanGetTween(baoXiang.gameObject);
            }
            else if (mGet < int.MaxValue)
            {
                // 完成指定次数
                baoXiang.gameObject.GetComponent<BoxCollider>().enabled = true;
                // 领取宝箱点击
                UIEventListener.Get(baoXiang.gameObject).onClick = OnClickGetBaoXiang;

                CommonUtils.SetIcon(baoXiang.gameObject.GetComponent<UISprite>(),
                    "JiChuTuBiao3", "JJC_baoxiang2");

                if (null != mEffect.mInstance)
                {

                    Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(
                        mEffect.mInstance,false);
                    mEffect.UnHandleMatche();
                }
                // Any previous effect instance is returned first, so only one pooled particle is
                // attached at a time.
                mEffect.HandleMatche(Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_ui_hx_guanka_baoxiang", false, 0,false).ParticleGO, false);

                baoXiang.FindChild("Label").gameObject.GetComponent<UILabel>().text = "";

                // 增加摇动表现
                AddBaoXiangCanGetTween(baoXiang.gameObject);
            }
            else
            {
                // 还没完成对应挑战次数
                baoXiang.gameObject.GetComponent<BoxCollider>().enabled = false;
                CommonUtils.SetIcon(baoXiang.gameObject.GetComponent<UISprite>(),
                    "JiChuTuBiao3", "JJC_baoxiang1");

                if (null != mEffect.mInstance)
                {
                    Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(
                        mEffect.mInstance,false);
                    mEffect.UnHandleMatche();
                }

                // The remaining count is mGetting minus today's wins, also minus today's for-fun
                // wins when mIsLeisureInDayPrize is set. Example: mGetting 5, mTodayWinCount 3 and
                // mTodayWinCountFun 1 give 1 with the flag set and 2 with it clear.
                baoXiang.FindChild("Label").gameObject.GetComponent<UILabel>().text =
                    String.Format(StrTable.getStr(101280),
                    (mGetting - PlayState.mainPlayer.mCompleteMember.mArenaInfo.mTodayWinCount -
                    (Singleton<ArenaProperty>.GetSingleton().mIsLeisureInDayPrize
                        ? PlayState.mainPlayer.mCompleteMember.mArenaInfo.mTodayWinCountFun
                        : 0)));
               
                DeleteBaoXiangCanGetTween(baoXiang.gameObject);
            }
        }
    }
}
