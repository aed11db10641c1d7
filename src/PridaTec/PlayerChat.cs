/*
 * Builds one chat-history row from a prefab and fills it from a chat message, placing the sender's
 * own messages on the right-hand node and everyone else's on the left. The constructor copies the
 * message into mContentProp and then calls InitPlayerNode, which picks a side, sets the avatar and
 * name, and shows either an emoji label, a text bubble or a voice node. A click on the voice node
 * calls OnClickYuyin, which marks the voice message read in ChatSystem and starts playback and the
 * wave animation. SetAnimation later stops that animation for a matching sound id. Every
 * instantiated row goes into a static list shared by all instances, so DestroySelf can remove all
 * of them at once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ResourceControl;
namespace PridaTec 
{
    public class PlayerChat
    {
        /// <summary>
        /// Root of the instantiated row; it stays null until InitPlayerNode loads the prefab, and a
        /// later call reuses it instead of loading again.
        /// </summary>
        private GameObject objPlayerChatNode;
        private GameObject objLeftPlayerNode;
        private GameObject objRightPlayerNode;
        private UISprite mTouXiangSprite;
        private UILabel mNameLabel;
        private UILabel mTextContentLabel;
        private UILabel mBiaoQingLabel;
        private UISpriteAnimation mRightYuyinAnimation;
        private UISpriteAnimation mLeftYuyinAnimation;

        /// <summary>
        /// The child paths below are relative to the left or right node and are resolved with
        /// Transform.FindChild, so they must match the prefab hierarchy exactly.
        /// </summary>
        private string mPlayerChatUI = "PlayerChatNode";
        private string mLeftPlayerNode = "LeftPlayerNode";
        private string mRightPlayerNode = "RightPlayerNode";
        private string mTouXiang = "TouXiang";
        private string mName = "Name";
        private string mQiPao = "ChatQiPao";
        private string mTextContent = "ChatQiPao/TextLabel";
        private string mBiaoQing = "BiaoQingLabel";
        private string YuyinNode = "YuYinNode";
        private string Yuyin = "YuYinNode/Yuyin";
        private string YuyinTime = "YuYinNode/Yuyin/YuyinTime";
        private string YuyinPlay = "YuYinNode/Yuyin/Play";
        private string TiShi = "YuYinNode/TiShi";
        /// <summary>
        /// This row's own copy of the message; InitPlayerNode and the voice handlers read the sound
        /// id and length from here.
        /// </summary>
        public ChatContentProp mContentProp = new ChatContentProp();

        /// <summary>
        /// Shared by every PlayerChat; each call to InitPlayerNode appends its row so DestroySelf
        /// can destroy all rows together.
        /// </summary>
        static List<GameObject> listPlayerChat = new List<GameObject>();
        public static List<ChatContentProp> mOutLineMassage = new List<ChatContentProp>(); 

        /// <summary>
        /// Copies the message field by field so this row keeps its own record, then builds the UI
        /// from that copy rather than from msg.
        /// </summary>
        public PlayerChat(UITable parent, ChatContentProp msg , bool isSelf)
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
            mContentProp.soundID = msg.soundID;
            mContentProp.soundLen = msg.soundLen;
            InitPlayerNode(parent, mContentProp , isSelf);
        }

        /// <summary>
        /// Builds the visible row under parent; isSelf selects the right node, otherwise the left
        /// one is filled.
        /// </summary>
        public void InitPlayerNode(UITable parent, ChatContentProp msg , bool isSelf)
        {
            // The constructor always reaches this with a null node, so each row loads and
            // instantiates its own prefab copy.
            if (null == objPlayerChatNode)
            {
                GameObject objPlayerChatNodeSource = 
                    ResourceManager.loadImmediateCareLocal(mPlayerChatUI, typeof(GameObject), ResourceType.PREFAB, "Resources", AssetBundleFileExistLevel.Level1).Asset as GameObject;
                objPlayerChatNode = GameObject.Instantiate(objPlayerChatNodeSource) as GameObject;
            }
            // The row is added to the table and the list before its content is set; repositionNow
            // asks the table for a new layout, and the Reposition call at the end lays it out at
            // once.
            CommonUtils.AddChild(parent.gameObject , objPlayerChatNode);
            listPlayerChat.Add(objPlayerChatNode);
            parent.repositionNow = true;
            // Both sides start hidden so that only the side chosen below becomes visible.
            objLeftPlayerNode = objPlayerChatNode.transform.FindChild(mLeftPlayerNode).gameObject;
            objLeftPlayerNode.gameObject.SetActive(false);
            objRightPlayerNode = objPlayerChatNode.transform.FindChild(mRightPlayerNode).gameObject;
            objRightPlayerNode.gameObject.SetActive(false);

            // The avatar sprite name comes from the sender's ResID and is used for either side.
            PlayerHeadImg playerHeadImg = Player.GetHeadImg(msg.ResID);
            if (isSelf)
            {
                mTouXiangSprite = objRightPlayerNode.transform.FindChild(mTouXiang).
                    GetComponent<UISprite>();
                mTouXiangSprite.spriteName = playerHeadImg.headImg;
                mNameLabel = objRightPlayerNode.transform.FindChild(mName).
                    GetComponent<UILabel>();
                mNameLabel.text = msg.Name;
                objRightPlayerNode.transform.FindChild(mQiPao).gameObject.SetActive(true);

                // Disables the voice animation and sets a fixed sprite name, so the icon stays
                // still until the voice is clicked.
                mRightYuyinAnimation = objRightPlayerNode.transform.FindChild(YuyinPlay).GetComponent<UISpriteAnimation>();
                if (mRightYuyinAnimation != null)
                {
                    mRightYuyinAnimation.enabled = false;
                    mRightYuyinAnimation.GetComponent<UISprite>().spriteName = "ZDJM_yuyin03";
                }

                // A message of exactly three characters containing '#', such as "#12", is shown as
                // an emoji label with the bubble hidden; "#1" or "hello#" falls through to the
                // text bubble.
                if (msg.Content.Contains("#") && msg.Content.Length == 3)
                {
                    mBiaoQingLabel = objRightPlayerNode.transform.FindChild(mBiaoQing).GetComponent<UILabel>();
                    mBiaoQingLabel.text = msg.Content;
                    objRightPlayerNode.transform.FindChild(mBiaoQing).gameObject.SetActive(true);
                    objRightPlayerNode.transform.FindChild(mQiPao).gameObject.SetActive(false);
                }
                else
                {
                    mTextContentLabel = objRightPlayerNode.transform.FindChild(mTextContent).GetComponent<UILabel>();
                    mTextContentLabel.text = msg.Content;
                    objRightPlayerNode.transform.FindChild(mBiaoQing).gameObject.SetActive(false);
                    objRightPlayerNode.transform.FindChild(mQiPao).gameObject.SetActive(true);

                }
               

                objRightPlayerNode.gameObject.SetActive(true);
                // The click handler is attached even for text messages, but the voice node holding
                // it is shown only when a sound id exists.
                UIEventListener.Get(objRightPlayerNode.transform.FindChild(Yuyin).gameObject).onClick = OnClickYuyin;

                ///处理语音
                objRightPlayerNode.transform.FindChild(YuyinNode).gameObject.SetActive(false);
                // A voice message replaces the text bubble; the time label shows the length
                // followed by a double quote, so a soundLen of 5 gives 5".
                if ("" != mContentProp.soundID)
                {
                    objRightPlayerNode.transform.FindChild(mQiPao).gameObject.SetActive(false);
                    objRightPlayerNode.transform.FindChild(YuyinNode).gameObject.SetActive(true);
                    string timestr = mContentProp.soundLen.ToString() + "\"";
                    objRightPlayerNode.transform.FindChild(YuyinTime).gameObject.GetComponent<UILabel>().text = timestr;
                }
            }
            else
            {
                // Other senders fill the left node the same way, plus an unread hint on voice
                // messages.
                mTouXiangSprite = objLeftPlayerNode.transform.FindChild(mTouXiang).GetComponent<UISprite>();
                mTouXiangSprite.spriteName = playerHeadImg.headImg;
                mNameLabel = objLeftPlayerNode.transform.FindChild(mName).
                    GetComponent<UILabel>();
                mNameLabel.text = msg.Name;

                mLeftYuyinAnimation = objLeftPlayerNode.transform.FindChild(YuyinPlay).GetComponent<UISpriteAnimation>();
                if (mLeftYuyinAnimation != null)
                {
                    mLeftYuyinAnimation.enabled = false;
                    mLeftYuyinAnimation.GetComponent<UISprite>().spriteName = "ZDJM_yuyin03";
                }

                if (msg.Content.Contains("#") && msg.Content.Length == 3)
                {
                    mBiaoQingLabel = objLeftPlayerNode.transform.FindChild(mBiaoQing).GetComponent<UILabel>();
                    mBiaoQingLabel.text = msg.Content;
                    objLeftPlayerNode.transform.FindChild(mBiaoQing).gameObject.SetActive(true);
                    objLeftPlayerNode.transform.FindChild(mQiPao).gameObject.SetActive(false);
                }
                else
                {
                    mTextContentLabel = objLeftPlayerNode.transform.FindChild(mTextContent).GetComponent<UILabel>();
                    mTextContentLabel.text = msg.Content;
                    objLeftPlayerNode.transform.FindChild(mBiaoQing).gameObject.SetActive(false);
                    objLeftPlayerNode.transform.FindChild(mQiPao).gameObject.SetActive(true);
                }
                

                objLeftPlayerNode.gameObject.SetActive(true);
                UIEventListener.Get(objLeftPlayerNode.transform.FindChild(Yuyin).gameObject).onClick = OnClickYuyin;
                
                ///处理语音
                objLeftPlayerNode.transform.FindChild(YuyinNode).gameObject.SetActive(false);
                if ("" != mContentProp.soundID)
                {
                    objLeftPlayerNode.transform.FindChild(mQiPao).gameObject.SetActive(false);
                    objLeftPlayerNode.transform.FindChild(YuyinNode).gameObject.SetActive(true);
                    string timestr = mContentProp.soundLen.ToString() + "\"";
                    objLeftPlayerNode.transform.FindChild(YuyinTime).gameObject.
                        GetComponent<UILabel>().text = timestr;
                    // TryGetValue overwrites isRead: when the sound id is absent it becomes false
                    // and the hint shows, so the hint is hidden only when the stored value is
                    // true.
                    bool isRead = true;
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChatSystem>().mPersistenLogicMember.mNotReadYuYinMsg.TryGetValue(mContentProp.soundID, out isRead);
                    // Only rows from other senders enable this hint; the sender's own rows never
                    // show it here.
                    objLeftPlayerNode.transform.FindChild(TiShi).gameObject.SetActive(!isRead);
                }
            }
            parent.Reposition();
        }

        /// <summary>
        /// Stops the voice animation and resets its sprite when _id matches this row's sound id;
        /// any other id leaves the row unchanged.
        /// </summary>
        public void SetAnimation(string _id)
        {
            if (mContentProp.soundID == _id)
            {
                if (mRightYuyinAnimation != null)
                {
                    mRightYuyinAnimation.enabled = false;
                    mRightYuyinAnimation.GetComponent<UISprite>().spriteName = "ZDJM_yuyin03";
                }
                // The left animation is fetched again from the left node, which exists on both
                // kinds of row, so this field gets set here even for the sender's own rows.
                mLeftYuyinAnimation = objLeftPlayerNode.transform.FindChild(YuyinPlay).GetComponent<UISpriteAnimation>();
                if (mLeftYuyinAnimation != null)
                {
                    mLeftYuyinAnimation.enabled = false;
                    mLeftYuyinAnimation.GetComponent<UISprite>().spriteName = "ZDJM_yuyin03";
                }
            }
        }

        /// <summary>
        /// go is the clicked Yuyin object; its parent is the YuYinNode, which also holds TiShi, so
        /// the hint is found from there.
        /// </summary>
        public void OnClickYuyin(GameObject go)
        {
            Debug.Log("点击播放语音，id = " + mContentProp.soundID);
            bool isRead = true;
            // Only an id already tracked in the dictionary is marked read (true); untracked ids
            // are not added.
            if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChatSystem>().mPersistenLogicMember.mNotReadYuYinMsg.TryGetValue(mContentProp.soundID, out isRead))
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChatSystem>().mPersistenLogicMember.mNotReadYuYinMsg[mContentProp.soundID] = true;
            }
            go.transform.parent.FindChild("TiShi").gameObject.SetActive(false);
            if (mContentProp.soundID != "")
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChatSystem>().PlayVoice(mContentProp.soundID);
                // Background music is set to zero volume when playback starts; nothing in this
                // method restores it.
                Singleton<SoundManager>.GetSingleton().SetBackgroundMusicVolume(0);
                // The sender's own rows have the right animation set and use it; other rows leave
                // it null and fall through to the left one.
                if (mRightYuyinAnimation != null)
                {
                    mRightYuyinAnimation.enabled = true;
                }
                else if (mLeftYuyinAnimation != null)
                {
                    mLeftYuyinAnimation.enabled = true;
                }
            }
        }

        /// <summary>
        /// Destroys every row built by any PlayerChat immediately rather than at the end of the
        /// frame, and sets each list slot to null.
        /// </summary>
        public static void DestroySelf()
        {
            if (listPlayerChat != null)
            {
                for (int i = 0; i < listPlayerChat.Count; ++i)
                {
                    GameObject.DestroyImmediate(listPlayerChat[i]);
                    listPlayerChat[i] = null;
                }
            }
        }
    }
}
