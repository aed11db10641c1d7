using System.Collections.Generic;
using UnityEngine;
using NetProto;
using ResourceControl;

namespace PridaTec
{
    /// <summary>
    /// One player row of the friend panel: a friend, a recent teammate or a stranger, in the table
    /// of its group. A tap on the row opens the whisper with that player; a tap on the head opens
    /// the player's popup. The row's dot shows while the player has unread whispers.
    /// </summary>
    public class FriendItem
    {
        private static string mItemPrefab = "FriendItem";
        private static string mTouXiang = "TouXiang";
        private static string mName = "Name";
        private static string mLevel = "Level";
        private static string mOffline = "LiXian";
        private static string mTiShi = "TiShi";

        /// <summary>
        /// Unread whispers by sender, kept while the panel is open (FriendSystem.Close clears it).
        /// </summary>
        public static Dictionary<uint, List<ChatContentProp>> listNotReadGuid = new Dictionary<uint, List<ChatContentProp>>();

        public GameObject mFriendItem;
        public FriendType mType;
        public MsgFriendInfo msgFriendInfo;

        /// <summary>
        /// The row starts shown only when its group is expanded.
        /// </summary>
        public FriendItem(UITable table, MsgFriendInfo info, FriendType type)
        {
            msgFriendInfo = info;
            mType = type;

            mFriendItem = GameObject.Instantiate(ResourceManager.LoadPrefabCareLocal(mItemPrefab)) as GameObject;
            CommonUtils.AddChild(table.gameObject, mFriendItem);

            CommonUtils.GetComponent<UISprite>(mFriendItem, mTouXiang).spriteName = Player.GetHeadImg((uint)info.res_id).headImg;
            CommonUtils.GetComponent<UILabel>(mFriendItem, mName).text = info.name;
            CommonUtils.GetComponent<UILabel>(mFriendItem, mLevel).text = info.level.ToString();
            CommonUtils.GetGameObject(mFriendItem, mOffline).SetActive(!info.online);
            SetFriendMsgRedPoint(listNotReadGuid.ContainsKey((uint)info.guid));

            UIEventListener.Get(mFriendItem).onClick = OnClickItem;
            UIEventListener.Get(CommonUtils.GetGameObject(mFriendItem, mTouXiang)).onClick = OnClickHead;

            bool expanded = (FriendType.Normal == type && FriendSystem.stateFriend)
                || (FriendType.LastPlater == type && FriendSystem.statePlayer)
                || (FriendType.Stranger == type && FriendSystem.stateStrangers);
            mFriendItem.SetActive(expanded);
            table.repositionNow = true;
        }

        public void SetFriendMsgRedPoint(bool show)
        {
            CommonUtils.GetGameObject(mFriendItem, mTiShi).SetActive(show);
        }

        public void OnDestroySelf()
        {
            if (null != mFriendItem)
            {
                GameObject.Destroy(mFriendItem);
                mFriendItem = null;
            }
        }

        /// <summary>
        /// Opens the whisper with this player: its history is shown, its unread whispers count as
        /// read and the friend dots are worked out again.
        /// </summary>
        private void OnClickItem(GameObject go)
        {
            uint guid = (uint)msgFriendInfo.guid;
            listNotReadGuid.Remove(guid);
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<FriendSystem>().RefreshChatTabel(guid.ToString());

            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_CHAT_WITH_FRIEND);
            evt.AddParam("guid", guid);
            Singleton<EventManager>.GetSingleton().PostEvent(evt);

            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<FriendMsgRedPoint>().ChangeState(EEventName.EN_NONE);
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<FriendRedPoint>().ChangeState(EEventName.EN_NONE);
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<FriendTableRedPoint>().ChangeState(EEventName.EN_NONE);
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<StrangerMsgRedPoint>().ChangeState(EEventName.EN_NONE);
            Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_FRIEND_MSG_UPDATE));
        }

        private void OnClickHead(GameObject go)
        {
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<FriendSystem>().ShowFriendInfoPopPanel(msgFriendInfo, mType);
        }
    }
}
