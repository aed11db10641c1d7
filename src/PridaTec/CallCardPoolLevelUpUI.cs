/*
 * Shows the pool level-up popup for pool 1. Open takes the new level, creates the view, plays a
 * sound, loads the hero-entry prefab and binds both close controls. RefreshUI then fills the table
 * with one entry for each hero unlocked at that level, sets the level labels and a tip about the
 * next unlocking level. SendMssege appends those hero ids to the static NewCardList and tells
 * CallCradUI whether to show its hint. Close destroys the view and hands control to
 * OpenGamePlayUI.Handle.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PridaTec
{
    /// <summary>
    /// 奖池等级升级时有新武将解锁
    /// </summary>
    public class CallCardPoolLevelUpUI : BaseUI
    {
        /// <summary>
        /// Shared by all instances; SendMssege appends this level's unlocked hero ids on each Open.
        /// </summary>
        public static List<int> NewCardList =new List<int>();
        private string mUIname = "CallCardPoolLevelUpUI";

        /// <summary>
        /// Names of child objects looked up inside the view.
        /// </summary>
        private string mKillEvent = "KillEvent";
        private string mLockLabel = "LockLabel";
        private string mLockTable = "LockTable";
        private string mTips = "Tips";
        private string mButton = "Button";
        private string mLevelLast = "LevelLast";
        private string mLevelNow = "LevelNow";
        private string mParticls = "Particles";
        private string mCardList = "Cardlist";
        private string mNoNewHero = "NoNewHero";
        /// <summary>
        /// Prefab template loaded in Open; RefreshUI instantiates one copy per unlocked hero.
        /// </summary>
        private GameObject Cardlist;

        private NonPersistenLogicMember mNonPersistenLogicMember;
        private PersistenLogicMember mPersistenLogicMember;
        private EventReceiver mEventReceiver;

        //临时事件
        private void RegistNonPersistenEvent()
        {
           
        }

        private void UnRegistNonPersistenEvent()
        {
           
        }

        //永久事件
        private void RegistPersistenEvent()
        {
        }

        private void UnRegistPersistenEvent()
        {
        }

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

        public void Open(int levelnow)
        {
            if (mState == UIModulesState.open)
            {
                return;
            }

            mNonPersistenLogicMember = new NonPersistenLogicMember();

            
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIname, UI2DBase.DepthLevel.Level_1900, UI2DBase.IntractiveWhitSceneType.Default);
            mUI2DBase.Show("");

            mState = UIModulesState.open;
            Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_070", UISoundManager.UISoundType._force);

            mNonPersistenLogicMember.levelnow = levelnow;
            Cardlist = ResourceControl.ResourceManager.LoadPrefabCareLocal(mCardList);

            // The KillEvent area and the Button both close the popup through CloseOnClick.
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mKillEvent).gameObject, (int)UIButtonOperationType.Close, new UIEventListener.VoidDelegate[] { CloseOnClick });
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mButton).gameObject, (int)UIButtonOperationType.Close, new UIEventListener.VoidDelegate[] { CloseOnClick });


            // RefreshUI and SendMssege both read levelnow, so it must be stored first, as above.
            RefreshUI();
            SendMssege();
            RegistNonPersistenEvent();

        }


        /// <summary>
        /// 记录新解锁武将并刷新提示
        /// </summary>
        private void SendMssege()
        {
            bool needshow = false;
            // needshow becomes true only when pool 1 at this level unlocks at least one hero; a
            // missing config leaves it false.
            CardPoolCfg item = Singleton<CardPoolCfgMgr>.GetSingleton().GetCardPoolCfg(1, mNonPersistenLogicMember.levelnow);
            if (item != null)
            {
                if (item.LockHeroCfg.Count > 0)
                {
                    for (int i = 0; i < item.LockHeroCfg.Count; i++)
                    {
                        NewCardList.Add(item.LockHeroCfg[i]);
                    }
                    needshow = true;
                }
                else
                {
                    needshow = false;
                }
            }

            item = Singleton<CardPoolCfgMgr>.GetSingleton().GetCardPoolCfg(2, mNonPersistenLogicMember.levelnow);
            if (item != null)
            {
                int count = item.LockHeroCfg.Count;
            }

            // Tells CallCradUI whether to show its hint, based only on the pool 1 result.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<CallCradUI>().ShowTiShiMoon(needshow);
        }


        private void RefreshUI()
        {
            // Entries are added as children of the LockTable's object, one per hero id in pool 1's
            // unlock list for this level.
            GameObject Root = CommonUtils.GetComponent<UITable>(mUI2DBase, mLockTable).gameObject;
            List<int> uList = new List<int>();

            uList = Singleton<CardPoolCfgMgr>.GetSingleton().GetCardPoolCfg(1, mNonPersistenLogicMember.levelnow).LockHeroCfg;
            
            if (uList.Count > 0)
            {
                for (int i = 0; i < uList.Count; i++)
                {
                    WuJiangPropertyCfg item = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)uList[i]);
                    GameObject go = GameObject.Instantiate(Cardlist) as GameObject;
                    Refreshitem(go, item);
                    CommonUtils.AddChild(Root, go);
                }

               // With heroes, the lock label shows and the NoNewHero sprite hides; with none, the
               // reverse.
               CommonUtils.GetComponent<UILabel>(mUI2DBase, mLockLabel).gameObject.SetActive(true);
               CommonUtils.GetComponent<UISprite>(mUI2DBase, mNoNewHero).gameObject.SetActive(false);
            }
            else
            {
               CommonUtils.GetComponent<UILabel>(mUI2DBase, mLockLabel).gameObject.SetActive(false);
               CommonUtils.GetComponent<UISprite>(mUI2DBase, mNoNewHero).gameObject.SetActive(true);
            }
            // The previous level is taken to be levelnow - 1; for example, levelnow 5 gives "Lv.
            // 4" and "Lv. 5".
            string laststr = string.Format("Lv. {0}", mNonPersistenLogicMember.levelnow - 1);
            string nowstr = string.Format("Lv. {0}", mNonPersistenLogicMember.levelnow);
           CommonUtils.GetComponent<UILabel>(mUI2DBase, mLevelLast).text = laststr;
           CommonUtils.GetComponent<UILabel>(mUI2DBase, mLevelNow).text = nowstr;

            // next is the first later level that unlocks heroes, or 0. With level 3, max 10 and
            // the first unlock at 5, the tip is formatted with 5. When next is 0, the tip text is
            // set only if this is the max level; otherwise it is left as it was.
            int next = GteNextLock(mNonPersistenLogicMember.levelnow);
            if (next != 0)
            {
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mTips).text = string.Format(StrTable.getStr(100379u, "Code.txt"), next); //"再提升{0}级可以招募新武将";
            }
            else
            {
                if (mNonPersistenLogicMember.levelnow == Singleton<CardPoolCfgMgr>.GetSingleton().GetMaxLevel(1))
                {
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, mTips).text = StrTable.getStr(100380u, "Code.txt");
                }

            }
        }


        /// <summary>
        /// Builds a quality-framed big-head icon for one hero on the given object, with the default
        /// press handling turned off.
        /// </summary>
        private void Refreshitem(GameObject go ,WuJiangPropertyCfg cfg)
        {
            AnyItemInfo info = new AnyItemInfo();
            info.mDefaultOnPressEnable = false;
            info.mPinZhi = cfg.mPinZhi;
            info.Icon[0] = cfg.uBigHeadAtalsName;
            info.Icon[1] = cfg.uBigHeadSpriteName;
            AnyItemUI itemLogicData = new AnyItemUI(this, go, info);
        }

        /// <summary>
        /// Scans pool 1's levels from level + 1 up to the max and returns the first that unlocks
        /// any hero. If there is none, or level is already at or above the max, the loop finds
        /// nothing and it returns 0.
        /// </summary>
        public int GteNextLock(int level)
        {
            int maxlevel = Singleton<CardPoolCfgMgr>.GetSingleton().GetMaxLevel(1);

            int nextlock = 0;
            for (int i = level + 1; i <= maxlevel; i++)
            {
                if (Singleton<CardPoolCfgMgr>.GetSingleton().GetCardPoolCfg(1, i).LockHeroCfg.Count > 0)
                {
                    nextlock = i;
                    break;
                }

            }
            return nextlock;
        }

        void CloseOnClick(GameObject go)
        {
            Close();
        }

        /// <summary>
        /// Only acts when open. After the view is destroyed, OpenGamePlayUI.Handle is called, so
        /// closing the popup always continues into that module.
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
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<OpenGamePlayUI>().Handle();
            }
        }

        /// <summary>
        /// Returns false for every event; no events are registered for this view.
        /// </summary>
        private bool OnEvent(Event evt)
        {


            return false;
        }

        public override void Update(float deltaTime)
        {

        }


        /// <summary>
        /// Holds the level passed to Open for one showing; its Destory has nothing to release.
        /// </summary>
        class NonPersistenLogicMember
        {
            public int levelnow;

            public void Destory()
            {

            }
        }


        class PersistenLogicMember
        {

        }
    }
}
