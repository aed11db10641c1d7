/*
 * Shows a newly obtained hero card in a 2D panel and animates that card being added toward the
 * hero's next star-up. Open builds the panel, copies stat multipliers from FightCfg, and reads the
 * main commander's attack and magic. It then starts the ShowCard coroutine, which fills in the
 * card frame and info panel, grows the progress bar, and only then binds the continue button that
 * calls Close. Update runs every frame while the panel is open: it shows or hides the full-bar
 * arrow and records how long a skill or job icon is held, and the press handlers use that time to
 * pick a tooltip mode. Per-opening state lives in a NonPersistenLogicMember that Open creates and
 * Close destroys; mState keeps Open and Close from running twice.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using NetProto;
using UnityEngine;

namespace PridaTec
{
    /// <summary>
    /// Lifecycle: Init and UnInit create and drop the pieces that persist between showings, while
    /// each Open/Close pair creates and releases the panel and mNonPersistenLogicMember.
    /// </summary>
    public class FirstInGameCallSuccessUI : BaseUI
    {
        /// <summary>
        /// Prefab name passed to Create2DUI in Open.
        /// </summary>
        private string mUIname = "CallSuccessUI";
        /// <summary>
        /// The string fields that follow are mostly child paths under the created panel root. They
        /// are looked up through CommonUtils each time they are used, not cached, so renaming a
        /// node in the prefab means changing its path here.
        /// </summary>
        private string mHeroTexture = "PinZhiKuang/Hero";
        private string mPingzhikuang = "PinZhiKuang";
        private string mHeroName = "RightUp/Name";
        private string mSprite_pinzhi = "RightUp/Pinzhi/Sprite_pinzhi";
        private string mSprite_ss = "RightUp/Pinzhi/Sprite_SS";
        private string mZhiYe = "RightUp/Zhiye";
        private string mSprite_zhiye = "RightUp/Zhiye/Sprite_zhiye";
        private string mDingwei = "RightUp/Dingwei";
        private string mScrollvalue = "RightUp/dikuang";
        private string mRight = "RightUp";
        private string mCardNumAndNeed = "RightUp/CardNumAndNeed";
        private string mJiantou = "RightUp/dikuang/Jiantou";
        /// <summary>
        /// Format path for a skill icon. RefreshSkillUI fills {0} with 1 to 4, and SkillTypeOnClick
        /// parses the icon's parent name as an int. The Skill children must therefore be named "1"
        /// through "4".
        /// </summary>
        private string mSkill = "RightUp/Skill/{0}/Icon";
        private string mGoOnButton = "GoOnButton";
        private string mNewCardNum = "GoOnButton/NewCardNum";
        private string nNums = "PinZhiKuang/Nums";
        private string mCardNum = "RightUp/CardNum";
        private string mPinzhiKuangKb = "PinZhiKuang/Kb";
        private string mParticl = "RightUp/dikuang/Particle_JinDuTiao";
        /// <summary>
        /// The "More" pair and the plain pair hold the same values. SetStars uses the "More" pair
        /// for its upper-star branches and the plain pair for its fallback branch.
        /// </summary>
        private string mJiChuTuBiaoMore = "JiChuTuBiao";
        private string mStarSpriteMore = "TY_xingxing";
        private string mJiChuTuBiao = "JiChuTuBiao";
        private string mStarSprite = "TY_xingxing";
        private string mParticlKB1 = "PinZhiKuang/Particle1";
        private string mParticleKB2 = "PinZhiKuang/Particle2";

        /// <summary>
        /// Indexed by (int)mPinZhi in ShowCard, so valid indexes are 0 to 5. Entry 0 is null, and
        /// entries 1 and 2 share a sprite.
        /// </summary>
        static private string[] PingZhiSprite = new string[]
        {
            null,
            "TY_biaotikuang01",
            "TY_biaotikuang01",
            "TY_biaotikuang02",
            "TY_biaotikuang03",
            "TY_biaotikuang04",
        };
        /// <summary>
        /// Filled once, when the class is first initialised, so StrTable must be able to serve
        /// "Code.txt" by then. Entries 1 and 2 use the same string id.
        /// </summary>
        static private string[] PingZhiDes = new string[]
        {
            null,
            StrTable.getStr(100083, "Code.txt"),
            StrTable.getStr(100083, "Code.txt"),
            StrTable.getStr(100085, "Code.txt"),
            StrTable.getStr(100086, "Code.txt"),
            StrTable.getStr(100087, "Code.txt"),
        };
        /// <summary>
        /// Entry 0 is null, followed by four sprite names.
        /// </summary>
        static private string[] JobSprite = new string[]
        {
            null,
            "TY_zhiyetubiao04",
            "TY_zhiyetubiao03",
            "TY_zhiyetubiao01",
            "TY_zhiyetubiao02",
        };
		/// <summary>
		/// ShowCard sets the bar sprite to 02 while the slider is below 1 and to 01 once it reaches
		/// 1.
		/// </summary>
		private string mJinDuTiao01sprite = "TY_jindutiao01";
		private string mJinDuTiao02sprite = "TY_jindutiao02";
		private string mjindutiao = "RightUp/dikuang/jindutiao";
        private string mStarNum = "RightUp/StarLevel";
        private string mZhiYeDes = "PinZhiKuang/ZhiYeDes";
        private string mZhiYeTuBiao = "RightUp/Zhiye/Icon";

        #region logic private member
        /// <summary>
        /// State for a single showing. Open creates it, and Close calls Destory and then drops it,
        /// so nothing carries over from one opening to the next.
        /// </summary>
        private class NonPersistenLogicMember
        {
            public int goonnum = 0;
			public List<CCMsgCardInfo> cardid = new List<CCMsgCardInfo>();

            /// <summary>
            /// Handle of the ShowCard coroutine. The coroutine is started on GameManager rather
            /// than on this panel, so it keeps running after the panel is gone unless Destory stops
            /// it.
            /// </summary>
            public Coroutine mRefresh = null;
			/// <summary>
			/// Set by ShowCard and read later by the skill and job press handlers.
			/// </summary>
			public WuJiangInfo wjinfo;
            /// <summary>
            /// Four stat values recomputed on each skill press, in the order ManLi, LingWu,
            /// JianRen, MinRui. Each is base + (Stars - 1) * grow.
            /// </summary>
            public float[] shuxingzhi = new float[4];
			/// <summary>
			/// Attack and magic of the main-commander slot, or 0 when that slot is empty. Open sets
			/// them before ShowCard starts.
			/// </summary>
			public float attack;
			public float magic;
			public GameObject pinzhikuang;
            public void Destory()
            {
                // Stopping the coroutine here, before Close destroys the panel, keeps ShowCard
                // from touching mUI2DBase after it is set to null.
                if (mRefresh != null)
                {
                    GameManager.GetSingleton().StopCoroutine(mRefresh);
                    mRefresh = null;
                }
                goonnum = 0;
				pinzhikuang = null;
			}
        }
        /// <summary>
        /// Created in Init; it holds nothing.
        /// </summary>
        private class PersistenLogicMember
        {

        }

        /// <summary>
        /// Multipliers copied from FightCfg on every Open. Only heroattack and mAddMagicByLingWu
        /// feed the tooltip formulas in SkillTypeOnClick.
        /// </summary>
        float heroattack;
		float defensePenetrate;
        float mAddMagicByLingWu;
        float mAddMagicPenetrateByLingWu;
        float mAddHPByJianRen;
        float mAddDefenseOrMagicDefByJianRen;
        float mAddCritDamageByMinRui;
        float mAddDodgeRatioByMinRui;

        NonPersistenLogicMember mNonPersistenLogicMember = null;
        PersistenLogicMember mPersistenLogicMember = null;
        /// <summary>
        /// Wraps OnEvent, which handles nothing and returns false.
        /// </summary>
        EventReceiver mEventReceiver;
        #endregion

        #region logic private func

        void RegistNonPersistenEvent()
        {
        }

        void UnRegistNonPersistenEvent()
        {
        }

        void RegistPersistenEvent()
        {

        }

        void UnRegistPersistenEvent()
        {

        }

        #endregion

        #region impletent base class
        /// <summary>
        /// Runs once before any Open. It sets up the persistent member and receiver and moves the
        /// state to init.
        /// </summary>
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(OnEvent);
            //dont move to open
            RegistPersistenEvent();
            mState = UIModulesState.init;
        }

        /// <summary>
        /// Undoes Init and moves the state to unInit.
        /// </summary>
        public override void UnInit()
        {
            UnRegistPersistenEvent();
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// Does nothing while already open, so a second call with a different hero id is ignored
        /// until Close runs.
        /// </summary>
        public void Open(int WuJiangID)
        {
            if(mState == UIModulesState.open)
            {
                return;
            }
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            // The panel is created fresh on every Open and destroyed in Close, so every component
            // lookup is relative to this new instance.
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIname, UI2DBase.DepthLevel.Level_1910, UI2DBase.IntractiveWhitSceneType.Default);
            mNonPersistenLogicMember.pinzhikuang = CommonUtils.GetGameObject(mUI2DBase,mPingzhikuang);
            mUI2DBase.Show("");
            mState = UIModulesState.open;
            // Update starts being called from here on. It reads components from mUI2DBase, which
            // is why this happens after Create2DUI.
            RegistUpdate();
            // The info panel stays hidden until ShowCard has filled it in.
            CommonUtils.GetComponent<Transform>(mUI2DBase, mRight).gameObject.SetActive(false);
            RegistNonPersistenEvent();
			
			//这里为拓展性写把倍数都获得一遍
			heroattack = Singleton<FightCfg>.GetSingleton().mAddAttackPowerByManLi;
			defensePenetrate = Singleton<FightCfg>.GetSingleton().mAddDefensePenetrateByManLi;
            
            mAddMagicByLingWu = Singleton<FightCfg>.GetSingleton().mAddMagicByLingWu;
            mAddMagicPenetrateByLingWu = Singleton<FightCfg>.GetSingleton().mAddMagicPenetrateByLingWu;
            mAddHPByJianRen = Singleton<FightCfg>.GetSingleton().mAddHPByJianRen;
            mAddDefenseOrMagicDefByJianRen = Singleton<FightCfg>.GetSingleton().mAddDefenseOrMagicDefByJianRen;
            mAddCritDamageByMinRui = Singleton<FightCfg>.GetSingleton().mAddCritDamageByMinRui;
            mAddDodgeRatioByMinRui = Singleton<FightCfg>.GetSingleton().mAddDodgeRatioByMinRui;

            // Attack and magic for the tooltip numbers come from the main-commander slot's JinJie
            // level. With no such slot both are 0, so every computed tooltip value becomes 0.
            KengWeiInfo kw = PlayState.mainPlayer.GetKengWeiInfoByJob(eFormationJob.EFJ_MainCommander);
            if (kw != null)
            {
                mNonPersistenLogicMember.attack = KengWei.CalculateAttackPower(kw, kw.mJinJieLevel, false);
                mNonPersistenLogicMember.magic = KengWei.CalculateMagicPower(kw, kw.mJinJieLevel, false);
            }
            else
            {
                mNonPersistenLogicMember.attack = 0;
                mNonPersistenLogicMember.magic = 0;
            }
            // StartCoroutine runs ShowCard at once up to its first yield. The frame and info-panel
            // setup therefore finish before the next line runs, and the bar animation continues on
            // later frames. The count of 1 means exactly one new card is animated.
            mNonPersistenLogicMember.mRefresh = GameManager.GetSingleton().StartCoroutine(ShowCard(WuJiangID, 1));
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mNewCardNum).gameObject.SetActive(false);
			
            OpenPost();
        }

        /// <summary>
        /// Runs in three phases, each guarded by mState == open: frame and particles, then the info
        /// panel and starting bar, then the animated growth. The continue button is bound only
        /// after all three.
        /// </summary>
        IEnumerator ShowCard(int wujiangid, int cardnum)
        {
            float tiaojian = 0f;
            WuJiangInfo wjinfo = PlayState.mainPlayer.GetWuJiangDataByID(wujiangid);
            mNonPersistenLogicMember.wjinfo = wjinfo;
            // Cards needed come from the star-up row for the hero's mPinZhi and current Stars. A
            // zero consumption falls back to the row for Stars - 1, and that value is used in the
            // divisions below.
            int cardneed = Singleton<HeroStarCfgMgr>.GetSingleton().GetHeroStarUpCfg((int)wjinfo.WuJiangCfg.mPinZhi, wjinfo.Stars).hCardConsume;
            if (cardneed == 0)
            {
                cardneed = Singleton<HeroStarCfgMgr>.GetSingleton().GetHeroStarUpCfg((int)wjinfo.WuJiangCfg.mPinZhi, wjinfo.Stars - 1).hCardConsume;
            }
            // The first two phases contain no yield, so they finish inside the StartCoroutine call
            // in Open.
            if (mState == UIModulesState.open)
            {
                CommonUtils.GetComponent<Transform>(mUI2DBase, mRight).gameObject.SetActive(false);
                CommonUtils.GetComponent<Transform>(mUI2DBase, mGoOnButton).gameObject.SetActive(false);
                GameObject pinzhikuang = CommonUtils.GetGameObject(mUI2DBase, mPingzhikuang);
                GameObject kuangParticle = CommonUtils.GetGameObject(mUI2DBase, mPinzhiKuangKb);
                UITexture pztexture = pinzhikuang.GetComponent<UITexture>();
                UITexture herotexture = CommonUtils.GetComponent<UITexture>(mUI2DBase, mHeroTexture);
                // The Kb frame effect stays hidden for this animation.
                kuangParticle.SetActive(false);
                // Textures are queued through UIAssetDelayCommandMgr with this UI as owner, so
                // they appear once loaded and not necessarily on this frame.
                Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayTexture(this, pztexture, GetPinZhiKuang(wjinfo.WuJiangCfg.mPinZhi), "CYX_KPK_TY_Alpha");
                CommonUtils.GetComponent<UILabel>(mUI2DBase, nNums).gameObject.SetActive(true);
                // Effect names come from the mPinZhi value. Both instances are re-centred to the
                // origin a few lines below.
                CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mParticlKB1).HandleCreate(GetParticl1(wjinfo.WuJiangCfg.mPinZhi));
                CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mParticleKB2).HandleCreate(GetParticl2(wjinfo.WuJiangCfg.mPinZhi));
                pinzhikuang.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
                CommonUtils.GetComponent<UILabel>(mUI2DBase, nNums).gameObject.SetActive(true);
                Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayTexture(this, herotexture, GetKP(wjinfo.WuJiangCfg.uId), "KP_TY_Alpha");
                // The large number on the card is the count being added, which is always 1 when
                // called from Open.
                CommonUtils.GetComponent<UILabel>(mUI2DBase, nNums).text = cardnum.ToString();
                CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mParticlKB1).mInstance.transform.localPosition = new Vector3(0, 0, 0);
                CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mParticleKB2).mInstance.transform.localPosition = new Vector3(0, 0, 0);
                mNonPersistenLogicMember.wjinfo.WuJiangCfg.SetDesSprite(CommonUtils.GetComponent<Transform>(mUI2DBase, mZhiYeDes).gameObject);
            }
            if (mState == UIModulesState.open)
            {
                // Second phase: reveal the info panel and the continue button, then fill in name,
                // quality, job, skills and card counts.
                CommonUtils.GetComponent<Transform>(mUI2DBase, mRight).gameObject.SetActive(true);
                CommonUtils.GetComponent<Transform>(mUI2DBase, mGoOnButton).gameObject.SetActive(true);
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mStarNum).text = wjinfo.Stars.ToString();
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mHeroName).text = CommonUtils.QualityTextColor(wjinfo.WuJiangCfg.strName, wjinfo.WuJiangCfg.mPinZhi);
                CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, mSprite_pinzhi), "JiChuTuBiao", PingZhiSprite[(int)wjinfo.WuJiangCfg.mPinZhi]);
                UISprite ss = CommonUtils.GetComponent<UISprite>(mUI2DBase, mSprite_ss);
                ss.spriteName = CommonUtils.GetSpriteNameForPinZhi(wjinfo.WuJiangCfg.mPinZhi);
                CommonUtils.AdjustSizeByResoruce(ss, 0, 0);
                // Resized to its source sprite first, then shrunk to 80%.
                ss.transform.localScale = new Vector3(0.8f, 0.8f, 1);
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mZhiYe).text = wjinfo.WuJiangCfg.GetJobName();
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mDingwei).text = wjinfo.WuJiangCfg.mDingWeiDesc;
                CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, mZhiYeTuBiao), wjinfo.WuJiangCfg.GetHeroJob());
                // Uses onPress rather than onClick, so ZhiyeOnclick receives both press-down and
                // release.
                UIEventListener.Get(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mSprite_zhiye).gameObject).onPress = ZhiyeOnclick;
                RefreshSkillUI(wjinfo.WuJiangCfg);
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mCardNum).text = wjinfo.WuJiangCardNum.ToString();
                // Together with mCardNum this reads as "have / need", for example "4" + "/10".
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mCardNumAndNeed).text = "/" + cardneed;
                // The bar starts at the count before the new cards, capped at 1. Example:
                // WuJiangCardNum 5, cardnum 1, cardneed 10 gives (5 - 1) / 10 = 0.4.
                tiaojian = ((float)(wjinfo.WuJiangCardNum-cardnum) / (float)cardneed) > 1 ? 1 : ((float)(wjinfo.WuJiangCardNum - cardnum) / (float)cardneed);
                CommonUtils.GetComponent<UISlider>(mUI2DBase, mScrollvalue).value = tiaojian;
                // If the bar is already full before any growth, the arrow and bar effect are shown
                // at once with fixed position and scale. Update applies the same placement when it
                // later sees the bar near 1.
                if (CommonUtils.GetComponent<UISlider>(mUI2DBase, mScrollvalue).value == 1)
                {
					CommonUtils.GetComponent<UISprite>(mUI2DBase, mJiantou).gameObject.SetActive(true);
					CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mParticl).HandleCreate();
					CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mParticl).mInstance.transform.localPosition = new Vector3(-3,79, 1000);
					CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mParticl).mInstance.transform.localScale = new Vector3(400,100,1);
                }
                else
                {
                    CommonUtils.GetComponent<UISprite>(mUI2DBase, mJiantou).gameObject.SetActive(false);
                }
            }

			if (mState == UIModulesState.open)
            {
                // Realtime waits keep the animation running even when Time.timeScale is changed.
                yield return new WaitForSecondsRealtime(0.4f);
                int i = 0;
                // The label counter starts at the pre-new count and goes up once per card, so it
                // ends at WuJiangCardNum.
                i = wjinfo.WuJiangCardNum - cardnum;
                GameObject jindutiao = CommonUtils.GetGameObject(mUI2DBase, mScrollvalue);
                // The growth helper is added for this animation only and removed after the loop.
                AutoGrowSlider auto = jindutiao.AddComponent<AutoGrowSlider>();
                auto.mGrowTime = 0.05f;
                auto.mGrowValue = 1f / cardneed;
                auto.mUISlider = CommonUtils.GetComponent<UISlider>(mUI2DBase, mScrollvalue);
                auto.mUISprite = CommonUtils.GetComponent<UISprite>(mUI2DBase, mScrollvalue);
                auto.mLastZeroValueInTopNeedReset = false;
                // Two opposite scale tweens form a squash and stretch: the first goes from (1,
                // 1.18) to (1.08, 1), the second goes back. Each lasts 0.05 s and uses the same
                // curve.
                TweenScale twscal = jindutiao.AddComponent<TweenScale>();
                twscal.enabled = false;
                twscal.from = new Vector3(1, 1.18f, 1);
                twscal.to = new Vector3(1.08f, 1, 1);
                twscal.style = UITweener.Style.Once;
                twscal.duration = 0.05f;
                twscal.animationCurve =new AnimationCurve( new Keyframe[]{new Keyframe(0,0,-0.8508855f,-0.8508855f),new Keyframe(1,1,-0.8437014f,-0.8437014f)});
                TweenScale twscal1 = jindutiao.AddComponent<TweenScale>();
                twscal1.enabled = false;
                twscal1.from = new Vector3(1.08f, 1, 1);
                twscal1.to = new Vector3(1, 1.18f, 1);
                twscal1.style = UITweener.Style.Once;
                twscal1.duration = 0.05f;
                twscal1.animationCurve = new AnimationCurve(new Keyframe[] { new Keyframe(0, 0, -0.8508855f, -0.8508855f), new Keyframe(1, 1, -0.8437014f, -0.8437014f) });
                // Per card: play the first tween, add 1/cardneed to the bar, pick the bar sprite,
                // wait 0.1 s, bump the label, play the return tween, wait 0.2 s. One card takes
                // about 0.3 s after the initial 0.4 s wait.
                for (int n = 0; n < cardnum; n++)
                {
                    twscal.enabled = true;
                    twscal.ResetToBeginning();
                    twscal.PlayForward();
                    auto.AddValue(1f / cardneed);
                    if (CommonUtils.GetComponent<UISlider>(mUI2DBase, mScrollvalue).value < 1f)
                    {
                        CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, mjindutiao), mJinDuTiao02sprite);
                    }
                    else
                    {
                        CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, mjindutiao), mJinDuTiao01sprite);
                    }
					yield return new WaitForSecondsRealtime(0.1f);
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, mCardNum).text = (++i).ToString();
                    twscal1.enabled = true;
                    twscal1.ResetToBeginning();
                    twscal1.PlayForward();
                    yield return new WaitForSecondsRealtime(0.2f);
                }
                // Remove the helper components added above so the bar node is left as it was
                // before the animation.
                GameObject.DestroyImmediate(jindutiao.GetComponent<TweenScale>());
                GameObject.DestroyImmediate(jindutiao.GetComponent<AutoGrowSlider>());
            }
            // The continue handler is attached only once the growth has finished, so the button
            // shown earlier does nothing until then.
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetComponent<UISprite>(mUI2DBase, mGoOnButton).gameObject, 9, GoOnOnCllck);
            // Posts a guide-UI event once the card is fully presented.
            Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_GUIDEUI_CLONE));
            yield return null;
        }

        /// <summary>
        /// Order matters. Update is unregistered and the coroutine stopped before the panel is
        /// destroyed and mUI2DBase set to null, because both read that field.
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
                ClosePost("");
            }
        }

        bool OnEvent(Event evt)
        {
            return false;
        }

        /// <summary>
        /// The 0.999 threshold treats a bar within float rounding of 1 as full. The activeSelf
        /// check creates the arrow effect once rather than every frame, while the below-full branch
        /// hides it and deletes the effect on every frame.
        /// </summary>
        public override void Update(float deltaTime)
        {
            if (CommonUtils.GetComponent<UISlider>(mUI2DBase, mScrollvalue).value > 0.999)
            {
                if (CommonUtils.GetComponent<UISprite>(mUI2DBase, mJiantou).gameObject.activeSelf == false)
                {
                    CommonUtils.GetComponent<UISprite>(mUI2DBase, mJiantou).gameObject.SetActive(true);
                    CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mParticl).HandleCreate();
                    CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mParticl).mInstance.transform.localPosition = new Vector3(-3, 79, 1000);
                    CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mParticl).mInstance.transform.localScale = new Vector3(400, 100, 1);
                }
            }
            else
            {
                CommonUtils.GetComponent<UISprite>(mUI2DBase, mJiantou).gameObject.SetActive(false);
                CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mParticl).HandleDelete();
            }

            // Builds up the held time for an icon press in unscaled time. The press handlers
            // compare it against 0.1 s on release and reset it.
            if (IsOnPress)
            {
                timesOnPress += Time.unscaledDeltaTime;
            }
        }
        #endregion


        /// <summary>
        /// Maps White, Green, Blue and Purple to 05 down to 02. Any other value falls through to
        /// 01.
        /// </summary>
        public static string GetPinZhiKuang(PinZhi pinzhi)
        {
            if (PinZhi.White == pinzhi) return "CYX_KPK_05";
            else if (PinZhi.Green == pinzhi) return "CYX_KPK_04";
            else if (PinZhi.Blue == pinzhi) return "CYX_KPK_03";
            else if (PinZhi.Purple == pinzhi) return "CYX_KPK_02";
            return "CYX_KPK_01";
        }
        /// <summary>
        /// Same mapping as GetPinZhiKuang, with the "KB_" prefix.
        /// </summary>
        public static string GetPB(PinZhi pinzhi)
        {
            if (PinZhi.White == pinzhi) return "KB_05";
            else if (PinZhi.Green == pinzhi) return "KB_04";
            else if (PinZhi.Blue == pinzhi) return "KB_03";
            else if (PinZhi.Purple == pinzhi) return "KB_02";
            return "KB_01";
        }
        /// <summary>
        /// Golden has its own entry here. Any value not listed falls back to the White effect.
        /// </summary>
        public static string GetParticl2(PinZhi pinzhi)
        {
            if (PinZhi.White == pinzhi) return "eff_ui_lw_yingxiongchouqu_bai_a";
            else if (PinZhi.Green == pinzhi) return "eff_ui_lw_yingxiongchouqu_lv_a";
            else if (PinZhi.Blue == pinzhi) return "eff_ui_lw_yingxiongchouqu_lan_a";
            else if (PinZhi.Purple == pinzhi) return "eff_ui_lw_yingxiongchouqu_zi_a";
            else if (PinZhi.Golden == pinzhi) return "eff_ui_lw_yingxiongchouqu_jin_a";
            return "eff_ui_lw_yingxiongchouqu_bai_a";
        }
        /// <summary>
        /// Same mapping as GetParticl2, without the "_a" suffix.
        /// </summary>
        public static string GetParticl1(PinZhi pinzhi)
        {
            if (PinZhi.White == pinzhi) return "eff_ui_lw_yingxiongchouqu_bai";
            else if (PinZhi.Green == pinzhi) return "eff_ui_lw_yingxiongchouqu_lv";
            else if (PinZhi.Blue == pinzhi) return "eff_ui_lw_yingxiongchouqu_lan";
            else if (PinZhi.Purple == pinzhi) return "eff_ui_lw_yingxiongchouqu_zi";
            else if (PinZhi.Golden == pinzhi) return "eff_ui_lw_yingxiongchouqu_jin";
            return "eff_ui_lw_yingxiongchouqu_bai";
        }
        /// <summary>
        /// The id is zero-padded to at least two digits: 7 becomes "KP_07" and 123 stays "KP_123".
        /// When ResourceManager reports the texture cannot be loaded, "KP_linshi" is returned
        /// instead.
        /// </summary>
        public static string GetKP(uint id)
        {
            string texname = string.Format("KP_{0:D2}", id);
            if (!ResourceControl.ResourceManager.GetSingleton().CanLoad(texname, typeof(Texture2D), ResourceControl.ResourceType.ASSET, "Resources", ResourceControl.AssetBundleFileExistLevel.Level1))
            {
                return "KP_linshi";
            }
            return string.Format("KP_{0:D2}", id);
        }
        
        /// <summary>
        /// Returns true when the FirstGetNewHeroUI module is in the close state.
        /// </summary>
        bool IsOpen()
        {
            FirstGetNewHeroUI ui = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<FirstGetNewHeroUI>();
            return ui.mState == UIModulesState.close;
        }

        /// <summary>
        /// Drives six star slots, RightUp/XinJi/1 to 6, using the hero's max star from
        /// HeroStarCfgMgr. Below max with more than 6 stars, slots 1 to stars-6 are lit and the
        /// rest greyed; for example, 8 stars with max 10 lights slots 1 and 2 and greys 3 to 6.
        /// </summary>
        void SetStars(int stars,WuJiangPropertyCfg wujiangcfg)
        {
            int max = Singleton<HeroStarCfgMgr>.GetSingleton().GetMaxStarByPinZhi((int)wujiangcfg.mPinZhi);
            if (stars > 6 && stars < max)
            {
                for (int n = 0; n < stars - 6; n++)
                {
                    CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, "RightUp/XinJi/" + (n + 1).ToString()), mJiChuTuBiaoMore, mStarSpriteMore);
                    CommonUtils.NewBrightIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, "RightUp/XinJi/" + (n + 1).ToString()));
                }
                for (int n = stars - 6; n < 6; n++)
                {
                    CommonUtils.NewGreyIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, "RightUp/XinJi/" + (n + 1).ToString()));
                }
            }
            else if (stars == max)
            {
                if (stars <= 6)
                {
                    for (int n = 0; n < stars; n++)
                    {
                        CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, "RightUp/XinJi/" + (n + 1).ToString()), mJiChuTuBiaoMore, mStarSpriteMore);
                        CommonUtils.NewBrightIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, "RightUp/XinJi/" + (n + 1).ToString()));
                    }
                    for (int n = stars; n < 6; n++)
                    {
                        CommonUtils.GetComponent<UISprite>(mUI2DBase, "RightUp/XinJi/" + (n + 1).ToString()).atlas = null;
                    }
                }
                else
                {
                    for (int n = 0; n < stars - 6; n++)
                    {
                        CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, "RightUp/XinJi/" + (n + 1).ToString()), mJiChuTuBiaoMore, mStarSpriteMore);
                        CommonUtils.NewBrightIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, "RightUp/XinJi/" + (n + 1).ToString()));
                    }
                    for (int n = stars - 6; n < 6; n++)
                    {
                        CommonUtils.GetComponent<UISprite>(mUI2DBase, "RightUp/XinJi/" + (n + 1).ToString()).atlas = null;
                    }
                }
            }
            else
            {
                // Fallback branch: light min(max, 6) slots, then grey those from index stars up to
                // that limit. For example, 4 stars with max 6 lights all six slots and then greys
                // 5 and 6.
                for (int n = 0; n < (max < 6 ? max : 6); n++)
                {
                    CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, "RightUp/XinJi/" + (n + 1).ToString()), mJiChuTuBiao, mStarSprite);
                    CommonUtils.NewBrightIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, "RightUp/XinJi/" + (n + 1).ToString()));
                }
                for (int n = stars; n < (max < 6 ? max : 6); n++)
                {
                    CommonUtils.NewGreyIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, ("RightUp/XinJi/" + (n + 1).ToString())));
                }
            }
        }
        /// <summary>
        /// Takes the first entry of each of four skill arrays. Slots 1 to 3 take icons from
        /// SkillPropertyCfg, and slot 4 from the passive-skill config. Each icon gets a 76x76
        /// trigger collider so NGUI delivers presses to SkillTypeOnClick.
        /// </summary>
        private void RefreshSkillUI(WuJiangPropertyCfg wjcfg)
        {
            uint[] skills = new uint[4] { wjcfg.mSkillA[0], wjcfg.mSkillB[0], wjcfg.mMingJiang[0], wjcfg.mBeiDongs[0] };
            SkillBeiDongPropertyCfg beidongskillpropertycfg = Singleton<SkillBeiDongPropertyCfgMgr>.GetSingleton().GetPropertyCfg(skills[skills.Length - 1]);
            for (int i = 0; i < skills.Length; i++)
            {
                SkillPropertyCfg cfg = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(skills[i]);
                UISprite sprite = CommonUtils.GetComponent<UISprite>(mUI2DBase, string.Format(mSkill, i + 1));
                if (i < skills.Length - 1)
                {
                    Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayIcon(this,sprite,cfg.uIconAtlasName, cfg.uIconSpriteName, 2, null);
                }
                else
                {
                    Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayIcon(this,sprite, beidongskillpropertycfg.mIconAtlasName, beidongskillpropertycfg.mIconSpriteName, 2, null);
                }
                BoxCollider collider = sprite.transform.gameObject.AddComponent<BoxCollider>();
                collider.size = new Vector3(76,76, 0);
                collider.isTrigger = true;
                UIEventListener.Get(sprite.transform.gameObject).onPress = SkillTypeOnClick;
            }
        }
		
        /// <summary>
        /// Shared by the skill and job press handlers. Update builds it up while IsOnPress is true.
        /// </summary>
        float timesOnPress;
        bool IsOnPress;
        /// <summary>
        /// On press-down it shows a tooltip. On release it closes the tooltip if the press lasted
        /// over 0.1 s; otherwise it treats the press as a tap and shows the tooltip again with the
        /// extra 1.0f argument.
        /// </summary>
        private void SkillTypeOnClick(GameObject go, bool state)
        {
            uint[] skills = new uint[4] { mNonPersistenLogicMember.wjinfo.WuJiangCfg.mSkillA[0], mNonPersistenLogicMember.wjinfo.WuJiangCfg.mSkillB[0], mNonPersistenLogicMember.wjinfo.WuJiangCfg.mMingJiang[0], mNonPersistenLogicMember.wjinfo.WuJiangCfg.mBeiDongs[0] };
            // Example: fManLi 10, fManLiGrow 2 and Stars 3 give 10 + 2 * 2 = 14.
            mNonPersistenLogicMember.shuxingzhi[0] = mNonPersistenLogicMember.wjinfo.WuJiangCfg.fManLi + (mNonPersistenLogicMember.wjinfo.Stars - 1) * mNonPersistenLogicMember.wjinfo.WuJiangCfg.fManLiGrow;
            mNonPersistenLogicMember.shuxingzhi[1] = mNonPersistenLogicMember.wjinfo.WuJiangCfg.fLingWu + (mNonPersistenLogicMember.wjinfo.Stars - 1) * mNonPersistenLogicMember.wjinfo.WuJiangCfg.fLingWuGrow;
            mNonPersistenLogicMember.shuxingzhi[2] = mNonPersistenLogicMember.wjinfo.WuJiangCfg.fJianRen + (mNonPersistenLogicMember.wjinfo.Stars - 1) * mNonPersistenLogicMember.wjinfo.WuJiangCfg.fJianRenGrow;
            mNonPersistenLogicMember.shuxingzhi[3] = mNonPersistenLogicMember.wjinfo.WuJiangCfg.fMinRui + (mNonPersistenLogicMember.wjinfo.Stars - 1) * mNonPersistenLogicMember.wjinfo.WuJiangCfg.fMinRuiGrow;

			// Continuing the example, with heroattack 0.01 and attack 1000 the result is (14 *
			// 0.01 + 1) * 1000 = 1140.
			float heroAttackValue = ((mNonPersistenLogicMember.shuxingzhi[0]) * heroattack + 1) * mNonPersistenLogicMember.attack;	//英雄攻击=(人数力量参数*人力参数修正百分比+1)*本体攻击
			float heroMagicValue = ((mNonPersistenLogicMember.shuxingzhi[1]) * mAddMagicByLingWu + 1) * mNonPersistenLogicMember.magic;

			// The parent node name gives the slot: 1 to 3 are regular skills and 4 is the passive,
			// matching the paths built in RefreshSkillUI.
			int onTouchType = int.Parse(go.transform.parent.name);
            IsOnPress = state;
            string des;
            if (onTouchType != 4)
            {
                SkillPropertyCfg cfg = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(skills[onTouchType - 1]);
                if (state)
                {
                    // The second description entry is used when there is more than one, otherwise
                    // the first.
                    if (cfg.strSkillDesc1.Count>1)
                    {
                        des = cfg.strSkillDesc1[1];
                    }else
                    {
                        des = cfg.strSkillDesc1[0];
                    }
                    int value;
                    // A purely numeric description is a buff id. The tooltip then formats that
                    // buff's description with attack and magic scaled by its coefficients.
                    // Otherwise the description is itself the format string, with four
                    // placeholders.
                    if (Int32.TryParse(des, out value))
                    {
                        Buff buff = Singleton<BuffManager>.GetSingleton().GetBuffTemplate((uint)value);
						// Values are truncated toward zero by the int cast and then made positive.
						// SkillTypeStr on CallSuccessUI is indexed by the 1-to-4 slot number.
						Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Showjineng(MovieManager.MovieTextFormatConvertToView(
							string.Format (buff.mBuffDesc
								, Mathf.Abs ((int)(heroAttackValue * buff.attackxishu))
								, Mathf.Abs ((int)(heroMagicValue * buff.magicxishu)))),
							cfg.strSkillName, CallSuccessUI.SkillTypeStr[onTouchType], new Vector2(Input.mousePosition.x, Input.mousePosition.y));
                    }
                    else
                    {
                        // Example: 1140 * mAttackPowerInc_1 0.5 * iDamageCount 2 gives {0} = 1140.
                        Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Showjineng(
							MovieManager.MovieTextFormatConvertToView(
							string.Format(des
								, Mathf.Abs((int)(heroAttackValue * cfg.mAttackPowerInc_1 * cfg.iDamageCount))
								, Mathf.Abs((int)(heroMagicValue * cfg.mMagicPowerInc_1* cfg.iDamageCount))
								, Mathf.Abs((int)(heroAttackValue * cfg.mAttackPowerInc_2 * cfg.iDamageCount))
								, Mathf.Abs((int)(heroMagicValue * cfg.mMagicPowerInc_2 * cfg.iDamageCount)))),
								cfg.strSkillName, CallSuccessUI.SkillTypeStr[onTouchType], new Vector2(Input.mousePosition.x, Input.mousePosition.y));
                    }
                }
                else
                {
                    if (timesOnPress > 0.1f)
                    {
                        Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Close();
                    }
                    else
                    {
                        if (cfg.strSkillDesc1.Count > 1)
                        {
                            des = cfg.strSkillDesc1[1];
                        }
                        else
                        {
                            des = cfg.strSkillDesc1[0];
                        }
                        int value;
                        if (Int32.TryParse(des, out value))
                        {
                            Buff buff = Singleton<BuffManager>.GetSingleton().GetBuffTemplate((uint)value);
							Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Showjineng(
								MovieManager.MovieTextFormatConvertToView(
								string.Format (buff.mBuffDesc
									, Mathf.Abs ((int)(heroAttackValue * buff.attackxishu))
									, Mathf.Abs ((int)(heroMagicValue * buff.magicxishu)))),
								cfg.strSkillName, CallSuccessUI.SkillTypeStr[onTouchType], new Vector2(Input.mousePosition.x, Input.mousePosition.y), 1.0f);
                        }
                        else
                        {
                            Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Showjineng(
								MovieManager.MovieTextFormatConvertToView(
								string.Format(des
									, Mathf.Abs((int)(heroAttackValue * cfg.mAttackPowerInc_1 * cfg.iDamageCount))
									, Mathf.Abs((int)(heroMagicValue * cfg.mMagicPowerInc_1 * cfg.iDamageCount))
									, Mathf.Abs((int)(heroAttackValue * cfg.mAttackPowerInc_2 * cfg.iDamageCount))
									, Mathf.Abs((int)(heroMagicValue * cfg.mMagicPowerInc_2 * cfg.iDamageCount)))),
								cfg.strSkillName, CallSuccessUI.SkillTypeStr[onTouchType], new Vector2(Input.mousePosition.x, Input.mousePosition.y), 1.0f);
                        }
                    }
                    timesOnPress = 0;
                }
            }
            else
            {
                // For the passive, the description is picked from mStrSkillDesc2 before checking
                // press state. A non-numeric description is shown as is, with no placeholders
                // filled.
                SkillBeiDongPropertyCfg cfg = Singleton<SkillBeiDongPropertyCfgMgr>.GetSingleton().GetPropertyCfg(skills[onTouchType - 1]);
                if (cfg.mStrSkillDesc2.Count > 1)
                {
                    des = cfg.mStrSkillDesc2[1];
                }
                else
                {
                    des = cfg.mStrSkillDesc2[0];
                }
                int value;
                if (state)
                {
                    if (Int32.TryParse(des, out value))
                    {
                        Buff buff = Singleton<BuffManager>.GetSingleton().GetBuffTemplate((uint)value);
						Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Showjineng(
							MovieManager.MovieTextFormatConvertToView(
							string.Format(buff.mBuffDesc
								, Mathf.Abs((int)(heroAttackValue * buff.attackxishu))
								, Mathf.Abs((int)(heroMagicValue * buff.magicxishu)))),
							cfg.mStrSkillName, CallSuccessUI.SkillTypeStr[onTouchType], new Vector2(Input.mousePosition.x, Input.mousePosition.y));
                    }
                    else
                    {
                        Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Showjineng(MovieManager.MovieTextFormatConvertToView(des), cfg.mStrSkillName, CallSuccessUI.SkillTypeStr[onTouchType], new Vector2(Input.mousePosition.x, Input.mousePosition.y));
                    }
                }
                else
                {
                    if (timesOnPress > 0.1f)
                    {
                        Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Close();
                    }
                    else
                    {
                        if (Int32.TryParse(des, out value))
                        {
                            Buff buff = Singleton<BuffManager>.GetSingleton().GetBuffTemplate((uint)value);
							Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Showjineng(
								MovieManager.MovieTextFormatConvertToView(
								string.Format(buff.mBuffDesc
									, Mathf.Abs((int)(heroAttackValue * buff.attackxishu))
									, Mathf.Abs((int)(heroMagicValue * buff.magicxishu)))),
								cfg.mStrSkillName, CallSuccessUI.SkillTypeStr[onTouchType], new Vector2(Input.mousePosition.x, Input.mousePosition.y), 1.0f);
                        }
                        else
                        {
                            Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Showjineng(MovieManager.MovieTextFormatConvertToView(des), cfg.mStrSkillName, CallSuccessUI.SkillTypeStr[onTouchType], new Vector2(Input.mousePosition.x, Input.mousePosition.y), 1.0f);
                        }
                    }
                    timesOnPress = 0;
                }
            }
        }

        /// <summary>
        /// The continue button bound at the end of ShowCard closes the panel.
        /// </summary>
        private void GoOnOnCllck(GameObject go)
        {
            Close();
        }
        /// <summary>
        /// Same press and tap pattern as SkillTypeOnClick. "[00ff00]" and "[-]" are NGUI color tags
        /// around the job name, followed by the job description on a new line.
        /// </summary>
        private void ZhiyeOnclick(GameObject go, bool state)
        {
            IsOnPress = state;
            if (state)
            {
                Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Show("[00ff00] "  + mNonPersistenLogicMember.wjinfo.WuJiangCfg.GetJobName() + "[-]\n" + mNonPersistenLogicMember.wjinfo.WuJiangCfg.GetJobDes(), new Vector2(Input.mousePosition.x, Input.mousePosition.y));
            }else
            {
                if (timesOnPress > 0.1f)
                {
                    Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Close();
                }
                else
                {
                    Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Show("[00ff00] " + mNonPersistenLogicMember.wjinfo.WuJiangCfg.GetJobName() + "[-]\n" + mNonPersistenLogicMember.wjinfo.WuJiangCfg.GetJobDes(), new Vector2(Input.mousePosition.x, Input.mousePosition.y), 1);
                }
                timesOnPress = 0;
            }
        }
        /// <summary>
        /// Shows the job tooltip in tap mode in a single call, with no press timing.
        /// </summary>
        private void ZhiyeOnclickOnce(GameObject go)
        {
            Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Show("[00ff00] " + mNonPersistenLogicMember.wjinfo.WuJiangCfg.GetJobName() + "[-]\n" + mNonPersistenLogicMember.wjinfo.WuJiangCfg.GetJobDes(), new Vector2(Input.mousePosition.x, Input.mousePosition.y), 1);
        }
    }
}
