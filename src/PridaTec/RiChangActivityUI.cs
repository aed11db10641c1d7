/*
 * Runs the daily activity screen, where five tabs each pick one activity; the screen shows that
 * activity's artwork, its reward slots and a button that opens the activity's own screen. Init
 * makes the event receiver once, and Open builds the 2D UI, wires the tabs and the enter button,
 * hides tabs whose opening conditions are not met and ties red point markers to tab children.
 * Choosing a tab runs ToggleRankListChange, which stores the choice in
 * mNonPersistenLogicMember.richang and calls Refresh to rebuild the reward slots; Enter reads that
 * same choice. Close undoes Open's work and drops the per-open state, so OnEvent ignores events
 * unless the screen is open.
 */
using System;
using System.Collections.Generic;
using NetProto;
using PublicEnum;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace PridaTec
{
    // 日常
    public class RiChangActivityUI : BaseUI
    {

        /// <summary>
        /// Prefab name handed to UIManager.Create2DUI in Open; the UI built from it must contain
        /// every child path listed below.
        /// </summary>
        private string mUIName = "DailyActivitys";

        /// <summary>
        /// Paths of the five tab toggles under the scroll view table. ToggleRankListChange also
        /// tests these strings with Contains against the active toggle's object name, so a toggle
        /// named "Wanfa3" matches only mWanFa3, and each tab's "/TiShi" child gets a red point in
        /// Open.
        /// </summary>
        private string mWanFa1 = "ScrollViewBack/ScrollView/Table/Wanfa1";
        private string mWanFa2 = "ScrollViewBack/ScrollView/Table/Wanfa2";
        private string mWanFa3 = "ScrollViewBack/ScrollView/Table/Wanfa3";
        private string mWanFa4 = "ScrollViewBack/ScrollView/Table/Wanfa4";
        private string mWanFa5 = "ScrollViewBack/ScrollView/Table/Wanfa5";

        /// <summary>
        /// Child paths relative to the UI root; the enter button's own "/TiShi" child is switched
        /// on and off by Refresh and OnEvent to mirror the chosen activity's red point.
        /// </summary>
        private string mEnterBt = "EnterBt";
        private string mTexture = "Texture";
        /// <summary>
        /// Title sprite whose atlas, icon, local position and size are reset on every tab change.
        /// </summary>
        private string mName = "Texture/Name";
        private string mNierTiShi = "Texture/Name/NierTiShi";
        private string mNierTiShiNanDu = "Texture/Name/NierTiShi/NanDu";
        private string mNierTiShiMiaoSu = "Texture/Name/NierTiShi/MiaoSu";
        
        /// <summary>
        /// Hint object shown only while the ZUDUI tab is chosen; mNierTiShi is its counterpart for
        /// the NIER tab.
        /// </summary>
        private string mZuDuiTiShi = "Texture/ZuDuiTishi";
        private string mMiaoShu = "Texture/MiaoShu";

        /// <summary>
        /// Parent of four reward slots named "0" to "3"; Refresh builds paths such as
        /// "Bottom/JiangPing/2" and "Bottom/JiangPing/2/SuiPian" from it.
        /// </summary>
        private string mJiangPing = "Bottom/JiangPing";

        /// <summary>
        /// Looked up once when the instance is built and read only by OnEvent; Open and Enter each
        /// fetch fresh opening conditions instead. OnEvent dereferences it without a null check.
        /// </summary>
        private OpeningCondition Opening = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById((int)RiChangActivityOpenConditionParamType.EN_NIER);

        /// <summary>
        /// Holds state that lives only while the screen is open: made at the start of Open,
        /// destroyed and set to null in Close.
        /// </summary>
        private NonPersistenLogicMember mNonPersistenLogicMember = null;
        /// <summary>
        /// Made in Init and kept across open and close cycles; it has no members.
        /// </summary>
        private PersistenLogicMember mPersistenLogicMember = null;
        /// <summary>
        /// Routes registered events to OnEvent; it exists from Init until UnInit, so Open must not
        /// run before Init.
        /// </summary>
        private EventReceiver mEventReceiver;
        //===============================================================
        // 非持久逻辑消息注册和反注册    
        private void RegistNonPersistenEvent()
        {
            // The only event this screen listens to while open; OnEvent uses it to refresh the
            // enter button marker for the NIER tab.
            mEventReceiver.RegisterEvent(EEventName.EN_NIER_UPDATERUKOU);
        }

        private void UnRegistNonPersistenEvent()
        {
            // Called from Close so events stop arriving once the per-open state has been dropped.
            mEventReceiver.UnregisterEvent(EEventName.EN_NIER_UPDATERUKOU);
        }
        //===============================================================
        // 持久逻辑消息注册和反注册    
        private void RegistPersistenEvent()
        {

        }

        private void UnRegistPersistenEvent()
        {

        }


        //===============================================================
        public override void Init()
        {
            // Init must run before Open, because Open's RegistNonPersistenEvent calls into
            // mEventReceiver.
            mPersistenLogicMember = new PersistenLogicMember();
            // Every event registered through this receiver, persistent or not, lands in OnEvent.
            mEventReceiver = new EventReceiver(new LogicEventHandler(OnEvent));
            RegistPersistenEvent();

            mState = UIModulesState.init;
        }

        /// <summary>
        /// Clears the receiver; if the screen were still open at this point, Close would call
        /// UnregisterEvent on a null receiver, so Close is expected to run first.
        /// </summary>
        public override void UnInit()
        {
            UnRegistPersistenEvent();
            mEventReceiver = null;

            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// Per-open state: the item infos and item widgets shown in the reward slots, the chosen
        /// activity and a count of tab selections.
        /// </summary>
        class NonPersistenLogicMember
        {
            /// <summary>
            /// Replaced on each Refresh; its entries come from AnyItemInfoManager and are handed
            /// back to it before the list is dropped.
            /// </summary>
            public List<AnyItemInfo> mDropItemInfo = null;
            /// <summary>
            /// Gets one new AnyItemUI per shown slot on each Refresh; all of them are destroyed
            /// together in Destory.
            /// </summary>
            public List<AnyItemUI> mDropItemUI = new List<AnyItemUI>();

            /// <summary>
            /// Starts as NIER to match Wanfa1, the toggle Open marks startsActive, so Enter has a
            /// valid choice before any tab is clicked.
            /// </summary>
            public RiChang richang = RiChang.NIER;

            /// <summary>
            /// Counts tab selections that pass the checks in ToggleRankListChange; only the first
            /// one, made when the screen opens, skips the click sound.
            /// </summary>
            public int count = 0;

            /// <summary>
            /// Releases every item info to the manager, destroys every widget and nulls both lists;
            /// Close calls it once, and the object must not be reused after it runs.
            /// </summary>
            public void Destory()
            {
                // mDropItemInfo is null until the first Refresh, so the guard covers a screen that
                // closes before any tab was shown.
                if (mDropItemInfo != null)
                {
                    for (int i = 0; i < mDropItemInfo.Count; i++)
                    {
                        Singleton<AnyItemInfoManager>.GetSingleton().DeleteAnyItemInfo(mDropItemInfo[i]);
                    }
                    mDropItemInfo.Clear();
                    mDropItemInfo = null;
                }

                // mDropItemUI has no null guard; it is set at construction and is only nulled at
                // the end of this method.
                for (int i = 0; i < mDropItemUI.Count; i++)
                {
                    mDropItemUI[i].Destory();
                }
                mDropItemUI.Clear();
                mDropItemUI = null;
            }
        }


        class PersistenLogicMember
        {
        }
        //===============================================================
        public void Open()
        {
            // A second Open while already open returns at once, so the UI is not created twice and
            // handlers are not added twice.
            if (mState == UIModulesState.open)
            {
                return;
            }
            // Made before the toggles are wired, because a toggle's onChange can call
            // ToggleRankListChange, which reads and writes this object.
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            // Builds the screen at depth level 1000, then hides all other 2D UI except this one;
            // Close later calls RestoreHideAll to bring them back.
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
            Singleton<UIManager>.GetSingleton().HideAll(mUI2DBase);

            // All five toggles share one handler; only Wanfa1 starts active, so the NIER tab is
            // the one shown when the screen first appears.
            mUI2DBase.GetComponent<UIToggle>(mUI2DBase.GameObject.transform, mWanFa1).onChange.Add(new EventDelegate(ToggleRankListChange));
            mUI2DBase.GetComponent<UIToggle>(mUI2DBase.GameObject.transform, mWanFa1).startsActive = true;


            mUI2DBase.GetComponent<UIToggle>(mUI2DBase.GameObject.transform, mWanFa2).onChange.Add(new EventDelegate(ToggleRankListChange));
            mUI2DBase.GetComponent<UIToggle>(mUI2DBase.GameObject.transform, mWanFa2).startsActive = false;


            mUI2DBase.GetComponent<UIToggle>(mUI2DBase.GameObject.transform, mWanFa3).onChange.Add(new EventDelegate(ToggleRankListChange));
            mUI2DBase.GetComponent<UIToggle>(mUI2DBase.GameObject.transform, mWanFa3).startsActive = false;

            mUI2DBase.GetComponent<UIToggle>(mUI2DBase.GameObject.transform, mWanFa4).onChange.Add(new EventDelegate(ToggleRankListChange));
            mUI2DBase.GetComponent<UIToggle>(mUI2DBase.GameObject.transform, mWanFa4).startsActive = false;

            mUI2DBase.GetComponent<UIToggle>(mUI2DBase.GameObject.transform, mWanFa5).onChange.Add(new EventDelegate(ToggleRankListChange));
            mUI2DBase.GetComponent<UIToggle>(mUI2DBase.GameObject.transform, mWanFa5).startsActive = false;

            // Binds Enter to the enter button through UIButtonDelayMgr with the value 9 and this
            // screen as owner, instead of a plain click listener.
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mEnterBt).gameObject, 9, new UIEventListener.VoidDelegate[] { Enter });

            // The state becomes open here, after show, and Close and OnEvent act only in that
            // state.
            mUI2DBase.Show();
            mState = UIModulesState.open;

            // Opens the top bar and routes its back action to OnClickClose, so the back button
            // closes this screen; Close unregisters it again.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().Open();
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().RegisterBackEvent(OnClickClose, StrTable.getStr((uint)StrTableIndex.str100962, "Code.txt"), null);

            // Event registration comes after the state is set to open, and OnEvent returns early
            // in any other state.
            RegistNonPersistenEvent();
            // Each tab is hidden when its opening condition exists and is not reached; when no
            // condition is found the tab stays visible. The same check runs for tabs 1, 3, 2, 4
            // and 5 in that order, each against its own condition id.
            OpeningCondition Opening1 = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById((int)RiChangActivityOpenConditionParamType.EN_NIER);
            if (Opening1 != null)
            {
                if (!CommonUtils.ReachCondition(Opening1.gKCondition, Opening1.levelCondition, 0, 0, true))
                {
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mWanFa1).gameObject.SetActive(false);
                }
            }

            OpeningCondition Opening3 = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById((int)RiChangActivityOpenConditionParamType.EN_ZUDUI);
            if (Opening3 != null)
            {
                if (!CommonUtils.ReachCondition(Opening3.gKCondition, Opening3.levelCondition, 0, 0, true))
                {
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mWanFa3).gameObject.SetActive(false);
                }
            }

            OpeningCondition Opening2 = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById((int)RiChangActivityOpenConditionParamType.EN_RONGYAOSHILIAN);
            if (Opening2 != null)
            {
                if (!CommonUtils.ReachCondition(Opening2.gKCondition, Opening2.levelCondition, 0, 0, true))
                {
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mWanFa2).gameObject.SetActive(false);
                }
            }

            OpeningCondition Opening4 = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById((int)RiChangActivityOpenConditionParamType.EN_OUTDOOR);
            if (Opening4 != null)
            {
                if (!CommonUtils.ReachCondition(Opening4.gKCondition, Opening4.levelCondition, 0, 0, true))
                {
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mWanFa4).gameObject.SetActive(false);
                }
            }

            OpeningCondition Opening5 = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById((int)RiChangActivityOpenConditionParamType.EN_PVPZHANCHANG);
            if (Opening5 != null)
            {
                if (!CommonUtils.ReachCondition(Opening5.gKCondition, Opening5.levelCondition, 0, 0, true))
                {
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mWanFa5).gameObject.SetActive(false);
                }
            }

            // Ties red point markers to the "TiShi" children of tabs 1, 3, 5 and 2; tab 4 gets
            // none, and Close unregisters the same four.
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<RiChangNELYRedPoint>().RegisterGameObject(CommonUtils.GetGameObject(mUI2DBase, mWanFa1 + "/TiShi"));
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<ZhuDuiRedPoint>().RegisterGameObject(CommonUtils.GetGameObject(mUI2DBase, mWanFa3 + "/TiShi"));
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<RiChangZhanChangRedPoint>().RegisterGameObject(CommonUtils.GetGameObject(mUI2DBase, mWanFa5 + "/TiShi"));
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<ShiLianRedPoint>().RegisterGameObject(CommonUtils.GetGameObject(mUI2DBase, mWanFa2 + "/TiShi"));
            // OpenPost runs last, after the UI is built, shown and wired.
            OpenPost();
        }

        /// <summary>
        /// Runs on every onChange of the five toggles; it reacts only when the toggle that changed
        /// is the one now active, then reskins the title, shows the matching hints and calls
        /// Refresh for the chosen activity.
        /// </summary>
        private void ToggleRankListChange()
        {
            // Asks for the active toggle of group 8; the guide step on that object is ended even
            // when the rest of the method is skipped.
            UIToggle toggle = UIToggle.GetActiveToggle(8);
            if ((null != toggle) && (null != toggle.gameObject))
            {
                GuideUI.Instance().GuideEnd(toggle.gameObject.GetInstanceID());
            }

            // onChange also fires on the toggle being switched off, so only the toggle that is
            // both active and the current sender goes on; this stops one tab click from doing the
            // work twice.
            if (toggle == null || toggle.value == false || UIToggle.current != toggle)
            {
                return;
            }

            // The first qualifying change happens while the screen opens with Wanfa1 active; count
            // is 1 then, so no sound plays, and every later tab click plays the forced click
            // sound.
            mNonPersistenLogicMember.count = mNonPersistenLogicMember.count + 1;
            if (mNonPersistenLogicMember.count != 1)
            {
                Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_001", UISoundManager.UISoundType._force);
            }

            // Tests run in the order 1, 3, 5, 4, 2; each branch sets richang, loads a background
            // texture through UIAssetDelayCommandMgr and reskins the title sprite before calling
            // Refresh.
            if (mWanFa1.Contains(toggle.gameObject.name))
            {
                mNonPersistenLogicMember.richang = RiChang.NIER;
                Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayTexture(this, CommonUtils.GetComponent<UITexture>(mUI2DBase, mTexture), "HD_di1");
                
                // Tabs 1, 2, 3 and 5 put the title at (-321.5, 157.1); only tab 4 moves it to (0,
                // -174).
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mName).localPosition = new Vector3(-321.5f, 157.1f, 0);
                CommonUtils.SetIcon(mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mName), "JiChuTuBiao4", "HD_nely");
                // Width and height are reset to the new atlas sprite's own size after SetIcon, so
                // each title icon shows at its native size rather than the last icon's size.
                mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mName).width = mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mName).GetAtlasSprite().width;
                mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mName).height = mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mName).GetAtlasSprite().height;
                // The MiaoShu widget is made visible only on this tab; every other branch hides it
                // through alpha.
                CommonUtils.VisableIconByAlpha(mUI2DBase.GetComponent<UIWidget>(mUI2DBase.GameObject.transform, mMiaoShu), true);

                // Refresh runs before the hint objects are switched, so the reward slots are
                // rebuilt for the new activity first.
                Refresh(mNonPersistenLogicMember.richang);
                // VisableByRot shows NierTiShi and hides ZuDuiTishi here; the ZUDUI branch does
                // the opposite and the other three hide both.
                CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mNierTiShi).gameObject, true);
                CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mZuDuiTiShi).gameObject, false);

                // GetTiShi is called twice with the player's DailyActPrzieState; element 0 fills
                // the difficulty label and element 1 the description label.
                mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mNierTiShiNanDu).text = Singleton<DailyDifficultyMgr>.GetSingleton().GetTiShi(PlayState.mainPlayer.Attribute.DailyActPrzieState)[0];
                mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mNierTiShiMiaoSu).text = Singleton<DailyDifficultyMgr>.GetSingleton().GetTiShi(PlayState.mainPlayer.Attribute.DailyActPrzieState)[1];
            }
            else if (mWanFa3.Contains(toggle.gameObject.name))
            {
                // Same steps as the NIER branch with another texture and icon; MiaoShu is hidden
                // and only the ZuDuiTishi hint is shown.
                mNonPersistenLogicMember.richang = RiChang.ZUDUI;
                Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayTexture(this, CommonUtils.GetComponent<UITexture>(mUI2DBase, mTexture), "HD_di2");
                
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mName).localPosition = new Vector3(-321.5f, 157.1f, 0);
                CommonUtils.SetIcon(mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mName), "JiChuTuBiao4", "HD_zdfb");
                mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mName).width = mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mName).GetAtlasSprite().width;
                mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mName).height = mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mName).GetAtlasSprite().height;
                CommonUtils.VisableIconByAlpha(mUI2DBase.GetComponent<UIWidget>(mUI2DBase.GameObject.transform, mMiaoShu), false);

                Refresh(mNonPersistenLogicMember.richang);
                CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mNierTiShi).gameObject, false);
                CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mZuDuiTiShi).gameObject, true);
            }
            else if (mWanFa5.Contains(toggle.gameObject.name))
            {
                // Battlefield tab: title at the shared position, both hint objects hidden.
                mNonPersistenLogicMember.richang = RiChang.PVPZHANCHANG;
                Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayTexture(this, CommonUtils.GetComponent<UITexture>(mUI2DBase, mTexture), "HD_di3");

                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mName).localPosition = new Vector3(-321.5f, 157.1f, 0);
                CommonUtils.SetIcon(mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mName), "JiChuTuBiao4", "HD_pvpzc");
                mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mName).width = mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mName).GetAtlasSprite().width;
                mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mName).height = mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mName).GetAtlasSprite().height;
                CommonUtils.VisableIconByAlpha(mUI2DBase.GetComponent<UIWidget>(mUI2DBase.GameObject.transform, mMiaoShu), false);

                Refresh(mNonPersistenLogicMember.richang);
                CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mNierTiShi).gameObject, false);
                CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mZuDuiTiShi).gameObject, false);

            }
            else if (mWanFa4.Contains(toggle.gameObject.name))
            {
                // Outdoor tab: the only branch that uses the JiChuTuBiao5 atlas and the lower
                // title position.
                mNonPersistenLogicMember.richang = RiChang.OUTDOOR;
                Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayTexture(this, CommonUtils.GetComponent<UITexture>(mUI2DBase, mTexture), "HD_di4");
                
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mName).localPosition = new Vector3(0f, -174f, 0);
                CommonUtils.SetIcon(mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mName), "JiChuTuBiao5", "HD_ywsl");
                mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mName).width = mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mName).GetAtlasSprite().width;
                mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mName).height = mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mName).GetAtlasSprite().height;
                CommonUtils.VisableIconByAlpha(mUI2DBase.GetComponent<UIWidget>(mUI2DBase.GameObject.transform, mMiaoShu), false);

                Refresh(mNonPersistenLogicMember.richang);
                CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mNierTiShi).gameObject, false);
                CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mZuDuiTiShi).gameObject, false);
            }
            else if (mWanFa2.Contains(toggle.gameObject.name))
            {
                // Tab 2 maps to RONGYAO and uses the JiChuTuBiao6 atlas; both hints are hidden.
                mNonPersistenLogicMember.richang = RiChang.RONGYAO;
                Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayTexture(this, CommonUtils.GetComponent<UITexture>(mUI2DBase, mTexture), "HD_di5");
                
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mName).localPosition = new Vector3(-321.5f, 157.1f, 0);
                CommonUtils.SetIcon(mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mName), "JiChuTuBiao6", "HD_rysl");
                mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mName).width = mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mName).GetAtlasSprite().width;
                mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mName).height = mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mName).GetAtlasSprite().height;
                CommonUtils.VisableIconByAlpha(mUI2DBase.GetComponent<UIWidget>(mUI2DBase.GameObject.transform, mMiaoShu), false);

                Refresh(mNonPersistenLogicMember.richang);
                CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mNierTiShi).gameObject, false);
                CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mZuDuiTiShi).gameObject, false);
            }
        }

        private void Enter(GameObject go)
        {
            // Ends the guide step on the clicked button, then either asks the player to leave a
            // team or opens the chosen activity's screen.
            GuideUI.Instance().GuideEnd(go.GetInstanceID());
            // The first two branches apply only when ZUDUI is chosen: a battlefield team
            // (mMsgOneTeamInfo not null) is checked first, then a XiaGuXianFeng waiting state
            // other than OPENTYPE_0. In either case a two button dialog is shown and the team
            // activity is not opened.
            if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BattlefieldMatchUI>().mPersistenLogicMember.mMsgOneTeamInfo != null && mNonPersistenLogicMember.richang == RiChang.ZUDUI)
            {
                Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(
                    StrTable.getStr((uint)StrTableIndex.str100302, "Code.txt"),
                    StrTable.getStr((uint)StrTableIndex.str100307, "Code.txt"),
                    "",
                    StrTable.getStr((uint)StrTableIndex.str100304, "Code.txt"),
                    StrTable.getStr((uint)StrTableIndex.str100305, "Code.txt"),
                    delegate(UI2DBase self)
                    {
                        // Confirm asks the server to quit the battlefield team, then hides the
                        // dialog; the team activity is not opened in the same click.
                        MsgTeamOpt msg = new MsgTeamOpt();
                        msg.opt = (int)MsgTeamOptT.MsgTeamOptT_QuitTeam;
                        msg.teamtype = (int)MsgTeamInfoType.TeamInfoT_Battlefield;
                        Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestTeamOpt, msg);
                        Singleton<MsgBox>.GetSingleton().Hide(self);

                    },
                    delegate(UI2DBase self)
                    {
                        // Cancel and the third callback only hide the dialog and send nothing.
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                    },
                    delegate(UI2DBase self)
                    {

                        Singleton<MsgBox>.GetSingleton().Hide(self);
                    }
                    );
            }
            else if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XiaGuXianFengWaitingUI>().mPersistenLogicMember.mOpenType != XiaGuXianFengWaitingUI.OpenTeamType.OPENTYPE_0 && mNonPersistenLogicMember.richang == RiChang.ZUDUI)
            {
                // Same dialog with a different message text; confirm here quits the team of type
                // TeamInfoT_Elite.
                Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(
                    StrTable.getStr((uint)StrTableIndex.str100302, "Code.txt"),
                    StrTable.getStr((uint)StrTableIndex.str100303, "Code.txt"),
                    "",
                    StrTable.getStr((uint)StrTableIndex.str100304, "Code.txt"),
                    StrTable.getStr((uint)StrTableIndex.str100305, "Code.txt"),
                    delegate(UI2DBase self)
                    {
                        MsgTeamOpt msg = new MsgTeamOpt();
                        msg.opt = (int)MsgTeamOptT.MsgTeamOptT_QuitTeam;
                        msg.teamtype = (int)MsgTeamInfoType.TeamInfoT_Elite;
                        Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestTeamOpt, msg);
                        Singleton<MsgBox>.GetSingleton().Hide(self);

                    },
                    delegate(UI2DBase self)
                    {
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                    },
                    delegate(UI2DBase self)
                    {

                        Singleton<MsgBox>.GetSingleton().Hide(self);
                    }
                    );
            }
            else
            {

                // With no blocking team, the chosen activity's screen opens if its opening
                // condition is reached, or if no condition is configured for it at all.
                switch(mNonPersistenLogicMember.richang)
                {
                    case RiChang.NIER:
                        OpeningCondition NierOpen = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById((int)RiChangActivityOpenConditionParamType.EN_NIER);
                        // && binds tighter than ||, so this reads (found and reached) or not
                        // found; a condition that is found but not reached opens nothing. The last
                        // ReachCondition argument is false here but true in Open.
                        if (NierOpen != null && CommonUtils.ReachCondition(NierOpen.gKCondition, NierOpen.levelCondition, 0, 0, false) || NierOpen == null)
                        {
                            // The NIER screen is refreshed right after it opens; the other
                            // activities only call Open.
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NELYSystemUI>().Open();
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NELYSystemUI>().Refresh();
                        }
                        break;
                    case RiChang.ZUDUI:
                        OpeningCondition ZuDuiOpen = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById((int)RiChangActivityOpenConditionParamType.EN_ZUDUI);
                        if (ZuDuiOpen != null && CommonUtils.ReachCondition(ZuDuiOpen.gKCondition, ZuDuiOpen.levelCondition, 0, 0, false) || ZuDuiOpen == null)
                        {
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ZDFBListUI>().Open();
                        }
                        break;
                    case RiChang.PVPZHANCHANG:
                        OpeningCondition PvpOpen = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById((int)RiChangActivityOpenConditionParamType.EN_PVPZHANCHANG);
                        if (PvpOpen != null && CommonUtils.ReachCondition(PvpOpen.gKCondition, PvpOpen.levelCondition, 0, 0, false) || PvpOpen == null)
                        {
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BattlefieldEnterUI>().Open();
                        }
                        break;
                    case RiChang.OUTDOOR:
                        OpeningCondition OutDoorOpen = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById((int)RiChangActivityOpenConditionParamType.EN_OUTDOOR);
                        if (OutDoorOpen != null && CommonUtils.ReachCondition(OutDoorOpen.gKCondition, OutDoorOpen.levelCondition, 0, 0, false) || OutDoorOpen == null)
                        {
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<OutDoorMainUI>().Open();
                        }
                        break;
                    case RiChang.RONGYAO:

                        OpeningCondition ShiLianOpen = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById((int)RiChangActivityOpenConditionParamType.EN_RONGYAOSHILIAN);
                        if (ShiLianOpen != null && CommonUtils.ReachCondition(ShiLianOpen.gKCondition, ShiLianOpen.levelCondition, 0, 0, false) || ShiLianOpen == null)
                        {
                            // The RONGYAO activity opens through ShiLianMainUI.Instance() rather
                            // than through NewUIModulesManager like the rest.
                            ShiLianMainUI.Instance().Open();
                        }
                        break;

                }
            }
        }
        /// <summary>
        /// Rebuilds the four reward slots for one activity: it gives back the old item infos,
        /// builds a new list from that activity's config, adds an AnyItemUI per shown slot, sets
        /// each slot's SuiPian marker, hides unused slots and sets the enter button marker.
        /// </summary>
        public void Refresh(RiChang what)
        {
            CommonUtils.GetTransform(mUI2DBase.GameObject, "Bottom").gameObject.SetActive(true);

            switch(what)
            {
                case RiChang.NIER:

                    // Old item infos go back to AnyItemInfoManager before the list is replaced;
                    // each case repeats this step.
                    if (mNonPersistenLogicMember.mDropItemInfo != null)
                    {
                        for (int i = 0; i < mNonPersistenLogicMember.mDropItemInfo.Count; i++)
                        {
                            Singleton<AnyItemInfoManager>.GetSingleton().DeleteAnyItemInfo(mNonPersistenLogicMember.mDropItemInfo[i]);
                        }
                        mNonPersistenLogicMember.mDropItemInfo.Clear();
                        mNonPersistenLogicMember.mDropItemInfo = null;
                    }

                    // The shop is picked by the main player's level.
                    DailyShop shop = Singleton<DailyShopMgr>.GetSingleton().GetShop((int)PlayState.mainPlayer.Attribute.mLevel);
                    int len = 0;
                    // len counts entries of wuping other than "0", and SuppLen caps it at 4, the
                    // number of slots. That cap only sets how many entries are read from the front
                    // of the array: with 6 non-"0" entries, SuppLen is 4 and wuping[0] to
                    // wuping[3] become items.
                    for (int i = 0; i < shop.wuping.Length; i++)
                    {
                        if (shop.wuping[i] != "0")
                        {
                            len++;
                        }
                    }

                    int SuppLen = (len >4? 4 : len);

                    mNonPersistenLogicMember.mDropItemInfo = new List<AnyItemInfo>();
                    // Each item info is made by the manager and filled from the goods config found
                    // by the name string.
                    for (int i = 0; i < SuppLen; i++)
                    {
                        GoodsPropertyCfg cfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(shop.wuping[i]);
                        AnyItemInfo iteminfo = Singleton<AnyItemInfoManager>.GetSingleton().CreateAnyItemInfo();
                        cfg.ConvertBaseInfoToAnyItemInfo(iteminfo);
                        mNonPersistenLogicMember.mDropItemInfo.Add(iteminfo);
                    }


                    // Every one of the four slots is visited: slots below SuppLen get a widget and
                    // are shown, the rest are hidden, so slots left over from a longer list do not
                    // stay on screen.
                    for (int i = 0; i < 4; i++)
                    {
                        if (i < SuppLen)
                        {
                            // The new widget is added to mDropItemUI; this list is emptied only by
                            // Destory in Close.
                            mNonPersistenLogicMember.mDropItemUI.Add(new AnyItemUI(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mJiangPing + "/" + Convert.ToString(i)).gameObject, mNonPersistenLogicMember.mDropItemInfo[i]));

                            GoodsPropertyCfg goods_cfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mNonPersistenLogicMember.mDropItemInfo[i].mID);

                            // The SuiPian child is shown only for the two SUIPIAN goods attribute
                            // types and hidden otherwise, so each slot reset from a previous tab
                            // gets the right state.
                            if (goods_cfg.mAttribute == EGoodsPropertyType.EPT_EQUIPMENT_JUEXING_MATERIAL_SUIPIAN || goods_cfg.mAttribute == EGoodsPropertyType.EPT_WUJIANG_SUIPIAN)
                            {
                                CommonUtils.GetTransform(mUI2DBase.GameObject, mJiangPing + "/" + Convert.ToString(i) + "/SuiPian").gameObject.SetActive(true);
                            }
                            else
                            {
                                CommonUtils.GetTransform(mUI2DBase.GameObject, mJiangPing + "/" + Convert.ToString(i) + "/SuiPian").gameObject.SetActive(false);
                            }

                            CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mJiangPing + "/" + Convert.ToString(i)).gameObject, true);
                        }
                        else
                        {
                            CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mJiangPing + "/" + Convert.ToString(i)).gameObject, false);
                        }
                    }
                    // The enter button marker copies the NIER red point state; OnEvent can change
                    // it again while this tab stays chosen.
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mEnterBt + "/TiShi").gameObject.SetActive(Singleton<RedPointSystem>.GetSingleton().GetRedPoint<RiChangNELYRedPoint>().State);
                    break;

                case RiChang.ZUDUI:

                    CommonUtils.GetTransform(mUI2DBase.GameObject, "Bottom").gameObject.SetActive(true);

                    if (mNonPersistenLogicMember.mDropItemInfo != null)
                    {
                        for (int i = 0; i < mNonPersistenLogicMember.mDropItemInfo.Count; i++)
                        {
                            Singleton<AnyItemInfoManager>.GetSingleton().DeleteAnyItemInfo(mNonPersistenLogicMember.mDropItemInfo[i]);
                        }
                        mNonPersistenLogicMember.mDropItemInfo.Clear();
                        mNonPersistenLogicMember.mDropItemInfo = null;
                    }

                    // The drop id comes from the second relic entry's mParam, which must parse as
                    // an int: a parameter of "25" gives 25 * 10 + 1 = 251.
                    int id = Int32.Parse(Singleton<RelicCfgManager>.GetSingleton().mAllRelicList[1].mParam) * 10 + 1;
                    RegionDropPropertyCfg cfg1 = Singleton<RegionDropPropertyCfgMgr>.GetSingleton().GetPropertyCfg(id);

                    // The list comes straight from the drop config, so its length sets how many
                    // slots show; entries beyond the fourth are kept in the list but get no slot.
                    mNonPersistenLogicMember.mDropItemInfo = cfg1.GetDropViewInfo();

                    for (int i = 0; i < 4; i++)
                    {
                        if (i < mNonPersistenLogicMember.mDropItemInfo.Count)
                        {
                            mNonPersistenLogicMember.mDropItemUI.Add(new AnyItemUI(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mJiangPing + "/" + Convert.ToString(i)).gameObject, mNonPersistenLogicMember.mDropItemInfo[i]));


                            GoodsPropertyCfg goods_cfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mNonPersistenLogicMember.mDropItemInfo[i].mID);

                            if (goods_cfg.mAttribute == EGoodsPropertyType.EPT_EQUIPMENT_JUEXING_MATERIAL_SUIPIAN || goods_cfg.mAttribute == EGoodsPropertyType.EPT_WUJIANG_SUIPIAN)
                            {
                                CommonUtils.GetTransform(mUI2DBase.GameObject, mJiangPing + "/" + Convert.ToString(i) + "/SuiPian").gameObject.SetActive(true);
                            }
                            else
                            {
                                CommonUtils.GetTransform(mUI2DBase.GameObject, mJiangPing + "/" + Convert.ToString(i) + "/SuiPian").gameObject.SetActive(false);
                            }

                            CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mJiangPing + "/" + Convert.ToString(i)).gameObject, true);
                        }
                        else
                        {
                            CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mJiangPing + "/" + Convert.ToString(i)).gameObject, false);
                        }
                    }
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mEnterBt + "/TiShi").gameObject.SetActive(Singleton<RedPointSystem>.GetSingleton().GetRedPoint<ZhuDuiRedPoint>().State);
                    break;

                case RiChang.PVPZHANCHANG:
                    CommonUtils.GetTransform(mUI2DBase.GameObject, "Bottom").gameObject.SetActive(true);
                    // The marker is first cleared here and then set to the battlefield red point
                    // state at the end of this case.
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mEnterBt + "/TiShi").gameObject.SetActive(false);

                    if (mNonPersistenLogicMember.mDropItemInfo != null)
                    {
                        for (int i = 0; i < mNonPersistenLogicMember.mDropItemInfo.Count; i++)
                        {
                            Singleton<AnyItemInfoManager>.GetSingleton().DeleteAnyItemInfo(mNonPersistenLogicMember.mDropItemInfo[i]);
                        }
                        mNonPersistenLogicMember.mDropItemInfo.Clear();
                        mNonPersistenLogicMember.mDropItemInfo = null;
                    }

                    // At most one award is added: awardType 2 reads awardOriName as a goods name,
                    // awardType 3 parses it as an int and casts it to MoneyType to fetch currency
                    // info.
                    mNonPersistenLogicMember.mDropItemInfo = new List<AnyItemInfo>();

                    if (Singleton<BattlefieldPublicCfg>.GetSingleton().awardType == 2)
                    {
                        GoodsPropertyCfg cfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(Singleton<BattlefieldPublicCfg>.GetSingleton().awardOriName);
                        AnyItemInfo iteminfo = Singleton<AnyItemInfoManager>.GetSingleton().CreateAnyItemInfo();
                        cfg.ConvertBaseInfoToAnyItemInfo(iteminfo);
                        mNonPersistenLogicMember.mDropItemInfo.Add(iteminfo);
                    }

                    if (Singleton<BattlefieldPublicCfg>.GetSingleton().awardType == 3)
                    {
                        HuoBiList cfg = Singleton<HuoBiListMgr>.GetSingleton().GetInfo((MoneyType)Int32.Parse(Singleton<BattlefieldPublicCfg>.GetSingleton().awardOriName));
                        AnyItemInfo iteminfo = Singleton<AnyItemInfoManager>.GetSingleton().CreateAnyItemInfo();
                        cfg.ConvertBaseInfoToAnyItemInfo(iteminfo);
                        mNonPersistenLogicMember.mDropItemInfo.Add(iteminfo);
                    }

                    for (int i = 0; i < 4; i++)
                    {
                        // Only slot 0 is filled; slots 1 to 3 are always hidden for this activity,
                        // so the single award entry has to exist at index 0.
                        if (i < 1)
                        {
                            mNonPersistenLogicMember.mDropItemUI.Add(new AnyItemUI(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mJiangPing + "/" + Convert.ToString(i)).gameObject, mNonPersistenLogicMember.mDropItemInfo[i]));

                            // Goods awards set SuiPian from the goods attribute; currency awards
                            // always hide it.
                            if (Singleton<BattlefieldPublicCfg>.GetSingleton().awardType == 2)
                            {
                                GoodsPropertyCfg goods_cfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mNonPersistenLogicMember.mDropItemInfo[i].mID);

                                if (goods_cfg.mAttribute == EGoodsPropertyType.EPT_EQUIPMENT_JUEXING_MATERIAL_SUIPIAN || goods_cfg.mAttribute == EGoodsPropertyType.EPT_WUJIANG_SUIPIAN)
                                {
                                    CommonUtils.GetTransform(mUI2DBase.GameObject, mJiangPing + "/" + Convert.ToString(i) + "/SuiPian").gameObject.SetActive(true);
                                }
                                else
                                {
                                    CommonUtils.GetTransform(mUI2DBase.GameObject, mJiangPing + "/" + Convert.ToString(i) + "/SuiPian").gameObject.SetActive(false);
                                }
                            }

                            if (Singleton<BattlefieldPublicCfg>.GetSingleton().awardType == 3)
                            {
                                CommonUtils.GetTransform(mUI2DBase.GameObject, mJiangPing + "/" + Convert.ToString(i) + "/SuiPian").gameObject.SetActive(false);
                            }

                            CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mJiangPing + "/" + Convert.ToString(i)).gameObject, true);
                        }
                        else
                        {
                            CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mJiangPing + "/" + Convert.ToString(i)).gameObject, false);
                        }
                    }
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mEnterBt + "/TiShi").gameObject.SetActive(Singleton<RedPointSystem>.GetSingleton().GetRedPoint<RiChangZhanChangRedPoint>().State);
                    break;
                case RiChang.OUTDOOR:
                {
                    CommonUtils.GetTransform(mUI2DBase.GameObject, "Bottom").gameObject.SetActive(true);

                    // Goods rewards are collected from each region's chanchuID reward lists in
                    // dictionary key order.
                    Dictionary<int, YWRegionObject> dic = Singleton<YWRegionObjectMgr>.GetSingleton().YWRegionObjectDic;
                    List<RewardLibrary.RewardInfo> reward = new List<RewardLibrary.RewardInfo>();
                    int NumGoods = 0;
                    foreach (int key in dic.Keys)
                    {
                        // The limit is tested once per region, before it is read, so a region can
                        // push the total past 4: with regions giving 3 and 3 goods, 6 are
                        // collected, the loop stops before the third region, and SuppLenOutDoor
                        // caps the shown count at 4.
                        if (NumGoods >= 4)
                        {
                            break;
                        }

                        YWRegionObject info = Singleton<YWRegionObjectMgr>.GetSingleton().GetByID(key);
                        List<RewardLibrary.RewardInfo>[] clist = Singleton<RewardLibrary>.GetSingleton().GetRewardInfo(info.chanchuID);
                        for (int m = 0; m < clist.Length; m++)
                        {
                            for (int n = 0; n < clist[m].Count; n++)
                            {
                                // Only entries of type Goods are counted and kept; other reward
                                // types are skipped.
                                if (clist[m][n].mType == RewardLibrary.AnyItemType.Goods)
                                {
                                    NumGoods++;
                                    reward.Add(clist[m][n]);
                                }
                            }
                        }
                    }

                    // Here the old item infos are released after the new rewards are gathered; the
                    // order makes no difference, since collection does not read them.
                    if (mNonPersistenLogicMember.mDropItemInfo != null)
                    {
                        for (int i = 0; i < mNonPersistenLogicMember.mDropItemInfo.Count; i++)
                        {
                            Singleton<AnyItemInfoManager>.GetSingleton().DeleteAnyItemInfo(mNonPersistenLogicMember.mDropItemInfo[i]);
                        }
                        mNonPersistenLogicMember.mDropItemInfo.Clear();
                        mNonPersistenLogicMember.mDropItemInfo = null;
                    }

                    int SuppLenOutDoor = (reward.Count > 4 ? 4 : reward.Count);

                    mNonPersistenLogicMember.mDropItemInfo = new List<AnyItemInfo>();
                    for (int i = 0; i < SuppLenOutDoor; i++)
                    {
                        // Each reward becomes an item info from the goods config found by its mID.
                        GoodsPropertyCfg cfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(reward[i].mID);
                        AnyItemInfo iteminfo = Singleton<AnyItemInfoManager>.GetSingleton().CreateAnyItemInfo();
                        cfg.ConvertBaseInfoToAnyItemInfo(iteminfo);
                        mNonPersistenLogicMember.mDropItemInfo.Add(iteminfo);
                    }


                    for (int i = 0; i < 4; i++)
                    {
                        if (i < SuppLenOutDoor)
                        {
                            mNonPersistenLogicMember.mDropItemUI.Add(new AnyItemUI(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mJiangPing + "/" + Convert.ToString(i)).gameObject, mNonPersistenLogicMember.mDropItemInfo[i]));

                            GoodsPropertyCfg goods_cfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mNonPersistenLogicMember.mDropItemInfo[i].mID);

                            if (goods_cfg.mAttribute == EGoodsPropertyType.EPT_EQUIPMENT_JUEXING_MATERIAL_SUIPIAN || goods_cfg.mAttribute == EGoodsPropertyType.EPT_WUJIANG_SUIPIAN)
                            {
                                CommonUtils.GetTransform(mUI2DBase.GameObject, mJiangPing + "/" + Convert.ToString(i) + "/SuiPian").gameObject.SetActive(true);
                            }
                            else
                            {
                                CommonUtils.GetTransform(mUI2DBase.GameObject, mJiangPing + "/" + Convert.ToString(i) + "/SuiPian").gameObject.SetActive(false);
                            }

                            CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mJiangPing + "/" + Convert.ToString(i)).gameObject, true);
                        }
                        else
                        {
                            CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mJiangPing + "/" + Convert.ToString(i)).gameObject, false);
                        }
                    }

                    // The outdoor tab has no red point, so the enter button marker is always
                    // hidden.
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mEnterBt + "/TiShi").gameObject.SetActive(false);
                    break;
                }
                
                case RiChang.RONGYAO:

                    if (mNonPersistenLogicMember.mDropItemInfo != null)
                    {
                        for (int i = 0; i < mNonPersistenLogicMember.mDropItemInfo.Count; i++)
                        {
                            Singleton<AnyItemInfoManager>.GetSingleton().DeleteAnyItemInfo(mNonPersistenLogicMember.mDropItemInfo[i]);
                        }
                        mNonPersistenLogicMember.mDropItemInfo.Clear();
                        mNonPersistenLogicMember.mDropItemInfo = null;
                    }

                    // mEnterAwardGoodsName entries are strings of the form type_id; at most 4 are
                    // read.
                    int SuppLenRongYao = (Singleton<ShiLianCfg>.GetSingleton().mEnterAwardGoodsName.Count > 4 ? 4 : Singleton<ShiLianCfg>.GetSingleton().mEnterAwardGoodsName.Count);

                    mNonPersistenLogicMember.mDropItemInfo = new List<AnyItemInfo>();
                    for (int i = 0; i < SuppLenRongYao; i++)
                    {

                        // Type 2 treats the part after the underscore as a goods name, type 3
                        // parses it as an int and casts it to MoneyType, so "3_5" becomes currency
                        // info for MoneyType 5. An entry of any other type adds no item.
                        if (Int32.Parse(Singleton<ShiLianCfg>.GetSingleton().mEnterAwardGoodsName[i].Split('_')[0]) == 2)
                        {
                            GoodsPropertyCfg cfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(Singleton<ShiLianCfg>.GetSingleton().mEnterAwardGoodsName[i].Split('_')[1]);
                            AnyItemInfo iteminfo = Singleton<AnyItemInfoManager>.GetSingleton().CreateAnyItemInfo();
                            cfg.ConvertBaseInfoToAnyItemInfo(iteminfo);
                            mNonPersistenLogicMember.mDropItemInfo.Add(iteminfo);
                        }

                        if (Int32.Parse(Singleton<ShiLianCfg>.GetSingleton().mEnterAwardGoodsName[i].Split('_')[0]) == 3)
                        {
                            HuoBiList cfg = Singleton<HuoBiListMgr>.GetSingleton().GetInfo((MoneyType)Int32.Parse(Singleton<ShiLianCfg>.GetSingleton().mEnterAwardGoodsName[i].Split('_')[1]));
                            AnyItemInfo iteminfo = Singleton<AnyItemInfoManager>.GetSingleton().CreateAnyItemInfo();
                            cfg.ConvertBaseInfoToAnyItemInfo(iteminfo);
                            mNonPersistenLogicMember.mDropItemInfo.Add(iteminfo);
                        }
                    }


                    for (int i = 0; i < 4; i++)
                    {
                        if (i < SuppLenRongYao)
                        {
                            mNonPersistenLogicMember.mDropItemUI.Add(new AnyItemUI(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mJiangPing + "/" + Convert.ToString(i)).gameObject, mNonPersistenLogicMember.mDropItemInfo[i]));


                            // Goods entries set SuiPian from their attribute; DaiBi entries always
                            // hide it.
                            if (mNonPersistenLogicMember.mDropItemInfo[i].mType == RewardLibrary.AnyItemType.Goods)
                            {
                                GoodsPropertyCfg goods_cfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mNonPersistenLogicMember.mDropItemInfo[i].mID);

                                if (goods_cfg.mAttribute == EGoodsPropertyType.EPT_EQUIPMENT_JUEXING_MATERIAL_SUIPIAN || goods_cfg.mAttribute == EGoodsPropertyType.EPT_WUJIANG_SUIPIAN)
                                {
                                    CommonUtils.GetTransform(mUI2DBase.GameObject, mJiangPing + "/" + Convert.ToString(i) + "/SuiPian").gameObject.SetActive(true);
                                }
                                else
                                {
                                    CommonUtils.GetTransform(mUI2DBase.GameObject, mJiangPing + "/" + Convert.ToString(i) + "/SuiPian").gameObject.SetActive(false);
                                }
                            }

                            if (mNonPersistenLogicMember.mDropItemInfo[i].mType == RewardLibrary.AnyItemType.DaiBi)
                            {
                                CommonUtils.GetTransform(mUI2DBase.GameObject, mJiangPing + "/" + Convert.ToString(i) + "/SuiPian").gameObject.SetActive(false);
                            }

                            CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mJiangPing + "/" + Convert.ToString(i)).gameObject, true);
                        }
                        else
                        {
                            CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mJiangPing + "/" + Convert.ToString(i)).gameObject, false);
                        }
                    }

                    // The enter button marker mirrors the ShiLian red point.
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mEnterBt + "/TiShi").gameObject.SetActive(Singleton<RedPointSystem>.GetSingleton().GetRedPoint<ShiLianRedPoint>().State);
                    break;
            }

        }



        /// <summary>
        /// Back action registered with the top bar in Open.
        /// </summary>
        void OnClickClose(GameObject go)
        {
            Close();
        }

        /// <summary>
        /// Does nothing unless the screen is open, so a second Close has no effect.
        /// </summary>
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                // Brings back the UI hidden by HideAll in Open.
                Singleton<UIManager>.GetSingleton().RestoreHideAll();
                // Events are unregistered before the per-open state is nulled; OnEvent's
                // open-state check also covers anything that arrives later.
                UnRegistNonPersistenEvent();
                // Unregisters the same four red points that Open registered.
                Singleton<RedPointSystem>.GetSingleton().GetRedPoint<RiChangNELYRedPoint>().UnRegisterGameObject();
                Singleton<RedPointSystem>.GetSingleton().GetRedPoint<RiChangZhanChangRedPoint>().UnRegisterGameObject();
                Singleton<RedPointSystem>.GetSingleton().GetRedPoint<ZhuDuiRedPoint>().UnRegisterGameObject();
                Singleton<RedPointSystem>.GetSingleton().GetRedPoint<ShiLianRedPoint>().UnRegisterGameObject();

                // Destory hands every item info back to the manager and destroys every slot widget
                // before the state object is dropped.
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;
                // Releases the top bar back action set in Open.
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().UnRegisterBackEvent();

                mUI2DBase.Hide();
                // The UI is hidden and then destroyed, and the reference is cleared; the next Open
                // builds a new one.
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                // Leaving the open state lets a later Open run again; ClosePost runs after all
                // cleanup.
                mState = UIModulesState.close;

                ClosePost();
            }
        }
        //===============================================================

        bool OnEvent(Event evt)
        {
            // Events are ignored unless the screen is open, because mUI2DBase and
            // mNonPersistenLogicMember are null after Close.
            if (mState != UIModulesState.open)
            {
                return false;
            }
            EEventName name = evt.GetName();
            switch (name)
            {
                case EEventName.EN_NIER_UPDATERUKOU:
                    // Only acts while the NIER tab is chosen, since the enter button marker
                    // belongs to whichever tab is shown.
                    if (RiChang.NIER == mNonPersistenLogicMember.richang)
                    {

                        // The marker shows when the player has a daily ticket (DailyActTicket
                        // above 0) and the field Opening is reached; unlike Open and Enter, this
                        // check passes the condition's arenaStage and victoryCount.
                        if (PlayState.mainPlayer.Attribute.DailyActTicket > 0 && CommonUtils.ReachCondition(Opening.gKCondition, Opening.levelCondition, Opening.arenaStage, Opening.victoryCount, true))
                        {
                            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mEnterBt + "/TiShi").gameObject.SetActive(true);
                        }
                        else
                        {
                            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mEnterBt + "/TiShi").gameObject.SetActive(false);
                        }
                    }
                    break;
            }

            // Always returns false, whether or not the event was handled.
            return false;
        }
        //===============================================================
        public override void Update(float deltaTime)
        {

        }
    }
}
