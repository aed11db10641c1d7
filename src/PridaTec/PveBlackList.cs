/*
 * Manages the blacklist panel and the rows in it. After Init, BlackList listens for scene-load and
 * toggle events: the toggle opens or closes the panel, and a scene load closes it. Open builds the
 * panel, wires the mask and close button, finds the table and lets Refresh add one
 * BlackListPlayerItem per entry in the main player's blacklist. BlackListItem builds one row from
 * a shared, lazily loaded prefab and sends a delete request for its guid when its remove button is
 * clicked. Close drops that shared prefab, so the next row built reloads it.
 */
using System;
using System.Collections.Generic;
using NetProto;
using ProtoBuf;
using UnityEngine;
using ResourceManager = ResourceControl.ResourceManager;

namespace PridaTec
{
    public class BlackListItem
    {
        static string blackListItem = "blackListItem";
        static string Name = "NameText";
        static string Level = "LevelText";
        static string HeadIcon = "HeadIcon";
        static string Remove = "Remove"; 
		static string ServerName = "ServerText";

        /// <summary>
        /// Shared by every row; the first constructor after start or after ReleaseRes loads it, and
        /// later rows reuse it.
        /// </summary>
        static GameObject prefabRes = null;
        public int guid = 0;
		public int serverid = 0;
        public GameObject blackItemObject = null;

        public static void ReleaseRes()
        {
            prefabRes = null;
        }

	

        /// <summary>
        /// Requires a non-null parent table; the new row is added as its child through
        /// NGUITools.AddChild.
        /// </summary>
        public BlackListItem(UITable parent, CPlayerGuidAndNameAndResIDAndLevel item)
        {
            if (null == prefabRes)
            {
                prefabRes = ResourceManager.LoadPrefabCareLocal(blackListItem);
            }

            blackItemObject = NGUITools.AddChild(parent.gameObject, prefabRes);

            blackItemObject.transform.FindChild(Name).GetComponent<UILabel>().text = item.Name;
            blackItemObject.transform.FindChild(Level).GetComponent<UILabel>().text = item.Level.ToString();
            var playerConfig = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)item.ResID);
            // Without a config for the ResID, the head icon is left as the prefab has it.
            if (playerConfig != null)
            {
                CommonUtils.SetIcon(blackItemObject.transform.FindChild(HeadIcon).GetComponent<UISprite>(),
                    playerConfig.uBigHeadAtalsName, playerConfig.uSmallHeadSpriteName);
            }
            guid = item.Guid;
            UIEventListener.Get(blackItemObject.transform.FindChild(Remove).gameObject).onClick += RemoveBlackListItem;
        }

        void RemoveBlackListItem(GameObject go)
        {
            MsgDelBlackList msg = new MsgDelBlackList();
            // Only the guid is sent; this method does not remove the row itself.
            msg.guid = (uint)guid;
            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgDelBlackList, msg, ENetSession.ENS_C2S);
        }
    }


    public class BlackList
    {
        static string blackListPrefab = "BlackList";
        static string blackListQuanPingZhuDang = "QuanPingZhuDang";
        static string blackListClose = "XianShi_5_20/Close";
        static string blackListTable = "XianShi_5_20/DiBan1/DiBan2/DiBan3/Scroll View/Table";
        static string blackListRoot = "XianShi_5_20";
        UI2DBase mUI2DBase;
        UITable mBlackListTable;
        UIModulesState mState = default(UIModulesState);

        EventReceiver eventReciver;

        List<BlackListPlayerItem> mAllBlackListItem = new List<BlackListPlayerItem>();



        public void Init()
        {
            mUI2DBase = null;
            eventReciver = new EventReceiver(OnEvent);
            eventReciver.RegisterEvent(EEventName.EN_UNITY_SCENE_LOAD_BEGIN);
            eventReciver.RegisterEvent(EEventName.EN_TOOGLE_BLACK_LIST_UI);
            mState = UIModulesState.init;
        }

        public void UnInit()
        {
            // Close runs before unregistering so an open panel is destroyed; Close returns early
            // when the panel is not open.
            Close();
            eventReciver.UnregisterEvent(EEventName.EN_UNITY_SCENE_LOAD_BEGIN);
            eventReciver.UnregisterEvent(EEventName.EN_TOOGLE_BLACK_LIST_UI);
            mState = UIModulesState.unInit;
        }

        public void Open()
        {
            if (UIModulesState.open == mState)
            { return; }   // 已经打开了

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(blackListPrefab, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default); //建立界面

            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(blackListQuanPingZhuDang).gameObject).onClick += OnClose;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(blackListClose).gameObject).onClick += OnClose;
            // The table must be found before Refresh, which adds no rows while it is null; Refresh
            // does not check the open state, so running it before the state changes is fine.
            mBlackListTable = mUI2DBase.GameObject.transform.FindChild(blackListTable).GetComponent<UITable>();

            // 刷新数据。
            Refresh();

            Singleton<TweenAniUtils>.GetSingleton().PlayBornAniFadeIn(mUI2DBase, blackListRoot, null, null);

            mUI2DBase.Show("");
            mState = UIModulesState.open;
        }

        void OnClose(GameObject go)
        {
            Close();
        }

        public void Close()
        {
            if (mState != UIModulesState.open)
            { return; }

            mAllBlackListItem.Clear();
            mBlackListTable = null;
            if (mUI2DBase != null)
            {
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
            }
            mState = UIModulesState.close;
            // Clearing the static prefab reference means the next BlackListItem built reloads the
            // prefab.
            BlackListItem.ReleaseRes();

        }

        bool OnEvent(Event evt)
        {
            switch (evt.GetName())
            {
                case EEventName.EN_UNITY_SCENE_LOAD_BEGIN:
                    {
                        Close();
                    }
                    break;
                // The toggle opens the panel from any state other than open, and closes it
                // otherwise.
                case EEventName.EN_TOOGLE_BLACK_LIST_UI:
                    {
                        if (mState != UIModulesState.open)
                        {
                            Open();
                        }
                        else
                        {
                            Close();
                        }
                        break;
                    }
            }
            // Returns true for every event, handled or not.
            return true;
        }

        /// <summary>
        /// 刷新全部数据。
        /// </summary>
        void Refresh()
        {
            if (PlayState.mainPlayer == null)
            {
                return;
            }

            // Both the panel and its table must exist, so calling Refresh outside Open adds
            // nothing.
            if (null == mUI2DBase || null == mBlackListTable)
            {
                return;
            }
            // The list is emptied before rebuilding so each entry in mBlackList is added once per
            // refresh.
            mAllBlackListItem.Clear();
            foreach (var blackInfo in PlayState.mainPlayer.Attribute.mBlackList)
            {
                mAllBlackListItem.Add(new BlackListPlayerItem(mBlackListTable, blackInfo));
            }
        }
    }

}
