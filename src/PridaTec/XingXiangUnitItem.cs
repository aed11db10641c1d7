/*
 * Builds one entry in the character appearance list from a WuJiangInfo. The constructor records
 * the character's index, resource id, stars and name, instantiates the item prefab under the given
 * table, and draws the portrait, description and star row. Pressing a locked entry asks
 * PlayerContainerSystem to show a tip with the required stars, and releasing hides it. Clicking an
 * unlocked entry asks the server to switch the main player to that character when it differs, then
 * posts events closing the player and container UIs.
 */
using UnityEngine;
using System;
using NetProto;
using ProtoBuf;





namespace PridaTec
{
    internal class XingXiangUnitItem
    {
        private static string item                              = "XingXiangTiHuan_UnitItem";
        private static string pingJieKuang                      = "PingJieKuang";
        private static string touXiang                          = "PingJieKuang/TouXiang";
        private static string StarPrefix                        = "PingJieKuang/Star";
        private static string desc                              = "PingJieKuang/Desc";

        public int WJIndex;
        /// <summary>
        /// Overwritten from the character config in the constructor; compared with the main
        /// player's ResId on click.
        /// </summary>
        public uint resId                                       = 0xFFFFFFFF;
        public string name                                      = "";
        public uint curStar;
        public uint reqStar;

        public GameObject itemObject;
        public XingXiangUnitItem(UITable parent, WuJiangInfo info)
        {
            WJIndex                                             = info.Index;
            resId                                               = info.WuJiangCfg.uId;
            curStar                                             = (uint)info.Stars;
            name                                                = info.WuJiangCfg.strName;
            

            // The instantiated object is parented to the table's object, so it lives and is
            // destroyed with the panel UI.
            itemObject                      = NGUITools.AddChild(parent.gameObject, ResourceControl.ResourceManager.LoadPrefabCareLocal(item));

            UISprite pingJieKuangSprite                         = itemObject.transform.FindChild(pingJieKuang).GetComponent<UISprite>();

            // An entry with fewer stars than reqStar draws its portrait from the atlas name with
            // "Grey" appended and shows the required stars in the description. Otherwise it uses
            // the normal atlas and an empty description.
            if (curStar < reqStar)
            {
                if (info.WuJiangCfg != null)
                {
                    CommonUtils.SetIcon(itemObject.transform.FindChild(touXiang).GetComponent<UISprite>(), info.WuJiangCfg.uBigHeadAtalsName + "Grey", info.WuJiangCfg.uBigHeadSpriteName);
                }
                itemObject.transform.FindChild(desc).GetComponent<UILabel>().text   = string.Format(StrTable.getStr(101320),reqStar.ToString());
            }
            else
            {
                if (info.WuJiangCfg != null)
                {
                    CommonUtils.SetIcon(itemObject.transform.FindChild(touXiang).GetComponent<UISprite>(), info.WuJiangCfg.uBigHeadAtalsName, info.WuJiangCfg.uBigHeadSpriteName);
                }
                itemObject.transform.FindChild(desc).GetComponent<UILabel>().text   = "";
            }

            // Same rule as PlayerContainerSystem.ShowTip: only slots up to GetStarViewCount get an
            // icon and stay active.
            for (int starIndex = 1; starIndex <= WuJiangUpStarProperty.GetStarViewUpper(); starIndex++)
            {
                if (WuJiangUpStarProperty.GetStarViewCount((int)info.Stars) >= starIndex)
                {
                    WuJiangUpStarProperty.UpdateWuJiangStarIcon(info.Stars, starIndex, itemObject.transform.FindChild(StarPrefix + starIndex).gameObject.GetComponent<UISprite>(),false);
                }
                itemObject.transform.FindChild(StarPrefix + starIndex).gameObject.SetActive(WuJiangUpStarProperty.GetStarViewCount((int)info.Stars) >= starIndex);
            }


            UIEventListener.Get(itemObject).onClick += UseXingXiangUnitItem;
            UIEventListener.Get(itemObject).onPress += PressXingXiangUnitItem;
		}

        private void PressXingXiangUnitItem(GameObject go,bool state)
        {

            // Release always hides the tip, even if none was shown.
            if (!state)
            {
                UIModulesManager.GetSingleton().PlayerContainerSystem.HideTip();
                return;
            }

            

            // Only locked entries show a tip; pressing an unlocked one does nothing until it is
            // clicked.
            if (curStar < reqStar)
            {
                UIModulesManager.GetSingleton().PlayerContainerSystem.ShowTip(new Vector2(Input.mousePosition.x, Input.mousePosition.y),name, reqStar);
                return;
            }
        }

        private void UseXingXiangUnitItem(GameObject go)
        {
            if (curStar < reqStar)
            {
                return;
            }
            // No request is sent when the chosen character is already the main player's current
            // one.
            if(resId != PlayState.mainPlayer.ResId)
            {
                CCMsgWuJiangIndex msg = new CCMsgWuJiangIndex();
                msg.WuJiangIndex = WJIndex;
                NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestReplaceResID, msg, ENetSession.ENS_C2S);
            }
			
            // Both close events are posted whether or not a request was sent, so clicking the
            // current character still closes the panels.
            EventManager.GetSingleton().PostEvent(EventManager.GetSingleton().CreateEvent(EEventName.EN_CLOSE_MAINPLAYER_UI));
            EventManager.GetSingleton().PostEvent(EventManager.GetSingleton().CreateEvent(EEventName.EN_CLOSE_PLAYERCONTAINER_UI));
        }
    }
}
