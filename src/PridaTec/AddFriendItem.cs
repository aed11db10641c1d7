/*
 * Builds one row of the make-friends page from a MsgFriendInfo inside a UITable and wires its
 * buttons. Agree and refuse send the answer to the server, then drop the request from the local
 * friend data, destroy the row, recompute both friend dots and post a friend update event. Add
 * only hands the guid to FriendSystem.
 */
using UnityEngine;
using NetProto;
using ResourceControl;

namespace PridaTec
{
    /// <summary>
    /// A row of the make-friends page: either a player who asked to be friends (agree / refuse) or
    /// a search or recommendation result (isFindResult; add).
    /// </summary>
    public class AddFriendItem
    {
        /// <summary>
        /// Names of child objects looked up under the row; the first is the prefab loaded by name.
        /// </summary>
        private static string mItemPrefab = "AddFriendItem";
        private static string mTouXiang = "TouXiang";
        private static string mName = "Name";
        private static string mLevel = "Level";
        private static string mAgree = "Agree";
        private static string mRefuse = "Refuse";
        private static string mAdd = "Add";

        public MsgFriendInfo addFriendProp;
        public bool isFindResult;

        private GameObject mItem;

        public AddFriendItem(UITable table, MsgFriendInfo info, bool findResult)
        {
            addFriendProp = info;
            isFindResult = findResult;

            mItem = GameObject.Instantiate(ResourceManager.LoadPrefabCareLocal(mItemPrefab)) as GameObject;
            CommonUtils.AddChild(table.gameObject, mItem);

            // res_id is cast to uint to pick the head sprite.
            CommonUtils.GetComponent<UISprite>(mItem, mTouXiang).spriteName = Player.GetHeadImg((uint)info.res_id).headImg;
            CommonUtils.GetComponent<UILabel>(mItem, mName).text = info.name;
            CommonUtils.GetComponent<UILabel>(mItem, mLevel).text = info.level.ToString();

            // A request row shows agree and refuse, a result row only add; all three buttons get
            // listeners either way.
            CommonUtils.GetGameObject(mItem, mAgree).SetActive(!findResult);
            CommonUtils.GetGameObject(mItem, mRefuse).SetActive(!findResult);
            CommonUtils.GetGameObject(mItem, mAdd).SetActive(findResult);
            UIEventListener.Get(CommonUtils.GetGameObject(mItem, mAgree)).onClick = OnAgree;
            UIEventListener.Get(CommonUtils.GetGameObject(mItem, mRefuse)).onClick = OnRefuse;
            UIEventListener.Get(CommonUtils.GetGameObject(mItem, mAdd)).onClick = OnAdd;

            // Asks the table to lay out the new row.
            table.repositionNow = true;
        }

        public void DestroySelf()
        {
            // Clearing mItem lets DestroySelf be called again without effect, as Answer does.
            if (null != mItem)
            {
                GameObject.Destroy(mItem);
                mItem = null;
            }
        }

        private void OnAgree(GameObject go)
        {
            Answer(true);
        }

        private void OnRefuse(GameObject go)
        {
            Answer(false);
        }

        /// <summary>
        /// Answers this one request; like the answer-all buttons of FriendSystem, the request
        /// leaves the local list at once and the dots are worked out again.
        /// </summary>
        private void Answer(bool agree)
        {
            MsgCheckReqList info = new MsgCheckReqList();
            info.guid = addFriendProp.guid;
            info.is_agree = agree;
            // false answers only this guid, not the whole request list.
            info.is_all = false;
            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgFriendCheckReqList, info, ENetSession.ENS_C2S);

            // The same info object is removed at once, before any server reply.
            PlayState.mainPlayer.Attribute.mFriendData.reqs.Remove(addFriendProp);
            DestroySelf();
            // EN_NONE is passed because no event triggered these checks; both dots read the list
            // just changed.
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<FriendRequsetRedPoint>().ChangeState(EEventName.EN_NONE);
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<FriendRedPoint>().ChangeState(EEventName.EN_NONE);
            Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_FRIEND_MSG_UPDATE));
        }

        private void OnAdd(GameObject go)
        {
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<FriendSystem>().OnAddFriend((int)addFriendProp.guid);
        }
    }
}
