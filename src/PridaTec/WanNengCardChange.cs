/*
 * Converts goods counted under "WNKP1" into cards for one WuJiangInfo, and shows the card progress
 * toward the next star. Open builds the 2D UI and reads the conversion rate for the record's
 * mPinZhi. It fills the labels through RefreshUI, sets the slider to cards held over hCardConsume,
 * binds the close and both exchange buttons, and then registers for
 * EN_WUJIANG_ATTRIBUTEUPDATE_CARDNUM. The click handlers only send NET_CCMsgRequestChangeCardNum
 * and play effects. Local counts change only when that event reaches OnEvent, which refreshes the
 * labels, animates the slider and sets IsInUpDate so that Update can switch the bar sprite. Init
 * and UnInit bracket the module's lifetime, while Open and Close create and drop the per-opening
 * state.
 */
namespace PridaTec
{
    using NetProto;
    using ProtoBuf;
    using UnityEngine;

    internal class WanNengCardChange : BaseUI
    {
        /// <summary>
        /// Set by OnEvent after each card count update. While it is true, Update checks the slider
        /// every frame, and it is cleared once the slider passes 0.99.
        /// </summary>
        private bool IsInUpDate;
        /// <summary>
        /// Per-opening state. It is created in Open and set to null in Close, so every handler
        /// below assumes the window is open.
        /// </summary>
        private NonPersistenLogicMember mNonPersistenLogicMember;
        private PersistenLogicMember mPersistenLogicMember;
        private string mUIName = "WanNengSuiPianDuiHuan";
        /// <summary>
        /// The node at mCardNum carries a UISlider, a UILabel and the AutoGrowSlider together, so
        /// the bar value, the "/need" text and the grow animation all live on one node.
        /// </summary>
        private string mCardNum = "RightUp/CardNum";
        private string mChangeOneButton = "RightUp/ChangeOnce";
        private string mChangeTenthButton = "RightUp/ChangeTenth";
        private string mWanNengCardNum = "RightUp/DuiHuanKuang/WNCard";
        private string mStrDes = "RightUp/DuiHuanKuang/Value";
        private string mCloseButton = "RightUp/CloseButton";
        private string mChangeCardValue = "RightUp/ChangeTenth/Value";
        private string mChangeCardNeedWNcardnum = "RightUp/ChangeOnce/DuiHuanNum";
        private string mChangeCardMoreNeednum = "RightUp/ChangeTenth/DuiHuanNum";
        private string mPinZhi = "RightUp/1";
        private string mIcon = "RightUp/1/Icon";
        private string mParticle1 = "RightUp/Particle1";
        private string mParticle2 = "RightUp/Particle2";
        private string mParticle3 = "RightUp/Particle3";
        private string mLevel = "RightUp/CardNum/Level/Value";
        private string mParticle_jingpin = "RightUp/DuiHuanKuang/Particle_jingpin";
        private string mjindutiao = "RightUp/CardNum/JinDuTiao";
        /// <summary>
        /// Bar sprites: the 01 sprite is used once the slider is full, and the 02 sprite is used
        /// while it is below full.
        /// </summary>
        private string mJinDuTiao01sprite = "TY_jindutiao01";
        private string mJinDuTiao02sprite = "TY_jindutiao02";
        private string mJinduParticle = "RightUp/CardNum/JinduParticle";
        private string mCards = "RightUp/Cards";
        private EventReceiver mEventReceiver;

        /// <summary>
        /// Shows msg by posting a short-prompt event with the text under the "MSG" parameter.
        /// </summary>
        private void BoxMsg(string msg)
        {
            Event event2 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
            event2.AddParam("MSG", msg);
            Singleton<EventManager>.GetSingleton().PostEvent(event2);
        }

        /// <summary>
        /// Does nothing unless open, so a second call is harmless. Update and the event are
        /// unregistered before the state and mUI2DBase are released, because both handlers read
        /// them.
        /// </summary>
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                UnRegistUpdate();
                // Removes the particle that Open created on mParticle_jingpin.
                CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, this.mParticle_jingpin).HandleDelete();
                UnRegistNonPersistenEvent();
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;
            }
        }

        private void CloseOnClick(GameObject go)
        {
            Close();
        }

        /// <summary>
        /// Finish callback for AutoGrowSlider. It re-enables the two button colliders that OnEvent
        /// turned off while the bar grows.
        /// </summary>
        private void EnableBoxCollider()
        {
            ((Collider) CommonUtils.GetComponent<BoxCollider>(mUI2DBase, this.mChangeOneButton)).enabled = true;

            ((Collider) CommonUtils.GetComponent<BoxCollider>(mUI2DBase, this.mChangeTenthButton)).enabled = true;
        }

        /// <summary>
        /// Only creates the receiver and binds it to OnEvent. The card-num event itself is
        /// registered per opening in Open.
        /// </summary>
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(OnEvent);
            RegistPersistenEvent();
            mState = UIModulesState.init;
        }

        /// <summary>
        /// Integer division gives the number of whole conversions the player can afford. For
        /// example, 25 held at a rate of 10 gives 2 and sends a request for 1, while 7 gives 0 and
        /// shows prompt string 101167 instead. The local counts stay unchanged until the server's
        /// update event arrives.
        /// </summary>
        private void mOnceButtonOnClick(GameObject go)
        {
            if ((mNonPersistenLogicMember.WNcards/mNonPersistenLogicMember.WNcardChange) >= 1)
            {
                var MS = new CCMsgCardInfo();
                MS.WuJiangID = (int) (mNonPersistenLogicMember.WJinfo.WuJiangCfg.uId);
                MS.Count = 1;
                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestChangeCardNum, MS,
                    ENetSession.ENS_C2S);
                CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mParticle1).HandleCreate();
                CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mParticle2).HandleCreate();
                CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mParticle3).HandleCreate();
                Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_071",
                    UISoundManager.UISoundType._force, 0f);
            }
            else
            {
                BoxMsg(StrTable.getStr(101167, "Code.txt"));
            }
        }

        /// <summary>
        /// Requests as many conversions as can be afforded, capped at 10. For example, 25/10 gives
        /// 2 and sends 2, while 130/10 gives 13 and sends 10. RefreshUI hides this button while the
        /// quotient is 1 or less.
        /// </summary>
        private void mTenButtonOnClick(GameObject go)
        {
            var MS = new CCMsgCardInfo();
            MS.WuJiangID = (int) (mNonPersistenLogicMember.WJinfo.WuJiangCfg.uId);
            MS.Count = (mNonPersistenLogicMember.WNcards/mNonPersistenLogicMember.WNcardChange) > 10
                ? 10
                : (mNonPersistenLogicMember.WNcards/mNonPersistenLogicMember.WNcardChange);
            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestChangeCardNum, MS,
                ENetSession.ENS_C2S);
            CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mParticle1).HandleCreate();
            CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mParticle2).HandleCreate();
            CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mParticle3).HandleCreate();
            Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_072", UISoundManager.UISoundType._force,
                0f);
        }

        /// <summary>
        /// Handles only the card-num update and returns false for every event.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            EEventName name = evt.GetName();
            if (name == EEventName.EN_WUJIANG_ATTRIBUTEUPDATE_CARDNUM)
            {
                mNonPersistenLogicMember.WJinfo.WuJiangCardNum = (int) evt.GetParam("Value");

                mNonPersistenLogicMember.WNcards = CommonUtils.GetGoodsCount("WNKP1");
                RefreshUI();
                //修改经验条
                float from = CommonUtils.GetComponent<UISlider>(mUI2DBase, this.mCardNum).value;
                // from is the slider value before this update, and to is cards over need, clamped
                // to 1. For example, 30 cards against a need of 50 gives 0.6, so a slider at 0.4
                // grows by 0.2.
                float to = (((float) mNonPersistenLogicMember.WJinfo.WuJiangCardNum)/
                            ((float) mNonPersistenLogicMember.mCardNeed)) > 1
                    ? 1
                    : (((float) mNonPersistenLogicMember.WJinfo.WuJiangCardNum)/
                       ((float) mNonPersistenLogicMember.mCardNeed));
                // Animates only when the target is higher than the current value. Equal or lower
                // targets leave the slider and the buttons as they are. Both buttons stay disabled
                // until the grow animation calls EnableBoxCollider, which blocks further requests
                // while it plays.
                if (to - from > 0.0000001)
                {
                    ((Collider) CommonUtils.GetComponent<BoxCollider>(mUI2DBase, this.mChangeOneButton)).enabled = false;
                    ((Collider) CommonUtils.GetComponent<BoxCollider>(mUI2DBase, this.mChangeTenthButton)).enabled =
                        false;
                    // Replaces the 0.1 set in Open with the whole difference.
                    mNonPersistenLogicMember.mAutGrowSlider.mGrowValue = to - from;
                    mNonPersistenLogicMember.mAutGrowSlider.AddValue(to - from);
                    mNonPersistenLogicMember.mAutGrowSlider.mFinsh =
                        new AutoGrowSlider.PlayFinsh(EnableBoxCollider);
                }
                // Writes the need, for example "/50", to the label on the bar node, and the count
                // to mCards.
                CommonUtils.GetComponent<UILabel>(mUI2DBase, this.mCardNum).text = "/" +
                                                                                   mNonPersistenLogicMember.mCardNeed;

                CommonUtils.GetComponent<UILabel>(mUI2DBase, this.mCards).text =
                    mNonPersistenLogicMember.WJinfo.WuJiangCardNum.ToString();
                // Flashes the count green, replays the scale tween from its start, and turns the
                // count back to white when the tween finishes.
                CommonUtils.GetComponent<UILabel>(mUI2DBase, this.mCards).color = Color.green;
                TweenScale gen = CommonUtils.GetComponent<TweenScale>(mUI2DBase, this.mCards);
                gen.ResetToBeginning();
                gen.enabled = true;
                gen.SetOnFinished(() =>
                {
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, this.mCards).color = Color.white;
                });
                // Set even when no growth started, so Update still checks whether the bar is full.
                IsInUpDate = true;
            }
            return false;
        }

        /// <summary>
        /// Only acts when not already open. WJinfo and WNcardChange are filled before RefreshUI
        /// because RefreshUI divides by WNcardChange and reads WJinfo.
        /// </summary>
        public void Open(WuJiangInfo wujianginfo)
        {
            if (mState != UIModulesState.open)
            {
                mNonPersistenLogicMember = new NonPersistenLogicMember();
                mNonPersistenLogicMember.WJinfo = wujianginfo;

                mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1910,
                    UI2DBase.IntractiveWhitSceneType.Default);
                mUI2DBase.Show();
                mNonPersistenLogicMember.WNcardChange =
                    Singleton<HeroStarCfgMgr>.GetSingleton().GetWNCardChangeNumByPinZhi(
                        wujianginfo.WuJiangCfg.mPinZhi);
                RefreshUI();

                mState = UIModulesState.open;
                mNonPersistenLogicMember.WJCardsBefore = wujianginfo.WuJiangCardNum;

                this.RegistUpdate();

                var particleSystem = CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, this.mParticle_jingpin);
                particleSystem.HandleCreate();
                particleSystem.mInstance.transform.localPosition = new Vector3(-168, 14);

                // All three buttons are bound through UIButtonDelayMgr with the same argument, 9.
                Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this,
                    CommonUtils.GetComponent<UISprite>(mUI2DBase, mCloseButton).gameObject,
                    9, new UIEventListener.VoidDelegate(CloseOnClick));

                Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this,
                    CommonUtils.GetComponent<UISprite>(mUI2DBase, mChangeOneButton).gameObject,
                    9, new UIEventListener.VoidDelegate(mOnceButtonOnClick));
                Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this,
                    CommonUtils.GetComponent<UISprite>(mUI2DBase, mChangeTenthButton).gameObject,
                    9, new UIEventListener.VoidDelegate(mTenButtonOnClick));
                // Shows Stars. The star-up config is then looked up by mPinZhi and the current
                // Stars, and its hCardConsume is the card need.
                CommonUtils.GetComponent<UILabel>(mUI2DBase, this.mLevel).text =
                    wujianginfo.Stars.ToString();
                //修改经验条
                HeroStarUpCfg herostarup =
                    Singleton<HeroStarCfgMgr>.GetSingleton().GetHeroStarUpCfg(
                        ((int) mNonPersistenLogicMember.WJinfo.WuJiangCfg.mPinZhi), mNonPersistenLogicMember.WJinfo.Stars);
                // Cards over need, clamped to 1. For example, 120 cards of 100 gives 1.
                CommonUtils.GetComponent<UISlider>(mUI2DBase, this.mCardNum).value =
                    (mNonPersistenLogicMember.WJinfo.WuJiangCardNum/((float) herostarup.hCardConsume)) > 1
                        ? 1
                        : (mNonPersistenLogicMember.WJinfo.WuJiangCardNum/((float) herostarup.hCardConsume));
                CommonUtils.GetComponent<UILabel>(mUI2DBase, this.mCardNum).text = "/" +
                                                                                   herostarup.hCardConsume.ToString();
                CommonUtils.GetComponent<UILabel>(mUI2DBase, this.mCards).text =
                    mNonPersistenLogicMember.WJinfo.WuJiangCardNum.ToString();

                // Defaults for the grow animation. OnEvent later sets mGrowValue per update.
                // mCardNeed is cached here so that OnEvent can compute its target.
                mNonPersistenLogicMember.mAutGrowSlider =
                    CommonUtils.GetComponent<AutoGrowSlider>(mUI2DBase, this.mCardNum);
                mNonPersistenLogicMember.mAutGrowSlider.mGrowTime = 0.05f;
                mNonPersistenLogicMember.mAutGrowSlider.mGrowValue = 0.1f;
                mNonPersistenLogicMember.mCardNeed = herostarup.hCardConsume;

                // A bar below full gets the 02 sprite. A full bar gets the 01 sprite plus the
                // progress particle, with the same position and scale that Update uses.
                if (((UIProgressBar) CommonUtils.GetComponent<UISlider>(mUI2DBase, this.mCardNum)).value < 1f)
                {
                    CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, this.mjindutiao),
                        this.mJinDuTiao02sprite);
                }
                else
                {
                    CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, this.mjindutiao),
                        this.mJinDuTiao01sprite);
                    var particleSystem2 =
                        CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, this.mJinduParticle);
                    particleSystem2.HandleCreate();
                    particleSystem2.mInstance.transform.localPosition = new Vector3(0f, -48f, 1000f);
                    particleSystem2.mInstance.transform.localScale = new Vector3(400f, 120f, 1f);
                }
                // Registered last, once the per-opening state is fully filled, because OnEvent
                // reads it.
                RegistNonPersistenEvent();
            }
        }

        /// <summary>
        /// Rereads the goods count and redraws the held count, the per-conversion cost, the quality
        /// frame and the big head icon. The head icon is loaded through the delay manager. It then
        /// lays out the buttons by q = WNcards / WNcardChange.
        /// </summary>
        private void RefreshUI()
        {
            mNonPersistenLogicMember.WNcards = CommonUtils.GetGoodsCount("WNKP1");
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mWanNengCardNum).text =
                string.Format(StrTable.getStr(101164, "Code.txt"), mNonPersistenLogicMember.WNcards);
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mChangeCardNeedWNcardnum).text =
                string.Format("x{0}", mNonPersistenLogicMember.WNcardChange);
            CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, this.mPinZhi),
                AnyItemUI.GetPinJieAltasName(mNonPersistenLogicMember.WJinfo.WuJiangCfg.mPinZhi),
                AnyItemUI.GetPinJieSpriteName(mNonPersistenLogicMember.WJinfo.WuJiangCfg.mPinZhi));
            Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayIcon(this,
                CommonUtils.GetComponent<UISprite>(mUI2DBase, this.mIcon),
                mNonPersistenLogicMember.WJinfo.WuJiangCfg.uBigHeadAtalsName,
                mNonPersistenLogicMember.WJinfo.WuJiangCfg.uBigHeadSpriteName, UIAssetDelayCommandMgr.Priority.NguiHigh);
            // When q is 0 or 1, the single button moves to a fixed position and the multi button
            // is hidden.
            if ((mNonPersistenLogicMember.WNcards/mNonPersistenLogicMember.WNcardChange) <= 1)
            {
                CommonUtils.GetComponent<UISprite>(mUI2DBase, this.mChangeOneButton).gameObject.transform.localPosition
                    =
                    new Vector3(-417, -402);


                CommonUtils.GetComponent<UISprite>(mUI2DBase, this.mChangeTenthButton).gameObject.SetActive(false);
            }
            else if ((mNonPersistenLogicMember.WNcards/mNonPersistenLogicMember.WNcardChange) > 1 &&
                     (mNonPersistenLogicMember.WNcards/mNonPersistenLogicMember.WNcardChange) < 10)
            {
                // When q is 2 to 9, the multi button shows q through string 101165 and costs q
                // times the rate. For example, q = 4 at a rate of 10 gives "x40".
                CommonUtils.GetComponent<UISprite>(mUI2DBase, mChangeTenthButton).gameObject.SetActive(true);
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mChangeCardValue).text =
                    string.Format(StrTable.getStr(101165, "Code.txt"),
                        (mNonPersistenLogicMember.WNcards/mNonPersistenLogicMember.WNcardChange));
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mChangeCardMoreNeednum).text =
                    string.Format("x{0}",
                        (mNonPersistenLogicMember.WNcards/mNonPersistenLogicMember.WNcardChange)*
                        mNonPersistenLogicMember.WNcardChange);
            }
            else
            {
                // When q is 10 or more, the text is fixed to string 101166 and the cost is 10
                // times the rate, for example "x100".
                CommonUtils.GetComponent<UISprite>(mUI2DBase, mChangeTenthButton).gameObject.SetActive(true);
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mChangeCardValue).text =
                    StrTable.getStr(101166, "Code.txt");
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mChangeCardMoreNeednum).text =
                    string.Format("x{0}", mNonPersistenLogicMember.WNcardChange*10);
            }
        }

        private void RegistPersistenEvent()
        {
        }

        private void RegistNonPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.EN_WUJIANG_ATTRIBUTEUPDATE_CARDNUM);
        }

        /// <summary>
        /// Active only after a card update. Above 0.99 it shows the full sprite, creates the
        /// progress particle and clears the flag. Otherwise it sets the 02 sprite again each frame
        /// until the bar crosses that mark or the window closes.
        /// </summary>
        public override void Update(float deltaTime)
        {
            if (IsInUpDate)
            {
                if (CommonUtils.GetComponent<UISlider>(mUI2DBase, this.mCardNum).value > 0.99)
                {
                    CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, this.mjindutiao),
                        this.mJinDuTiao01sprite);
                    var particleSystem =
                        CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, this.mJinduParticle);
                    particleSystem.HandleCreate();
                    particleSystem.mInstance.transform.localPosition = new Vector3(0f, -48f, 1000f);
                    particleSystem.mInstance.transform.localScale = new Vector3(400f, 120f, 1f);
                    IsInUpDate = false;
                    return;
                }
                CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, this.mjindutiao),
                    this.mJinDuTiao02sprite);
            }
        }

        private void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_WUJIANG_ATTRIBUTEUPDATE_CARDNUM);
        }

        private void UnRegistPersistenEvent()
        {
        }

        /// <summary>
        /// UnRegistNonPersistenEvent uses mEventReceiver, so Close has to run before this if the
        /// window is open.
        /// </summary>
        public override void UnInit()
        {
            UnRegistPersistenEvent();
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// WNcardChange is the goods cost of one conversion, taken from config. WNcards is the
        /// current goods count, and mCardNeed is the hCardConsume for the current star.
        /// </summary>
        private class NonPersistenLogicMember
        {
            public AutoGrowSlider mAutGrowSlider;
            public int WNcardChange;
            public int WJCardsBefore;
            public int WNcards;
            public int mCardNeed;
            public WuJiangInfo WJinfo;

            public void Destory()
            {
            }
        }

        private class PersistenLogicMember
        {
        }
    }
}
