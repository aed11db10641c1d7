/*
 * Builds and drives a scrolling grid of WuJiang entries. Open collects every entry from
 * WuJiangPropertyCfgListMine, sorts it with one of the SordWuJiang comparators, and builds at most
 * three recycled row objects of five cells under a UIWrapContent. As rows scroll, WrapCallBack
 * maps each row's realIndex to a slice of the sorted list and calls RefreshAllWuJiang, which fills
 * textures and labels and uses GetCardNumAndStarUpNeed for the card and star progress. Clicks and
 * star or card-number events are resolved back to list entries through maps kept in
 * NonPersistenLogicMember, which exists only between Open and Close. Init must run before Open,
 * because it creates the EventReceiver that Open and Close register and unregister events on.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


namespace PridaTec
{
	public class WuJiangRongQi : BaseUI
    {
        /// <summary>
        /// Static, so it survives between openings. -1 selects the default sort; any other value is
        /// cast to uint, and the two-argument SordWuJiang pins that uId to the front. Close resets
        /// it to -1.
        /// </summary>
        public static int opentype = -1;
        public static int SordID;
        /// <summary>
        /// Set on each click to the clicked cell's position in mAllWuJiang, computed from the row's
        /// realIndex and the cell's name.
        /// </summary>
        public static int wujiangIndex;
        private string mUIName = "WuJiangRongQi";
        /// <summary>
        /// Prefab name loaded for each row object. Each row needs children named "0" to "4",
        /// because both the click hookup and WrapCallBack find cells by those names.
        /// </summary>
        private string mItemName = "NewHreoListItem";
        private string mWrapName = "ScrollViewYinXiongList/Wrap";

        private string mItemIcon = "Icon";
        private string mJinDuDi = "JinDuDi";
        private string mJinDuTiaoSprite = "JinDuDi/JinDuTiao";
        private string mCardNumLable = "CardNum";
        private string mParticl = "Particles";
        private string mRedPoint = "RedPoint";
        private string mShangZhen = "ShangZhen";
        private string mNewHero = "New";
        private string mHreoName = "Name";
        private string mWuJiangStar = "StarNum";
        private string mWujiangAoYiLable = "AoYiLabel";
        private string mStarNum = "StarNum";
        private string mWujiangDingWei = "DingWei";
        public string mPinZhiKuang = "PinZhiKuang";
        private string mScrollViewYinXiongList = "ScrollViewYinXiongList";

        /// <summary>
        /// Per-opening state: created in Open, emptied by Destory and dropped in Close. Handlers
        /// that read it either check that mState is open or run only while the non-persistent
        /// events are registered.
        /// </summary>
        private class NonPersistenLogicMember
        {
            public UIPanel mPanel;
            public UIWrapContent wrap;
            public WuJiangInfo wujianginfo;
            /// <summary>
            /// Every entry from WuJiangPropertyCfgListMine, in sorted order; cell positions index
            /// into this list.
            /// </summary>
            public List<WuJiangPropertyCfg> mAllWuJiang = new List<WuJiangPropertyCfg>();
            /// <summary>
            /// Maps each cell object to the uId of the entry last written into it. OnEvent scans it
            /// to find cells to redraw.
            /// </summary>
            public Dictionary<GameObject, uint> mItems = new Dictionary<GameObject, uint>();
            /// <summary>
            /// Maps each row object to the realIndex it was last filled for. UIWrapContent reuses
            /// the same few row objects for different rows, so clicks need this to know what a row
            /// currently shows.
            /// </summary>
            public Dictionary<GameObject, int> mItemRealIndex = new Dictionary<GameObject, int>();
            public int WuJiangCount;
            public int itemCountEveryLine;
            /// <summary>
            /// Destroys each cell recorded in mItems at once, then clears all three collections and
            /// the panel reference.
            /// </summary>
            public void Destory()
            {
                foreach (var item in mItems)
                {
                    GameObject.DestroyImmediate(item.Key);
                }
                mItems.Clear();
                mAllWuJiang.Clear();
                mItemRealIndex.Clear();
                mPanel = null;
            }
        }
        private NonPersistenLogicMember mNonPersistenLogicMember;

        /// <summary>
        /// Created once in Init and kept across Close, unlike NonPersistenLogicMember.
        /// </summary>
        public class PersistenLogicMember
        {
            public List<WuJiangPropertyCfg> mallwujiangs = new List<WuJiangPropertyCfg>();
        }
        private PersistenLogicMember mPersistenLogicMember;
        //事件相关
        //--------------------------------------------------------------
        private EventReceiver mEventReceiver;

        /// <summary>
        /// Subscribes to star and card-number updates only while the window is open. Close removes
        /// them before the per-opening state is destroyed.
        /// </summary>
        private void RegistNonPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.EN_WUJIANG_ATTRIBUTEUPDATE_CARDNUM);
            mEventReceiver.RegisterEvent(EEventName.EN_WUJIANG_ATTRIBUTEUPDATE_STAR);
        }

        private void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_WUJIANG_ATTRIBUTEUPDATE_STAR);
            mEventReceiver.UnregisterEvent(EEventName.EN_WUJIANG_ATTRIBUTEUPDATE_CARDNUM);
        }

        private void RegistPersistenEvent()
        {

        }

        private void UnRegistPersistenEvent()
        {

        }

        /// <summary>
        /// Must run before Open: the EventReceiver made here routes each registered event to
        /// OnEvent.
        /// </summary>
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(OnEvent);

            RegistPersistenEvent();

            mState = UIModulesState.init;
        }

        /// <summary>
        /// After this the receiver is gone, so the window needs Init again before it is opened.
        /// </summary>
        public override void UnInit()
        {
            UnRegistUpdate();
            UnRegistPersistenEvent();

            mEventReceiver = null;

            mState = UIModulesState.unInit;
        }
        public override void Close()
        {
            // Does nothing unless open. Events are unregistered before Destory, so OnEvent cannot
            // run against the cleared or null state.
            if (mState == UIModulesState.open)
            {
                opentype = -1;
                UnRegistNonPersistenEvent();

                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;

                // Tears down the 2D UI, then brings back the UIs hidden by HideAll in Open and
                // removes the back handler registered there.
                mUI2DBase.Hide();
                UIManager.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;

                mState = UIModulesState.close;
                Singleton<UIManager>.GetSingleton().RestoreHideAll();
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PridaTec.TopUI>().UnRegisterBackEvent();

                // Once the window is gone, clears CallNewHeroID and posts GETNEWHERO through the
                // EventManager for other listeners.
                GetNewHeroUI.CallNewHeroID.Clear();
                Event cEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.GETNEWHERO);
                Singleton<EventManager>.GetSingleton().PostEvent(cEvent);
                ClosePost("");
            }
        }
        //事件相关
        //----------------------------------------------------------------------
        bool OnEvent(Event evt)
        {
            // The event's "WJIndex" parameter, cast to int, selects the player's info. Each cell
            // whose stored value in mItems equals that info's Index is redrawn from its
            // WuJiangCfg. Returns false for every event.
            EEventName eName = evt.GetName();

            if (eName == EEventName.EN_WUJIANG_ATTRIBUTEUPDATE_STAR || eName == EEventName.EN_WUJIANG_ATTRIBUTEUPDATE_CARDNUM)
            {
                WuJiangInfo winfo = PlayState.mainPlayer.GetWuJiangDataByID((int)evt.GetParam("WJIndex"));
                foreach (var item in this.mNonPersistenLogicMember.mItems)
                {
                    if (item.Value == winfo.Index)
                    {
                        RefreshAllWuJiang(item.Key, winfo.WuJiangCfg);
                    }
                }
            }

            return false;
        }

        //函数功能
        //----------------------------------------------------------------------- 
        public void Open()
        {
            // A second Open while already open is ignored, so rows and handlers are not built
            // twice.
            if (mState == UIModulesState.open)
            {
                return;
            }
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mUI2DBase = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
            // Hides other UIs; Close undoes this with RestoreHideAll.
            UIManager.GetSingleton().HideAll(mUI2DBase);

            // WuJiangCount fixes how many list positions are valid. WrapCallBack and clicks
            // compare against it rather than against mAllWuJiang.Count.
            mNonPersistenLogicMember.WuJiangCount = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().WuJiangPropertyCfgListMine.Count;
            mNonPersistenLogicMember.itemCountEveryLine = 5;
            // Rows needed at five cells per row, rounded up. Example: 12 entries give 11/5+1 = 3
            // rows and 10 entries give 9/5+1 = 2. With 0 entries, -1/5 truncates toward zero in
            // C#, so the result is 1 row with every cell hidden.
            int Line = (mNonPersistenLogicMember.WuJiangCount - 1) / mNonPersistenLogicMember.itemCountEveryLine + 1;    //行数

            GameObject scrollView = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mWrapName).gameObject;

            mNonPersistenLogicMember.wrap = mUI2DBase.GetComponent<UIWrapContent>(mUI2DBase.GameObject.transform, mWrapName);
            // Row indexes run from 0 down to -(Line-1). With 3 rows, realIndex takes 0, -1 and -2,
            // and WrapCallBack and clicks negate it to get the row number.
            mNonPersistenLogicMember.wrap.minIndex = -Line + 1;
            mNonPersistenLogicMember.wrap.maxIndex = 0;
            mNonPersistenLogicMember.wrap.onInitializeItem = WrapCallBack;

            GameObject rowPrefab = ResourceControl.ResourceManager.LoadPrefabCareLocal(mItemName);

            // At most three row objects are created. UIWrapContent reuses them as the view scrolls
            // and calls WrapCallBack each time a row needs new content.
            int rowObjectCount = Line > 3 ? 3 : Line;
            for (int i = 0; i < rowObjectCount; i++)
            {
                GameObject row = GameObject.Instantiate(rowPrefab) as GameObject;
                CommonUtils.AddChild(scrollView, row);

                for (int j = 0; j < mNonPersistenLogicMember.itemCountEveryLine; j++)
                {
                    // Click handlers are hooked once per cell here. Because rows are recycled, the
                    // handler works out the clicked entry at click time rather than binding an
                    // entry now.
                    UIEventListener.Get(mUI2DBase.GetTransform(row.transform, (j).ToString()).gameObject).onClick = WuJiangItemOnClick;
                }
            }

            // The list is rebuilt from the manager on every Open and then sorted, so its order
            // reflects the current new, lineup and ownership state.
            foreach (var item in Singleton<WuJiangPropertyCfgMgr>.GetSingleton().WuJiangPropertyCfgListMine)
            {
                mNonPersistenLogicMember.mAllWuJiang.Add(item.Value);
            }

            // Sorting happens before Show, so the order is settled before any row is filled.
            if (opentype == -1)
            {
                SordWuJiang(mNonPersistenLogicMember.mAllWuJiang);
            }
            else
            {
                SordWuJiang(mNonPersistenLogicMember.mAllWuJiang, (uint)opentype);
            }
                
            mUI2DBase.Show("");
            mState = UIModulesState.open;
            // The back button closes the window through ClickClose.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PridaTec.TopUI>().RegisterBackEvent(ClickClose, StrTable.getStr(101172), null);

            RegistNonPersistenEvent();
            mNonPersistenLogicMember.mPanel = CommonUtils.GetComponent<UIPanel>(mUI2DBase, mScrollViewYinXiongList);
            OpenPost();
        }

        /// <summary>
        /// The clicked cell's parent is its row, and the row's stored realIndex plus the cell's
        /// name give the list position. Example: realIndex -1 and cell "3" give 1*5+3 = 8.
        /// Positions at or past WuJiangCount fall on hidden cells of the last row and are ignored.
        /// </summary>
        private void WuJiangItemOnClick(GameObject go)
        {
            if (mState == UIModulesState.open)
            {
                GuideUI.Instance().GuideEnd(go.GetInstanceID());
                if (mNonPersistenLogicMember.mItemRealIndex.ContainsKey(go.transform.parent.gameObject))
                {
                    int realindex = mNonPersistenLogicMember.mItemRealIndex[go.transform.parent.gameObject];
                    wujiangIndex = -realindex * mNonPersistenLogicMember.itemCountEveryLine + Convert.ToInt32(go.transform.name);
                    if (wujiangIndex < mNonPersistenLogicMember.WuJiangCount)
                    {
                        WuJiangPropertyCfg wjcfg = mNonPersistenLogicMember.mAllWuJiang[wujiangIndex];
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PridaTec.HeroDetailPanle>().Open(wjcfg, PridaTec.HeroDetailPanle.OperType.ShuXing, false, false, false);
                    }
                }
            }
        }

        /// <summary>
        /// Called by UIWrapContent with a row object and its realIndex. Cell i shows
        /// mAllWuJiang[-realIndex*5 + i] if that position is below WuJiangCount; otherwise the cell
        /// is hidden. Example: with 12 entries, realIndex -2 gives positions 10 to 14, so cells 0
        /// and 1 are filled and 2 to 4 are hidden. Does nothing unless the window is open.
        /// </summary>
        void WrapCallBack(GameObject go, int wrapIndex, int realIndex)
        {
            if (mState == UIModulesState.open)
            {
                // Recorded so that a later click on this row resolves against the content it now
                // shows.
                mNonPersistenLogicMember.mItemRealIndex[go] = realIndex;
                for (int i = 0; i < mNonPersistenLogicMember.itemCountEveryLine; i++)
                {
                    int ItemIndex = -realIndex * mNonPersistenLogicMember.itemCountEveryLine + i;

                    if (ItemIndex < mNonPersistenLogicMember.WuJiangCount)
                    {
                        mUI2DBase.GetTransform(go.transform, (i).ToString()).gameObject.SetActive(true);
                        RefreshAllWuJiang(mUI2DBase.GetTransform(go.transform, (i).ToString()).gameObject, mNonPersistenLogicMember.mAllWuJiang[ItemIndex]);

                        //记录一个item的唯一性
                        uint uniqueID;
                        // Overwrites or adds the cell's uId, so a filled cell's entry in mItems
                        // matches its latest content after recycling.
                        if (mNonPersistenLogicMember.mItems.TryGetValue(mUI2DBase.GetTransform(go.transform, (i).ToString()).gameObject, out uniqueID))
                        {
                            mNonPersistenLogicMember.mItems[mUI2DBase.GetTransform(go.transform, (i).ToString()).gameObject] = mNonPersistenLogicMember.mAllWuJiang[ItemIndex].uId;
                        }
                        else
                        {
                            mNonPersistenLogicMember.mItems.Add(mUI2DBase.GetTransform(go.transform, (i).ToString()).gameObject, mNonPersistenLogicMember.mAllWuJiang[ItemIndex].uId);
                        }
                    }
                    else
                    {
                        mUI2DBase.GetTransform(go.transform, (i).ToString()).gameObject.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// Draws one cell from a config entry. The name label shows only the text before the first
        /// '·' in strName. The AoYi label shows the uEnergyValue of the skill given by
        /// mMingJiang[0], truncated to int. The rest depends on whether the player has info for
        /// this uId: owned cells get bright textures, label colours from mPinZhi, their real stars
        /// and card count, and a New or ShangZhen marker; other cells are greyed.
        /// </summary>
        void RefreshAllWuJiang(GameObject cell, WuJiangPropertyCfg cfg)
        {
            UITexture mUIPinZhiKuang = CommonUtils.GetComponent<UITexture>(cell, mPinZhiKuang);
            UITexture mUIItemIcon = CommonUtils.GetComponent<UITexture>(cell, mItemIcon);

            CommonUtils.SetUIMainTexture(mUIPinZhiKuang, cfg.NewGetHeroPinzhiKuang());
            CommonUtils.SetUIMainTexture(mUIItemIcon, cfg.NewGetHeroTexTure());

            UILabel heroname = CommonUtils.GetComponent<UILabel>(cell, mHreoName);
            UILabel heroDingWei = CommonUtils.GetComponent<UILabel>(cell, mWujiangDingWei);

            string[] nameParts = cfg.strName.Split('·');

            heroname.text = nameParts[0];
            heroDingWei.text = cfg.NewGetHeroDingWei();
            SkillPropertyCfg skillCfg = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(cfg.mMingJiang[0]);

            CommonUtils.GetComponent<UILabel>(cell, mWujiangAoYiLable).text = ((int)skillCfg.uEnergyValue).ToString();


            if (PlayState.mainPlayer.GetWuJiangDataByID((int)cfg.uId) != null)
            {
                WuJiangInfo winfo = PlayState.mainPlayer.GetWuJiangDataByID((int)cfg.uId);

                CommonUtils.NewBrightTexture(mUIPinZhiKuang);
                CommonUtils.NewBrightTexture(mUIItemIcon);
                CommonUtils.LabelColorGradient(heroDingWei, cfg.mPinZhi);
                CommonUtils.LabelColorOutLine(heroname, cfg.mPinZhi);

                GetCardNumAndStarUpNeed(cell, winfo.Stars, winfo.WuJiangCardNum, winfo.WuJiangCfg);

                // ShangZhen marks membership in EmBattles[1], the same lineup that both sort
                // comparators use.
                bool isShangZhen = PlayState.mainPlayer.mCompleteMember.EmBattles[1].ContainWuJiang((int)cfg.uId);

                // New takes precedence over ShangZhen; the branches below never show the two
                // markers together.
                if (PlayState.mainPlayer.IsNewHero(cfg))
                {
                    CommonUtils.GetGameObject(cell, mNewHero).SetActive(true);
                    CommonUtils.GetGameObject(cell, mShangZhen).SetActive(false);
                }
                else
                {
                    if (isShangZhen)
                    {
                        CommonUtils.GetGameObject(cell, mNewHero).SetActive(false);
                        CommonUtils.GetGameObject(cell, mShangZhen).SetActive(true);
                    }
                    else
                    {
                        CommonUtils.GetGameObject(cell, mNewHero).SetActive(false);
                        CommonUtils.GetGameObject(cell, mShangZhen).SetActive(false);
                    }
                }
            }
            else
            {
                CommonUtils.GetGameObject(cell, mNewHero).SetActive(false);
                CommonUtils.GetGameObject(cell, mShangZhen).SetActive(false);

                CommonUtils.NewGreyTexture(mUIPinZhiKuang);
                CommonUtils.NewGreyTexture(mUIItemIcon);
                // Unowned entries show the star count GetHeroStarbyPinzhi gives for their mPinZhi,
                // with zero cards.
                GetCardNumAndStarUpNeed(cell, Singleton<HeroStarCfgMgr>.GetSingleton().GetHeroStarbyPinzhi((int)cfg.mPinZhi), 0, cfg);
                heroname.color = Color.grey;
                heroDingWei.color = Color.white;

                heroname.effectColor = Color.black;
                heroDingWei.gradientTop = Color.grey;
                heroDingWei.gradientBottom = Color.grey;
                // Runs after GetCardNumAndStarUpNeed, so the particle and red point are removed
                // even if that call turned them on.
                CommonUtils.GetComponent<NGUIParticle>(cell.transform, mParticl).HandleDelete();
                CommonUtils.GetComponent<UISprite>(cell.transform, mRedPoint).gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Fills the star label and the card progress for a cell. Below the max star count for the
        /// entry's mPinZhi, the label reads have/need, where need comes from the HeroStarUpCfg for
        /// the current stars. The slider holds have/need clamped to 1. At or above the max, the
        /// label reads MAX and the bar is full.
        /// </summary>
        public void GetCardNumAndStarUpNeed(GameObject go, int stars, int wjcard, WuJiangPropertyCfg wujianginfo)
        {
            int mCardAlreadyHave = wjcard;

            int mMaxStars = Singleton<HeroStarCfgMgr>.GetSingleton().GetMaxStarByPinZhi((int)wujianginfo.mPinZhi);
            CommonUtils.GetComponent<UILabel>(go, mStarNum).text = stars.ToString();
            HeroStarUpCfg herostarupcfg = Singleton<HeroStarCfgMgr>.GetSingleton().GetHeroStarUpCfg((int)wujianginfo.mPinZhi, stars);
            if (stars < mMaxStars)
            {
                CommonUtils.GetComponent<UILabel>(go.transform, mCardNumLable).text = mCardAlreadyHave + "/" +
                                                herostarupcfg.hCardConsume;
                // Example: 30 cards against a need of 20 give 1.5, which is clamped to 1; 5
                // against 20 give 0.25. If hCardConsume is 0 and cards are held, the float ratio
                // is infinity and also clamps to 1.
                CommonUtils.GetComponent<UISlider>(go.transform, mJinDuDi).value =
                    ((float)mCardAlreadyHave / (float)herostarupcfg.hCardConsume) > 1 ? 1 : ((float)mCardAlreadyHave / (float)herostarupcfg.hCardConsume);

                // A full bar shows the particle and the 01 bar sprite. The red point also needs
                // hGoldConsume to be no more than the player's mCurJinBi; for example, 500 needed
                // with 800 held turns it on.
                if (CommonUtils.GetComponent<UISlider>(go.transform, mJinDuDi).value == 1)
                {
                    NGUIParticle particl = CommonUtils.GetComponent<NGUIParticle>(go.transform, mParticl);
                    particl.HandleCreate();
                    particl.mInstance.transform.localScale = new Vector3(175, 71.4f, 1f);
                    particl.mInstance.transform.localPosition = new Vector3(15, -153.3f, 1000);
                    CommonUtils.GetComponent<UISprite>(go.transform, mJinDuTiaoSprite).spriteName = "TY_jindutiao01";
                    if (herostarupcfg.hGoldConsume <= PlayState.mainPlayer.Attribute.mCurJinBi)
                    {
                        CommonUtils.GetComponent<UISprite>(go.transform, mRedPoint).gameObject.SetActive(true);
                    }
                    else
                    {
                        CommonUtils.GetComponent<UISprite>(go.transform, mRedPoint).gameObject.SetActive(false);
                    }
                }
                else
                {
                    // A partial bar removes the particle and red point and switches to the 02
                    // sprite.
                    CommonUtils.GetComponent<NGUIParticle>(go.transform, mParticl).HandleDelete();
                    CommonUtils.GetComponent<UISprite>(go.transform, mRedPoint).gameObject.SetActive(false);
                    CommonUtils.GetComponent<UISprite>(go.transform, mJinDuTiaoSprite).spriteName = "TY_jindutiao02";
                }
            }
            else
            {
                // At max stars no HeroStarUpCfg value is read. The bar is set full through
                // UIProgressBar and the particle is shown, but the red point stays off.
                CommonUtils.GetComponent<UILabel>(go.transform, mCardNumLable).text = "MAX";
                CommonUtils.GetComponent<UIProgressBar>(go.transform, mJinDuDi).value = 1;
                NGUIParticle particl = CommonUtils.GetComponent<NGUIParticle>(go.transform, mParticl);

                particl.HandleCreate();
                particl.mInstance.transform.localScale = new Vector3(175, 71.4f, 1f);
                particl.mInstance.transform.localPosition = new Vector3(15, -153.3f, 1000);
                CommonUtils.GetComponent<UISprite>(go.transform, mJinDuTiaoSprite).spriteName = "TY_jindutiao01";
                CommonUtils.GetComponent<UISprite>(go.transform, mRedPoint).gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Maps the four HeroJob values checked to sprite names; any other value falls back to the
        /// same sprite as HJ_Gong.
        /// </summary>
        public static string GetJobSpriteName(PublicEnum.HeroJob mjob)
        {
            if (PublicEnum.HeroJob.HJ_Gong == mjob)
                return "BZ_GJ";
            if (PublicEnum.HeroJob.HJ_Fang == mjob)
                return "BZ_FY";
            if (PublicEnum.HeroJob.HJ_FU == mjob)
                return "BZ_FZ";
            if (PublicEnum.HeroJob.HJ_Sang == mjob)
                return "BZ_SJ";

            return "BZ_GJ";
        }
		
	 	/// <summary>
	 	/// Back-button handler registered in Open; ignored unless the window is open.
	 	/// </summary>
	 	void ClickClose(GameObject obj)
		{
            if (mState != UIModulesState.open)
            {
                return;
            }
            Close();
			
		}

        /// <summary>
        /// 排序
        /// 因为排序方式需求有变　进行拆分
        /// </summary>
        public static void SordWuJiang(List<WuJiangPropertyCfg> list, uint uid)
        {
            // Same ordering as the one-argument overload, except that an entry whose uId equals
            // uid goes before everything else, even ahead of new entries.
            list.Sort(
                delegate(WuJiangPropertyCfg a, WuJiangPropertyCfg b)
                {
                    bool aIsOwn = PlayState.mainPlayer.IHaveThisWuJiang(a.uId);
                    bool bIsOwn = PlayState.mainPlayer.IHaveThisWuJiang(b.uId);
                    bool aIsInBattle = PlayState.mainPlayer.mCompleteMember.EmBattles[1].ContainWuJiang((int)a.uId);
                    bool bIsInBattle = PlayState.mainPlayer.mCompleteMember.EmBattles[1].ContainWuJiang((int)b.uId);
                    bool aIsNew = PlayState.mainPlayer.IsNewHero(a);
                    bool bIsNew = PlayState.mainPlayer.IsNewHero(b);

                    if (a.uId == uid && b.uId != uid)
                    {
                        return -1;
                    }
                    else if (a.uId != uid && b.uId == uid)
                    {
                        return 1;
                    }

                    if (aIsNew && !bIsNew)
                    {
                        return -1;
                    }
                    else if (!aIsNew && bIsNew)
                    {
                        return 1;
                    }

                    if (aIsInBattle && !bIsInBattle)
                    {
                        return -1;
                    }
                    else if (!aIsInBattle && bIsInBattle)
                    {
                        return 1;
                    }
                    else if (aIsInBattle && bIsInBattle)
                    {
                        //上阵武将按阵容次序先后对比
                        int aCurIndex = 0;
                        int bCurIndex = 0;
                        // Slot positions come from the same EmBattles[1] whose ContainWuJiang was
                        // checked above; the lower slot index sorts first.
                        var IDs = PlayState.mainPlayer.mCompleteMember.EmBattles[1].mEmWuJiang;
                        // A hero not found in the slot array keeps index 0. Once a slot matches a,
                        // that slot is checked against b as well.
                        for (int i = 0; i < IDs.Length; ++i)
                        {
                            if (IDs[i] == (int)a.uId)
                            {
                                aCurIndex = i;
                                if (IDs[i] == (int)b.uId)
                                {
                                    bCurIndex = i;
                                }
                                continue;
                            }
                            else if (IDs[i] == (int)b.uId)
                            {
                                bCurIndex = i;
                                continue;
                            }
                        }

                        if (aCurIndex < bCurIndex)
                        {
                            return -1;
                        }
                        else if (aCurIndex > bCurIndex)
                        {
                            return 1;
                        }
                        else
                        {
                            return 0;
                        }
                    }
                    else if (aIsOwn && !bIsOwn)
                    {
                        return -1;
                    }
                    else if (!aIsOwn && bIsOwn)
                    {
                        return 1;
                    }
                    else if (!aIsOwn && !bIsOwn)
                    {
                        // Two unowned entries compare equal here, so neither mPinZhi nor Stars
                        // orders them.
                        return 0;
                    }

                    // From here both entries are owned: a higher mPinZhi as an int goes first.
                    if ((int)(a.mPinZhi) > (int)(b.mPinZhi))
                    {
                        return -1;
                    }
                    else if ((int)(a.mPinZhi) < (int)(b.mPinZhi))
                    {
                        return 1;
                    }
                    else
                    {
                        if (a.mPinZhi == b.mPinZhi)
                        {
                            // Only reached when IHaveThisWuJiang holds for both entries. The entry
                            // with fewer Stars returns -1 and goes first.
                            if (PlayState.mainPlayer.GetWuJiangDataByID((int)a.uId).Stars > PlayState.mainPlayer.GetWuJiangDataByID((int)b.uId).Stars)
                            {
                                return 1;
                            }
                            else if (PlayState.mainPlayer.GetWuJiangDataByID((int)a.uId).Stars == PlayState.mainPlayer.GetWuJiangDataByID((int)b.uId).Stars)
                            {
                                return 0;
                            }
                            else
                            {
                                return -1;
                            }
                        }
                        else
                        {
                            return 0;
                        }
                    }
                }
                );
        }

        public static void SordWuJiang(List<WuJiangPropertyCfg> list)
        {
            // Sorts in place by these keys in turn. IsNewHero entries come first. Next come
            // entries in EmBattles[1], ordered among themselves by slot position in mEmWuJiang.
            // Owned entries then go before unowned ones, and two unowned entries compare equal.
            // Owned entries are ordered by mPinZhi, higher first, then by Stars, fewer first.
            // List.Sort is not stable, so entries that compare equal may end up in any order.
            list.Sort(
                delegate(WuJiangPropertyCfg a, WuJiangPropertyCfg b)
                {
                    bool aIsOwn = PlayState.mainPlayer.IHaveThisWuJiang(a.uId);
                    bool bIsOwn = PlayState.mainPlayer.IHaveThisWuJiang(b.uId);
                    bool aIsInBattle = PlayState.mainPlayer.mCompleteMember.EmBattles[1].ContainWuJiang((int)a.uId);
                    bool bIsInBattle = PlayState.mainPlayer.mCompleteMember.EmBattles[1].ContainWuJiang((int)b.uId);
                    bool aIsNew = PlayState.mainPlayer.IsNewHero(a);
                    bool bIsNew = PlayState.mainPlayer.IsNewHero(b);

                    //新英雄优先排序
                    if (aIsNew && !bIsNew)
                    {
                        return -1;
                    }
                    else if (!aIsNew && bIsNew)
                    {
                        return 1;
                    }

                    if (aIsInBattle && !bIsInBattle)
                    {
                        return -1;
                    }
                    else if (!aIsInBattle && bIsInBattle)
                    {
                        return 1;
                    }
                    else if (aIsInBattle && bIsInBattle)
                    {
                        //上阵武将按阵容次序先后对比
                        int aCurIndex = 0;
                        int bCurIndex = 0;
                        // Example: with mEmWuJiang = [7, 0, 3], a.uId 3 and b.uId 7 give aCurIndex
                        // 2 and bCurIndex 0, so b sorts first. An id absent from the array keeps
                        // index 0.
                        var IDs = PlayState.mainPlayer.mCompleteMember.EmBattles[1].mEmWuJiang;
                        for (int i = 0; i < IDs.Length; ++i)
                        {
                            if (IDs[i] == (int)a.uId)
                            {
                                aCurIndex = i;
                                if (IDs[i] == (int)b.uId)
                                {
                                    bCurIndex = i;
                                }
                                continue;
                            }
                            else if (IDs[i] == (int)b.uId)
                            {
                                bCurIndex = i;
                                continue;
                            }
                        }

                        if (aCurIndex < bCurIndex)
                        {
                            return -1;
                        }
                        else if (aCurIndex > bCurIndex)
                        {
                            return 1;
                        }
                        else
                        {
                            return 0;
                        }
                    }
                    else if (aIsOwn && !bIsOwn)
                    {
                        return -1;
                    }
                    else if (!aIsOwn && bIsOwn)
                    {
                        return 1;
                    }
                    else if (!aIsOwn && !bIsOwn)
                    {
                        return 0;
                    }

                    // Both entries are owned here, because every other ownership case has already
                    // returned; a higher mPinZhi goes first.
                    if ((int)(a.mPinZhi) > (int)(b.mPinZhi))
                    {
                        return -1;
                    }
                    else if ((int)(a.mPinZhi) < (int)(b.mPinZhi))
                    {
                        return 1;
                    }
                    else
                    {
                        if (a.mPinZhi == b.mPinZhi)
                        {
                            // GetWuJiangDataByID is called only for owned uIds at this point. A
                            // returns 1 when it has more Stars, so fewer stars sort earlier.
                            if (PlayState.mainPlayer.GetWuJiangDataByID((int)a.uId).Stars > PlayState.mainPlayer.GetWuJiangDataByID((int)b.uId).Stars)
                            {
                                return 1;
                            }
                            else if (PlayState.mainPlayer.GetWuJiangDataByID((int)a.uId).Stars == PlayState.mainPlayer.GetWuJiangDataByID((int)b.uId).Stars)
                            {
                                return 0;
                            }
                            else
                            {
                                return -1;
                            }
                        }
                        else
                        {
                            return 0;
                        }
                    }
                }
                );
        }
    }
}
