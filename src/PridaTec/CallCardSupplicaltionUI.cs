/*
 * Shows a window listing the player's heroes whose quality tier the current card pool guarantees,
 * so the player can pick one. Open builds the window, fills a filtered and sorted hero list, and
 * writes the remaining-picks tip. It then sets up an NGUI wrap list that recycles at most four row
 * objects of three slots each. As rows scroll into view, wrapCallBack maps each slot to a list
 * index and RefreshItem draws it. A click first checks the pick counts and the purple-tier
 * exclusion list, then posts a success event with the hero id and pool type and closes the window.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using NetProto;
using ResourceControl;

namespace PridaTec{
  
    public class CallCardSupplicaltionUI : BaseUI
    {
            /// <summary>
            /// Holds everything tied to one opening of the window. Open creates a fresh instance
            /// and Close drops it, so the hero list and slot map start empty each time.
            /// </summary>
            private class NonPersistenLogicMember
            {
                public void Destory()
                {
                }
                public GameObject mWrapObj;
                public UIWrapContent wrap;

                //当前抽卡池类型
                public int CardPoolType = 0;
                //每行Item个数
                public int ItemcountEveryLine = 0;
                public int HeroCount = 0;

                /// <summary>
                /// Maps each recycled slot object to the index in mWJinfo it currently shows.
                /// wrapCallBack rewrites the entry whenever a slot is refilled, so
                /// WuJiangItemOnClick always resolves the hero on screen now.
                /// </summary>
                public Dictionary<GameObject, int> mItemRealIndex = new Dictionary<GameObject, int>();
                /// <summary>
                /// Filtered, sorted heroes for the current pool, filled by GetCurCanSupCard; slot
                /// indices point into this list.
                /// </summary>
                public List<WuJiangInfo> mWJinfo = new List<WuJiangInfo>();
            }

            private class PersistenLogicMember
            {
            }

            /// <summary>
            /// Child paths and names looked up under the window or under each row prefab; "0", "1"
            /// and "2" are the slot names inside a row.
            /// </summary>
            string mUIName = "CallCardSupplicationUI";
            string mScrollWrap = "Scroll/Wrap";
            string mCloseBtn = "Panel/CloseButton";
            string mTypeName = "Panel/Name";
            string mCurTips = "Panel/CurTips/CanQiYuanLabel";
            string mCallCardSupplicationItem = "CallCardSupplicationItem";
            string mParticle_jindutiao = "Particle_jindutiao";
            string mdikuang = "dikuang";
            string mjindutiao = "jindutiao";
            string mIcon = "dikuang";
            string mCardNum = "Num";
            string mHeroLevel = "HeroLevel";
            string mPinZhiIcon = "PinZhi";

            private NonPersistenLogicMember mNonPersistenLogicMember;
            private PersistenLogicMember mPersistenLogicMember;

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
            EventReceiver mEventReceiver;

            /// <summary>
            /// Creates the state that lives across openings and puts the module in the init state;
            /// Open can then be called repeatedly.
            /// </summary>
            public override void Init()
            {
                mPersistenLogicMember = new PersistenLogicMember();
                mEventReceiver = new EventReceiver(OnEvent);
                RegistPersistenEvent();
                mState = UIModulesState.init;
            }

            public override void UnInit()
            {

                UnRegistPersistenEvent();
                mEventReceiver = null;
                mState = UIModulesState.unInit;
            }

            /// <summary>
            /// Returns at once if the window is already open, so a second call does not create
            /// another UI.
            /// </summary>
            public void Open(int CardType)
            {
                if (mState == UIModulesState.open)
                {
                    return;
                }
                mNonPersistenLogicMember = new NonPersistenLogicMember();
               
                mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1910, UI2DBase.IntractiveWhitSceneType.Default);
                mUI2DBase.Show("");
                mState = UIModulesState.open;

                Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetComponent<UISprite>(mUI2DBase, mCloseBtn).gameObject, 9, new UIEventListener.VoidDelegate[] { CloseOnclick }, null, null, false);

                // The pool type must be set before the two lookups below, because both read it to
                // choose the config and the player's used-count list.
                mNonPersistenLogicMember.CardPoolType = CardType;

                GetCurCanSupCard();
                GetCurCanGetTimes();

                // HeroCount is read only after GetCurCanSupCard has filled mWJinfo; reading it
                // earlier would give zero.
                mNonPersistenLogicMember.HeroCount = mNonPersistenLogicMember.mWJinfo.Count;
                mNonPersistenLogicMember.ItemcountEveryLine = 3;

                // Number of rows, rounded up. For example, 7 heroes gives (6)/3+1 = 3 rows. With 0
                // heroes, C# integer division gives (-1)/3 = 0, so the result is still 1 row.
                int mUIItemCount = (mNonPersistenLogicMember.HeroCount - 1) / mNonPersistenLogicMember.ItemcountEveryLine + 1;
                mNonPersistenLogicMember.mWrapObj = CommonUtils.GetGameObject(mUI2DBase, mScrollWrap);
                mNonPersistenLogicMember.wrap = mNonPersistenLogicMember.mWrapObj.GetComponent<UIWrapContent>();
                // Row indices run downward from 0 to minIndex, so 3 rows give minIndex -2 and
                // maxIndex 0. For a single row, -1+1 = 0 is not below zero, so minIndex becomes 1.
                mNonPersistenLogicMember.wrap.minIndex = -mUIItemCount + 1 < 0 ? -mUIItemCount + 1 : 1;
                mNonPersistenLogicMember.wrap.maxIndex = 0;
                mNonPersistenLogicMember.wrap.onInitializeItem = wrapCallBack;

                GameObject item = ResourceManager.LoadPrefabCareLocal(mCallCardSupplicationItem);
                // Only up to four row objects are created; the wrap list reuses them while
                // scrolling, and wrapCallBack refills each one with new data.
                int UIcount = mUIItemCount > 4 ? 4 : mUIItemCount;
                for (int k = 0; k < UIcount; k++)
                {
                    GameObject go = GameObject.Instantiate(item) as GameObject;
                    CommonUtils.AddChild(mNonPersistenLogicMember.mWrapObj, go);
                    for (int m = 0; m < mNonPersistenLogicMember.ItemcountEveryLine; m++)
                    {
                        // Each of the three slots in a row gets the same click handler; the
                        // handler tells slots apart through mItemRealIndex.
                        UIEventListener.Get(mUI2DBase.GetTransform(go.transform, m.ToString()).gameObject).onClick = WuJiangItemOnClick;
                    }
                }


                RegistNonPersistenEvent();
            }

            /// <summary>
            /// Builds the tip text showing how many guaranteed picks remain for the first two
            /// configured quality tiers. It needs the config list for the pool to have at least two
            /// entries.
            /// </summary>
            void GetCurCanGetTimes()
            {
                int mBDHave = 0;
                int mRDHave = 0;
                int mPurpleTimes = VipManager.GetSingleton().GetPrupleQiYuanTimes;
                int qiYuanCount = TeQuanKaPropertyMgr.GetSingleton().GetQiYuanCount();
                List<CallCardSupItem> mItem = new List<CallCardSupItem>();
                mItem = CardPoolCfgMgr.GetSingleton().GetSupPinzhiAndTimesByType(mNonPersistenLogicMember.CardPoolType);
               
                int mTimse1 = CardPoolCfgMgr.GetSingleton().GetCurPinZhiSupTimesByType(mNonPersistenLogicMember.CardPoolType, mItem[0].HeroPinZhi);
                int mTimes2 = CardPoolCfgMgr.GetSingleton().GetCurPinZhiSupTimesByType(mNonPersistenLogicMember.CardPoolType, mItem[1].HeroPinZhi);

                

                // Pool type 1 reads the BD used-count list, and every other type reads the RD
                // list. If a tier appears more than once, the last match in the list wins.
                if (mNonPersistenLogicMember.CardPoolType == 1) //百动抽卡池
                { 
                    for (int i = 0; i < PlayState.mainPlayer.Attribute.mBDSupCard.Count; i++)
                    {
                        if (PlayState.mainPlayer.Attribute.mBDSupCard[i].pinzhi == mItem[0].HeroPinZhi)
                        {
                            mBDHave = PlayState.mainPlayer.Attribute.mBDSupCard[i].count;
                        }
                        if (PlayState.mainPlayer.Attribute.mBDSupCard[i].pinzhi == mItem[1].HeroPinZhi)
                        {
                            mRDHave = PlayState.mainPlayer.Attribute.mBDSupCard[i].count;
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < PlayState.mainPlayer.Attribute.mRDSupCard.Count; i++)
                    {
                        if (PlayState.mainPlayer.Attribute.mRDSupCard[i].pinzhi == mItem[0].HeroPinZhi)
                        {
                            mBDHave = PlayState.mainPlayer.Attribute.mRDSupCard[i].count;
                        }
                        if (PlayState.mainPlayer.Attribute.mRDSupCard[i].pinzhi == mItem[1].HeroPinZhi)
                        {
                            mRDHave = PlayState.mainPlayer.Attribute.mRDSupCard[i].count;
                        }
                    }
                }

                // Each remaining count is the configured total minus the used count. For example,
                // a total of 3 with 1 used shows 2 in white.
                string mTips = string.Format(StrTable.getStr(100381, "Code.txt"), GetCurPinZhiStr((PinZhi)mItem[0].HeroPinZhi), GetColorNumByType(mTimse1 - mBDHave)
                    , GetCurPinZhiStr((PinZhi)mItem[1].HeroPinZhi), GetColorNumByType(mTimes2 - mRDHave));
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mCurTips).text = mTips;
            }

            /// <summary>
            /// Wraps the number in NGUI color markup: white when above zero, red when zero or
            /// negative. For example, 0 or -1 comes out red.
            /// </summary>
            string GetColorNumByType(int num)
            {
                if (num > 0)
                {
                    return string.Format("[ffffff]{0}[-]", num);
                }
                return string.Format("[ff0000]{0}[-]", num);
            }

           
            /// <summary>
            /// Called by the wrap list when a row comes into view. It does nothing unless the
            /// window is open, because after Close the per-opening state is null.
            /// </summary>
            void wrapCallBack(GameObject go, int wrapIndex, int realIndex)
            {
                if (mState == UIModulesState.open)
                {
                    for (int i = 0; i < mNonPersistenLogicMember.ItemcountEveryLine; i++)
                    {
                        // realIndex is zero or negative for these rows, so it is negated. With 7
                        // heroes, row realIndex -2 maps slots to indices 6, 7 and 8; only 6
                        // exists, so slots 7 and 8 are hidden.
                        int curint = -realIndex * mNonPersistenLogicMember.ItemcountEveryLine + i;
                        GameObject curgo = mUI2DBase.GetTransform(go.transform, i.ToString()).gameObject;

                        if (curint < mNonPersistenLogicMember.mWJinfo.Count)
                        {
                            curgo.SetActive(true);
                            mNonPersistenLogicMember.mItemRealIndex[curgo] = curint;
                            RefreshItem(curgo, mNonPersistenLogicMember.mWJinfo[curint]);
                        }
                        else
                        {
                            curgo.SetActive(false);
                        }
                    }
                }
            }
            //刷新每一项数据的方法
            void RefreshItem(GameObject go, WuJiangInfo info)
            {
                // The item info object only lives long enough to build the icon on the PinZhi
                // child and is handed back to the manager right after.
                AnyItemInfo aitemInfo = Singleton<AnyItemInfoManager>.GetSingleton().CreateAnyItemInfo();
                aitemInfo.FillData(RewardLibrary.AnyItemType.WuJiang, info.WuJiangCfg.uId.ToString(), -1);
                aitemInfo.mDefaultOnPressEnable = false;
                AnyItemUI aitemUI = new AnyItemUI(this, go.transform.FindChild("PinZhi").gameObject, aitemInfo);
                Singleton<AnyItemInfoManager>.GetSingleton().DeleteAnyItemInfo(aitemInfo);

                CommonUtils.GetComponent<UILabel>(go, mHeroLevel).text = info.Stars.ToString();

                // The star-up config gives the card cost for the hero's current star level within
                // its quality tier, and the max star for that tier decides which branch runs.
                HeroStarUpCfg cfg = HeroStarCfgMgr.GetSingleton().GetHeroStarUpCfg((int)info.WuJiangCfg.mPinZhi, info.Stars);
                int maxStar = HeroStarCfgMgr.GetSingleton().GetMaxStarByPinZhi((int)info.WuJiangCfg.mPinZhi);
                NGUIParticle mcomponet = CommonUtils.GetComponent<NGUIParticle>(go, mParticle_jindutiao);
                if (info.Stars < maxStar)
                {
                    // Once enough cards are held to star up, the particle effect is attached and
                    // the bar uses the first sprite. Otherwise any effect is removed and the
                    // second sprite is used.
                    if (info.WuJiangCardNum >= cfg.hCardConsume)
                    {

                        mcomponet.HandleCreate(null);
                        mcomponet.mInstance.transform.localPosition = new UnityEngine.Vector3(-5, -36, 1000);
                        mcomponet.mInstance.transform.localScale = new UnityEngine.Vector3(190, 91, 1);

                        CommonUtils.GetComponent<UISprite>(go, mjindutiao).spriteName = "TY_jindutiao01";
                    }
                    else
                    {
                        mcomponet.HandleDelete();
                        CommonUtils.GetComponent<UISprite>(go, mjindutiao).spriteName = "TY_jindutiao02";
                    }
                    // The bar fill is held cards divided by cost, capped at 1. For example, 30 of
                    // 50 gives 0.6, and 80 of 50 gives 1 while the label still reads 80/50.
                    CommonUtils.GetComponent<UISlider>(go, mdikuang).value = ((float)info.WuJiangCardNum / (float)cfg.hCardConsume) > 1 ? 1 : ((float)info.WuJiangCardNum / (float)cfg.hCardConsume);
                    CommonUtils.GetComponent<UILabel>(go, mCardNum).text = string.Format("{0}/{1}", info.WuJiangCardNum, cfg.hCardConsume);
                }
                else
                {
                    // At max stars the bar is always full and effect-highlighted, and the label
                    // shows a fixed table string instead of a count.
                    mcomponet.HandleCreate(null);
                    mcomponet.mInstance.transform.localPosition = new UnityEngine.Vector3(-5, -36, 1000);
                    mcomponet.mInstance.transform.localScale = new UnityEngine.Vector3(190, 91, 1);

                    CommonUtils.GetComponent<UISprite>(go, mjindutiao).spriteName = "TY_jindutiao01";

                    CommonUtils.GetComponent<UILabel>(go, mCardNum).text = StrTable.getStr(100382, "Code.txt");
                    CommonUtils.GetComponent<UISlider>(go, mdikuang).value = 1;
                }

                // Marks purple heroes whose id is in the player's mRDBeforeVipQiYuanID list,
                // whatever the pool type. The early return keeps the marker visible, and every
                // other case hides it.
                for (int i = 0; i < PlayState.mainPlayer.Attribute.mRDBeforeVipQiYuanID.Count; i++)
                {
                    if (PlayState.mainPlayer.Attribute.mRDBeforeVipQiYuanID[i] == (int)info.WuJiangCfg.uId && info.WuJiangCfg.mPinZhi == PinZhi.Purple)
                    {
                        go.transform.FindChild("IsQiYuan").gameObject.SetActive(true);
                        return;
                    }
                }
                go.transform.FindChild("IsQiYuan").gameObject.SetActive(false);

                
            }
            /// <summary>
            /// Clicks on slots with no entry in mItemRealIndex are ignored.
            /// </summary>
            void WuJiangItemOnClick(GameObject go)
            {
                int realIndex = 0;
                if (mNonPersistenLogicMember.mItemRealIndex.TryGetValue(go, out realIndex))
                {
                    WuJiangInfo mInfoItem = mNonPersistenLogicMember.mWJinfo[realIndex];
                    int mHaveNum = 0;
                    // Unlike GetCurCanGetTimes, this uses the clicked hero's own quality and takes
                    // the first matching used-count entry.
                    int mSupNum = CardPoolCfgMgr.GetSingleton().GetCurPinZhiSupTimesByType(mNonPersistenLogicMember.CardPoolType, (int)mInfoItem.WuJiangCfg.mPinZhi);

                    if (mNonPersistenLogicMember.CardPoolType == 1) //百动抽卡池
                    { 
                        for (int i = 0; i < PlayState.mainPlayer.Attribute.mBDSupCard.Count; i++)
                        {
                            if (PlayState.mainPlayer.Attribute.mBDSupCard[i].pinzhi == (int)mInfoItem.WuJiangCfg.mPinZhi)
                            {
                                mHaveNum = PlayState.mainPlayer.Attribute.mBDSupCard[i].count;
                                break;
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < PlayState.mainPlayer.Attribute.mRDSupCard.Count; i++)
                        {
                            if (PlayState.mainPlayer.Attribute.mRDSupCard[i].pinzhi == (int)mInfoItem.WuJiangCfg.mPinZhi)
                            {
                                mHaveNum = PlayState.mainPlayer.Attribute.mRDSupCard[i].count;
                                break;
                            }
                        }
                    }

                    // When the used count already reaches the configured total for this quality, a
                    // short prompt names the tier and no pick is sent.
                    if (mHaveNum >= mSupNum)
                    {
                        Event shortPrompt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                        shortPrompt.AddParam("MSG", string.Format(StrTable.getStr(100383, "Code.txt"), GetCurPinZhiStr(mInfoItem.WuJiangCfg.mPinZhi)));
                        Singleton<EventManager>.GetSingleton().PostEvent(shortPrompt);
                        return;
                    }

                    // Purple heroes in mRDBeforeVipQiYuanID are refused with a prompt. This is the
                    // same list that RefreshItem uses for the IsQiYuan marker.
                    if (mInfoItem.WuJiangCfg.mPinZhi == PinZhi.Purple)
                    {
                        for (int i = 0; i < PlayState.mainPlayer.Attribute.mRDBeforeVipQiYuanID.Count; i++)
                        {
                            if (PlayState.mainPlayer.Attribute.mRDBeforeVipQiYuanID[i] == (int)mInfoItem.WuJiangCfg.uId)
                            {
                                Event shortPrompt1 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                                shortPrompt1.AddParam("MSG", StrTable.getStr(100384, "Code.txt"));
                                Singleton<EventManager>.GetSingleton().PostEvent(shortPrompt1);
                                return;
                            }
                        }
                    }
                    
                    // The pick goes out as an event carrying the hero id and pool type. The event
                    // is posted before Close, while the per-opening state still exists.
                    Event eve = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_CARDPOOLSUPSUCCESS);
                    eve.AddParam("heroid", mInfoItem.WuJiangCfg.uId);
                    eve.AddParam("type", mNonPersistenLogicMember.CardPoolType);
                    Singleton<EventManager>.GetSingleton().PostEvent(eve);

                    Close();
                }
            }

            /// <summary>
            /// Maps a quality tier to its localized name from the string table; None and any
            /// unlisted value give an empty string.
            /// </summary>
            string GetCurPinZhiStr(PinZhi pinzhi)
            {
                switch (pinzhi)
                {
                    case NetProto.PinZhi.Green:

                        return StrTable.getStr(100385, "Code.txt");

                    case NetProto.PinZhi.Blue:

                        return StrTable.getStr(100386, "Code.txt");

                    case NetProto.PinZhi.Purple:

                        return StrTable.getStr(100387, "Code.txt");

                    case NetProto.PinZhi.Golden:

                        return StrTable.getStr(100388, "Code.txt");

                    case NetProto.PinZhi.None:
                    default:
                        return "";
                }
            }

            /// <summary>
            /// Rebuilds mWJinfo from the player's heroes, keeping those whose quality matches an
            /// entry of the pool's config. A hero is added once per matching entry, so a tier
            /// listed twice would list its heroes twice.
            /// </summary>
            void GetCurCanSupCard()
            {
                List<CallCardSupItem> mItem = CardPoolCfgMgr.GetSingleton().GetSupPinzhiAndTimesByType(mNonPersistenLogicMember.CardPoolType);

                mNonPersistenLogicMember.mWJinfo.Clear();
                for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.WuJiangData.Count; i++)
                {
                    WuJiangInfo mInfo = PlayState.mainPlayer.mCompleteMember.WuJiangData[i];
                    for (int j = 0; j < mItem.Count; j++)
                    {
                        if (mItem[j].HeroPinZhi == (int)mInfo.WuJiangCfg.mPinZhi)
                        {
                            mNonPersistenLogicMember.mWJinfo.Add(mInfo);
                        }
                    }
                }
                // Sorts by quality, highest first, then by card count, most first. For example, a
                // golden hero comes before any purple one, and purple heroes holding 40 and 10
                // cards come in that order.
                mNonPersistenLogicMember.mWJinfo.Sort(
                    (a, b) => {
                        return a.WuJiangCfg.mPinZhi > b.WuJiangCfg.mPinZhi ? -1 : a.WuJiangCfg.mPinZhi < b.WuJiangCfg.mPinZhi ? 1 : b.WuJiangCardNum - a.WuJiangCardNum;
                    });
            }

            /// <summary>
            /// Does nothing unless the window is open. It unregisters events before dropping the
            /// per-opening state, then hides and destroys the UI.
            /// </summary>
            public override void Close()
            {
                if (mState == UIModulesState.open)
                {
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
            /// Receives events for the receiver created in Init; it handles none and returns false
            /// for all of them.
            /// </summary>
            bool OnEvent(Event evt)
            {
                return false;
            }

            public override void Update(float deltaTime)
            {
            }

            /// <summary>
            /// Close-button handler bound in Open through the button delay manager.
            /// </summary>
            void CloseOnclick(GameObject go)
            {
                Close();
            }
    }

}
