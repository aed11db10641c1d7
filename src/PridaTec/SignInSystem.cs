/*
 * Drives a monthly sign-in reward panel. Init subscribes to three sign-in events. Open builds the
 * panel and either asks the server for data or fills it at once, and Close returns the pooled day
 * cells and destroys the panel. Refresh creates one pooled cell per day of the current month. It
 * styles each cell from that day's reward config and the player's prize status list, and writes
 * the claimed-day count into a label. Pressing a cell sends a claim request or shows a tooltip,
 * and the server's success event then patches that cell and the count in place. Per-open state
 * exists only between Open and Close.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using NetProto;
namespace PridaTec
{
    public class SignInSystem
    {
        /// <summary>
        /// Lifecycle flag: Init sets init, Open sets open, Close sets close, UnInit sets unInit.
        /// Update, Open, Close and every event branch test it against open.
        /// </summary>
        private UIModulesState mState;
        /// <summary>
        /// Created in Init with OnEvent as the handler, and dropped by UnInit, so Init must run
        /// before Open for server replies to reach this panel.
        /// </summary>
        private EventReceiver mEventReceiver;
        /// <summary>
        /// The panel created in Open and destroyed in Close; it is null outside that window, so
        /// Refresh and the handlers must only run while it exists.
        /// </summary>
        private UI2DBase mUI2DBase;
        /// <summary>
        /// Prefab name of the whole panel, both preloaded and passed to Create2DUI.
        /// </summary>
        private string mUIName="QianDaoMianBan";
        /// <summary>
        /// Root and background node names passed to the fade-in animation in Open.
        /// </summary>
        private string mRootName="xianshi_5_20";
        private string mBeiJing="BeiJing";
        /// <summary>
        /// Paths under the panel root, resolved with FindChild each time they are used; they must
        /// match the node names in the prefab, or the following .gameObject access throws.
        /// </summary>
        private string mSignInMonthLable="xianshi_5_20/yuefen";
        private string mTotalSignInTimeLabel="xianshi_5_20/qiandaocishu";
        private string mSignInItemTable="xianshi_5_20/WuPingRongQi/Table";
        private string mCloseButton="xianshi_5_20/guanbi";
		/// <summary>
		/// Second close target outside the root path, wired to the same handler as the first.
		/// </summary>
		private string mCloseButton2 = "quanpingzhudang";
        /// <summary>
        /// Y positions for the day table, indexed by the row of the latest status entry at the end
        /// of Refresh; seven entries cover rows 0 to 6.
        /// </summary>
        private float[] mTablePosY = new float[]{180.2f,180.2f,180.2f,472.9f,472.9f,598.6f,598.6f};
        /// <summary>
        /// Prefab of one day cell, preloaded and then taken from the UI pool once per day.
        /// </summary>
        private string mSignInItem="QianDaoItem";
        /// <summary>
        /// Paths below are relative to a single day cell, not to the panel root.
        /// </summary>
        private string mSignInItemGoodsKuangSprite="jiangpingKuang";
        private string mSignInItemGoodsSprite="jiangpingKuang/jiangpingtubiao";
        private string mSignInItemGoodsCountLabel="jiangpingshuliang";
        private string mSignInItemVIPDoubleSprite="viptubiao";
        private string mSignInItemVIPCount="viptubiao/ShuLiang";
        private string mSignInItemSignedSprite="yijinglingqu";
        private string mSignInItemNormalBack="PuTongDiban";
        private string mSignInItemCanSignBack="KeYiLingQuDiBan";
        private string mSignInSuiPian="SuiPianIcon";
        private string mShuoMing="xianshi_5_20/jianglisuoming";
        /// <summary>
        /// Holds the state of one opening of the panel; Open makes a new instance and Close
        /// destroys and drops it, so Update and the press handler rely on the panel being open.
        /// </summary>
        private class NonPersistenLogicMember
        {
            /// <summary>
            /// Day cells taken from the pool in the last Refresh, in day order and named by day
            /// number; OnEvent finds a cell by that name.
            /// </summary>
            public List<GameObject> mAllPrizedItems=new List<GameObject>();
            // 箱子提示
            public bool mTipsShow=false;
            /// <summary>
            /// With mTipsShow, lets Update hide the item tooltip once the pointer drifts more than
            /// 10 units from the press point.
            /// </summary>
            public Vector2 mOldMousePos=new Vector2();//标记上一次的鼠标位置
            /// <summary>
            /// Returns every pooled cell and empties the list so the pool can hand the cells out
            /// again.
            /// </summary>
            public void Destory()
            {
                for(int i=0;i<mAllPrizedItems.Count;i++)
                {
                    Singleton<UIPoolManager>.GetSingleton().RetrieveOneItem(mAllPrizedItems[i]);
                }
                mAllPrizedItems.Clear();
            }
            
        }
        /// <summary>
        /// Null until the first Open and again after Close.
        /// </summary>
        private NonPersistenLogicMember mNonPersistenLogicMember;
        public UIModulesState State{get{return mState;}}

        /// <summary>
        /// Appends the panel and day cell prefab names to the caller's list without checking for
        /// duplicates.
        /// </summary>
        public void GetPreLoadPrefab(ref List<string> allPrefabsName)
        {
            allPrefabsName.Add(mUIName);
            allPrefabsName.Add(mSignInItem);
        }
        /// <summary>
        /// Asks the pool to pre-create one day cell per day of the player's current sign-in month,
        /// e.g. 30 cells for a 30-day month, matching what Refresh later requests.
        /// </summary>
        public void GetPreInstanceUIItem()
        {
            int totalDay=DateTime.DaysInMonth(PlayState.mainPlayer.mCompleteMember.mSignInInfo.mCurYear,PlayState.mainPlayer.mCompleteMember.mSignInInfo.mCurMonth);
            Singleton<UIPoolManager>.GetSingleton().AddPreInstanceUIItem(mSignInItem, totalDay);
            
        }


        #region system相关
        /// <summary>
        /// Must be called before Open so server replies reach OnEvent; it leaves the state at init,
        /// not open.
        /// </summary>
        public void Init()
        {
            mEventReceiver=new EventReceiver(OnEvent);
            mEventReceiver.RegisterEvent(EEventName.EN_SIGNIN_NOTIFY);//服务器通知改变
            mEventReceiver.RegisterEvent(EEventName.EN_SIGNIN_REQUEST_RET);//回复完毕
            mEventReceiver.RegisterEvent(EEventName.EN_SIGNIN_PRIZESUCCESS);//领取奖励成功
            mState=UIModulesState.init;
        }
        /// <summary>
        /// Unregisters the same three events as Init; it must follow Init and run at most once,
        /// since it nulls the receiver it uses.
        /// </summary>
        public void UnInit()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_SIGNIN_NOTIFY);//服务器通知改变
            mEventReceiver.UnregisterEvent(EEventName.EN_SIGNIN_REQUEST_RET);//收到回复数据
            mEventReceiver.UnregisterEvent(EEventName.EN_SIGNIN_PRIZESUCCESS);//领取奖励成功
            mEventReceiver=null;
            
            mState=UIModulesState.unInit;
        }
        /// <summary>
        /// While a press tooltip is up, hides it once the pointer moves more than 10 units on
        /// either axis from the press point. For example, a press at (100,200) with the pointer now
        /// at (105,211) hides it, because y moved 11.
        /// </summary>
        public void Update()
        {
            if(UIModulesState.open==mState)
            {
                if (mNonPersistenLogicMember.mTipsShow)
                {
                    if (Math.Abs(mNonPersistenLogicMember.mOldMousePos.x - Input.mousePosition.x) > 10f 
                        || Math.Abs(mNonPersistenLogicMember.mOldMousePos.y - Input.mousePosition.y) > 10f)
                    {
						Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Hide();
                        mNonPersistenLogicMember.mTipsShow = false;
                    }
                }
            }
        }
        #endregion
         #region 系统控制
		
        /// <summary>
        /// A repeated call while open is ignored. The helper object is created first, because
        /// Refresh and the press handler both use it, and the handlers are attached to freshly
        /// created panel nodes.
        /// </summary>
        public void Open()
        {
            if(UIModulesState.open==mState)
            {
                return;
            }
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mUI2DBase=Singleton<UIManager>.GetSingleton().Create2DUI(mUIName);
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mCloseButton).gameObject).onClick += CloseButtonOnClick;
			UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mCloseButton2).gameObject).onClick += CloseButtonOnClick;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mShuoMing).gameObject).onClick += ShuoMingOnClick;
            // When the cached data is stale, the grid is left empty here and filled by Refresh
            // when EN_SIGNIN_REQUEST_RET arrives; otherwise it is filled from cached data at once.
            if (PlayState.mainPlayer.mCompleteMember.mSignInInfo.mNeedSyncServer)
            {
                //请求数据同步
                Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestQianDaoInfo, null);
            }
            else
            {
                Refresh();
            }
            Singleton<TweenAniUtils>.GetSingleton().PlayBornAniFadeIn(mUI2DBase, mRootName, mBeiJing, null);
            mUI2DBase.Show();
            // The state becomes open only after the panel is shown; the Refresh call above does
            // not test the state, so it can run before this.
            mState=UIModulesState.open;
        }

        /// <summary>
        /// Does nothing unless open; cells go back to the pool before the panel that holds them is
        /// destroyed.
        /// </summary>
        public void Close()
        {
            if(UIModulesState.open==mState)
            {
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;
                

                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase=null;
                mState=UIModulesState.close;
            }
        }
        /// <summary>
        /// Rebuilds the day grid from cached sign-in data; it first returns any cells from an
        /// earlier Refresh, so a second reply does not double the grid.
        /// </summary>
        private void Refresh()
        {
            for(int i=0;i<mNonPersistenLogicMember.mAllPrizedItems.Count;i++)
            {
                Singleton<UIPoolManager>.GetSingleton().RetrieveOneItem(mNonPersistenLogicMember.mAllPrizedItems[i]);
            }
            mNonPersistenLogicMember.mAllPrizedItems.Clear();
            
            // The month label and its shadow get the same formatted text so they stay in step.
            mUI2DBase.GameObject.transform.FindChild(mSignInMonthLable).gameObject.GetComponent<UILabel>().text=string.Format(StrTable.getStr(101335),
																													PlayState.mainPlayer.mCompleteMember.mSignInInfo.mCurMonth.ToString());
			mUI2DBase.GameObject.transform.FindChild(mSignInMonthLable+"/Shadow").gameObject.GetComponent<UILabel>().text=string.Format(StrTable.getStr(101335),
																													PlayState.mainPlayer.mCompleteMember.mSignInInfo.mCurMonth.ToString());
            
            GameObject table=mUI2DBase.GameObject.transform.FindChild(mSignInItemTable).gameObject;
            // Number of days in the player's current sign-in month, from 28 to 31; one cell is
            // built per day.
            int totalDay=DateTime.DaysInMonth(PlayState.mainPlayer.mCompleteMember.mSignInInfo.mCurYear,PlayState.mainPlayer.mCompleteMember.mSignInInfo.mCurMonth);
            // Count of claimed days written to the total label; OnEvent later reads the label back
            // as its counter and increments it.
            int totalSignInTimeLabelText=0;
            // Days are 1-based while mPrizeStatus is indexed with i-1, so the status for day 1 is
            // element 0.
            for (uint i = 1; i <= totalDay; i++)
            {
                SignInPropertyCfg signInCfg=Singleton<SignInPropertyCfgMgr>.GetSingleton().GetPropertyCfg(i);
                GameObject newPrize=Singleton<UIPoolManager>.GetSingleton().RequestOneItem(mSignInItem,table.transform);
                // Naming the cell by its day number lets PrizeItemOnPress and OnEvent map a cell
                // back to its day.
                newPrize.name=i.ToString();
                string atlasName=null;
                string spriteName=null;
                // Goods take their icon and frame from the goods config, and Gold uses the shared
                // gold icon pair. RMB sets only the frame, so its atlas and sprite names stay null
                // when passed to SetIcon.
                switch (signInCfg.GetRewardType())
                {
                    case RewardType.Goods:
                        GoodsPropertyCfg goodscfg=Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(signInCfg.mGoodsOrWeaponOriName);
                        atlasName=goodscfg.mIconAtlasName;
                        spriteName=goodscfg.mIconSpriteName;
                        //碎片
                        CommonUtils.UpdateSuiPianIcon(goodscfg, newPrize.transform.FindChild(mSignInSuiPian).gameObject, false);
						CommonUtils.UpdatePinJieKuang(signInCfg.mGoodsOrWeaponOriName,newPrize.transform.FindChild(mSignInItemGoodsKuangSprite).gameObject.GetComponent<UISprite>());
                        break;
                    case RewardType.RMB:
						CommonUtils.UpdatePinJieKuang(StrTable.getStr(100076),newPrize.transform.FindChild(mSignInItemGoodsKuangSprite).gameObject.GetComponent<UISprite>());
                        break;
                    case RewardType.Gold:
                        atlasName=Singleton<PublicIconPropertyCfg>.GetSingleton().mGoldIconName[0];
                        spriteName=Singleton<PublicIconPropertyCfg>.GetSingleton().mGoldIconName[1];
						CommonUtils.UpdatePinJieKuang(StrTable.getStr(100048),newPrize.transform.FindChild(mSignInItemGoodsKuangSprite).gameObject.GetComponent<UISprite>());
                        break;
                }
                CommonUtils.SetIcon(newPrize.transform.FindChild(mSignInItemGoodsSprite).gameObject.GetComponent<UISprite>(),atlasName,spriteName);
                newPrize.transform.FindChild(mSignInItemGoodsCountLabel).gameObject.GetComponent<UILabel>().text="x"+signInCfg.GetPrizeCount().ToString();
                // Double days show the VIP badge, with the VIP level needed written as "v" plus
                // the level.
                if(signInCfg.IsDouble())
                {
                    newPrize.transform.FindChild(mSignInItemVIPDoubleSprite).gameObject.SetActive(true);
                    newPrize.transform.FindChild(mSignInItemVIPCount).gameObject.GetComponent<UILabel>().text="v"+signInCfg.mDoubleGetVIPLimit.ToString();
                }
                else
                {
                    newPrize.transform.FindChild(mSignInItemVIPDoubleSprite).gameObject.SetActive(false);
                }
                // Entries before the last one in the status list are past days. Any status other
                // than NOPRIZED marks the cell signed and counts it, while NOPRIZED shows the
                // claimable background.
                if (i < PlayState.mainPlayer.mCompleteMember.mSignInInfo.mPrizeStatus.Count)
                {
                    if(EQianDaoPrizeStatus.EQDPS_NOPRIZED!=PlayState.mainPlayer.mCompleteMember.mSignInInfo.mPrizeStatus[(int)i-1])
                    {
                        totalSignInTimeLabelText++;
                        newPrize.transform.FindChild(mSignInItemSignedSprite).gameObject.SetActive(true);
                    }
                    else
                    {
                        newPrize.transform.FindChild(mSignInItemCanSignBack).gameObject.SetActive(true);
                    }
                }
                else if(i==PlayState.mainPlayer.mCompleteMember.mSignInInfo.mPrizeStatus.Count)
                {
                    // This branch is today, the last status entry. A normal day is done once it
                    // reaches NORMAL; a double day is fully signed only at DOUBLE.
                    if(!signInCfg.IsDouble())
                    {
                        if(EQianDaoPrizeStatus.EQDPS_NORMAL== PlayState.mainPlayer.mCompleteMember.mSignInInfo.mPrizeStatus[(int)i-1])
                        {
                            totalSignInTimeLabelText++;
                            newPrize.transform.FindChild(mSignInItemSignedSprite).gameObject.SetActive(true);
                        }
                        else
                        {
                            newPrize.transform.FindChild(mSignInItemCanSignBack).gameObject.SetActive(true);
                        }
                    }
                    else
                    {
                        // A double day at NORMAL counts as signed in, but its cell keeps the
                        // claimable background for the VIP second claim.
                        if (EQianDaoPrizeStatus.EQDPS_NORMAL == PlayState.mainPlayer.mCompleteMember.mSignInInfo.mPrizeStatus[(int)i - 1])
                        {
                            totalSignInTimeLabelText++;
                            newPrize.transform.FindChild(mSignInItemCanSignBack).gameObject.SetActive(true);
                            //可以领取
                        }
                        else if (EQianDaoPrizeStatus.EQDPS_DOUBLE== PlayState.mainPlayer.mCompleteMember.mSignInInfo.mPrizeStatus[(int)i - 1])
                        {
                            totalSignInTimeLabelText++;
                            newPrize.transform.FindChild(mSignInItemSignedSprite).gameObject.SetActive(true);
                        }
                        else
                        {
                            newPrize.transform.FindChild(mSignInItemCanSignBack).gameObject.SetActive(true);
                        }
                    }
                }
                else
                {
                     // Days after today get the plain background and are not counted.
                     newPrize.transform.FindChild(mSignInItemNormalBack).gameObject.SetActive(true);
                }
                // Pooled items may come back with earlier subscriptions. PrizeItemOnPress is
                // removed before it is added, so it is subscribed once.
                UIEventListener.Get(newPrize).onPress -= PrizeItemOnPress;
                UIEventListener.Get(newPrize).onPress += PrizeItemOnPress;
                // Reparenting and resetting scale and position make every cell start from the same
                // place before UITable.Reposition lays them out.
                newPrize.transform.parent = table.transform;
                newPrize.transform.localScale=Vector3.one;
                newPrize.transform.localPosition = Vector3.zero;
                mNonPersistenLogicMember.mAllPrizedItems.Add(newPrize);
            }
            table.GetComponent<UITable>().Reposition();
            mUI2DBase.GameObject.transform.FindChild(mTotalSignInTimeLabel).gameObject.GetComponent<UILabel>().text=totalSignInTimeLabelText.ToString();
            // Row of the latest status entry, at six cells per row: 14 entries give (14-1)/6 = 2,
            // so the table Y becomes mTablePosY[2] = 180.2. An empty list gives -1/6, which C#
            // truncates to 0.
            int row=(PlayState.mainPlayer.mCompleteMember.mSignInInfo.mPrizeStatus.Count-1)/6;
            // Guards the array index; with at most 31 entries the row is at most 5.
            if(row>=0 && row < mTablePosY.Length)
            {
                table.transform.localPosition=new Vector3(table.transform.localPosition.x, mTablePosY[row], table.transform.localPosition.z);
            }
        }
        
        #endregion
        #region 事件
        /// <summary>
        /// Acts on the three registered events only while open, and otherwise does nothing; it
        /// returns true in every case.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            switch(evt.GetName())
            {
                // A server-side change triggers a fresh data request, and its reply then comes
                // back as EN_SIGNIN_REQUEST_RET.
                case EEventName.EN_SIGNIN_NOTIFY:
                    if(UIModulesState.open==mState)
                    {
                        //请求数据同步
                        Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestQianDaoInfo, null);
                    }
                    break;
                case EEventName.EN_SIGNIN_REQUEST_RET:
                    if(UIModulesState.open==mState)
                    {
						Refresh();
                    }
                    break;
                // Patches the claimed cell and the total label in place rather than rebuilding the
                // grid, then posts a short prompt with the reward amount.
                case EEventName.EN_SIGNIN_PRIZESUCCESS:
                    if(UIModulesState.open==mState)
                    {
                        // Event params arrive as objects and are converted. YiCiDouble doubles the
                        // prompted amount and, for a day at DOUBLE, adds one more to the count.
                        int day=Convert.ToInt32(evt.GetParam("DayNumber"));
                        bool yiCi=Convert.ToBoolean(evt.GetParam("YiCiDouble"));
                        SignInPropertyCfg cfg=Singleton<SignInPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)day);
                        // A day other than mTotalSignInDays is a claim for a past day: its cell
                        // turns signed, and the count read back from the label rises by one.
                        if(day!=PlayState.mainPlayer.mCompleteMember.mSignInInfo.mTotalSignInDays)//非当天的
                        {
                            GameObject prizeItem=mNonPersistenLogicMember.mAllPrizedItems.Find((x)=>{return x.name==day.ToString();});
                            prizeItem.transform.FindChild(mSignInItemSignedSprite).gameObject.SetActive(true);
                            prizeItem.transform.FindChild(mSignInItemCanSignBack).gameObject.SetActive(false);
                            // The label text doubles as the counter, so it must hold a plain
                            // integer for Convert.ToInt32 to succeed.
                            int preSignCount=Convert.ToInt32(mUI2DBase.GameObject.transform.FindChild(mTotalSignInTimeLabel).gameObject.GetComponent<UILabel>().text);
                            mUI2DBase.GameObject.transform.FindChild(mTotalSignInTimeLabel).gameObject.GetComponent<UILabel>().text=(preSignCount+1).ToString();
                        }
                        else//当天可能双领
                        {
                            // Today, a normal day at NORMAL: the cell is marked signed and
                            // counted.
                            if(EQianDaoPrizeStatus.EQDPS_NORMAL== PlayState.mainPlayer.mCompleteMember.mSignInInfo.mPrizeStatus[day-1]
                                &&!cfg.IsDouble())
                            {
                                GameObject prizeItem=mNonPersistenLogicMember.mAllPrizedItems.Find((x)=>{return x.name==day.ToString();});
                                prizeItem.transform.FindChild(mSignInItemSignedSprite).gameObject.SetActive(true);
                                prizeItem.transform.FindChild(mSignInItemNormalBack).gameObject.SetActive(true);
                                prizeItem.transform.FindChild(mSignInItemCanSignBack).gameObject.SetActive(false);
                                int preSignCount=Convert.ToInt32(mUI2DBase.GameObject.transform.FindChild(mTotalSignInTimeLabel).gameObject.GetComponent<UILabel>().text);
                                mUI2DBase.GameObject.transform.FindChild(mTotalSignInTimeLabel).gameObject.GetComponent<UILabel>().text=(preSignCount+1).ToString();
                            }
                            // Today, a double day. At NORMAL only the count rises and the cell
                            // stays as it is. At DOUBLE the cell turns signed, and the count rises
                            // only when yiCi is set.
                            if(cfg.IsDouble())
                            {
                                if(EQianDaoPrizeStatus.EQDPS_NORMAL== PlayState.mainPlayer.mCompleteMember.mSignInInfo.mPrizeStatus[day-1])
                                {
                                    int preSignCount=Convert.ToInt32(mUI2DBase.GameObject.transform.FindChild(mTotalSignInTimeLabel).gameObject.GetComponent<UILabel>().text);
                                    mUI2DBase.GameObject.transform.FindChild(mTotalSignInTimeLabel).gameObject.GetComponent<UILabel>().text=(preSignCount+1).ToString();
                                }
                                else if(EQianDaoPrizeStatus.EQDPS_DOUBLE== PlayState.mainPlayer.mCompleteMember.mSignInInfo.mPrizeStatus[day-1])
                                {
                                    if(yiCi)
                                    {
                                        int preSignCount=Convert.ToInt32(mUI2DBase.GameObject.transform.FindChild(mTotalSignInTimeLabel).gameObject.GetComponent<UILabel>().text);
                                        mUI2DBase.GameObject.transform.FindChild(mTotalSignInTimeLabel).gameObject.GetComponent<UILabel>().text=(preSignCount+1).ToString();
                                    }
                                    GameObject prizeItem=mNonPersistenLogicMember.mAllPrizedItems.Find((x)=>{return x.name==day.ToString();});
                                    prizeItem.transform.FindChild(mSignInItemSignedSprite).gameObject.SetActive(true);
                                    prizeItem.transform.FindChild(mSignInItemNormalBack).gameObject.SetActive(true);
                                    prizeItem.transform.FindChild(mSignInItemCanSignBack).gameObject.SetActive(false);
                                }
                            }
                        }

                        // Prompt multiplier: for example, a Gold reward of 100 with YiCiDouble
                        // true is shown as 200.
                        int upMul=1;
                        if(yiCi)
                        {
                            upMul=2;
                        }
                        switch(cfg.GetRewardType())
                        {
                        case RewardType.Goods:
							Event eeet = Singleton<EventManager>.GetSingleton().CreateEvent (EEventName.EN_SHORTPROMPT_SHOW_MSG);
							eeet.AddParam ("MSG", CommonUtils.GetGoodsOrEquipColorText (cfg.mGoodsOrWeaponOriName, (int)cfg.mGoodsCount*upMul));
							Singleton<EventManager>.GetSingleton ().PostEvent (eeet);
                            break;
                        case RewardType.RMB:
                            Event tiSRMB = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                            tiSRMB.AddParam("MSG", CommonUtils.GetRMBColorText((int)cfg.mRMB * upMul));
                            Singleton<EventManager>.GetSingleton().PostEvent(tiSRMB);
                            break;
                            case RewardType.Gold:
                            Event tiS = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                            tiS.AddParam("MSG", CommonUtils.GetJinBiColorText((int)cfg.mGold * upMul));
                            Singleton<EventManager>.GetSingleton().PostEvent(tiS);
                            break;
                        }
                    }
                    break;
            }
        
            return true;
        }
        #endregion
        #region 回调
        /// <summary>
        /// Shared by both close targets: after closing, it clears the player's sign-in prompt flag
        /// and posts EN_SIGNIN_PROMPT_UPDATE so listeners can refresh.
        /// </summary>
        private void CloseButtonOnClick(GameObject obj)
        {
            Close();
            // 关闭提示
            PlayState.mainPlayer.mCompleteMember.mSignNeedPrompt = false;
            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SIGNIN_PROMPT_UPDATE);
            Singleton<EventManager>.GetSingleton().PostEvent(evt);

        }
        private void ShuoMingOnClick(GameObject obj)
        {
            Singleton<UIModulesManager>.GetSingleton().CommonGuiZeShuoMing.ShowCommonGuiZeShuoMing("qiandao");//签到
        }
        /// <summary>
        /// A press down either sends a claim request or shows a tooltip, chosen by the same day and
        /// status tests as Refresh; a release hides both tooltip kinds.
        /// </summary>
        private void PrizeItemOnPress(GameObject obj, bool state)
        {
            if(state)
            {
                // The day comes from the cell name set in Refresh.
                int day=Convert.ToInt32(obj.name);
                SignInPropertyCfg cfg=Singleton<SignInPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)day);
                // Past day: a claimed day shows its tooltip, and an unclaimed one sends a claim
                // request for that day.
                if(day < PlayState.mainPlayer.mCompleteMember.mSignInInfo.mPrizeStatus.Count)
                {
                    if(EQianDaoPrizeStatus.EQDPS_NOPRIZED!=PlayState.mainPlayer.mCompleteMember.mSignInInfo.mPrizeStatus[day-1])
                    {
                        PrizeItemTips(obj,day);
                    }
                    else
                    {
                        CCMsgPrizeOneTimeQianDao request=new CCMsgPrizeOneTimeQianDao();
                        request.DayNumber=day;
                        Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestPrizeQianDao, request);
                    }
                }
                else if(day ==PlayState.mainPlayer.mCompleteMember.mSignInInfo.mPrizeStatus.Count)
                {
                    // Today: an unclaimed day sends a claim, and a double day already at NORMAL is
                    // the VIP second claim; anything else only shows the tooltip.
                    if(EQianDaoPrizeStatus.EQDPS_NOPRIZED==PlayState.mainPlayer.mCompleteMember.mSignInInfo.mPrizeStatus[day-1])
                    {
                        //正常
                        CCMsgPrizeOneTimeQianDao request=new CCMsgPrizeOneTimeQianDao();
                        request.DayNumber=day;
                        Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestPrizeQianDao, request);
                    }
                    else if(EQianDaoPrizeStatus.EQDPS_NORMAL==PlayState.mainPlayer.mCompleteMember.mSignInInfo.mPrizeStatus[day-1]
                        && cfg.IsDouble())//领取会员的
                    {
                        // The second claim is requested only when the player's VIP level reaches
                        // the day's limit. Otherwise a message box offers a button that opens the
                        // VIP UI on its TEQUAN tab.
                        if(PlayState.mainPlayer.Attribute.mVIPLevel>=cfg.mDoubleGetVIPLimit)
                        {
                            CCMsgPrizeOneTimeQianDao request=new CCMsgPrizeOneTimeQianDao();
                            request.DayNumber=day;
                            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestPrizeQianDao, request);
                        }
                        else
                        {
                            Singleton<MsgBox>.GetSingleton().ShowOneButtonCancle(StrTable.getStr(100026),//温馨提示
																				 string.Format(StrTable.getStr(101336),//爱心双倍需要vip等级
																							   cfg.mDoubleGetVIPLimit.ToString()),
																				 "",//空
																				 StrTable.getStr(100357),//vip
																				 (self2)=>{
                                                                        			Event evt=Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_VIP_UI);
							                                                        evt.AddParam("type",VIPUIType.TEQUAN);
							                                                        Singleton<EventManager>.GetSingleton().SendEvent(evt);
                                                                        			Singleton<MsgBox>.GetSingleton().Hide(self2);
																				 },
																				 (self2)=>{Singleton<MsgBox>.GetSingleton().Hide(self2);},
																				 null,
																				 false,
																				 UI2DBase.DepthLevel.Level_5000,
																				 NGUIText.Alignment.Left,
																				 "");
                        }
                    }
                    else
                    {
                         PrizeItemTips(obj,day);
                    }
                }
                else
                {
                    //未领取
                    PrizeItemTips(obj,day);
                }
                // Set after both the tooltip path and the request path, so Update may call Hide
                // even when no tooltip was shown.
                mNonPersistenLogicMember.mTipsShow=true;
                mNonPersistenLogicMember.mOldMousePos.x = Input.mousePosition.x;
                mNonPersistenLogicMember.mOldMousePos.y = Input.mousePosition.y;
            }
            else
            {
                // Release hides both tooltip kinds, since the pressed cell could have shown
                // either.
                Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Hide();
                Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Hide();
                mNonPersistenLogicMember.mTipsShow = false;
            }
        }
        /// <summary>
        /// Shows a tooltip at the pointer that matches the day's reward type: goods use the item
        /// tooltip with the goods name, while RMB and Gold use the common tooltip with
        /// day-formatted text.
        /// </summary>
        private void PrizeItemTips(GameObject obj,int day)
        {
            SignInPropertyCfg cfg = Singleton<SignInPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)day);
            switch (cfg.GetRewardType())
            {
                case RewardType.Goods:
                    Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Show(cfg.mGoodsOrWeaponOriName,
																				  new Vector2(Input.mousePosition.x, 
																							  Input.mousePosition.y),
																				  string.Format(StrTable.getStr(100365),day.ToString()));
                    break;
                case RewardType.RMB:
                    Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Show(string.Format(StrTable.getStr(100366), day.ToString()),
																				  new Vector2(Input.mousePosition.x,
																   							  Input.mousePosition.y),0);
                    break;
                case RewardType.Gold:
                    Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Show(string.Format(StrTable.getStr(100367), day.ToString()),
																				  new Vector2(Input.mousePosition.x,
																							  Input.mousePosition.y),0);
                    break;
            }
        }
        #endregion
    }
}
