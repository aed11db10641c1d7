/*
 * A dialog for buying the TeQuanKa entry chosen by id, either for the player or for a target
 * picked from a name dropdown. Toggle 1 buys with target 0, toggle 2 lists guids from
 * mUnionDetailInfo.MemberInfo and toggle 3 from mFriendData.friends, both leaving out the player's
 * own guid. Init creates the event receiver once, Open builds the UI and fresh per-open state, and
 * Close tears both down. While open, EN_VIPLEVELCHANGE reruns refreshUI to show or hide the VIP
 * lock labels. OnClickGouMai checks mCurRealRMB against the price, then sends MsgBuyTeQuanKa with
 * the chosen target guid.
 */
using UnityEngine;
using System.Collections.Generic;
using ResourceControl;
using NetProto;
namespace PridaTec
{
    class YKGouMaiUI : BaseUI
    {
        /// <summary>
        /// Set only between Open and Close and null otherwise. Update and the click handlers
        /// dereference it without checks, so they rely on the dialog being open.
        /// </summary>
        private NonPersistenLogicMember mNonPersistenLogicMember;
        private PersistenLogicMember mPersistenLogicMember;
        private EventReceiver mEventReceiver;

        /// <summary>
        /// These are child paths below the dialog root, passed to GetTransform and GetComponent.
        /// OnClickGouXuan also matches the toggle object names against "One", "Two" and "Three"
        /// with Contains.
        /// </summary>
        private string mUIName = "YKGouMai";
        private string mClose = "Close";
        private string mTable = "ScrollView/Table";
        private string mGouMai = "GouMai";
        private string mName = "Name";
        private string mWanJiaName = "WanJiaName";
        private string mZhanKai = "WanJiaName/ZhanKai";
        private string mNameList = "NameList";
        private string mOne = "One";
        private string mTwo = "Two";
        private string mThree = "Three";
        private string mOneGou = "One/Gou";
        private string mTwoGou = "Two/Gou";
        private string mThreeGou = "Three/Gou";
        private string mKaiFang = "KaiFang";
        private string mKaiFang1 = "KaiFang1";
        private string mItem = "NameList_Item";
        private string mContentRoot = "NameList/ScrollView/Wrap";

        /// <summary>
        /// Per-open state, built anew in each Open. Each opening therefore starts on toggle 1, with
        /// no target (CurGuid -1) and empty name data.
        /// </summary>
        private class NonPersistenLogicMember
        {
            public UIWrapContent mUIWrap;
            /// <summary>
            /// Incremented once per Update call, so it counts frames since Open, not seconds.
            /// </summary>
            public int OpenTime;
            public bool isZhanKai = false;
            /// <summary>
            /// 1, 2 or 3, matching the One, Two and Three toggles. Only OnClickGouXuan changes it,
            /// and only after that toggle's checks pass.
            /// </summary>
            public int CurXuanZhong = 1;
            public TeQuanKaProperty cfg;
            /// <summary>
            /// Maps guid to display name. info holds the same guids in dictionary key order and is
            /// the index source for the dropdown items and the wrap callback.
            /// </summary>
            public Dictionary<int, string> NameList = new Dictionary<int, string>();
            public List<int> info = new List<int>();
            /// <summary>
            /// -1 means no target chosen. OnClickGouMai refuses toggles 2 and 3 while it stays -1.
            /// ChangeNameList sets it to the first listed guid or back to -1, and OnClickName sets
            /// it to the clicked guid.
            /// </summary>
            public int CurGuid = -1;
            public NonPersistenLogicMember()
            {
            }

            public void Destory()
            {
            }
        }

        public class PersistenLogicMember
        {
            public PersistenLogicMember()
            {
            }
        }

        /// <summary>
        /// Registered in Open and removed in Close, so VIP changes only reach OnEvent while the
        /// dialog exists.
        /// </summary>
        private void RegistNonPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.EN_VIPLEVELCHANGE);
        }

        private void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_VIPLEVELCHANGE);
        }

        private void RegistPersistenEvent()
        {

        }

        private void UnRegistPersistenEvent()
        {

        }

        /// <summary>
        /// Must run before Open, because Open registers events on the mEventReceiver created here.
        /// UnInit sets the receiver to null.
        /// </summary>
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(new LogicEventHandler(this.OnEvent));
            RegistPersistenEvent();
            mState = UIModulesState.init;
        }

        public override void UnInit()
        {
            UnRegistPersistenEvent();
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }

        public void Open(int id)
        {
            // A second Open while already open returns at once, so the id passed on that call is
            // ignored.
            if (mState == UIModulesState.open)
            {
                return;
            }

            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mUI2DBase = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1910, UI2DBase.IntractiveWhitSceneType.Default);
            mUI2DBase.Show("");
            // cfg supplies jiage and ID to OnClickGouMai. It is loaded before any button is bound
            // so that a purchase click always has it.
            mNonPersistenLogicMember.cfg = TeQuanKaPropertyMgr.GetSingleton().GetTeQuanKaInfo(id);
            UIButtonDelayMgr.GetSingleton().Bind(this, mUI2DBase.GameObject.GetTransform(mClose).gameObject, 1, new UIEventListener.VoidDelegate[] { OnClickClose }, null, null, false);
        	UIButtonDelayMgr.GetSingleton().Bind(this, mUI2DBase.GameObject.GetTransform(mZhanKai).gameObject, 1, new UIEventListener.VoidDelegate[] { OnClickZhanKai }, null, null, false);
            UIButtonDelayMgr.GetSingleton().Bind(this, mUI2DBase.GameObject.GetTransform(mGouMai).gameObject, 1, new UIEventListener.VoidDelegate[] { OnClickGouMai }, null, null, false);
            // All three toggles share OnClickGouXuan, which tells them apart by go.name.
            UIButtonDelayMgr.GetSingleton().Bind(this, mUI2DBase.GameObject.GetTransform(mOne).gameObject, 1, new UIEventListener.VoidDelegate[] { OnClickGouXuan }, null, null, false);
            UIButtonDelayMgr.GetSingleton().Bind(this, mUI2DBase.GameObject.GetTransform(mTwo).gameObject, 1, new UIEventListener.VoidDelegate[] { OnClickGouXuan }, null, null, false);
            UIButtonDelayMgr.GetSingleton().Bind(this, mUI2DBase.GameObject.GetTransform(mThree).gameObject, 1, new UIEventListener.VoidDelegate[] { OnClickGouXuan }, null, null, false);

            // The state becomes open before refreshUI and event registration, so a VIP change
            // event arriving right after registration passes OnEvent's state check.
            mState = UIModulesState.open;
            refreshUI();

            RegistNonPersistenEvent();

            // Update dereferences mNonPersistenLogicMember, so update registration comes after
            // that object is created above.
            RegistUpdate();

            OpenPost();
        }

        /// <summary>
        /// Uses the VipLevel of the first AllTQKZengSong entry as the threshold and expects the
        /// list to have at least one entry. For example, with needVip 3 and player VIP 2 both
        /// KaiFang labels show the formatted text; at VIP 3 or higher both are hidden.
        /// </summary>
        public void refreshUI()
        {
            int needVip = TeQuanKaPropertyMgr.GetSingleton().AllTQKZengSong[0].VipLevel;
            if (PlayState.mainPlayer.Attribute.mVIPLevel < needVip)
            {
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mKaiFang).gameObject.SetActive(true);
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mKaiFang1).gameObject.SetActive(true);

                mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mKaiFang).text = string.Format(StrTable.getStr(101211u, "Code.txt"), needVip);
                mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mKaiFang1).text = string.Format(StrTable.getStr(101211u, "Code.txt"), needVip);
            }
            else
            {
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mKaiFang).gameObject.SetActive(false);
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mKaiFang1).gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Builds the dropdown items for the current info list. UIWrapContent recycles a small pool
        /// of items while scrolling, so only the first few names are created here and WrapCallBack
        /// fills the rest. Each item's name holds its guid as text, which OnClickName parses back.
        /// </summary>
        public void refreshName()
        {
            Transform table = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mContentRoot);
            UIWrapContent wrap = table.gameObject.GetComponent<UIWrapContent>();
            // The index range runs from -(Count-1) up to 0, so realIndex is never positive. For
            // example, 20 names give minIndex -19.
            wrap.minIndex = -mNonPersistenLogicMember.info.Count + 1;
            wrap.maxIndex = 0;
            wrap.onInitializeItem = new UIWrapContent.OnInitializeItem(WrapCallBack);
            UILabel label;
            GameObject _oResNoStroke = ResourceControl.ResourceManager.LoadPrefabCareLocal(mItem);
            // At most 8 item objects are created. Fewer names create exactly that many items, and
            // an empty info creates none.
            int _scount = mNonPersistenLogicMember.info.Count > 8 ? 8 : mNonPersistenLogicMember.info.Count;

            for (int i = 0; i < _scount; ++i)
            {
                GameObject _o = (GameObject)GameObject.Instantiate(_oResNoStroke);
                _o.name = mNonPersistenLogicMember.info[i].ToString();
                label = _o.transform.FindChild("Label").GetComponent<UILabel>();
                label.text = mNonPersistenLogicMember.NameList[mNonPersistenLogicMember.info[i]];
                CommonUtils.AddChild(table.gameObject, _o);
                UIEventListener.Get(_o).onClick = OnClickName;                

            }
            // Called only after every item has been added as a child, so the wrap content and
            // scroll view position all of them together.
            wrap.SortAlphabetically();
            table.parent.gameObject.GetComponent<UIScrollView>().ResetPosition();
        }

        /// <summary>
        /// Negates realIndex to get an index into info; realIndex -3 shows info[3]. Because
        /// maxIndex is 0 the index is never negative. Any index past the end hides the recycled
        /// item instead of reading beyond info.
        /// </summary>
        void WrapCallBack(GameObject go, int wrapIndex, int realIndex)
        {
            int index = -realIndex;
            if (index < mNonPersistenLogicMember.info.Count)
            {
                go.SetActive(true);
                go.name = mNonPersistenLogicMember.info[index].ToString();
                UILabel label = go.transform.FindChild("Label").GetComponent<UILabel>();
                label.text = mNonPersistenLogicMember.NameList[mNonPersistenLogicMember.info[index]];
            }
            else
            {
                go.SetActive(false);
            }
        }     
              
        /// <summary>
        /// Does nothing unless open. Update and event hooks are removed before the per-open state
        /// is set to null, so neither can run against a null member afterwards.
        /// </summary>
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                UnRegistUpdate();

                UnRegistNonPersistenEvent();

                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;

                mUI2DBase.Hide();
                UIManager.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;

                mState = UIModulesState.close;
                ClosePost("");

            }
        }

        /// <summary>
        /// Checks the state again, so an event delivered while not open is ignored. The method
        /// returns false on every path.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            if (mState == UIModulesState.open)
            {
                EEventName name = evt.GetName();
                if (name == EEventName.EN_VIPLEVELCHANGE)
                {
                    refreshUI();
                }
            }
            return false;
        }

        public override void Update(float deltaTime)
        {
            // Assumes the dialog is open. It is only registered for updates between Open and
            // Close.
            ++mNonPersistenLogicMember.OpenTime;
            int s = mNonPersistenLogicMember.OpenTime;
        }
        void OnClickClose(GameObject go)
        {
            Close();
        }

        /// <summary>
        /// If the price exceeds mCurRealRMB, shows a box whose confirm button posts EN_OPEN_VIP_UI
        /// with the PAY type. Otherwise, toggle 1 sends the purchase with target 0 and keeps the
        /// dialog open. Toggles 2 and 3 need a chosen guid, send it as targetid, post prompt 101214
        /// and then close the dialog.
        /// </summary>
        void OnClickGouMai(GameObject go)
        {
            if (mNonPersistenLogicMember.cfg.jiage > PlayState.mainPlayer.Attribute.mCurRealRMB)
            {
                MsgBox.GetSingleton().ShowTwoButtonCancle(StrTable.getStr(100026u, "Code.txt"), string.Format(StrTable.getStr(101212u, "Code.txt"), mNonPersistenLogicMember.cfg.jiage), "", StrTable.getStr(100096u, "Code.txt"), StrTable.getStr(100099u, "Code.txt"),
                    (UI2DBase self) => { MsgBox.GetSingleton().Hide(self); }, (UI2DBase self) =>
                    {
                        MsgBox.GetSingleton().Hide(self);
                        Event evt = EventManager.GetSingleton().CreateEvent(EEventName.EN_OPEN_VIP_UI);
                        evt.AddParam("type", VIPUIType.PAY);
                        EventManager.GetSingleton().PostEvent(evt);
                        MsgBox.GetSingleton().Hide(self);
                    }, (UI2DBase self) => { MsgBox.GetSingleton().Hide(self); }, null);
            }
            else
            {
                // The toggle-1 purchase leaves the dialog open and shows no prompt here.
                if (mNonPersistenLogicMember.CurXuanZhong == 1)
                {
                    MsgBuyTeQuanKa msg = new MsgBuyTeQuanKa();
                    msg.tequankaid = mNonPersistenLogicMember.cfg.ID;
                    msg.targetid = 0;
                    msg.playername = "";
                    NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgBuyTeQuanKa, msg, ENetSession.ENS_C2S);
                }
                if (mNonPersistenLogicMember.CurXuanZhong == 2 || mNonPersistenLogicMember.CurXuanZhong == 3)
                {
                    // No target was picked, or the chosen option's list came up empty in
                    // ChangeNameList. The player only gets prompt 101213.
                    if (mNonPersistenLogicMember.CurGuid == -1)
                    {
                        Event shortshow = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                        shortshow.AddParam("MSG", StrTable.getStr(101213u, "Code.txt"));
                        EventManager.GetSingleton().PostEvent(shortshow);
                        return;
                    }
                    else
                    {
                        Event shortshow = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                        shortshow.AddParam("MSG", StrTable.getStr(101214u, "Code.txt"));
                        EventManager.GetSingleton().PostEvent(shortshow);
                        MsgBuyTeQuanKa msg = new MsgBuyTeQuanKa();
                        msg.tequankaid = mNonPersistenLogicMember.cfg.ID;
                        msg.targetid = mNonPersistenLogicMember.CurGuid;
                        msg.playername = "";
                        NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgBuyTeQuanKa, msg, ENetSession.ENS_C2S);
                        // Close runs after Send, so the message is built from the per-open state
                        // before that state is discarded.
                        Close();
                    }

                }
            }
        }

        /// <summary>
        /// Toggles the name dropdown. Under toggle 1 it clears the name label and only shows prompt
        /// 101215. Hiding the list also destroys its items, so every later open rebuilds them
        /// through refreshName from the current info.
        /// </summary>
        void OnClickZhanKai(GameObject go)
        {
            if (mNonPersistenLogicMember.CurXuanZhong == 1)
            {
                mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mWanJiaName).text = "";
                Event shortshow = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                shortshow.AddParam("MSG", StrTable.getStr(101215u, "Code.txt"));
                EventManager.GetSingleton().PostEvent(shortshow);
                return;
            }
            else
            {
                if (mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mNameList).gameObject.activeSelf)
                {
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mNameList).gameObject.SetActive(false);
                    NGUITools.DestroyChildren(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mContentRoot));
                }
                else
                {
                    // Only toggles 2 and 3 can reach here, since toggle 1 returned above. An empty
                    // list gets a prompt for its source and the dropdown stays closed.
                    if (mNonPersistenLogicMember.info.Count <= 0)
                    {
                        if (mNonPersistenLogicMember.CurXuanZhong == 2)
                        {
                            Event shortshow = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                            shortshow.AddParam("MSG", StrTable.getStr(101216u, "Code.txt"));
                            EventManager.GetSingleton().PostEvent(shortshow);
                            return;
                        }
                        else if (mNonPersistenLogicMember.CurXuanZhong == 3)
                        {
                            Event shortshow = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                            shortshow.AddParam("MSG", StrTable.getStr(101217u, "Code.txt"));
                            EventManager.GetSingleton().PostEvent(shortshow);
                            return;
                        }
                    }
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mNameList).gameObject.SetActive(true);
                    refreshName();
                }
            }

        }

        /// <summary>
        /// When name is false, destroys the existing items first. Toggles 2 and 3 rebuild NameList
        /// and info from their source and preselect the first guid as target. The last step sets
        /// the dropdown's visibility to name.
        /// </summary>
        void ChangeNameList(bool name)
        {
            if (!name)
            {
               NGUITools.DestroyChildren(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mContentRoot));
            }
            if (mNonPersistenLogicMember.CurXuanZhong == 1)
            {
                mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mWanJiaName).text = "";
            }
            else if (mNonPersistenLogicMember.CurXuanZhong == 2)
            {
                mNonPersistenLogicMember.info.Clear();
                mNonPersistenLogicMember.NameList.Clear();
                // Keyed by guid, so a guid listed twice leaves one entry holding the later name.
                for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo.Count; ++i)
                {
                    if (PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo[i].Guid != PlayState.mainPlayer.Attribute.mGuid)
                    {
                        mNonPersistenLogicMember.NameList[PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo[i].Guid] = PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo[i].Name;
                    }
                    
                }
                // info follows the dictionary's key order, and info[0] becomes the default target
                // and label text.
                mNonPersistenLogicMember.info.AddRange(mNonPersistenLogicMember.NameList.Keys);
                if (mNonPersistenLogicMember.info.Count > 0)
                {
                    mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mWanJiaName).text = mNonPersistenLogicMember.NameList[mNonPersistenLogicMember.info[0]];
                    mNonPersistenLogicMember.CurGuid = mNonPersistenLogicMember.info[0];
                }
                else
                {
                    mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mWanJiaName).text = "";
                    mNonPersistenLogicMember.CurGuid = -1;
                }
            }
            else if (mNonPersistenLogicMember.CurXuanZhong == 3)
            {
                mNonPersistenLogicMember.info.Clear();
                mNonPersistenLogicMember.NameList.Clear();
                for (int i = 0; i < PlayState.mainPlayer.Attribute.mFriendData.friends.Count; ++i)
                {
                    if (PlayState.mainPlayer.Attribute.mFriendData.friends[i].guid != PlayState.mainPlayer.Attribute.mGuid)
                    {
                        // The friend guid is cast to int to match the int keys used by NameList,
                        // info and CurGuid.
                        mNonPersistenLogicMember.NameList[(int)PlayState.mainPlayer.Attribute.mFriendData.friends[i].guid] = PlayState.mainPlayer.Attribute.mFriendData.friends[i].name;
                    }
                    
                }
                mNonPersistenLogicMember.info.AddRange(mNonPersistenLogicMember.NameList.Keys);
                if (mNonPersistenLogicMember.info.Count > 0)
                {
                    mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mWanJiaName).text = mNonPersistenLogicMember.NameList[mNonPersistenLogicMember.info[0]];
                    mNonPersistenLogicMember.CurGuid = mNonPersistenLogicMember.info[0];
                }
                else
                {
                    mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mWanJiaName).text = "";
                    mNonPersistenLogicMember.CurGuid = -1;
                }
            }           
            // OnClickGouXuan passes false, so switching toggles always leaves the dropdown closed
            // with no items.
            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mNameList).gameObject.SetActive(name);
        }

        /// <summary>
        /// go.name holds the guid set in refreshName or WrapCallBack. Choosing a name closes the
        /// dropdown and destroys its items, so refreshName can rebuild them on the next open.
        /// </summary>
        void OnClickName(GameObject go)
        {
            // Expects the parsed guid to still be in NameList. NameList is cleared only in
            // ChangeNameList, which also destroys these items when called with false.
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mWanJiaName).text = mNonPersistenLogicMember.NameList[int.Parse(go.name)];
            mNonPersistenLogicMember.CurGuid = int.Parse(go.name);
            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mNameList).gameObject.SetActive(false);
            NGUITools.DestroyChildren(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mContentRoot));
        }

        /// <summary>
        /// "One" is selected with no checks. "Two" and "Three" first look up TQKZengSong for the
        /// player's VIP level. A null result shows a VIP box naming the first entry's VipLevel, and
        /// Count at or below ZengSongTeQuanKaCount shows prompt 101219; both return with the
        /// selection unchanged. For example, with Count 3, a player count of 3 is refused and 2 is
        /// allowed.
        /// </summary>
        void OnClickGouXuan(GameObject go)
        {
            if (go.name.Contains("One"))
            {
                mNonPersistenLogicMember.CurXuanZhong = 1;
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mOneGou).gameObject.SetActive(true);
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mTwoGou).gameObject.SetActive(false);
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mThreeGou).gameObject.SetActive(false);

                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mOne).FindChild("Label").GetComponent<UILabel>().color = Color.green;
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mTwo).FindChild("Label").GetComponent<UILabel>().color = Color.white;
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mThree).FindChild("Label").GetComponent<UILabel>().color = Color.white;
            }
            // Looked up even for toggle 1, where the result is not used.
            TQKZengSong zengsong = TeQuanKaPropertyMgr.GetSingleton().GetTQKZengSongInfo(PlayState.mainPlayer.Attribute.mVIPLevel);
            if (go.name.Contains("Two"))
            {
                if (zengsong == null)
                {
                    MsgBox.GetSingleton().ShowTwoButtonCancle(StrTable.getStr(100026u, "Code.txt"), string.Format(StrTable.getStr(101218u, "Code.txt"), TeQuanKaPropertyMgr.GetSingleton().AllTQKZengSong[0].VipLevel), "", StrTable.getStr(100096u, "Code.txt"), StrTable.getStr(100099u, "Code.txt"),
                        (UI2DBase self) => { MsgBox.GetSingleton().Hide(self); }, (UI2DBase self) =>
                        {
                            MsgBox.GetSingleton().Hide(self);
                            Event evt = EventManager.GetSingleton().CreateEvent(EEventName.EN_OPEN_VIP_UI);
                            evt.AddParam("type", VIPUIType.PAY);
                            EventManager.GetSingleton().PostEvent(evt);
                            MsgBox.GetSingleton().Hide(self);
                        }, (UI2DBase self) => { MsgBox.GetSingleton().Hide(self); }, null);
                    return;
                }
                else if (zengsong != null && zengsong.Count <= PlayState.mainPlayer.Attribute.ZengSongTeQuanKaCount)
                {
                    Event shortshow = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                    shortshow.AddParam("MSG", StrTable.getStr(101219u, "Code.txt"));
                    EventManager.GetSingleton().PostEvent(shortshow);
                    return;
                }
                else
                {
                    mNonPersistenLogicMember.CurXuanZhong = 2;
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mOneGou).gameObject.SetActive(false);
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mTwoGou).gameObject.SetActive(true);
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mThreeGou).gameObject.SetActive(false);
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mOne).FindChild("Label").GetComponent<UILabel>().color = Color.white;
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mTwo).FindChild("Label").GetComponent<UILabel>().color = Color.green;
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mThree).FindChild("Label").GetComponent<UILabel>().color = Color.white;
                }
            }
            if (go.name.Contains("Three"))
            {
                if (zengsong == null)
                {
                    MsgBox.GetSingleton().ShowTwoButtonCancle(StrTable.getStr(100026u, "Code.txt"), string.Format(StrTable.getStr(101220u, "Code.txt"), TeQuanKaPropertyMgr.GetSingleton().AllTQKZengSong[0].VipLevel), "", StrTable.getStr(100096u, "Code.txt"), StrTable.getStr(100099u, "Code.txt"),
                        (UI2DBase self) => { MsgBox.GetSingleton().Hide(self); }, (UI2DBase self) =>
                        {
                            MsgBox.GetSingleton().Hide(self);
                            Event evt = EventManager.GetSingleton().CreateEvent(EEventName.EN_OPEN_VIP_UI);
                            evt.AddParam("type", VIPUIType.PAY);
                            EventManager.GetSingleton().PostEvent(evt);
                            MsgBox.GetSingleton().Hide(self);
                        }, (UI2DBase self) => { MsgBox.GetSingleton().Hide(self); }, null);
                    return;
                }
                else if (zengsong != null && zengsong.Count <= PlayState.mainPlayer.Attribute.ZengSongTeQuanKaCount)
                {
                    Event shortshow = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                    shortshow.AddParam("MSG", StrTable.getStr(101219u, "Code.txt"));
                    EventManager.GetSingleton().PostEvent(shortshow);
                    return;
                }
                else
                {
                    mNonPersistenLogicMember.CurXuanZhong = 3;
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mOneGou).gameObject.SetActive(false);
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mTwoGou).gameObject.SetActive(false);
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mThreeGou).gameObject.SetActive(true);

                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mOne).FindChild("Label").GetComponent<UILabel>().color = Color.white;
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mTwo).FindChild("Label").GetComponent<UILabel>().color = Color.white;
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mThree).FindChild("Label").GetComponent<UILabel>().color = Color.green;
                }
            }
            // Reached only when no early return fired. It rebuilds names for the new selection;
            // under toggle 1 it only clears the name label and leaves CurGuid unchanged.
            ChangeNameList(false);
        }
    }
}
