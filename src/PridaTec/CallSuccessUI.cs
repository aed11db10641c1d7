/*
 * Plays the result of a card draw: each card is shown in turn with a flip animation, a
 * PinZhi-based sound and particles, hero details, skill icons and a progress bar of owned cards
 * against the star-up cost. Open takes the card list, caches FightCfg factors and the main
 * commander's attack and magic, finds the type-1 entry, and starts the ShowCard coroutine for card
 * 0. GoOnOnCllck stops the running coroutine and starts ShowCard for the next index, or calls
 * Close after the last card. Per-opening state lives in NonPersistenLogicMember, which is created
 * in Open and cleared in Close; Update, ShowCard and the press handlers all read its wjinfo and
 * pinzhikuang. The skill and job press handlers share IsOnPress and timesOnPress with Update to
 * tell a short tap from a held press.
 */
using NetProto;
using ResourceControl;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PridaTec
{
    /// <summary>
    /// A BaseUI module whose lifecycle is tracked in mState: Init sets init, Open sets open, Close
    /// sets close and UnInit sets unInit. Open and Close do their work only on the matching state,
    /// so repeated calls do nothing.
    /// </summary>
    internal class CallSuccessUI : BaseUI
    {
        public CallSuccessUI()
        {
        }

        /// <summary>
        /// Builds the objects that live across openings. State becomes init, and Open's guard
        /// rejects only the open state, so the first Open goes through.
        /// </summary>
        public override void Init()
        {
            this.mPersistenLogicMember = new CallSuccessUI.PersistenLogicMember();
            this.mEventReceiver = new EventReceiver(new LogicEventHandler(this.OnEvent));
            this.RegistPersistenEvent();
            this.mState = UIModulesState.init;
        }

        /// <summary>
        /// Drops the event receiver and marks the module unInit. It does not call Close, so a panel
        /// that is still open should be closed before this runs.
        /// </summary>
        public override void UnInit()
        {
            this.UnRegistPersistenEvent();
            this.mEventReceiver = null;
            this.mState = UIModulesState.unInit;
        }

        /// <summary>
        /// Expects a non-empty list, because card[0] is shown at once and an empty list throws
        /// there. Cards are shown in list order. The index of the current card is kept in goonnum,
        /// which starts at 0.
        /// </summary>
        public void Open(List<CCMsgCardInfo> card)
        {
            if (this.mState == UIModulesState.open)
            {
                return;
            }
            this.AudioControl = 0;
            this.mNonPersistenLogicMember = new CallSuccessUI.NonPersistenLogicMember();
            // The panel is created at depth 1900 and every other 2D UI is hidden. Close undoes
            // this with RestoreHideAll after destroying the panel.
            this.mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(this.mUIname, UI2DBase.DepthLevel.Level_1900, UI2DBase.IntractiveWhitSceneType.Default);
            Singleton<UIManager>.GetSingleton().HideAll(new UI2DBase[]
            {
                this.mUI2DBase
            });
            this.mUI2DBase.Show(string.Empty);
            // The state must be open before ShowCard starts, because each stage of the coroutine
            // runs only while mState is open. RegistUpdate makes Update run every frame from now
            // until Close.
            this.mState = UIModulesState.open;
            this.RegistUpdate();
            this.mNonPersistenLogicMember.cardid = card;
            // The right-hand detail panel stays hidden until ShowCard reaches its reveal stage.
            CommonUtils.GetComponent<UnityEngine.Transform>(this.mUI2DBase, this.mRight).gameObject.SetActive(false);
            // The hero slot starts with the card-back art. GoOnOnCllck sets the same texture again
            // before each following card.
            Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayTexture(this, CommonUtils.GetComponent<UITexture>(this.mUI2DBase, this.mHeroTexture), "KP_kabei", "KP_TY_Alpha", 1, null);
            this.RegistNonPersistenEvent();
            // Update reads pinzhikuang every frame, so it must be set during Open. It holds the
            // same object that ShowCard looks up again by path.
            this.mNonPersistenLogicMember.pinzhikuang = CommonUtils.GetGameObject(this.mUI2DBase, this.mPingzhikuang);
            this.mNonPersistenLogicMember.mQiYuan = CommonUtils.GetGameObject(this.mUI2DBase, this.mQiYuan);
            // FightCfg factors are cached on the instance. SkillTypeOnClick uses heroattack and
            // mAddMagicByLingWu as the per-point multipliers in its damage formula.
            this.heroattack = Singleton<FightCfg>.GetSingleton().mAddAttackPowerByManLi;
            this.defensePenetrate = Singleton<FightCfg>.GetSingleton().mAddDefensePenetrateByManLi;
            this.mAddMagicByLingWu = Singleton<FightCfg>.GetSingleton().mAddMagicByLingWu;
            this.mAddMagicPenetrateByLingWu = Singleton<FightCfg>.GetSingleton().mAddMagicPenetrateByLingWu;
            this.mAddHPByJianRen = Singleton<FightCfg>.GetSingleton().mAddHPByJianRen;
            this.mAddDefenseOrMagicDefByJianRen = Singleton<FightCfg>.GetSingleton().mAddDefenseOrMagicDefByJianRen;
            this.mAddCritDamageByMinRui = Singleton<FightCfg>.GetSingleton().mAddCritDamageByMinRui;
            this.mAddDodgeRatioByMinRui = Singleton<FightCfg>.GetSingleton().mAddDodgeRatioByMinRui;
            // The main commander's attack and magic are computed once per opening. Without a
            // commander both are 0, so the commander term of the damage formula drops out and only
            // the attribute-times-cost term remains.
            KengWeiInfo kengWeiInfoByJob = PlayState.mainPlayer.GetKengWeiInfoByJob(eFormationJob.EFJ_MainCommander);
            if (kengWeiInfoByJob != null)
            {
                this.mNonPersistenLogicMember.attack = KengWei.CalculateAttackPower(kengWeiInfoByJob, (int)kengWeiInfoByJob.mJinJieLevel, false);
                this.mNonPersistenLogicMember.magic = KengWei.CalculateMagicPower(kengWeiInfoByJob, (int)kengWeiInfoByJob.mJinJieLevel, false);
            }
            else
            {
                this.mNonPersistenLogicMember.attack = 0f;
                this.mNonPersistenLogicMember.magic = 0f;
            }
            // Takes the first entry with type 1. Its hero ID and count are stored, and
            // QiYuanHeroID stays -1 when the list has no such entry.
            for (int i = 0; i < card.Count; i++)
            {
                if (card[i].type == 1)
                {
                    this.mNonPersistenLogicMember.QiYuanHeroID = card[i].WuJiangID;
                    this.mNonPersistenLogicMember.QiYuanHeroNum = (int)card[i].Count;
                    break;
                }
            }
            // Looks for an entry of the same hero that is not type 1 and stores its count.
            // ShowCard subtracts this as well when it shows the starting count of the type-1 card.
            // Example: [{id 7, type 0, count 3}, {id 7, type 1, count 2}] gives QiYuanHeroID 7,
            // QiYuanHeroNum 2 and BrothQiYuanIDNum 3.
            for (int j = 0; j < card.Count; j++)
            {
                if (this.mNonPersistenLogicMember.QiYuanHeroID == card[j].WuJiangID && card[j].type != 1)
                {
                    this.mNonPersistenLogicMember.BrothQiYuanIDNum = (int)card[j].Count;
                    break;
                }
            }
            // The coroutine runs on the GameManager singleton rather than on this panel. The
            // handle is kept so that GoOnOnCllck and Destory can stop it.
            this.mNonPersistenLogicMember.mRefresh = GameManager.GetSingleton().StartCoroutine(this.ShowCard(card[0], true));
            // Shows how many cards remain after the current one: 3 cards shows "2". The label is
            // hidden when the count is 0, for example with a single card.
            CommonUtils.GetComponent<UILabel>(this.mUI2DBase, this.mNewCardNum).text = (card.Count - 1).ToString();
            if (card.Count - 1 == 0)
            {
                CommonUtils.GetComponent<UILabel>(this.mUI2DBase, this.mNewCardNum).gameObject.SetActive(false);
            }
            else
            {
                CommonUtils.GetComponent<UILabel>(this.mUI2DBase, this.mNewCardNum).gameObject.SetActive(true);
            }
            // GoOnOnCllck is wired to the continue button through UIButtonDelayMgr, and the
            // returned binding is tied to this module.
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetComponent<UISprite>(this.mUI2DBase, this.mGoOnButton).gameObject, 9, new UIEventListener.VoidDelegate[]
            {
                new UIEventListener.VoidDelegate(this.GoOnOnCllck)
            }, null, null, false);
            this.OpenPost();
        }

        /// <summary>
        /// Only Purple and Golden have up and down particles. Any other PinZhi returns without
        /// creating anything. DeleteParticle removes both in either case.
        /// </summary>
        private void CreatParticle(PinZhi mpinzhi)
        {
            if (mpinzhi == PinZhi.Purple)
            {
                CommonUtils.GetComponent<NGUIParticle>(this.mUI2DBase, this.mParticleUp).HandleCreate(this.mPurleParticleUp);
                CommonUtils.GetComponent<NGUIParticle>(this.mUI2DBase, this.mParticleDown).HandleCreate(this.mPurleParticleDown);
                return;
            }
            if (mpinzhi != PinZhi.Golden)
            {
                return;
            }
            CommonUtils.GetComponent<NGUIParticle>(this.mUI2DBase, this.mParticleUp).HandleCreate(this.mGoldParticleUp);
            CommonUtils.GetComponent<NGUIParticle>(this.mUI2DBase, this.mParticleDown).HandleCreate(this.mGoldParticleDown);
        }

        private void DeleteParticle()
        {
            CommonUtils.GetComponent<NGUIParticle>(this.mUI2DBase, this.mParticleUp).HandleDelete();
            CommonUtils.GetComponent<NGUIParticle>(this.mUI2DBase, this.mParticleDown).HandleDelete();
        }

        /// <summary>
        /// Shows one card in timed stages, using WaitForSecondsRealtime so that time scale does not
        /// affect it. The stages are: play sound, flip the card to its face, spawn particles, show
        /// the new-hero popup if needed, reveal the details, and grow the progress bar by the card
        /// count. isfirst selects the longer entrance, in which the frame rises from below and
        /// slides left. Later cards flip in place at the left-hand position.
        /// </summary>
        private System.Collections.IEnumerator ShowCard(CCMsgCardInfo info, bool isfirst)
        {
            // isover, NewHeroCardControl and SetDown are per-card flags, so they are cleared at
            // the start of every card.
            float time = 0f;
            this.isover = false;
            this.NewHeroCardControl = false;
            this.SetDown = false;
            int cardnum = info.Count;
            // Expects the player to own this hero already. wjinfo is used with no null check, and
            // it is also published for Update and the press handlers.
            WuJiangInfo wjinfo = PlayState.mainPlayer.GetWuJiangDataByID((int)info.WuJiangID);
            this.mNonPersistenLogicMember.wjinfo = wjinfo;
            // Gets the star-up card cost at the current star level. When that cost is 0, it falls
            // back to the cost of the star below, so the bar still has a target. cardneed later
            // divides the count and sets the bar step.
            int cardneed = Singleton<HeroStarCfgMgr>.GetSingleton().GetHeroStarUpCfg((int)wjinfo.WuJiangCfg.mPinZhi, wjinfo.Stars).hCardConsume;
            if (cardneed == 0)
            {
                cardneed = Singleton<HeroStarCfgMgr>.GetSingleton().GetHeroStarUpCfg((int)wjinfo.WuJiangCfg.mPinZhi, wjinfo.Stars - 1).hCardConsume;
            }
            // Plays a different UI sound for Golden, Purple and Green, and another for every other
            // PinZhi. Only Golden and Purple also vibrate the device.
            if (wjinfo.WuJiangCfg.mPinZhi == PinZhi.Golden)
            {
                Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_027", UISoundManager.UISoundType._force, 0f);
                Handheld.Vibrate();
            }
            else if (wjinfo.WuJiangCfg.mPinZhi == PinZhi.Purple)
            {
                Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_026", UISoundManager.UISoundType._force, 0f);
                Handheld.Vibrate();
            }
            else if (wjinfo.WuJiangCfg.mPinZhi == PinZhi.Green)
            {
                Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_025", UISoundManager.UISoundType._force, 0f);
            }
            else
            {
                Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_065", UISoundManager.UISoundType._force, 0f);
            }
            GameObject pinzhikuang = CommonUtils.GetGameObject(this.mUI2DBase, this.mPingzhikuang);
            // The card is reset to its back while the animation runs. The QiYuan mark, the detail
            // panel, the continue button and the job description are hidden, so the player cannot
            // continue mid-flip.
            if (base.mState == UIModulesState.open)
            {
                this.mNonPersistenLogicMember.mQiYuan.SetActive(false);
                CommonUtils.GetComponent<UnityEngine.Transform>(this.mUI2DBase, this.mRight).gameObject.SetActive(false);
                CommonUtils.GetComponent<UnityEngine.Transform>(this.mUI2DBase, this.mGoOnButton).gameObject.SetActive(false);
                CommonUtils.GetComponent<UnityEngine.Transform>(this.mUI2DBase, this.mZhiYeDes).gameObject.SetActive(false);
                GameObject kbs = CommonUtils.GetGameObject(this.mUI2DBase, this.mPinzhiKuangKb);
                UITexture tex = pinzhikuang.GetComponent<UITexture>();
                UITexture hero = CommonUtils.GetComponent<UITexture>(this.mUI2DBase, this.mHeroTexture);
                UITexture cardBackTex = kbs.GetComponent<UITexture>();
                kbs.SetActive(true);
                // The frame and back use the same textures that GetPinZhiKuang and GetPB return
                // for White. Every card therefore starts from the same back before its own quality
                // is revealed.
                Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayTexture(this, tex, "CYX_KPK_05", "CYX_KPK_TY_Alpha", 0, null);
                Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayTexture(this, cardBackTex, "KB_05", "KB_TY_Alpha", 0, null);
                CommonUtils.GetComponent<UILabel>(this.mUI2DBase, this.nNums).gameObject.SetActive(false);
                if (isfirst)
                {
                    // Entrance tweens: the frame rises from y -500 to 0 in 0.2 s and grows from
                    // half size to full size in 0.4 s. Both run on the same eased curve.
                    TweenPosition positionarriveswhite = pinzhikuang.AddComponent<TweenPosition>();
                    positionarriveswhite.from = new Vector3(0f, -500f, 0f);
                    positionarriveswhite.to = new Vector3(0f, 0f, 0f);
                    positionarriveswhite.style = UITweener.Style.Once;
                    positionarriveswhite.duration = 0.2f;
                    Keyframe[] riseKeys = new Keyframe[]
                    {
                        new Keyframe(0f, 0f, 1.199967f, 1.199967f),
                        new Keyframe(1f, 1f, -1.154166f, -1.154166f)
                    };
                    positionarriveswhite.animationCurve = new AnimationCurve(riseKeys);
                    TweenScale whiteshake = pinzhikuang.AddComponent<TweenScale>();
                    whiteshake.from = new Vector3(0.5f, 0.5f, 1f);
                    whiteshake.to = new Vector3(1f, 1f, 1f);
                    whiteshake.style = UITweener.Style.Once;
                    whiteshake.duration = 0.4f;
                    Keyframe[] shakeKeys = new Keyframe[]
                    {
                        new Keyframe(0f, 0f, 1.199967f, 1.199967f),
                        new Keyframe(1f, 1f, -1.154166f, -1.154166f)
                    };
                    whiteshake.animationCurve = new AnimationCurve(shakeKeys);
                    // Both branches wait 0.6 s in total, which matches the 0.4 s scale tween. For
                    // Golden and Purple the burst particles are centred and created after 0.2 s,
                    // then 0.4 s more passes.
                    if (wjinfo.WuJiangCfg.mPinZhi == PinZhi.Golden || wjinfo.WuJiangCfg.mPinZhi == PinZhi.Purple)
                    {
                        CommonUtils.GetComponent<NGUIParticle>(this.mUI2DBase, this.mParticleUp).transform.localPosition = new Vector3(0f, 0f, 0f);
                        CommonUtils.GetComponent<NGUIParticle>(this.mUI2DBase, this.mParticleDown).transform.localPosition = new Vector3(0f, 0f, 0f);
                        yield return new WaitForSecondsRealtime(0.2f);
                        this.CreatParticle(wjinfo.WuJiangCfg.mPinZhi);
                        yield return new WaitForSecondsRealtime(0.4f);
                    }
                    else
                    {
                        yield return new WaitForSecondsRealtime(0.6f);
                    }
                    // The entrance tweens are destroyed before new ones are added. Later cleanup
                    // finds tweens with GetComponent, which returns only one per type, so only one
                    // TweenPosition may be on the frame at a time.
                    UnityEngine.Object.DestroyImmediate(pinzhikuang.GetComponent<TweenPosition>());
                    UnityEngine.Object.DestroyImmediate(pinzhikuang.GetComponent<TweenScale>());
                    // Flip stage: the frame turns from y 180 to 0 in 0.2 s while sliding to x -235
                    // in 0.5 s. Both use a flat-tangent curve.
                    TweenRotation whiteheand = pinzhikuang.AddComponent<TweenRotation>();
                    whiteheand.from = new Vector3(0f, 180f, 0f);
                    whiteheand.to = new Vector3(0f, 0f, 0f);
                    whiteheand.style = UITweener.Style.Once;
                    whiteheand.duration = 0.2f;
                    TweenPosition positionwhite = pinzhikuang.AddComponent<TweenPosition>();
                    positionwhite.from = new Vector3(0f, 0f, 0f);
                    positionwhite.to = new Vector3(-235f, 0f, 0f);
                    positionwhite.style = UITweener.Style.Once;
                    positionwhite.duration = 0.5f;
                    Keyframe[] flipKeys = new Keyframe[]
                    {
                        new Keyframe(0f, 0f, 0f, 0f),
                        new Keyframe(1f, 1f, 0f, 0f)
                    };
                    positionwhite.animationCurve = new AnimationCurve(flipKeys);
                    whiteheand.animationCurve = new AnimationCurve(flipKeys);
                    // When the localRotation.y condition holds, the face is swapped in. The back
                    // is hidden, the frame gets its PinZhi texture, the hero art is loaded, and
                    // the count label shows this card's count.
                    if (Mathf.Abs(pinzhikuang.transform.localRotation.y) <= 100f)
                    {
                        CommonUtils.GetComponent<UILabel>(this.mUI2DBase, this.nNums).gameObject.SetActive(true);
                        kbs.SetActive(false);
                        Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayTexture(this, tex, CallSuccessUI.GetPinZhiKuang(wjinfo.WuJiangCfg.mPinZhi), "CYX_KPK_TY_Alpha", 0, null);
                        Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayTexture(this, hero, CallSuccessUI.GetKP(wjinfo.WuJiangCfg.uId), "KP_TY_Alpha", 0, null);
                        CommonUtils.GetComponent<UILabel>(this.mUI2DBase, this.nNums).text = cardnum.ToString();
                    }
                    // After 0.3 s the PinZhi-specific frame particles are created and centred. The
                    // second one is scaled to 310 so that it covers the card.
                    yield return new WaitForSecondsRealtime(0.3f);
                    CommonUtils.GetComponent<NGUIParticle>(this.mUI2DBase, this.mParticlKB1).HandleCreate(CallSuccessUI.GetParticl1(wjinfo.WuJiangCfg.mPinZhi));
                    CommonUtils.GetComponent<NGUIParticle>(this.mUI2DBase, this.mParticleKB2).HandleCreate(CallSuccessUI.GetParticl2(wjinfo.WuJiangCfg.mPinZhi));
                    CommonUtils.GetComponent<NGUIParticle>(this.mUI2DBase, this.mParticlKB1).mInstance.transform.localPosition = new Vector3(0f, 0f, 0f);
                    CommonUtils.GetComponent<NGUIParticle>(this.mUI2DBase, this.mParticleKB2).mInstance.transform.localPosition = new Vector3(0f, 0f, 0f);
                    CommonUtils.GetComponent<NGUIParticle>(this.mUI2DBase, this.mParticleKB2).mInstance.transform.localScale = new Vector3(310f, 310f, 1f);
                    // NewHeroId is a static list, and this class only reads it. A hero whose uId
                    // is in the list gets the GetNewHeroUI popup for this card.
                    bool judgenew = false;
                    for (int i = 0; i < CallSuccessUI.NewHeroId.Count; i++)
                    {
                        if (CallSuccessUI.NewHeroId[i] == (int)wjinfo.WuJiangCfg.uId)
                        {
                            judgenew = true;
                            break;
                        }
                    }
                    // While the popup is open, the continue button's collider is disabled.
                    // WaitUntil(IsOpen) waits until the popup is closed. NewHeroCardControl then
                    // records that this card already showed the popup.
                    if (Mathf.Abs(pinzhikuang.transform.localRotation.y) <= 20f & judgenew)
                    {
                        this.mUI2DBase.GetComponent<BoxCollider>(this.mUI2DBase.GameObject.transform, this.mGoOnButton).enabled = false;
                        yield return new WaitForSecondsRealtime(0.1f);
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<GetNewHeroUI>().Open(wjinfo.WuJiangCfg, UI2DBase.DepthLevel.Level_1900);
                        yield return new WaitUntil(new Func<bool>(this.IsOpen));
                        this.NewHeroCardControl = true;
                        this.mUI2DBase.GetComponent<BoxCollider>(this.mUI2DBase.GameObject.transform, this.mGoOnButton).enabled = true;
                    }
                    // For Golden and Purple the first card's sequence adds up to 0.2 + 0.4 + 0.3 +
                    // 0.2 = 1.1 s, plus any time spent on the popup. After that the flip tweens
                    // are removed.
                    yield return new WaitForSecondsRealtime(0.2f);
                    UnityEngine.Object.DestroyImmediate(pinzhikuang.GetComponent<TweenPosition>());
                    UnityEngine.Object.DestroyImmediate(pinzhikuang.GetComponent<TweenRotation>());
                }
                else
                {
                    // Later cards skip the entrance. The frame is already at x -235, so the burst
                    // particles are placed there and created before a single 0.5 s flip.
                    CommonUtils.GetComponent<UILabel>(this.mUI2DBase, this.nNums).gameObject.SetActive(false);
                    CommonUtils.GetComponent<UISprite>(this.mUI2DBase, this.mZhiYeDes).gameObject.SetActive(false);
                    if (wjinfo.WuJiangCfg.mPinZhi == PinZhi.Golden || wjinfo.WuJiangCfg.mPinZhi == PinZhi.Purple)
                    {
                        CommonUtils.GetComponent<NGUIParticle>(this.mUI2DBase, this.mParticleUp).transform.localPosition = new Vector3(-235f, 0f, 0f);
                        CommonUtils.GetComponent<NGUIParticle>(this.mUI2DBase, this.mParticleDown).transform.localPosition = new Vector3(-235f, 0f, 0f);
                        this.CreatParticle(wjinfo.WuJiangCfg.mPinZhi);
                        yield return new WaitForSecondsRealtime(0.2f);
                    }
                    TweenRotation headhind = pinzhikuang.AddComponent<TweenRotation>();
                    headhind.from = new Vector3(0f, 180f, 0f);
                    headhind.to = new Vector3(0f, 0f, 0f);
                    headhind.style = UITweener.Style.Once;
                    headhind.duration = 0.5f;
                    Keyframe[] flipKeys = new Keyframe[]
                    {
                        new Keyframe(0f, 0f, 0f, 0f),
                        new Keyframe(1f, 1f, 0f, 0f)
                    };
                    headhind.animationCurve = new AnimationCurve(flipKeys);
                    yield return new WaitForSecondsRealtime(0.2f);
                    // The back-to-face swap happens 0.2 s into the flip, as on the first card. The
                    // hero art is taken from the published wjinfo, which holds the same object as
                    // the local one.
                    if (Mathf.Abs(pinzhikuang.transform.localRotation.y) <= 100f)
                    {
                        kbs.SetActive(false);
                        Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayTexture(this, hero, CallSuccessUI.GetKP(this.mNonPersistenLogicMember.wjinfo.WuJiangCfg.uId), "KP_TY_Alpha", 0, null);
                        Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayTexture(this, tex, CallSuccessUI.GetPinZhiKuang(wjinfo.WuJiangCfg.mPinZhi), "CYX_KPK_TY_Alpha", 0, null);
                        CommonUtils.GetComponent<UILabel>(this.mUI2DBase, this.nNums).gameObject.SetActive(true);
                        CommonUtils.GetComponent<UILabel>(this.mUI2DBase, this.nNums).text = cardnum.ToString();
                    }
                    yield return new WaitForSecondsRealtime(0.2f);
                    CommonUtils.GetComponent<NGUIParticle>(this.mUI2DBase, this.mParticlKB1).HandleCreate(CallSuccessUI.GetParticl1(wjinfo.WuJiangCfg.mPinZhi));
                    CommonUtils.GetComponent<NGUIParticle>(this.mUI2DBase, this.mParticlKB1).mInstance.transform.localPosition = new Vector3(0f, 0f, 0f);
                    CommonUtils.GetComponent<NGUIParticle>(this.mUI2DBase, this.mParticleKB2).HandleCreate(CallSuccessUI.GetParticl2(wjinfo.WuJiangCfg.mPinZhi));
                    CommonUtils.GetComponent<NGUIParticle>(this.mUI2DBase, this.mParticleKB2).mInstance.transform.localPosition = new Vector3(0f, 0f, 0f);
                    CommonUtils.GetComponent<NGUIParticle>(this.mUI2DBase, this.mParticleKB2).mInstance.transform.localScale = new Vector3(310f, 310f, 1f);
                    bool judgenew = false;
                    for (int j = 0; j < CallSuccessUI.NewHeroId.Count; j++)
                    {
                        if (CallSuccessUI.NewHeroId[j] == (int)wjinfo.WuJiangCfg.uId)
                        {
                            judgenew = true;
                            break;
                        }
                    }
                    // Same popup handling as on the first card, but without the extra 0.1 s wait.
                    if (Mathf.Abs(pinzhikuang.transform.localRotation.y) <= 20f & judgenew)
                    {
                        this.mUI2DBase.GetComponent<BoxCollider>(this.mUI2DBase.GameObject.transform, this.mGoOnButton).enabled = false;
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<GetNewHeroUI>().Open(wjinfo.WuJiangCfg, UI2DBase.DepthLevel.Level_1900);
                        yield return new WaitUntil(new Func<bool>(this.IsOpen));
                        this.NewHeroCardControl = true;
                        this.mUI2DBase.GetComponent<BoxCollider>(this.mUI2DBase.GameObject.transform, this.mGoOnButton).enabled = true;
                    }
                    UnityEngine.Object.DestroyImmediate(pinzhikuang.GetComponent<TweenRotation>());
                }
            }
            // Reveal stage. Setting the rotation to zero makes eulerAngles.y 0, which lets Update
            // show the job description once for this card.
            if (base.mState == UIModulesState.open)
            {
                CommonUtils.GetComponent<UnityEngine.Transform>(this.mUI2DBase, this.mRight).gameObject.SetActive(true);
                CommonUtils.GetComponent<UnityEngine.Transform>(this.mUI2DBase, this.mGoOnButton).gameObject.SetActive(true);
                pinzhikuang.transform.localRotation = Quaternion.Euler(Vector3.zero);
                // The QiYuan mark and its particle appear only for type-1 cards. Any other card
                // type hides the mark.
                if (info.type == 1)
                {
                    this.mNonPersistenLogicMember.mQiYuan.SetActive(true);
                    this.mNonPersistenLogicMember.mQiYuan.transform.FindChild("Particle").GetComponent<NGUIParticle>().HandleCreate(null);
                }
                else
                {
                    this.mNonPersistenLogicMember.mQiYuan.SetActive(false);
                }
                CommonUtils.GetComponent<UILabel>(this.mUI2DBase, this.mStarNum).text = wjinfo.Stars.ToString();
                CommonUtils.GetComponent<UILabel>(this.mUI2DBase, this.mHeroName).text = CommonUtils.QualityTextColor(wjinfo.WuJiangCfg.strName, wjinfo.WuJiangCfg.mPinZhi);
                // PingZhiSprite is indexed by the numeric PinZhi value.
                CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(this.mUI2DBase, this.mSprite_pinzhi), "JiChuTuBiao", HeroDetailPanle.PingZhiSprite[(int)wjinfo.WuJiangCfg.mPinZhi]);
                UISprite ss = CommonUtils.GetComponent<UISprite>(this.mUI2DBase, this.mSprite_ss);
                ss.spriteName = CommonUtils.GetSpriteNameForPinZhi(wjinfo.WuJiangCfg.mPinZhi);
                CommonUtils.AdjustSizeByResoruce(ss, 0, 0);
                ss.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
                CommonUtils.GetComponent<UILabel>(this.mUI2DBase, this.mZhiYe).text = wjinfo.WuJiangCfg.GetJobName();
                CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(this.mUI2DBase, this.mZhiYeTuBiao), wjinfo.WuJiangCfg.GetHeroJob());
                CommonUtils.GetComponent<UILabel>(this.mUI2DBase, this.mDingwei).text = wjinfo.WuJiangCfg.mDingWeiDesc;
                // The job icon reacts to press and release through ZhiyeOnclick, which shows a
                // tooltip on press.
                Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, this.mSprite_zhiye).gameObject, 0, null, new UIEventListener.BoolDelegate[]
                {
                    new UIEventListener.BoolDelegate(this.ZhiyeOnclick)
                }, null, false);
                this.RefreshSkillUI(wjinfo.WuJiangCfg);
                // The starting count removes this card's count from WuJiangCardNum. Type-1 cards
                // also remove BrothQiYuanIDNum, and the result is clamped at 0. Example: 10 owned,
                // type 1 with count 2 and BrothQiYuanIDNum 3 gives a start of 5.
                int nowcardnum = 0;
                if (info.type == 1)
                {
                    nowcardnum = ((wjinfo.WuJiangCardNum - cardnum - this.mNonPersistenLogicMember.BrothQiYuanIDNum < 0) ? 0 : (wjinfo.WuJiangCardNum - cardnum - this.mNonPersistenLogicMember.BrothQiYuanIDNum));
                }
                else
                {
                    nowcardnum = ((wjinfo.WuJiangCardNum - cardnum < 0) ? 0 : (wjinfo.WuJiangCardNum - cardnum));
                }
                CommonUtils.GetComponent<UILabel>(this.mUI2DBase, this.mCardNum).text = nowcardnum.ToString();
                CommonUtils.GetComponent<UILabel>(this.mUI2DBase, this.mCardNumAndNeed).text = "/" + cardneed;
                // The bar fraction is capped at 1: 5 of 20 gives 0.25, and 25 of 20 gives 1. A
                // full bar switches to the full sprite, shows the arrow, and places the bar
                // particle at (-3, 79) with scale (400, 100).
                time = (float)nowcardnum / (float)cardneed;
                time = ((time > 1f) ? 1f : time);
                CommonUtils.GetComponent<UISlider>(this.mUI2DBase, this.mScrollvalue).value = time;
                if (CommonUtils.GetComponent<UISlider>(this.mUI2DBase, this.mScrollvalue).value == 1f)
                {
                    CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(this.mUI2DBase, this.mjindutiao), this.mJinDuTiao01sprite);
                    CommonUtils.GetComponent<UISprite>(this.mUI2DBase, this.mJiantou).gameObject.SetActive(true);
                    CommonUtils.GetComponent<NGUIParticle>(this.mUI2DBase, this.mParticl).HandleCreate(null);
                    CommonUtils.GetComponent<NGUIParticle>(this.mUI2DBase, this.mParticl).mInstance.transform.localPosition = new Vector3(-3f, 79f, 0f);
                    CommonUtils.GetComponent<NGUIParticle>(this.mUI2DBase, this.mParticl).mInstance.transform.localScale = new Vector3(400f, 100f, 1f);
                }
                else
                {
                    CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(this.mUI2DBase, this.mjindutiao), this.mJinDuTiao02sprite);
                    CommonUtils.GetComponent<UISprite>(this.mUI2DBase, this.mJiantou).gameObject.SetActive(false);
                }
            }
            // After 0.4 s the bar counts up once per card in this draw. Each step asks
            // AutoGrowSlider to add 1/cardneed, and the label starts from the same clamped value
            // computed above. Example: a start of 5, cardnum 3 and cardneed 20 moves the label
            // 5→6→7→8 over 0.6 s.
            if (base.mState == UIModulesState.open)
            {
                yield return new WaitForSecondsRealtime(0.4f);
                int shownCardNum = 0;
                if (info.type == 1)
                {
                    shownCardNum = ((wjinfo.WuJiangCardNum - cardnum - this.mNonPersistenLogicMember.BrothQiYuanIDNum < 0) ? 0 : (wjinfo.WuJiangCardNum - cardnum - this.mNonPersistenLogicMember.BrothQiYuanIDNum));
                }
                else
                {
                    shownCardNum = ((wjinfo.WuJiangCardNum - cardnum < 0) ? 0 : (wjinfo.WuJiangCardNum - cardnum));
                }
                GameObject jindutiao = CommonUtils.GetGameObject(this.mUI2DBase, this.mScrollvalue);
                AutoGrowSlider grSlider = jindutiao.AddComponent<AutoGrowSlider>();
                grSlider.mGrowTime = 0.05f;
                grSlider.mGrowValue = 1f / (float)cardneed;
                grSlider.mUISlider = CommonUtils.GetComponent<UISlider>(this.mUI2DBase, this.mScrollvalue);
                grSlider.mUISprite = CommonUtils.GetComponent<UISprite>(this.mUI2DBase, this.mScrollvalue);
                grSlider.mLastZeroValueInTopNeedReset = false;
                // Two 0.05 s scale tweens, one widening and one restoring, make the bar pulse on
                // each step. They start disabled and are replayed from the beginning inside the
                // loop.
                TweenScale widenTween = jindutiao.AddComponent<TweenScale>();
                widenTween.enabled = false;
                widenTween.from = new Vector3(1f, 1.18f, 1f);
                widenTween.to = new Vector3(1.08f, 1f, 1f);
                widenTween.style = UITweener.Style.Once;
                widenTween.duration = 0.05f;
                Keyframe[] widenKeys = new Keyframe[]
                {
                    new Keyframe(0f, 0f, -0.8508855f, -0.8508855f),
                    new Keyframe(1f, 1f, -0.8437014f, -0.8437014f)
                };
                widenTween.animationCurve = new AnimationCurve(widenKeys);
                TweenScale restoreTween = jindutiao.AddComponent<TweenScale>();
                restoreTween.enabled = false;
                restoreTween.from = new Vector3(1.08f, 1f, 1f);
                restoreTween.to = new Vector3(1f, 1.18f, 1f);
                restoreTween.style = UITweener.Style.Once;
                restoreTween.duration = 0.05f;
                Keyframe[] restoreKeys = new Keyframe[]
                {
                    new Keyframe(0f, 0f, -0.8508855f, -0.8508855f),
                    new Keyframe(1f, 1f, -0.8437014f, -0.8437014f)
                };
                restoreTween.animationCurve = new AnimationCurve(restoreKeys);
                for (int i = 0; i < cardnum; i++)
                {
                    widenTween.enabled = true;
                    widenTween.ResetToBeginning();
                    widenTween.PlayForward();
                    grSlider.AddValue(1f / (float)cardneed);
                    // The bar sprite is chosen after each addition. It switches to the full sprite
                    // once the slider value reaches 1.
                    if (CommonUtils.GetComponent<UISlider>(this.mUI2DBase, this.mScrollvalue).value < 1f)
                    {
                        CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(this.mUI2DBase, this.mjindutiao), this.mJinDuTiao02sprite);
                    }
                    else
                    {
                        CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(this.mUI2DBase, this.mjindutiao), this.mJinDuTiao01sprite);
                    }
                    yield return new WaitForSecondsRealtime(0.1f);
                    CommonUtils.GetComponent<UILabel>(this.mUI2DBase, this.mCardNum).text = (shownCardNum += 1).ToString();
                    restoreTween.enabled = true;
                    restoreTween.ResetToBeginning();
                    restoreTween.PlayForward();
                    yield return new WaitForSecondsRealtime(0.1f);
                }
                if (null != jindutiao.GetComponent<TweenScale>())
                {
                    UnityEngine.Object.DestroyImmediate(jindutiao.GetComponent<TweenScale>());
                }
                if (null != jindutiao.GetComponent<AutoGrowSlider>())
                {
                    UnityEngine.Object.DestroyImmediate(jindutiao.GetComponent<AutoGrowSlider>());
                }
            }
            // The end-of-card flag is set, and the guide clone event is posted even when the
            // open-state stages were skipped.
            this.isover = true;
            Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_GUIDEUI_CLONE, null));
            yield return null;
            yield break;
        }

        /// <summary>
        /// Update is unregistered before anything is cleared, because it dereferences mUI2DBase and
        /// mNonPersistenLogicMember, and both become null here. Destory stops the running card
        /// coroutine before the panel is destroyed.
        /// </summary>
        public override void Close()
        {
            if (this.mState == UIModulesState.open)
            {
                base.UnRegistUpdate();
                this.UnRegistNonPersistenEvent();
                this.mNonPersistenLogicMember.Destory();
                this.mNonPersistenLogicMember = null;
                this.mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(this.mUI2DBase);
                this.mUI2DBase = null;
                this.mState = UIModulesState.close;
                // Other UIs are restored only after this panel is destroyed. The close event is
                // posted before ClosePost.
                Singleton<UIManager>.GetSingleton().RestoreHideAll();
                Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.CALLSUCCESSUICLOSE, null));
                this.ClosePost(string.Empty);
            }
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

        private bool OnEvent(Event evt)
        {
            return false;
        }

        /// <summary>
        /// Runs each frame while the panel is open. It keeps the bar decoration in line with the
        /// slider: crossing 0.99 shows the arrow, the particle and the full sprite once, because
        /// activeSelf guards it. Below that value the decoration is hidden and deleted on every
        /// frame.
        /// </summary>
        public override void Update(float deltaTime)
        {
            if ((double)CommonUtils.GetComponent<UISlider>(this.mUI2DBase, this.mScrollvalue).value > 0.99)
            {
                if (!CommonUtils.GetComponent<UISprite>(this.mUI2DBase, this.mJiantou).gameObject.activeSelf)
                {
                    CommonUtils.GetComponent<UISprite>(this.mUI2DBase, this.mJiantou).gameObject.SetActive(true);
                    CommonUtils.GetComponent<NGUIParticle>(this.mUI2DBase, this.mParticl).HandleCreate(null);
                    CommonUtils.GetComponent<NGUIParticle>(this.mUI2DBase, this.mParticl).mInstance.transform.localPosition = new Vector3(-3f, 79f, 0f);
                    CommonUtils.GetComponent<NGUIParticle>(this.mUI2DBase, this.mParticl).mInstance.transform.localScale = new Vector3(400f, 100f, 1f);
                    CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(this.mUI2DBase, this.mjindutiao), this.mJinDuTiao01sprite);
                }
            }
            else
            {
                CommonUtils.GetComponent<UISprite>(this.mUI2DBase, this.mJiantou).gameObject.SetActive(false);
                CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(this.mUI2DBase, this.mjindutiao), this.mJinDuTiao02sprite);
                CommonUtils.GetComponent<NGUIParticle>(this.mUI2DBase, this.mParticl).HandleDelete();
            }
            // Shows the job description once per card, as soon as the frame's Y angle is below
            // 90°. ShowCard clears SetDown for each card.
            if (this.mNonPersistenLogicMember.pinzhikuang.transform.localRotation.eulerAngles.y < 90f && !this.SetDown)
            {
                CommonUtils.GetComponent<UnityEngine.Transform>(this.mUI2DBase, this.mZhiYeDes).gameObject.SetActive(true);
                this.mNonPersistenLogicMember.wjinfo.WuJiangCfg.SetDesSprite(CommonUtils.GetComponent<UnityEngine.Transform>(this.mUI2DBase, this.mZhiYeDes).gameObject);
                this.SetDown = true;
            }
            // Unscaled press time builds up while a skill or job icon is held. The release
            // handlers compare it with 0.1 s to tell a hold from a tap.
            if (this.IsOnPress)
            {
                this.timesOnPress += Time.unscaledDeltaTime;
            }
        }

        /// <summary>
        /// Maps White, Green, Blue and Purple to frames 05 to 02. Golden and any other value fall
        /// through to frame 01.
        /// </summary>
        public static string GetPinZhiKuang(PinZhi pinzhi)
        {
            if (PinZhi.White == pinzhi)
            {
                return "CYX_KPK_05";
            }
            if (PinZhi.Green == pinzhi)
            {
                return "CYX_KPK_04";
            }
            if (PinZhi.Blue == pinzhi)
            {
                return "CYX_KPK_03";
            }
            if (PinZhi.Purple == pinzhi)
            {
                return "CYX_KPK_02";
            }
            return "CYX_KPK_01";
        }

        /// <summary>
        /// Card-back texture per PinZhi, numbered the same way as GetPinZhiKuang: 05 for White down
        /// to 02 for Purple, and 01 for anything else.
        /// </summary>
        public static string GetPB(PinZhi pinzhi)
        {
            if (PinZhi.White == pinzhi)
            {
                return "KB_05";
            }
            if (PinZhi.Green == pinzhi)
            {
                return "KB_04";
            }
            if (PinZhi.Blue == pinzhi)
            {
                return "KB_03";
            }
            if (PinZhi.Purple == pinzhi)
            {
                return "KB_02";
            }
            return "KB_01";
        }

        /// <summary>
        /// Second frame particle per PinZhi. Unlisted values get the White effect, as in
        /// GetParticl1.
        /// </summary>
        public static string GetParticl2(PinZhi pinzhi)
        {
            if (PinZhi.White == pinzhi)
            {
                return "eff_ui_lw_yingxiongchouqu_bai_a";
            }
            if (PinZhi.Green == pinzhi)
            {
                return "eff_ui_lw_yingxiongchouqu_lv_a";
            }
            if (PinZhi.Blue == pinzhi)
            {
                return "eff_ui_lw_yingxiongchouqu_lan_a";
            }
            if (PinZhi.Purple == pinzhi)
            {
                return "eff_ui_lw_yingxiongchouqu_zi_a";
            }
            if (PinZhi.Golden == pinzhi)
            {
                return "eff_ui_lw_yingxiongchouqu_jin_a";
            }
            return "eff_ui_lw_yingxiongchouqu_bai_a";
        }

        /// <summary>
        /// First frame particle per PinZhi. Golden has its own entry, and any unlisted value falls
        /// back to the White effect.
        /// </summary>
        public static string GetParticl1(PinZhi pinzhi)
        {
            if (PinZhi.White == pinzhi)
            {
                return "eff_ui_lw_yingxiongchouqu_bai";
            }
            if (PinZhi.Green == pinzhi)
            {
                return "eff_ui_lw_yingxiongchouqu_lv";
            }
            if (PinZhi.Blue == pinzhi)
            {
                return "eff_ui_lw_yingxiongchouqu_lan";
            }
            if (PinZhi.Purple == pinzhi)
            {
                return "eff_ui_lw_yingxiongchouqu_zi";
            }
            if (PinZhi.Golden == pinzhi)
            {
                return "eff_ui_lw_yingxiongchouqu_jin";
            }
            return "eff_ui_lw_yingxiongchouqu_bai";
        }

        /// <summary>
        /// The hero art name pads the ID to at least two digits: 7 becomes "KP_07" and 123 becomes
        /// "KP_123". If ResourceManager reports that the texture cannot be loaded, the name falls
        /// back to "KP_linshi".
        /// </summary>
        public static string GetKP(uint id)
        {
            string result = string.Format("KP_{0:D2}", id);
            if (!ResourceManager.GetSingleton().CanLoad(result, typeof(Texture2D), ResourceType.ASSET, "Resources", AssetBundleFileExistLevel.Level1))
            {
                result = "KP_linshi";
            }
            else
            {
                result = string.Format("KP_{0:D2}", id);
            }
            return result;
        }

        /// <summary>
        /// Used as a WaitUntil predicate. It returns true once GetNewHeroUI has reached the close
        /// state, so ShowCard continues only after the popup is dismissed.
        /// </summary>
        private bool IsOpen()
        {
            return Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<GetNewHeroUI>().mState == UIModulesState.close;
        }

        /// <summary>
        /// Fills six star slots, RightUp/XinJi/1 to 6, against the PinZhi's maximum star count.
        /// Stars above six are shown with the "More" sprite in the first slots. Slots past the
        /// maximum lose their atlas, which hides them.
        /// </summary>
        private void SetStars(int stars, WuJiangPropertyCfg wujiangcfg)
        {
            int maxStarByPinZhi = Singleton<HeroStarCfgMgr>.GetSingleton().GetMaxStarByPinZhi((int)wujiangcfg.mPinZhi);
            // Example with a maximum of 10 and 8 stars: slots 1–2 show bright "More" stars, slots
            // 3–6 show grey normal stars, and slots 5–6 are hidden because j ≥ 10 − 6. The result
            // is two bright and two grey.
            if (stars > 6 && stars < maxStarByPinZhi)
            {
                for (int i = 0; i < stars - 6; i++)
                {
                    CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(this.mUI2DBase, "RightUp/XinJi/" + (i + 1)), this.mJiChuTuBiaoMore, this.mStarSpriteMore);
                    CommonUtils.NewBrightIcon(CommonUtils.GetComponent<UISprite>(this.mUI2DBase, "RightUp/XinJi/" + (i + 1)));
                }
                for (int j = stars - 6; j < 6; j++)
                {
                    CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(this.mUI2DBase, "RightUp/XinJi/" + (j + 1)), this.mJiChuTuBiao, this.mStarSprite);
                    CommonUtils.NewGreyIcon(CommonUtils.GetComponent<UISprite>(this.mUI2DBase, "RightUp/XinJi/" + (j + 1)));
                    if (j >= maxStarByPinZhi - 6)
                    {
                        CommonUtils.GetComponent<UISprite>(this.mUI2DBase, "RightUp/XinJi/" + (j + 1)).atlas = null;
                    }
                }
            }
            else if (stars == maxStarByPinZhi)
            {
                if (stars <= 6)
                {
                    for (int j = 0; j < stars; j++)
                    {
                        CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(this.mUI2DBase, "RightUp/XinJi/" + (j + 1)), this.mJiChuTuBiaoMore, this.mStarSpriteMore);
                        CommonUtils.NewBrightIcon(CommonUtils.GetComponent<UISprite>(this.mUI2DBase, "RightUp/XinJi/" + (j + 1)));
                    }
                    for (int j = stars; j < 6; j++)
                    {
                        CommonUtils.GetComponent<UISprite>(this.mUI2DBase, "RightUp/XinJi/" + (j + 1)).atlas = null;
                    }
                }
                else
                {
                    for (int j = 0; j < stars - 6; j++)
                    {
                        CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(this.mUI2DBase, "RightUp/XinJi/" + (j + 1)), this.mJiChuTuBiaoMore, this.mStarSpriteMore);
                        CommonUtils.NewBrightIcon(CommonUtils.GetComponent<UISprite>(this.mUI2DBase, "RightUp/XinJi/" + (j + 1)));
                    }
                    for (int j = stars - 6; j < 6; j++)
                    {
                        CommonUtils.GetComponent<UISprite>(this.mUI2DBase, "RightUp/XinJi/" + (j + 1)).atlas = null;
                    }
                }
            }
            else
            {
                // The remaining cases use normal stars. The first min(max, 6) slots are lit, and
                // those from the star count onwards are greyed. Example with a maximum of 5 and 3
                // stars: slots 1–3 are bright and 4–5 are grey. With 6 stars and a maximum of 10,
                // all six slots are bright.
                for (int j = 0; j < ((maxStarByPinZhi < 6) ? maxStarByPinZhi : 6); j++)
                {
                    CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(this.mUI2DBase, "RightUp/XinJi/" + (j + 1)), this.mJiChuTuBiao, this.mStarSprite);
                    CommonUtils.NewBrightIcon(CommonUtils.GetComponent<UISprite>(this.mUI2DBase, "RightUp/XinJi/" + (j + 1)));
                }
                for (int j = stars; j < ((maxStarByPinZhi < 6) ? maxStarByPinZhi : 6); j++)
                {
                    CommonUtils.NewGreyIcon(CommonUtils.GetComponent<UISprite>(this.mUI2DBase, "RightUp/XinJi/" + (j + 1)));
                }
            }
        }

        /// <summary>
        /// Fills four skill slots from the first entry of each skill list. Slots 1–3 use
        /// SkillPropertyCfg icons, and slot 4 uses the SkillBeiDongPropertyCfg icon. Each icon gets
        /// a 76×76 trigger collider and an onPress handler.
        /// </summary>
        private void RefreshSkillUI(WuJiangPropertyCfg wjcfg)
        {
            uint[] skillIds = new uint[]
            {
                wjcfg.mSkillA[0],
                wjcfg.mSkillB[0],
                wjcfg.mMingJiang[0],
                wjcfg.mBeiDongs[0]
            };
            SkillBeiDongPropertyCfg propertyCfg = Singleton<SkillBeiDongPropertyCfgMgr>.GetSingleton().GetPropertyCfg(skillIds[skillIds.Length - 1]);
            for (int i = 0; i < skillIds.Length; i++)
            {
                SkillPropertyCfg cfg = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(skillIds[i]);
                // The slot path puts the icon under a parent named "1" to "4". SkillTypeOnClick
                // parses that parent name to find which skill was pressed.
                UISprite icon = CommonUtils.GetComponent<UISprite>(this.mUI2DBase, string.Format(this.mSkill, i + 1));
                if (i < skillIds.Length - 1)
                {
                    Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayIcon(this, icon, cfg.uIconAtlasName, cfg.uIconSpriteName, 2, null);
                }
                else
                {
                    Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayIcon(this, icon, propertyCfg.mIconAtlasName, propertyCfg.mIconSpriteName, 2, null);
                }
                BoxCollider box = icon.transform.gameObject.AddComponent<BoxCollider>();
                box.size = new Vector3(76f, 76f, 0f);
                box.isTrigger = true;
                UIEventListener.Get(icon.transform.gameObject).onPress = new UIEventListener.BoolDelegate(this.SkillTypeOnClick);
            }
        }

        /// <summary>
        /// Returns {attack, magic} for a hero config. An owned hero uses base + (Stars − 1) × grow,
        /// and an unowned one uses the base value only. Each result is (attribute × factor + 1) ×
        /// commander power + attribute × cost factor. Example: attribute 10, factor 0.02, power 500
        /// and cost factor 3 give 1.2 × 500 + 30 = 630.
        /// </summary>
        public static float[] GetATTAndMagc(WuJiangPropertyCfg wjcfg)
        {
            KengWeiInfo kengWeiInfoByJob = PlayState.mainPlayer.GetKengWeiInfoByJob(eFormationJob.EFJ_MainCommander);
            float mainattack;
            float mainmagic;
            if (kengWeiInfoByJob != null)
            {
                mainattack = KengWei.CalculateAttackPower(kengWeiInfoByJob, (int)kengWeiInfoByJob.mJinJieLevel, false);
                mainmagic = KengWei.CalculateMagicPower(kengWeiInfoByJob, (int)kengWeiInfoByJob.mJinJieLevel, false);
            }
            else
            {
                mainattack = 0f;
                mainmagic = 0f;
            }
            float mAddAttackPowerByManLi = Singleton<FightCfg>.GetSingleton().mAddAttackPowerByManLi;
            float mAddDefensePenetrateByManLi = Singleton<FightCfg>.GetSingleton().mAddDefensePenetrateByManLi;
            float mAddMagicByLingWu = Singleton<FightCfg>.GetSingleton().mAddMagicByLingWu;
            float mAddMagicPenetrateByLingWu = Singleton<FightCfg>.GetSingleton().mAddMagicPenetrateByLingWu;
            float mAddHPByJianRen = Singleton<FightCfg>.GetSingleton().mAddHPByJianRen;
            float mAddDefenseOrMagicDefByJianRen = Singleton<FightCfg>.GetSingleton().mAddDefenseOrMagicDefByJianRen;
            float mAddCritDamageByMinRui = Singleton<FightCfg>.GetSingleton().mAddCritDamageByMinRui;
            float mAddDodgeRatioByMinRui = Singleton<FightCfg>.GetSingleton().mAddDodgeRatioByMinRui;
            float[] shuxingzhi = new float[4];
            WuJiangInfo wuJiangInfo = PlayState.mainPlayer.GetWuJiangDataByID((int)wjcfg.uId);
            if (wuJiangInfo != null)
            {
                shuxingzhi[0] = wuJiangInfo.WuJiangCfg.fManLi + (float)(wuJiangInfo.Stars - 1) * wuJiangInfo.WuJiangCfg.fManLiGrow;
                shuxingzhi[1] = wuJiangInfo.WuJiangCfg.fLingWu + (float)(wuJiangInfo.Stars - 1) * wuJiangInfo.WuJiangCfg.fLingWuGrow;
            }
            else
            {
                shuxingzhi[0] = wjcfg.fManLi;
                shuxingzhi[1] = wjcfg.fLingWu;
            }
            float attackDamage = (shuxingzhi[0] * mAddAttackPowerByManLi + 1f) * mainattack + shuxingzhi[0] * Singleton<FightCfg>.GetSingleton().mManLiForCostAttack;
            float magicDamage = (shuxingzhi[1] * mAddMagicByLingWu + 1f) * mainmagic + shuxingzhi[1] * Singleton<FightCfg>.GetSingleton().mLingWuForCostMagic;
            float[] result = new float[2];
            result[0] = attackDamage;
            result[1] = magicDamage;
            return result;
        }

        /// <summary>
        /// Press handler for the four skill icons. On press it shows the tooltip with a final
        /// argument of 0. On release after a hold over 0.1 s it closes the tooltip. On a quick
        /// release it shows the tooltip with a final argument of 1, then resets the press timer.
        /// </summary>
        private void SkillTypeOnClick(GameObject go, bool state)
        {
            uint[] skillIds = new uint[]
            {
                this.mNonPersistenLogicMember.wjinfo.WuJiangCfg.mSkillA[0],
                this.mNonPersistenLogicMember.wjinfo.WuJiangCfg.mSkillB[0],
                this.mNonPersistenLogicMember.wjinfo.WuJiangCfg.mMingJiang[0],
                this.mNonPersistenLogicMember.wjinfo.WuJiangCfg.mBeiDongs[0]
            };
            // The four attributes follow the same star-growth rule as GetATTAndMagc, using the
            // current card's stars. Only the first two feed the damage values.
            this.mNonPersistenLogicMember.shuxingzhi[0] = this.mNonPersistenLogicMember.wjinfo.WuJiangCfg.fManLi + (float)(this.mNonPersistenLogicMember.wjinfo.Stars - 1) * this.mNonPersistenLogicMember.wjinfo.WuJiangCfg.fManLiGrow;
            this.mNonPersistenLogicMember.shuxingzhi[1] = this.mNonPersistenLogicMember.wjinfo.WuJiangCfg.fLingWu + (float)(this.mNonPersistenLogicMember.wjinfo.Stars - 1) * this.mNonPersistenLogicMember.wjinfo.WuJiangCfg.fLingWuGrow;
            this.mNonPersistenLogicMember.shuxingzhi[2] = this.mNonPersistenLogicMember.wjinfo.WuJiangCfg.fJianRen + (float)(this.mNonPersistenLogicMember.wjinfo.Stars - 1) * this.mNonPersistenLogicMember.wjinfo.WuJiangCfg.fJianRenGrow;
            this.mNonPersistenLogicMember.shuxingzhi[3] = this.mNonPersistenLogicMember.wjinfo.WuJiangCfg.fMinRui + (float)(this.mNonPersistenLogicMember.wjinfo.Stars - 1) * this.mNonPersistenLogicMember.wjinfo.WuJiangCfg.fMinRuiGrow;
            // Same formula as GetATTAndMagc, but with the factors and commander powers cached in
            // Open instead of being read again.
            float attackDamage = (this.mNonPersistenLogicMember.shuxingzhi[0] * this.heroattack + 1f) * this.mNonPersistenLogicMember.attack + this.mNonPersistenLogicMember.shuxingzhi[0] * Singleton<FightCfg>.GetSingleton().mManLiForCostAttack;
            float magicDamage = (this.mNonPersistenLogicMember.shuxingzhi[1] * this.mAddMagicByLingWu + 1f) * this.mNonPersistenLogicMember.magic + this.mNonPersistenLogicMember.shuxingzhi[1] * Singleton<FightCfg>.GetSingleton().mLingWuForCostMagic;
            // The slot number comes from the icon's parent name (1–4), and it also indexes
            // SkillTypeStr. A parent name that is not an integer makes int.Parse throw.
            int Tag = int.Parse(go.transform.parent.name);
            this.IsOnPress = state;
            // Slot 4 is the passive skill. Its text is the second mStrSkillDesc2 entry when there
            // is more than one, otherwise the first.
            if (Tag == 4)
            {
                SkillBeiDongPropertyCfg cfg = Singleton<SkillBeiDongPropertyCfgMgr>.GetSingleton().GetPropertyCfg(skillIds[Tag - 1]);
                string skillDesc;
                if (cfg.mStrSkillDesc2.Count > 1)
                {
                    skillDesc = cfg.mStrSkillDesc2[1];
                }
                else
                {
                    skillDesc = cfg.mStrSkillDesc2[0];
                }
                int buffId = 0;
                if (state)
                {
                    // A text that parses as an integer is treated as a buff ID. The buff
                    // description is then formatted with |(int)(attack × attackxishu)| and
                    // |(int)(magic × magicxishu)|. Example: attack 630 and attackxishu 1.5 give
                    // 945.
                    if (int.TryParse(skillDesc, out buffId))
                    {
                        Buff buff = Singleton<BuffManager>.GetSingleton().GetBuffTemplate((uint)buffId);
                        Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Showjineng(MovieManager.MovieTextFormatConvertToView(string.Format(buff.mBuffDesc, Mathf.Abs((int)(attackDamage * buff.attackxishu)), Mathf.Abs((int)(magicDamage * buff.magicxishu)))), cfg.mStrSkillName, CallSuccessUI.SkillTypeStr[Tag], new Vector2(Input.mousePosition.x, Input.mousePosition.y), 0f);
                    }
                    else
                    {
                        // Any other passive text is shown as it is, without formatting.
                        Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Showjineng(MovieManager.MovieTextFormatConvertToView(skillDesc), cfg.mStrSkillName, CallSuccessUI.SkillTypeStr[Tag], new Vector2(Input.mousePosition.x, Input.mousePosition.y), 0f);
                    }
                    return;
                }
                else if (this.timesOnPress > 0.1f)
                {
                    Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Close();
                }
                else if (int.TryParse(skillDesc, out buffId))
                {
                    Buff buff = Singleton<BuffManager>.GetSingleton().GetBuffTemplate((uint)buffId);
                    Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Showjineng(MovieManager.MovieTextFormatConvertToView(string.Format(buff.mBuffDesc, Mathf.Abs((int)(attackDamage * buff.attackxishu)), Mathf.Abs((int)(magicDamage * buff.magicxishu)))), cfg.mStrSkillName, CallSuccessUI.SkillTypeStr[Tag], new Vector2(Input.mousePosition.x, Input.mousePosition.y), 1f);
                }
                else
                {
                    Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Showjineng(MovieManager.MovieTextFormatConvertToView(skillDesc), cfg.mStrSkillName, CallSuccessUI.SkillTypeStr[Tag], new Vector2(Input.mousePosition.x, Input.mousePosition.y), 1f);
                }
                this.timesOnPress = 0f;
            }
            else
            {
                // Slots 1–3 read strSkillDesc1 with the same second-or-first rule. A numeric text
                // is again treated as a buff ID.
                SkillPropertyCfg skillCfg = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(skillIds[Tag - 1]);
                string skillDesc;
                if (state)
                {
                    if (skillCfg.strSkillDesc1.Count > 1)
                    {
                        skillDesc = skillCfg.strSkillDesc1[1];
                    }
                    else
                    {
                        skillDesc = skillCfg.strSkillDesc1[0];
                    }
                    int buffId = 0;
                    if (int.TryParse(skillDesc, out buffId))
                    {
                        Buff buff = Singleton<BuffManager>.GetSingleton().GetBuffTemplate((uint)buffId);
                        Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Showjineng(MovieManager.MovieTextFormatConvertToView(string.Format(buff.mBuffDesc, Mathf.Abs((int)(attackDamage * buff.attackxishu)), Mathf.Abs((int)(magicDamage * buff.magicxishu)))), skillCfg.strSkillName, CallSuccessUI.SkillTypeStr[Tag], new Vector2(Input.mousePosition.x, Input.mousePosition.y), 0f);
                    }
                    else
                    {
                        // Plain active-skill text gets four values, each multiplied by
                        // iDamageCount: attack × Inc_1, magic × Inc_1, attack × Inc_2 and magic ×
                        // Inc_2. Each value is truncated and made positive.
                        Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Showjineng(MovieManager.MovieTextFormatConvertToView(string.Format(skillDesc, new object[]
                        {
                            Mathf.Abs((int)(attackDamage * skillCfg.mAttackPowerInc_1 * (float)skillCfg.iDamageCount)),
                            Mathf.Abs((int)(magicDamage * skillCfg.mMagicPowerInc_1 * (float)skillCfg.iDamageCount)),
                            Mathf.Abs((int)(attackDamage * skillCfg.mAttackPowerInc_2 * (float)skillCfg.iDamageCount)),
                            Mathf.Abs((int)(magicDamage * skillCfg.mMagicPowerInc_2 * (float)skillCfg.iDamageCount))
                        })), skillCfg.strSkillName, CallSuccessUI.SkillTypeStr[Tag], new Vector2(Input.mousePosition.x, Input.mousePosition.y), 0f);
                    }
                    return;
                }
                else if (this.timesOnPress > 0.1f)
                {
                    Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Close();
                }
                else
                {
                    if (skillCfg.strSkillDesc1.Count > 1)
                    {
                        skillDesc = skillCfg.strSkillDesc1[1];
                    }
                    else
                    {
                        skillDesc = skillCfg.strSkillDesc1[0];
                    }
                    int buffId = 0;
                    if (int.TryParse(skillDesc, out buffId))
                    {
                        Buff buff = Singleton<BuffManager>.GetSingleton().GetBuffTemplate((uint)buffId);
                        Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Showjineng(MovieManager.MovieTextFormatConvertToView(string.Format(buff.mBuffDesc, Mathf.Abs((int)(attackDamage * buff.attackxishu)), Mathf.Abs((int)(magicDamage * buff.magicxishu)))), skillCfg.strSkillName, CallSuccessUI.SkillTypeStr[Tag], new Vector2(Input.mousePosition.x, Input.mousePosition.y), 1f);
                    }
                    else
                    {
                        Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Showjineng(MovieManager.MovieTextFormatConvertToView(string.Format(skillDesc, new object[]
                        {
                            Mathf.Abs((int)(attackDamage * skillCfg.mAttackPowerInc_1 * (float)skillCfg.iDamageCount)),
                            Mathf.Abs((int)(magicDamage * skillCfg.mMagicPowerInc_1 * (float)skillCfg.iDamageCount)),
                            Mathf.Abs((int)(attackDamage * skillCfg.mAttackPowerInc_2 * (float)skillCfg.iDamageCount)),
                            Mathf.Abs((int)(magicDamage * skillCfg.mMagicPowerInc_2 * (float)skillCfg.iDamageCount))
                        })), skillCfg.strSkillName, CallSuccessUI.SkillTypeStr[Tag], new Vector2(Input.mousePosition.x, Input.mousePosition.y), 1f);
                    }
                }
                this.timesOnPress = 0f;
            }
        }

        /// <summary>
        /// Advances to the next card, or closes after the last one. The art is reset to the card
        /// back and every card particle is removed before the next ShowCard runs.
        /// </summary>
        private void GoOnOnCllck(GameObject go)
        {
            GuideUI.Instance().GuideEnd(go.GetInstanceID());
            int totalcardsize = this.mNonPersistenLogicMember.cardid.Count;
            Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayTexture(this, CommonUtils.GetComponent<UITexture>(this.mUI2DBase, this.mHeroTexture), "KP_kabei", "KP_TY_Alpha", 1, null);
            this.DeleteParticle();
            CommonUtils.GetComponent<NGUIParticle>(this.mUI2DBase, this.mParticlKB1).HandleDelete();
            CommonUtils.GetComponent<NGUIParticle>(this.mUI2DBase, this.mParticleKB2).HandleDelete();
            // Example with 3 cards: the first click sets goonnum to 1 and the label to "1". The
            // second sets goonnum to 2 and hides the label at 0. The third finds 2 + 1 < 3 false
            // and closes.
            if (this.mNonPersistenLogicMember.goonnum + 1 < totalcardsize)
            {
                if (null != this.mNonPersistenLogicMember.mRefresh)
                {
                    // A coroutine that is still animating is stopped first. Clicking during an
                    // animation therefore skips straight to the next card instead of running two
                    // coroutines on the same objects.
                    GameManager.GetSingleton().StopCoroutine(this.mNonPersistenLogicMember.mRefresh);
                }
                this.mNonPersistenLogicMember.goonnum++;
                CommonUtils.GetComponent<UILabel>(this.mUI2DBase, this.mNewCardNum).text = (totalcardsize - this.mNonPersistenLogicMember.goonnum - 1).ToString();
                if (totalcardsize - this.mNonPersistenLogicMember.goonnum - 1 == 0)
                {
                    CommonUtils.GetComponent<UILabel>(this.mUI2DBase, this.mNewCardNum).gameObject.SetActive(false);
                }
                this.mNonPersistenLogicMember.mRefresh = GameManager.GetSingleton().StartCoroutine(this.ShowCard(this.mNonPersistenLogicMember.cardid[this.mNonPersistenLogicMember.goonnum], false));
            }
            else
            {
                this.Close();
            }
        }

        /// <summary>
        /// Draws a hero's final state without animation. The frame is at rest at x −235, the back
        /// is hidden, and the stars, skills, count and bar are filled directly from WuJiangCardNum.
        /// </summary>
        private void RefreshAll(int wujiangid, int cardnum)
        {
            WuJiangInfo wjinfo = PlayState.mainPlayer.GetWuJiangDataByID(wujiangid);
            int cardneed = Singleton<HeroStarCfgMgr>.GetSingleton().GetHeroStarUpCfg((int)wjinfo.WuJiangCfg.mPinZhi, wjinfo.Stars).hCardConsume;
            if (cardneed == 0)
            {
                cardneed = Singleton<HeroStarCfgMgr>.GetSingleton().GetHeroStarUpCfg((int)wjinfo.WuJiangCfg.mPinZhi, wjinfo.Stars - 1).hCardConsume;
            }
            // Opens the new-hero popup only for a hero whose whole card count is this draw and who
            // has at most one star. NewHeroCardControl stops it when ShowCard has already shown
            // the popup for this card.
            if (wjinfo.WuJiangCardNum == cardnum && wjinfo.Stars <= 1 && !this.NewHeroCardControl)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<GetNewHeroUI>().Open(wjinfo.WuJiangCfg, UI2DBase.DepthLevel.Level_1900);
            }
            GameObject pinzhikuang = CommonUtils.GetGameObject(this.mUI2DBase, this.mPingzhikuang);
            CommonUtils.GetGameObject(this.mUI2DBase, this.mPinzhiKuangKb).SetActive(false);
            pinzhikuang.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
            pinzhikuang.transform.localPosition = new Vector3(-235f, 0f, 0f);
            UITexture tex = pinzhikuang.GetComponent<UITexture>();
            UITexture hero = CommonUtils.GetComponent<UITexture>(this.mUI2DBase, this.mHeroTexture);
            Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayTexture(this, tex, CallSuccessUI.GetPinZhiKuang(wjinfo.WuJiangCfg.mPinZhi), "CYX_KPK_TY_Alpha", 2, null);
            Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayTexture(this, hero, CallSuccessUI.GetKP(wjinfo.WuJiangCfg.uId), "KP_TY_Alpha", 2, null);
            CommonUtils.GetComponent<UILabel>(this.mUI2DBase, this.nNums).text = cardnum.ToString();
            CommonUtils.GetComponent<UnityEngine.Transform>(this.mUI2DBase, this.mRight).gameObject.SetActive(true);
            CommonUtils.GetComponent<NGUIParticle>(this.mUI2DBase, this.mParticlKB1).HandleCreate(CallSuccessUI.GetParticl1(wjinfo.WuJiangCfg.mPinZhi));
            CommonUtils.GetComponent<NGUIParticle>(this.mUI2DBase, this.mParticleKB2).HandleCreate(CallSuccessUI.GetParticl2(wjinfo.WuJiangCfg.mPinZhi));
            CommonUtils.GetComponent<NGUIParticle>(this.mUI2DBase, this.mParticleKB2).mInstance.transform.localScale = new Vector3(310f, 310f, 1f);
            CommonUtils.GetComponent<UILabel>(this.mUI2DBase, this.mHeroName).text = CommonUtils.QualityTextColor(wjinfo.WuJiangCfg.strName, wjinfo.WuJiangCfg.mPinZhi);
            CommonUtils.GetComponent<UISprite>(this.mUI2DBase, this.mSprite_pinzhi).spriteName = HeroDetailPanle.PingZhiSprite[(int)wjinfo.WuJiangCfg.mPinZhi];
            UISprite ss = CommonUtils.GetComponent<UISprite>(this.mUI2DBase, this.mSprite_ss);
            ss.spriteName = CommonUtils.GetSpriteNameForPinZhi(wjinfo.WuJiangCfg.mPinZhi);
            CommonUtils.AdjustSizeByResoruce(ss, 0, 0);
            ss.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
            CommonUtils.GetComponent<UILabel>(this.mUI2DBase, this.mZhiYe).text = wjinfo.WuJiangCfg.GetJobName();
            UIEventListener.Get(this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, this.mSprite_zhiye).gameObject).onPress = new UIEventListener.BoolDelegate(this.ZhiyeOnclick);
            CommonUtils.GetComponent<UILabel>(this.mUI2DBase, this.mDingwei).text = wjinfo.WuJiangCfg.mDingWeiDesc;
            this.SetStars(wjinfo.Stars, wjinfo.WuJiangCfg);
            this.RefreshSkillUI(wjinfo.WuJiangCfg);
            CommonUtils.GetComponent<UILabel>(this.mUI2DBase, this.mCardNum).text = wjinfo.WuJiangCardNum.ToString();
            CommonUtils.GetComponent<UILabel>(this.mUI2DBase, this.mCardNumAndNeed).text = "/" + cardneed;
            // The bar is capped at 1, the same as in ShowCard: 25 of 20 gives 1. The arrow, the
            // particle and the bar sprite follow the same full/partial rule.
            CommonUtils.GetComponent<UISlider>(this.mUI2DBase, this.mScrollvalue).value = (((float)wjinfo.WuJiangCardNum / (float)cardneed > 1f) ? 1f : ((float)wjinfo.WuJiangCardNum / (float)cardneed));
            if (CommonUtils.GetComponent<UISlider>(this.mUI2DBase, this.mScrollvalue).value == 1f)
            {
                CommonUtils.GetComponent<UISprite>(this.mUI2DBase, this.mJiantou).gameObject.SetActive(true);
                CommonUtils.GetComponent<NGUIParticle>(this.mUI2DBase, this.mParticl).HandleCreate(null);
                CommonUtils.GetComponent<NGUIParticle>(this.mUI2DBase, this.mParticl).mInstance.transform.localPosition = new Vector3(-3f, 79f, 0f);
                CommonUtils.GetComponent<NGUIParticle>(this.mUI2DBase, this.mParticl).mInstance.transform.localScale = new Vector3(400f, 100f, 1f);
                CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(this.mUI2DBase, this.mjindutiao), this.mJinDuTiao01sprite);
            }
            else
            {
                CommonUtils.GetComponent<UISprite>(this.mUI2DBase, this.mJiantou).gameObject.SetActive(false);
                CommonUtils.GetComponent<NGUIParticle>(this.mUI2DBase, this.mParticl).HandleDelete();
                CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(this.mUI2DBase, this.mjindutiao), this.mJinDuTiao02sprite);
            }
        }

        /// <summary>
        /// Job tooltip with the same press, hold and tap rules as SkillTypeOnClick, and it shares
        /// IsOnPress and timesOnPress with it. The job name is wrapped in an NGUI colour tag above
        /// the job description.
        /// </summary>
        private void ZhiyeOnclick(GameObject go, bool state)
        {
            this.IsOnPress = state;
            if (state)
            {
                Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Show("[00ff00] " + this.mNonPersistenLogicMember.wjinfo.WuJiangCfg.GetJobName() + "[-]\n" + this.mNonPersistenLogicMember.wjinfo.WuJiangCfg.GetJobDes(), new Vector2(Input.mousePosition.x, Input.mousePosition.y), 0f);
                return;
            }
            else if (this.timesOnPress > 0.1f)
            {
                Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Close();
            }
            else
            {
                Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Show("[00ff00] " + this.mNonPersistenLogicMember.wjinfo.WuJiangCfg.GetJobName() + "[-]\n" + this.mNonPersistenLogicMember.wjinfo.WuJiangCfg.GetJobDes(), new Vector2(Input.mousePosition.x, Input.mousePosition.y), 1f);
            }
            this.timesOnPress = 0f;
        }

        /// <summary>
        /// Single-click form of the job tooltip, always shown with a final argument of 1.
        /// </summary>
        private void ZhiyeOnclickOnce(GameObject go)
        {
            Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Show("[00ff00] " + this.mNonPersistenLogicMember.wjinfo.WuJiangCfg.GetJobName() + "[-]\n" + this.mNonPersistenLogicMember.wjinfo.WuJiangCfg.GetJobDes(), new Vector2(Input.mousePosition.x, Input.mousePosition.y), 1f);
        }

        /// <summary>
        /// Null while the panel is closed. It is created in Open, and Close clears it after
        /// stopping its coroutine.
        /// </summary>
        private CallSuccessUI.NonPersistenLogicMember mNonPersistenLogicMember;

        private CallSuccessUI.PersistenLogicMember mPersistenLogicMember;

        private EventReceiver mEventReceiver;

        /// <summary>
        /// Name passed to Create2DUI to build the panel.
        /// </summary>
        private string mUIname = "CallSuccessUI";

        /// <summary>
        /// Child paths under the panel root, used by the CommonUtils lookups. Renaming a node in
        /// the hierarchy breaks the lookup that uses it.
        /// </summary>
        private string mHeroTexture = "PinZhiKuang/Hero";

        private string mPingzhikuang = "PinZhiKuang";

        private string mHeroName = "RightUp/Name";

        private string mSprite_pinzhi = "RightUp/Pinzhi/Sprite_pinzhi";

        private string mSprite_ss = "RightUp/Pinzhi/Sprite_SS";

        private string mZhiYe = "RightUp/Zhiye";

        private string mSprite_zhiye = "RightUp/Zhiye/Sprite_zhiye";

        private string mZhiYeTuBiao = "RightUp/Zhiye/Icon";

        private string mDingwei = "RightUp/Dingwei";

        private string mScrollvalue = "RightUp/dikuang";

        private string mRight = "RightUp";

        private string mCardNumAndNeed = "RightUp/CardNumAndNeed";

        private string mJiantou = "RightUp/dikuang/Jiantou";

        /// <summary>
        /// Format string whose {0} is the slot number 1–4. The number must stay the parent node
        /// name, because SkillTypeOnClick parses it.
        /// </summary>
        private string mSkill = "RightUp/Skill/{0}/Icon";

        private string mGoOnButton = "GoOnButton";

        private string mNewCardNum = "GoOnButton/NewCardNum";

        private string nNums = "PinZhiKuang/Nums";

        private string mCardNum = "RightUp/CardNum";

        private string mPinzhiKuangKb = "PinZhiKuang/Kb";

        private string mParticl = "RightUp/dikuang/Particle_JinDuTiao";

        private string mjindutiao = "RightUp/dikuang/jindutiao";

        /// <summary>
        /// Static and shared by every instance. ShowCard checks each hero's uId against it to
        /// decide whether to show the new-hero popup.
        /// </summary>
        public static List<int> NewHeroId = new List<int>();

        /// <summary>
        /// The "More" star sprite and its atlas are used in SetStars for stars above six and for
        /// heroes at their maximum.
        /// </summary>
        private string mJiChuTuBiaoMore = "JiChuTuBiao";

        private string mStarSpriteMore = "TY_xingxing2";

        /// <summary>
        /// The 01 sprite marks a full bar and the 02 sprite a partial one. ShowCard, Update and
        /// RefreshAll switch between them at the full-bar threshold.
        /// </summary>
        private string mJinDuTiao01sprite = "TY_jindutiao01";

        private string mJinDuTiao02sprite = "TY_jindutiao02";

        private string mJiChuTuBiao = "JiChuTuBiao";

        private string mStarSprite = "TY_xingxing";

        private string mParticlKB1 = "PinZhiKuang/Particle1";

        private string mParticleKB2 = "PinZhiKuang/Particle2";

        private static string[] JobSprite = new string[]
        {
            null,
            "TY_zhiyetubiao04",
            "TY_zhiyetubiao03",
            "TY_zhiyetubiao01",
            "TY_zhiyetubiao02"
        };

        /// <summary>
        /// Tooltip titles indexed by skill slot 1–4. Index 0 is an empty placeholder, and slots 1
        /// and 2 share the same string ID. The table is built from StrTable when the class is first
        /// used.
        /// </summary>
        public static string[] SkillTypeStr = new string[]
        {
            "",
            StrTable.getStr(100246u, "Code.txt"),
            StrTable.getStr(100246u, "Code.txt"),
            StrTable.getStr(100245u, "Code.txt"),
            StrTable.getStr(100247u, "Code.txt")
        };

        private string mParticleUp = "ParticleUp";

        private string mParticleDown = "ParticleDown";

        private string mStarNum = "RightUp/StarLevel";

        private string mZhiYeDes = "PinZhiKuang/ZhiYeDes";

        /// <summary>
        /// Burst particles for CreatParticle: the Purple pair, then the Golden pair, each with an
        /// up and a down effect.
        /// </summary>
        private string mPurleParticleUp = "eff_ui_hx_hero_chouqu_02_zise";

        private string mPurleParticleDown = "eff_ui_hx_hero_chouqu_01_zise";

        private string mGoldParticleUp = "eff_ui_hx_hero_chouqu_02";

        private string mGoldParticleDown = "eff_ui_hx_hero_chouqu_01";

        private string mQiYuan = "QiYuan";

        /// <summary>
        /// State for a single opening. Open replaces it with a new instance and Close clears it, so
        /// nothing carries over between draws.
        /// </summary>
        private class NonPersistenLogicMember
        {
            public NonPersistenLogicMember()
            {
            }

            /// <summary>
            /// Index in cardid of the card on screen. GoOnOnCllck increments it, and Destory resets
            /// it to 0.
            /// </summary>
            public int goonnum;

            /// <summary>
            /// Holds the list reference passed to Open.
            /// </summary>
            public List<CCMsgCardInfo> cardid = new List<CCMsgCardInfo>();

            /// <summary>
            /// Handle of the running ShowCard coroutine, so that it can be stopped on GameManager.
            /// </summary>
            public Coroutine mRefresh;

            public WuJiangInfo wjinfo;

            public float attack;

            public float magic;

            /// <summary>
            /// The four star-adjusted attributes, refilled on every skill press.
            /// </summary>
            public float[] shuxingzhi = new float[4];

            public GameObject pinzhikuang;

            public GameObject mQiYuan;

            /// <summary>
            /// Hero ID of the first type-1 card. It stays -1 when the list has none.
            /// </summary>
            public int QiYuanHeroID = -1;

            public int QiYuanHeroNum;

            /// <summary>
            /// Count from the entry for the QiYuan hero that is not type 1. It is subtracted from
            /// the starting count shown for type-1 cards.
            /// </summary>
            public int BrothQiYuanIDNum;

            /// <summary>
            /// Stops the card coroutine through GameManager and clears the index and the frame
            /// reference. Close calls it before the panel is destroyed.
            /// </summary>
            public void Destory()
            {
                if (null != this.mRefresh)
                {
                    GameManager.GetSingleton().StopCoroutine(this.mRefresh);
                    this.mRefresh = null;
                }
                this.goonnum = 0;
                this.pinzhikuang = null;
            }
        }

        private class PersistenLogicMember
        {
            public PersistenLogicMember()
            {
            }
        }

        /// <summary>
        /// Cleared at the start of each card, and set once ShowCard has passed all its stages.
        /// </summary>
        private bool isover;

        /// <summary>
        /// Per-point multiplier from FightCfg, cached in Open and used as the attack factor in
        /// SkillTypeOnClick.
        /// </summary>
        private float heroattack;

        private float defensePenetrate;

        private float mAddMagicByLingWu;

        private float mAddMagicPenetrateByLingWu;

        private float mAddHPByJianRen;

        private float mAddDefenseOrMagicDefByJianRen;

        private float mAddCritDamageByMinRui;

        private float mAddDodgeRatioByMinRui;

        private int AudioControl;

        /// <summary>
        /// Set once ShowCard has shown the new-hero popup for the current card. RefreshAll checks
        /// it so that the popup does not open a second time.
        /// </summary>
        private bool NewHeroCardControl;

        /// <summary>
        /// One-shot guard for the job description reveal in Update. ShowCard clears it for each
        /// card.
        /// </summary>
        private bool SetDown;

        /// <summary>
        /// True between press and release on a skill or job icon. While it is set, Update adds
        /// unscaled time to timesOnPress.
        /// </summary>
        private bool IsOnPress;

        /// <summary>
        /// Press length in seconds. Releases after more than 0.1 s close the tooltip. Each release
        /// handler resets it to 0.
        /// </summary>
        private float timesOnPress;
    }
}
