/*
 * Drives two pop-up windows built on UIManager 2D UIs: a boss panel showing a monster's model
 * render, name, description and five attribute sliders, and an exchange shop listing configured
 * goods in three tab tables with single and tenfold buy buttons. Each system steps through
 * UIModulesState: Init and UnInit set the state (the shop also registers a receiver for
 * EN_MAINPLAYER_UPDATE_WNSP), Open creates the UI, binds clicks and fills it, and Close tears it
 * down. Per-opening objects live in a private NonPersistenLogicMember that Open creates and Close
 * destroys. Shop rows send buy requests through NetworkManager and lock their button until the
 * next refresh or a three-second timeout.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ResourceControl;
using ProtoBuf;
using ProtoBuf.Meta;
using System.Security.Cryptography;

namespace PridaTec
{
    /// <summary>
    /// Boss panel controller; callers use Init, then Open with a monster name, and Close or the
    /// panel's own button to dismiss it.
    /// </summary>
    public class BOSSDescirbeUISystem
    {
        /// <summary>
        /// Guards Open and Close: Open returns early while this is open, and Close only acts when
        /// it is open.
        /// </summary>
        private UIModulesState mState;
        private UI2DBase mUI2DBase;
        /// <summary>
        /// Holds the render model for the current opening; Open creates it and Close destroys it
        /// and sets it to null.
        /// </summary>
        private NonPersistenLogicMember mNonPersistenLogicMember;

        /// <summary>
        /// Prefab names picked by Open's type argument: 1 uses this one and 2 uses the movie one
        /// below.
        /// </summary>
        private string mUIName_Normal = "BOSSJieShao_Normal";
        private string mUIName_Movie = "BOSSJieShao_Movie";
        /// <summary>
        /// Child paths relative to the UI root, looked up with FindChild at each use; renaming a
        /// node in the prefab breaks the matching lookup.
        /// </summary>
        private string mBossModel = "XianShi_5_20/BOSSModel";
        private string mBossMingCheng = "XianShi_5_20/BOSSMingCheng";
        private string mZuiDaShengMing = "XianShi_5_20/ZuiDaShengMing/Slider";
        private string mWuLiGongJi = "XianShi_5_20/WuLiGongJi/Slider";
        private string mMoFaGongJi = "XianShi_5_20/MoFaGongJi/Slider";
        private string mWuLiFangYu = "XianShi_5_20/WuLiFangYu/Slider";
        private string mMoFaFangYu = "XianShi_5_20/MoFaFangYu/Slider";
        private string mBossJieShao = "XianShi_5_20/BOSSJieShao";
        private string mBtn = "XianShi_5_20/Btn";

        public BOSSDescirbeUISystem()
        {
        }

        /// <summary>
        /// Only sets the state; no UI or model exists until Open.
        /// </summary>
        public void Init()
        {
            mState = UIModulesState.init;
        }

        public void UnInit()
        {
            mState = UIModulesState.unInit;
        }

        public void Update()
        {
        }

        //type : 1 -> normal
        //type : 2 -> movie
        public void Open(int type , string monsterOriName , float offsetY , string des , float scale)
        {
            // A second Open while already open is ignored, so the first opening's model and
            // listener stay in place.
            if (UIModulesState.open == mState) return;

            // A fresh member per opening means Refresh's null check always finds no model and
            // builds one for this monster.
            mNonPersistenLogicMember = new NonPersistenLogicMember();

            // Type 1 builds the normal panel at depth Level_1000.
            if (1 == type)
            {
                mUI2DBase = UIManager.GetSingleton().Create2DUI(mUIName_Normal, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
            }
            else if (2 == type)
            {
                // Type 2 builds the movie variant at Level_2000 and sets
                // MovieManager.mNeedFuzzyBack, which Close sets back to false whatever the type
                // was.
                mUI2DBase = UIManager.GetSingleton().Create2DUI_Movie(mUIName_Movie, UI2DBase.DepthLevel.Level_2000, UI2DBase.IntractiveWhitSceneType.Default);
                MovieManager.mNeedFuzzyBack = true;
            }
            else
            {
                // Any other type logs and returns before the state becomes open, so a later Close
                // does nothing.
                Debug.LogException(new Exception("error type"));
                return;
            }            

            // The panel button is wired to CloseOnClick on the newly created UI, so the handler
            // goes away with it.
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mBtn).gameObject).onClick += CloseOnClick;

            // Refresh can return early on bad config, yet Open still shows the panel and marks it
            // open.
            Refresh(monsterOriName, offsetY, des, scale);

            mUI2DBase.Show("");                        
            mState = UIModulesState.open;
        }

        /// <summary>
        /// Fills the panel from MonsterPropertyCfg: model texture, name and description first, then
        /// the five sliders parsed from mAttriRadio.
        /// </summary>
        private void Refresh(string monsterOriName , float offsetY , string des , float scale)
        {
            MonsterPropertyCfg monsterProp = MonsterPropertyCfgMgr.GetSingleton().GetMonsterProperty(monsterOriName);
            // A missing config logs and leaves every widget unfilled.
            if (null == monsterProp)
            {
                Debug.LogException(new Exception("can't find monster ID: " + monsterOriName));
                return;
            }
            
            if (null == mNonPersistenLogicMember.m3dModel)
            {
                // The fourth height-like argument is 3.55 minus offsetY, so an offsetY of 0.5
                // passes 3.05; scale is passed through unchanged.
                mNonPersistenLogicMember.m3dModel = UIModelManager.GetSingleton().CreateUIPrefabModel(monsterProp.ModelName, 1024, 4.0f, 24, 3.55f - offsetY, scale);
            }

            // The UITexture shows the model's renderTexture, so the model must exist before this
            // line.
            mUI2DBase.GameObject.transform.FindChild(mBossModel).gameObject.GetComponent<UITexture>().mainTexture = mNonPersistenLogicMember.m3dModel.renderTexture;
            mUI2DBase.GameObject.transform.FindChild(mBossMingCheng).gameObject.GetComponent<UILabel>().text = monsterProp.ShowName;                        
            // An empty des falls back to the config's Desc; des must not be null, since Equals is
            // called on it.
            mUI2DBase.GameObject.transform.FindChild(mBossJieShao).gameObject.GetComponent<UILabel>().text = des.Equals("") ? monsterProp.Desc : des;

            ////最大生命$$物理攻击$$魔法攻击$$物理防御$$魔法防御
            char[] splitChar = { '_' };
            // For example "80_60_40_30_20" yields five parts; RemoveEmptyEntries drops empty
            // pieces, so "80__60" yields two parts, not three.
            string[] attriRadioArray = monsterProp.mAttriRadio.Split(splitChar, StringSplitOptions.RemoveEmptyEntries);
            // Any count other than five logs and leaves the sliders untouched, though name, model
            // and description are already set.
            if (5 != attriRadioArray.Length)
            {
                Debug.LogException(new Exception("monster :" + monsterOriName + " property error"));
                return;
            }

            // Parts map by position: 0 to mZuiDaShengMing, 1 to mWuLiGongJi, 2 to mMoFaGongJi, 3
            // to mWuLiFangYu, 4 to mMoFaFangYu; Convert.ToSingle uses the current culture and
            // throws FormatException on non-numeric text.
            mUI2DBase.GameObject.transform.FindChild(mZuiDaShengMing).gameObject.GetComponent<AutoGrowSlider>().AddValue(Convert.ToSingle(attriRadioArray[0]));
            mUI2DBase.GameObject.transform.FindChild(mWuLiGongJi).gameObject.GetComponent<AutoGrowSlider>().AddValue(Convert.ToSingle(attriRadioArray[1]));
            mUI2DBase.GameObject.transform.FindChild(mMoFaGongJi).gameObject.GetComponent<AutoGrowSlider>().AddValue(Convert.ToSingle(attriRadioArray[2]));
            mUI2DBase.GameObject.transform.FindChild(mWuLiFangYu).gameObject.GetComponent<AutoGrowSlider>().AddValue(Convert.ToSingle(attriRadioArray[3]));
            mUI2DBase.GameObject.transform.FindChild(mMoFaFangYu).gameObject.GetComponent<AutoGrowSlider>().AddValue(Convert.ToSingle(attriRadioArray[4]));            
        }

        /// <summary>
        /// Only acts when open: releases the model, hides and destroys the UI, clears the movie
        /// flag, then marks the state close.
        /// </summary>
        public void Close()
        {
            if (UIModulesState.open == mState)
            {                
                // The model is released before the UI is destroyed, and the member is set to null
                // so the next Open starts fresh.
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;

                mUI2DBase.Hide();
                UIManager.GetSingleton().Destory2DUI(mUI2DBase);

                // Reset for both panel types, including type 1, which never set it.
                MovieManager.mNeedFuzzyBack = false;

                mState = UIModulesState.close;
            }
        }

        /// <summary>
        /// Checks that the state holds one of the four known values and returns false for every
        /// event.
        /// </summary>
        bool OnEvent(Event evt)
        {
            switch (mState)
            {
                case UIModulesState.unInit:
                case UIModulesState.init:
                case UIModulesState.open:
                case UIModulesState.close:
                    break;
                default:
                    Debug.Assert(false);
                    break;
            }

            // Every event name reaches the default branch, so any event delivered here trips the
            // assert.
            switch (evt.GetName())
            {
                default:
                    {
                        Debug.Assert(false);
                    }
                    break;
            }

            return false;
        }

        //private methods        
        void CloseOnClick(GameObject obj)
        {
            // Close runs first, then EN_CLOSE_BOSS_DES is posted, so listeners react after the
            // panel is gone.
            Close();
            EventManager.GetSingleton().PostEvent(EventManager.GetSingleton().CreateEvent(EEventName.EN_CLOSE_BOSS_DES));
            if (MovieManager.mIsPlaing)
            {
                // While a movie is playing, closing the panel lets its timeline continue.
                MovieScriptManager.GetSingleton().mPauseTimeLine = false;
            }
        }       
        
        /// <summary>
        /// Per-opening holder for the panel's render model.
        /// </summary>
        private class NonPersistenLogicMember
        {
            public UIPrefabModel m3dModel;

            /// <summary>
            /// Removes the render through UIModelManager and sets the field to null; the null check
            /// makes a second call do nothing.
            /// </summary>
            public void Destory()
            {
                if (null != m3dModel)
                {
                    UIModelManager.GetSingleton().RemoveUIRender(m3dModel);
                    m3dModel = null;
                }
            }
        }
    }

    /// <summary>
    /// Exchange shop controller: Init registers for the currency update event, Open builds rows
    /// from DuiHuanShopPropertyMgr into three tab tables, and Update drives each row's buy timeout.
    /// </summary>
    public class DuiHuanShopSystem
    {
        /// <summary>
        /// Open returns early while this is open; Update and OnEvent only act when it is open.
        /// </summary>
        private UIModulesState mState;
        private UI2DBase mUI2DBase;
        /// <summary>
        /// Created in Init and unregistered in UnInit; OnEvent ignores events whenever the shop is
        /// not open.
        /// </summary>
        private EventReceiver mEventReceiver;
        private NonPersistenLogicMember mNonPersistenLogicMember;

        private string mUIName = "DuiHuaShangDian";
        /// <summary>
        /// Tab buttons; YeQianOnClick tells them apart by the name of each button's parent node.
        /// </summary>
        private string mYeQian_XiYou = "XianShi_5_20/LeiXingBiaoQian/XiYou/WeiXuanZhong";
        private string mYeQian_ShiShi = "XianShi_5_20/LeiXingBiaoQian/ShiShi/WeiXuanZhong";
        private string mYeQian_ChuanQi = "XianShi_5_20/LeiXingBiaoQian/ChuanQi/WeiXuanZhong";
        private string mGuanBi = "XianShi_5_20/GuanBi";
        /// <summary>
        /// A full-screen cover that closes the shop like the close button.
        /// </summary>
        private string mQuanPingZhuDang = "QuanPingZhuDang";
        private string mHoldSuiPianCount = "XianShi_5_20/SuiPianShuiLiang";
        private string mMagicDustCount = "XianShi_5_20/MagicDustCount";
        private string mOpenCaiJie = "XianShi_5_20/QuanWangCaiJie";

        /// <summary>
        /// The three row tables, indexed 0 to 2 by a config entry's mTab minus one.
        /// </summary>
        private string Table_XiYou = "XianShi_5_20/RongQi/XiYou/Table";
        private string Table_ShiShi = "XianShi_5_20/RongQi/ShiShi/Table";
        private string Table_ChuanQi = "XianShi_5_20/RongQi/ChuanQi/Table";

        public DuiHuanShopSystem()
        {
        }

        /// <summary>
        /// Registration happens here, not in Open, so the receiver stays registered across openings
        /// until UnInit.
        /// </summary>
        public void Init()
        {
            mEventReceiver = new EventReceiver(OnEvent);
            EventManager.GetSingleton().RegisterEvent(mEventReceiver, EEventName.EN_MAINPLAYER_UPDATE_WNSP);

            mState = UIModulesState.init;
        }

        /// <summary>
        /// Call Close first; this only unregisters and does not touch an open UI.
        /// </summary>
        public void UnInit()
        {
            EventManager.GetSingleton().UnregisterEvent(mEventReceiver, EEventName.EN_MAINPLAYER_UPDATE_WNSP);
            mEventReceiver = null;

            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// Needs mUI2DBase to exist; Open calls it right after creating the UI.
        /// </summary>
        public void BindEvent()
        {
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mGuanBi).gameObject).onClick += CloseOnClick;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mQuanPingZhuDang).gameObject).onClick += CloseOnClick;

            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mYeQian_XiYou).gameObject).onClick += YeQianOnClick;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mYeQian_ShiShi).gameObject).onClick += YeQianOnClick;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mYeQian_ChuanQi).gameObject).onClick += YeQianOnClick;
        }

        /// <summary>
        /// Must run while mUI2DBase is still set, which is why Close calls it before destroying the
        /// UI and setting the field to null.
        /// </summary>
        public void UnBindEvent()
        {
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mGuanBi).gameObject).onClick -= CloseOnClick;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mQuanPingZhuDang).gameObject).onClick -= CloseOnClick;

            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mYeQian_XiYou).gameObject).onClick -= YeQianOnClick;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mYeQian_ShiShi).gameObject).onClick -= YeQianOnClick;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mYeQian_ChuanQi).gameObject).onClick -= YeQianOnClick;
        }

        /// <summary>
        /// Called each frame; only while open does it tick every row so locked buy buttons can time
        /// out.
        /// </summary>
        public void Update()
        {
            if (UIModulesState.open == mState)
            {
                for (int i = 0; i < mNonPersistenLogicMember.mAllShangPingItems.Count; ++i)
                {
                    mNonPersistenLogicMember.mAllShangPingItems[i].Update();
                }
            }
        }

        /// <summary>
        /// Creates the member list, builds and binds the UI, shows it, fills it, then marks it
        /// open.
        /// </summary>
        public void Open()
        {
            if (UIModulesState.open == mState) return;
            mNonPersistenLogicMember = new NonPersistenLogicMember();

            mUI2DBase = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);                        
            BindEvent();

            mUI2DBase.Show("");
            // Refresh runs after Show, so rows are added to a visible UI.
            Refresh();

            mState = UIModulesState.open;
        }

        /// <summary>
        /// Teardown order matters: rows are destroyed and handlers removed while the UI still
        /// exists, then it is hidden, destroyed and the field set to null.
        /// </summary>
        public void Close()
        {
            if (UIModulesState.open == mState)
            {
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;

                UnBindEvent();

                mUI2DBase.Hide();
                UIManager.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;

                mState = UIModulesState.close;
            }
        }

        /// <summary>
        /// Rebuilds the currency label and every row, lays out all three tables and sets the help
        /// button.
        /// </summary>
        private void Refresh()
        {
            RefreshHoldSuiPianCount();

            // Existing rows are destroyed first, so repeated calls do not duplicate them.
            mNonPersistenLogicMember.ClearShangPing();
            GameObject[] parent = new GameObject[] {    mUI2DBase.GameObject.transform.FindChild(Table_XiYou).gameObject,
                                                        mUI2DBase.GameObject.transform.FindChild(Table_ShiShi).gameObject,
                                                        mUI2DBase.GameObject.transform.FindChild(Table_ChuanQi).gameObject};

            // One candidate row per config key, in the dictionary's enumeration order.
            foreach (KeyValuePair<string, DuiHuanShopProperty> kv in DuiHuanShopPropertyMgr.GetSingleton().propertyCfgList)
            {
                GoodsPropertyCfg goodsProp = GoodsPropertyCfgMgr.GetSingleton().GetPropertyCfg(kv.Key);
                // Goods with mQuality below 3 are skipped with a warning: quality 2 is skipped, 3
                // is kept. The goods config must exist, or reading mQuality throws.
                if (goodsProp.mQuality < 3)
                {
                    Debug.LogWarning(kv.Key + " Quality < 3");
                    continue;
                }

                ShangPingItem item = new ShangPingItem(kv.Key);
                // An mTab of 1, 2 or 3 selects the XiYou, ShiShi or ChuanQi table; any other value
                // throws IndexOutOfRangeException.
                CommonUtils.AddChild(parent[kv.Value.mTab - 1], item.mUIObject);
                mNonPersistenLogicMember.mAllShangPingItems.Add(item);
            }

            // Reposition runs once per table after every row is added, so the layout covers all
            // children.
            for(int i = 0 ; i < parent.Length ; ++i)
            {
                parent[i].GetComponent<UITable>().Reposition();
            }

            //规则说明
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild("XianShi_5_20/Help").gameObject).onClick=                                                    
                delegate(GameObject obj)
                {
                    // The help button opens the shared rules panel with the key
                    // "duihuanshangdian"; it is assigned with =, so each Refresh replaces the
                    // handler instead of adding another.
                    UIModulesManager.GetSingleton().CommonGuiZeShuoMing.ShowCommonGuiZeShuoMing("duihuanshangdian");
                }
            ;
        }        

        /// <summary>
        /// Shows the player's mCurWanNengSuiPian formatted "N0", for example 12345 as "12,345" in
        /// an en-US culture; the separator follows the current culture.
        /// </summary>
        private void RefreshHoldSuiPianCount()
        {
            mUI2DBase.GameObject.transform.FindChild(mHoldSuiPianCount).gameObject.GetComponent<UILabel>().text =
                PlayState.mainPlayer.Attribute.mCurWanNengSuiPian.ToString("N0");
        }

        /// <summary>
        /// On EN_MAINPLAYER_UPDATE_WNSP while open, refreshes the count and every row; returns
        /// false in every case.
        /// </summary>
        bool OnEvent(Event evt)
        {
            if (UIModulesState.open == mState)
            {
                if (EEventName.EN_MAINPLAYER_UPDATE_WNSP == evt.GetName())
                {
                    RefreshHoldSuiPianCount();
                    for (int i = 0; i < mNonPersistenLogicMember.mAllShangPingItems.Count; ++i)
                    {
                        mNonPersistenLogicMember.mAllShangPingItems[i].Refresh();
                    }
                }
            }
            return false;
        }

        //private methods        
        void CloseOnClick(GameObject obj)
        {
            Close();
        }

        /// <summary>
        /// Switches tabs: the clicked button's parent name picks the container, and the choice
        /// counts only when that container is inactive.
        /// </summary>
        void YeQianOnClick(GameObject obj)
        {
            int parentSelectIndex = -1;

            // The tab containers are the parents of the row tables, so showing one container shows
            // its table.
            GameObject[] parentArray = new GameObject[] {   mUI2DBase.GameObject.transform.FindChild(Table_XiYou).gameObject.transform.parent.gameObject,
                                                            mUI2DBase.GameObject.transform.FindChild(Table_ShiShi).gameObject.transform.parent.gameObject,
                                                            mUI2DBase.GameObject.transform.FindChild(Table_ChuanQi).gameObject.transform.parent.gameObject};

            if ("XiYou" == obj.transform.parent.name && false == parentArray[0].activeSelf)
            {
                parentSelectIndex = 0;
            }
            else if ("ShiShi" == obj.transform.parent.name && false == parentArray[1].activeSelf) 
            {
                parentSelectIndex = 1;
            }
            else if ("ChuanQi" == obj.transform.parent.name && false == parentArray[2].activeSelf) 
            {
                parentSelectIndex = 2;
            }

            // Clicking the tab already shown leaves the index at -1 and changes nothing; otherwise
            // all three are hidden, then the chosen one is shown.
            if (-1 != parentSelectIndex)
            {
                for (int i = 0; i < parentArray.Length; ++i)
                {
                    parentArray[i].SetActive(false);
                }

                parentArray[parentSelectIndex].SetActive(true);
            }
        }

        /// <summary>
        /// Per-opening holder for the shop rows, so Close can destroy them all in one call.
        /// </summary>
        private class NonPersistenLogicMember
        {
            public List<ShangPingItem> mAllShangPingItems = new List<ShangPingItem>();

            /// <summary>
            /// Destroys each row's GameObject, then empties the list so Update and OnEvent see no
            /// stale rows.
            /// </summary>
            public void ClearShangPing()
            {
                for (int i = 0; i < mAllShangPingItems.Count; ++i)
                {
                    mAllShangPingItems[i].Destory();
                }
                mAllShangPingItems.Clear();
            }
                        
            public void Destory()
            {
                ClearShangPing();
            }
        }

        /// <summary>
        /// One shop row: shows a goods entry's icon, prices and level limit, and handles its single
        /// and tenfold buy buttons.
        /// </summary>
        private class ShangPingItem
        {
            public GameObject mUIObject;
            private DuiHuanShopProperty DuiHuanProperty;

            /// <summary>
            /// Buy lock for the single button: set after a request is sent and cleared by
            /// ClearBuyState on refresh or when mBuyWaitTime passes three seconds.
            /// </summary>
            private bool mEnterBuy = false;
            private float mBuyWaitTime = 0.0f;

            /// <summary>
            /// The same lock and timer for the tenfold button, working on their own.
            /// </summary>
            private bool mEnterBuy10 = false;
            private float mBuyWaitTime10 = 0.0f;

            string mUIName = "DuiHuanShangDian_Item";
            string mName = "DiBan/MingCheng";
            string mCount = "DiBan/TuBiao/ShuLiang";
            string mPinJie = "DiBan/TuBiao/PingJie";
            string mTuBiao = "DiBan/TuBiao/Icon";
            string mSuiPianMark = "DiBan/TuBiao/Mark";
            string mHoldWhitDuiHuanNeedCount = "DiBan/ShuLiang";
            string mWNSPPrice = "DiBan/JiaGe/WNSPShuLiang";
            string mMDPrice = "DiBan/JiaGe/MDShuLiang";
            string mMDSprite = "DiBan/JiaGe/MDSprite";
            string mDuiHuanButton = "DiBan/DuiHuanAnNiu";
            string mDuiHuanButton10 = "DiBan/DuiHuanAnNiu10";
            string mLevelLimit = "DiBan/DengJiXianZhi";

            /// <summary>
            /// Config key for this row; used for both goods and shop config lookups and as
            /// GoodsName in buy requests.
            /// </summary>
            public string mOriName = "";
            /// <summary>
            /// A value of -1 means no count has been recorded yet, so the first Refresh records the
            /// count without posting a gain prompt.
            /// </summary>
            public int mOldHoldCount = -1;

            /// <summary>
            /// Instantiates the row prefab unparented, since the caller attaches it, reads its shop
            /// config, then fills it.
            /// </summary>
            public ShangPingItem(string oriName)
            {
                mOriName = oriName;

                mUIObject = (GameObject.Instantiate(ResourceManager.LoadPrefabCareLocal(mUIName)) as GameObject);
                DuiHuanProperty = DuiHuanShopPropertyMgr.GetSingleton().GetPropertyCfg(oriName);               

                Refresh();
            }

            public void Refresh()
            {
                GoodsPropertyCfg goodsProp = GoodsPropertyCfgMgr.GetSingleton().GetPropertyCfg(mOriName);

                CommonUtils.SetGoodsQualityIcon(mUIObject.gameObject.transform.FindChild(mPinJie).gameObject.GetComponent<UISprite>(), goodsProp);
                CommonUtils.SetIcon(mUIObject.gameObject.transform.FindChild(mTuBiao).gameObject.GetComponent<UISprite>(), goodsProp.mIconAtlasName, goodsProp.mIconSpriteName);
                // The mark is deactivated before UpdateSuiPianIcon receives it.
                mUIObject.gameObject.transform.FindChild(mSuiPianMark).gameObject.SetActive(false);
                CommonUtils.UpdateSuiPianIcon(goodsProp, mUIObject.gameObject.transform.FindChild(mSuiPianMark).gameObject, false);

                mUIObject.gameObject.transform.FindChild(mWNSPPrice).gameObject.GetComponent<UILabel>().text = DuiHuanProperty.mWNSPPrice.ToString();
                mUIObject.gameObject.transform.FindChild(mMDPrice).gameObject.GetComponent<UILabel>().text = DuiHuanProperty.mMagicDustPrice.ToString();
                // The magic dust price label and its sprite are shown only when mMagicDustPrice is
                // above zero.
                mUIObject.gameObject.transform.FindChild(mMDPrice).gameObject.SetActive(DuiHuanProperty.mMagicDustPrice > 0);
                mUIObject.gameObject.transform.FindChild(mMDSprite).gameObject.SetActive(DuiHuanProperty.mMagicDustPrice > 0);

                string colorShuliang = "";
                int curCount = 0;
                {
                    MainPlayerGoodsInfo goodsInfo = null;

                    // A goods name missing from mGoodsList leaves goodsInfo null, so the held
                    // count is 0.
                    PlayState.mainPlayer.Attribute.mGoodsList.TryGetValue(mOriName, out goodsInfo);

                    if (null != goodsInfo) curCount = goodsInfo.mCount;
                    else curCount = 0;

                    colorShuliang = "";

                    // The label at mHoldWhitDuiHuanNeedCount is always set to an empty string
                    // here.
                    CommonUtils.SetLabelWithShadow(mUIObject, mHoldWhitDuiHuanNeedCount, "Shadow", colorShuliang);
                }

                // Posts a short prompt only for a gain since the last refresh: held 5 before and 8
                // now posts a gain of 3; an equal or lower count posts nothing.
                if (-1 != mOldHoldCount && curCount - mOldHoldCount > 0)
                {
                    Event evt = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                    evt.AddParam("MSG", CommonUtils.GetGoodsOrEquipColorText(mOriName, curCount - mOldHoldCount));
                    EventManager.GetSingleton().PostEvent(evt);
                }

                mOldHoldCount = curCount;

                // Below mLevelLimit the limit text comes from StrTable entry 101284 and both buy
                // buttons are hidden; otherwise the limit label is hidden and the click handlers
                // are attached.
                if (PlayState.mainPlayer.Attribute.mLevel < DuiHuanProperty.mLevelLimit)
                {
                    mUIObject.gameObject.transform.FindChild(mLevelLimit).gameObject.GetComponent<UILabel>().text =
                        string.Format(StrTable.getStr(101284), DuiHuanProperty.mLevelLimit.ToString());
                    mUIObject.gameObject.transform.FindChild(mDuiHuanButton).gameObject.SetActive(false);
                    mUIObject.gameObject.transform.FindChild(mDuiHuanButton10).gameObject.SetActive(false);
                }
                else
                {
                    mUIObject.gameObject.transform.FindChild(mLevelLimit).gameObject.SetActive(false);
                    UIEventListener.Get(mUIObject.gameObject.transform.FindChild(mDuiHuanButton).gameObject).onClick += DuiHuanOnClick;
                    UIEventListener.Get(mUIObject.gameObject.transform.FindChild(mDuiHuanButton10).gameObject).onClick += DuiHuanOnClick10;
                }

                // Clearing the locks here enables both buttons, so the affordability checks below
                // must come after it to disable an unaffordable button again.
                ClearBuyState();
                ClearBuyState10();

                // A single buy is unaffordable when the price exceeds the held amount; the atlas
                // becomes its name plus "Grey" and input is disabled, and the Contains check keeps
                // the suffix from being added twice.
                if (DuiHuanProperty.mWNSPPrice > PlayState.mainPlayer.Attribute.mCurWanNengSuiPian)
                {
                    UISprite duihuanButton = mUIObject.gameObject.transform.FindChild(mDuiHuanButton).gameObject.GetComponent<UISprite>();

                    if (!duihuanButton.atlas.name.Contains("Grey"))
                    {
                        CommonUtils.SetIcon(duihuanButton, duihuanButton.atlas.name + "Grey", duihuanButton.spriteName);
                        mUIObject.gameObject.transform.FindChild(mDuiHuanButton).gameObject.GetComponent<BoxCollider>().enabled = false;
                        mUIObject.gameObject.transform.FindChild(mDuiHuanButton).gameObject.GetComponent<UIButton>().enabled = false;
                    }
                }
                else
                {
                    // Affordable again: "Grey" is removed from the atlas name, for example
                    // "CommonGrey" becomes "Common", and input is enabled.
                    UISprite duihuanButton = mUIObject.gameObject.transform.FindChild(mDuiHuanButton).gameObject.GetComponent<UISprite>();

                    if (duihuanButton.atlas.name.Contains("Grey"))
                    {
                        CommonUtils.SetIcon(duihuanButton, duihuanButton.atlas.name.Replace("Grey",""), duihuanButton.spriteName);
                        mUIObject.gameObject.transform.FindChild(mDuiHuanButton).gameObject.GetComponent<BoxCollider>().enabled = true;
                        mUIObject.gameObject.transform.FindChild(mDuiHuanButton).gameObject.GetComponent<UIButton>().enabled = true;
                    }
                }

                // The tenfold check uses ten times the price: a price of 25 needs 250, so holding
                // 240 greys the tenfold button while the single button stays active.
                if (DuiHuanProperty.mWNSPPrice*10 > PlayState.mainPlayer.Attribute.mCurWanNengSuiPian)
                {
                    UISprite duihuanButton = mUIObject.gameObject.transform.FindChild(mDuiHuanButton10).gameObject.GetComponent<UISprite>();

                    if (!duihuanButton.atlas.name.Contains("Grey"))
                    {
                        CommonUtils.SetIcon(duihuanButton, duihuanButton.atlas.name + "Grey", duihuanButton.spriteName);
                        mUIObject.gameObject.transform.FindChild(mDuiHuanButton10).gameObject.GetComponent<BoxCollider>().enabled = false;
                        mUIObject.gameObject.transform.FindChild(mDuiHuanButton10).gameObject.GetComponent<UIButton>().enabled = false;
                    }
                }
                else
                {
                    UISprite duihuanButton = mUIObject.gameObject.transform.FindChild(mDuiHuanButton10).gameObject.GetComponent<UISprite>();

                    if (duihuanButton.atlas.name.Contains("Grey"))
                    {
                        CommonUtils.SetIcon(duihuanButton, duihuanButton.atlas.name.Replace("Grey", ""), duihuanButton.spriteName);
                        mUIObject.gameObject.transform.FindChild(mDuiHuanButton10).gameObject.GetComponent<BoxCollider>().enabled = true;
                        mUIObject.gameObject.transform.FindChild(mDuiHuanButton10).gameObject.GetComponent<UIButton>().enabled = true;
                    }
                }
            }


            /// <summary>
            /// Removes the "_down" sprite suffix, enables input and resets the lock and its timer.
            /// </summary>
            private void ClearBuyState()
            {
                mUIObject.gameObject.transform.FindChild(mDuiHuanButton).gameObject.GetComponent<UISprite>().spriteName =
                    mUIObject.gameObject.transform.FindChild(mDuiHuanButton).gameObject.GetComponent<UISprite>().spriteName.Replace("_down", "");
                mUIObject.gameObject.transform.FindChild(mDuiHuanButton).gameObject.GetComponent<BoxCollider>().enabled = true;
                mUIObject.gameObject.transform.FindChild(mDuiHuanButton).gameObject.GetComponent<UIButton>().enabled = true;

                mBuyWaitTime = 0.0f;
                mEnterBuy = false;
            }

            private void ClearBuyState10()
            {
                mUIObject.gameObject.transform.FindChild(mDuiHuanButton10).gameObject.GetComponent<UISprite>().spriteName =
                    mUIObject.gameObject.transform.FindChild(mDuiHuanButton10).gameObject.GetComponent<UISprite>().spriteName.Replace("_down", "");
                mUIObject.gameObject.transform.FindChild(mDuiHuanButton10).gameObject.GetComponent<BoxCollider>().enabled = true;
                mUIObject.gameObject.transform.FindChild(mDuiHuanButton10).gameObject.GetComponent<UIButton>().enabled = true;

                mBuyWaitTime10 = 0.0f;
                mEnterBuy10 = false;
            }

            /// <summary>
            /// Refuses while locked, below the level limit or when unaffordable; otherwise sends a
            /// buy request for one and locks the button with a "_down" sprite until refresh or
            /// timeout.
            /// </summary>
            public void DuiHuanOnClick(GameObject obj)
            {
                if (mEnterBuy) return;

                if (PlayState.mainPlayer.Attribute.mLevel < DuiHuanProperty.mLevelLimit) return;

                if (DuiHuanProperty.mWNSPPrice > PlayState.mainPlayer.Attribute.mCurWanNengSuiPian) return;

                NetProto.CCMsgBuyExchangeShopGoods msg = new NetProto.CCMsgBuyExchangeShopGoods();
                msg.GoodsName = mOriName;
                msg.num = 1;
                NetworkManager.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgExchangeShop_Buy, msg, ENetSession.ENS_C2S);

                mUIObject.gameObject.transform.FindChild(mDuiHuanButton).gameObject.GetComponent<UIButton>().enabled = false;
                mUIObject.gameObject.transform.FindChild(mDuiHuanButton).gameObject.GetComponent<UISprite>().spriteName =
                    mUIObject.gameObject.transform.FindChild(mDuiHuanButton).gameObject.GetComponent<UISprite>().spriteName + "_down";
                mUIObject.gameObject.transform.FindChild(mDuiHuanButton).gameObject.GetComponent<BoxCollider>().enabled = false;

                mBuyWaitTime = 0.0f;
                mEnterBuy = true;
            }

            /// <summary>
            /// Same as the single buy but with num 10, and the affordability check uses ten times
            /// the price.
            /// </summary>
            public void DuiHuanOnClick10(GameObject obj)
            {
                if (mEnterBuy10) return;

                if (PlayState.mainPlayer.Attribute.mLevel < DuiHuanProperty.mLevelLimit) return;

                if (DuiHuanProperty.mWNSPPrice*10 > PlayState.mainPlayer.Attribute.mCurWanNengSuiPian) return;

                NetProto.CCMsgBuyExchangeShopGoods msg = new NetProto.CCMsgBuyExchangeShopGoods();
                msg.GoodsName = mOriName;
                msg.num = 10;
                NetworkManager.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgExchangeShop_Buy, msg, ENetSession.ENS_C2S);

                mUIObject.gameObject.transform.FindChild(mDuiHuanButton10).gameObject.GetComponent<UIButton>().enabled = false;
                mUIObject.gameObject.transform.FindChild(mDuiHuanButton10).gameObject.GetComponent<UISprite>().spriteName =
                    mUIObject.gameObject.transform.FindChild(mDuiHuanButton10).gameObject.GetComponent<UISprite>().spriteName + "_down";
                mUIObject.gameObject.transform.FindChild(mDuiHuanButton10).gameObject.GetComponent<BoxCollider>().enabled = false;

                mBuyWaitTime10 = 0.0f;
                mEnterBuy10 = true;
            }

            private void GoodsOnClick(GameObject obj)
            {
            }

            /// <summary>
            /// The lock times use unscaledDeltaTime, so the timeout still runs when Time.timeScale
            /// is zero; a lock clears on the first frame its time passes three seconds.
            /// </summary>
            public void Update()
            {
                if (mEnterBuy)
                {
                    mBuyWaitTime += Time.unscaledDeltaTime;
                    if (mBuyWaitTime > 3.0f)
                    {
                        ClearBuyState();
                    }
                }

                if (mEnterBuy10)
                {
                    mBuyWaitTime10 += Time.unscaledDeltaTime;
                    if (mBuyWaitTime10 > 3.0f)
                    {
                        ClearBuyState10();
                    }
                }                
            }

            /// <summary>
            /// DestroyImmediate removes the row at once; the null check makes a second call do
            /// nothing.
            /// </summary>
            public void Destory()
            {
                if (null != mUIObject)
                {
                    GameObject.DestroyImmediate(mUIObject);
                    mUIObject = null;
                }
            }
        }
    }
}
