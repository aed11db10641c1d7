/*
 * Shows a set of comment tags for one hero, lets the player toggle which tags they endorse, and
 * sends the chosen set to the server when the close button is pressed. Init must run first to
 * create the event receiver. Open keeps the first playercomment entry of the received list as the
 * player's own choices and looks up the hero's comment config. It picks a random coordinate
 * layout, shuffles its slot positions, and spawns one item per configured comment. All per-open
 * state lives in NonPersistenLogicMember, created in Open and dropped in Close.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ResourceControl;
using NetProto;

namespace PridaTec
{
    public class HeroDiscussUI : BaseUI
    {
        /// <summary>
        /// State that exists only while the window is open; Open creates a fresh instance and Close
        /// discards it, so nothing carries over between openings.
        /// </summary>
        class NonPersistenLogicMember
        {
            public GameObject HeroDiscussItem;
            public MsgHeroCommentInfo mPlayerInfo;
            public MsgHeroCommentList mMsgHeroCommentList;
            public HeroCommentCfg mHeroCommentCfg;
            public void Destory()
            { }     
            /// <summary>
            /// Each entry is an x,y pair read as [0] and [1]; Open replaces both lists with
            /// shuffled ones from the chosen coordinate config.
            /// </summary>
            public List<int[]> mLongDisPos = new List<int[]>();
            public List<int[]> mShortDisPos = new List<int[]>();
            /// <summary>
            /// Indexed by comment id minus one, so only ids 1 to 8 fit; any other id throws when
            /// marked or toggled.
            /// </summary>
            public bool[] mIsChoose = new bool[8];
            /// <summary>
            /// Comment id with the highest count for this hero; it stays 1 when no count is above
            /// zero.
            /// </summary>
            public int mMaxDiscussID = 1;
        }
        class PersistenLogicMember
        {}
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

        public void Open(MsgHeroCommentList cfg)
        {
            // A second Open while already open is ignored, keeping the existing window and its
            // state.
            if (mState == UIModulesState.open)
            {
                return;
            }

            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1910, UI2DBase.IntractiveWhitSceneType.Default);
            mUI2DBase.Show("");
            mState = UIModulesState.open;
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mCloseBtn).gameObject, (int)UIButtonDelayMgr.ButtonType.built_in, new UIEventListener.VoidDelegate[] { mCloseBtnOnClick }, null, null, false);

            // With no player entry the window was already created and shown, so Close is needed to
            // destroy it before returning.
            if (cfg.playercomment != null && cfg.playercomment.Count > 0)
            {
                mNonPersistenLogicMember.mPlayerInfo = cfg.playercomment[0];
            }
            else
            {
                mNonPersistenLogicMember.mPlayerInfo = null;
                Close();
                return;
            }
            mNonPersistenLogicMember.mMsgHeroCommentList = cfg;
            mNonPersistenLogicMember.mHeroCommentCfg = Singleton<HeroCommentCfgMgr>.GetSingleton().GetHeroCommentCfg(mNonPersistenLogicMember.mPlayerInfo.wujiangid);
            
            System.Random ran = new System.Random();
            // Next(1, 20) excludes its upper bound, so the layout id is 1 to 19.
            CoordinateCfg coordinateCfg = Singleton<CoordinateMgr>.GetSingleton().GetCoordinateCfg(ran.Next(1, 20));
          
            // ListRandom swaps inside the passed lists and returns them, so the config's own lists
            // end up reordered too.
            mNonPersistenLogicMember.mLongDisPos = ListRandom(coordinateCfg.mLongDisPos);
            mNonPersistenLogicMember.mShortDisPos = ListRandom(coordinateCfg.mShortDisPos);

            mNonPersistenLogicMember.HeroDiscussItem = ResourceManager.LoadPrefabCareLocal(mHeroDiscussItem);

            // Marks the comments the player already gave, e.g. id 3 sets mIsChoose[2].
            for (int i = 0; i < mNonPersistenLogicMember.mPlayerInfo.commentid.Count; i++)
			{
				 int id = mNonPersistenLogicMember.mPlayerInfo.commentid[i];
                 mNonPersistenLogicMember.mIsChoose[id - 1] = true;
			}

            // Because max starts at 0 and the test is strict, ties keep the earlier entry: counts
            // of 3 for id 2 and then id 5 leave id 2 as the highlighted one.
            int max = 0;
            for (int i = 0; i < cfg.comment.Count; i++)
            {
                if (cfg.comment[i].wujiangid == cfg.playercomment[0].wujiangid)
                {
                    if (max < cfg.comment[i].count)
                    {
                        max = cfg.comment[i].count;
                        mNonPersistenLogicMember.mMaxDiscussID = cfg.comment[i].commentid;
                    }
                }
            }

            // Both refresh steps read the config, positions, flags and highlighted id set above,
            // so they must come after them.
            RefreshIconAndWords();
            LoadPrefabAndRefresh();
            RegistNonPersistenEvent();
        }

        /// <summary>
        /// Builds a fresh message holding only this hero's entry, with every set flag turned back
        /// into an id (index plus one), so ids go out in ascending order.
        /// </summary>
        private void mCloseBtnOnClick(GameObject go)
        {
            MsgHeroCommentList info = new MsgHeroCommentList();
            MsgHeroCommentInfo player = new MsgHeroCommentInfo();
            player.wujiangid = mNonPersistenLogicMember.mPlayerInfo.wujiangid;
            for (int i = 0; i < mNonPersistenLogicMember.mIsChoose.Length; i++)
            {
                if (mNonPersistenLogicMember.mIsChoose[i])
                {
                    player.commentid.Add(i + 1);
                }
            }
            info.playercomment.Add(player);
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgHeroComment, info, ENetSession.ENS_C2S);
            Close();
        }

        /// <summary>
        /// Returns the server-side count of one comment id for the current hero from the list given
        /// to Open, or 0 when no entry matches; the first match wins.
        /// </summary>
        private int GetNumByID(int id)
        {
            for (int i = 0; i < mNonPersistenLogicMember.mMsgHeroCommentList.comment.Count; i++)
            {
                if (mNonPersistenLogicMember.mMsgHeroCommentList.comment[i].wujiangid == mNonPersistenLogicMember.mPlayerInfo.wujiangid
                    && mNonPersistenLogicMember.mMsgHeroCommentList.comment[i].commentid == id)
                {
                    return mNonPersistenLogicMember.mMsgHeroCommentList.comment[i].count;
                }
            }
            return 0;
        }

        private void RefreshIconAndWords()
        {
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mWordsLabel).text = mNonPersistenLogicMember.mHeroCommentCfg.HeroWords;
            AnyItemInfo itemInfo = new AnyItemInfo();
            // The icon is built from the player entry's hero id, while the name below comes from
            // the comment config's HeroID.
            itemInfo.FillData(RewardLibrary.AnyItemType.WuJiang, mNonPersistenLogicMember.mPlayerInfo.wujiangid.ToString(), -1);
            GameObject pinZhiKuang = CommonUtils.GetGameObject(mUI2DBase, mHeroPinZhiKuang);
            new AnyItemUI(this, pinZhiKuang, itemInfo);
            WuJiangPropertyCfg propertyCfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)mNonPersistenLogicMember.mHeroCommentCfg.HeroID);
            pinZhiKuang.transform.FindChild("Name").GetComponent<UILabel>().text = CommonUtils.QualityTextColor(propertyCfg.strName, propertyCfg.mPinZhi);
        }

        private void LoadPrefabAndRefresh()
        {            
            // Each item is named after its dictionary key, which ItemOnClick parses back as the
            // id, whereas RefreshItem uses mDiscussID; the two refer to the same flag only when
            // they agree.
            foreach (KeyValuePair<int, HeroComment> item in mNonPersistenLogicMember.mHeroCommentCfg.HeroDiscuss)
            {
                GameObject go = mUI2DBase.AddSubModule(mHeroDiscussItem, item.Key.ToString(), "Node", true);                
                UIEventListener.Get(go).onClick = ItemOnClick;
                RefreshItem(go, item.Value);
            }
        }

        private void RefreshItem(GameObject go, HeroComment cfg)
        {
            CommonUtils.GetComponent<UILabel>(go, mDiscuss).text = cfg.mDicussInfo;
            UISprite sprite = go.GetComponent<UISprite>();
            // The most-counted comment gets the type 3 sprite and a taller height of 66; all
            // others use their own background type at 48.
            if (mNonPersistenLogicMember.mMaxDiscussID != cfg.mDiscussID)
            {
                sprite.spriteName = GetSpriteName(cfg.mDiBanType);
                sprite.height = 48;
            }
            else
            {
                sprite.spriteName = GetSpriteName(3);
                sprite.height = 66;
            }
            // Ids 1 to 3 take wide slots from the long list at index id minus one; higher ids take
            // narrow slots at index id minus four, e.g. id 5 uses short slot 1.
            if (cfg.mDiscussID <= 3)
            {
                sprite.width = 210;
                go.transform.localPosition = new Vector3(mNonPersistenLogicMember.mLongDisPos[cfg.mDiscussID - 1][0],
                                                      mNonPersistenLogicMember.mLongDisPos[cfg.mDiscussID - 1][1], 0);
            }
            else
            {
                sprite.width = 120;
                go.transform.localPosition = new Vector3(mNonPersistenLogicMember.mShortDisPos[cfg.mDiscussID - 4][0],
                                                      mNonPersistenLogicMember.mShortDisPos[cfg.mDiscussID - 4][1], 0);                
            }           

            if (mNonPersistenLogicMember.mIsChoose[cfg.mDiscussID - 1])
            {
                CommonUtils.GetGameObject(go, mIsChose).SetActive(true);
            }
            else
            {
                CommonUtils.GetGameObject(go, mIsChose).SetActive(false);
            }
            
            // Shows the server count in parentheses, e.g. "(4)", before any local toggling.
            CommonUtils.GetComponent<UILabel>(go, mNum).text = string.Format("({0})", GetNumByID(cfg.mDiscussID));
        }

        /// <summary>
        /// Type 1 maps to PJ_di1 and type 2 to PJ_di3; every other value, including 3, maps to
        /// PJ_di2.
        /// </summary>
        private string GetSpriteName(int type)
        {
            if (type == 1)
            {
                return "PJ_di1";
            }
            else if (type == 2)
            {
                return "PJ_di3";
            }
            else
            {
                return "PJ_di2";
            }
        }

        /// <summary>
        /// The shown count is adjusted locally, not re-read from the server. With a server count of
        /// 4 and the id already given by the player, it shows 4 when selected and 3 when cleared;
        /// without it, it shows 5 and 4.
        /// </summary>
        private void ItemOnClick(GameObject go)
        {
            int ID = int.Parse(go.transform.name);
            mNonPersistenLogicMember.mIsChoose[ID - 1] = !mNonPersistenLogicMember.mIsChoose[ID - 1];
            if (mNonPersistenLogicMember.mIsChoose[ID - 1])
            {
                go.transform.FindChild(mIsChose).gameObject.SetActive(true);
                if (HadPinJia(ID))
                {
                    go.transform.FindChild(mNum).GetComponent<UILabel>().text = string.Format("({0})", GetNumByID(ID));
                }
                else
                {
                    go.transform.FindChild(mNum).GetComponent<UILabel>().text = string.Format("({0})", GetNumByID(ID) + 1);
                }                
            }
            else
            {
                go.transform.FindChild(mIsChose).gameObject.SetActive(false);
                if (HadPinJia(ID))
                {
                    go.transform.FindChild(mNum).GetComponent<UILabel>().text = string.Format("({0})", GetNumByID(ID) - 1);
                }
                else
                {
                    go.transform.FindChild(mNum).GetComponent<UILabel>().text = string.Format("({0})", GetNumByID(ID));
                }  
            }
        }

        /// <summary>
        /// Checks the choices received in Open, not the current toggles, so it tells whether the
        /// server count already includes this player.
        /// </summary>
        private bool HadPinJia(int id)
        {
            for (int i = 0; i < mNonPersistenLogicMember.mPlayerInfo.commentid.Count; i++)
			{
			     if(mNonPersistenLogicMember.mPlayerInfo.commentid[i] == id)
                 {
                    return true; 
                 }
			}
            return false;
        }

        /// <summary>
        /// Swaps each position with one drawn from 0 to Count minus 2, since the upper bound of
        /// Next is exclusive; the same list object is returned.
        /// </summary>
        private List<int[]> ListRandom(List<int[]> myList)
        {
            System.Random ran = new System.Random();
            int index = 0;
            int[] temp;
            for (int i = 0; i < myList.Count; i++)
            {          
                index = ran.Next(0, myList.Count - 1);
                if (index != i)
                {
                    temp = myList[i];
                    myList[i] = myList[index];
                    myList[index] = temp;
                }
            }
            return myList;
        }

        /// <summary>
        /// Acts only when open, so repeated calls do nothing; it unregisters events, drops per-open
        /// state and destroys the window.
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

        private bool OnEvent(Event evt)
        {
            // Handles no event and reports every one as not consumed.
            return false;
        }

        public override void Update(float deltaTime)
        {
            
        }

        private void RegistNonPersistenEvent()
        {}
        private void UnRegistNonPersistenEvent()
        {}
        private void RegistPersistenEvent()
        {}
        private void UnRegistPersistenEvent()
        {}       
        /// <summary>
        /// Child names and paths looked up under the window or its items.
        /// </summary>
        string mUIName = "HeroDiscussUI";
        string mHeroPinZhiKuang = "PinzhiKuang";
        string mWordsLabel = "Words/Label";
        string mHeroDiscussItem = "HeroDiscussItem";
        string mDiscuss = "Discuss";
        string mNum = "Num";
        string mIsChose = "IsChose";
        string mCloseBtn = "CloseBtn";
        NonPersistenLogicMember mNonPersistenLogicMember;
        PersistenLogicMember mPersistenLogicMember;
        EventReceiver mEventReceiver;
    }
}
