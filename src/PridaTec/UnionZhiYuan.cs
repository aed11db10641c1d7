/*
 * Shows a panel where the player picks one of their own generals and sends a support request for
 * that general to the server. Open reads two quality and count pairs from the Union singleton and
 * gathers the owned generals whose quality matches either one. It lays them out three per row in a
 * UIWrapContent that reuses at most four row objects, and WrapCallBack fills each row's slots and
 * records which general each slot shows. OnClick turns that slot-to-general record into a
 * MsgSupport message and then closes the panel. Close discards all per-open state, so Open must
 * run again before the panel is used.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using NetProto;
using ProtoBuf;
using ResourceControl;

namespace PridaTec
{
    public class UnionZhiYuan : BaseUI
    {
        #region Member

        /// <summary>
        /// Created fresh in each Open and dropped in Close; it holds everything tied to one showing
        /// of the panel.
        /// </summary>
        private NonPersistenLogicMember mNonPersistenLogicMember;
      
        private PersistenLogicMember mPersistenLogicMember;

        private EventReceiver mEventReceiver;

        /// <summary>
        /// Prefab name passed to Create2DUI; most of the strings that follow are child paths looked
        /// up under the created UI, while mItemName is a separate prefab loaded for each row.
        /// </summary>
        private string mUIName = "GongHuiQingQiuZhiYuan";
        private string label = "Back/Sprite/Label";
        private string mClose = "Back/Close";


        private  string mKill = "KillEvent";
        private string mWrapName = "Back/ScrollView/Wrap";
        private string mItemName = "GongHuiQingQiuZhiYuanItem";
        private string mStarNum = "StarNum";
        private string mCardNumLable = "Num";
        private string mJinDuDi = "JinDuDi";
        private string mParticl = "Particles";
        /// <summary>
        /// Maps a quality to its display name from the string table. White and Green read the same
        /// entry, and any value not listed falls to the last entry. Open uses it to fill the two
        /// quality placeholders in the header label.
        /// </summary>
        public static string GetPinJieName(NetProto.PinZhi pinzhi)
        {
            if (NetProto.PinZhi.White == pinzhi)
            {
                return StrTable.getStr(101148u, "Code.txt");
            }
            else if (NetProto.PinZhi.Green == pinzhi)
            {
                return StrTable.getStr(101148u, "Code.txt");
            }
            else if (NetProto.PinZhi.Blue == pinzhi)
            {
                return StrTable.getStr(101149u, "Code.txt");
            }
            else if (NetProto.PinZhi.Purple == pinzhi)
            {
                return StrTable.getStr(101150u, "Code.txt");
            }
            else if (NetProto.PinZhi.Golden == pinzhi)
            {
                return StrTable.getStr(101151u, "Code.txt");
            }
            else
            {
                return StrTable.getStr(101152u, "Code.txt");
            }
        }
        #endregion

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



        /// <summary>
        /// Sets up the state that lives across openings and leaves the state at init, which Open's
        /// guard does not block.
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
        public void Open()
        {
            // A second Open while shown does nothing, so the lists are not rebuilt and no second
            // UI is created.
            if (mState == UIModulesState.open)
                return;
           
            mNonPersistenLogicMember = new NonPersistenLogicMember();          
            mUI2DBase = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_5000, UI2DBase.IntractiveWhitSceneType.Default);
            mUI2DBase.Show();
            mState = UIModulesState.open;
            // The requested qualities are stored as ints and compared against each config's
            // mPinZhi cast to int.
            mNonPersistenLogicMember.mPinZhi1 = Singleton<Union>.GetSingleton().QingQiuPinZhi1;
            mNonPersistenLogicMember.mCount1 = Singleton<Union>.GetSingleton().QingQiuCount1;
            mNonPersistenLogicMember.mPinZhi2 = Singleton<Union>.GetSingleton().QingQiuPinZhi2;
            mNonPersistenLogicMember.mCount2 = Singleton<Union>.GetSingleton().QingQiuCount2;
            // Copies the player's general configs into a list so they can be walked by index.
            foreach (KeyValuePair<uint, WuJiangPropertyCfg> item in Singleton<WuJiangPropertyCfgMgr>.GetSingleton().WuJiangPropertyCfgListMine)
            {
                mNonPersistenLogicMember.mAllWuJiang.Add(item.Value);
            }

            // The first pass adds owned generals of the first requested quality and the second
            // pass those of the second, so mAllWJinfo lists every first-quality general before any
            // second-quality one. Configs with no player data are skipped.
            for (int i = 0; i < mNonPersistenLogicMember.mAllWuJiang.Count; i++)
            {               
                if (PlayState.mainPlayer.GetWuJiangDataByID((int) mNonPersistenLogicMember.mAllWuJiang[i].uId) !=
                    null)
                {
                   
                    if ((int)mNonPersistenLogicMember.mAllWuJiang[i].mPinZhi == mNonPersistenLogicMember.mPinZhi1)
                        mNonPersistenLogicMember.mAllWJinfo.Add(
                            PlayState.mainPlayer.GetWuJiangDataByID((int)mNonPersistenLogicMember.mAllWuJiang[i].uId));
                }
            }

            for (int i = 0; i < mNonPersistenLogicMember.mAllWuJiang.Count; i++)
            {
                if (PlayState.mainPlayer.GetWuJiangDataByID((int) mNonPersistenLogicMember.mAllWuJiang[i].uId) !=  null)
                {
                   
                    if ((int)mNonPersistenLogicMember.mAllWuJiang[i].mPinZhi == mNonPersistenLogicMember.mPinZhi2)
                        mNonPersistenLogicMember.mAllWJinfo.Add(PlayState.mainPlayer.GetWuJiangDataByID((int)mNonPersistenLogicMember.mAllWuJiang[i].uId));
                }
            }
           
            // The table's format string takes four arguments in this order: first quality name,
            // first count, second quality name, second count.
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, label).text = string.Format(StrTable.getStr(101147u,"Code.txt"), GetPinJieName((NetProto.PinZhi)mNonPersistenLogicMember.mPinZhi1),
                mNonPersistenLogicMember.mCount1.ToString(),GetPinJieName((NetProto.PinZhi)mNonPersistenLogicMember.mPinZhi2),
                mNonPersistenLogicMember.mCount2.ToString());
            // Both the close button and the KillEvent object route to guanbi; the close button is
            // bound with argument 4 and KillEvent with 0.
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mClose).gameObject, 4, new UIEventListener.VoidDelegate[] { guanbi }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mKill).gameObject, 0, new UIEventListener.VoidDelegate[] { guanbi }, null, null, false);
            mNonPersistenLogicMember.AllCount = mNonPersistenLogicMember.mAllWJinfo.Count;
            mNonPersistenLogicMember.itemCountEveryLine = 3;
            // Rows needed at three per line, rounded up: 7 generals give (7-1)/3+1 = 3 rows. With
            // no generals, (-1)/3 truncates to 0, giving one row whose slots all end up hidden.
            int myRow =(mNonPersistenLogicMember.AllCount - 1)/ mNonPersistenLogicMember.itemCountEveryLine+1;
            
            GameObject wrapcontentgo =mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mWrapName).gameObject;
            
            var wrapcontent = mUI2DBase.GetComponent<UIWrapContent>(mUI2DBase.GameObject.transform, mWrapName);
            
            // Row indices run from 0 down to -(rows-1), which is why WrapCallBack negates
            // realIndex; 3 rows give minIndex -2 and maxIndex 0.
            wrapcontent.minIndex = -myRow + 1;
            wrapcontent.maxIndex = 0;
            wrapcontent.onInitializeItem = WrapCallBack;

            GameObject itemPrefab = ResourceManager.LoadPrefabCareLocal(mItemName);
            // At most four row objects are created, and UIWrapContent reuses them for the
            // remaining rows while scrolling.
            int minRows = myRow > 4 ? 4 : myRow;
            for (int i = 0; i < minRows; ++i)
            {
                GameObject child = GameObject.Instantiate(itemPrefab);
                CommonUtils.AddChild(wrapcontentgo, child);
                mNonPersistenLogicMember.mItems.Add(child);
                // Slot children are named 1 to 3, matching the (j + 1) lookups in WrapCallBack.
                for (int j = 1; j <= mNonPersistenLogicMember.itemCountEveryLine; j++)
                {
                    UIEventListener.Get(mUI2DBase.GetTransform(child.transform, j.ToString()).gameObject).onClick = OnClick;
                }
            }
            wrapcontent.SortBasedOnScrollMovement();

            RegistNonPersistenEvent();
        }
      

        /// <summary>
        /// Maps a row index to general indices: realIndex 0 covers generals 0-2 and realIndex -1
        /// covers 3-5. Slots past AllCount are hidden with near-zero alpha rather than deactivated,
        /// and OnClick only acts on slots at alpha 1. Calls arriving after the panel stops being
        /// open are ignored.
        /// </summary>
        private void WrapCallBack(GameObject go, int wrapIndex, int realIndex)
        {
            if (mState == UIModulesState.open)
            {
                mNonPersistenLogicMember.mItemRealIndex[go] = realIndex;
                for (int j = 0; j < mNonPersistenLogicMember.itemCountEveryLine; j++)
                {
                    int nIndex = -realIndex*mNonPersistenLogicMember.itemCountEveryLine + j;
                    if (nIndex < mNonPersistenLogicMember.AllCount)
                    {
                        WuJiangInfo wuJiangInfo = mNonPersistenLogicMember.mAllWJinfo[nIndex];
                        // Records which general this slot now shows so OnClick can read it back; a
                        // reused row overwrites the entries of its three slots.
                        mNonPersistenLogicMember.myGameObject[go.transform.FindChild((j + 1).ToString()).gameObject] =wuJiangInfo;
                        ((UIRect) mUI2DBase.GetComponent<UISprite>(go.transform, (j + 1).ToString())).alpha = 1f;
                        Refresh(mUI2DBase.GetTransform(go.transform, (j + 1).ToString()).gameObject,
                            mNonPersistenLogicMember.mAllWJinfo[nIndex]);
                    }
                    else
                    {
                        ((UIRect) mUI2DBase.GetComponent<UISprite>(go.transform, (j + 1).ToString())).alpha = 0.002f;
                    }
                }
            }
        }

        /// <summary>
        /// Fills one slot in this order: binds its click through UIButtonDelayMgr, sets the head
        /// icon from the config's atlas and sprite, sets the slot frame from the quality, then
        /// shows stars and card progress.
        /// </summary>
        public void Refresh(GameObject go, WuJiangInfo wujianginfo)
        {
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, go, 1, new UIEventListener.VoidDelegate[] { OnClick }, null, null, false);
            CommonUtils.SetIcon(go.transform.FindChild("Icon").GetComponent<UISprite>(),wujianginfo.WuJiangCfg.uBigHeadAtalsName,wujianginfo.WuJiangCfg.uBigHeadSpriteName);
            CommonUtils.SetIcon(go.GetComponent<UISprite>(), AnyItemUI.GetPinJieAltasName(wujianginfo.WuJiangCfg.mPinZhi), AnyItemUI.GetPinJieSpriteName(wujianginfo.WuJiangCfg.mPinZhi));
            GetCardNumAndStarUpNeed(go,wujianginfo);  
        }

        /// <summary>
        /// Shows the star count and the card progress toward the next star. Below the quality's
        /// maximum star, the label reads held/needed from the star-up config for the current star,
        /// and the bar is held/needed capped at 1. For example, 15 cards against 10 needed show
        /// 15/10 and a full bar. At or above the maximum star, only the held count shows, with a
        /// full bar.
        /// </summary>
        public void GetCardNumAndStarUpNeed(GameObject go, WuJiangInfo wujianginfo)
        {
            int nNum = wujianginfo.WuJiangCardNum;
            int star = Singleton<HeroStarCfgMgr>.GetSingleton().GetMaxStarByPinZhi((int)wujianginfo.WuJiangCfg.mPinZhi);
            CommonUtils.GetComponent<UILabel>(go, mStarNum).text =wujianginfo.Stars.ToString();
            HeroStarUpCfg hscfg = Singleton<HeroStarCfgMgr>.GetSingleton().GetHeroStarUpCfg((int)wujianginfo.WuJiangCfg.mPinZhi, wujianginfo.Stars);
            if (wujianginfo.Stars<star)
            {       
                CommonUtils.GetComponent<UILabel>(go.transform, mCardNumLable).text = nNum +"/"+ hscfg.hCardConsume;
                CommonUtils.GetComponent<UISlider>(go.transform, mJinDuDi).value = ((float)nNum/(float)hscfg.hCardConsume > 1) ? 1 : (float)nNum / (float)hscfg.hCardConsume;
            }
            else
            {
                CommonUtils.GetComponent<UILabel>(go.transform, mCardNumLable).text = nNum.ToString();
                CommonUtils.GetComponent<UIProgressBar>(go.transform, mJinDuDi).value = 1;
            }
        }
    
        public void OnClick(GameObject obj)
        {          
            // Acts only while open, on a visible slot that has a recorded general; any other click
            // still reaches the Close call below.
            if (mState == UIModulesState.open && 1==obj.GetComponent<UIWidget>().alpha &&mNonPersistenLogicMember.myGameObject.ContainsKey(obj))
            {
                WuJiangInfo info =mNonPersistenLogicMember.myGameObject[obj];
                MsgSupport msg = new MsgSupport();
                msg.player_guid = PlayState.mainPlayer.Attribute.mGuid;
                msg.player_name = PlayState.mainPlayer.Attribute.mName;
               
                msg.wj_index =info.Index;
                // The need count comes from the first pair when the general has the first quality,
                // and from the second pair otherwise.
                if ((int)info.WuJiangCfg.mPinZhi == mNonPersistenLogicMember.mPinZhi1)
                {
                    msg.need_count = mNonPersistenLogicMember.mCount1;
                }
                else
                {
                  
                    msg.need_count = mNonPersistenLogicMember.mCount2; 
                }
                msg.support_count = 0;
                msg.is_timed_out = false;

                // Start time is whole seconds since the Unix epoch in UTC; the cast truncates the
                // fraction.
                System.TimeSpan ts = System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
                msg.start_request_time = (UInt64)ts.TotalSeconds;

                Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CSMsgRequestSupport, msg, ENetSession.ENS_C2S);
            }
            // Every click closes the panel, and a closed panel fails the open check above, so one
            // showing sends at most one request.
            Close();
        }

        public void guanbi(GameObject go)
        {
            Close();
        }
        /// <summary>
        /// Does nothing unless open, so a second call does nothing. Per-open data is dropped before
        /// the UI is hidden and destroyed.
        /// </summary>
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                UnRegistNonPersistenEvent();
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;


                mUI2DBase.Hide();
                UIManager.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;


                mState = UIModulesState.close;
            }
        }	

        bool OnEvent(Event evt)
        {
            return false;
        }
        public override void Update(float deltaTime)
        {

        }

        /// <summary>
        /// Per-open data: the two requested pairs, the filtered generals, the row objects and the
        /// slot-to-general map. All of it is discarded when Close drops this instance.
        /// </summary>
        private class NonPersistenLogicMember
        {
            public int mPinZhi1 = 0;
            public int mCount1 = 0;
            public int mPinZhi2 = 0;
            public int mCount2 = 0;
            public int itemCountEveryLine;
            public int AllCount;
            public void Destory()
            {
              
            }

            public List<WuJiangPropertyCfg> mAllWuJiang = new List<WuJiangPropertyCfg>();
            public List<WuJiangInfo> mAllWJinfo= new List<WuJiangInfo>();
            public List<GameObject> mItems = new List<GameObject>();
            public Dictionary<GameObject, int> mItemRealIndex = new Dictionary<GameObject, int>();
            public Dictionary<GameObject, WuJiangInfo> myGameObject = new Dictionary<GameObject, WuJiangInfo>();
        }

        private class PersistenLogicMember
        {
        }
    }
}
