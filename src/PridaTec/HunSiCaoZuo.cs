/*
 * Drives a UI panel with a left column of five kengwei entries (quality frame, level label, hero
 * head or lock icon, up to three pips) and a top row of JinJie and ShengJi tabs, whose content is
 * shown by JieyinUI and RoleLevelupUI. Init creates the event receiver once. Open builds a fresh
 * NonPersistenLogicMember, draws the column, binds clicks, registers red points and then
 * subscribes to events. Close undoes this in reverse. The selected kengwei index and the chosen
 * tab live in that per-open object and are read by every click, red-dot and event handler. The
 * static mCloseKengWeiIndex flags are shared by all panels and outlive Close.
 */
using System;
using System.Collections.Generic;
using NetProto;

namespace PridaTec
{
    /// <summary>
    /// Follows the BaseUI life cycle Init, Open, Close, UnInit, tracked in mState; Open and Close
    /// return early when the state is already open or not open, so repeated calls do nothing.
    /// </summary>
    public class HunSiCaoZuo : BaseUI
    {
        /// <summary>
        /// Prefab name passed to Create2DUI for the main panel.
        /// </summary>
        private string mUIName = "KengWeiCultivate";
        /// <summary>
        /// Per-open state: created at the start of Open, destroyed and set to null in Close;
        /// handlers that read it only run while events are subscribed, which is between Open and
        /// Close.
        /// </summary>
        private HunSiCaoZuo.NonPersistenLogicMember mNonPersistenLogicMember;
        /// <summary>
        /// Created in Init and never read; the class holds no fields.
        /// </summary>
        private HunSiCaoZuo.PersistenLogicMember mPersistenLogicMember;
        /// <summary>
        /// Routes subscribed events to OnEvent; created in Init and set to null in UnInit, so Open
        /// must not run after UnInit.
        /// </summary>
        private EventReceiver mEventReceiver;

        /// <summary>
        /// Subscribes to exactly the event names OnEvent switches on. Open calls this near its end,
        /// after the panel, selection marker and red dots exist, so a handler firing at once finds
        /// them ready.
        /// </summary>
        private void RegistNonPersistenEvent()
        {
            this.mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_JINBI_UPDATE);
            this.mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_SET_GOODS);
            this.mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_ADD_GOODS);
            this.mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_REMOVE_GOODS);
            this.mEventReceiver.RegisterEvent(EEventName.En_UPDATEJINJIE);
            this.mEventReceiver.RegisterEvent(EEventName.EN_EXITBUYGOODS);
            this.mEventReceiver.RegisterEvent(EEventName.NEWKENGWEISHENGJIUPDATE);
            this.mEventReceiver.RegisterEvent(EEventName.BATTLEPOWCHANGE);
            this.mEventReceiver.RegisterEvent(EEventName.JinJieSuccessForShowShuXing);
            this.mEventReceiver.RegisterEvent(EEventName.EN_KengWei_AttriUpdate_Level);
        }

        /// <summary>
        /// Drops the same ten subscriptions, in a different order; Close calls it before destroying
        /// the per-open state.
        /// </summary>
        private void UnRegistNonPersistenEvent()
        {
            this.mEventReceiver.UnregisterEvent(EEventName.EN_KengWei_AttriUpdate_Level);
            this.mEventReceiver.UnregisterEvent(EEventName.JinJieSuccessForShowShuXing);
            this.mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_JINBI_UPDATE);
            this.mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_SET_GOODS);
            this.mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_ADD_GOODS);
            this.mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_REMOVE_GOODS);
            this.mEventReceiver.UnregisterEvent(EEventName.En_UPDATEJINJIE);
            this.mEventReceiver.UnregisterEvent(EEventName.EN_EXITBUYGOODS);
            this.mEventReceiver.UnregisterEvent(EEventName.NEWKENGWEISHENGJIUPDATE);
            this.mEventReceiver.UnregisterEvent(EEventName.BATTLEPOWCHANGE);
        }

        /// <summary>
        /// Empty hook called from Init; its counterpart is called from UnInit.
        /// </summary>
        private void RegistPersistenEvent()
        {
        }

        private void UnRegistPersistenEvent()
        {
        }

        /// <summary>
        /// Must run before Open, because Open subscribes through mEventReceiver; the lambda
        /// forwards each event to OnEvent, whose boolean result is passed back to the receiver.
        /// </summary>
        public override void Init()
        {
            this.mPersistenLogicMember = new HunSiCaoZuo.PersistenLogicMember();
            this.mEventReceiver = new EventReceiver(delegate(Event @event)
            {
                return this.OnEvent(@event);
            });
            this.RegistPersistenEvent();
            this.mState = UIModulesState.init;
        }

        /// <summary>
        /// Leaves any open panel as it is; Close is the method that tears down the UI.
        /// </summary>
        public override void UnInit()
        {
            this.UnRegistPersistenEvent();
            this.mEventReceiver = null;
            this.mState = UIModulesState.unInit;
        }

        /// <summary>
        /// Child path formats in which {0} becomes an entry number from 1 to 5, the same number the
        /// entry's GameObject is named with.
        /// </summary>
        private string mHunSiInfo = "LeftContainer/{0}/Icon";
        private string mHunSiInfoPinZhi = "LeftContainer/{0}";
        private string mHunSiLevel = "LeftContainer/{0}/KwLevel";
        private string mXuanZhongKengWei = "LeftContainer/XuanZhong";
        private string mXuanZhong = "UpContainer/XuanZhong";
        private string mJinJieLabel = "UpContainer/JinJie/JinJieLabel";
        private string mShengJiLabel = "UpContainer/ShengJi/ShengJiLabel";
        /// <summary>
        /// Tab paths; index 0 is JinJie and index 1 is ShengJi, and ShowAnNiu, RefreshSelectTabs
        /// and the click binding in Open all use these indices.
        /// </summary>
        private string[] TabelsType = new string[]
        {
            "UpContainer/JinJie",
            "UpContainer/ShengJi"
        };

        /// <summary>
        /// Red-dot paths that share the index order of TabelsType.
        /// </summary>
        private string[] TabelsTypeRedPoint = new string[]
        {
            "UpContainer/JinJie/Red",
            "UpContainer/ShengJi/Red"
        };

        /// <summary>
        /// Visible tabs take these local positions in the order ShowAnNiu collects them, so the
        /// first visible tab always lands at x = -344 whichever tab it is.
        /// </summary>
        private UnityEngine.Vector3[] mPosSprite = new UnityEngine.Vector3[]
        {
            new UnityEngine.Vector3(-344f, -35f, 0f),
            new UnityEngine.Vector3(  -223.0f, -35f, 0f),
            new UnityEngine.Vector3(-101.82f, -35f, 0f),
            new UnityEngine.Vector3(19.0f, -35f, 0f)
        };

        private string mTips = "UpContainer/Tips";
        private string mJinJieTiShi = "LeftContainer/{0}/LcokAll";
        private string mJinJieParticle = "LeftContainer/{0}/LcokAll/Particle";
        private string mAnNiuJiHuo = "PY_jihuo02";
        private string mAnNiuWeiJiHuo = "PY_jihuo01";

        /// <summary>
        /// Tab choice passed to Open and the tab click handler; ShengQi has no case in the switches
        /// here, so choosing it only recolours the tab labels.
        /// </summary>
        public enum OpenTypeForHunSi
        {
            None,
            JinJie,
            ShengJi,
            ShengQi,
            FuWen
        }

        /// <summary>
        /// Opens the panel with the given tab, selected entry and formation type. It builds two
        /// panels, draws the five entries, binds clicks, places the selection marker, opens the
        /// sub-panel for the tab and subscribes to events last. The battle-power baseline is read
        /// at the very end.
        /// </summary>
        public void Open(HunSiCaoZuo.OpenTypeForHunSi type, eFormationJob kengweiindex, eFormationType zhenrongtype)
        {
            if (this.mState == UIModulesState.open)
            {
                return;
            }

            // Hides ChangeWuJiangUI while this panel is up; Close shows it again if it is still
            // open.
            if(Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChangeWuJiangUI>().mState == UIModulesState.open)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChangeWuJiangUI>().mUI2DBase.GameObject.SetActive(false);
            }

            // A new per-open object on every Open, so nothing from a previous opening survives.
            this.mNonPersistenLogicMember = new HunSiCaoZuo.NonPersistenLogicMember();
            // Background panel at depth 1000, below the main panel at 1500; it is owned by the
            // per-open object and destroyed by its Destory.
            this.mNonPersistenLogicMember.mBackUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI("GuideSubUISBack", UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
            this.mNonPersistenLogicMember.mBackUI2DBase.Show("");
            this.mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(this.mUIName, UI2DBase.DepthLevel.Level_1500, UI2DBase.IntractiveWhitSceneType.Default);
            // Hides every other panel except this one; Close calls RestoreHideAll to reverse it.
            Singleton<UIManager>.GetSingleton().HideAll(new UI2DBase[]
            {
                this.mUI2DBase
            });
            this.mNonPersistenLogicMember.mKengWei = PlayState.mainPlayer.GetKengWeiInfoByJob(kengweiindex);

            // Stored as an int so it can be compared with the entry GameObject names, which are
            // parsed with int.Parse on click.
            this.mNonPersistenLogicMember.mKengWeiIndex = (int)kengweiindex;
            this.mNonPersistenLogicMember.openType = type;
            mUI2DBase.Show("");
            // The two selection markers are looked up once here and then moved by reparenting
            // rather than recreated.
            this.mNonPersistenLogicMember.mXuanZhongkengwei = CommonUtils.GetGameObject(this.mUI2DBase, this.mXuanZhongKengWei);
            this.mNonPersistenLogicMember.mXuanZhongType = CommonUtils.GetGameObject(this.mUI2DBase, this.mXuanZhong);

            this.mState = UIModulesState.open;

            // Formation type, kept apart from openType (the tab); it feeds the battle-power checks
            // and the ShengJi sub-panel.
            this.mNonPersistenLogicMember.OpenType = zhenrongtype;

            // Needs the per-open object from above, because it fills its tab path list.
            ShowAnNiu();

            // Hero ids for the formation; entry i + 1 reads mEmWuJiang[i + 1], so the array is
            // indexed by job number.
            EmBattleInfo CurBattleInfo = PlayState.mainPlayer.GetEmBattle(zhenrongtype);

            // Iterates jobs 1 to 5; i + 1 is both the eFormationJob value and the child name.
            for (int i = 0; i < 5; i++)
            {
                KengWeiInfo kengWei = PlayState.mainPlayer.GetKengWeiInfoByJob((eFormationJob)(i + 1));
                RefreshJinJieSpr(i + 1);

                UILabel levelLabel = CommonUtils.GetComponent<UILabel>(this.mUI2DBase, string.Format(this.mHunSiLevel, i + 1));
                
                // An entry shows its data only when the player has that kengwei and its static
                // close flag is off; otherwise it gets the plain frame and lock icon with an empty
                // level label.
                if (kengWei != null && !mCloseKengWeiIndex[i + 1])
                {
                    KengWeiJinJie temKWInfo = Singleton<KengWeiJinJieMrg>.GetSingleton().GetKengWeiJinJieInfo(kengWei.mJinJieLevel);
                    // The hero id at this job decides the head icon; when no config is found, the
                    // icon sprite name is cleared instead.
                    WuJiangPropertyCfg heroCfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)CurBattleInfo.mEmWuJiang[i + 1]);
                    UISprite box = CommonUtils.GetComponent<UISprite>(this.mUI2DBase, string.Format(this.mHunSiInfoPinZhi, i + 1));
                    // Frame colour comes from the colortype of the entry's current JinJie level.
                    CommonUtils.SetIcon(box, AnyItemUI.GetPinJieAltasName((PinZhi)temKWInfo.colortype), AnyItemUI.GetPinJieSpriteName((PinZhi)temKWInfo.colortype));

                    levelLabel.text = string.Format("Lv.{0}", kengWei.mLevel);
                    if (heroCfg != null)
                        CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(this.mUI2DBase, string.Format(this.mHunSiInfo, i + 1)), heroCfg.uBigHeadAtalsName, heroCfg.uBigHeadSpriteName);
                    else
                        CommonUtils.GetComponent<UISprite>(this.mUI2DBase, string.Format(this.mHunSiInfo, i + 1)).spriteName = "";
                }
                else
                {
                    levelLabel.text = "";
                    CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(this.mUI2DBase, string.Format(this.mHunSiInfoPinZhi, i + 1)), "JiChuTuBiao", "TY_pinzhikuang06");
                    CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(this.mUI2DBase, string.Format(this.mHunSiInfo, i + 1)), "JiChuTuBiao3", "MW_suo");
                }
                // Locked entries are bound too; RefreshKengWeiSelectTabs itself rejects closed or
                // missing ones.
                Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(this.mUI2DBase, string.Format(this.mHunSiInfoPinZhi, i + 1)).gameObject, 0, new UIEventListener.VoidDelegate[]
                {
                    new UIEventListener.VoidDelegate(this.RefreshKengWeiSelectTabs)
                });
            }

            for (int i = 0; i < this.TabelsType.Length; i++)
            {
                // Both tabs share one handler, which tells them apart by GameObject name.
                Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(this.mUI2DBase, this.TabelsType[i]).gameObject, 0, new UIEventListener.VoidDelegate[]
                {
                    new UIEventListener.VoidDelegate(this.RefreshCheckSelectTabsOnclick)
                });
            }

            // The tips button opens a help page for the current tab through mTipsOnClick.
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetComponent<UISprite>(this.mUI2DBase, mTips).gameObject, 9, new UIEventListener.VoidDelegate[]
            {
                mTipsOnClick
            });
            // Puts the entry selection marker under the frame of the entry Open was called with.
            CommonUtils.AddChild(CommonUtils.GetGameObject(this.mUI2DBase, string.Format(this.mHunSiInfoPinZhi, (int)kengweiindex)), this.mNonPersistenLogicMember.mXuanZhongkengwei);
            this.RefreshSelectTabs(type);
            // Opens the sub-panel for the chosen tab, which also recolours the tab labels.
            this.OpenSelectOper(type);

            // Each of the five red points is tied to its entry's Red child; Close unregisters all
            // five.
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<KengWei1RedPoint>().RegisterGameObject(CommonUtils.GetGameObject(this.mUI2DBase, "LeftContainer/1/Red"));
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<KengWei2RedPoint>().RegisterGameObject(CommonUtils.GetGameObject(this.mUI2DBase, "LeftContainer/2/Red"));
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<KengWei3RedPoint>().RegisterGameObject(CommonUtils.GetGameObject(this.mUI2DBase, "LeftContainer/3/Red"));
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<KengWei4RedPoint>().RegisterGameObject(CommonUtils.GetGameObject(this.mUI2DBase, "LeftContainer/4/Red"));
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<KengWei5RedPoint>().RegisterGameObject(CommonUtils.GetGameObject(this.mUI2DBase, "LeftContainer/5/Red"));
            // Tab red dots always reflect the selected entry.
            IsShowRedJinJie();
            IsShowRedShengJi();
            this.RegistNonPersistenEvent();
            this.RefreshTishiForJinJie();

            // Hides the tips button on the ShengJi tab and shows it otherwise.
            this.SetTipsActive(type);

            // Baseline that BATTLEPOWCHANGE compares against; it is taken after the sub-panel has
            // opened.
            this.mNonPersistenLogicMember.mBattlePow = CommonUtils.GetTotalBattleEfftByType(zhenrongtype);
        }


        /// <summary>
        /// Rewrites all five level labels from current player data and blanks the label of any job
        /// with no kengwei.
        /// </summary>
        private void RefreshKwLevel()
        {
            for (int i = 0; i < 5; ++i)
            {
                KengWeiInfo kengWei = PlayState.mainPlayer.GetKengWeiInfoByJob((eFormationJob)(i + 1));
                UILabel levelLabel = CommonUtils.GetComponent<UILabel>(this.mUI2DBase,string.Format(this.mHunSiLevel, i + 1));
                if (kengWei == null)
                {
                    levelLabel.text = "";
                    continue;
                }
                levelLabel.text = string.Format("Lv.{0}", kengWei.mLevel);

            }
        }

        /// <summary>
        /// Shows up to three pips under one entry. The count is the integer after '+' in the JinJie
        /// level's PinZhiName: a value like "A+2" splits into ["A", "2"] and shows pips 1 and 2
        /// while hiding 3. A name with no '+', or a missing kengwei, gives zero pips. A non-integer
        /// suffix makes int.Parse throw.
        /// </summary>
        private void RefreshJinJieSpr(int kengweiindex)
        {
            KengWeiInfo mcurKengWei = PlayState.mainPlayer.GetKengWeiInfoByJob((eFormationJob)kengweiindex);
            int mCurMaxJiLength = 0;
            if (mcurKengWei == null)
            {
                mCurMaxJiLength = 0;
            }
            else
            {
                KengWeiJinJie temKWInfo = Singleton<KengWeiJinJieMrg>.GetSingleton().GetKengWeiJinJieInfo(mcurKengWei.mJinJieLevel);
                string[] nameStrs = temKWInfo.PinZhiName.Split('+');
                if (nameStrs.Length > 1)
                {
                    mCurMaxJiLength = int.Parse(nameStrs[1]);
                }

                // All three pip sprites take the name GetCurJieSprName gives for the colortype,
                // whether they end up visible or not.
                for (int i = 0; i < 3; i++)
                {
                    CommonUtils.GetComponent<UISprite>(this.mUI2DBase, string.Format(this.mCurPinZhi, kengweiindex, i + 1)).spriteName = GetCurJieSprName(temKWInfo.colortype);
                }
            }

            // A count of 3 or more shows every pip; the count is never checked against the three
            // children.
            for (int j = 0; j < 3; j++)
            {
                UISprite temCurSpr = CommonUtils.GetComponent<UISprite>(this.mUI2DBase, string.Format(this.mCurPinZhi, kengweiindex, j + 1));
                if (j < mCurMaxJiLength)
                {
                    temCurSpr.gameObject.SetActive(true);
                }
                else
                {
                    temCurSpr.gameObject.SetActive(false);
                }
            }

            // Reposition is called after the active flags change so the table lays out only the
            // visible pips.
            CommonUtils.GetComponent<UITable>(this.mUI2DBase,string.Format(this.mCurTable, kengweiindex)).Reposition();

        }


        /// <summary>
        /// Maps colortype 2 to 6 onto "JJ_1" to "JJ_5"; for example colortype 4 gives "JJ_3".
        /// Colortype 1 and any value outside 1 to 6 give an empty string.
        /// </summary>
        public static string GetCurJieSprName(int kengweijinjie)
        {
            switch (kengweijinjie)
            {
                case 1:
                    return "";
                case 2:
                    return "JJ_1";
                case 3:
                    return "JJ_2";
                case 4:
                    return "JJ_3";
                case 5:
                    return "JJ_4";
                case 6:
                    return "JJ_5";
            }
            return "";
        }

        /// <summary>
        /// Moves the tab selection marker under the chosen tab at y = -13 and recolours both tab
        /// labels. FuWen only moves the marker when a third tab path exists, which with the two
        /// entries in TabelsType it does not. None leaves the marker where it was.
        /// </summary>
        private void RefreshSelectTabs(HunSiCaoZuo.OpenTypeForHunSi type)
        {
            switch (type)
            {
                case HunSiCaoZuo.OpenTypeForHunSi.JinJie:
                    CommonUtils.AddChild(CommonUtils.GetGameObject(this.mUI2DBase, this.TabelsType[0]), this.mNonPersistenLogicMember.mXuanZhongType);
                    this.mNonPersistenLogicMember.mXuanZhongType.transform.localPosition = new UnityEngine.Vector3(0f, -13f, 0f);
                    break;
                case HunSiCaoZuo.OpenTypeForHunSi.ShengJi:
                    CommonUtils.AddChild(CommonUtils.GetGameObject(this.mUI2DBase, this.TabelsType[1]), this.mNonPersistenLogicMember.mXuanZhongType);
                    this.mNonPersistenLogicMember.mXuanZhongType.transform.localPosition = new UnityEngine.Vector3(0f, -13f, 0f);
                    break;
                case HunSiCaoZuo.OpenTypeForHunSi.FuWen:
                    if (this.TabelsType.Length <= 2)
                        break;
                    CommonUtils.AddChild(CommonUtils.GetGameObject(this.mUI2DBase, this.TabelsType[2]), this.mNonPersistenLogicMember.mXuanZhongType);
                    this.mNonPersistenLogicMember.mXuanZhongType.transform.localPosition = new UnityEngine.Vector3(0f, -13f, 0f);
                    break;
                case HunSiCaoZuo.OpenTypeForHunSi.None:
                    break;
            }
            UILabel jinJieLabel = this.mUI2DBase.GetComponent<UILabel>(this.mUI2DBase.GameObject.transform, this.mJinJieLabel);
            // The selected tab gets a plain white gradient and the other tab a blue top-to-bottom
            // gradient.
            jinJieLabel.gradientTop = ((type == HunSiCaoZuo.OpenTypeForHunSi.JinJie) ? UnityEngine.Color.white : new UnityEngine.Color(0.0235f, 0.4039f, 0.6039f));
            jinJieLabel.gradientBottom = ((type == HunSiCaoZuo.OpenTypeForHunSi.JinJie) ? UnityEngine.Color.white : new UnityEngine.Color(0f, 0.7529f, 0.9765f));
            UILabel shengJiLabel = this.mUI2DBase.GetComponent<UILabel>(this.mUI2DBase.GameObject.transform, this.mShengJiLabel);
            shengJiLabel.gradientTop = ((type == HunSiCaoZuo.OpenTypeForHunSi.ShengJi) ? UnityEngine.Color.white : new UnityEngine.Color(0.0235f, 0.4039f, 0.6039f));
            shengJiLabel.gradientBottom = ((type == HunSiCaoZuo.OpenTypeForHunSi.ShengJi) ? UnityEngine.Color.white : new UnityEngine.Color(0f, 0.7529f, 0.9765f));
        }

        /// <summary>
        /// Click handler for the five entries. It ends any guide step on the clicked object first,
        /// even when the click is then ignored. The click is dropped while RoleLevelupUI.IsOnPress
        /// is set, or when the entry is closed or already selected. A missing kengwei shows an
        /// unlock prompt and keeps the old selection. Otherwise it stores the new index, posts
        /// SwichKengWei with the job, moves the marker and refreshes the tab red dots.
        /// </summary>
        private void RefreshKengWeiSelectTabs(UnityEngine.GameObject go)
        {
            GuideUI.Instance().GuideEnd(go.GetInstanceID());

            if (RoleLevelupUI.IsOnPress)
                return;

            // Entry GameObjects must be named with their job number, or int.Parse throws.
            int temKengweiIndex = int.Parse((go.transform).name);
            if (mCloseKengWeiIndex[temKengweiIndex])
                return;

            if (this.mNonPersistenLogicMember.mKengWeiIndex == temKengweiIndex) return;
            KengWeiInfo mcurKengWei = PlayState.mainPlayer.GetKengWeiInfoByJob((eFormationJob)int.Parse((go.transform).name));
            if (mcurKengWei == null)
            {
                Event temEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                // The three GetHsOpen lists are indexed by entry number minus one, so entry 1
                // reads element 0 of each.
                temEvent.AddParam("MSG", CommonUtils.KengweiOpenTiaojian(Singleton<GlobalSetup>.GetSingleton().GetHsOpen(3)[temKengweiIndex - 1], Singleton<GlobalSetup>.GetSingleton().GetHsOpen(1)[temKengweiIndex - 1], Singleton<GlobalSetup>.GetSingleton().GetHsOpen(2)[temKengweiIndex - 1]));
                Singleton<EventManager>.GetSingleton().PostEvent(temEvent);
                return;
            }
            this.mNonPersistenLogicMember.mKengWeiIndex = temKengweiIndex;


            Event mEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.SwichKengWei);
            mEvent.AddParam("mJob", (int)mcurKengWei.mCfg.mJob);
            Singleton<EventManager>.GetSingleton().PostEvent(mEvent);

            CommonUtils.AddChild(CommonUtils.GetGameObject(this.mUI2DBase, string.Format(this.mHunSiInfoPinZhi, temKengweiIndex)), this.mNonPersistenLogicMember.mXuanZhongkengwei);
            mNonPersistenLogicMember.mXuanZhongkengwei.transform.localPosition = UnityEngine.Vector3.zero;

            IsShowRedShengJi();
            IsShowRedJinJie();
            return;
        }

        /// <summary>
        /// Shows or hides each tab by its opening condition and lays the visible tabs out left to
        /// right. ShengJi is checked first (condition 5), then JinJie (condition 1). With both
        /// open, ShengJi gets mPosSprite[0] and JinJie gets mPosSprite[1]; with only JinJie open,
        /// it moves to mPosSprite[0].
        /// </summary>
        private void ShowAnNiu()
        {
            // Cleared first because the list is filled again by each call and its order sets the
            // positions.
            mNonPersistenLogicMember.mLuJingForShowOrHide.Clear();
            mNonPersistenLogicMember.mLuJingForLabel.Clear();
            OpeningCondition mCon = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(5);
            if (!CommonUtils.ReachCondition(mCon.gKCondition, mCon.levelCondition, mCon.arenaStage, mCon.victoryCount, true))
            {
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mShengJiLabel).gameObject.SetActive(false);
                CommonUtils.GetComponent<UISprite>(mUI2DBase, TabelsType[1]).gameObject.SetActive(false);
            }
            else
            {
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mShengJiLabel).gameObject.SetActive(true);
                CommonUtils.GetComponent<UISprite>(mUI2DBase, TabelsType[1]).gameObject.SetActive(true);
                mNonPersistenLogicMember.mLuJingForShowOrHide.Add(this.TabelsType[1]);
            }


            mCon = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(1);
            if (!CommonUtils.ReachCondition(mCon.gKCondition, mCon.levelCondition, mCon.arenaStage, mCon.victoryCount, true))
            {
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mJinJieLabel).gameObject.SetActive(false);
                CommonUtils.GetComponent<UISprite>(mUI2DBase, TabelsType[0]).gameObject.SetActive(false);
            }
            else
            {
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mJinJieLabel).gameObject.SetActive(true);
                CommonUtils.GetComponent<UISprite>(mUI2DBase, TabelsType[0]).gameObject.SetActive(true);
                mNonPersistenLogicMember.mLuJingForShowOrHide.Add(this.TabelsType[0]);
            }

            
            for (int i = 0; i < mNonPersistenLogicMember.mLuJingForShowOrHide.Count; i++)
            {
                // The list holds at most two paths, so only the first two positions are ever used
                // here.
                CommonUtils.GetComponent<UISprite>(mUI2DBase, mNonPersistenLogicMember.mLuJingForShowOrHide[i]).transform.localPosition = mPosSprite[i];
            }
        }

        /// <summary>
        /// Tab click handler. It maps the tab's GameObject name to a tab type. FuWen is refused
        /// silently unless opening condition 10 is met, and any other name gives None. The result
        /// is stored in openType, which mTipsOnClick reads later.
        /// </summary>
        private void RefreshCheckSelectTabsOnclick(UnityEngine.GameObject go)
        {
            GuideUI.Instance().GuideEnd(go.GetInstanceID());

            if (RoleLevelupUI.IsOnPress)
                return;


            HunSiCaoZuo.OpenTypeForHunSi type = HunSiCaoZuo.OpenTypeForHunSi.None;
            if ((go.transform).name.Equals("JinJie"))
            {
                type = HunSiCaoZuo.OpenTypeForHunSi.JinJie;
            }
            else if ((go.transform).name.Equals("ShengJi"))
            {
                type = HunSiCaoZuo.OpenTypeForHunSi.ShengJi;
            }
            else if ((go.transform).name.Equals("FuWen"))
            {
                OpeningCondition mCon = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(10);
                if (!CommonUtils.ReachCondition(mCon.gKCondition, mCon.levelCondition, mCon.arenaStage, mCon.victoryCount, false))
                {
                    return;
                }
                type = HunSiCaoZuo.OpenTypeForHunSi.FuWen;
            }
            this.mNonPersistenLogicMember.openType = type;
            this.OpenSelectOper(type);
            this.SetTipsActive(type);

            RefreshTishiForJinJie();

        }

        /// <summary>
        /// Public entry for switching tabs: JinJie closes RoleLevelupUI and opens JieyinUI for the
        /// selected entry, ShengJi closes JieyinUI and opens RoleLevelupUI with the entry and
        /// formation type. Other types only recolour the tab labels.
        /// </summary>
        public void OpenSelectOper(HunSiCaoZuo.OpenTypeForHunSi type)
        {
            this.RefreshSelectTabs(type);
            switch (type)
            {
                case HunSiCaoZuo.OpenTypeForHunSi.JinJie:
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<RoleLevelupUI>().Close();
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<JieyinUI>().Open(this.mNonPersistenLogicMember.mKengWeiIndex, 1);
                    return;
                case HunSiCaoZuo.OpenTypeForHunSi.ShengJi:
                    {
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<JieyinUI>().Close();
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<RoleLevelupUI>().Open(this.mNonPersistenLogicMember.mKengWeiIndex, this.mNonPersistenLogicMember.OpenType);
                        return;
                    }
                case HunSiCaoZuo.OpenTypeForHunSi.FuWen:
                    {
                        return;
                    }
            }
        }

        /// <summary>
        /// Undoes Open in an order that matters. Events are unsubscribed before the per-open object
        /// is destroyed, so no handler sees it null. The background goes with that object, then the
        /// red points are released. The main panel is destroyed before ChangeWuJiangUI is shown
        /// again.
        /// </summary>
        public override void Close()
        {
            if (this.mState == UIModulesState.open)
            {
                Singleton<UIManager>.GetSingleton().RestoreHideAll();
                this.UnRegistNonPersistenEvent();
                this.mNonPersistenLogicMember.Destory();
                this.mNonPersistenLogicMember = null;
                Singleton<RedPointSystem>.GetSingleton().GetRedPoint<KengWei1RedPoint>().UnRegisterGameObject();
                Singleton<RedPointSystem>.GetSingleton().GetRedPoint<KengWei2RedPoint>().UnRegisterGameObject();
                Singleton<RedPointSystem>.GetSingleton().GetRedPoint<KengWei3RedPoint>().UnRegisterGameObject();
                Singleton<RedPointSystem>.GetSingleton().GetRedPoint<KengWei4RedPoint>().UnRegisterGameObject();
                Singleton<RedPointSystem>.GetSingleton().GetRedPoint<KengWei5RedPoint>().UnRegisterGameObject();
                this.mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(this.mUI2DBase);

               
                if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChangeWuJiangUI>().mState == UIModulesState.open)
                {
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChangeWuJiangUI>().mUI2DBase.GameObject.SetActive(true);
                }

                this.mUI2DBase = null;
                this.mState = UIModulesState.close;
            }
        }

        /// <summary>
        /// Always returns false. Currency and goods changes refresh both tab red dots. JinJie
        /// updates refresh the JinJie dot and the ShengJi events refresh the ShengJi dot. The other
        /// cases refresh levels, battle power or the selected entry's look.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            switch (evt.GetName())
            {
                case EEventName.EN_MAINPLAYER_JINBI_UPDATE:
                case EEventName.EN_MAINPLAYER_SET_GOODS:
                case EEventName.EN_MAINPLAYER_ADD_GOODS:
                case EEventName.EN_MAINPLAYER_REMOVE_GOODS:
                    {
                        this.IsShowRedShengJi();
                        this.IsShowRedJinJie();
                        break;
                    }
                case EEventName.En_UPDATEJINJIE:
                    {
                        this.IsShowRedJinJie();
                        RefreshTishiForJinJie();
                        break;
                    }
                case EEventName.EN_EXITBUYGOODS:
                case EEventName.NEWKENGWEISHENGJIUPDATE:
                    {
                        this.IsShowRedShengJi();
                        break;
                    }
                case EEventName.EN_KengWei_AttriUpdate_Level:
                    {
                        NetProto.eFormationJob kwJob = (eFormationJob)evt.GetParam("KWJob");
                        // Rewrites all five level labels, whichever job the event names.
                        RefreshKwLevel();
                        break;
                    }
                case EEventName.BATTLEPOWCHANGE:
                {
                    // Only a rise is shown. With a baseline of 1000 and current power 1200, the
                    // power UI tweens from 1000 to 1200 and the baseline becomes 1200. A drop to
                    // 900 leaves the baseline at 1000, so a later 1100 shows 1000 to 1100.
                    int curpower = CommonUtils.GetTotalBattleEfftByType(this.mNonPersistenLogicMember.OpenType);
                    if (curpower - this.mNonPersistenLogicMember.mBattlePow > 0)
                    {
                        if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UpdateWJFightPowerUI>().mState == UIModulesState.open)
                        {
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UpdateWJFightPowerUI>().RefreshTween(this.mNonPersistenLogicMember.mBattlePow, curpower, true);
                        }
                        else
                        {
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UpdateWJFightPowerUI>().Open(this.mNonPersistenLogicMember.mBattlePow, curpower, true);
                        }
                        this.mNonPersistenLogicMember.mBattlePow = CommonUtils.GetTotalBattleEfftByType(this.mNonPersistenLogicMember.OpenType);
                    }
                    

                }
                    break;
                // After a JinJie success, the selected entry's red dot, pips and frame colour are
                // redrawn from its new JinJie level.
                case EEventName.JinJieSuccessForShowShuXing:
                    {
                        RefreshTishiForJinJie();
                        IsShowRedJinJie();

                        RefreshJinJieSpr(this.mNonPersistenLogicMember.mKengWeiIndex);

                         KengWeiInfo curkw = PlayState.mainPlayer.GetKengWeiInfoByJob((eFormationJob)this.mNonPersistenLogicMember.mKengWeiIndex);
                        KengWeiJinJie curkwjinjie = Singleton<KengWeiJinJieMrg>.GetSingleton().GetKengWeiJinJieInfo(curkw.mJinJieLevel);
                        UISprite box = CommonUtils.GetComponent<UISprite>(this.mUI2DBase, string.Format(this.mHunSiInfoPinZhi, this.mNonPersistenLogicMember.mKengWeiIndex));
                        CommonUtils.SetIcon(box, AnyItemUI.GetPinJieAltasName((PinZhi)curkwjinjie.colortype), AnyItemUI.GetPinJieSpriteName((PinZhi)curkwjinjie.colortype));
                        break;

                    }

            }
            return false;
        }

        private void RefreshTishiForJinJie()
        {
        }

        public override void Update(float deltaTime)
        {
        }

        /// <summary>
        /// Turns the JinJie tab red dot on or off by JieyinUI.IsShowRedPointByHs for the selected
        /// entry.
        /// </summary>
        private void IsShowRedJinJie()
        {
            if (JieyinUI.IsShowRedPointByHs((eFormationJob)this.mNonPersistenLogicMember.mKengWeiIndex))
            {
                CommonUtils.GetGameObject(mUI2DBase, TabelsTypeRedPoint[0]).SetActive(true); ;
            }
            else
            {
                CommonUtils.GetGameObject(mUI2DBase, TabelsTypeRedPoint[0]).SetActive(false);
            }
        }

        /// <summary>
        /// Same as IsShowRedJinJie, for the ShengJi tab, using RoleLevelupUI.IsShowRedPointByHs.
        /// </summary>
        private void IsShowRedShengJi()
        {
            if (RoleLevelupUI.IsShowRedPointByHs((eFormationJob)this.mNonPersistenLogicMember.mKengWeiIndex))
            {
                CommonUtils.GetGameObject(mUI2DBase, TabelsTypeRedPoint[1]).SetActive(true); ;
            }
            else
            {
                CommonUtils.GetGameObject(mUI2DBase, TabelsTypeRedPoint[1]).SetActive(false);
            }
        }

        /// <summary>
        /// Public and safe to call when closed, since it returns unless the panel is open; it also
        /// returns unless a third red-dot path exists, which with the two entries here it does not.
        /// </summary>
        public void IsShowShengQiRedPoint()
        {
            if (mState != UIModulesState.open)
            {
                return;
            }
            if (this.TabelsTypeRedPoint.Length <= 2)
            {
                return;
            }
            if (PyxInfo.IsNeedRedPointByJob((eFormationJob)this.mNonPersistenLogicMember.mKengWeiIndex))
            {
                CommonUtils.GetGameObject(mUI2DBase, TabelsTypeRedPoint[2]).SetActive(true); ;
            }
            else
            {
                CommonUtils.GetGameObject(mUI2DBase, TabelsTypeRedPoint[2]).SetActive(false);
            }
        }

        /// <summary>
        /// The tips button is hidden only on the ShengJi tab and shown for every other type, None
        /// included.
        /// </summary>
        private void SetTipsActive(HunSiCaoZuo.OpenTypeForHunSi openTypes)
        {
            if (openTypes == OpenTypeForHunSi.ShengJi)
            {
                CommonUtils.GetGameObject(mUI2DBase, mTips).SetActive(false);
            }
            else
            {
                CommonUtils.GetGameObject(mUI2DBase, mTips).SetActive(true);
            }
        }


        /// <summary>
        /// Opens the help page that matches the stored tab; ShengJi and None open nothing.
        /// </summary>
        private void mTipsOnClick(UnityEngine.GameObject go)
        {
            switch (this.mNonPersistenLogicMember.openType)
            {
                case OpenTypeForHunSi.JinJie:
                    {
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BaoDianCommonUI>().Open("Levelup", "PlayingInstrution");
                        break;
                    }
                case OpenTypeForHunSi.FuWen:
                    {
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BaoDianCommonUI>().Open("Rune", "PlayingInstrution");
                        break;
                    }
            }
        }

        /// <summary>
        /// Indexed by job number 1 to 5, with index 0 left alone by the loops here. Being static,
        /// the flags are shared by all instances and persist across Close.
        /// </summary>
        public static bool[] mCloseKengWeiIndex = new bool[6];

        /// <summary>
        /// Sets one flag and posts EN_RefreshKWRedPoint. An index outside 0 to 5 throws. An already
        /// open panel does not redraw its icons here; Open and the entry click handler read the
        /// flag.
        /// </summary>
        public static void CloseKengWei(int kengweiidnex  ,bool isclose)
        {
            mCloseKengWeiIndex[kengweiidnex] = isclose;

            Event nevt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_RefreshKWRedPoint);
            Singleton<EventManager>.GetSingleton().PostEvent(nevt);
        }

        /// <summary>
        /// State that lives for one opening only; Close calls Destory and then drops the reference.
        /// </summary>
        private class NonPersistenLogicMember
        {
            public KengWeiInfo mKengWei;

            /// <summary>
            /// Current tab, read by the tips button; not to be confused with OpenType below.
            /// </summary>
            public HunSiCaoZuo.OpenTypeForHunSi openType;

            public UnityEngine.GameObject mXuanZhongType;

            public UnityEngine.GameObject mXuanZhongkengwei;

            public UI2DBase mBackUI2DBase;

            /// <summary>
            /// Formation type passed to Open, used for battle power and the ShengJi sub-panel.
            /// </summary>
            public eFormationType OpenType;

            /// <summary>
            /// Last battle power shown, as set in Open and after each rise.
            /// </summary>
            public int mBattlePow;


            /// <summary>
            /// Resets the fields and destroys the background panel; the null check keeps a second
            /// call from destroying it again.
            /// </summary>
            public void Destory()
            {
                this.mKengWei = null;
                this.mKengWeiIndex = 0;
                this.openType = HunSiCaoZuo.OpenTypeForHunSi.None;
                this.mXuanZhongkengwei = null;
                this.mXuanZhongType = null;
                if (this.mBackUI2DBase != null)
                {
                    this.mBackUI2DBase.Hide();
                    Singleton<UIManager>.GetSingleton().Destory2DUI(this.mBackUI2DBase);
                    this.mBackUI2DBase = null;
                }
            }
            /// <summary>
            /// Defaults to 1 and is overwritten by Open with the requested entry.
            /// </summary>
            public int mKengWeiIndex = 1;

            /// <summary>
            /// Paths of the visible tabs in layout order, filled by ShowAnNiu.
            /// </summary>
            public List<string> mLuJingForShowOrHide = new List<string>();
            public List<string> mLuJingForLabel = new List<string>();
        }

        /// <summary>
        /// Created in Init; it has no members.
        /// </summary>
        private class PersistenLogicMember
        {
            public PersistenLogicMember()
            {
            }
        }

        /// <summary>
        /// Pip table path per entry; in mCurPinZhi, {0} is the entry number and {1} the pip from 1
        /// to 3.
        /// </summary>
        private string mCurTable = "LeftContainer/{0}/Table";
        private string mCurPinZhi = "LeftContainer/{0}/Table/{1}";
    }
}
