/*
 * Shows a window that presents a next-login hero prize and counts down to the moment it can be
 * claimed. The window names the hero, fills five skill slots with icons and descriptions, and
 * enables the claim button once that moment has passed and the reward is not yet taken. Open
 * builds per-opening state from the prize and hero configs, binds the buttons, selects slot 1, and
 * sets the claim button through RefreshTimes. Update then ticks the countdown each frame. Clicking
 * a skill icon runs SelectSkillInfo, which rewrites the description and sets which movie
 * ShowSkillClick plays. Claiming sends a request, and the success event handled in OnEvent greys
 * the button.
 */
using UnityEngine;
using System;
using ProtoBuf;

namespace PridaTec
{
    /// <summary>
    /// Lifecycle is Init once, then any number of Open/Close pairs, then UnInit. Open relies on the
    /// event receiver that Init creates.
    /// </summary>
    public class ActivityNextLoginPrizeUI : BaseUI
    {
        /// <summary>
        /// All of these strings are object paths looked up inside the created UI root. Slots are
        /// numbered 1 to 5 in those paths.
        /// </summary>
        string mUIName = "ActivityNextLoginPrizeUI";
        string mCloseBtn = "CloseBtn";
        string mSkillName = "JiNeng/SkillName";
        string mSkillStyle = "JiNeng/SkillStyle";
        string mXuanZhongSpr = "JiNeng/XuanZhong";
        /// <summary>
        /// Takes a slot number 1 to 5. The icon's parent object is the slot frame, whose name
        /// SkillDesOnClick parses back into that number.
        /// </summary>
        string mJiNengIcon = "JiNeng/{0}/Icon";
        /// <summary>
        /// Takes a slot number 1 to 5. It names the frame that the selection highlight is
        /// reparented under.
        /// </summary>
        string mJiNengKuang = "JiNeng/{0}";
        string mSkillDes = "SkillDes";
        string mShowSkillBtn = "ShowSkillBtn";
        string mGetHeroBtn = "GetHeroBtn";
        string mTimeValue = "TimeValue";
        string mHeroName = "HeroName";
        string mSkillDesPuGongTeXiao = "SkillDesPuGongTeXiao";
        string mGetHeroBtnLabel = "GetHeroBtn/Label";
        string mParticle = "GetHeroBtn/Particle";

        /// <summary>
        /// Per-opening state. Open recreates it each time and Close destroys it and sets it to
        /// null, so nothing carries over between openings.
        /// </summary>
        class NonPersistenLogicMember
        {
            public int HeroID=0;
            public WuJiangPropertyCfg HeroCfg;
            /// <summary>
            /// Holds five entries in slot order: normal attack, MingJiang skill, skill A, skill B,
            /// then the passive skill. Entry i belongs to slot i+1.
            /// </summary>
            public uint[] skillId;
            /// <summary>
            /// Index 0 is the attack value and index 1 the magic value. They scale every number
            /// shown in the skill descriptions.
            /// </summary>
            public float[] mATTAndMagc;
            public GameObject mXuanZhongSpr;
            /// <summary>
            /// The currently selected slot, 1 to 5. It indexes mSkillMovieName directly, so it is
            /// not zero-based.
            /// </summary>
            public int SkillIndex =0;
            public DateTime mEndTime;
            public string[] mSkillMovieName;
            public NGUIParticle mParticle = null;
            /// <summary>
            /// Set once the countdown reaches zero, so Update stops doing work for the rest of this
            /// opening.
            /// </summary>
            public bool IsOver=false;

            /// <summary>
            /// Releases the claim-button particle if one was found. Close calls it before dropping
            /// this object.
            /// </summary>
            public void Destory() { 
                
                if(null != mParticle)
                {
                    mParticle.HandleDelete();
                }
            }
            public bool ischange = true;
        }

        /// <summary>
        /// Created once in Init and kept across openings. It holds no fields.
        /// </summary>
        class PersistenLogicMember
        {

        }
        PersistenLogicMember mPersistenLogicMember;
        NonPersistenLogicMember mNonPersistenLogicMember;
        EventReceiver mEventReceiver;

        /// <summary>
        /// Called at the end of Open and undone in Close, so the claim-success event is only
        /// received while the window is open.
        /// </summary>
        void RegistNonPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.EN_GETSECONDREWARDSUCCESS);
        }
  
        void UnRegistNonPersistenEvent()
        { 
            mEventReceiver.UnregisterEvent(EEventName.EN_GETSECONDREWARDSUCCESS);
        }

        void RegistPersistenEvent(){
        }

        void UnRegistPersistenEvent(){
        }

        /// <summary>
        /// Creates the receiver that routes registered events to OnEvent. Open and Close register
        /// and unregister through it, so this must run first.
        /// </summary>
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(OnEvent);

            RegistPersistenEvent();

            mState = UIModulesState.init;
        }

        /// <summary>
        /// Dropping the receiver while the window is still open would make a later Close fail when
        /// it unregisters. Close therefore belongs before this.
        /// </summary>
        public override void UnInit()
        {
            UnRegistPersistenEvent();
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// A second call while already open returns early, so the UI and state are never built
        /// twice.
        /// </summary>
        public void Open()
        {
            if (mState == UIModulesState.open)
            {
                return;
            }
            mNonPersistenLogicMember = new NonPersistenLogicMember();

            // The UI must exist before the bindings and lookups below, because each of them
            // searches inside mUI2DBase.
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1920, UI2DBase.IntractiveWhitSceneType.Default);
            mUI2DBase.Show("");
            mState = UIModulesState.open;

            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetComponent<UISprite>(mUI2DBase, mCloseBtn).gameObject, UIButtonDelayMgr.UIButtonDelayMoudle.UIButtonDelayModule_Regular, new UIEventListener.VoidDelegate[] { CloseOnClick }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetComponent<UISprite>(mUI2DBase, mShowSkillBtn).gameObject, UIButtonDelayMgr.UIButtonDelayMoudle.UIButtonDelayModule_CJXS, new UIEventListener.VoidDelegate[] { ShowSkillClick }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetComponent<UISprite>(mUI2DBase, mGetHeroBtn).gameObject, UIButtonDelayMgr.UIButtonDelayMoudle.UIButtonDelayModule_CJXS, new UIEventListener.VoidDelegate[] { GetHeroOnClick }, null, null, false);
            // The particle must be looked up here, before RefreshTimes, because RefreshTimes may
            // create and scale its instance.
            mNonPersistenLogicMember.mParticle = CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mParticle);

            mNonPersistenLogicMember.HeroID = Singleton<SecondLoginDayPrizeCfg>.GetSingleton().HeroID;
            mNonPersistenLogicMember.HeroCfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)mNonPersistenLogicMember.HeroID);
            // The order here must match the slot numbering used by RefreshSkillIcon and
            // SelectSkillInfo. Each list contributes only its first element.
            mNonPersistenLogicMember.skillId= new uint[] { mNonPersistenLogicMember.HeroCfg.uNormalSkillIndex, mNonPersistenLogicMember.HeroCfg.mMingJiang[0], mNonPersistenLogicMember.HeroCfg.mSkillA[0], mNonPersistenLogicMember.HeroCfg.mSkillB[0], mNonPersistenLogicMember.HeroCfg.mBeiDongs[0] };
            mNonPersistenLogicMember.mATTAndMagc = CallSuccessUI.GetATTAndMagc(mNonPersistenLogicMember.HeroCfg);
            mNonPersistenLogicMember.mXuanZhongSpr = CommonUtils.GetGameObject(mUI2DBase,mXuanZhongSpr);


            CommonUtils.GetComponent<UILabel>(mUI2DBase, mHeroName).text = mNonPersistenLogicMember.HeroCfg.strName;

            // Six entries indexed by slot number. Index 0 is never reached because slots start at
            // 1, and slot 5 is blocked in ShowSkillClick. Slots 1 to 4 get names built from the
            // hero ID plus a suffix.
            mNonPersistenLogicMember.mSkillMovieName = new string[] { "", string.Format("R{0}_Attack", mNonPersistenLogicMember.HeroID), string.Format("R{0}_SkillMJ", mNonPersistenLogicMember.HeroID), string.Format("R{0}_SkillA", mNonPersistenLogicMember.HeroID), string.Format("R{0}_SkillB", mNonPersistenLogicMember.HeroID), "" };

            // Slot 1 is selected by default. The highlight is moved under frame 1 to match, and
            // RefreshSkillIcon must bind the icons before any click can reach SelectSkillInfo.
            mNonPersistenLogicMember.SkillIndex = 1;
            RegistUpdate();
            RefreshSkillIcon();
            SelectSkillInfo(1);
            CommonUtils.AddChild(CommonUtils.GetGameObject(mUI2DBase, string.Format(mJiNengKuang, 1)), mNonPersistenLogicMember.mXuanZhongSpr);
            // Sets the initial claim-button state and the countdown end time that Update reads
            // every frame.
            RefreshTimes();
            RegistNonPersistenEvent();
          
        }

        /// <summary>
        /// The end time is the midnight that starts the day after the account was created. For
        /// example, creation at 15:30 gives an end 8h30m later, at the following 00:00.
        /// </summary>
        void RefreshTimes()
        {
            DateTime ctime = PlayState.mainPlayer.Attribute.mAccountCreateTime;
            DateTime ntime = ctime.AddDays(1);
            mNonPersistenLogicMember.mEndTime = new DateTime(ntime.Year, ntime.Month, ntime.Day, 0, 0, 0);

            // The button is claimable only when the end time has passed and the reward flag is not
            // set. Every other case greys the button and disables its collider so clicks are
            // ignored.
            if ((mNonPersistenLogicMember.mEndTime - CommonUtils.TimeNow).TotalSeconds <= 0 && !PlayState.mainPlayer.mCompleteMember.mNextLoginReward.IsGet)
            {
                CommonUtils.NewBrightIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, mGetHeroBtn));
                CommonUtils.GetComponent<BoxCollider>(mUI2DBase, mGetHeroBtn).enabled = true;
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mGetHeroBtnLabel).text = StrTable.getStr(100242u, "Code.txt");
                mNonPersistenLogicMember.mParticle.HandleCreate();
                // Scales the particle instance that HandleCreate just made. OnEvent and Destory
                // later remove it through HandleDelete.
                mNonPersistenLogicMember.mParticle.mInstance.transform.localScale = new Vector3(300, 300, 1);
            }
            else
            {
                CommonUtils.NewGreyIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, mGetHeroBtn));
                CommonUtils.GetComponent<BoxCollider>(mUI2DBase, mGetHeroBtn).enabled = false;
                // A disabled button keeps the unclaimed text while still counting down. It only
                // switches to the claimed text once the reward flag is set.
                if (PlayState.mainPlayer.mCompleteMember.mNextLoginReward.IsGet)
                {
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, mGetHeroBtnLabel).text = StrTable.getStr(100243u, "Code.txt");
                }
                else
                {
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, mGetHeroBtnLabel).text = StrTable.getStr(100242u, "Code.txt");
                }
            }
            
        }

        /// <summary>
        /// Sends the claim request with an empty body. The button changes only when the success
        /// event arrives in OnEvent, not here.
        /// </summary>
        void GetHeroOnClick(GameObject go)
        {
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgPrizeSecondLoginDayWJ, null ,ENetSession.ENS_C2S);
        }

        /// <summary>
        /// Plays the movie for the selected slot. Slot 5 is the passive skill, which has no movie;
        /// SelectSkillInfo also disables this button for it.
        /// </summary>
        void ShowSkillClick(GameObject go)
        {
            if (mNonPersistenLogicMember.SkillIndex == 5)
            { return; }

            Singleton<MovieScriptManager>.GetSingleton().Play(mNonPersistenLogicMember.mSkillMovieName[mNonPersistenLogicMember.SkillIndex], true);
            // After Play, the script, movie and movie-time managers are each updated twice in this
            // order, within the same click.
            Singleton<MovieScriptManager>.GetSingleton().Update();
            Singleton<MovieManager>.GetSingleton().Update();
            Singleton<MovieTimeManager>.GetSingleton().Update();
            Singleton<MovieScriptManager>.GetSingleton().Update();
            Singleton<MovieManager>.GetSingleton().Update();
            Singleton<MovieTimeManager>.GetSingleton().Update();
        }

        void CloseOnClick(GameObject go)
        {
            Close();
        }

        /// <summary>
        /// Sets icons for slots 2 to 5 and binds a click handler on all five slots. Slot 1's icon
        /// sprite is left as it is in the UI.
        /// </summary>
        void RefreshSkillIcon()
        {
            for (int i = 0; i < mNonPersistenLogicMember.skillId.Length; i++)
            {
                // Indices 1 to 3 are active skills, read from the skill config.
                if (i > 0 && i < mNonPersistenLogicMember.skillId.Length - 1)
                {
                    SkillPropertyCfg SkillPropertyCfg = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mNonPersistenLogicMember.skillId[i]);
                    CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, string.Format(mJiNengIcon, i + 1)), SkillPropertyCfg.uIconAtlasName, SkillPropertyCfg.uIconSpriteName);
                }
                // The last index is the passive skill, so its icon comes from the passive config
                // instead.
                if (i == mNonPersistenLogicMember.skillId.Length - 1)
                {
                    SkillBeiDongPropertyCfg mSkillBeiDongPropertyCfg = Singleton<SkillBeiDongPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mNonPersistenLogicMember.skillId[i]);
                    CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, string.Format(mJiNengIcon, i + 1)), mSkillBeiDongPropertyCfg.mIconAtlasName, mSkillBeiDongPropertyCfg.mIconSpriteName);
                }
                Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetComponent<UISprite>(mUI2DBase, string.Format(mJiNengIcon, i + 1)).gameObject, UIButtonDelayMgr.UIButtonDelayMoudle.UIButtonDelayModule_CJXS, new UIEventListener.VoidDelegate[] { SkillDesOnClick }, null, null, false);
            }
        }

        void SkillDesOnClick(GameObject go)
        {

            Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_002", UISoundManager.UISoundType._force, 0f);
            // The icon's parent frame is named by its slot number, for example "3". This turns a
            // click into a slot index. A frame whose name is not a number makes int.Parse throw.
            int Index = int.Parse(go.transform.parent.name);
            // Moving the single highlight object under the clicked frame removes it from the
            // previously selected one.
            CommonUtils.AddChild(CommonUtils.GetGameObject(mUI2DBase, string.Format(mJiNengKuang, Index)), mNonPersistenLogicMember.mXuanZhongSpr);
            SelectSkillInfo(Index);
        }

        /// <summary>
        /// Takes a slot number from 1 to 5. It must be called after Open has filled skillId and
        /// mATTAndMagc, because every branch reads them.
        /// </summary>
        void SelectSkillInfo(int ObjName)
        {
            uint skillNum = mNonPersistenLogicMember.skillId[ObjName - 1];
            float mATTTest = mNonPersistenLogicMember.mATTAndMagc[0];
            float mmagcTest = mNonPersistenLogicMember.mATTAndMagc[1];
            // Recorded before the branches so ShowSkillClick plays the movie for this slot.
            mNonPersistenLogicMember.SkillIndex = ObjName;
            // The normal-attack extra-effect label is shown only for slot 1.
            if (ObjName != 1)
            {
                CommonUtils.GetGameObject(mUI2DBase, mSkillDesPuGongTeXiao).SetActive(false);
            }
            else
            {
                CommonUtils.GetGameObject(mUI2DBase, mSkillDesPuGongTeXiao).SetActive(true);
            }
            if (ObjName == 5)
            {
                CommonUtils.NewGreyIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, mShowSkillBtn));
                CommonUtils.GetComponent<BoxCollider>(mUI2DBase, mShowSkillBtn).enabled = false;
            }
            else
            {
                CommonUtils.NewBrightIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, mShowSkillBtn));
                CommonUtils.GetComponent<BoxCollider>(mUI2DBase, mShowSkillBtn).enabled = true;
            }
            // Slots 2 to 4 use the active skill config. Slot 2 gets one style text and slots 3 and
            // 4 share another.
            if (ObjName > 1 && ObjName < 5)
            {
                SkillPropertyCfg mSkillPropertyCfg = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mNonPersistenLogicMember.skillId[(ObjName - 1)]);
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mSkillName).text = mSkillPropertyCfg.strSkillName;
                if (ObjName == 1)
                {
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, mSkillStyle).text = StrTable.getStr(100244u, "Code.txt");
                }
                else if (ObjName == 2)
                {
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, mSkillStyle).text = StrTable.getStr(100245u, "Code.txt");
                }
                else
                {
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, mSkillStyle).text = StrTable.getStr(100246u, "Code.txt");
                }

                // The description list is read by size. With two entries, entry 1 is either a text
                // template or a buff ID. With three or more, entry 1 is a template and entry 2 is
                // a buff ID whose text is appended.
                if (mSkillPropertyCfg.strSkillDesc1.Count < 3)
                {
                    if (mSkillPropertyCfg.strSkillDesc1.Count >= 2)
                    {
                        int ID = 0;
                        // TryParse leaves ID at 0 for any non-numeric text, so a template string
                        // takes the ID == 0 branch.
                        int.TryParse(mSkillPropertyCfg.strSkillDesc1[1], out ID);
                        // Each of the four numbers is stat × power increase × damage count,
                        // truncated to an integer and then made positive. For example, attack 101
                        // with an increase of 0.5 and a count of 1 gives 50.5, which becomes 50.
                        if (ID == 0)
                        {
                            CommonUtils.GetComponent<UILabel>(mUI2DBase, mSkillDes).text = MovieManager.MovieTextFormatConvertToView(string.Format(mSkillPropertyCfg.strSkillDesc1[1],
                                    Mathf.Abs((int)(mATTTest * mSkillPropertyCfg.mAttackPowerInc_1 * mSkillPropertyCfg.iDamageCount)),
                                    Mathf.Abs((int)(mmagcTest * mSkillPropertyCfg.mMagicPowerInc_1 * mSkillPropertyCfg.iDamageCount)),
                                    Mathf.Abs((int)(mATTTest * mSkillPropertyCfg.mAttackPowerInc_2 * mSkillPropertyCfg.iDamageCount)),
                                    Mathf.Abs((int)(mmagcTest * mSkillPropertyCfg.mMagicPowerInc_2 * mSkillPropertyCfg.iDamageCount))));
                        }
                        else
                        {
                            // Looks up the buff by ID and fills its description with attack ×
                            // attackxishu and magic × magicxishu.
                            Buff mBuffTemplate = Singleton<BuffManager>.GetSingleton().GetBuffTemplate((uint)ID);
                            CommonUtils.GetComponent<UILabel>(mUI2DBase, mSkillDes).text =

                              MovieManager.MovieTextFormatConvertToView(string.Format(mBuffTemplate.mBuffDesc, Mathf.Abs((int)(mATTTest * mBuffTemplate.attackxishu)), Mathf.Abs((int)(mmagcTest * mBuffTemplate.magicxishu))));
                        }


                    }
                    else
                    {
                        // With fewer than two entries, no description is shown for an active
                        // skill.
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, mSkillDes).text = "";
                    }
                }
                else
                {
                    int ID = 0;
                    int.TryParse(mSkillPropertyCfg.strSkillDesc1[2], out ID);
                    // If entry 2 does not parse to a non-zero ID, the description label is not
                    // written. It keeps whatever text the previous selection left there.
                    if (ID != 0)
                    {
                        int IDNUM = int.Parse(mSkillPropertyCfg.strSkillDesc1[2]);
                        Buff mBuffDate = Singleton<BuffManager>.GetSingleton().GetBuffTemplate((uint)IDNUM);

                        // The result is the formatted skill template followed directly by the
                        // formatted buff text, joined with no separator.
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, mSkillDes).text =
                           MovieManager.MovieTextFormatConvertToView(string.Format(mSkillPropertyCfg.strSkillDesc1[1],
                                 Mathf.Abs((int)(mATTTest * mSkillPropertyCfg.mAttackPowerInc_1 * mSkillPropertyCfg.iDamageCount)),
                                 Mathf.Abs((int)(mmagcTest * mSkillPropertyCfg.mMagicPowerInc_1 * mSkillPropertyCfg.iDamageCount)),
                                 Mathf.Abs((int)(mATTTest * mSkillPropertyCfg.mAttackPowerInc_2 * mSkillPropertyCfg.iDamageCount)),
                                 Mathf.Abs((int)(mmagcTest * mSkillPropertyCfg.mMagicPowerInc_2 * mSkillPropertyCfg.iDamageCount))) +
                             string.Format(mBuffDate.mBuffDesc, Mathf.Abs((int)(mATTTest * mBuffDate.attackxishu)), Mathf.Abs((int)(mmagcTest * mBuffDate.magicxishu))));

                    }
                }
            }
            else if (ObjName == 1)
            {
                // Slot 1 is the normal attack. Entry 0 of its description list is always used as
                // the main text, so the list must be non-empty.
                SkillPropertyCfg mSkillPropertyCfg = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mNonPersistenLogicMember.skillId[0]);
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mSkillName).text = mSkillPropertyCfg.strSkillName;
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mSkillStyle).text = StrTable.getStr(100244u, "Code.txt");

                CommonUtils.GetComponent<UILabel>(mUI2DBase, mSkillDes).text =
                    MovieManager.MovieTextFormatConvertToView(string.Format(mSkillPropertyCfg.strSkillDesc1[0],
                                 Mathf.Abs((int)(mATTTest * mSkillPropertyCfg.mAttackPowerInc_1 * mSkillPropertyCfg.iDamageCount)),
                                 Mathf.Abs((int)(mmagcTest * mSkillPropertyCfg.mMagicPowerInc_1 * mSkillPropertyCfg.iDamageCount)),
                                 Mathf.Abs((int)(mATTTest * mSkillPropertyCfg.mAttackPowerInc_2 * mSkillPropertyCfg.iDamageCount)),
                                 Mathf.Abs((int)(mmagcTest * mSkillPropertyCfg.mMagicPowerInc_2 * mSkillPropertyCfg.iDamageCount))));

              
                // A second entry feeds the extra-effect label that was made visible above. It is
                // either a template or a buff ID, decided the same way as for the active slots.
                if (mSkillPropertyCfg.strSkillDesc1.Count > 1)
                {
                    int ID = 0;
                    int.TryParse(mSkillPropertyCfg.strSkillDesc1[1], out ID);
                    if (ID == 0)
                    {
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, mSkillDesPuGongTeXiao).text =

                             MovieManager.MovieTextFormatConvertToView(string.Format(mSkillPropertyCfg.strSkillDesc1[1],
                                Mathf.Abs((int)(mATTTest * mSkillPropertyCfg.mAttackPowerInc_1 * mSkillPropertyCfg.iDamageCount)),
                                Mathf.Abs((int)(mmagcTest * mSkillPropertyCfg.mMagicPowerInc_1 * mSkillPropertyCfg.iDamageCount)),
                                Mathf.Abs((int)(mATTTest * mSkillPropertyCfg.mAttackPowerInc_2 * mSkillPropertyCfg.iDamageCount)),
                                Mathf.Abs((int)(mmagcTest * mSkillPropertyCfg.mMagicPowerInc_2 * mSkillPropertyCfg.iDamageCount))));

                    }
                    else
                    {
                        Buff mBuffTemplate = Singleton<BuffManager>.GetSingleton().GetBuffTemplate((uint)ID);
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, mSkillDesPuGongTeXiao).text =
                            MovieManager.MovieTextFormatConvertToView(string.Format(mBuffTemplate.mBuffDesc, Mathf.Abs((int)(mATTTest * mBuffTemplate.attackxishu)),
                            Mathf.Abs((int)(mmagcTest * mBuffTemplate.magicxishu))));
                    }

                }

            }
            else if (ObjName == 5)
            {
                // Slot 5 reads the passive config and its second description list.
                SkillBeiDongPropertyCfg mSkillBeiDongPropertyCfg = Singleton<SkillBeiDongPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mNonPersistenLogicMember.skillId[4]);
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mSkillStyle).text = StrTable.getStr(100247u, "Code.txt");
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mSkillName).text = mSkillBeiDongPropertyCfg.mStrSkillName;

                if (mSkillBeiDongPropertyCfg.mStrSkillDesc2.Count > 1)
                {
                    int ID = 0;
                    // Unlike the other branches, any successful parse is treated as a buff ID,
                    // including "0". Only non-numeric text is shown as plain text.
                    if (int.TryParse(mSkillBeiDongPropertyCfg.mStrSkillDesc2[1], out ID))
                    {
                        Buff mBuffTemplate = Singleton<BuffManager>.GetSingleton().GetBuffTemplate((uint)ID);
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, mSkillDes).text =
                            MovieManager.MovieTextFormatConvertToView(string.Format(mBuffTemplate.mBuffDesc, Mathf.Abs((int)(mATTTest * mBuffTemplate.attackxishu)), Mathf.Abs((int)(mmagcTest * mBuffTemplate.magicxishu))));
                    }
                    else
                    {
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, mSkillDes).text = MovieManager.MovieTextFormatConvertToView(mSkillBeiDongPropertyCfg.mStrSkillDesc2[1]);
                    }

                }
                else
                {
                    // With one entry, that entry is shown as it is, with no number formatting.
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, mSkillDes).text = MovieManager.MovieTextFormatConvertToView(mSkillBeiDongPropertyCfg.mStrSkillDesc2[0]);
                }

            }
        }

        public override void Close()
        {
            // Does nothing unless the window is open, so repeated calls are harmless.
            if (mState == UIModulesState.open)
            {
                // Update is unregistered before the per-opening state is dropped, because Update
                // dereferences that state every frame.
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
        /// Always returns false.
        /// </summary>
        bool OnEvent(Event evt)
        {

            if (evt.GetName() == EEventName.EN_GETSECONDREWARDSUCCESS)
            {
                CommonUtils.NewGreyIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, mGetHeroBtn));
                CommonUtils.GetComponent<BoxCollider>(mUI2DBase, mGetHeroBtn).enabled = false;
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mGetHeroBtnLabel).text = StrTable.getStr(100243u, "Code.txt");
                // Removes the particle that RefreshTimes created when the button became claimable.
                mNonPersistenLogicMember.mParticle.HandleDelete();
            }
            return false;
        }

        /// <summary>
        /// Assumes the window is open, since it reads the per-opening state that Close sets to
        /// null.
        /// </summary>
        public override void Update(float deltaTime)
        {
            if (mNonPersistenLogicMember.IsOver)
                return;
            // Measured against the same end time that RefreshTimes computed in Open.
            TimeSpan mNT = mNonPersistenLogicMember.mEndTime - CommonUtils.TimeNow;

            if (mNT.TotalSeconds > 0)
            {
                // Shows only the hours, minutes and seconds of the TimeSpan, so whole days are not
                // displayed. For example, 5h 3m 9s shows as "05:03:09".
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mTimeValue).text = string.Format("{0:D2}:{1:D2}:{2:D2}",
                   mNT.Hours,
                    mNT.Minutes,
                      mNT.Seconds);
            }
            else
            {
                // On reaching zero the timer label is hidden and, unless the button is already
                // enabled, RefreshTimes updates the button and particle for the current state.
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mTimeValue).gameObject.SetActive(false);
                if (!CommonUtils.GetComponent<BoxCollider>(mUI2DBase, mGetHeroBtn).enabled)
                {
                    RefreshTimes();
                }
                // Makes the zero-reached handling run once per opening. Open builds a fresh state
                // object, which resets this flag.
                mNonPersistenLogicMember.IsOver = true;
            }
        }
    }
}
