/*
 * Shows one row of the server list, with two slots named "0" and "1" under the row root, each
 * bound to a ServerInfo. Refresh fills or hides each slot and replaces its click handler, so a
 * pooled row can be rebound to other servers as the list scrolls. Clicking a server in maintenance
 * shows a message box with its open time. Clicking any other server stores it as the current
 * choice, posts a refresh event and closes the server list.
 */
using PublicEnum;
using System;
using UnityEngine;

namespace PridaTec
{
    public class LoginChoiceServerItem : SubBaseUI
    {
        private static string mServerStatus = "ServerStatus";
        private static string mServerText = "ServerText";
        private static string mNewServer = "NewServer";
        private static string mHotServer = "HotServer";

        ServerInfo[] mInfo = new ServerInfo[2];

        public LoginChoiceServerItem(BaseUI baseUI, GameObject root)
            : base(baseUI, root)
        {
        }

        public override void Destory()
        {
            // Destroys the row's GameObject immediately rather than at the end of the frame, then
            // runs the base cleanup.
            UnityEngine.Object.DestroyImmediate(mRoot);
            base.Destory();
        }

        public void Refresh(ServerInfo leftInfo, ServerInfo rightInfo)
        {
            mInfo[0] = leftInfo;
            mInfo[1] = rightInfo;

            for (int i = 0; i < 2; i++)
            {
                ServerInfo info = mInfo[i];
                Transform slot = mRoot.transform.FindChild(i.ToString());
                
                // A null info, such as the right slot of an odd last row, hides the slot.
                if(null == info)
                {
                    slot.gameObject.SetActive(false);
                    continue;
                }

                slot.gameObject.SetActive(true);

                // Items are reused by the wrap list, so the icon and the new and hot markers are
                // set both ways for the server shown now.
                CommonUtils.BrightGreyIcon(slot.FindChild(mServerStatus).GetComponent<UISprite>(), !info.InMaintain());

                bool isQONE = false;       
                // isQONE is set when the account's QoneInfo contains this server's numeric id; the
                // check is skipped when no account info is loaded.
                if (LoginSystem.sAccountQoneInfo != null && LoginSystem.sAccountQoneInfo.QoneInfo.Contains(info.ServerId) )
                {
                    isQONE = true;
                }
                
				// The text starts from table entry 100701 filled with the id and name. Entry
				// 100702 is appended for maintenance, and a green marker for isQONE.
				string serverString = string.Format(StrTable.getStr(100701, "Code.txt"), info.strServerId, info.strServerName);
                if (info.InMaintain())
                {
                    serverString += StrTable.getStr(100702, "Code.txt");
                }
				if (isQONE)
				{
					serverString += " [00FF00]( 1 )";
				}

                slot.FindChild(mServerText).gameObject.GetComponent<UILabel>().text = serverString;

                slot.FindChild(mNewServer).gameObject.SetActive(info.IsNew());
                // New takes precedence: a server that is both new and hot shows only the new
                // marker.
                slot.FindChild(mHotServer).gameObject.SetActive(!info.IsNew() && info.IsHot());

                // Assigning with = drops the handler from the previous bind. The lambda captures
                // this iteration's info, so each slot acts on its own server.
                UIEventListener.Get(slot.gameObject).onClick = (GameObject go) =>
                {
                    if (info.InMaintain())
                    {
                        string strTimeDes = null;
                        // An empty open time uses fallback text 100705. Otherwise DateTime.Parse
                        // reads the time and it is formatted with pattern 100704; the parse throws
                        // if the text is not a date.
                        if (info.strServerOpenDateTime != "")
                        {
                            strTimeDes = string.Format(StrTable.getStr(100703, "Code.txt"),
                                DateTime.Parse(info.strServerOpenDateTime).ToString(StrTable.getStr(100704, "Code.txt")));
                        }
                        else
                        {
                            strTimeDes = StrTable.getStr(100705, "Code.txt");
                        }

                        Singleton<MsgBox>.GetSingleton().ShowOneButtonCancle(StrTable.getStr(100034, "Code.txt"),
                            strTimeDes, "", StrTable.getStr(100176, "Code.txt"), (UI2DBase self) =>
                            {
                                Singleton<MsgBox>.GetSingleton().Hide(self);
                            }, (UI2DBase self) =>
                            {
                                Singleton<MsgBox>.GetSingleton().Hide(self);
                            });

                        return;
                    }
                    ServerInfo.CurChoiceServerInfo = info;
                    Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_CURSEL_SERVERINFO_ITEM_REFRESH));
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LoginChoiceServerUI>().Close();
                };
            }            
        }
    }
}
