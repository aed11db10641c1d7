/*
 * Plays scripted dialogue scenes: it parses per-language XML chat definitions into lists of speech
 * items. On an EN_PLAY_INTERACT_CHAT event it opens a movie-style UI with a left and a right text
 * panel, each able to show a 3D speaker model. Playback is a per-item phase machine (fade in,
 * typewriter text, hold, fade out) that Update drives each frame through ProcessChatItem, and
 * background clicks can advance it early. PlayInteractChat pauses battle, input and energy and
 * records what it changed, and EndPlay restores those and closes the UI. The required order is
 * PlayInteractChat, then Open, then the background tween finishing into OnStartPlay, then
 * StartChatItem for item 0.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using ResourceControl;
using NetProto;
using static PridaTec.RewardLibrary;

namespace PridaTec
{
    /// <summary>
    /// Holds one playing chat at a time: mCurPlayChat is the loaded definition, and mCurPlayItems
    /// wraps each of its items with runtime phase and timing; both are replaced on every
    /// PlayInteractChat.
    /// </summary>
    public class InteractChatSystem : BaseUI
    {
        /// <summary>
        /// Created in Init with OnEvent as its handler; UnInit unregisters the same three event
        /// names.
        /// </summary>
        private EventReceiver eventReciver;
        /// <summary>
        /// Moves through init, open and close; Open, Close, EndPlay and PlayInteractChat all check
        /// whether it is open, so a play request while a chat is showing is ignored.
        /// </summary>
        private UIModulesState mState;
        public UIModulesState State { get { return mState; } }
        /// <summary>
        /// Null until the first load; LoadInteractChatData fills it once and returns early while it
        /// is non-null, which is why ReloadInteractChatData sets it back to null.
        /// </summary>
        private List<InteractChatData> mInteractChatDatas;
        /// <summary>
        /// Runtime list that matches mCurPlayChat.itemDataVec index for index; it is reused and
        /// cleared on each play.
        /// </summary>
        private List<InteractChatItem> mCurPlayItems;
        private InteractChatData mCurPlayChat;
        /// <summary>
        /// One Chat element of the XML: alpha is the background target opacity, CanAcc allows
        /// click-to-skip, charPerSecond sets the typewriter speed, and finishStopAudio stops the
        /// last voice clip when playback ends.
        /// </summary>
        private class InteractChatData
        {
            public int id;
            public float alpha = 0.7f;
            public bool CanAcc = true;
            public int charPerSecond = 13;
            public bool finishStopAudio = false;
            public List<InteractChatItemData> itemDataVec = new List<InteractChatItemData>();
        }
        /// <summary>
        /// One Role element: maps the Role ID that Item elements refer to onto index, which is
        /// stored as the item's role, plus an optional team slot, display name, monster model
        /// source and model scale.
        /// </summary>
        private class RoleNode
        {
            public int id;
            public string name;
            public int index = -1;
            public int team;
            public string monsterOriName = "";
            public float scale = 1;
        }

        /// <summary>
        /// Phases in their order of use. WaitInQueue is the default value, so a new item waits
        /// until StartChatItem gives it FadeIn or TextShow, and AniEnd marks a finished item that
        /// Update and click handling both skip.
        /// </summary>
        private enum InteractChatPhase
        {
            WaitInQueue,
            FadeIn,
            TextShow,
            Hold_All,
            FadeOut,
            AniEnd,
        }

        /// <summary>
        /// startTime is Time.realtimeSinceStartup at the start of the current phase, so phase
        /// timing is unaffected by Time.timeScale while battle time is paused.
        /// </summary>
        private class InteractChatItem
        {
            public float startTime;
            public InteractChatPhase curPhase;
            public InteractChatItemData interChatData;
        }

        /// <summary>
        /// role is 0 for the player, otherwise a general config ID after Role mapping; ori picks
        /// the panel and model slot; showTime is the seconds the line is held after typing and may
        /// be raised to the voice clip length.
        /// </summary>
        private class InteractChatItemData
        {
            public int role;
            public int team;
            public string name = "";
            public float showTime = 2f;
            public TextPanelOri ori = TextPanelOri.Left;
            public string action = "";
            public string textInfo = "";
            public string modleName = "";
            public float scale = 1;
            public bool peiYuanEffect = false;
            public string mAudioName = "";
        }
        /// <summary>
        /// Values double as indexes into mTextPanel and mWuJiangDynamicModel, and Count sizes those
        /// arrays at 2. The XML Left attribute is cast straight to this enum, so 0 gives Right and
        /// 1 gives Left.
        /// </summary>
        private enum TextPanelOri
        {
            Right,
            Left,
            Count,
        }

        /// <summary>
        /// Ends any running chat first, then clears the cache, because LoadInteractChatData does
        /// nothing while the list is non-null.
        /// </summary>
        public void ReloadInteractChatData()
        {
            EndPlay();
            mInteractChatDatas = null;
            LoadInteractChatData();
        }

        private void LoadInteractChatData()
        {
            if (mInteractChatDatas != null)
            {
                return;
            }

            // The empty list is created before the file check, so a missing file still counts as
            // loaded and later lookups find no chat.
            mInteractChatDatas = new List<InteractChatData>();

            // The file is chosen by StrTable.mLanguage, giving one set of chats per language.
            if (!ResourceManager.Exist(string.Format("GameData/StringTable/{0}/InteractChat.txt", StrTable.mLanguage)))
            {
                return;
            }
            Stream file = ResourceManager.Open(string.Format("GameData/StringTable/{0}/InteractChat.txt", StrTable.mLanguage));

            // Read as UTF-8 with XML comments skipped; the whole document is loaded before the
            // streams are closed, so the parsing below works only on the XmlDocument.
            StreamReader textStream = new StreamReader(file, System.Text.Encoding.UTF8);
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.IgnoreComments = true;//忽略文档里面的注释
            XmlReader reader = XmlReader.Create(textStream, settings);
            XmlDocument doc = new XmlDocument();
            doc.Load(reader);
            textStream.Close();
            textStream.Dispose();
            file.Close();
            file.Dispose();
            // Only direct children of the root named Chat are used; any other elements are
            // skipped.
            IEnumerator items = doc.DocumentElement.GetEnumerator();
            string content = "";
            while (items.MoveNext())
            {
                XmlElement item = items.Current as XmlElement;
                if (item.Name != "Chat") { continue; }
                InteractChatData interactChatData = new InteractChatData();
                // ID is required: Convert.ToInt32 throws on an empty or non-numeric string, which
                // ends the whole load. The optional attributes below are read only when non-empty;
                // otherwise the class defaults stay.
                interactChatData.id = Convert.ToInt32(item.GetAttribute("ID"));
                content = item.GetAttribute("Alpha");
                if (content != "")
                {
                    interactChatData.alpha = Convert.ToSingle(content);
                }

                content = item.GetAttribute("Acc");
                if (content != "")
                {
                    // Any non-zero number enables click skipping, so an Acc of 2 counts the same
                    // as 1.
                    interactChatData.CanAcc = Convert.ToInt32(content) != 0;
                }

                content = item.GetAttribute("Speed");
                if (content != "")
                {
                    int speed = Convert.ToInt32(content);
                    // A zero or negative speed is ignored, so the typewriter keeps its default of
                    // 13 characters per second.
                    if (speed > 0) { interactChatData.charPerSecond = speed; }
                }

                content = item.GetAttribute("finishStopAudio");
                if (content != "")
                {
                    // Convert.ToBoolean expects text such as true or false; a value like 1 throws
                    // a FormatException.
                    interactChatData.finishStopAudio = Convert.ToBoolean(content);
                }

                // Children are scanned twice: this pass collects every Role first, so an Item can
                // refer to a Role declared after it inside the same Chat.
                XmlNodeList roleItems = item.ChildNodes;
                List<RoleNode> roleNodes = new List<RoleNode>();
                for (int iRole = 0; iRole < roleItems.Count; ++iRole)
                {
                    XmlElement roleItem = roleItems[iRole] as XmlElement;
                    if (roleItem.Name != "Role")
                        continue;

                    // ID and index must be numeric, while team defaults to 0 and scale to 1 when
                    // absent.
                    roleNodes.Add(new RoleNode() 
                    {
                        id = Convert.ToInt32(roleItem.GetAttribute("ID")),
                        name = roleItem.GetAttribute("name"),
                        index = Convert.ToInt32(roleItem.GetAttribute("index")),
                        monsterOriName = roleItem.GetAttribute("monster"),
                        team = roleItem.GetAttribute("team") != "" ? Convert.ToInt32(roleItem.GetAttribute("team")) : 0,
                        scale = roleItem.GetAttribute("scale") != "" ? Convert.ToSingle(roleItem.GetAttribute("scale")) : 1,
                    });
                }

                for (int i = 0; i < roleItems.Count; ++i)
                {
                    XmlElement chatItem = roleItems[i] as XmlElement;
                    if (chatItem.Name != "Item")
                        continue;

                    InteractChatItemData newItem = new InteractChatItemData();

                    #region role
                    // Role 0 means the player and skips every lookup here; its name and model are
                    // resolved at play time in StartChatItem.
                    content = chatItem.GetAttribute("Role");
                    newItem.role = Convert.ToInt32(content);
                    if (newItem.role != 0)
                    {
                        // A matching Role replaces the item's role with the Role's index, so later
                        // code treats role as a general config ID; if that index is 0, the item is
                        // then handled as the player.
                        RoleNode node = roleNodes.Find(m => m.id == newItem.role);
                        if (node != null)
                        {
                            newItem.role = node.index;
                            newItem.team = node.team;
                            newItem.name = node.name;
                            newItem.scale = node.scale;
                            // A monster attribute other than empty or "0" takes the model from the
                            // monster config. Otherwise the general config supplies the model, and
                            // supplies the name only if the Role gave none.
                            if (node.monsterOriName != "" && node.monsterOriName != "0")
                            {
                                MonsterPropertyCfg monsterProperty = MonsterPropertyCfgMgr.GetSingleton().GetMonsterProperty(node.monsterOriName, true);
                                if (monsterProperty == null)
                                {
                                    // A failed lookup is only logged and the item is still added
                                    // with an empty model name. StartChatItem then falls back to
                                    // Player.GetModelName unless a team slot supplies a model.
                                    Debug.LogError(string.Format("ID为\"{0}\"的交互式对话配置出错，无法解析其配置的monster为\"{1}\"对应的怪物配置", interactChatData.id, node.monsterOriName));
                                }
                                else
                                {
                                    newItem.modleName = monsterProperty.ModelName;
                                }
                            }
                            else
                            {
                                WuJiangPropertyCfg wujiangProperty = WuJiangPropertyCfgMgr.GetSingleton().GetPropertyCfg((uint)newItem.role);
                                if (wujiangProperty == null)
                                {
                                    Debug.LogError(string.Format("ID为\"{0}\"的交互式对话配置出错，无法解析其配置的index\"{1}\"对应的武将配置", interactChatData.id, newItem.role));
                                }
                                else
                                {
                                    if (newItem.name == "")
                                    {
                                        newItem.name = wujiangProperty.strName;
                                    }
                                    newItem.modleName = wujiangProperty.strModel;
                                }
                            }
                        }
                        else
                        {
                            // With no matching Role, the raw Role value is used directly as the
                            // general config ID, and that config overrides both name and model.
                            WuJiangPropertyCfg wujiangProperty = WuJiangPropertyCfgMgr.GetSingleton().GetPropertyCfg((uint)newItem.role);
                            if (wujiangProperty == null)
                            {
                                Debug.LogError(string.Format("ID为\"{0}\"的交互式对话配置出错，无法解析其配置的index\"{1}\"对应的武将配置", interactChatData.id, newItem.role));
                            }
                            else
                            {
                                newItem.name = wujiangProperty.strName;
                                newItem.modleName = wujiangProperty.strModel;
                            }
                        }
                    }
                    #endregion

                    content = chatItem.GetAttribute("Time");
                    if (content != "")
                    {
                        newItem.showTime = Convert.ToSingle(content);
                    }

                    content = chatItem.GetAttribute("Left");
                    if (content != "")
                    {
                        // Cast without a range check; the value is later used as an index into
                        // two-element arrays.
                        newItem.ori = (TextPanelOri)Convert.ToInt32(content);
                    }

                    newItem.action = chatItem.GetAttribute("Act");

                    content = chatItem.GetAttribute("PY");
                    if (content != "")
                    {
                        // Only exactly 1 turns the flag on.
                        newItem.peiYuanEffect = Convert.ToInt32(content) == 1;
                    }

                    content = chatItem.GetAttribute("Audio");
                    if (content != "")
                    {
                        newItem.mAudioName = content;
                    }

                    // Text markup: /s becomes two spaces, a backslash becomes a line break, and
                    // /pause in any case splits the line into separate items. For example,
                    // A/sB/pauseC yields "A  B" followed by "C".
                    content = chatItem.GetAttribute("Text");
                    content = content.Replace("/s", "  ");
                    content = content.Replace("\\", "\n");
                    string[] info = Regex.Split(content, "/pause", RegexOptions.IgnoreCase);
                    newItem.textInfo = info[0];
                    // The first part keeps everything read above, including the voice clip.
                    interactChatData.itemDataVec.Add(newItem);

                    if (info.Length > 1)
                    {
                        // Each further part copies speaker, side, timing, action, model and scale
                        // but has no audio, so the voice plays only with the first part. Because
                        // side and role match, HoldAllEnd continues these parts in the same panel
                        // without a fade.
                        for (int strIndex = 1; strIndex < info.Length; strIndex++)
                        {
                            InteractChatItemData newItem1 = new InteractChatItemData();
                            newItem1.name = newItem.name;
                            newItem1.ori = newItem.ori;
                            newItem1.role = newItem.role;
                            newItem1.showTime = newItem.showTime;
                            newItem1.textInfo = info[strIndex];
                            newItem1.action = newItem.action;
                            newItem1.modleName = newItem.modleName;
                            newItem1.team = newItem.team;
                            newItem1.scale = newItem.scale;
                            newItem1.peiYuanEffect = newItem.peiYuanEffect;
                            interactChatData.itemDataVec.Add(newItem1);
                        }
                    }
                }
                mInteractChatDatas.Add(interactChatData);
            }
        }

        /// <summary>
        /// Name of the event parameter that carries the chat ID for EN_PLAY_INTERACT_CHAT.
        /// </summary>
        public static string playIDParam = "playIDParam";
        /// <summary>
        /// Prefab name and child paths used under the created UI: the two text panels sit directly
        /// under the root, and the name, model and next-arrow nodes sit under each panel.
        /// </summary>
        private static string InteractChatPrefab = "JiaoHuJuQing";
        private static string bg = "bg";
        private static string JuQingWenZiLeft = "JuQingWenZiLeft";
        private static string JuQingWenZiRight = "JuQingWenZiRight";
        private static string XingMingMianBan = "Panel/Anchor/XingMingMianBan";
        private static string Label = "Label";
        private static string wujiang3DModle = "Panel/Anchor2/Particle";
        private static string nextSprite = "Panel/Anchor/nextSprite";
        /// <summary>
        /// Static, so other code can check whether a chat is playing; it is false from Open until
        /// the background fade finishes and OnStartPlay sets it.
        /// </summary>
        public static bool mIsPlaying = false;
        /// <summary>
        /// Minimum gap in seconds between accepted background clicks.
        /// </summary>
        public static float sIccThrehold = 0.1f;
        /// <summary>
        /// Loads the chat data once and registers for per-frame Update; mUI2DBase stays null until
        /// Open creates the UI.
        /// </summary>
        public override void Init()
        {
            mUI2DBase = null;
            eventReciver = new EventReceiver(OnEvent);
            eventReciver.RegisterEvent(EEventName.EN_UNITY_SCENE_LOAD_BEGIN);
            eventReciver.RegisterEvent(EEventName.EN_PLAY_INTERACT_CHAT);
            eventReciver.RegisterEvent(EEventName.EN_END_INTERACT_CHAT);
            LoadInteractChatData();
            RegistUpdate();
            mState = UIModulesState.init;
        }

        public override void UnInit()
        {
            eventReciver.UnregisterEvent(EEventName.EN_UNITY_SCENE_LOAD_BEGIN);
            eventReciver.UnregisterEvent(EEventName.EN_PLAY_INTERACT_CHAT);
            eventReciver.UnregisterEvent(EEventName.EN_END_INTERACT_CHAT);
            UnRegistUpdate();
            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// Both extra delays are 0, so the FadeIn phase ends as soon as the panel's alpha tween
        /// stops.
        /// </summary>
        private static float INTERACT_ANI_FADE_TIME = 0f;
        private static float TEXT_SHOW_DELAY = 0f;
        /// <summary>
        /// Creates the movie UI and hooks the background click and tween. The background
        /// TweenAlpha's finish callback starts item 0, so nothing plays until that fade completes.
        /// </summary>
        private void Open(float bgAlpha)
        {
            if (UIModulesState.open == mState) { return; }

            mUI2DBase = UIManager.GetSingleton().Create2DUI_Movie(InteractChatPrefab, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
            GameObject bgObject = mUI2DBase.GameObject.transform.FindChild(bg).gameObject;
            UIEventListener.Get(bgObject).onClick += OnBgClicked;
            TweenAlpha tween = bgObject.GetComponent<TweenAlpha>();
            // The target alpha is clamped to at least 0.002; for example, a configured Alpha of 0
            // becomes 0.002.
            tween.to = bgAlpha > 0.002f ? bgAlpha : 0.002f;
            tween.onFinished.Add(new EventDelegate(OnStartPlay));

            // Both panels start hidden; StartChatItem activates whichever side an item uses.
            mTextPanel[(int)TextPanelOri.Left] = mUI2DBase.GameObject.transform.FindChild(JuQingWenZiLeft).gameObject;
            mTextPanel[(int)TextPanelOri.Left].SetActive(false);
            mTextPanel[(int)TextPanelOri.Right] = mUI2DBase.GameObject.transform.FindChild(JuQingWenZiRight).gameObject;
            mTextPanel[(int)TextPanelOri.Right].SetActive(false);

            mUI2DBase.Show("");

            mState = UIModulesState.open;
            // Kept false until OnStartPlay, so Update and clicks do nothing during the background
            // fade.
            mIsPlaying = false;

            OpenPost();
        }

        /// <summary>
        /// Acts only while open. Tears down both speaker models before destroying the UI, detaching
        /// each from its panel's NGUIParticle and from its parent before the model manager removes
        /// it.
        /// </summary>
        public override void Close()
        {
            if (mState != UIModulesState.open) { return; }
            // Chat ID 100 also opens the prize dialog with the configured initial goods; each
            // mInitGoods entry is read as [0] for the goods ID and [1] for the count text, which
            // int.Parse requires to be numeric.
            if (mCurPlayChat.id == 100)
            {
                List<PrizeDialog.PrizeItemInfo> prizeInfo = new List<PrizeDialog.PrizeItemInfo>();
                for (int iGood = 0; iGood < GlobalSetup.GetSingleton().mInitGoods.Count; ++iGood)
                {
                    PrizeDialog.PrizeItemInfo goodItem = new PrizeDialog.PrizeItemInfo();
                    goodItem.mType = AnyItemType.Goods;
                    goodItem.mNum = int.Parse(GlobalSetup.GetSingleton().mInitGoods[iGood][1]);
                    goodItem.mID = GlobalSetup.GetSingleton().mInitGoods[iGood][0];
                    prizeInfo.Add(goodItem);
                }
                NewUIModulesManager.GetSingleton().GetUIModules<PrizeDialog>().Open(prizeInfo);
            }
            for (int i = 0; i < mWuJiangDynamicModel.Length; ++i)
            {
                if (mWuJiangDynamicModel[i] != null)
                {
                    mTextPanel[i].transform.FindChild(wujiang3DModle).GetComponent<NGUIParticle>().mInstance = null;
                    mWuJiangDynamicModel[i].mGameObject.transform.parent = null;
                    FxDyanmcModelManager.Instance().RemoveDynamicModel(mWuJiangDynamicModel[i].mID);
                    mWuJiangDynamicModel[i] = null;
                }
            }
            if (mUI2DBase != null)
            {
                mUI2DBase.Hide();
                UIManager.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
            }
            // mIsPlaying is cleared here too, so any later Update or click stops at its guard.
            mState = UIModulesState.close;
            mIsPlaying = false;

            ClosePost();
        }

        /// <summary>
        /// Time.fixedTime of the last accepted click, used for the sIccThrehold debounce.
        /// </summary>
        private float mLastClick = 0;
        /// <summary>
        /// Acts on the first active item, meaning one not in WaitInQueue or AniEnd, and stops after
        /// one action, so each click does one step: reveal the text or advance.
        /// </summary>
        private void OnBgClicked(GameObject go)
        {
            // Clicks are ignored before playback starts and for chats whose Acc is 0.
            if (mState != UIModulesState.open || !mIsPlaying || mCurPlayItems.Count == 0 || mCurPlayChat == null || !mCurPlayChat.CanAcc) { return; }

            // With the 0.1 second threshold, a click at 5.05 after one at 5.0 is dropped, while
            // one at 5.1 is accepted.
            if (Time.fixedTime < mLastClick + sIccThrehold)
            {
                return;
            }

            mLastClick = Time.fixedTime;

            for (int i = 0; i < mCurPlayItems.Count; i++)
            {
                InteractChatItem curItem = mCurPlayItems[i];
                // Items in FadeOut match none of the branches below, so the loop passes a
                // fading-out line and reaches the next line, which is already fading in.
                if (curItem.curPhase != InteractChatPhase.WaitInQueue && curItem.curPhase != InteractChatPhase.AniEnd)
                {
                    GameObject curTextPanel = mTextPanel[(int)curItem.interChatData.ori];
                    if (null == curTextPanel)
                    {
                        break;
                    }

                    GameObject curTextObject = curTextPanel.transform.FindChild(Label).gameObject;

                    // Mid fade-in, the click snaps both tweens to full opacity, writes the whole
                    // text at once and removes the typewriter. It then enters Hold_All with a
                    // fresh start time, so the line still stays for its full showTime unless
                    // clicked again.
                    if (curItem.curPhase == InteractChatPhase.FadeIn)
                    {
                        curTextPanel.GetComponent<TweenAlpha>().enabled = false;
                        curTextPanel.GetComponent<UIRect>().alpha = 1;
                        curTextPanel.transform.FindChild(XingMingMianBan).GetComponent<TweenAlpha>().enabled = false;
                        curTextPanel.transform.FindChild(XingMingMianBan).GetComponent<UIRect>().alpha = 1;

                        curTextObject.GetComponent<UILabel>().text = mDefaultColor + curItem.interChatData.textInfo;
                        TypewriterEffect typewriterEffect = curTextObject.gameObject.GetComponent<TypewriterEffect>();
                        if (typewriterEffect != null) { GameObject.DestroyImmediate(typewriterEffect); }

                        curItem.curPhase = InteractChatPhase.Hold_All;
                        curTextPanel.transform.FindChild(nextSprite).gameObject.SetActive(true);
                        curItem.startTime = Time.realtimeSinceStartup;
                        break;
                    }
                    else if (curItem.curPhase == InteractChatPhase.TextShow)
                    {
                        // Same reveal as the FadeIn branch, cutting the running typewriter short.
                        curTextPanel.GetComponent<TweenAlpha>().enabled = false;
                        curTextPanel.GetComponent<UIRect>().alpha = 1;
                        curTextPanel.transform.FindChild(XingMingMianBan).GetComponent<TweenAlpha>().enabled = false;
                        curTextPanel.transform.FindChild(XingMingMianBan).GetComponent<UIRect>().alpha = 1;

                        curTextObject.GetComponent<UILabel>().text = mDefaultColor + curItem.interChatData.textInfo;
                        TypewriterEffect typewriterEffect = curTextObject.gameObject.GetComponent<TypewriterEffect>();
                        if (typewriterEffect != null) { GameObject.DestroyImmediate(typewriterEffect); }

                        curItem.curPhase = InteractChatPhase.Hold_All;
                        curTextPanel.transform.FindChild(nextSprite).gameObject.SetActive(true);
                        curItem.startTime = Time.realtimeSinceStartup;
                        break;
                    }
                    else if (curItem.curPhase == InteractChatPhase.Hold_All)
                    {
                        // While a line is held, a click ends the hold early and moves to the next
                        // item.
                        HoldAllEnd(i);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Scene load and an explicit end both finish playback the same way; the play event reads
        /// the chat ID from playIDParam. The event is always reported as handled.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            switch (evt.GetName())
            {
                case EEventName.EN_UNITY_SCENE_LOAD_BEGIN:
                    {
                        EndPlay();
                        break;
                    }
                case EEventName.EN_END_INTERACT_CHAT:
                    {
                        EndPlay();
                        break;
                    }
                case EEventName.EN_PLAY_INTERACT_CHAT:
                    {
                        PlayInteractChat(Convert.ToInt32(evt.GetParam(playIDParam)));
                        break;
                    }
            }
            return true;
        }

        /// <summary>
        /// Caller-set ID sent back through EN_COROUTINE_RESTOR when playback ends or the chat is
        /// not found; -1 means nothing to send, and the field is reset to -1 after sending.
        /// </summary>
        public int mUserData = -1;
        /// <summary>
        /// Caller option for the next play: when true, the game UI stays visible and only its
        /// camera is disabled instead of the UI root being hidden; EndPlay resets it to false.
        /// </summary>
        public bool mNeedViewGameUI = false;
        /// <summary>
        /// Snapshots taken in PlayInteractChat so that EndPlay restores only what the chat changed:
        /// touch input is re-enabled only if it was active, and energy is unpaused only if it was
        /// not already paused.
        /// </summary>
        private bool mOldEasyTouchActive = false;
        private bool mOldPauseEnergy = false;
        /// <summary>
        /// When false, region monster AI keeps running during the chat; EndPlay resets it to true
        /// so the option applies to one play only.
        /// </summary>
        public bool mPauseRegionMonsterAI = true;
        /// <summary>
        /// Voice clip currently playing, kept so it can be stopped when the next item starts or,
        /// with finishStopAudio, when playback ends.
        /// </summary>
        public string mLastAudioName = "";
        /// <summary>
        /// Undoes PlayInteractChat. It stops audio if configured and closes the UI. Outside the
        /// editor, and when no movie is playing, it restores UI, input, battle time, pause, monster
        /// AI and energy. It then notifies listeners. It returns at once unless the UI is open.
        /// </summary>
        public void EndPlay()
        {
            if (UIModulesState.open != mState) { return; }

            if (mCurPlayChat.finishStopAudio && mLastAudioName != "")
            {
                Singleton<SoundManager>.GetSingleton().StopSound(mLastAudioName);
                mLastAudioName = "";
            }

            Close();
            Event evt = null;
            if (!MovieManager.mIsEditor && !MovieManager.mIsPlaing)
            {
                Singleton<UIManager>.GetSingleton().CloseMovie();
                if (!UIManager.GetSingleton().GetUI2DRootVisible())
                {
                    UIManager.GetSingleton().ShowUI2DRoot();
                }
                if (!UIManager.GetSingleton().UI2DCamera.enabled)
                {
                    UIManager.GetSingleton().UI2DCamera.enabled = true;
                }
                if (mOldEasyTouchActive)
                {
                    Singleton<InputManager>.GetSingleton().SetEasyTouchEnable(true);
                    mOldEasyTouchActive = false;
                }

                // These resume messages mirror the pauses sent in PlayInteractChat; the monster AI
                // resume is sent even when that pause was skipped.
                evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_RESUME_NORMALBATTLE_TIME);
                Singleton<EventManager>.GetSingleton().PostEvent(evt);

                evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_Battle_Pause);
                evt.AddParam("Pause", false);
                Singleton<EventManager>.GetSingleton().SendEvent(evt);
                evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_REGION_MONSTER_AI_RESUME);
                Singleton<EventManager>.GetSingleton().SendEvent(evt);

                // Energy is unpaused only if this chat paused it; in real-time server PvP, the
                // server is also told the client resumed.
                if (!mOldPauseEnergy)
                {
                    if (GameManager.GetSingleton().IsServerRealPVP)
                    {
                        CCMsgClientPause msg = new CCMsgClientPause();
                        msg.is_pause = false;
                        NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgClientPause, msg, ENetSession.ENS_C2S);
                    }

                    evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_STOP_ENERGY);
                    evt.AddParam("isPause", false);
                    Singleton<EventManager>.GetSingleton().SendEvent(evt);
                }
            }

            if (!MovieManager.mIsEditor)
            {
                NGUIParticle.ResumeAll();
                Singleton<UIPostDrawManager>.GetSingleton().Show();
            }

            // Lets the waiting caller continue; mUserData is reset before the event is sent.
            if (-1 != mUserData)
            {
                evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_COROUTINE_RESTOR);
                evt.AddParam("funID", mUserData);
                mUserData = -1;
                Singleton<EventManager>.GetSingleton().SendEvent(evt);
            }
            mNeedViewGameUI = false;
            evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_INTERACT_CHAT_FINISH);
            Singleton<EventManager>.GetSingleton().PostEvent(evt);

            // Both finish events fire after the per-play options are reset: the first is posted
            // and the second is sent immediately.
            mPauseRegionMonsterAI = true;
            evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_INTERACT_CHAT_FINISH_Immediate);
            Singleton<EventManager>.GetSingleton().SendEvent(evt);
        }

        /// <summary>
        /// Ignored while a chat is open. Looks up the chat by ID, freezes gameplay, hides other UI,
        /// builds fresh runtime items and opens the UI; playback itself begins only when Open's
        /// background fade finishes.
        /// </summary>
        public void PlayInteractChat(int id)
        {
            if (UIModulesState.open == mState) { return; }

            mCurPlayChat = mInteractChatDatas.Find(m => m.id == id);

            // An unknown ID, including any ID when the data file was missing, only logs an error
            // and releases a waiting caller; no pause is applied.
            if (mCurPlayChat == null)
            {
                UnityEngine.Debug.LogError(string.Format("InteractChat找不到：{0}", id));
                if (-1 != mUserData)
                {
                    Event evt1 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_COROUTINE_RESTOR);
                    evt1.AddParam("funID", mUserData);
                    mUserData = -1;
                    Singleton<EventManager>.GetSingleton().PostEvent(evt1);
                }
                return;
            }

            // Gameplay and UI changes are skipped in the editor or while a movie is already
            // playing, and EndPlay applies the same condition when undoing them.
            if (!MovieManager.mIsEditor && !MovieManager.mIsPlaing)
            {
                Singleton<UIManager>.GetSingleton().OpenMovie();
                if (!mNeedViewGameUI)
                {
                    Singleton<UIManager>.GetSingleton().HideUI2DRoot();
                }
                else
                {
                    Singleton<UIManager>.GetSingleton().UI2DCamera.enabled = false;
                }
                if (null != Singleton<InputManager>.GetSingleton().mEasyTouch)
                {
                    // The touch state is saved before it is disabled, so EndPlay can restore it.
                    mOldEasyTouchActive = Singleton<InputManager>.GetSingleton().mEasyTouch.activeSelf;
                    Singleton<InputManager>.GetSingleton().SetEasyTouchEnable(false);
                }

                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_INPUT_STOP_MOVE_CMD);
                Singleton<EventManager>.GetSingleton().SendEvent(evt);

                evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_PAUSE_NORMALBATTLE_TIME);
                Singleton<EventManager>.GetSingleton().PostEvent(evt);

                // Saved so EndPlay only unpauses energy that this call paused.
                mOldPauseEnergy = BaseController.mIsPauseEnergy;
                if (!mOldPauseEnergy)
                {
                    if (GameManager.GetSingleton().IsServerRealPVP)
                    {
                        CCMsgClientPause msg = new CCMsgClientPause();
                        msg.is_pause = true;
                        NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgClientPause, msg, ENetSession.ENS_C2S);
                    }

                    evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_STOP_ENERGY);
                    evt.AddParam("isPause", true);
                    Singleton<EventManager>.GetSingleton().SendEvent(evt);
                }
                
                evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_Battle_Pause);
                evt.AddParam("Pause", true);
                Singleton<EventManager>.GetSingleton().SendEvent(evt);

                if (mPauseRegionMonsterAI)
                {
                    evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_REGION_MONSTER_AI_PAUSE);
                    Singleton<EventManager>.GetSingleton().SendEvent(evt);
                }
            }

            if (!MovieManager.mIsEditor)
            {
                NGUIParticle.HideAll();
                Singleton<UIPostDrawManager>.GetSingleton().Hide();
            }

            if (mCurPlayItems == null)
            {
                mCurPlayItems = new List<InteractChatItem>();
            }

            // Every item starts as WaitInQueue with startTime 0; StartChatItem activates the items
            // one at a time.
            mCurPlayItems.Clear();
            for (int i = 0; i < mCurPlayChat.itemDataVec.Count; ++i)
            {
                mCurPlayItems.Add(new InteractChatItem() { interChatData = mCurPlayChat.itemDataVec[i] });
            }

            // The background alpha comes from the chat's Alpha attribute.
            Open(mCurPlayChat.alpha);
        }

        /// <summary>
        /// Background fade callback: sends another stop-move command, starts item 0 with FadeIn and
        /// only then marks playback active.
        /// </summary>
        private void OnStartPlay()
        {
            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_INPUT_STOP_MOVE_CMD);
            Singleton<EventManager>.GetSingleton().SendEvent(evt);
            StartChatItem(0);
            mIsPlaying = true;
        }

        /// <summary>
        /// Current speaker model for each panel side, indexed by TextPanelOri; it is replaced
        /// whenever a new item starts on that side and removed in Close.
        /// </summary>
        private FxDynamicModel[] mWuJiangDynamicModel = new FxDynamicModel[2];
        /// <summary>
        /// Puts item index into phase, clears its panel text and next arrow, resolves name and
        /// model, and plays the action and voice. It then either fades the panel in or starts
        /// typing at once. An index past the end ends playback, which is how the last line
        /// finishes.
        /// </summary>
        private void StartChatItem(int index, InteractChatPhase phase = InteractChatPhase.FadeIn)
        {
            if (index >= mCurPlayItems.Count)
            {
                EndPlay();
                return;
            }
            InteractChatItem curItem = mCurPlayItems[index];
            curItem.curPhase = phase;
            curItem.startTime = Time.realtimeSinceStartup;

            GameObject curTextPanel = mTextPanel[(int)curItem.interChatData.ori];
            if (null == curTextPanel)
            {
                return;
            }
            GameObject curTextObject = curTextPanel.transform.FindChild(Label).gameObject;
            curTextObject.GetComponent<UILabel>().text = "";
            curTextPanel.transform.FindChild(nextSprite).gameObject.SetActive(false);

            #region SetAllWuJiangName
            // Name priority: the player's name for role 0 (a string table entry in the editor),
            // then the general in the main player's battle slot when team is set, then the name
            // from the data.
            string name = curItem.interChatData.name;
            WuJiangPropertyCfg curWujiangCfg = null;
            if (curItem.interChatData.role == 0)
            {
                if (MovieManager.mIsEditor)
                {
                    name = StrTable.getStr(101307, "Code.txt");
                }
                else
                {
                    uint nPlayerResID = (uint)GlobalSetup.GetSingleton().mInitResID;
                    name = WuJiangPropertyCfgMgr.GetSingleton().GetPropertyCfg(nPlayerResID).strName;
                }
            }
            else if (curItem.interChatData.team != 0)
            {
                WuJiangInfo wujiangInfo = null;
                // Team 1 to 5 selects that slot of the first battle formation; for example, team 3
                // reads mEmWuJiang[3]. Other values leave the name and model from the data.
                switch (curItem.interChatData.team)
                {
                    case 1:
                        wujiangInfo = PlayState.mainPlayer.GetWuJiangDataByIndex(PlayState.mainPlayer.mCompleteMember.EmBattles[0].mEmWuJiang[1]);
                        break;
                    case 2:
                        wujiangInfo = PlayState.mainPlayer.GetWuJiangDataByIndex(PlayState.mainPlayer.mCompleteMember.EmBattles[0].mEmWuJiang[2]);
                        break;
                    case 3:
                        wujiangInfo = PlayState.mainPlayer.GetWuJiangDataByIndex(PlayState.mainPlayer.mCompleteMember.EmBattles[0].mEmWuJiang[3]);
                        break;
                    case 4:
                        wujiangInfo = PlayState.mainPlayer.GetWuJiangDataByIndex(PlayState.mainPlayer.mCompleteMember.EmBattles[0].mEmWuJiang[4]);
                        break;
                    case 5:
                        wujiangInfo = PlayState.mainPlayer.GetWuJiangDataByIndex(PlayState.mainPlayer.mCompleteMember.EmBattles[0].mEmWuJiang[5]);
                        break;
                }

                if (wujiangInfo != null)
                {
                    curWujiangCfg = wujiangInfo.WuJiangCfg;
                }
            }

            if (curWujiangCfg != null)
            {
                name = curWujiangCfg.strName;
            }

            curTextPanel.transform.FindChild(XingMingMianBan).FindChild(Label).GetComponent<UILabel>().text = name;
            #endregion


            // The previous model on this side is detached and removed before a new one is made.
            if (mWuJiangDynamicModel[(int)curItem.interChatData.ori] != null)
            {
                mTextPanel[(int)curItem.interChatData.ori].transform.FindChild(wujiang3DModle).GetComponent<NGUIParticle>().mInstance = null;
                mWuJiangDynamicModel[(int)curItem.interChatData.ori].mGameObject.transform.parent = null;
                FxDyanmcModelManager.Instance().RemoveDynamicModel(mWuJiangDynamicModel[(int)curItem.interChatData.ori].mID);
            }
            string modelName = "";
            WuJiangPropertyCfg wujiangCfg = null;

            // Model priority follows the name: the player's model for role 0, then the team slot's
            // general, then the model from the data, else one derived from role. When found,
            // wujiangCfg supplies the Y offset and scale.
            if (curItem.interChatData.role == 0)
            {
                if (MovieManager.mIsEditor)
                {
                    modelName = "SAO_TR";
                }
                else
                {
                    modelName = Player.GetModelName((uint)GlobalSetup.GetSingleton().mInitResID);
                }
            }
            else if (curWujiangCfg != null)
            {
                modelName = curWujiangCfg.strModel;
                wujiangCfg = curWujiangCfg;
            }
            else if (curItem.interChatData.modleName != "")
            {
                modelName = curItem.interChatData.modleName;
                wujiangCfg = WuJiangPropertyCfgMgr.GetSingleton().GetPropertyCfg((uint)curItem.interChatData.role);
            }
            else
            {
                modelName = Player.GetModelName((uint)curItem.interChatData.role);
                wujiangCfg = WuJiangPropertyCfgMgr.GetSingleton().GetPropertyCfg((uint)curItem.interChatData.role);
            }
            if (modelName != "")
            {
                // The model is created at the origin and then bound to the panel's NGUIParticle,
                // which uses the match position, rotation and scale set below.
                mWuJiangDynamicModel[(int)curItem.interChatData.ori] = FxDyanmcModelManager.Instance().CreateDynamicModel(UnitType.UT_WuJiang, modelName, Vector3.zero, Quaternion.identity, Vector3.one);
                NGUIParticle uiParticle = mTextPanel[(int)curItem.interChatData.ori].transform.FindChild(wujiang3DModle).GetComponent<NGUIParticle>();
                mWuJiangDynamicModel[(int)curItem.interChatData.ori].mIsUIDynamicModel = true;
                mWuJiangDynamicModel[(int)curItem.interChatData.ori].mNGUIParticleParent = uiParticle;
                mWuJiangDynamicModel[(int)curItem.interChatData.ori].mNGUIParticleMatchPos = new Vector3(0, wujiangCfg != null ? wujiangCfg.mModelYOffset : 0, 0);
                mWuJiangDynamicModel[(int)curItem.interChatData.ori].mNGUIParticleMatchRot = Quaternion.Euler(new Vector3(0, 180, 0));
                // Scale is the fixed base times the config's mModelScale times the item scale; for
                // example, mModelScale 2 with an item scale of 0.5 gives the base size. Without a
                // config, only the item scale applies.
                mWuJiangDynamicModel[(int)curItem.interChatData.ori].mNGUIParticleMatchScale = new Vector3(205.9781f, 205.9781f, 205.9781f) * (wujiangCfg != null ? wujiangCfg.mModelScale : 1) * curItem.interChatData.scale;
                uiParticle.HandleMatche(mWuJiangDynamicModel[(int)curItem.interChatData.ori].GetGameObject());

                // The same offset, 180 degree yaw and scale are also written directly to the bound
                // instance's transform.
                uiParticle.mInstance.transform.localPosition = new Vector3(0, wujiangCfg != null ? wujiangCfg.mModelYOffset : 0, 0);
                uiParticle.mInstance.transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
                uiParticle.mInstance.transform.localScale = new Vector3(205.9781f, 205.9781f, 205.9781f) * (wujiangCfg != null ? wujiangCfg.mModelScale : 1) * curItem.interChatData.scale;
            }

            // An empty Act plays Idle on the model.
            if (curItem.interChatData.action != "")
            {
                FxSkillManager.Instance().PlaySkillForMovie(curItem.interChatData.action, 1, SkillPhaseType.perform, mWuJiangDynamicModel[(int)curItem.interChatData.ori]);
            }
            else
            {
                FxSkillManager.Instance().PlaySkillForMovie("Idle", 1, SkillPhaseType.perform, mWuJiangDynamicModel[(int)curItem.interChatData.ori]);
            }

            // Starting an item stops the previous item's voice, even when the new item has none.
            if (mLastAudioName != "")
            {
                Singleton<SoundManager>.GetSingleton().StopSound(mLastAudioName);
                mLastAudioName = "";
            }
            if (curItem.interChatData.mAudioName != "")
            {
                mLastAudioName = curItem.interChatData.mAudioName;
                Singleton<SoundManager>.GetSingleton().PlayMusic(curItem.interChatData.mAudioName, 1, false, 1, true, null);
                // showTime is raised to the clip length when the clip is longer; for example, a 2
                // second hold with a 3.5 second clip becomes 3.5. The change is written to the
                // loaded item data, so it stays for later plays until a reload.
                float auidolength = Singleton<SoundManager>.GetSingleton().LoadSoundClip(curItem.interChatData.mAudioName).audioClip.length;
                if (auidolength > curItem.interChatData.showTime)
                {
                    curItem.interChatData.showTime = auidolength;
                }
            }

            // FadeIn shows the panel and restarts the panel and name tweens, and ProcessChatItem
            // then waits for the panel tween to stop. TextShow reuses a panel that is already
            // visible and starts typing immediately.
            if (phase == InteractChatPhase.FadeIn)
            {
                curTextPanel.SetActive(true);
                curTextPanel.GetComponent<TweenAlpha>().ResetToBeginning();
                curTextPanel.GetComponent<TweenAlpha>().PlayForward();
                curTextPanel.transform.FindChild(XingMingMianBan).GetComponent<TweenAlpha>().ResetToBeginning();
                curTextPanel.transform.FindChild(XingMingMianBan).GetComponent<TweenAlpha>().PlayForward();
            }
            else if (phase == InteractChatPhase.TextShow)
            {
                SetInterchatItemTextShow(curItem, curItem.startTime, curTextObject);
            }
        }

        /// <summary>
        /// Moves on from item index after its hold. If the next item uses the same side, the
        /// current item ends at once without fading and the next takes over the panel, skipping the
        /// fade-in when the speaker role also matches. Otherwise the next item starts on its side
        /// while this one fades out.
        /// </summary>
        private void HoldAllEnd(int index)
        {
            if (index >= mCurPlayItems.Count)
            {
                EndPlay();
                return;
            }

            InteractChatItem curItem = mCurPlayItems[index];
            if (index + 1 < mCurPlayItems.Count && (mCurPlayItems[index + 1].interChatData.ori == curItem.interChatData.ori))
            {
                curItem.curPhase = InteractChatPhase.AniEnd; curItem.startTime = 0;
                if (mCurPlayItems[index + 1].interChatData.role == curItem.interChatData.role)
                {
                    StartChatItem(index + 1, InteractChatPhase.TextShow);
                }
                else
                {
                    StartChatItem(index + 1, InteractChatPhase.FadeIn);
                }
                return;
            }

            // Called before this item's fade-out is set up; for the last item, this call runs
            // EndPlay.
            StartChatItem(index + 1);
            curItem.curPhase = InteractChatPhase.FadeOut;
            curItem.startTime = Time.realtimeSinceStartup;

            GameObject curTextPanel = mTextPanel[(int)curItem.interChatData.ori];
            if (null == curTextPanel)
            {
                return;
            }
            // PlayReverse runs the fade-in tween backwards; the FadeOut case in ProcessChatItem
            // waits for it to stop and then hides the panel.
            curTextPanel.GetComponent<TweenAlpha>().ResetToBeginning();
            curTextPanel.GetComponent<TweenAlpha>().PlayReverse();
            curTextPanel.transform.FindChild(XingMingMianBan).GetComponent<TweenAlpha>().ResetToBeginning();
            curTextPanel.transform.FindChild(XingMingMianBan).GetComponent<TweenAlpha>().PlayReverse();
        }

        /// <summary>
        /// Left and right panels, filled in Open and indexed by TextPanelOri.
        /// </summary>
        private GameObject[] mTextPanel = new GameObject[(int)TextPanelOri.Count];
        /// <summary>
        /// Per-frame step for one item: each phase waits for its condition and then moves on, so
        /// one Update can advance several items, such as a fading-out line and the line fading in
        /// after it.
        /// </summary>
        private void ProcessChatItem(int index)
        {
            if (index >= mCurPlayItems.Count)
            {
                EndPlay();
                return;
            }

            InteractChatItem curItem = mCurPlayItems[index];
            if (curItem.curPhase == InteractChatPhase.WaitInQueue || curItem.curPhase == InteractChatPhase.AniEnd)
            {
                return;
            }

            GameObject curTextPanel = mTextPanel[(int)curItem.interChatData.ori];
            if (null == curTextPanel)
            {
                return;
            }
            GameObject curTextObject = curTextPanel.transform.FindChild(Label).gameObject;
            float curTime = Time.realtimeSinceStartup;
            switch (curItem.curPhase)
            {
                case InteractChatPhase.FadeIn:
                    {
                        // The tween turns itself off when finished, so a disabled TweenAlpha means
                        // the fade-in has completed.
                        if (!curTextPanel.GetComponent<TweenAlpha>().enabled && curTime >= curItem.startTime + INTERACT_ANI_FADE_TIME + TEXT_SHOW_DELAY)
                        {
                            SetInterchatItemTextShow(curItem, curTime, curTextObject);

                            curItem.curPhase = InteractChatPhase.TextShow;
                        }
                    }
                    break;
                case InteractChatPhase.TextShow:
                    {
                        TypewriterEffect typewriterEffect = curTextObject.gameObject.GetComponent<TypewriterEffect>();
                        // Typing is done when the typewriter is gone or no longer active; the next
                        // arrow then appears and the hold timer starts.
                        if (null == typewriterEffect || !typewriterEffect.isActive)
                        {
                            curItem.startTime = curTime;
                            curItem.curPhase = InteractChatPhase.Hold_All;
                            curTextPanel.transform.FindChild(nextSprite).gameObject.SetActive(true);
                            if (typewriterEffect != null) { GameObject.DestroyImmediate(typewriterEffect); }
                        }
                    }
                    break;
                case InteractChatPhase.Hold_All:
                    {
                        // The hold lasts showTime seconds of real time; for example, a start of
                        // 10.0 with showTime 2 ends after 12.0.
                        if (curTime > curItem.startTime + curItem.interChatData.showTime)
                        {
                            HoldAllEnd(index);
                        }
                    }
                    break;
                case InteractChatPhase.FadeOut:
                    {
                        // Once the reverse fade stops, the item is finished and its panel is
                        // hidden.
                        if (!curTextPanel.GetComponent<TweenAlpha>().enabled)
                        {
                            curItem.curPhase = InteractChatPhase.AniEnd;
                            curTextPanel.SetActive(false);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Restarts the item's clock and begins typing the full color-prefixed text with a fresh
        /// TypewriterEffect at the chat's speed.
        /// </summary>
        private void SetInterchatItemTextShow(InteractChatItem curItem, float curTime, GameObject curTextObject)
        {
            curItem.startTime = curTime;
            if (curTextObject != null)
            {
                curTextObject.GetComponent<UILabel>().text = mDefaultColor + curItem.interChatData.textInfo;
                TypewriterEffect typewriterEffect = curTextObject.gameObject.GetComponent<TypewriterEffect>();
                // DestroyImmediate removes the old component at once, so the AddComponent below
                // and later GetComponent calls see only the new one.
                if (typewriterEffect != null) { GameObject.DestroyImmediate(typewriterEffect); }
                typewriterEffect = curTextObject.gameObject.AddComponent<TypewriterEffect>();
                typewriterEffect.charsPerSecond = mCurPlayChat.charPerSecond;
                typewriterEffect.ResetToBeginning();
            }
        }

        /// <summary>
        /// NGUI color tag prefixed to every line of text.
        /// </summary>
        private const string mDefaultColor = "[F9E5B7]";
        /// <summary>
        /// Runs only while the UI is open and playing. Every item is stepped each frame, and
        /// playback ends once the last item reaches AniEnd.
        /// </summary>
        public override void Update(float fDeltaTime)
        {
            if (mState != UIModulesState.open || !mIsPlaying || mCurPlayItems.Count == 0) { return; }
            for (int i = 0; i < mCurPlayItems.Count; i++)
            {
                ProcessChatItem(i);
            }
            if (mCurPlayItems[mCurPlayItems.Count - 1].curPhase == InteractChatPhase.AniEnd)
            {
                EndPlay();
            }
        }
    }
}
