/*
 * Queues feature-unlock notices in a static list and shows them one at a time in a popup. Items
 * arrive through AddOpenTiShiUI, which OnEvent calls when an EN_GONGNENGUNLOCK_CHECK event reports
 * a level or stage change. OnEvent and Update then call Open, which shows the head of the list
 * while mEnableShow is true. Closing the popup removes that head item and opens the next one until
 * the list is empty. The EN_GONGLUEZUSHENGJIUIOPENED and EN_GONGLUEZUSHENGJIUICLOSED events switch
 * mEnableShow off and on, so notices wait in the list meanwhile.
 */
using System;
using System.Collections.Generic;

namespace PridaTec
{
    public class GongNengOpenTiShiUISystem
    {
        /// <summary>
        /// Registers the three event names that OnEvent handles; UnInit unregisters the same three
        /// names before dropping the receiver.
        /// </summary>
        public void Init()
        {
            mEventReciver = new EventReceiver(OnEvent);
            mEventReciver.RegisterEvent(EEventName.EN_GONGNENGUNLOCK_CHECK);
            mEventReciver.RegisterEvent(EEventName.EN_GONGLUEZUSHENGJIUIOPENED);
            mEventReciver.RegisterEvent(EEventName.EN_GONGLUEZUSHENGJIUICLOSED);

            mState = UIModulesState.init;
        }

        public void UnInit()
        {
            mEventReciver.UnregisterEvent(EEventName.EN_GONGNENGUNLOCK_CHECK);
            mEventReciver.UnregisterEvent(EEventName.EN_GONGLUEZUSHENGJIUIOPENED);
            mEventReciver.UnregisterEvent(EEventName.EN_GONGLUEZUSHENGJIUICLOSED);
            mEventReciver = null;

            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// Shows the oldest queued item without removing it, because Close does the removal.
        /// Returns false when the popup is already open or the queue is empty, so repeated calls
        /// from Update and OnEvent do nothing until the popup is closed.
        /// </summary>
        public bool Open()
        {
            if (UIModulesState.open == mState)
                return false;

            if (mGongNengOpenTiShiItems.Count == 0)
                return false;

            mCurGongNengOpenTiShiItem = mGongNengOpenTiShiItems[0];
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mGongNengOpenTiShiUIName, UI2DBase.DepthLevel.Level_10000,
                UI2DBase.IntractiveWhitSceneType.Default);

            // Both the close button and the confirm button route to OnCloseClick, so either one
            // advances to the next queued item.
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mCloseButton).gameObject).onClick += OnCloseClick;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mQueDing).gameObject).onClick += OnCloseClick;

            UISprite iconSprite = mUI2DBase.GameObject.transform.FindChild(mGongNengIcon).GetComponent<UISprite>();

            // Common items show an icon and the item text under the Common node. BackUpSlotUnlock
            // items show only the notice text under their own node. Any other type shows the popup
            // without activating either node here.
            if (mCurGongNengOpenTiShiItem.Type == TiShiType.Common)
            {
                mUI2DBase.GameObject.transform.FindChild(mCommonNode).gameObject.SetActive(true);

                // An empty atlas name clears the sprite instead of looking up an icon.
                if (mCurGongNengOpenTiShiItem.GongNengAtlasName != "")
                {
                    CommonUtils.SetIcon(iconSprite, mCurGongNengOpenTiShiItem.GongNengAtlasName, mCurGongNengOpenTiShiItem.GongNengSpriteName);
                    iconSprite.MakePixelPerfect();
                }
                else
                {
                    iconSprite.atlas = null;
                    iconSprite.spriteName = "";
                }

                CommonUtils.SetLabel(mUI2DBase.GameObject, mGongNengName, mCurGongNengOpenTiShiItem.StrInfo);
            }
            else if (mCurGongNengOpenTiShiItem.Type == TiShiType.BackUpSlotUnlock)
            {
                mUI2DBase.GameObject.transform.FindChild(mBackUpSlotUnLockNode).gameObject.SetActive(true);

                CommonUtils.SetLabel(mUI2DBase.GameObject, mGongNengNotice, mCurGongNengOpenTiShiItem.StrInfo);
            }
            mUI2DBase.Show("");

            mState = UIModulesState.open;
            return true;
        }

        /// <summary>
        /// Removes the item that Open displayed, even when the popup is not open. Unless realClose
        /// emptied the whole queue, it then opens the next item at once, and this reopen ignores
        /// mEnableShow. Open sets mCurGongNengOpenTiShiItem to the head again, so each Close
        /// advances the queue by one.
        /// </summary>
        public void Close(bool realClose = false)
        {
            if (mState == UIModulesState.open)
            {
                mUI2DBase.Hide();

                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;

                mState = UIModulesState.close;
            }
            mGongNengOpenTiShiItems.Remove(mCurGongNengOpenTiShiItem);
            if (realClose)
            {
                mGongNengOpenTiShiItems.Clear();
            }
            if (mGongNengOpenTiShiItems.Count > 0)
            {
                Open();
            }
        }
        void OnCloseClick(UnityEngine.GameObject go)
        {
            Close(false);
        }

        /// <summary>
        /// Returns true only for EN_GONGNENGUNLOCK_CHECK. The two visibility events only flip
        /// mEnableShow and return false.
        /// </summary>
        public bool OnEvent(Event evt)
        {
            if (evt.GetName() == EEventName.EN_GONGLUEZUSHENGJIUIOPENED)
            {
                mEnableShow = false;
            }
            else if (evt.GetName() == EEventName.EN_GONGLUEZUSHENGJIUICLOSED)
            {
                mEnableShow = true;
            }
            else if (evt.GetName() == EEventName.EN_GONGNENGUNLOCK_CHECK)
            {
                string type = (string)evt.GetParam("Type");

                if (type == "MainPlayerLevel")
                {
                    // Pre and Cur are unboxed with (uint), which throws InvalidCastException
                    // unless the sender boxed uint values.
                    uint preLevel = (uint)evt.GetParam("Pre");
                    uint curLevel = (uint)evt.GetParam("Cur");

                    // Only the exact new level is compared with each threshold. One event can
                    // queue several notices when thresholds coincide, and a jump from level 4 to 6
                    // queues nothing for a threshold of 5.
                    if (curLevel > preLevel)
                    {
                        if (curLevel == Singleton<ChatConfig>.GetSingleton().level)
                        {
                            AddOpenTiShiUI("ZhuJieMianTuBiao", "ZJM_liaotian", StrTable.getStr(101302));
                        }
                        if (curLevel == (uint)1)
                        {
                            AddOpenTiShiUI("ZhuJieMianTuBiao", "shangdian", StrTable.getStr(101303));
                        }
                        if (curLevel == Singleton<GlobalSetup>.GetSingleton().mShenMiModuleLevelLimit)
                        {
                            AddOpenTiShiUI("ZhuJieMianTuBiao", "duihuan", StrTable.getStr(101304));
                        }
                        if (curLevel == Singleton<DrawBaoXiangProperty>.GetSingleton().mLevelRequire)
                        {
                            AddOpenTiShiUI("ZhuJieMianTuBiao", "ZJM_jiuguan", StrTable.getStr(101305));
                        }
                    }
                }
                else if (type == "MainFBNormalID")
                {
                    uint preGuanKa = (uint)evt.GetParam("Pre");
                    uint curGuanKa = (uint)evt.GetParam("Cur");

                    // preGuanKa != 0 keeps a change that starts from stage 0 from queuing the
                    // notice. The stage must also rise and land exactly on
                    // mEmBattleBackupSlotGuanKaLimit.
                    if (curGuanKa > preGuanKa && preGuanKa != 0 &&
                        curGuanKa == Singleton<GlobalSetup>.GetSingleton().mEmBattleBackupSlotGuanKaLimit)
                    {
                        AddOpenTiShiUI("", "", StrTable.getStr(101306), TiShiType.BackUpSlotUnlock);
                    }
                }
                // Open is attempted after every unlock check even when nothing new was queued; it
                // returns false on an empty queue.
                if (mEnableShow)
                {
                    Open();
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Both the method and the list it appends to are static, so any code can queue items and
        /// every instance shares them. Display waits for the next Open.
        /// </summary>
        static public void AddOpenTiShiUI(string atlasName, string spriteName, string info, TiShiType type = TiShiType.Common)
        {
            mGongNengOpenTiShiItems.Add(new GongNengOpenTiShiItem(atlasName, spriteName, info, type));
        }

        /// <summary>
        /// While shows are allowed, accumulates deltaTime and calls Open once the total reaches 0.2
        /// s, then starts again from zero. At 0.1 s per frame, two frames bring the total to 0.2
        /// and the third frame calls Open.
        /// </summary>
        public void Update(float deltaTime)
        {
            if (mEnableShow)
            {
                if (mInterval < 0.2f)
                {
                    mInterval += deltaTime;
                    return;
                }
                mInterval = 0;
                Open();
            }
        }

        public UIModulesState mState = UIModulesState.init;

        EventReceiver mEventReciver = null;

        public UI2DBase mUI2DBase = null;

        const string mGongNengOpenTiShiUIName = "GongNengOpenTiShi";
        const string mCloseButton = "Close";
        const string mQueDing = "QueDing";
        const string mCommonNode = "Common";
        const string mBackUpSlotUnLockNode = "BackUpSlotUnLock";
        const string mGongNengIcon = "Common/GongNengIcon";
        const string mGongNengName = "Common/GongNengName";
        const string mGongNengNotice = "GongNengNoticeDiBan/GongNengNotice";

        /// <summary>
        /// Pending notices, oldest first; index 0 is what Open shows and Close removes.
        /// </summary>
        static List<GongNengOpenTiShiItem> mGongNengOpenTiShiItems = new List<GongNengOpenTiShiItem>();

        /// <summary>
        /// Blocks the Open calls from OnEvent and Update, but not the one inside Close.
        /// </summary>
        bool mEnableShow = true;
        float mInterval = 0.0f;
        GongNengOpenTiShiItem mCurGongNengOpenTiShiItem;
    }
}
