/*
 * Shows a ranking list for exchanges as a 2D popup. Open creates the UI through UIManager and
 * wires the close, help and my-rank buttons. Refresh fills a UITable from a
 * CCMsgLTExchangeRankListInfo message. Ranks 1 to 10 get fixed slots, and higher ranks follow in
 * message order, with divider lines where ranks skip. The player's own row is kept so the my-rank
 * button can scroll to it, and Close destroys the UI and clears the cached rows so the next
 * Refresh builds them again.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using NetProto;
using ResourceControl;

namespace PridaTec
{
    public class ExchangeRankList
    {
        /// <summary>
        /// Child paths relative to the popup's root object, resolved with FindChild each time they
        /// are needed.
        /// </summary>
        string mUIName = "ExchangeRankList";
        string mCloseBtn = "XianShi_5_20/CloseBtn";
        string mMyRankBtn = "XianShi_5_20/MyRankBtn";

        string mScrollView = "XianShi_5_20/ScrollView";
        string mTable = "XianShi_5_20/ScrollView/Table";
        string mHelp = "XianShi_5_20/Help";

        /// <summary>
        /// Prefab names loaded through ResourceManager: one row template and one divider line.
        /// </summary>
        string mRankItem = "ExchangeRankItem";
        string mFenGetXiang = "RankListFenGeLine";

        /// <summary>
        /// Child names looked up inside each instantiated row prefab.
        /// </summary>
        string mTouXiang = "TouXiang";
        string mLevel = "Level";
        string mName = "Name";
        string mExchangeNum = "ExchangeNum";
        string mExchangeNumLabel = "ExchangeNumLabel";
        string mPaiMing123 = "PaiMing123";
        string mPaiMing = "PaiMing";
        string mDiBan = "DiBan";

        /// <summary>
        /// Gates the public methods: Open does nothing when already open, and Close and Refresh act
        /// only while open.
        /// </summary>
        UIModulesState mState;
        UI2DBase mUI2DBase;

        /// <summary>
        /// Holds the DiBan child of each row drawn from real rank data; placeholder rows and
        /// dividers are not added. A non-empty list makes Refresh return early, so it also marks
        /// the table as built until Close clears it. Loop locals in Refresh share this name, which
        /// is why the adds use "this.".
        /// </summary>
        List<GameObject> rankListItem = new List<GameObject>();

        /// <summary>
        /// Instance of the main player's row, or null when the player's name is not in the list;
        /// OnClickMyRank uses it to choose between scrolling and a prompt.
        /// </summary>
        GameObject selfRecord = null;
        /// <summary>
        /// Reference local y values for the first row and the resting scroll view, used to work out
        /// the scroll offset in OnClickMyRank.
        /// </summary>
        float firstPosY = -49.58f;
        float scrollPosY = -4.8f;

        /// <summary>
        /// Only records the state; no UI exists until Open.
        /// </summary>
        public void Init()
        {
            mState = UIModulesState.init;
        }

        public void UnInit()
        {
            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// The early return stops a second UI being created and the button handlers from being
        /// added twice.
        /// </summary>
        public void Open()
        {
            if (UIModulesState.open == mState)
            {
                return;
            }

            // A new UI instance is created on every Open, so the handlers below are attached to
            // fresh objects each time.
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);

            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild (mCloseBtn).gameObject).onClick += OnClickClose;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild (mHelp).gameObject).onClick += OnClickHelp;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild (mMyRankBtn).gameObject).onClick += OnClickMyRank;

            mUI2DBase.Show("");

			// The state is set last; Refresh ignores messages until this point.
			mState = UIModulesState.open;
        }

        /// <summary>
        /// Hides and then destroys the UI, and drops references into it. Clearing rankListItem lets
        /// the next Refresh rebuild the table, and selfRecord would otherwise point at a destroyed
        /// object.
        /// </summary>
        public void Close()
        {
            if (UIModulesState.open == mState)
            {
				mUI2DBase.Hide();

				Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);

				mUI2DBase = null;
                
                rankListItem.Clear();
                selfRecord = null;

                mState = UIModulesState.close;
            }
        }

        public void OnClickClose(GameObject go)
		{
            Close();
        }

        public void OnClickHelp(GameObject go)
        {
            // Opens the shared rules dialog with the key for this ranking.
            Singleton<UIModulesManager>.GetSingleton().CommonGuiZeShuoMing.ShowCommonGuiZeShuoMing ("duihuanpaihang");
		}

        public void OnClickMyRank(GameObject go)
        {
            if (selfRecord != null)
            {
                // pos1 is how far the own row sits below the first row's position, and pos2 is how
                // far the scroll view has already moved from its resting y. Moving by their
                // difference brings the own row to the top. For example, a row at -249.58 gives
                // pos1 = 200, and a scroll view at -4.8 gives pos2 = 0, so the move is (0, 200,
                // 0).
                float pos1 = firstPosY - selfRecord.transform.localPosition.y;
                float pos2 = mUI2DBase.GameObject.transform.FindChild(mScrollView).localPosition.y - scrollPosY;
                
                mUI2DBase.GameObject.transform.FindChild(mScrollView).gameObject.GetComponent<UIScrollView>().MoveRelative(new Vector3(0, pos1 - pos2, 0));
            }
            else
            {
                // With no own row, a short prompt event carries string 100238 instead.
                Event _event = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                _event.AddParam("MSG", StrTable.getStr(100238));

                Singleton<EventManager>.GetSingleton().PostEvent(_event);
            }
        }

        /// <summary>
        /// Attached to every data row, but it has no effect.
        /// </summary>
        public void OnClickRankList(GameObject go)
        {

        }

        public void Refresh(CCMsgLTExchangeRankListInfo info)
        {
            // Messages that arrive while closed are dropped.
            if (mState != UIModulesState.open)
            {
                return;
            }
            // Only the first message after Open is drawn, and later ones are ignored until Close
            // clears the list.
            if (rankListItem.Count > 0)
            {
                return;
            }

            // Matches the player by name and stores the rank in exchangeInATimeInfo. If no entry
            // matches, the stored rank is left unchanged.
            CCMsgRankListItem item = info.rankList.Find((xxx) => { return xxx.name == PlayState.mainPlayer.Attribute.mName; });
            if (item != null)
            {
                PlayState.mainPlayer.mCompleteMember.exchangeInATimeInfo.myExchangeRank = item.rank;
            }

            // Loaded once and then instantiated for each row.
            GameObject srcItem = ResourceManager.LoadPrefabCareLocal(mRankItem);
            GameObject srcFenGeXiang = ResourceManager.LoadPrefabCareLocal(mFenGetXiang);
            GameObject table = mUI2DBase.GameObject.transform.FindChild(mTable).gameObject;

            // Ranks 1 to 10 are always checked, whatever the list holds. For each rank, the entry
            // with that exact rank is searched for.
            for (int i = 1; i <= 10; i++)
            {
                CCMsgRankListItem rankListItem = info.rankList.Find((xxx)=>{return xxx.rank == i; });
                if (rankListItem == null)
                {
                    // A missing top-ten rank gets a placeholder row only when its prize LimitCnt
                    // is above zero. This reads listExhangeRankPrize at index i-1, so that list
                    // needs an entry for every missing rank up to 10.
                    if (PlayState.mainPlayer.mCompleteMember.exchangeInATimeInfo.listExhangeRankPrize[i-1].LimitCnt > 0)
                    {
                        GameObject go = GameObject.Instantiate(srcItem) as GameObject;
                        
                        // Ranks 1 to 3 use a single PaiMing123 sprite, and the rest show digit
                        // children under PaiMing.
                        if (i <= 3)
                        {
                            go.transform.FindChild(mPaiMing).gameObject.SetActive(false);

                            go.transform.FindChild(mPaiMing123).gameObject.SetActive(true);

                            string[] img = Singleton<PublicIconPropertyCfg>.GetSingleton().GetJJC123Name(i);
                            CommonUtils.SetIcon(go.transform.FindChild(mPaiMing123).gameObject.GetComponent<UISprite>(), img[0], img[1]);
                        }
                        else
                        {
                            go.transform.FindChild(mPaiMing).gameObject.SetActive(true);
                            go.transform.FindChild(mPaiMing123).gameObject.SetActive(false);
                            CommonUtils.SetTextureNumber(i,
                                                         go.transform.FindChild(mPaiMing + "/" + 4).gameObject,
                                                         go.transform.FindChild(mPaiMing + "/" + 3).gameObject,
                                                         go.transform.FindChild(mPaiMing + "/" + 2).gameObject,
                                                         go.transform.FindChild(mPaiMing + "/" + 1).gameObject);
                        }

                        // Placeholders leave level and exchange count blank. The name label shows
                        // string 100239 formatted with LimitCnt. They get no click handler and are
                        // not added to rankListItem.
                        go.transform.FindChild(mLevel).gameObject.GetComponent<UILabel>().text = "";

                        go.transform.FindChild(mName).gameObject.GetComponent<UILabel>().text = string.Format(StrTable.getStr(100239), PlayState.mainPlayer.mCompleteMember.exchangeInATimeInfo.listExhangeRankPrize[i-1].LimitCnt);

                        go.transform.FindChild(mExchangeNum).gameObject.GetComponent<UILabel>().text = "";
                        go.transform.FindChild(mExchangeNumLabel).gameObject.SetActive(false);

                        go.transform.parent = table.transform;
                        go.transform.localPosition = Vector3.zero;
                        go.transform.localScale = Vector3.one;

                        // Asks the table to lay out again after each child is added.
                        table.GetComponent<UITable>().repositionNow = true;
                    }
                }
                else
                {
                    GameObject go = GameObject.Instantiate(srcItem) as GameObject;

                    // Name equality marks the player's own row. Its DiBan sprite is swapped so the
                    // row looks different.
                    if (PlayState.mainPlayer.Attribute.mName == rankListItem.name)
                    {
                        selfRecord = go;

                        CommonUtils.SetIcon(go.transform.FindChild(mDiBan).gameObject.GetComponent<UISprite>(), "JiChuTuBiao_New_2", "diban6");
                    }

                    if (rankListItem.rank <= 3)
                    {
                        go.transform.FindChild(mPaiMing).gameObject.SetActive(false);

                        go.transform.FindChild(mPaiMing123).gameObject.SetActive(true);

                        // Here rank equals i, so the top-three icon is chosen by the same number.
                        string[] img = Singleton<PublicIconPropertyCfg>.GetSingleton().GetJJC123Name(i);
                        CommonUtils.SetIcon(go.transform.FindChild(mPaiMing123).gameObject.GetComponent<UISprite>(), img[0], img[1]);
                    }
                    else
                    {
                        go.transform.FindChild(mPaiMing).gameObject.SetActive(true);
                        go.transform.FindChild(mPaiMing123).gameObject.SetActive(false);
                        CommonUtils.SetTextureNumber(rankListItem.rank,
                                                     go.transform.FindChild(mPaiMing + "/" + 4).gameObject,
                                                     go.transform.FindChild(mPaiMing + "/" + 3).gameObject,
                                                     go.transform.FindChild(mPaiMing + "/" + 2).gameObject,
                                                     go.transform.FindChild(mPaiMing + "/" + 1).gameObject);
                    }

                    // Head icon atlas and sprite come from the entry's resID.
                    PlayerHeadImg smaillHeadImg = Player.GetSmallHeadImg((uint)rankListItem.resID);
                    CommonUtils.SetIcon(go.transform.FindChild(mTouXiang).gameObject.GetComponent<UISprite>(), smaillHeadImg.headImgAltas, smaillHeadImg.headImg);

                    go.transform.FindChild(mLevel).gameObject.GetComponent<UILabel>().text = Convert.ToString(rankListItem.level);

                    go.transform.FindChild(mName).gameObject.GetComponent<UILabel>().text = Convert.ToString(rankListItem.name);

                    // String 100240 is formatted with the entry's value.
                    go.transform.FindChild(mExchangeNum).gameObject.GetComponent<UILabel>().text = string.Format(StrTable.getStr(100240), rankListItem.value);

                    go.transform.parent = table.transform;
                    go.transform.localPosition = Vector3.zero;
                    go.transform.localScale = Vector3.one;

                    table.GetComponent<UITable>().repositionNow = true;

                    // Assigned with "=" rather than "+=", so any earlier click handler on this row
                    // is replaced.
                    UIEventListener.Get(go).onClick = OnClickRankList;

                    // Records the row's DiBan child, which also marks the table as built.
                    this.rankListItem.Add(go.transform.FindChild(mDiBan).gameObject);
                }
            }

            // A second pass over the whole list in message order draws only ranks above 10.
            for (int i = 0; i < info.rankList.Count; i++)
            {
                CCMsgRankListItem rankListItem = info.rankList[i];
                if(rankListItem.rank > 10)
                {
                    // The gap test compares with the preceding list element, not with the last
                    // drawn row. For example, ranks 9 then 15 give a divider before 15, while 16
                    // right after 15 gets none. The first element never gets a divider.
                    if (i > 0 && rankListItem.rank > (info.rankList[i-1].rank + 1))
                    {
                        GameObject goFenGeXiang = GameObject.Instantiate(srcFenGeXiang) as GameObject;
                        CommonUtils.AddChild(table, goFenGeXiang);
                        table.GetComponent<UITable>().repositionNow = true;
                    }

                    GameObject go = GameObject.Instantiate(srcItem) as GameObject;

                    if (PlayState.mainPlayer.Attribute.mName == rankListItem.name)
                    {
                        selfRecord = go;

                        CommonUtils.SetIcon(go.transform.FindChild(mDiBan).gameObject.GetComponent<UISprite>(), "JiChuTuBiao_New_2", "diban6");
                    }
                    
                    List<int> ls = new List<int>();
                    if (rankListItem.rank <= 3)
                    {
                        go.transform.FindChild(mPaiMing).gameObject.SetActive(false);
                        
                        go.transform.FindChild(mPaiMing123).gameObject.SetActive(true);
                        
                        string[] img = Singleton<PublicIconPropertyCfg>.GetSingleton().GetJJC123Name(i);
                        CommonUtils.SetIcon(go.transform.FindChild(mPaiMing123).gameObject.GetComponent<UISprite>(), img[0], img[1]);
                    }
                    else
                    {
                        // Splits the rank into decimal digits, most significant first, with
                        // leading zeros dropped. For example, 305 gives 3, 0, 5 and 42 gives 4, 2.
                        // This covers ranks below 10000.
                        if (rankListItem.rank % 10000 / 1000 != 0)
                        {
                            ls.Add(rankListItem.rank % 10000 / 1000);
                            ls.Add(rankListItem.rank % 1000 / 100);
                            ls.Add(rankListItem.rank % 100 / 10);
                            ls.Add(rankListItem.rank % 10);
                        }
                        else if (rankListItem.rank % 1000 / 100 != 0)
                        {
                            ls.Add(rankListItem.rank % 1000 / 100);
                            ls.Add(rankListItem.rank % 100 / 10);
                            ls.Add(rankListItem.rank % 10);
                        }
                        else if (rankListItem.rank % 100 / 10 != 0)
                        {
                            ls.Add(rankListItem.rank % 100 / 10);
                            ls.Add(rankListItem.rank % 10);
                        }
                        else
                        {
                            ls.Add(rankListItem.rank % 10);
                        }

                        go.transform.FindChild(mPaiMing).gameObject.SetActive(true);
                        go.transform.FindChild(mPaiMing123).gameObject.SetActive(false);
                        // All four digit slots are hidden first, and then slots 1 to n are shown
                        // in reading order. A three-digit rank therefore leaves slot 4 hidden.
                        go.transform.FindChild(mPaiMing + "/" + 1).gameObject.SetActive(false);
                        go.transform.FindChild(mPaiMing + "/" + 2).gameObject.SetActive(false);
                        go.transform.FindChild(mPaiMing + "/" + 3).gameObject.SetActive(false);
                        go.transform.FindChild(mPaiMing + "/" + 4).gameObject.SetActive(false);
                        
                        for (int j = 0; j < ls.Count; j++)
                        {
                            string[] img = Singleton<PublicIconPropertyCfg>.GetSingleton().GetJJCNumberName(ls[j]);

                            string objName = mPaiMing + "/" + Convert.ToString(j + 1);
                            go.transform.FindChild(objName).gameObject.SetActive(true);
                            CommonUtils.SetIcon(go.transform.FindChild(objName).gameObject.GetComponent<UISprite>(), img[0], img[1]);
                        }
                    }
                    
                    PlayerHeadImg smaillHeadImg = Player.GetSmallHeadImg((uint)rankListItem.resID);
                    CommonUtils.SetIcon(go.transform.FindChild(mTouXiang).gameObject.GetComponent<UISprite>(), smaillHeadImg.headImgAltas, smaillHeadImg.headImg);
                    
                    go.transform.FindChild(mLevel).gameObject.GetComponent<UILabel>().text = Convert.ToString(rankListItem.level);
                    
                    go.transform.FindChild(mName).gameObject.GetComponent<UILabel>().text = Convert.ToString(rankListItem.name);
                    
                    // Unlike the top ten, the count here is the raw value with string 100241
                    // appended.
                    go.transform.FindChild(mExchangeNum).gameObject.GetComponent<UILabel>().text = rankListItem.value.ToString() + StrTable.getStr(100241);
                    
                    go.transform.parent = table.transform;
                    go.transform.localPosition = Vector3.zero;
                    go.transform.localScale = Vector3.one;
                    
                    table.GetComponent<UITable>().repositionNow = true;
                    
                    UIEventListener.Get(go).onClick = OnClickRankList;
                    
                    this.rankListItem.Add(go.transform.FindChild(mDiBan).gameObject);
                }
            }
            
            // Forces an immediate layout once every row exists, on top of the queued repositionNow
            // requests.
            table.GetComponent<UITable>().Reposition ();
        }
    }
}
