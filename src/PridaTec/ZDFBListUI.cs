/*
 * Shows a scrolling list of team dungeon regions. Open builds the screen and shows the player's
 * remaining daily plays against the daily limit. It then fills an NGUI wrap list with two region
 * slots per row, and each slot shows its name, required level, textures and up to four drop items.
 * Clicking a slot opens the team lobby for that relic, or shows a level prompt if the player is
 * too low. Init must run before Open, because it creates the event receiver that delivers
 * team-count updates for the visible slots. Close undoes what Open set up.
 */
using ResourceControl;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PridaTec
{
    public class ZDFBListUI : BaseUI
    {
        #region Members

        /// <summary>
        /// 非持久的逻辑成员
        /// </summary>
        private NonPersistenLogicMember mNonPersistenLogicMember = null;

        /// <summary>
        /// 持久的逻辑成员
        /// </summary>
        private PersistenLogicMember mPersistenLogicMember = null;

        /// <summary>
        /// 事件接收器
        /// </summary>
        private EventReceiver mEventReceiver = null;

        /// <summary>
        /// Prefab name and child paths that Open and the helpers use to find the screen and its
        /// parts.
        /// </summary>
        private string mUIName = "ZuDuiList";
        private string mCiShu = "CiShu/Label";
        private string mItemName = "ZDFBListItem";
        private string mWrapName = "ScrollViewList/Wrap";
        private string mBaoDianTiShi = "BaoDianTiShi";

        #endregion

        #region 组内部函数

        /// <summary>
        /// 注册非持久事件
        /// </summary>
        private void RegistNonPersistenEvent()
        {
            
        }

        /// <summary>
        /// 取消注册非持久事件
        /// </summary>
        private void UnRegistNonPersistenEvent()
        {
            
        }

        /// <summary>
        /// 注册持久事件
        /// </summary>
        private void RegistPersistenEvent()
        {            
            // This event stays registered from Init to UnInit, even while the screen is closed;
            // OnEvent ignores it unless the state is open.
            mEventReceiver.RegisterEvent(EEventName.EN_TUPDATE_ZDFBHOUSECOUNT);
        }

        /// <summary>
        /// 取消注册持久事件
        /// </summary>
        private void UnRegistPersistenEvent()
        {            
            mEventReceiver.UnregisterEvent(EEventName.EN_TUPDATE_ZDFBHOUSECOUNT);
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();
            // The receiver sends every registered event to OnEvent, so it must exist before
            // RegistPersistenEvent is called.
            mEventReceiver = new EventReceiver(new LogicEventHandler(OnEvent));

            RegistPersistenEvent();

            mState = UIModulesState.init;
        }

        /// <summary>
        /// 注销
        /// </summary>
        public override void UnInit()
        {
            UnRegistPersistenEvent();

            mEventReceiver = null;

            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// 打开界面
        /// </summary>
        public void Open()
        {
            // Calling Open while already open does nothing, so the UI and its rows are never built
            // twice.
            if (mState != UIModulesState.open)
            {
                mNonPersistenLogicMember = new NonPersistenLogicMember();

                //1、创建UI
                mUI2DBase = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
                mUI2DBase.Show("");
                // Hides every other 2D UI except this one; Close reverses this with
                // RestoreHideAll.
                UIManager.GetSingleton().HideAll(mUI2DBase);
                mState = UIModulesState.open;

                NewUIModulesManager.GetSingleton().GetUIModules<TopUI>().Open();
                // Routes the shared top bar's back button to OnClickClose, so pressing back closes
                // this screen.
                NewUIModulesManager.GetSingleton().GetUIModules<TopUI>().RegisterBackEvent(OnClickClose, StrTable.getStr(101221), null);

                UIButtonDelayMgr.GetSingleton().Bind(this, CommonUtils.GetComponent<UISprite>(mUI2DBase, mBaoDianTiShi).gameObject, 9, new UIEventListener.VoidDelegate[]{mBaoDianTiShiOnClick});
                mNonPersistenLogicMember.CiShu = mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mCiShu);

                // When no plays remain, the count is drawn with red color markup; otherwise it is
                // green.
                if (PlayState.mainPlayer.mCompleteMember.mRelicPlayTimeLeft <= 0)
                {
                    mNonPersistenLogicMember.CiShu.text = string.Format("[FF0000FF]{0}/[FF0000FF]{1}", PlayState.mainPlayer.mCompleteMember.mRelicPlayTimeLeft, Singleton<GlobalSetup>.GetSingleton().mTeamRelicDailyCount);
                }
                else
                {
                    mNonPersistenLogicMember.CiShu.text = string.Format("[00FF00FF]{0}/[00FF00FF]{1}", PlayState.mainPlayer.mCompleteMember.mRelicPlayTimeLeft, Singleton<GlobalSetup>.GetSingleton().mTeamRelicDailyCount);
                }
                // These region IDs set both the number of rows and which region each slot shows.
                mNonPersistenLogicMember.FBbianhao = Singleton<RelicCfgManager>.GetSingleton().mAllRT_TEAMFBRegionID;
                mNonPersistenLogicMember.FBCount = mNonPersistenLogicMember.FBbianhao.Count;

                mNonPersistenLogicMember.itemCountEveryLine = 2;
                // Rounds up to whole rows of two, so a 5-region list gives (4)/2+1 = 3 rows. An
                // empty list still gives (-1)/2+1 = 1 row, because integer division truncates
                // toward zero, and WrapCallBack then hides both of its slots.
                int len = (mNonPersistenLogicMember.FBCount - 1) / mNonPersistenLogicMember.itemCountEveryLine + 1;

                GameObject ScrollViewList = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mWrapName).gameObject;
                UIWrapContent wrap = mUI2DBase.GetComponent<UIWrapContent>(mUI2DBase.GameObject.transform, mWrapName);
                // Real indices run from 0 down to -(len-1), so with 3 rows they are 0, -1 and -2;
                // WrapCallBack negates them to find the row number.
                wrap.minIndex = -len + 1;
                wrap.maxIndex = 0;
                wrap.onInitializeItem = WrapCallBack;

                GameObject itemPrefab = ResourceManager.LoadPrefabCareLocal(mItemName);
                // At most three row objects are created; the wrap content reuses them as the list
                // scrolls and calls WrapCallBack with each new real index.
                for (int i = 0; i < (len > 3 ? 3 : len); i++)
                {
                    GameObject item = GameObject.Instantiate(itemPrefab) as GameObject;
                    CommonUtils.AddChild(ScrollViewList, item);
                    mNonPersistenLogicMember.mItems.Add(item);

                    for (int j = 1; j <= mNonPersistenLogicMember.itemCountEveryLine; j++)
                    {
                        // Each row has child slots named "1" and "2", each with an Enter button.
                        // OnClick works back from a button to its slot number and row object, so
                        // this hierarchy must not change.
                        UIEventListener.Get(mUI2DBase.GetTransform(item.transform, j.ToString() + "/Enter").gameObject).onClick = OnClick;
                    }
                }

                RegistNonPersistenEvent();

                OpenPost();
            }
        }
        
        void WrapCallBack(GameObject go, int wrapIndex, int realIndex)
        {
            if (mState == UIModulesState.open)
            {
                // Stores the current real index for this reused row object, so OnClick can work
                // out which region a button belongs to.
                mNonPersistenLogicMember.mItemRealIndex[go] = realIndex;

                for (int i = 0; i < mNonPersistenLogicMember.itemCountEveryLine; i++)
                {
                    // Converts row and slot to a list index; for example, realIndex -2 and i 1
                    // give 2*2+1 = 5, which is past the end of a 5-region list.
                    int index = -realIndex * mNonPersistenLogicMember.itemCountEveryLine + i;
                    if (index < mNonPersistenLogicMember.FBCount)
                    {
                        int id = mNonPersistenLogicMember.FBbianhao[index];
                        // Maps the slot object to its region ID. OnEvent searches this map by
                        // value to find which slot should get a team-count update.
                        mNonPersistenLogicMember.myGameObject[go.transform.FindChild((i + 1).ToString()).gameObject] = id;

                        // Rows are reused, so a slot hidden earlier must have its alpha restored
                        // to full.
                        mUI2DBase.GetComponent<UITexture>(go.transform, (i + 1).ToString()).alpha = 1f;
                        Refresh(mUI2DBase.GetTransform(go.transform, (i + 1).ToString()).gameObject, mNonPersistenLogicMember.FBbianhao[index]);
                    }
                    else
                    {
                        // An unused slot in the last row is hidden with a near-zero alpha and is
                        // not deactivated.
                        mUI2DBase.GetComponent<UITexture>(go.transform, (i + 1).ToString()).alpha = 0.002f;
                    }
                }
            }
        }

        /// <summary>
        /// Fills one slot for a region ID: its name from the region config, then level, greying and
        /// textures from each relic whose param string equals the ID, then up to four drop icons.
        /// </summary>
        void Refresh(GameObject go, int id)
        {
            RegionPropertyCfg regionPropertyCfg = Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)id);
            mUI2DBase.GetComponent<UILabel>(go.transform, "Name").text = regionPropertyCfg.mName;

            var allRelicList = Singleton<RelicCfgManager>.GetSingleton().mAllRelicList;
            for (int j = 0; j < allRelicList.Count; j++)
            {
                if (id.ToString() == allRelicList[j].mParam)
                {
                    mUI2DBase.GetComponent<UILabel>(go.transform, "Limit").text = "Lv." + allRelicList[j].mOpenLevel.ToString();
                    // Shows the texture greyed when the player's level is below the relic's open
                    // level, and bright otherwise.
                    if (PlayState.mainPlayer.Attribute.mLevel < allRelicList[j].mOpenLevel) { CommonUtils.BrightGreyTexture(go.transform.GetComponent<UITexture>(), false); }
                    else { CommonUtils.BrightGreyTexture(go.transform.GetComponent<UITexture>(), true); }
                    // The relic texture string holds two comma-separated names: the first is the
                    // main texture, the second the alpha texture.
                    string[] tstr = allRelicList[j].mTexture.Split(',');
                    CommonUtils.SetUIMainTexture(go.transform.GetComponent<UITexture>(), tstr[0]);
                    CommonUtils.SetUIAlphaTexture(go.transform.GetComponent<UITexture>(), tstr[1]);
                }
            }

            // The drop config key is the region ID times ten plus one; for example, region 305
            // uses drop entry 3051.
            int iDT_Region = id * 10 + 1;
            RegionDropPropertyCfg propertyCfg = Singleton<RegionDropPropertyCfgMgr>.GetSingleton().GetPropertyCfg(iDT_Region);
            List<AnyItemUI> anyitemUIList = new List<AnyItemUI>();
            List<AnyItemInfo> anyitemInfoList = propertyCfg.GetDropViewInfo();
            // There are four fixed drop slots, "JiangPing/0" to "JiangPing/3". Slots beyond the
            // number of drops are hidden, and filled slots are shown.
            for (int i = 0; i < 4; i++)
            {
                if (i < anyitemInfoList.Count)
                {
                    anyitemUIList.Add(new AnyItemUI(this, mUI2DBase.GetTransform(go.transform, "JiangPing/" + Convert.ToString(i)).gameObject, anyitemInfoList[i]));

                    GoodsPropertyCfg goodsPropertyCfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(anyitemInfoList[i].mID);
                    // The "SuiPian" marker is shown only on drops whose goods type is one of the
                    // two fragment types.
                    if (goodsPropertyCfg.mAttribute == PublicEnum.EGoodsPropertyType.EPT_EQUIPMENT_JUEXING_MATERIAL_SUIPIAN
                        || goodsPropertyCfg.mAttribute == PublicEnum.EGoodsPropertyType.EPT_WUJIANG_SUIPIAN)
                    {
                        CommonUtils.GetGameObject(go, "JiangPing/" + Convert.ToString(i) + "/SuiPian").SetActive(true);
                    }
                    else
                    {
                        CommonUtils.GetGameObject(go, "JiangPing/" + Convert.ToString(i) + "/SuiPian").SetActive(false);
                    }

                    CommonUtils.VisableIconByAlpha(mUI2DBase.GetTransform(go.transform, "JiangPing/" + Convert.ToString(i)).gameObject.GetComponent<UIWidget>(), true);
                }
                else
                {
                    CommonUtils.VisableIconByAlpha(mUI2DBase.GetTransform(go.transform, "JiangPing/" + Convert.ToString(i)).gameObject.GetComponent<UIWidget>(), false);
                }
            }
        }

        void OnClick(GameObject obj)
        {
            // The guide step is ended before the state check, so a click counts for the guide even
            // when the screen is not open.
            GuideUI.Instance().GuideEnd(obj.GetInstanceID());
            
            if (mState == UIModulesState.open)
            {
                // The clicked object is the Enter button: its parent is the slot named "1" or "2",
                // and the slot's parent is the row object recorded by WrapCallBack.
                if (mNonPersistenLogicMember.mItemRealIndex.ContainsKey(obj.transform.parent.parent.gameObject))
                {
                    // Same index formula as WrapCallBack; for example, real index -1 and slot "2"
                    // give 1*2+2-1 = 3.
                    int index = -mNonPersistenLogicMember.mItemRealIndex[obj.transform.parent.parent.gameObject] * mNonPersistenLogicMember.itemCountEveryLine + Convert.ToInt32(obj.transform.parent.name) - 1;
                    if (index < mNonPersistenLogicMember.FBCount)
                    {
                        int id = mNonPersistenLogicMember.FBbianhao[index];

                        var allRelicList = Singleton<RelicCfgManager>.GetSingleton().mAllRelicList;
                        for (int j = 0; j < allRelicList.Count; j++)
                        {
                            if (id.ToString() == allRelicList[j].mParam)
                            {
                                var relicCfg = allRelicList[j];
                                // The lobby opens only if the player's level is at least the
                                // relic's open level. Otherwise a short message is posted with the
                                // required level filled into string 101222.
                                if (PlayState.mainPlayer.Attribute.mLevel >= relicCfg.mOpenLevel)
                                {
                                    NewUIModulesManager.GetSingleton().GetUIModules<MultiPlayerFBDatingUI>().Open(relicCfg);
                                }
                                else
                                {
                                    Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                                    evt.AddParam("MSG", string.Format(StrTable.getStr(101222), relicCfg.mOpenLevel));
                                    Singleton<EventManager>.GetSingleton().PostEvent(evt);
                                }
                            }
                        }
                    }
                }
            }
        }

        void OnClickClose(GameObject go)
        {
            Close();
        }

        /// <summary>
        /// 关闭界面
        /// </summary>
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                // Undoes the HideAll from Open before the screen itself is destroyed.
                UIManager.GetSingleton().RestoreHideAll();

                UnRegistNonPersistenEvent();
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;

                // Releases the top bar's back button that Open registered.
                NewUIModulesManager.GetSingleton().GetUIModules<TopUI>().UnRegisterBackEvent();

                mUI2DBase.Hide();
                UIManager.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                
                mState = UIModulesState.close;
                // The state is set to closed before ClosePost runs, so a second Close does
                // nothing.
                ClosePost("");
            }
        }

        /// <summary>
        /// 处理事件
        /// </summary>
        /// <param name="evt">事件对象</param>
        private bool OnEvent(Event evt)
        {
            switch (evt.GetName())
            {
                // The team-count update is applied only while the screen is open and the slot map
                // exists.
                case EEventName.EN_TUPDATE_ZDFBHOUSECOUNT: if (mState == UIModulesState.open)
                    {
                        NetProto.MsgTeamList msgTeamList = evt.GetParam("info") as NetProto.MsgTeamList;
                        RelicCfg relicCfg = null;
                        var allRelicList = Singleton<RelicCfgManager>.GetSingleton().mAllRelicList;
                        // The loop does not stop at the first match, so if several relics share
                        // the target ID, the last one is used.
                        for (int j = 0; j < allRelicList.Count; j++)
                        {
                            if (allRelicList[j].mID == msgTeamList.targetid)
                            {
                                relicCfg = allRelicList[j];
                            }
                        }

                        if (relicCfg != null)
                        {
                            // Finds the slot whose region ID equals the relic's param parsed as an
                            // integer. If no slot matches, FirstOrDefault gives a default pair
                            // with a null key, and the update is skipped.
                            GameObject mgo = mNonPersistenLogicMember.myGameObject.FirstOrDefault(q => q.Value == int.Parse(relicCfg.mParam)).Key as GameObject;
                            if (mgo != null)
                            {
                                // The room label in that slot shows how many teams the message
                                // lists.
                                mUI2DBase.GetComponent<UILabel>(mgo.transform, "FangJian/Label").text = msgTeamList.oneTeam.Count.ToString();
                            }
                        }
                    }
                    break;
                default: break;
            }
            // Returns false for every event, including the one it handles.
            return false;
        }

        public void Refresh()
        {
            mNonPersistenLogicMember.CiShu.text = "5/10";
        }
        
        /// <summary>
        /// 每帧更新
        /// </summary>
        public override void Update(float deltaTime)
        {

        }

        /// <summary>
        /// Opens the shared help screen with the team dungeon key; the button delay binding in Open
        /// routes clicks here.
        /// </summary>
        void mBaoDianTiShiOnClick(GameObject go)
        {
            NewUIModulesManager.GetSingleton().GetUIModules<BaoDianCommonUI>().Open("TeamFB", "PlayingInstrution");
        }
        #endregion

        /// <summary>
        /// 非持久的逻辑成员
        /// </summary>
        private class NonPersistenLogicMember
        {
            /// <summary>
            /// Built fresh each time the screen opens and dropped in Close, so row maps and slot
            /// IDs never carry over between openings.
            /// </summary>
            public int FBCount;
            public int itemCountEveryLine;
            public NetProto.MsgTeamList mMsgTeamList;
            public UILabel CiShu;
            public List<GameObject> mItems = new List<GameObject>();
            /// <summary>
            /// Keyed by reused row objects, so each scroll overwrites a row's entry rather than
            /// adding a new one.
            /// </summary>
            public Dictionary<GameObject, int> mItemRealIndex = new Dictionary<GameObject, int>();
            public Dictionary<GameObject, int> myGameObject = new Dictionary<GameObject, int>();
            public List<int> FBbianhao = new List<int>();

            public void Destory()
            {
            }
        }

        /// <summary>
        /// 持久的逻辑成员
        /// </summary>
        private class PersistenLogicMember
        {
        }
    }
}
