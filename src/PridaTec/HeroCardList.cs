/*
 * Builds a scrolling list of hero cards grouped by card-pool level. The player's current pool
 * level comes first, and each higher level follows as a locked group. Each group has a header and
 * a backing panel whose height grows with its card count. Open(type) creates the 2D UI, loads the
 * header, backing and card prefabs, reads the player's pool level once and calls Refresh, which
 * branches on the stored type (1 or 2) to choose where the hero id lists come from. Refreshitem
 * fills each card and records it against its hero config so that CheckHero can open the detail
 * panel on click. Close clears the shared CallCardPoolLevelUpUI.NewCardList, which drives the New
 * markers, and destroys the UI.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


namespace PridaTec
{
    public class HeroCardList : BaseUI
    {
        string UIname = "HeroCardList";
        /// <summary>
        /// The first two names are child paths looked up under the created UI; the other four are
        /// prefab names loaded through ResourceManager in Open.
        /// </summary>
        private string mCloseButton = "CloseButton";
        private string mTable = "Scroll/Table";
        private string mCardList = "Cardlist";
        private string mCallCardDiBan = "CallCardDiBan";
        private string mCallCardTishi = "CallCardTishi";
        private string mCallCardunLock = "CallCardunLock";
        /// <summary>
        /// Prefab templates loaded in Open. Refresh instantiates a copy of them for every card,
        /// backing panel and header, and only those copies are parented into the table.
        /// </summary>
        private GameObject Cardlist;
        private GameObject CallcardunLock;
        private GameObject Callcarddiban;
        private GameObject callcardtishi;

        /// <summary>
        /// The player's card-pool level, read once in Open. Refresh treats it as the current pool
        /// and lists only higher levels as locked, so a level change while the list is open shows
        /// only after it is reopened.
        /// </summary>
        private int Level;
        /// <summary>
        /// State for a single opening, created in Open and dropped in Close. type selects the
        /// Refresh branch, and mHeroInfo maps each card instance to its hero config for CheckHero.
        /// </summary>
        private class NonPersistenLogicMember
        {
            public int type;           
            public Dictionary<int, int[]> lockHeroCfg = new Dictionary<int, int[]>();
            public Dictionary<GameObject, WuJiangPropertyCfg> mHeroInfo = new Dictionary<GameObject, WuJiangPropertyCfg>();
            public void Destory()
            {
            }
        }

        private NonPersistenLogicMember mNonPersistenLogicMember;

        private class PersistenLogicMember
        {
        }

        private PersistenLogicMember mPersistenLogicMember;

        private EventReceiver mEventReceiver;

        private void RegistNonPersistenEvent()
        {
        }

        private void UnRegistNonPersistenEvent()
        {

        }

        private void RegistPersistenEvent()
        {

        }

        private void UnRegistPersistenEvent()
        {

        }

        /// <summary>
        /// Sets up only the persistent part; the UI itself is created later, in Open.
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
        /// type must be 1 or 2 for any cards to appear; other values leave the table empty. A
        /// second call while already open returns at once without refreshing, so the first call's
        /// type stays in effect.
        /// </summary>
        public void Open(int type)
        {
            if (mState == UIModulesState.open)
            {
                return;
            }
            mNonPersistenLogicMember = new NonPersistenLogicMember();

            mUI2DBase = UIManager.GetSingleton().Create2DUI(UIname, UI2DBase.DepthLevel.Level_10000000, UI2DBase.IntractiveWhitSceneType.Default);

            mUI2DBase.Show("");

            mState = UIModulesState.open;

            RegistNonPersistenEvent();
            
            UIButtonDelayMgr.GetSingleton().Bind(this, CommonUtils.GetComponent<UISprite>(mUI2DBase, mCloseButton).gameObject, 9, new UIEventListener.VoidDelegate[] { CloseOnclick }, null, null, false);

            Cardlist = ResourceControl.ResourceManager.LoadPrefabCareLocal(mCardList);
            Callcarddiban = ResourceControl.ResourceManager.LoadPrefabCareLocal(mCallCardDiBan);
            callcardtishi = ResourceControl.ResourceManager.LoadPrefabCareLocal(mCallCardTishi);
            CallcardunLock = ResourceControl.ResourceManager.LoadPrefabCareLocal(mCallCardunLock);
            // Level and type must both be stored before Refresh, which reads them.
            Level = PlayState.mainPlayer.Attribute.mBDPoolLevel;
            mNonPersistenLogicMember.type = type;
            Refresh();
        }



        private void Refresh()
        {

            // Every header and backing panel becomes a child of this scroll table, in the order it
            // is added.
            GameObject go3 = CommonUtils.GetComponent<UITable>(mUI2DBase, mTable).gameObject;

            // Type 1: the current level's list comes from CardLockNow and is sorted. Each higher
            // level up to GetMaxLevel(1) gets its own locked group from that pool's LockHeroCfg.
            if (mNonPersistenLogicMember.type == 1)
            {
                List<int> LockHeroCfglist = new List<int>();
                int max = CardPoolCfgMgr.GetSingleton().GetMaxLevel(1);
              
                LockHeroCfglist = CardPoolCfgMgr.GetSingleton().CardLockNow(mNonPersistenLogicMember.type, Level);
                // Sorts by descending mPinZhi, so higher quality comes first. Ties return 0, and
                // List.Sort is not stable, so equal-quality cards may change order. Only this
                // first list is sorted; the higher-level lists keep their config order.
                LockHeroCfglist.Sort(delegate (int a, int b)
                {
                    int aa = (int)WuJiangPropertyCfgMgr.GetSingleton().GetPropertyCfg((uint)a).mPinZhi;
                    int bb = (int)WuJiangPropertyCfgMgr.GetSingleton().GetPropertyCfg((uint)b).mPinZhi;
                    if (aa > bb)
                    {
                        return -1;
                    }
                    else if(aa < bb)
                    {
                        return 1;
                    }
                    else
                    {
                        return 0;
                    }                  
                });
                
                // If Level is above max, the loop does not run and the table stays empty. For
                // example, Level 3 with max 5 gives the current group, then locked groups for 4
                // and 5.
                for (int pool = Level; pool <= max; pool++)
                {
                    if (pool == Level)
                    {
                        // Current level: the hint header is added before its backing panel, so it
                        // comes first in the table.
                        GameObject gotishi = UnityEngine.Object.Instantiate(callcardtishi) as GameObject;
                        GameObject godiban = UnityEngine.Object.Instantiate(Callcarddiban) as GameObject;
                        GameObject go4 = godiban.GetComponentInChildren<UITable>().gameObject;
                        ChangeHight(godiban, LockHeroCfglist);
                        CommonUtils.AddChild(go3, gotishi);
                        for (int i = 0; i < LockHeroCfglist.Count; i++)
                        {
                            WuJiangPropertyCfg cfg = WuJiangPropertyCfgMgr.GetSingleton().GetPropertyCfg((uint)LockHeroCfglist[i]);
                            GameObject goic = UnityEngine.Object.Instantiate(Cardlist) as GameObject;
                            Refreshitem(goic, cfg);
                            CommonUtils.AddChild(go4, goic);
                        }
                        CommonUtils.AddChild(go3, godiban);
                    }
                    else
                    {
                        // LockHeroCfglist is replaced by this pool's own list, so the sorted
                        // current list is used only on the first pass.
                        LockHeroCfglist = CardPoolCfgMgr.GetSingleton().GetCardPoolCfg(1, pool).LockHeroCfg;
                        GameObject gosuo = UnityEngine.Object.Instantiate(CallcardunLock) as GameObject;
                        GameObject godiban = UnityEngine.Object.Instantiate(Callcarddiban) as GameObject;
                        GameObject go4 = godiban.GetComponentInChildren<UITable>().gameObject;
                        ChangeHight(godiban, LockHeroCfglist);
                        // The header label's prefab text acts as a format string, with the pool
                        // level as its only argument.
                        var sulabel = gosuo.GetComponent<UILabel>();
                        sulabel.text = string.Format(sulabel.text, pool);
                        CommonUtils.AddChild(go3, gosuo);
                        for (int i = 0; i < LockHeroCfglist.Count; i++)
                        {
                            WuJiangPropertyCfg cfg = WuJiangPropertyCfgMgr.GetSingleton().GetPropertyCfg((uint)LockHeroCfglist[i]);
                            GameObject goic = UnityEngine.Object.Instantiate(Cardlist) as GameObject;
                            Refreshitem(goic, cfg);
                            CommonUtils.AddChild(go4, goic);
                        }
                        CommonUtils.AddChild(go3, godiban);
                    }
                }
            }
            else if (mNonPersistenLogicMember.type == 2)
            {
                // Type 2: the current group comes from GettypetwoLock(Level). Each pool config
                // from typetwo() whose CardPoolGrade is above Level then adds a locked group, in
                // the order typetwo returns them; pools at or below Level are skipped.
                List<CardPoolCfg> CardPoolCfglist = new List<CardPoolCfg>();
                List<int> LockHeroCfglist = new List<int>();
                LockHeroCfglist = CardPoolCfgMgr.GetSingleton().GettypetwoLock(Level);
                CardPoolCfglist = CardPoolCfgMgr.GetSingleton().typetwo();

                GameObject gotishi = UnityEngine.Object.Instantiate(callcardtishi) as GameObject;
                GameObject godiban = UnityEngine.Object.Instantiate(Callcarddiban) as GameObject;
                GameObject go4 = godiban.GetComponentInChildren<UITable>().gameObject;
                ChangeHight(godiban, LockHeroCfglist);
                CommonUtils.AddChild(go3, gotishi);
                CommonUtils.AddChild(go3, godiban);
                for (int i = 0; i < LockHeroCfglist.Count; i++)
                {
                    WuJiangPropertyCfg cfg = WuJiangPropertyCfgMgr.GetSingleton().GetPropertyCfg((uint)LockHeroCfglist[i]);
                    GameObject goic = UnityEngine.Object.Instantiate(Cardlist) as GameObject;
                    Refreshitem(goic, cfg);
                    CommonUtils.AddChild(go4, goic);

                }


                for (int i = 0; i < CardPoolCfglist.Count; i++)
                {
                    if (CardPoolCfglist[i].CardPoolGrade > Level)
                    {
                        List<int> LockHeroCfglist1 = new List<int>();
                        LockHeroCfglist1 = CardPoolCfglist[i].LockHeroCfg;
                        GameObject gosuo = UnityEngine.Object.Instantiate(CallcardunLock) as GameObject;
                        GameObject godiban1 = UnityEngine.Object.Instantiate(Callcarddiban) as GameObject;
                        GameObject go41 = godiban1.GetComponentInChildren<UITable>().gameObject;
                        ChangeHight(godiban1, LockHeroCfglist1);
                        var suolabel = gosuo.GetComponent<UILabel>();
                        suolabel.text = string.Format(suolabel.text, CardPoolCfglist[i].CardPoolGrade);
                        CommonUtils.AddChild(go3, gosuo);
                        CommonUtils.AddChild(go3, godiban1);

                        for (int a = 0; a < LockHeroCfglist1.Count; a++)
                        {

                            WuJiangPropertyCfg cfg = WuJiangPropertyCfgMgr.GetSingleton().GetPropertyCfg((uint)LockHeroCfglist1[a]);
                            GameObject goic = UnityEngine.Object.Instantiate(Cardlist) as GameObject;
                            Refreshitem(goic, cfg);
                            CommonUtils.AddChild(go41, goic);

                        }

                    }
                }
            }


          

            // Uses Unity's Invoke with zero delay to schedule the table's Reposition, so the
            // layout runs later rather than within this call.
            go3.GetComponent<UITable>().Invoke("Reposition", 0);
        }

        /// <summary>
        /// Configures one card: quality, big-head atlas and sprite names, and CheckHero as the
        /// click callback. It stores the card object against its config, then sets the New child
        /// from NewCardList.
        /// </summary>
        void Refreshitem(GameObject go, WuJiangPropertyCfg cfg) 
        {
             AnyItemInfo info = new AnyItemInfo();
            info.mDefaultOnPressEnable = false;
                    info.mPinZhi = cfg.mPinZhi;
                    info.Icon[0] = cfg.uBigHeadAtalsName;
                    info.Icon[1] = cfg.uBigHeadSpriteName;
                    info.mOnClick = CheckHero;
                    AnyItemUI any = new AnyItemUI(this, go, info);
                    // The indexer overwrites, so an object keeps only its latest config; each call
                    // here receives a fresh instance.
                    mNonPersistenLogicMember.mHeroInfo[go] = cfg;
            // Returns on the first id matching cfg.uId with New shown; if nothing matches, New is
            // set inactive.
            for (int i = 0; i < CallCardPoolLevelUpUI.NewCardList.Count; i++)
            {
                if (CallCardPoolLevelUpUI.NewCardList[i] == (int)cfg.uId)
                {
                    CommonUtils.GetGameObject(go, "New").SetActive(true);
                   return;
                }
            }
            CommonUtils.GetGameObject(go, "New").SetActive(false);
        }
        /// <summary>
        /// Looks up the clicked card's config and opens HeroDetailPanle on its ShuXing view. A card
        /// object not recorded by Refreshitem does nothing.
        /// </summary>
        void CheckHero(GameObject go)
        {
            WuJiangPropertyCfg cfg = null;
            if (mNonPersistenLogicMember.mHeroInfo.TryGetValue(go, out cfg))
            {
                NewUIModulesManager.GetSingleton().GetUIModules<HeroDetailPanle>().Open(cfg, HeroDetailPanle.OperType.ShuXing,true,true,true);
            }
        }

        /// <summary>
        /// Adds 100 to the backing sprite's height for each row of five cards beyond the first,
        /// that is (ceil(count/5) - 1) * 100. For example, 3 or 5 cards add 0, 7 or 10 add 100, and
        /// 12 adds 200. Each backing is a fresh instance, so the increase applies only once.
        /// </summary>
        void ChangeHight(GameObject diban, List<int> cardid) 
        {
            int n = cardid.Count / 5;
            int m = cardid.Count % 5;
            if (n==1 &&m > 0)
            {
                UISprite sw = diban.GetComponent<UISprite>();
                sw.height = sw.height + (n * 100);
            }
            else if (n>1)
            {
                if (m==0)
                {
                    UISprite sw = diban.GetComponent<UISprite>();
                    sw.height = sw.height + ((n-1) * 100);
                }
                else
                {
                    UISprite sw = diban.GetComponent<UISprite>();
                    sw.height = sw.height + (n * 100);
                }
                
            }
           
        }
          
        /// <summary>
        /// Acts only while open, so repeated calls are harmless.
        /// </summary>
        public override void Close()
        {

            if (mState == UIModulesState.open)
            {
                // Clearing NewCardList here means New markers last only until this list is first
                // closed.
                CallCardPoolLevelUpUI.NewCardList.Clear();
                if (mNonPersistenLogicMember.type == 1)
                {
                    // Only type 1 calls ShowTiShiMoon(false) on CallCradUI.
                    NewUIModulesManager.GetSingleton().GetUIModules<CallCradUI>().ShowTiShiMoon(false);
                }
                UnRegistNonPersistenEvent();

                mNonPersistenLogicMember.Destory();

                mNonPersistenLogicMember = null;

                mUI2DBase.Hide();

                UIManager.GetSingleton().Destory2DUI(mUI2DBase);

                mUI2DBase = null;

                mState = UIModulesState.close;
            }
        }

        /// <summary>
        /// Callback given to EventReceiver; it returns false for every event.
        /// </summary>
        private bool OnEvent(Event evt)
        {

            return false;
        }

        public override void Update(float deltaTime)
        {

        }

        /// <summary>
        /// Close-button handler bound in Open.
        /// </summary>
        void CloseOnclick(GameObject go)
        {

            Close();

        }

    }
}
