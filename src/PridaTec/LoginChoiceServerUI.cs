/*
 * Holds the server descriptions and the server selection list. ServerInfo keeps server fields as
 * strings and turns them into flags by exact text comparison, and its statics hold the chosen
 * server. LoginChoiceServerUI filters LoginSystem.ServerInfoList and pairs the visible servers
 * into rows. It feeds those rows to an NGUI UIWrapContent through a pool of at most eight
 * LoginChoiceServerItem rows, which WrapCallBack rebinds as the view scrolls. Ten clicks on the
 * label, counted across openings, make testing and forbidden servers visible too.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PridaTec
{
	public class ServerInfo
	{
		/// <summary>
		/// Every field is text compared exactly, so "True" or "1" do not count as true. ServerId
		/// converts strServerId with Convert.ToInt32, which throws for the default "N/A".
		/// </summary>
		public string strServerId = "N/A";
		public string strServerName = "N/A";
		public string strServerStatus = "0";//0停服
		public string strServerIsNew = "false";
		public string strServerIsHot = "true";
		public string strServerIp = "127.0.0.1";
		public string strServerPort = "80";
		public string strServerOpenDateTime = "";
        public string strServerTesting = "false";
        public List<int> forbiddenSdkNumberList = new List<int>();

		public int   ServerId { get { return Convert.ToInt32(strServerId); }}

		/// <summary>
		/// Status "1" gives an empty description, "0" gives the maintenance text from entry 100700,
		/// and any other value gives "unknow". Only "0" makes InMaintain true.
		/// </summary>
		public string StatusDesc()
		{
			if (strServerStatus == "1")
			{
				return "";
			}
			else if (strServerStatus == "0")
			{
				return StrTable.getStr(100700,"Code.txt");
			}
			else
			{
				return "unknow";
			}
		}

		public bool InMaintain()
		{
			return strServerStatus == "0";
		}

		public bool IsNew()
		{
			return strServerIsNew == "true";
		}

		public bool IsHot()
		{
			return strServerIsHot == "true";
		}

        public bool IsTesting()
        {
            return strServerTesting == "true";
        }

        public bool IsForbidden(int sdkNumber)
        {
            return forbiddenSdkNumberList.Contains(sdkNumber);
        }

		/// <summary>
		/// Set when the player picks a server in the list. It is static, so it is shared by every
		/// instance.
		/// </summary>
		public static ServerInfo CurChoiceServerInfo = null;
		public static string strLastLoginServerId = "-1";
	};
    
    public class LoginChoiceServerUI : BaseUI
    {
        class ItemInfo
        {
            public ServerInfo left;
            public ServerInfo right;
        }

        string mUIName = "LoginChoiceServerUI";
        string mQPZD = "QuanPingZhuDang";

        string mGuanBi = "XianShi_5_20/GuanBi";
        string mLabel = "XianShi_5_20/Label";
        string mViewRoot = "XianShi_5_20/ScrollView/Wrap";

        string mItemPrefab = "LoginChoiceServerItem";

        private EventReceiver mEventHandle;
        private NonPersistenLogicMember mNonPersistenLogicMember;

        private List<ItemInfo> mShowServerInfoList = new List<ItemInfo>();

		/// <summary>
		/// Static, so clicks add up across openings of the list; nothing here resets the count.
		/// </summary>
		public static int mSecretClickCnt = 0;


		public static bool IsSecretVisible()
		{
			return mSecretClickCnt >= 10;
		}

        public override void Init()
        {
            mEventHandle = new EventReceiver(new LogicEventHandler(onEvent));
            mEventHandle.RegisterEvent(EEventName.EN_SERVERINFO_ITEMS_REFRESH);

            mUI2DBase = null;
            mState = UIModulesState.init;
        }

        /// <summary>
        /// Must follow Init, which created mEventHandle; the handle is cleared here.
        /// </summary>
        public override void UnInit()
        {
            mEventHandle.UnregisterEvent(EEventName.EN_SERVERINFO_ITEMS_REFRESH);
            mEventHandle = null;
            mState = UIModulesState.unInit;
        }

        public void Open()
        {
            if (UIModulesState.open == mState)
            {
                return;
            }
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
            mUI2DBase.Show("");

            mNonPersistenLogicMember = new NonPersistenLogicMember();

            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mQPZD).gameObject).onClick += OnCloseClicked;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mGuanBi).gameObject).onClick += OnCloseClicked;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mLabel).gameObject).onClick += OnLabelClicked;
            Refresh();

            mState = UIModulesState.open;
        }

        public override void Close()
        {
            if (UIModulesState.open == mState)
            {
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mShowServerInfoList.Clear();
                mState = UIModulesState.close;
            }
        }

        /// <summary>
        /// A server is shown when it is neither testing nor forbidden for the current SdkId. Once
        /// hidden servers are unlocked, every server is shown.
        /// </summary>
        void FilterShowServer()
        {
            mShowServerInfoList.Clear();

            List<ServerInfo> infoList = new List<ServerInfo>();
            for(int i = 0; i < LoginSystem.ServerInfoList.Count; i++)
            {
                ServerInfo info = LoginSystem.ServerInfoList[i];
                if (!info.IsTesting() && !info.IsForbidden(Singleton<NewUIModulesManager>.GetSingleton()
                                            .GetUIModules<LoginSystem>().SdkId)
					|| IsSecretVisible() )
                {
                    infoList.Add(info);
                }
            }

            // Servers are paired two by two. Five visible servers give Mathf.CeilToInt(2.5) = 3
            // rows, the last with a null right slot; no servers give no rows.
            int cnt = infoList.Count;
            int rows = Mathf.CeilToInt(cnt / 2f);
            for(int i = 0; i < rows; i++)
            {
                ItemInfo itemInfo = new ItemInfo();
                itemInfo.left = infoList[2 * i];

                if(2 * i + 1 < infoList.Count)
                {
                    itemInfo.right = infoList[2 * i + 1];
                }

                mShowServerInfoList.Add(itemInfo);
            }

        }

        public void Refresh()
        {
            // Does nothing unless mState is open, since it needs the live UI and its wrap
            // component.
            if(mState != UIModulesState.open)
            {
                return;
            }

            FilterShowServer();

            Transform wrap = mUI2DBase.GameObject.transform.FindChild(mViewRoot);

            UIWrapContent cpt = wrap.gameObject.GetComponent<UIWrapContent>();
            // The wrap indexes rows from 0 down to -(rows-1), and WrapCallBack negates realIndex
            // to get the row. For example, 3 rows give minIndex -2 and maxIndex 0.
            cpt.minIndex = -mShowServerInfoList.Count + 1;
            cpt.maxIndex = 0;
            cpt.onInitializeItem = this.WrapCallBack;

            //更新列表
            GameObject container = ResourceControl.ResourceManager.LoadPrefabCareLocal(mItemPrefab);

            // At most eight row objects exist, however many rows there are. Surplus pool entries
            // are destroyed from the end, and missing ones are instantiated from the prefab.
            int count = mShowServerInfoList.Count > 8 ? 8 : mShowServerInfoList.Count;
            for (int i = mNonPersistenLogicMember.mItems.Count - 1; i >= count; i--)
            {
                mNonPersistenLogicMember.mItems[i].Destory();
                mNonPersistenLogicMember.mItems.RemoveAt(i);
            }
             

            //更新items
            for (int i = 0; i < count; i++)
            {
                if (mNonPersistenLogicMember.mItems.Count <= i)
                {
                    GameObject cCheng = UnityEngine.Object.Instantiate(container) as GameObject;
                    LoginChoiceServerItem item = new LoginChoiceServerItem(this, cCheng);
                    mNonPersistenLogicMember.mItems.Add(item);
                    CommonUtils.AddChild(wrap.gameObject, item.mRoot);
                }
                // The row's GameObject name is its pool index, which WrapCallBack parses to find
                // the matching LoginChoiceServerItem.
                mNonPersistenLogicMember.mItems[i].mRoot.name = i.ToString();
                mNonPersistenLogicMember.mItems[i].Refresh(mShowServerInfoList[i].left, mShowServerInfoList[i].right);
            }

            // The wrap's re-sort is scheduled through MonoBehaviour.Invoke rather than called
            // directly; it places the pooled rows by the current scroll offset.
            cpt.Invoke("SortBasedOnScrollMovement", 0.0f);
        }

        void WrapCallBack(GameObject go, int wrapIndex, int realIndex)
        {
            // Ignored when the list is not open, since Close clears mShowServerInfoList.
            if(mState == UIModulesState.open)
            {
                ItemInfo info = mShowServerInfoList[-realIndex];
                mNonPersistenLogicMember.mItems[Convert.ToInt32(go.name)].Refresh(info.left, info.right);
            }
        }

        public void OnCloseClicked(GameObject go)
        {
           Close();
        }

		public void OnLabelClicked(GameObject go)
		{
			mSecretClickCnt++;

			// Only the tenth click shows the notice and rebuilds the list; later clicks still
			// count but change nothing.
			if(mSecretClickCnt == 10)
			{
				Singleton<MsgBox>.GetSingleton().ShowOneButtonCancle("OO", "Hidden Server is Open", "", "OK", (UI2DBase self) =>
					{
						Singleton<MsgBox>.GetSingleton().Hide(self);
					}, (UI2DBase self) =>
					{
						Singleton<MsgBox>.GetSingleton().Hide(self);
					});
				Refresh();
			}
			

		}

        /// <summary>
        /// Handles only EN_SERVERINFO_ITEMS_REFRESH, and only while open; it returns false in every
        /// case.
        /// </summary>
        bool onEvent(Event evt)
        {
            switch (mState)
            {
                case UIModulesState.open:
                    {
                        EEventName eventName = evt.GetName();
                        switch (eventName)
                        {
                            case EEventName.EN_SERVERINFO_ITEMS_REFRESH:
                                {
                                    Refresh();
                                }
                                break;

                            default:
                                break;
                        }
                    }
                    break;

                default:
                    break;
            }

            return false;
        }
        /// <summary>
        /// Pool of row objects, created anew on each Open. Destory destroys every row and empties
        /// the list.
        /// </summary>
        class NonPersistenLogicMember
        {
            public List<LoginChoiceServerItem> mItems = new List<LoginChoiceServerItem>();

            public void Destory()
            {
                for (int i = 0; i < mItems.Count; i++)
                {
                    mItems[i].Destory();
                }
                mItems.Clear();
            }
        }
    }



}
