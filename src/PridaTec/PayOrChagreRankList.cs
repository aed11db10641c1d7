/*
 * Builds and shows a ranking list for a timed spending or recharge activity. Open creates the view
 * and hooks the close, help and my-rank buttons. Refresh then fills the table from a server
 * message: one row per ranked player and, for configured ranks nobody holds, a placeholder row
 * describing the requirement. Rows are sorted by rank before being parented to the table.
 * mCurActType, set in Refresh, picks the spending or recharge variant of the texts. selfRecord
 * keeps the local player's row for the my-rank button. Close destroys the view and clears the row
 * lists, so the next opening builds them again.
 */
using ResourceControl;
using System;
using System.Collections.Generic;
using UnityEngine;
using NetProto;

namespace PridaTec
{
    public class PayOrChagreRankList
    {
        private string mUIName = "PayOrChagreRankList";

        private string mTitle = "XianShi_5_20/Title";
        private string mCloseBtn = "XianShi_5_20/CloseBtn";
        private string mMyRankBtn = "XianShi_5_20/MyRankBtn";
        private string mScrollView = "XianShi_5_20/ScrollView";
        private string mTable = "XianShi_5_20/ScrollView/Table";
        private string mHelp = "XianShi_5_20/Help";
        private string mMyRank = "XianShi_5_20/MyRank";
        /// <summary>
        /// Prefab name for one row, used for both player rows and placeholder rows.
        /// </summary>
        private string mRankItem = "PayOrChagreRankItem";
        private string mFenGetXiang = "RankListFenGeLine";
        private string mTouXiang = "TouXiang";
        private string mLevel = "Level";
        private string mName = "Name";
        private string mExchangePrompt = "ExchangeNumLabel";
        private string mExchangeNum = "ExchangeNum";

        private string mPaiMing123 = "PaiMing123";
        private string mPaiMing = "PaiMing";
        private string mDiBan = "DiBan";

        private string mQueShiShuoMing1 = "QueShiShuoMing1";
        private string mQueShiShuoMing2 = "QueShiShuoMing2";


        /// <summary>
        /// Gets one entry per row built from server data, holding that row's DiBan child;
        /// placeholder rows are not added here.
        /// </summary>
        private List<GameObject> rankListItem = new List<GameObject>();
        /// <summary>
        /// Every row, player or placeholder, paired with its rank; Refresh sorts this list before
        /// parenting the rows.
        /// </summary>
        private List<RankItemObj> rankObjItem = new List<RankItemObj>();

        /// <summary>
        /// Reference values for OnClickMyRank: a row's local Y is measured against firstPosY, and
        /// the scroll view's local Y against scrollPosY.
        /// </summary>
        private float firstPosY = -49.58f;
        private float scrollPosY = -4.8f;

        /// <summary>
        /// Stays ACT_NONE until the first Refresh, so help and my-rank prompts before then take the
        /// non-spending branch.
        /// </summary>
        private ActivityType mCurActType = ActivityType.ACT_NONE;

        private UIModulesState mState;
        private UI2DBase mUI2DBase;
        /// <summary>
        /// The local player's row, or null if the player is not in the received list.
        /// </summary>
        private GameObject selfRecord;

        private class RankItemObj
        {
            public int mRank;
            public GameObject mObj;
            public RankItemObj(int rank, GameObject obj)
            {
                mRank = rank;
                mObj = obj;
            }
        }

        public void Init()
        {
            mState = UIModulesState.init;
        }
        public void UnInit()
        {
            mState = UIModulesState.unInit;
        }
        public void Open()
        {
            if (UIModulesState.open == mState)
                return;
            mUI2DBase = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mCloseBtn).gameObject).onClick += OnClickClose;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mHelp).gameObject).onClick += OnClickHelp;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mMyRankBtn).gameObject).onClick += OnClickMyRank;
            mUI2DBase.Show();
            mState = UIModulesState.open;
        }
        public void Close()
        {
            if (UIModulesState.open == mState)
            {
                mUI2DBase.Hide();
                UIManager.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                rankListItem.Clear();
                rankObjItem.Clear();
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
            // Any activity type other than ACT_TIME_RANKPAY opens the recharge rules.
            UIModulesManager.GetSingleton().CommonGuiZeShuoMing.ShowCommonGuiZeShuoMing(mCurActType == ActivityType.ACT_TIME_RANKPAY ? "xiaofeipaihang" : "chongzhipaihang");
        }
        public void OnClickMyRank(GameObject go)
        {
            if (selfRecord != null)
            {
                // Scrolls so the own row lands where the first row sits. Example: an own row at
                // local Y -249.58 gives rowOffsetY 200; with the scroll view still at -4.8,
                // scrollOffsetY is 0 and the view moves 200 on Y. If the view has already moved by
                // 50, only 150 more is applied.
                var rowOffsetY = firstPosY - selfRecord.transform.localPosition.y;
                var scrollOffsetY = mUI2DBase.GameObject.transform.FindChild(mScrollView).localPosition.y - scrollPosY;
                mUI2DBase.GameObject.transform.FindChild(mScrollView).gameObject.GetComponent<UIScrollView>()
                    .MoveRelative(new Vector3(0, rowOffsetY - scrollOffsetY));
            }
            else
            {
                // With no own row, a short prompt is posted instead, using a different string for
                // each activity type.
                var evt = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt.AddParam("MSG", mCurActType == ActivityType.ACT_TIME_RANKPAY ? StrTable.getStr(100343) : StrTable.getStr(100344));
                EventManager.GetSingleton().PostEvent(evt);
            }
        }
        public void OnClickRankList(GameObject go)
        {

        }
        public void Refresh(CCMsgMyTimeRankActicityInfo info, ActivityType actType)
        {
            // Refresh does nothing while closed, and once player rows have been built it does not
            // rebuild, so later messages during the same opening are ignored.
            if (mState != UIModulesState.open)
                return;
            if (rankListItem.Count > 0)
                return;
            mCurActType = actType;
            // The row prefab is loaded once here and instantiated for each player row and
            // placeholder below.
            var new_tiaomu = ResourceManager.LoadPrefabCareLocal(mRankItem);
            ResourceManager.LoadPrefabCareLocal(mFenGetXiang);
            var table = mUI2DBase.GameObject.transform.FindChild(mTable).gameObject;

            for (int i = 0; i < info.items.Count; ++i)
            {
                var item = info.items[i];
                var rankItem = GameObject.Instantiate(new_tiaomu) as GameObject;
                // The own row is found by comparing the local player's name with the entry's
                // account; if several match, the last one is kept.
                if (PlayState.mainPlayer.Attribute.mName == item.account)
                {
                    selfRecord = rankItem;
                    CommonUtils.SetIcon(rankItem.transform.FindChild(mDiBan).gameObject.GetComponent<UISprite>(), "JiChuTuBiao_New_2", "diban6");
                }
                // Ranks 1 to 3 use an icon from PublicIconPropertyCfg. Higher ranks are drawn as
                // digits across the four PaiMing children, passed from 4 down to 1.
                if (item.rank <= 3)
                {
                    rankItem.transform.FindChild(mPaiMing).gameObject.SetActive(false);
                    rankItem.transform.FindChild(mPaiMing123).gameObject.SetActive(true);
                    var rankIcon = Singleton<PublicIconPropertyCfg>.GetSingleton().GetJJC123Name(item.rank);
                    CommonUtils.SetIcon(rankItem.transform.FindChild(mPaiMing123).gameObject.GetComponent<UISprite>(), rankIcon[0], rankIcon[1]);
                }
                else
                {
                    rankItem.transform.FindChild(mPaiMing).gameObject.SetActive(true);
                    rankItem.transform.FindChild(mPaiMing123).gameObject.SetActive(false);
                    CommonUtils.SetTextureNumber(item.rank,
                        rankItem.transform.FindChild(mPaiMing + "/4").gameObject,
                        rankItem.transform.FindChild(mPaiMing + "/3").gameObject,
                        rankItem.transform.FindChild(mPaiMing + "/2").gameObject,
                        rankItem.transform.FindChild(mPaiMing + "/1").gameObject);
                }
                var img = Player.GetSmallHeadImg((uint)item.resID);
                CommonUtils.SetIcon(rankItem.transform.FindChild(mTouXiang).gameObject.GetComponent<UISprite>(), img.headImgAltas, img.headImg);
                rankItem.transform.FindChild(mLevel).gameObject.GetComponent<UILabel>().text = Convert.ToString(item.level);
                rankItem.transform.FindChild(mName).gameObject.GetComponent<UILabel>().text = Convert.ToString(item.account);
                rankItem.transform.FindChild(mExchangePrompt).gameObject.GetComponent<UILabel>().text = mCurActType == ActivityType.ACT_TIME_RANKPAY ? StrTable.getStr(101139) : StrTable.getStr(101140);
                // Amounts are formatted with "N0", e.g. 12345 becomes "12,345" under an English
                // culture, followed by a unit string chosen by activity type.
                rankItem.transform.FindChild(mExchangeNum).gameObject.GetComponent<UILabel>().text = string.Format("{0}{1}", item.dealNum.ToString("N0"), mCurActType == ActivityType.ACT_TIME_RANKPAY ? StrTable.getStr(100276) : StrTable.getStr(100277));
                UIEventListener.Get(rankItem).onClick = OnClickRankList;

                // Only player rows go into rankListItem, which is the list the guard at the top of
                // Refresh checks.
                rankListItem.Add(rankItem.transform.FindChild(mDiBan).gameObject);
                rankObjItem.Add(new RankItemObj(item.rank, rankItem));
            }

            // The limit table for this sub-activity gives rank ranges, and the largest rank in it
            // sets how far the list is padded with placeholders.
            var rankPayInfo = mCurActType == ActivityType.ACT_TIME_RANKPAY ? ActivityPropertyMgr.GetSingleton().GetRankPayLimitInfo(info.subId) : ActivityPropertyMgr.GetSingleton().GetRankChagreLimitInfo(info.subId);
            int maxRank = 0;
            for (int i = 0; i < rankPayInfo.Count; ++i)
            {
                if (maxRank < rankPayInfo[i].rank)
                    maxRank = rankPayInfo[i].rank;
            }

            // Each rank from 1 to maxRank that no player holds gets a placeholder if some entry's
            // range upRank..rank contains it. Example: ranges 1-3 and 4-10 with players at ranks 1
            // and 2 give placeholders for 3 through 10. A rank no range covers stays empty.
            for (int i = 1; i <= maxRank; ++i)
            {
                var rankObj = rankObjItem.Find(x => x.mRank == i);
                if (rankObj == null)
                {
                    // 创建
                    var keshi = rankPayInfo.Find(x => x.upRank <= i && x.rank >= i);
                    if (keshi != null)
                    {
                        var rankItem = GameObject.Instantiate(new_tiaomu) as GameObject;

                        if (mCurActType == ActivityType.ACT_TIME_RANKPAY)
                        {
                            rankItem.transform.FindChild(mQueShiShuoMing1).gameObject.GetComponent<UILabel>().text = StrTable.getStr(101141);
                            // The requirement text inserts the range's limitZuanShi, formatted
                            // with group separators.
                            rankItem.transform.FindChild(mQueShiShuoMing2).gameObject.GetComponent<UILabel>().text = string.Format(StrTable.getStr(101142), keshi.limitZuanShi.ToString("N0"));
                        }
                        else
                        {
                            rankItem.transform.FindChild(mQueShiShuoMing1).gameObject.GetComponent<UILabel>().text = StrTable.getStr(101143);
                            rankItem.transform.FindChild(mQueShiShuoMing2).gameObject.GetComponent<UILabel>().text = string.Format(StrTable.getStr(101144), keshi.limitZuanShi.ToString("N0"));
                        }

                        if (i <= 3)
                        {
                            rankItem.transform.FindChild(mPaiMing).gameObject.SetActive(false);
                            rankItem.transform.FindChild(mPaiMing123).gameObject.SetActive(true);
                            var rankIcon = Singleton<PublicIconPropertyCfg>.GetSingleton().GetJJC123Name(i);
                            CommonUtils.SetIcon(rankItem.transform.FindChild(mPaiMing123).gameObject.GetComponent<UISprite>(), rankIcon[0], rankIcon[1]);
                        }
                        else
                        {
                            rankItem.transform.FindChild(mPaiMing).gameObject.SetActive(true);
                            rankItem.transform.FindChild(mPaiMing123).gameObject.SetActive(false);
                            CommonUtils.SetTextureNumber(i,
                                rankItem.transform.FindChild(mPaiMing + "/4").gameObject,
                                rankItem.transform.FindChild(mPaiMing + "/3").gameObject,
                                rankItem.transform.FindChild(mPaiMing + "/2").gameObject,
                                rankItem.transform.FindChild(mPaiMing + "/1").gameObject);
                        }

                        // Placeholders hide the player fields, leaving only the rank badge and the
                        // requirement texts.
                        rankItem.transform.FindChild(mLevel).gameObject.SetActive(false);
                        rankItem.transform.FindChild(mName).gameObject.SetActive(false);
                        rankItem.transform.FindChild(mExchangePrompt).gameObject.SetActive(false);
                        rankItem.transform.FindChild(mExchangeNum).gameObject.SetActive(false);

                        rankObjItem.Add(new RankItemObj(i, rankItem));
                    }
                }
            }

            // Ascending rank order, so placeholders fall into place between player rows.
            rankObjItem.Sort((RankItemObj a, RankItemObj b) => { return a.mRank - b.mRank; });

            for (int i = 0; i < rankObjItem.Count; ++i)
            {
                CommonUtils.AddChild(table, rankObjItem[i].mObj);
            }
            // Reposition is called once, after every row has been attached to the table.
            table.GetComponent<UITable>().Reposition();

            var titleText = mUI2DBase.GameObject.transform.FindChild(mTitle).gameObject.GetComponent<UILabel>().text;
            // Only the two rank activity types set a title; any other type leaves the title as it
            // was.
            if (mCurActType == ActivityType.ACT_TIME_RANKPAY)
            {
                CommonUtils.SetLabelWithShadow(mUI2DBase.GameObject, mTitle, "Shadow", StrTable.getStr(100341));
            }
            else if (mCurActType == ActivityType.ACT_TIME_RANKCHARGE)
            {
                CommonUtils.SetLabelWithShadow(mUI2DBase.GameObject, mTitle, "Shadow", StrTable.getStr(100342));
            }

            // A rank of 0 in the message is shown as the fixed text "5001" rather than as 0.
            mUI2DBase.GameObject.transform.FindChild(mMyRank).gameObject.GetComponent<UILabel>().text = info.rank != 0 ? Convert.ToString(info.rank) : "5001";
        }
    }
}
