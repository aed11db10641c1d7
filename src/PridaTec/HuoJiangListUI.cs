/*
 * Shows a ranked list of players from the main player's draw-reward info in a recycling scroll
 * list. Open creates the 2D UI, gives the UIWrapContent a negative index range sized to the player
 * count, and instantiates at most 13 row objects from a prefab. As rows scroll, the wrap calls
 * WrapCallBack, which turns the negative realIndex into a list index and hands the matching entry
 * to RefershItem. Close destroys the per-opening state and the UI, and WrapCallBack ignores calls
 * unless the window is open.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PridaTec
{
    public class HuoJiangListUI : BaseUI
    {
        /// <summary>
        /// Child names looked up inside each row object by RefershItem: the One, Two and Three
        /// badges mark the top three ranks, and the Label object shows the rank number for the
        /// rest.
        /// </summary>
        private string hDiBan = "DiBan";
        private string hName = "Name";
        private string hNormal = "Label";
        private string hNum = "Num";
        private string hOne = "One";
        private string hRDSum = "RDSum";
        private string hThree = "Three";
        private string hTwo = "Two";
        private string mCloseButton = "Close";
        private string mItemName = "SpecialawardList";
        private string mUIName = "HuoJiangList";
        /// <summary>
        /// Path of the UIWrapContent under the UI root; Open adds the row objects beneath it.
        /// </summary>
        private string mWrap = "Scroll/Wrap";
        /// <summary>
        /// Created by Open and released by Close, so it exists only while the window is open.
        /// </summary>
        private HuoJiangListUI.NonPersistenLogicMember mNonPersistenLogicMember;
        private HuoJiangListUI.PersistenLogicMember mPersistenLogicMember;
        private EventReceiver mEventReceiver;

        private void CloseOnclick(GameObject go)
        {
            this.Close();
        }

        public override void Close()
        {
            // Closing twice, or before Open, does nothing because of this state check.
            if (this.mState == UIModulesState.open)
            {
                this.UnRegistNonPersistenEvent();
                this.mNonPersistenLogicMember.Destory();
                this.mNonPersistenLogicMember = null;
                base.mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(base.mUI2DBase);
                base.mUI2DBase = null;
                this.mState = UIModulesState.close;
            }
        }

        public void Open()
        {
            if (this.mState != UIModulesState.open)
            {
                this.mNonPersistenLogicMember = new HuoJiangListUI.NonPersistenLogicMember();
                base.mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(this.mUIName, UI2DBase.DepthLevel.Level_10000000, UI2DBase.IntractiveWhitSceneType.Default);
                base.mUI2DBase.Show("");
                this.mState = UIModulesState.open;
                Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetComponent<UISprite>(base.mUI2DBase, this.mCloseButton).gameObject, 9, new UIEventListener.VoidDelegate[] { new UIEventListener.VoidDelegate(this.CloseOnclick) }, null, null, false);
                this.RegistNonPersistenEvent();
                // mAllPlayer refers to the same list held in drawRewardinfo, not a copy, while
                // playerCount is the count taken at this moment.
                this.mNonPersistenLogicMember.playerCount = PlayState.mainPlayer.mCompleteMember.drawRewardinfo.mMsgDrawRewardPlayer.Count;
                this.mNonPersistenLogicMember.mAllPlayer = PlayState.mainPlayer.mCompleteMember.drawRewardinfo.mMsgDrawRewardPlayer;
                this.mNonPersistenLogicMember.ItemcountEveryLine = 1;
                // With one item per line, lineCount equals playerCount for any non-empty list; for
                // zero players (0 - 1) / 1 + 1 gives 0, so no rows are built below.
                int lineCount = ((this.mNonPersistenLogicMember.playerCount - 1) / this.mNonPersistenLogicMember.ItemcountEveryLine) + 1;
                GameObject wrapObject = base.mUI2DBase.GetTransform(base.mUI2DBase.GameObject.transform, this.mWrap).gameObject;
                this.mNonPersistenLogicMember.wrap = base.mUI2DBase.GetComponent<UIWrapContent>(base.mUI2DBase.GameObject.transform, this.mWrap);
                // The wrap indexes downward from 0: for 5 players minIndex is -4 and maxIndex 0,
                // so realIndex runs 0 to -4 and WrapCallBack negates it to list indices 0 to 4.
                if (lineCount == 1)
                {
                    // A single line uses the range 0 to 1 instead.
                    this.mNonPersistenLogicMember.wrap.minIndex = 0;
                    this.mNonPersistenLogicMember.wrap.maxIndex = 1;
                }
                else
                {
                    this.mNonPersistenLogicMember.wrap.minIndex = -lineCount + 1;
                    this.mNonPersistenLogicMember.wrap.maxIndex = 0;
                }
                // Every row the wrap positions is filled through WrapCallBack.
                this.mNonPersistenLogicMember.wrap.onInitializeItem = new UIWrapContent.OnInitializeItem(this.WrapCallBack);
                GameObject item = ResourceControl.ResourceManager.LoadPrefabCareLocal(this.mItemName);
                // At most 13 rows are instantiated and the wrap recycles them, so 40 players still
                // get 13 objects while 5 players get 5.
                int rowCount = (lineCount <= 13) ? lineCount : 13;
                for (int i = 0; i < rowCount; i++)
                {
                    GameObject child = Object.Instantiate<GameObject>(item);
                    CommonUtils.AddChild(wrapObject, child);
                    // A lone row is placed at the wrap's origin.
                    if (rowCount == 1)
                    {
                        child.transform.localPosition = new Vector3(0f, 0f, 0f);
                    }
                }
            }
        }

        public override void Init()
        {
            this.mPersistenLogicMember = new HuoJiangListUI.PersistenLogicMember();
            this.mEventReceiver = new EventReceiver(new LogicEventHandler(this.OnEvent));
            this.RegistPersistenEvent();
            this.mState = UIModulesState.init;
        }

        private bool OnEvent(Event evt)
        {
            return false;
        }

        private void RefershItem(GameObject go, NetProto.MsgDrawRewardRankPlayer cfg, int realIndex, int wrapindex)
        {
            // realIndex is zero or negative, so -realIndex is the rank position counted from 0;
            // positions 0, 1 and 2 show the One, Two and Three badges and hide the others.
            if (-realIndex == 0)
            {
                CommonUtils.GetGameObject(go, this.hTwo).SetActive(false);
                CommonUtils.GetGameObject(go, this.hThree).SetActive(false);
                CommonUtils.GetGameObject(go, this.hNormal).SetActive(false);
                CommonUtils.GetGameObject(go, this.hOne).SetActive(true);
            }
            else if (-realIndex == 1)
            {
                CommonUtils.GetGameObject(go, this.hTwo).SetActive(true);
                CommonUtils.GetGameObject(go, this.hThree).SetActive(false);
                CommonUtils.GetGameObject(go, this.hNormal).SetActive(false);
                CommonUtils.GetGameObject(go, this.hOne).SetActive(false);
            }
            else if (-realIndex == 2)
            {
                CommonUtils.GetGameObject(go, this.hTwo).SetActive(false);
                CommonUtils.GetGameObject(go, this.hThree).SetActive(true);
                CommonUtils.GetGameObject(go, this.hNormal).SetActive(false);
                CommonUtils.GetGameObject(go, this.hOne).SetActive(false);
            }
            else
            {
                CommonUtils.GetGameObject(go, this.hTwo).SetActive(false);
                CommonUtils.GetGameObject(go, this.hThree).SetActive(false);
                CommonUtils.GetGameObject(go, this.hNormal).SetActive(true);
                CommonUtils.GetGameObject(go, this.hOne).SetActive(false);
                // The label shows the one-based rank, so realIndex -4 displays 5.
                CommonUtils.GetComponent<UILabel>(go, this.hNormal).text = ((-realIndex + 1)).ToString();
            }
            // Even positions show the background sprite and odd ones hide it, striping the rows.
            if ((-realIndex % 2) == 0)
            {
                CommonUtils.GetComponent<UISprite>(go, this.hDiBan).alpha = 1f;
            }
            else
            {
                CommonUtils.GetComponent<UISprite>(go, this.hDiBan).alpha = 0f;
            }
            // Name, totalZuanshi and ticket count are copied straight from the entry.
            CommonUtils.GetComponent<UILabel>(go, this.hName).text = cfg.playername;
            CommonUtils.GetComponent<UILabel>(go, this.hRDSum).text = cfg.totalZuanshi.ToString();
            CommonUtils.GetComponent<UILabel>(go, this.hNum).text = cfg.TicketNum.ToString();
        }

        private void RegistNonPersistenEvent()
        {
        }

        private void RegistPersistenEvent()
        {
        }

        public override void UnInit()
        {
            this.UnRegistPersistenEvent();
            this.mEventReceiver = null;
            this.mState = UIModulesState.unInit;
        }

        private void UnRegistNonPersistenEvent()
        {
        }

        private void UnRegistPersistenEvent()
        {
        }

        public override void Update(float deltaTime)
        {
        }

        private void WrapCallBack(GameObject go, int wrapIndex, int realIndex)
        {
            // Callbacks arriving after Close are ignored, since the per-opening state is null by
            // then.
            if (this.mState == UIModulesState.open)
            {
                // Remembers the latest realIndex given to each row object, overwriting the
                // previous one as rows are recycled.
                this.mNonPersistenLogicMember.mItemRealIndex[go] = realIndex;
                int index = -realIndex;
                // Indices at or beyond playerCount leave the row as it was.
                if (index < this.mNonPersistenLogicMember.playerCount)
                {
                    this.RefershItem(go, this.mNonPersistenLogicMember.mAllPlayer[index], realIndex, wrapIndex);
                }
            }
        }

        private class NonPersistenLogicMember
        {
            public UIWrapContent wrap;
            public int playerCount;
            public int ItemcountEveryLine;
            public List<NetProto.MsgDrawRewardRankPlayer> mAllPlayer = new List<NetProto.MsgDrawRewardRankPlayer>();
            public Dictionary<GameObject, uint> mItems = new Dictionary<GameObject, uint>();
            public Dictionary<GameObject, int> mItemRealIndex = new Dictionary<GameObject, int>();

            public void Destory()
            {
                // Destroys each GameObject key of mItems immediately, then empties the maps.
                foreach (KeyValuePair<GameObject, uint> pair in this.mItems)
                {
                    Object.DestroyImmediate(pair.Key);
                }
                this.mItems.Clear();
                // A new list is assigned instead of clearing, so the list shared with
                // drawRewardinfo keeps its entries.
                this.mAllPlayer = new List<NetProto.MsgDrawRewardRankPlayer>();
                this.mItemRealIndex.Clear();
            }
        }

        private class PersistenLogicMember
        {
        }
    }
}
