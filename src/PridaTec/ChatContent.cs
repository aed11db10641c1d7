using System;
using UnityEngine;
using System.Collections.Generic;
using NetProto;
using ResourceControl;
namespace PridaTec
{
    public class ChatContentProp
    {
        public ChatContentProp()
        {
        }
        public uint ResID;
        public uint Level;
        public EChatType Type = EChatType.ECT_DEBUG;
        public string Name = "";
        public string Content = "";
        public string Time = "";
        public string Guild = "";
        public uint senderGUID = 0;
        public uint targetGUID = 0;
        public string targetName ="";
        public uint vipLevel = 0;
        public int soundLen = 0;
        public string soundID = "";
        public static uint SysResID = 43451267u;
        public RemotePlayerData mRemotePlayerData;
    }
    public class ChatContent
    {
        //聊天具体文本的预制
        private static string chatContentPrefab = "ChatContent";

				
        private static List<string> listBiaoQingChar = new List<string>();//存放表情字符的列表
        private static List<string> listBiaoQingWeidth = new List<string>();//存放表情字符宽度的列表

        //聊天消息控件
        GameObject mChatConent;
        UILabel mChatPindaoLabel;
        UISprite mChatPindaoSprite;
        UILabel mBiaoQingLabel;
        public ChatContentProp ContentProp { get { return mContentProp; } }
        private string nameLabel = "nameLabel";
        private string chatLabel = "labelLiaoTian";
        private string biaoqName = "biaoqName";
        private string biaoQingLabel = "BiaoQingLabel";
        private string chatPinDaoSprite = "PinDaoSprite";
        private string chatPinDao = "PinDaoSprite/PinDaoLabel";
        private string mVipMark = "VIP";
        private string mYuYinNode = "YuYinNode";
        private string mRedPoint = "YuYinNode/TiShi";
        private string mYuYinBtn = "YuYinNode/Yuyin";
        private string mYuYinPlay = "YuYinNode/Yuyin/Play";
        private string mYuYinTimes = "YuYinNode/Yuyin/YuyinTime";
        UISpriteAnimation mYuyinAnimation;
        private string mVIPSpace = "              ";
        private ChatContentProp mContentProp = new ChatContentProp();
        public static void ReleaseRes()
        {
            ResourceManager.unLoadImmediateCareLocal(chatContentPrefab, typeof(GameObject));
        }

        public ChatContent(UITable parent, ChatContentProp msg)
        {
            mContentProp.Level = msg.Level;
            mContentProp.Name = msg.Name;
            mContentProp.ResID = msg.ResID;
            mContentProp.Time = msg.Time;
            mContentProp.Content = msg.Content;
            mContentProp.Type = msg.Type;
            mContentProp.Guild = msg.Guild;
            mContentProp.senderGUID = msg.senderGUID;
            mContentProp.targetGUID = msg.targetGUID;
            mContentProp.targetName = msg.targetName;
            mContentProp.vipLevel = msg.vipLevel;
            
            mContentProp.soundLen  = msg.soundLen;
            mContentProp.soundID  = msg.soundID;
            Initial(parent);
        }
        private void Initial(UITable parent)
        {
            // The emoji character list is static, so every new row clears the list shared by all
            // rows.
            listBiaoQingChar.Clear();            
            ResourceUnit unit = ResourceManager.loadImmediateCareLocal(chatContentPrefab, typeof(GameObject), ResourceType.PREFAB);
            mChatConent = UnityEngine.Object.Instantiate(unit.Asset as GameObject) as GameObject;
            mYuyinAnimation = mChatConent.transform.FindChild(mYuYinPlay).GetComponent<UISpriteAnimation>();
            string gap = "";
            // GUIDs 0 and 1 mark system senders; they never get a VIP mark or the VIP spacing.
            if (mContentProp.senderGUID != 0u
                && mContentProp.senderGUID != 1u)
            {
                if (mContentProp.vipLevel != 0)
                {
                    // The blank padding leaves room in the name text for the VIP label that is
                    // drawn over it.
                    gap = mVIPSpace;
                    mChatConent.transform.FindChild(mVipMark).GetComponent<UILabel>().text = "V" + mContentProp.vipLevel.ToString();
                    mChatConent.transform.FindChild(mVipMark).gameObject.SetActive(true);
                }
                else
                {
                    mChatConent.transform.FindChild(mVipMark).gameObject.SetActive(false);
                }
            }
            else
            {
                mChatConent.transform.FindChild(mVipMark).gameObject.SetActive(false);
            }

            mChatConent.transform.FindChild(nameLabel).gameObject.GetComponent<UILabel>().text = "[00000000]" + "【" + NGUIText.EscapeSymbols(mContentProp.Name) + "】" + "[-]";

            // A content of exactly three characters that contains "#" is shown as an emoji,
            // matching the "#" plus two-digit index ("#07") that BiaoQingItem sends.
            if (mContentProp.Content.Contains("#") && mContentProp.Content.Length == 3)            //显示表情
            {
                mBiaoQingLabel = mChatConent.transform.FindChild(biaoQingLabel).GetComponent<UILabel>();
                mBiaoQingLabel.text = NGUIText.EscapeSymbols(mContentProp.Content);
                mChatConent.transform.FindChild(biaoqName).gameObject.GetComponent<UILabel>().text = "[1eb5fc]" + "【" + NGUIText.EscapeSymbols(mContentProp.Name) + "】" + "[-]" + gap + ":";

                mChatConent.transform.FindChild(biaoQingLabel).gameObject.SetActive(true);
                mChatConent.transform.FindChild(biaoqName).gameObject.SetActive(true);
                mChatConent.transform.FindChild(chatLabel).gameObject.SetActive(false);

            }
            else if(mContentProp.soundID != "")
            {
                // TryGetValue sets mIsRead to false when the id is missing from mNotReadYuYinMsg,
                // so an unknown clip shows the red point just as a stored false does.
                bool mIsRead = true;
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChatSystem>()
                    .mPersistenLogicMember.mNotReadYuYinMsg.TryGetValue(mContentProp.soundID, out mIsRead);
                mChatConent.transform.FindChild(mYuYinTimes).GetComponent<UILabel>().text = string.Format("{0}\" ", mContentProp.soundLen);
                mChatConent.transform.FindChild(mYuYinNode).gameObject.SetActive(true);
                // The red point is shown when the stored value is false, so the dictionary maps a
                // clip id to "already played", not to "unread".
                mChatConent.transform.FindChild(mRedPoint).gameObject.SetActive(!mIsRead);
                if (mYuyinAnimation != null)
                {
                    mYuyinAnimation.enabled = false;
                    mYuyinAnimation.GetComponent<UISprite>().spriteName = "ZDJM_yuyin03";
                }
                
                mChatConent.transform.FindChild(biaoqName).gameObject.GetComponent<UILabel>().text = "[1eb5fc]" + "【" + NGUIText.EscapeSymbols(mContentProp.Name) + "】" + "[-]" + gap + ":";
                mChatConent.transform.FindChild(biaoQingLabel).gameObject.SetActive(false);
                mChatConent.transform.FindChild(biaoqName).gameObject.SetActive(true);
                mChatConent.transform.FindChild(chatLabel).gameObject.SetActive(false);
            }
            else                                        //不显示表情
            {
                mChatConent.transform.FindChild(chatLabel).GetComponent<UILabel>().text = "[1eb5fc]" + "【" + NGUIText.EscapeSymbols(mContentProp.Name) + "】" + "[-]" + gap + ": " + NGUIText.EscapeSymbols(mContentProp.Content);
                mChatConent.transform.FindChild(biaoQingLabel).gameObject.SetActive(false);
                mChatConent.transform.FindChild(biaoqName).gameObject.SetActive(false);
                mChatConent.transform.FindChild(chatLabel).gameObject.SetActive(true);
            }
            // System messages route clicks on the chat label to hyperlink handling; player
            // messages route them to the sender's info panel.
            if (mContentProp.senderGUID == 0u
                || mContentProp.senderGUID == 1u)
            {
                // This plain assignment is overwritten by the next line, so only the
                // EnCodeHyperLink result is ever shown.
                mChatConent.transform.FindChild(chatLabel).gameObject.GetComponent<UILabel>().text = mContentProp.Content;
                // Runs after the content branches above, so for system senders (GUID 0 or 1) it
                // overwrites whatever text the chat label got there, and the label carries the raw
                // content with any hyperlink tail appended.
                mChatConent.transform.FindChild(chatLabel).gameObject.GetComponent<UILabel>().text = EnCodeHyperLink(mContentProp.Content);
                UIEventListener.Get(mChatConent.transform.FindChild(chatLabel).gameObject).onClick = OnClickedHyperLink;
            }
            else
            {
                UIEventListener.Get(mChatConent.transform.FindChild(chatLabel).gameObject).onClick = OnClickedHead;
            }
            UIEventListener.Get(mChatConent.transform.FindChild(nameLabel).gameObject).onClick = OnClickedHead;
            UIEventListener.Get(mChatConent.transform.FindChild(mYuYinBtn).gameObject).onClick = OnPlayYuYin;
            OnSwitchPinDao();
            //AddChild.
            CommonUtils.AddChild(parent.gameObject, mChatConent);
            parent.Reposition();
        }

        private static char hpyerLinkTypeTag = ':';
        public static string hyperLinkTypeEventParam = "hyperLinkeType";
        public static string hyperLinkInfoEventParam = "hyperLinkeInfo";

        private void OnPlayYuYin(GameObject go)
        {
            Debug.Log("点击播放语音，id = " + mContentProp.soundID);
            bool mIsRead = true;
            // The flag is only written when the id is already in the dictionary, so playing a clip
            // never adds new entries.
            if(Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChatSystem>()
                .mPersistenLogicMember.mNotReadYuYinMsg.TryGetValue(mContentProp.soundID, out mIsRead))
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChatSystem>()
                .mPersistenLogicMember.mNotReadYuYinMsg[mContentProp.soundID] = true;
            }
            mChatConent.transform.FindChild(mRedPoint).gameObject.SetActive(false);
            if (mContentProp.soundID != "")
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChatSystem>().PlayVoice(mContentProp.soundID);
                // Background music is muted here; restoring it is not handled in this class.
                Singleton<SoundManager>.GetSingleton().SetBackgroundMusicVolume(0);
                if(mYuyinAnimation != null)
                {
                    mYuyinAnimation.enabled = true;
                }
            }

        }
        public void DestroySelf()
        {
            // Destroys the row immediately, and the reference is cleared so later handlers cannot
            // reach a destroyed object through it.
            GameObject.DestroyImmediate(mChatConent);
            mChatConent = null;
        }

        /// <summary>
        /// Reads the text between the first "[url=" and the next "]" as "type:info". For a known
        /// type, a second link is appended with the same payload and a label from the string table.
        /// If no "]" follows, the rest of the string is taken.
        /// </summary>
        public string EnCodeHyperLink(string labeltext)
        {
            string hyperLinkType = "";
            if (labeltext.Contains("[url="))
            {
                int index = labeltext.IndexOf("[url=") + 5;
                for (int i = index; i < labeltext.Length; i++)
                {
                    if (labeltext[i] == ']')
                    {
                        break;
                    }
                    hyperLinkType += labeltext[i];
                }
            }

            if (!string.IsNullOrEmpty(hyperLinkType))
            {
                // Exactly one ':' is required; "1:abc" gives type 1 and info "abc", while "1:a:b"
                // is ignored.
                string[] hyperLinkInfo = hyperLinkType.Split(hpyerLinkTypeTag);
                if (hyperLinkInfo.Length == 2)
                {
                    // Convert.ToUInt32 throws on a non-numeric type part, so a malformed link in
                    // system text throws an exception while the row is built.
                    switch ((PublicEnum.ChatHyperLinkType)Convert.ToUInt32(hyperLinkInfo[0]))
                    {
                        case PublicEnum.ChatHyperLinkType.NONE:
                            break;
                        case PublicEnum.ChatHyperLinkType.PVE_TEAM:
                            labeltext += "[url=" + hyperLinkType + StrTable.getStr(100452, "Code.txt");
                            break;
                        case PublicEnum.ChatHyperLinkType.OUTDOOR:
                            labeltext += "[url=" + hyperLinkType + StrTable.getStr(100452, "Code.txt");
                            break;
                    }
                }                
            }
            return labeltext;            
        }

        public void OnClickedHyperLink(GameObject go)
        {
            UILabel label = go.GetComponent<UILabel>();
            // Returns the url under the last touch point; an empty result means the tap was not on
            // a link, so it is handled like a tap on the sender.
            string hyperLinkType = label.GetUrlAtPosition(UICamera.lastHit.point);

            if (string.IsNullOrEmpty(hyperLinkType))
            {
                // Ignores taps on your own messages and on rows whose ResID is 0.
                if (mContentProp.Name == PlayState.mainPlayer.Attribute.mName || mContentProp.ResID == 0u)
                {
                    return;
                }
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChatHeadInfo>().Open(mContentProp, HeadInfoType.Chat);


                return;
            }
            string[] hyperLinkInfo = hyperLinkType.Split(hpyerLinkTypeTag);
            if (hyperLinkInfo.Length != 2)
            {
                return;
            }
            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_CHAT_UI_HYPERLINK_CLICKED);
            // The type is sent as uint and the info as the raw string after ':'; listeners read
            // them through these parameter names.
            evt.AddParam(hyperLinkTypeEventParam, Convert.ToUInt32(hyperLinkInfo[0]));
            evt.AddParam(hyperLinkInfoEventParam, hyperLinkInfo[1]);
            Singleton<EventManager>.GetSingleton().PostEvent(evt);

        }

        public void OnClickedHead(GameObject go)
        {
            if (mContentProp.Name == PlayState.mainPlayer.Attribute.mName || mContentProp.ResID == 0u)
            {
                return;
            }

            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChatHeadInfo>().Open(mContentProp, HeadInfoType.Chat);
        }
        public void OnSwitchPinDao()
        {
            mChatPindaoSprite = mChatConent.transform.FindChild(chatPinDaoSprite).GetComponent<UISprite>();
            // Defaults to the team-style tag, which ECT_DEBUG keeps because its case changes
            // nothing.
            mChatPindaoSprite.spriteName = "ZDJM_pindao02";
            mChatPindaoLabel = mChatConent.transform.FindChild(chatPinDao).GetComponent<UILabel>();
            mChatPindaoLabel.text = StrTable.getStr(100446, "Code.txt");
            // Sender GUID 0 always gets the system tag, whatever the Type field says; GUID 1 falls
            // through to the channel switch.
            if (mContentProp.senderGUID == 0u)
            {
                mChatPindaoSprite.spriteName = "ZDJM_pindao05";
                mChatPindaoLabel.text = StrTable.getStr(100444, "Code.txt");
                return;
            }
            switch (mContentProp.Type)
            {
                case EChatType.ECT_WORLD:
                    mChatPindaoSprite.spriteName = "ZDJM_pindao02";
                    mChatPindaoLabel.text = StrTable.getStr(100445, "Code.txt");
                    break;
                case EChatType.ECT_TEAM:
                    mChatPindaoSprite.spriteName = "ZDJM_pindao01";
                    mChatPindaoLabel.text = StrTable.getStr(100446, "Code.txt");
                    break;
                case EChatType.ECT_UNION:
                    mChatPindaoSprite.spriteName = "ZDJM_pindao04";
                    mChatPindaoLabel.text = StrTable.getStr(100443, "Code.txt");
                    break;
                case EChatType.ECT_KUAFU:
                    mChatPindaoSprite.spriteName = "ZDJM_pindao03";
                    mChatPindaoLabel.text = StrTable.getStr(100447, "Code.txt");
                    break;
                case EChatType.ECT_REGION:
                    mChatPindaoSprite.spriteName = "ZDJM_pindao05";
                    mChatPindaoLabel.text = StrTable.getStr(100448, "Code.txt");
                    break;
				case EChatType.ECT_DEBUG :
					break;
				default:
					Debug.LogError("我不知道现在是什么频道");
					break;
            }
        }
		/// <summary>
		/// /根据语音的Id结束动画
		/// </summary>
        public void SetAnimation(string _id)
        {
            // Only the row whose clip id matches stops its animation, so one event can go to every
            // row.
            if(mContentProp.soundID == _id)
            {
                Debug.Log("收到了事件，id：" + mContentProp.soundID);
                if (mYuyinAnimation != null)
                {
                    mYuyinAnimation.enabled = false;
                    mYuyinAnimation.GetComponent<UISprite>().spriteName = "ZDJM_yuyin03";
                }
            }
        }




        #region EvnetSystem
        private bool OnEvent(Event evt)
        {
            return true;
        }
        #endregion
    }



    public class BiaoQingItem
    {
        public BiaoQingItem(UITable parent)
        {
            // The prefab list is static and cleared on each construction; nothing in this class
            // adds to it.
            prefabBiaoQingRes.Clear();
            initBiaoQing(parent);
        }

        GameObject mBiaoQingItem;
        private static string mButtonBiaoQing = "BiaoQingButton";
        private static UIAtlas atlasBiaoQing = CommonUtils.LoadAtlas("BiaoQing");
        private static List<GameObject> prefabBiaoQingRes = new List<GameObject>();
        /// <summary>
        /// Static initialisers load the emoji atlas once, when the type is first used, and fix the
        /// button count to the atlas sprite count at that moment.
        /// </summary>
        private static int uiSpriteDatasCount = atlasBiaoQing.spriteList.Count;
        public void initBiaoQing(UITable parent)
        {            
            for (int i = 0; i < uiSpriteDatasCount; ++i)
            {
                ResourceUnit unit = ResourceManager.loadImmediateCareLocal(mButtonBiaoQing, typeof(GameObject), ResourceType.PREFAB);
                mBiaoQingItem = UnityEngine.Object.Instantiate(unit.Asset as GameObject) as GameObject;

                CommonUtils.AddChild(parent.gameObject, mBiaoQingItem);

                // Each button's name is set to the sprite name so OnChoiceBiaoQing can later parse
                // the index from it.
                mBiaoQingItem.GetComponent<UISprite>().name = atlasBiaoQing.spriteList[i].name;
                mBiaoQingItem.GetComponent<UISprite>().spriteName = atlasBiaoQing.spriteList[i].name;

                UIEventListener.Get(mBiaoQingItem).onClick += OnChoiceBiaoQing;
            }
            parent.GetComponent<UITable>().repositionNow = true;
        }
        public static void ReleaseRes()
        {
            ResourceManager.unLoadImmediateCareLocal(mButtonBiaoQing, typeof(GameObject));
        }

        public void OnChoiceBiaoQing(GameObject go)
        {
            EChatType chatType = Singleton<NewUIModulesManager>.GetSingleton().
                GetUIModules<ChatSystem>().GetChatType();
            int biaoqingIndex = 0;
            // Expects names such as "ltbq_7", giving index 7 and the payload "#07". Any other name
            // makes int.Parse throw.
            biaoqingIndex = int.Parse(go.name.Replace("(Clone)", "").Replace("ltbq_", ""));
            // Private chat goes through the friend system and skips the level check.
            if (chatType == EChatType.ECT_SINGLE)
            {
                Singleton<NewUIModulesManager>.GetSingleton().
                GetUIModules<FriendSystem>().OnClickSendBiaoQing("#" + biaoqingIndex.ToString("D2"));
                return;
            }
            if (chatType == EChatType.ECT_KUAFU
                || chatType == EChatType.ECT_WORLD)
            {
                // World and cross-server channels require the player's level to reach the
                // configured minimum; otherwise a short prompt is shown and nothing is sent.
                if ((long)PlayState.mainPlayer.Attribute.mLevel
                    < ChatSystem.mChatConfig.level)
                {
                    Event evtse = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                    evtse.AddParam("MSG", string.Format(StrTable.getStr(100453, "Code.txt"), ChatSystem.mChatConfig.level));
                    Singleton<EventManager>.GetSingleton().PostEvent(evtse);
                    return;
                }
            }
            Singleton<NewUIModulesManager>.GetSingleton().
                GetUIModules<ChatSystem>().SendBiaoQing("#" + biaoqingIndex.ToString("D2"), chatType);
        }
    }
}
