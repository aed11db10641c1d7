/*
 * Runs the chat window: a tabbed panel over several channels that sends typed text, emotes and
 * recorded voice messages to the server, and shows the chat records the server pushes back. Init
 * loads the chat config once into a static ChatConfig and starts the voice engine. Open builds the
 * panel, wires its handlers and replays the persistent message list into per-channel lists; Close
 * tears these down again. Incoming records enter through UpdateChatContent, which stores them and,
 * while the panel is open, adds display items. Voice messages are recorded to a local file,
 * uploaded, and announced through an EN_SEND_YY event that becomes a chat message. Update calls
 * Poll each frame so the voice engine can deliver its callbacks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using NetProto;
using System.IO;
using System.Text.RegularExpressions;
using System.Linq;

using gcloud_voice;
using System.Text;
using ProtoBuf;

namespace PridaTec
{
	public class ChatSystem : BaseUI
	{
        /// <summary>
        /// Prefab name and child paths below the panel root, looked up with FindChild in Open. If a
        /// path no longer matches the prefab, FindChild returns null and the chained GetComponent
        /// call throws NullReferenceException.
        /// </summary>
        private string chatPanelPrefab = "ChatUI";
        private string chatPanelCloseBtn = "bgLiaoTian/guanBiAnNiu";
		private string chatPanelFullScreenBg = "beiJing";
        /// <summary>
        /// Static switch checked at the top of most voice methods; while it is true they return at
        /// once and do nothing.
        /// </summary>
        public static bool isCloseYuYin = false;

        /// <summary>
        /// Static initializers, so these prompt strings are read from the string table once, when
        /// the class is first used, and all instances share them.
        /// </summary>
        private static string tooShortChatTime         = StrTable.getStr(100454,"Code.txt");
        private static string noMoney                  = StrTable.getStr(100455,"Code.txt");
        private static string needWhisperTarget        = StrTable.getStr(100456,"Code.txt"); 
        /// <summary>
        /// Format with one placeholder; UpdateKuafuChatCost fills it with the configured cost, so a
        /// cost of 10 shows as "10".
        /// </summary>
        private static string needMoney = "{0}";
        private static string needJoinGuildChat         = StrTable.getStr(100457,"Code.txt");
		private static string yuYinSendLose = StrTable.getStr(100458,"Code.txt");
        /// <summary>
        /// Shared by all instances and loaded only while still null, so a second Init reuses the
        /// parsed values instead of reading the file again.
        /// </summary>
        public static ChatConfig mChatConfig = null;
        /// <summary>
        /// Time.fixedTime of the last send on each channel. Zero means nothing was sent yet, and
        /// CalulateChatCD skips the check in that case. These are static, so cooldowns survive
        /// Close and Open.
        /// </summary>
        private static float  mLastWorldChat   = 0.0f;
        private static float  mLastKuaFuChat   = 0.0f;
        private static float  mLastGuildChat   = 0.0f;
        private static float  mLastTeamChat      = 0.0f;
		private static float  mLastRegionChat    = 0.0f;
        /// <summary>
        /// Channel of the active tab. ECT_DEBUG is the key for the combined (ZongHe) tab. Being
        /// static, the choice survives closing, and Open restores that tab.
        /// </summary>
        public static NetProto.EChatType mCurSelect = NetProto.EChatType.ECT_WORLD;

        private string pindaoTable = "bgLiaoTian/biaoQian";
        private string tabShiJie        = "bgLiaoTian/biaoQian/bShiJie";
        private string tabKuaFu = "bgLiaoTian/biaoQian/fKuaFu";
        private string tabGongHui       = "bgLiaoTian/biaoQian/cGongHui";
        private string tipsGonghui = "bgLiaoTian/biaoQian/cGongHui/TiShi";   
        private string tabZongHe        = "bgLiaoTian/biaoQian/aZongHe";
        private string tabZuDui         = "bgLiaoTian/biaoQian/eZuDui";
		private string tabRegion        = "bgLiaoTian/biaoQian/dRegion";
        /// <summary>
        /// The two cost labels under the cross-server send button; only one is shown at a time,
        /// depending on whether the player holds the chat item.
        /// </summary>
        private string kuaFuChatRMBCost = "bgLiaoTian/bgKuaFuInput/btnFaSong/ZuanShiCount";
        private string kuaFuChatLaBaCost = "bgLiaoTian/bgKuaFuInput/btnFaSong/LabaCount";
        private string worldChatTable   = "bgLiaoTian/bgShiJie/liaoTianTable";
        private string kuaFuChatTable = "bgLiaoTian/bgKuaFu/liaoTianTable";
        private string guildChatTable   = "bgLiaoTian/bgGongHui/liaoTianTable";
        private string ZongHeChatTable  = "bgLiaoTian/bgZongHe/liaoTianTable";
        private string teamChatTable    = "bgLiaoTian/bgZuDui/liaoTianTable";
		private string regionChatTable  = "bgLiaoTian/bgRegion/liaoTianTable";
        private string ZongHeBg         = "bgLiaoTian/bgZongHe";

        private string sendWorldChatBtn = "bgLiaoTian/bgShijieInput/btnFaSong";
        private string sendKuaFuChatBtn = "bgLiaoTian/bgKuaFuInput/btnFaSong";
        private string sendGuildChatBtn = "bgLiaoTian/bgGongHuiInput/btnFaSong";
        private string sendTeamBtn      = "bgLiaoTian/bgZuDuiInput/btnFaSong";
		private string sendbgRegionBtn      = "bgLiaoTian/bgRegionInput/btnFaSong";
		
        private string worldChatLabel   = "bgLiaoTian/bgShijieInput/bgShuRuKuang/labelShuRuKuang";
        private string kuaFuChatLabel = "bgLiaoTian/bgKuaFuInput/bgShuRuKuang/labelShuRuKuang";
        private string guildChatLabel   = "bgLiaoTian/bgGongHuiInput/bgShuRuKuang/labelShuRuKuang";
        private string teamChatLabel    = "bgLiaoTian/bgZuDuiInput/bgShuRuKuang/labelShuRuKuang";
		private string regionChatLabel    = "bgLiaoTian/bgRegionInput/bgShuRuKuang/labelShuRuKuang";
		
        /// <summary>
        /// Input backgrounds. Their UIInput.value is what the send handlers test for emptiness,
        /// while the text actually sent comes from the matching label.
        /// </summary>
        private string worldChatInput   = "bgLiaoTian/bgShijieInput/bgShuRuKuang";
        private string kuaFuChatInput = "bgLiaoTian/bgKuaFuInput/bgShuRuKuang";
        private string unionChatInput   = "bgLiaoTian/bgGongHuiInput/bgShuRuKuang";
        private string teamChatInput    = "bgLiaoTian/bgZuDuiInput/bgShuRuKuang";
		private string regionChatInput  = "bgLiaoTian/bgRegionInput/bgShuRuKuang";

		/// <summary>
		/// Component references found in Open. They are valid only while the panel exists; Close
		/// destroys the panel but does not clear them.
		/// </summary>
		private GameObject mZongHeBg                    = null;
        private UITable mWorldChatTable                 = null;
        private UITable mKuaFuChatTable = null;
        private UITable mGuildChatTable                 = null;
        private UITable mZongHeChatTable                = null;
        private UITable mTeamChatTable                  = null;
		private UITable mRegionChatTable                = null;
        //绘制文字节点
        private UILabel mKuaFuChatLaBaCostLabel = null;
        private UILabel mKuaFuChatRMBCostLabel = null;
        private UILabel mWorldChatInputLabel            = null;
        private UILabel mKuaFuChatInputLabel = null;
        private UILabel mGuildChatInputLabel            = null;
        private UILabel mTeamInputLabel                 = null;
		private UILabel mRegionInputLabel               = null;
		
        //绘制输入遮罩
        private GameObject mWorldOnInput                = null;
        private GameObject mKuaFuOnInput = null;
        private GameObject mUnionOnInput                = null;
        private GameObject mTeamOnInput                 = null;

        private UIToggle mZongHeToogle                  = null;
        private UIToggle mWorldToogle                   = null;
        private UIToggle mGuildToogle                   = null;
        private UIToggle mKuaFuToogle = null;
        private UIToggle mTeamToogle                    = null;
		private UIToggle mRegionToogle                  = null;
		
        private UISprite mHeadSelHeadImg                = null;
        private UILabel mHeadSelLevelLabel              = null;
        private UILabel mHeadSelNameLabel               = null;
        private UILabel mGuildLabel                     = null;
        private UILabel mNotGuildLabel                  = null;

        //表情
        private string btnBiaoQing                      = "bgLiaoTian/BiaoQing";
        private string biaoQingTable                    = "Panel/BeiJing/Scroll View/BiaoQingTable";
        private string biaoQingBeiJing                  = "Panel/BeiJing";
        private GameObject mBtnBiaoQing                 = null;
        private UISprite mBeiJingBiaoQing               = null;
        private UITable mTabBiaoQing                    = null;

		/// <summary>
		/// True while a voice button is held and recording has not been cancelled. Update clears it
		/// when the pointer is dragged up far enough.
		/// </summary>
		private bool recording = false;

        /// <summary>
        /// Same paths as kuaFuChatLaBaCost and kuaFuChatRMBCost, so mLabaCount and mZuanShiCount
        /// refer to the same nodes as the two cost labels. Open hides them at first.
        /// </summary>
        private string LabaCountUI                      = "bgLiaoTian/bgKuaFuInput/btnFaSong/LabaCount";
        private string ZuanShiCountUI                   = "bgLiaoTian/bgKuaFuInput/btnFaSong/ZuanShiCount";

        private GameObject mLabaCount                   = null;
        private GameObject mZuanShiCount                = null;

        private BiaoQingItem mBiaoQingItem              = null;

        private Vector2 mLastMousePos                   = new Vector2(0,0);
        /// <summary>
        /// Pointer position taken at press time. Update measures the upward drag from here.
        /// </summary>
        private Vector2 inputPos                        = new Vector2(0,0);
		/// <summary>
		/// Cancel threshold in screen pixels. A press at y=300 is cancelled once the pointer
		/// reaches y&gt;=420.
		/// </summary>
		private int moveToCancleSay = 120;

        //录音框
        private string mRecordSoundNodeUI = "bgLiaoTian/QuXiao";
        private GameObject mRecordNode = null;

        private float mUpdateTime=0;

        /// <summary>
        /// Set in Open so that the first Update afterwards runs ResetScrollViewPos once more for
        /// the current tab, then clears the flag.
        /// </summary>
        private bool isResetPindao = false;
        /// <summary>
        /// 设置语音音量
        /// </summary>
        private bool isSoundNormal = false;
        /// <summary>
        /// 按下按钮对象
        /// </summary>
        private string mZuDuiYuYinBtn = "bgLiaoTian/bgZuDuiInput/LuYin/butLuyin";
        /// <summary>
        /// Hold-to-talk buttons for the region, team and guild inputs. All three share PressOnSay,
        /// and Open hides them when the player's voice option is off.
        /// </summary>
        private string mRegionYuYinBtn = "bgLiaoTian/bgRegionInput/LuYin/butLuyin";
        private string mUnionYuYinBtn = "bgLiaoTian/bgGongHuiInput/LuYin/butLuyin";


        /// <summary>
        /// 在生命周期内活着的逻辑成员
        /// </summary>
        NonPersistenLogicMember mNonPersistenLogicMember = null;

        /// <summary>
        /// 在程序生命周期内一直存在的成员
        /// </summary>
        public PersistenLogicMember mPersistenLogicMember = null;

        /// <summary>
        /// 只在界面打开的时候Register
        /// </summary>
        private EventReceiver mEventReceiver = null;



        /// <summary>
        /// Events handled by OnEvent only while the panel is open. Open registers them last and
        /// Close unregisters them, so the two lists must stay identical.
        /// </summary>
        private void RegistNonPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.EN_TUPDATE_USEGOODREBACK);
            mEventReceiver.RegisterEvent(EEventName.EN_LEVEL_ALL_LOAD_FINISH);
            mEventReceiver.RegisterEvent(EEventName.EN_REPOSITION_ZONGHE);
            mEventReceiver.RegisterEvent(EEventName.EN_SEND_YY);
            mEventReceiver.RegisterEvent(EEventName.EN_PLAY_YY_END);
        }

        private void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_TUPDATE_USEGOODREBACK);
            mEventReceiver.UnregisterEvent(EEventName.EN_LEVEL_ALL_LOAD_FINISH);
            mEventReceiver.UnregisterEvent(EEventName.EN_REPOSITION_ZONGHE);
            mEventReceiver.UnregisterEvent(EEventName.EN_SEND_YY);
            mEventReceiver.UnregisterEvent(EEventName.EN_PLAY_YY_END);
        }

        /// <summary>
        /// Hooks for events meant to last from Init to UnInit; both are currently empty.
        /// </summary>
        private void RegistPersistenEvent()
        {

        }

        private void UnRegistPersistenEvent()
        {

        }

        //设置语音用的      
		private string appid = "YOUR_GVOICE_APP_ID";
		private string appkey = "YOUR_GVOICE_APP_KEY";
		/// <summary>
		/// Mode compared by SetYYMode and JoinYYRoom before they ask the engine to switch.
		/// </summary>
		private gcloud_voice.GCloudVoiceMode curVoiceMode = gcloud_voice.GCloudVoiceMode.Translation;
		/// <summary>
		/// Millisecond timeouts passed to the engine. The message-key timeout is also used for
		/// joining and quitting rooms.
		/// </summary>
		private int applyMessageKeyTimeOutms = 5000;
		private int uploadTimeOut = 5000;
		private int downloadTimeOut = 5000;
		/// <summary>
		/// Upper bound in milliseconds that SetMaxMessageLength accepts. Init requests 60000, which
		/// is below it, so that request reaches the engine.
		/// </summary>
		private int maxMessageLength = 120000;
		/// <summary>
		/// Number of numbered failure notices OnDownloadRecordedFileComplete shows before it
		/// switches to its final notice.
		/// </summary>
		private int downloadTime = 3;
		/// <summary>
		/// Voice room currently joined; empty when none. QuitRoom does nothing while it is empty.
		/// </summary>
		public string curRoomName = "";
		private int curRoomMemberId = -1;
		/// <summary>
		/// Voice file id mapped to its local file path. Filled after an upload or download
		/// succeeds, so PlayVoice can play a known id without downloading it again. YYUnInit clears
		/// it.
		/// </summary>
		private Dictionary<string, string> mYYRecord = new Dictionary<string, string>();
		/// <summary>
		/// Directory for recorded and downloaded voice files. YYInit deletes and recreates it, so
		/// it starts empty on every voice init.
		/// </summary>
		private string uniteFilePath = "";
		/// <summary>
		/// Path of the latest recording or download. StartRecording and DownloadRecordedFile each
		/// overwrite it with a new time-based name, and UploadRecordedFile uploads whatever it
		/// holds.
		/// </summary>
		private string curFilePath = "";
		public string lastFileId = "";
		/// <summary>
		/// Id of the message the player last asked to play. OnPlayRecordFilComplete compares it
		/// with the finished file to decide whether to start another playback.
		/// </summary>
		public string curFileId = "";
		private IGCloudVoice m_voiceengine = null;
		/// <summary>
		/// Set when a join failed and quitting the remembered room was accepted. OnQuitRoomComplete
		/// then joins again and clears it.
		/// </summary>
		private bool joinRoomErrorExitAndRejoin = false;
		/// <summary>
		/// True while the current room name was generated by this client. JoinYYRoom refuses to
		/// join while it is set, and OnJoinRoomComplete reports such a room to the server.
		/// </summary>
		private bool icreateroom = false;

        /// <summary>
        /// Order: persistent data and the event receiver come first, then update registration and
        /// voice init, then the config file on the first call. The config file holds one value per
        /// line, and the second whitespace-separated token of each line is the value.
        /// </summary>
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(OnEvent);
            RegistPersistenEvent();
            RegistUpdate();

			//关系链系统初始化语音
			YYInit();

            mState = UIModulesState.init;
            if (mChatConfig == null)
            {
                mChatConfig = new ChatConfig();
              
                Stream xml = ResourceControl.ResourceManager.Open("GameData/ChatConfig.txt");
                StreamReader sr = new StreamReader(xml, System.Text.Encoding.UTF8);
                List<string> texts = new List<string>();
                //获取行
                string line;
                // Tabs and runs of spaces become single spaces, so a line "worldCD\t\t30" splits
                // into "worldCD" and "30", and text[1] is "30". Each line needs two tokens or
                // text[1] throws. A line that begins with whitespace shifts the tokens, because
                // Split returns an empty first element.
                while ((line = sr.ReadLine()) != null)
                {
                    //兼容空格和TAB分隔
                    line = Regex.Replace(line, @"(\s|\t){1,}", " ");
                    //处理每一行字符串
                    string[] text = line.Split(' ');
                    texts.Add(text[1]);
                }

                // The reader is closed before the stream it wraps.
                sr.Close();
                sr.Dispose();
                xml.Close();
                xml.Dispose();

                int n = 0;
                mChatConfig.level = int.Parse(texts[n++]);
                mChatConfig.kuafuLevel = int.Parse(texts[n++]);
                mChatConfig.worldCD = int.Parse(texts[n++]);
                mChatConfig.guildCD = int.Parse(texts[n++]);
                mChatConfig.whisperCD = int.Parse(texts[n++]);
                mChatConfig.kuaFuCD = int.Parse(texts[n++]);
                mChatConfig.teamCD = int.Parse(texts[n++]);
                mChatConfig.regionCD = int.Parse(texts[n++]); n++;
                mChatConfig.kuaFuChatCost = int.Parse(texts[n++]); n++;n++;n++;
                mChatConfig.BiaoqingMax = int.Parse(texts[n++]);
             
            }
        }



        /// <summary>
        /// Shuts down voice state and update registration. It does not close an open panel.
        /// </summary>
        public override void UnInit()
        {
			//关系链系统销毁语音
			YYUnInit();

            UnRegistUpdate();
            UnRegistPersistenEvent();        
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// Does nothing if already open. It creates a fresh per-open store, builds the panel, binds
        /// nodes and handlers, then sets mState to open before replaying messages, because
        /// OpenChatUIAddMsg and ResetScrollViewPos return early unless the panel is open.
        /// </summary>
        public void Open()
        {
            if( UIModulesState.open == mState )
            {
                return;
            }

            //对进入关闭都创建的类型
            mNonPersistenLogicMember = new NonPersistenLogicMember();

            //创建UI
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(chatPanelPrefab, UI2DBase.DepthLevel.Level_1910, UI2DBase.IntractiveWhitSceneType.Default );
            // Every FindChild below resolves against this panel instance, so it must exist before
            // any lookup.
            mUI2DBase.Show("");

            mWorldChatTable = mUI2DBase.GameObject.transform.FindChild(worldChatTable).GetComponent<UITable>();
            mKuaFuChatTable = mUI2DBase.GameObject.transform.FindChild(kuaFuChatTable).GetComponent<UITable>();
            mGuildChatTable = mUI2DBase.GameObject.transform.FindChild(guildChatTable).GetComponent<UITable>();
            mZongHeChatTable = mUI2DBase.GameObject.transform.FindChild(ZongHeChatTable).GetComponent<UITable>();
            mTeamChatTable = mUI2DBase.GameObject.transform.FindChild(teamChatTable).GetComponent<UITable>();
			mRegionChatTable = mUI2DBase.GameObject.transform.FindChild(regionChatTable).GetComponent<UITable>();
			
            mNonPersistenLogicMember.mLiaoTianPinDaoTable = mUI2DBase.GameObject.transform.FindChild(pindaoTable).gameObject.GetComponent<UITable>();
			
            mZongHeBg = mUI2DBase.GameObject.transform.FindChild(ZongHeBg).gameObject;

            mWorldOnInput = mUI2DBase.GameObject.transform.FindChild(worldChatInput).gameObject;
            UIEventListener.Get(mWorldOnInput).onClick += HideBiaoQingTable;
            mKuaFuOnInput = mUI2DBase.GameObject.transform.FindChild(kuaFuChatInput).gameObject;
            UIEventListener.Get(mKuaFuOnInput).onClick += HideBiaoQingTable;
            mUnionOnInput = mUI2DBase.GameObject.transform.FindChild(unionChatInput).gameObject;
            UIEventListener.Get(mUnionOnInput).onClick += HideBiaoQingTable;
            mTeamOnInput = mUI2DBase.GameObject.transform.FindChild(teamChatInput).gameObject;
            UIEventListener.Get(mTeamOnInput).onClick += HideBiaoQingTable;

            mZongHeToogle = mUI2DBase.GameObject.transform.FindChild(tabZongHe).gameObject.GetComponent<UIToggle>();
            mWorldToogle  = mUI2DBase.GameObject.transform.FindChild(tabShiJie).gameObject.GetComponent<UIToggle>();
            mKuaFuToogle = mUI2DBase.GameObject.transform.FindChild(tabKuaFu).gameObject.GetComponent<UIToggle>();
            mGuildToogle  = mUI2DBase.GameObject.transform.FindChild(tabGongHui).gameObject.GetComponent<UIToggle>();
            mTeamToogle   = mUI2DBase.GameObject.transform.FindChild(tabZuDui).gameObject.GetComponent<UIToggle>();
			mRegionToogle = mUI2DBase.GameObject.transform.FindChild(tabRegion).gameObject.GetComponent<UIToggle>();
			



            //关闭
            UIEventListener.Get( mUI2DBase.GameObject.transform.FindChild( chatPanelFullScreenBg ).gameObject ).onClick += OnHideChatUI;
            // The full-screen background and the close button both lead to OnHideChatUI and so to
            // Close.
            UIEventListener.Get( mUI2DBase.GameObject.transform.FindChild( chatPanelCloseBtn ).gameObject ).onClick += OnHideChatUI;
            EventDelegate.Add(mUI2DBase.GameObject.transform.FindChild(tabKuaFu).GetComponent<UIButton>().onClick, OnTabKuaFuClicked);

            EventDelegate.Add(mUI2DBase.GameObject.transform.FindChild(tabShiJie).GetComponent<UIButton>().onClick,      OnTabShiJieClicked);
            EventDelegate.Add(mUI2DBase.GameObject.transform.FindChild(tabGongHui).GetComponent<UIButton>().onClick, OnTabGongHuiClicked);
            EventDelegate.Add( mUI2DBase.GameObject.transform.FindChild( tabZuDui ).GetComponent<UIButton>().onClick,OnTabZuDuiClicked);
            EventDelegate.Add( mUI2DBase.GameObject.transform.FindChild( tabZongHe ).GetComponent<UIButton>().onClick,  OnTabZongHeClicked);
			EventDelegate.Add( mUI2DBase.GameObject.transform.FindChild( tabRegion ).GetComponent<UIButton>().onClick,OnTabRegionClicked);


            mKuaFuChatLaBaCostLabel = mUI2DBase.GameObject.transform.FindChild(kuaFuChatLaBaCost).gameObject.GetComponent<UILabel>();
            mKuaFuChatRMBCostLabel = mUI2DBase.GameObject.transform.FindChild(kuaFuChatRMBCost).gameObject.GetComponent<UILabel>();
            mWorldChatInputLabel = mUI2DBase.GameObject.transform.FindChild(worldChatLabel).gameObject.GetComponent<UILabel>();
            mKuaFuChatInputLabel = mUI2DBase.GameObject.transform.FindChild(kuaFuChatLabel).gameObject.GetComponent<UILabel>();
            mGuildChatInputLabel = mUI2DBase.GameObject.transform.FindChild(guildChatLabel).gameObject.GetComponent<UILabel>();
            mTeamInputLabel      = mUI2DBase.GameObject.transform.FindChild(teamChatLabel).gameObject.GetComponent<UILabel>();
			mRegionInputLabel    = mUI2DBase.GameObject.transform.FindChild(regionChatLabel).gameObject.GetComponent<UILabel>();
			
            UIEventListener.Get( mUI2DBase.GameObject.transform.FindChild( sendWorldChatBtn ).gameObject ).onClick += OnClickSendWorldChat;
            UIEventListener.Get( mUI2DBase.GameObject.transform.FindChild( sendGuildChatBtn ).gameObject ).onClick += OnClickSendGuildChat;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(sendKuaFuChatBtn).gameObject).onClick += OnClickSendKuaFuChat;
            UIEventListener.Get( mUI2DBase.GameObject.transform.FindChild( sendTeamBtn ).gameObject ).onClick += OnClickSendTeamChat;
			UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(sendbgRegionBtn).gameObject).onClick += OnClickSendRegionChat;
			

            mLabaCount = mUI2DBase.GameObject.transform.FindChild(LabaCountUI).gameObject;
            mLabaCount.gameObject.SetActive(false);
            mZuanShiCount = mUI2DBase.GameObject.transform.FindChild(ZuanShiCountUI).gameObject;
            mZuanShiCount.gameObject.SetActive(false);


			// onPress is assigned with "=", so it replaces any earlier press handler on these
			// buttons; the click handlers above are added with "+=".
			UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mRegionYuYinBtn).gameObject).onPress = PressOnSay;
			UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mZuDuiYuYinBtn).gameObject).onPress = PressOnSay;
			UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mUnionYuYinBtn).gameObject).onPress = PressOnSay;

            // When the player's voice option is off, the buttons are hidden, but their press
            // handlers stay attached.
            if (!PlayState.mainPlayer.mCompleteMember.mYuYinOpen)
            {
                mUI2DBase.GameObject.transform.FindChild(mRegionYuYinBtn).gameObject.SetActive(false);
                mUI2DBase.GameObject.transform.FindChild(mZuDuiYuYinBtn).gameObject.SetActive(false);
                mUI2DBase.GameObject.transform.FindChild(mUnionYuYinBtn).gameObject.SetActive(false);
            }

            mBtnBiaoQing = mUI2DBase.GameObject.transform.FindChild(btnBiaoQing).gameObject;
            // The emote button starts hidden; OnResetBiaoQingButtonPos later decides its
            // visibility for the selected tab.
            mBtnBiaoQing.gameObject.SetActive(false);
            UIEventListener.Get(mBtnBiaoQing).onClick += SetBiaoQingChoiceTable;
            mBeiJingBiaoQing = mBtnBiaoQing.transform.FindChild(biaoQingBeiJing).gameObject.GetComponent<UISprite>();
            mBeiJingBiaoQing.gameObject.SetActive(false);
            mTabBiaoQing = mBtnBiaoQing.transform.FindChild(biaoQingTable).gameObject.GetComponent<UITable>();

            // Built once per open; Close sets it back to null so the next Open binds it to the new
            // table.
            if (mBiaoQingItem == null)
            {
                mBiaoQingItem = new BiaoQingItem(mTabBiaoQing);
            }


            // Asks the tab bar UITable to lay itself out again.
            mNonPersistenLogicMember.mLiaoTianPinDaoTable.repositionNow = true;

            mRecordNode = mUI2DBase.GameObject.transform.FindChild(mRecordSoundNodeUI).gameObject;
			
            // Makes the next Update reposition the selected tab once more.
            isResetPindao = true;

            mState = UIModulesState.open;

            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<TipsUnionChat>().RegisterGameObject(CommonUtils.GetGameObject(mUI2DBase,tipsGonghui));


            // Replays every stored record into the capped per-channel content lists.
            // OpenChatUIAddMsg then turns the survivors into display items.
            for (int i = 0; i < mPersistenLogicMember.mAllChatInfoList.Count; i++)
            {
                AddNewChatMsgInfo(mPersistenLogicMember.mAllChatInfoList[i]);
            }

            // Order: the cost label, tab visibility and selection, emote button position, display
            // items, then the scroll position of mCurSelect.
            UpdateKuafuChatCost();
            OnLoadChatTitle();
            OnResetBiaoQingButtonPos();
            OpenChatUIAddMsg();
            ResetScrollViewPos(mCurSelect);

            // Registered last, so events raised while the panel is being built are not handled
            // here.
            RegistNonPersistenEvent();
            OpenPost();
        }

        //这个是共用的关闭函数
        public override void  Close()
        {
            if (mState == UIModulesState.open)
            {
                Singleton<RedPointSystem>.GetSingleton().GetRedPoint<TipsUnionChat>().UnRegisterGameObject();
                UnRegistNonPersistenEvent();
                mBiaoQingItem = null;
                // Static resource releases for all chat and emote items, called before the panel
                // that holds those items is destroyed.
                ChatContent.ReleaseRes();
                BiaoQingItem.ReleaseRes();

                //理论上清空整个talk数组就可以了，上面的比较直观    
                mNonPersistenLogicMember.OnDestroy();
                mNonPersistenLogicMember = null;   

                // The panel is hidden, then destroyed, and the reference is cleared. Code that
                // runs after this, such as FindChild on mUI2DBase, would throw until Open runs
                // again.
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;
                ClosePost("");
            } 
        }

        /// <summary>
        /// Handles the events registered in RegistNonPersistenEvent and returns false for every
        /// event.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            EEventName name = evt.GetName();

            switch (name)
            {
                case EEventName.EN_TUPDATE_USEGOODREBACK:
                    UpdateKuafuChatCost();
                    break;
                case EEventName.EN_REPOSITION_ZONGHE:              //在滚动条刷新之前先重置拥有主动权的界面的table
                    // Puts the combined tab's scroll view back to its start position.
                    mUI2DBase.GameObject.transform.FindChild("bgLiaoTian/bgZongHe").GetComponent<UIScrollView>().ResetPosition();
                    break;
				case EEventName.EN_SEND_YY:
					// Raised by OnUploadRecordFileComplete with the file id and its length in
					// whole seconds. It is handled only while the panel is open, because the event
					// is registered in Open.
					int length = (int)evt.GetParam("length");
					string id = evt.GetParam("id").ToString();
					SendYYMsg(id,length);
					break;
				case EEventName.EN_PLAY_YY_END:
					// Raised by OnPlayRecordFilComplete. It stops the playing animation on
					// matching items, then applies the user's volume settings, after RestroeVoice
					// has already set both volumes to full.
					string yyId = (string)evt.GetParam("id");
					Debug.Log("Play Over");
					SetNowStopYuYin(yyId);
					Singleton<SoundManager>.GetSingleton().RecoverUserSettingVolume();
					break;
            }
       
            return false;
        }

        /// <summary>
        /// Poll runs every frame, open or closed, so voice callbacks keep arriving after the panel
        /// closes. The rest only runs while open.
        /// </summary>
        public override void Update(float deltaTime)
        {
			Poll();

 			if(mState == UIModulesState.open)
 			{
				// Drag-to-cancel: with a press at y=200, a frame at y=330 gives 130>=120, so
				// recording stops without an upload. The later release finds recording false and
				// sends nothing.
				if(recording && UnityEngine.Input.mousePosition.y - inputPos.y>=moveToCancleSay)
				{
					Debug.Log("取消發送語音");
					recording = false;
					inputPos = new Vector2(0, 0);
					mRecordNode.SetActive(false);
					//录音中取消发送的话stoprecord
					StopRecording();
				}
				
                // Deferred second reposition requested by Open, run once.
                if (isResetPindao)
                {
                    ResetScrollViewPos(mCurSelect);
                    isResetPindao = false;
                }
			}
		}

		/// <summary>
		/// Plays the click sound and closes the panel.
		/// </summary>
		public void OnHideChatUI(GameObject go)
		{
			Singleton<UISoundManager>.GetSingleton().PlayUISound( "UISounds/UIS_003", UISoundManager.UISoundType._continue );
			Hide();
		}

		public void Hide()
		{
			Close();
		}




		/// <summary>
		/// 点击发送世界消息
		/// </summary>
		/// <param name="go">Go.</param>
		public void OnClickSendWorldChat(GameObject go)
		{
            // Gate order for all send handlers: the input must be non-empty, the emote picker is
            // closed, the level must be high enough, debug commands are handled, the cooldown must
            // have passed, then the text is filtered and sent and the cooldown is recorded. Debug
            // commands return before the cooldown check, so they are never rate-limited.
            if (mUI2DBase.GameObject.transform.FindChild( worldChatInput ).GetComponent<UIInput>().value == "") return;
            if (mBeiJingBiaoQing.gameObject.activeSelf) mBeiJingBiaoQing.gameObject.SetActive(false);

			// Players below the configured level get a notice with that level filled in, and
			// nothing is sent.
			if (PlayState.mainPlayer.Attribute.mLevel < mChatConfig.level) {
				Event evt = Singleton< EventManager >.GetSingleton().CreateEvent( EEventName.EN_SHORTPROMPT_SHOW_MSG );
				evt.AddParam( "MSG", string.Format(StrTable.getStr(100453,"Code.txt"), mChatConfig.level) ); 
				Singleton< EventManager >.GetSingleton().PostEvent( evt );
				return;
			}
 
			// In debug builds a "//" command is consumed here; the input is cleared and the tab
			// repositioned instead of sending chat.
			if (CheckGMWord(mWorldChatInputLabel.text, NetProto.EChatType.ECT_WORLD))
			{
				mWorldChatInputLabel.text = "";
				ResetScrollViewPos(NetProto.EChatType.ECT_WORLD);	
                return;  
            }		

            //检测一次cd  走到不同界面发送的，所以在这检测
            if (!CalulateChatCD(NetProto.EChatType.ECT_WORLD)) 
            {
                return;
            }

            // The filtered text is written back into the label first, so both the sent message and
            // the label hold the filtered version.
            mWorldChatInputLabel.text = CommonUtils.WordFilter(mWorldChatInputLabel.text);
			NetProto.CCMsgChatToSvr msgChatToSvr = new NetProto.CCMsgChatToSvr();
			msgChatToSvr.type = NetProto.EChatType.ECT_WORLD;
			msgChatToSvr.Text = SetVipTxetColor( mWorldChatInputLabel.text );
			// Zero target: a channel message, not a whisper.
			msgChatToSvr.TargetGuid = 0;
			Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgChatToSvr, msgChatToSvr, ENetSession.ENS_C2S);		
			//发送完之后再清除标识
			RecordChatCD(NetProto.EChatType.ECT_WORLD);
            mUI2DBase.GameObject.transform.FindChild(worldChatInput).GetComponent<UIInput>().value = "";

        }

        /// <summary>
        /// 点击发送跨服Chat
        /// </summary>
        /// <param name="go"></param>
        public void OnClickSendKuaFuChat(GameObject go)
        {
            if (mUI2DBase.GameObject.transform.FindChild(kuaFuChatInput).GetComponent<UIInput>().value == "") return;
            if (mBeiJingBiaoQing.gameObject.activeSelf) mBeiJingBiaoQing.gameObject.SetActive(false);

            if (PlayState.mainPlayer.Attribute.mLevel < mChatConfig.level)
            {
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt.AddParam("MSG", string.Format(StrTable.getStr(100453, "Code.txt"), mChatConfig.level));
                Singleton<EventManager>.GetSingleton().PostEvent(evt);
                return;
            }

            NetProto.CCMsgChatToSvr msgChatToSvr = null;
            if (CheckGMWord(mKuaFuChatInputLabel.text, NetProto.EChatType.ECT_KUAFU, true))
            {
                mKuaFuChatInputLabel.text = "";
                ResetScrollViewPos(NetProto.EChatType.ECT_KUAFU);
                return;
            }

            //检测一次cd  走到不同界面发送的，所以在这检测
            if (!CalulateChatCD(NetProto.EChatType.ECT_KUAFU))
            {
                return;
            }

            // With no horn item the message is paid in currency; a shortage notice stops the send,
            // and while the confirm box is shown the message is sent only on confirm.
            if (GetGoodsCount("LTLB01") <= 0)
            {
                // The RMB cost label replaces the horn-item label, because this send will be paid
                // in currency.
                mKuaFuChatRMBCostLabel.gameObject.SetActive(true);
                mKuaFuChatLaBaCostLabel.gameObject.SetActive(false);

                // Both currency balances together fall short of the cost. The player gets an error
                // sound and a notice, and nothing is sent.
                if (PlayState.mainPlayer.Attribute.mCurRMB + PlayState.mainPlayer.Attribute.mCurRealRMB < mChatConfig.kuaFuChatCost)
                {
                    Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_005", UISoundManager.UISoundType._continue);

                    Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                    evt.AddParam("MSG", noMoney);
                    Singleton<EventManager>.GetSingleton().PostEvent(evt);
                    return;
                }
                else if (PlayState.mainPlayer.Attribute.mCurRMB < mChatConfig.kuaFuChatCost && PlayState.mainPlayer.Attribute.GetAllRMB() >= mChatConfig.kuaFuChatCost && PlayState.mainPlayer.mCompleteMember.CurUsRDTips)
                {
                    // Reached only when mCurRMB alone is short, GetAllRMB covers the cost and
                    // CurUsRDTips is on. With cost 10 and mCurRMB 4, the box shows 10 and a
                    // shortfall of 6. The fourth callback flips CurUsRDTips; while it stays off,
                    // later sends skip this box and go straight to the send below.
                    Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancleAndBaoCunForBuyGoods(
                   StrTable.getStr(100026, "Code.txt"),
                  mChatConfig.kuaFuChatCost,
                   (int)mChatConfig.kuaFuChatCost - PlayState.mainPlayer.Attribute.mCurRMB, StrTable.getStr(100096, "Code.txt"),
                    StrTable.getStr(100176, "Code.txt"),
                    (self) =>
                    {
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                    },
                    (self) =>
                    {
                        // Confirming sends the message from inside the dialog callback.
                        msgChatToSvr = new NetProto.CCMsgChatToSvr();
                        // Uses the label text as it stands when the player confirms, and sends on
                        // the cross-server channel.
                        msgChatToSvr.type = NetProto.EChatType.ECT_KUAFU;
                        msgChatToSvr.Text = SetVipTxetColor(mKuaFuChatInputLabel.text);
                        Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgChatToSvr, msgChatToSvr, ENetSession.ENS_C2S);

                        Singleton<MsgBox>.GetSingleton().Hide(self);
                    },
                    (self) =>
                    {
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                    }
                    ,
                    (self) =>
                    {
                        PlayState.mainPlayer.mCompleteMember.CurUsRDTips = !(PlayState.mainPlayer.mCompleteMember.CurUsRDTips);
                    }
                    ,
                      true, null,
                      true);
                    return;
                }
            }
            else
            {
                // The player holds the horn item, so the item cost label is shown instead of the
                // RMB one.
                mKuaFuChatLaBaCostLabel.gameObject.SetActive(true);
                mKuaFuChatRMBCostLabel.gameObject.SetActive(false);
            }

            // Filtered direct send. The label is cleared before the cooldown is recorded and the
            // input value reset.
            mKuaFuChatInputLabel.text = CommonUtils.WordFilter(mKuaFuChatInputLabel.text);
            msgChatToSvr = new NetProto.CCMsgChatToSvr();
            msgChatToSvr.type = NetProto.EChatType.ECT_KUAFU;
            msgChatToSvr.Text = mKuaFuChatInputLabel.text;
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgChatToSvr, msgChatToSvr, ENetSession.ENS_C2S);
            mKuaFuChatInputLabel.text = "";
            RecordChatCD(NetProto.EChatType.ECT_KUAFU);
            mUI2DBase.GameObject.transform.FindChild(kuaFuChatInput).GetComponent<UIInput>().value = "";
        }



        /// <summary>
        /// 点击发送公会消息
        /// </summary>
        /// <param name="go">Go.</param>
        public void OnClickSendGuildChat(GameObject go)
		{
            // Guild send, with the same gate order as the world send; the server decides which
            // guild receives it.
            if (mUI2DBase.GameObject.transform.FindChild(unionChatInput).GetComponent<UIInput>().value == "") return;
            if (mBeiJingBiaoQing.gameObject.activeSelf) mBeiJingBiaoQing.gameObject.SetActive(false);

            if (PlayState.mainPlayer.Attribute.mLevel < mChatConfig.level) {
				Event evt = Singleton< EventManager >.GetSingleton().CreateEvent( EEventName.EN_SHORTPROMPT_SHOW_MSG );
				evt.AddParam( "MSG", string.Format(StrTable.getStr(100453,"Code.txt"), mChatConfig.level) ); 
				Singleton< EventManager >.GetSingleton().PostEvent( evt );
				return;
			}
 
			if (CheckGMWord(mGuildChatInputLabel.text, NetProto.EChatType.ECT_UNION))
			{
				mGuildChatInputLabel.text = "";
				ResetScrollViewPos(NetProto.EChatType.ECT_UNION);
				return;
			}			

            //检测一次cd  走到不同界面发送的，所以在这检测
            if (!CalulateChatCD(NetProto.EChatType.ECT_UNION))
            {
                return;
            }

			mGuildChatInputLabel.text = CommonUtils.WordFilter(mGuildChatInputLabel.text);
			NetProto.CCMsgChatToSvr msgChatToSvr = new NetProto.CCMsgChatToSvr();
			msgChatToSvr.type = NetProto.EChatType.ECT_UNION;
			msgChatToSvr.Text = SetVipTxetColor(mGuildChatInputLabel.text);
			Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgChatToSvr, msgChatToSvr, ENetSession.ENS_C2S);
			mGuildChatInputLabel.text = "";
            //发送完之后再清除标识
            RecordChatCD(NetProto.EChatType.ECT_UNION);
            mUI2DBase.GameObject.transform.FindChild(unionChatInput).GetComponent<UIInput>().value = "";
        }

		/// <summary>
		/// 点击发送组队消息
		/// </summary>
		/// <param name="go">Go.</param>
		public void OnClickSendTeamChat(GameObject go)
		{
            // Team send, with the same gate order as the world send.
            if (mUI2DBase.GameObject.transform.FindChild(teamChatInput).GetComponent<UIInput>().value == "") return;
            if (mBeiJingBiaoQing.gameObject.activeSelf) mBeiJingBiaoQing.gameObject.SetActive(false);

            if (PlayState.mainPlayer.Attribute.mLevel < mChatConfig.level) {
				Event evt = Singleton< EventManager >.GetSingleton().CreateEvent( EEventName.EN_SHORTPROMPT_SHOW_MSG );
				evt.AddParam( "MSG", string.Format(StrTable.getStr(100453,"Code.txt"), mChatConfig.level) ); 
				Singleton< EventManager >.GetSingleton().PostEvent( evt );
				return;
			}
 
			if (CheckGMWord(mTeamInputLabel.text, NetProto.EChatType.ECT_TEAM))
			{
				mTeamInputLabel.text = "";
				ResetScrollViewPos(NetProto.EChatType.ECT_TEAM);
				return;
			}			

            //检测一次cd  走到不同界面发送的，所以在这检测
            if (!CalulateChatCD(NetProto.EChatType.ECT_TEAM))
            {
                return;
            }

			mTeamInputLabel.text = CommonUtils.WordFilter(mTeamInputLabel.text);
			NetProto.CCMsgChatToSvr msgChatToSvr = new NetProto.CCMsgChatToSvr();
			msgChatToSvr.type = NetProto.EChatType.ECT_TEAM;
			msgChatToSvr.Text = SetVipTxetColor(mTeamInputLabel.text);
			Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgChatToSvr, msgChatToSvr, ENetSession.ENS_C2S);
			mTeamInputLabel.text = "";
            //发送完之后再清除标识
            RecordChatCD(NetProto.EChatType.ECT_TEAM);
            mUI2DBase.GameObject.transform.FindChild(teamChatInput).GetComponent<UIInput>().value = "";
        }
		
		
		private void OnClickSendRegionChat(GameObject go)
		{
                // Region send, with the same gate order as the world send. It is private, unlike
                // the other send handlers.
                if (mUI2DBase.GameObject.transform.FindChild(regionChatInput).GetComponent<UIInput>().value == "") return;
                if (mBeiJingBiaoQing.gameObject.activeSelf) mBeiJingBiaoQing.gameObject.SetActive(false);
                
                if (PlayState.mainPlayer.Attribute.mLevel < mChatConfig.level) {
                    Event evt = Singleton< EventManager >.GetSingleton().CreateEvent( EEventName.EN_SHORTPROMPT_SHOW_MSG );
                    evt.AddParam( "MSG", string.Format(StrTable.getStr(100453,"Code.txt"), mChatConfig.level) ); 
                    Singleton< EventManager >.GetSingleton().PostEvent( evt );
                    return;
			}
			
                if (CheckGMWord(mRegionInputLabel.text, NetProto.EChatType.ECT_REGION))
			{
                    mRegionInputLabel.text = "";
                    ResetScrollViewPos(NetProto.EChatType.ECT_REGION);
				return;
			}
			
			//检测一次cd  走到不同界面发送的，所以在这检测
                if (!CalulateChatCD(NetProto.EChatType.ECT_REGION))
			{
				return;
			}
			
                mRegionInputLabel.text = CommonUtils.WordFilter(mRegionInputLabel.text);
			NetProto.CCMsgChatToSvr msgChatToSvr = new NetProto.CCMsgChatToSvr();
			msgChatToSvr.type = NetProto.EChatType.ECT_REGION;
			msgChatToSvr.Text = SetVipTxetColor(mRegionInputLabel.text);
			Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgChatToSvr, msgChatToSvr, ENetSession.ENS_C2S);
                mRegionInputLabel.text = "";
			//发送完之后再清除标识
			RecordChatCD(NetProto.EChatType.ECT_REGION);
                mUI2DBase.GameObject.transform.FindChild(regionChatInput).GetComponent<UIInput>().value = "";
		}

		/// <summary>
		/// 添加一个新的聊天消息
		/// </summary>
		private void AddChatContent(ChatContentProp msg)
		{
			// Each message goes into the combined list and into its channel's list, skipping an
			// entry the list already Contains. ECT_SINGLE and ECT_DEBUG messages have no channel
			// case, so they land only in the combined list.
			if (!mNonPersistenLogicMember.mZongHeChatContents.Contains(msg)) {
				mNonPersistenLogicMember.mZongHeChatContents.Add (msg);

			}
			CheckChatTableSize (mNonPersistenLogicMember.mZongHeChatContents);

			switch(msg.Type)
			{
			case NetProto.EChatType.ECT_WORLD:
				if (!mNonPersistenLogicMember.mWorldChatContents.Contains(msg)) {
					mNonPersistenLogicMember.mWorldChatContents.Add (msg);
				}
				CheckChatTableSize (mNonPersistenLogicMember.mWorldChatContents);
				break;
			case NetProto.EChatType.ECT_UNION:
				if (!mNonPersistenLogicMember.mGuildChatContents.Contains(msg)) {
					mNonPersistenLogicMember.mGuildChatContents.Add (msg);
				}
				CheckChatTableSize (mNonPersistenLogicMember.mGuildChatContents);
				break;

            case NetProto.EChatType.ECT_KUAFU:
                if (!mNonPersistenLogicMember.mKuaFuChatContents.Contains(msg))
                {
                    mNonPersistenLogicMember.mKuaFuChatContents.Add(msg);
                }
                CheckChatTableSize(mNonPersistenLogicMember.mKuaFuChatContents);
                break;

			case NetProto.EChatType.ECT_TEAM:
				if (!mNonPersistenLogicMember.mTeamChatContents.Contains(msg)) {
					mNonPersistenLogicMember.mTeamChatContents.Add (msg);
				}
				CheckChatTableSize (mNonPersistenLogicMember.mTeamChatContents);
				break;
			case EChatType.ECT_REGION:
				if (!mNonPersistenLogicMember.mRegionChatContents.Contains(msg)) {
					mNonPersistenLogicMember.mRegionChatContents.Add (msg);
				}
				CheckChatTableSize (mNonPersistenLogicMember.mRegionChatContents);
				break;

			}
		}
		
		
		/// <summary>
		/// 超出允许上限，那么就回退限额的一半，将多出来的部分移除
		/// </summary>
		/// <param name="table">Table.</param>
		private void CheckChatTableSize(List<ChatContentProp> table)
		{
			// Trims only when the list exceeds 20, and then keeps the newest 10. With 21 entries,
			// RemoveRange(0, 11) leaves 10, so a list swings between 10 and 20 entries. A null
			// list is ignored.
			int limit = 20;
			if (table == null || table.Count <= limit)
			{
				return;
			}
			
			table.RemoveRange (0, table.Count-(limit / 2));
		}

		/// <summary>
		/// GM测试用的指令，统一处理	
		/// </summary>
		private bool CheckGMWord(string chatContent, NetProto.EChatType curChannel, bool isKuaFu = false)
		{
			// Only active when GameManager reports a debug build. The text must be at least 3
			// characters long and start with "//".
			if (!GameManager.GetSingleton().isDebug)
			{
				return false;
			}
			
			if (chatContent.Length < 3)
			{
				return false;
			}
			
			if (chatContent[0] != '/' || chatContent[1] != '/')
			{
				return false;
			}
			
			// "debug" found after the slashes toggles the Reporter on the last character:
			// "//debug1" creates it once if no object named "Reporter" exists, and "//debug0" does
			// nothing. A last character that is not a digit makes Convert.ToInt32 throw.
			if (chatContent.IndexOf("debug") > 1)
			{
				if (Convert.ToBoolean(Convert.ToInt32(chatContent.Substring(chatContent.Length-1))))
				{
					if (null == GameObject.Find("Reporter"))
					{
						GameObject go = GameObject.Instantiate(ResourceControl.ResourceManager.LoadPrefab("Reporter")) as GameObject;
						go.name = "Reporter";	
					}				
				}
			}
			else
			{
				// Any other "//" command goes to the server unchanged as an ECT_DEBUG chat
				// message.
				NetProto.CCMsgChatToSvr chatRecord = new NetProto.CCMsgChatToSvr();
				chatRecord.type = NetProto.EChatType.ECT_DEBUG;
				chatRecord.Text = chatContent;
				Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgChatToSvr, chatRecord, ENetSession.ENS_C2S);
			}
			
			// Every accepted command is echoed locally in yellow on the caller's channel. The
			// method then returns true, so the caller clears the input and skips the normal send.
			ChatContentProp chatRecordEx = new ChatContentProp();
			chatRecordEx.Name = "[EEF200]@DEBUG[-]";
			chatRecordEx.Type = curChannel;
			chatRecordEx.Content = "[EEF200]" + chatContent + "[-]";
			chatRecordEx.ResID = ChatContentProp.SysResID;
			AddChatContent(chatRecordEx);
			return true;
		}
		


        /// <summary>
        /// 更新聊天框单条数据信息
        /// </summary>
        /// <param name="chatRecords"></param>
        /// <param name="i"></param>
        private void UpdateChatExTestOne(NetProto.CCMsgChatToCli chatRecords, int i)
        {
            ChatContentProp newMsg = new ChatContentProp();

            // Messages from senders on the player's black list are dropped before anything is
            // stored or shown.
            if (PlayState.mainPlayer != null && PlayState.mainPlayer.Attribute != null && PlayState.mainPlayer.Attribute.mFriendData != null && PlayState.mainPlayer.Attribute.mFriendData.black_list != null)
            {
                foreach (var item in PlayState.mainPlayer.Attribute.mFriendData.black_list)
                {
                    if (item.guid == chatRecords.record[i].SenderGUID)
                        return;
                }
            }
     
            newMsg.Type = chatRecords.record[i].Type;
            newMsg.Content= chatRecords.record[i].Text;
            newMsg.Name = chatRecords.record[i].Name;
            newMsg.Level = (uint)chatRecords.record[i].Level;
            newMsg.ResID = (uint)chatRecords.record[i].ResId;
            newMsg.Time = chatRecords.record[i].Time;
            newMsg.Guild = chatRecords.record[i].UnionName;
            newMsg.senderGUID = (uint)chatRecords.record[i].SenderGUID;
            newMsg.targetGUID = (uint)chatRecords.record[i].TargetGuid;
            newMsg.vipLevel = (uint)chatRecords.record[i].VipLevel;
			newMsg.soundID = chatRecords.record[i].SoundData;
			newMsg.soundLen = chatRecords.record[i].SoundLen;

		    // Stored for the lifetime of the module, even while the panel is closed, so Open can
		    // replay it.
		    if (mPersistenLogicMember.mAllChatInfoList != null) {
				if (!mPersistenLogicMember.mAllChatInfoList.Contains (newMsg)) {
					mPersistenLogicMember.mAllChatInfoList.Add (newMsg);		
				}
			} else {
				Debug.LogWarning("当前mPersistenLogicMember.mAllChatInfoList 为空");
			}

			if (newMsg.soundID != "" ) {
				bool isReaded = true;
				// A voice message's read flag is set only the first time its sound id appears. The
				// player's own messages start as read (true) and others' as unread (false); a
				// repeated id keeps its current flag.
				if(!mPersistenLogicMember.mNotReadYuYinMsg.TryGetValue(newMsg.soundID,out isReaded)){
					if(newMsg.senderGUID == PlayState.mainPlayer.Id){
						mPersistenLogicMember.mNotReadYuYinMsg.Add(newMsg.soundID,true);
					}else{
						mPersistenLogicMember.mNotReadYuYinMsg.Add(newMsg.soundID,false);
					}
				}


			}

			if(newMsg.Type == EChatType.ECT_SINGLE)
			{
				// Private message: real senders go to the friend panel. Sender ids 0 and 1 get a
				// tip instead, and on server type 1 also a friend-list refresh request with value
				// 2.
				if(newMsg.senderGUID != 0 && newMsg.senderGUID != 1)
                {
					Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<FriendSystem>().UpdateFriendChat(newMsg);	
			    }
                else
                {
                    if (PlayState.OnServerType == 1)
                    {
                        //有新添加的好友
                        MsgInt mgi = new MsgInt();
                        mgi.value = 2;
                        Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgFriendUpdate, mgi, ENetSession.ENS_C2S);
                    }
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChatButtonAndTipsUI>().PushOneChatContext("",newMsg.Content, newMsg.Type);
			    }
            }

			if(newMsg.Type == EChatType.ECT_UNION)
			{
				// Guild tips: sender 0 shows the fixed string 100459, sender 1 shows no tip, and
				// anyone else shows their name in blue with the text.
				if(newMsg.senderGUID == 0)
				{
					Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChatButtonAndTipsUI>().PushOneChatContext("",StrTable.getStr(100459,"Code.txt"), newMsg.Type);
				}
				else if(newMsg.senderGUID != 1)
				{
					Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChatButtonAndTipsUI>().PushOneChatContext("[1eb5fc]"+newMsg.Name+"[-]",newMsg.Content, newMsg.Type);
				}
			}

			// Only an open panel gets the new message in its lists and display.
			if (mState == UIModulesState.open)
            {
               AddChatContent(newMsg);
               OpenChatUIAddOneMsg(newMsg); 
            }
          

        }

        /// <summary>
        /// 收到服务器推送的聊天记录
        /// </summary>
        /// <param name="chatRecords"></param>
        public void UpdateChatContent(NetProto.CCMsgChatToCli chatRecords)
        {
            // A null message or record list is logged and ignored.
            if (chatRecords == null)
            {
                Debug.LogWarning("收到一条空消息  chatRecords == null");
                return;
            }

            if (chatRecords.record == null)
            {
                Debug.LogWarning("收到一条空消息  chatRecords.record.Count == 0 ");
                return;
            }

            // Records are handled in server order, so the oldest one the server sends first is
            // added first.
            for (int i = 0; i < chatRecords.record.Count; i++)
            {
                UpdateChatExTestOne(chatRecords, i);
            }

            // While the cross-server tab is selected, the cost label choice is refreshed, since
            // the item count may have changed.
            if (mState == UIModulesState.open && mCurSelect == NetProto.EChatType.ECT_KUAFU)
            {
                if (GetGoodsCount("LTLB01") <= 0)
                {
                    mKuaFuChatRMBCostLabel.gameObject.SetActive(true);
                    mKuaFuChatLaBaCostLabel.gameObject.SetActive(false);
                }
                else
                {
                    mKuaFuChatLaBaCostLabel.gameObject.SetActive(true);
                    mKuaFuChatRMBCostLabel.gameObject.SetActive(false);
                }
            }

            // Posted once per batch, even when every record was blocked.
            Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_CHAT_NEW_MSG));
        }

		/// <summary>
		///点击 世界 时的效果
		/// </summary>
		private void OnTabShiJieClicked()
		{         
			// Each tab handler stores the channel in mCurSelect, repositions its table and
			// re-anchors the emote button; OnResetBiaoQingButtonPos has the last word on that
			// button's visibility.
			mCurSelect = NetProto.EChatType.ECT_WORLD;
            mBtnBiaoQing.gameObject.SetActive(true);
            ResetScrollViewPos(NetProto.EChatType.ECT_WORLD);
            OnResetBiaoQingButtonPos();
        }

        /// <summary>
		///点击 跨服 时的效果
		/// </summary>
		private void OnTabKuaFuClicked()
        {

            // Switching to cross-server also picks the cost label by the horn-item count, as the
            // send handler does.
            mCurSelect = NetProto.EChatType.ECT_KUAFU;

            ResetScrollViewPos(NetProto.EChatType.ECT_KUAFU);

            if (GetGoodsCount("LTLB01") <= 0)
            {
                mKuaFuChatRMBCostLabel.gameObject.SetActive(true);
                mKuaFuChatLaBaCostLabel.gameObject.SetActive(false);
            }
            else
            {
                mKuaFuChatLaBaCostLabel.gameObject.SetActive(true);
                mKuaFuChatRMBCostLabel.gameObject.SetActive(false);
            }
            OnResetBiaoQingButtonPos();

        }

        /// <summary>
		///点击 队伍 时的效果
		/// </summary>
		private void OnTabZuDuiClicked()
		{
			mCurSelect = NetProto.EChatType.ECT_TEAM;
			
			ResetScrollViewPos(NetProto.EChatType.ECT_TEAM);
            OnResetBiaoQingButtonPos();
        }

		/// <summary>
		///点击 总合 时的效果
		/// </summary>
		private void OnTabZongHeClicked()
        {
            // The combined tab is keyed by ECT_DEBUG everywhere in this class.
            mCurSelect = NetProto.EChatType.ECT_DEBUG;

            ResetScrollViewPos(NetProto.EChatType.ECT_DEBUG);
            OnResetBiaoQingButtonPos();
        }
		
		private void OnTabRegionClicked()
		{
			mCurSelect = NetProto.EChatType.ECT_REGION;
			
			ResetScrollViewPos(NetProto.EChatType.ECT_REGION);
            OnResetBiaoQingButtonPos();
        }

		/// <summary>
		/// 点击 公会 时的效果
		/// </summary>
		public void OnTabGongHuiClicked()
		{	   
			// Without a guild, the tab cannot be selected: a notice is shown, the guild toggle is
			// forced off, and the unchanged mCurSelect tab is checked again.
			if (!PlayState.mainPlayer.Attribute.mHaveUnion)
			{
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt.AddParam("MSG", needJoinGuildChat);
                Singleton<EventManager>.GetSingleton().PostEvent(evt);

                CommonUtils.ForceCancelToggle(mGuildToogle);
                ResetScrollViewPos(mCurSelect);
                mBtnBiaoQing.gameObject.SetActive(false);
                OnResetBiaoQingButtonPos();
                return;
			}

			mCurSelect = NetProto.EChatType.ECT_UNION;
            mBtnBiaoQing.gameObject.SetActive(true);
            ResetScrollViewPos(NetProto.EChatType.ECT_UNION);
            OnResetBiaoQingButtonPos();
        }

        /// <summary>
		///切换界面更新scrollview
		/// </summary>
        private void ResetScrollViewPos(NetProto.EChatType chattype)
        {
            // Does nothing while closed. For known channels it checks the tab, lays out its table
            // and resets its scroll view; any other type does nothing.
            if (mState != UIModulesState.open)
                return;

            switch (chattype)
            {
                case NetProto.EChatType.ECT_DEBUG:
                    mZongHeToogle.value = true;
                    mZongHeChatTable.Reposition();
                    mUI2DBase.GameObject.transform.FindChild("bgLiaoTian/bgZongHe").GetComponent<UIScrollView>().ResetPosition();
                    break;
                case NetProto.EChatType.ECT_WORLD:
                    mWorldToogle.value = true;
                    mWorldChatTable.Reposition();
                    mUI2DBase.GameObject.transform.FindChild("bgLiaoTian/bgShiJie").GetComponent<UIScrollView>().ResetPosition();
                    break;
                case NetProto.EChatType.ECT_KUAFU:
                    mKuaFuToogle.value = true;
                    mKuaFuChatTable.Reposition();
                    mUI2DBase.GameObject.transform.FindChild("bgLiaoTian/bgKuaFu").GetComponent<UIScrollView>().ResetPosition();
                    break;
                case NetProto.EChatType.ECT_UNION:
                    mGuildToogle.value = true;
                    mGuildChatTable.Reposition();
                    mUI2DBase.GameObject.transform.FindChild("bgLiaoTian/bgGongHui").GetComponent<UIScrollView>().ResetPosition();
                    break;
                case NetProto.EChatType.ECT_TEAM:
                    mTeamToogle.value = true;
                    mTeamChatTable.Reposition();
                    mUI2DBase.GameObject.transform.FindChild("bgLiaoTian/bgZuDui").GetComponent<UIScrollView>().ResetPosition();
                    break;
                case EChatType.ECT_REGION:
			        mRegionToogle.value = true;
			        mRegionChatTable.Reposition();
			        mUI2DBase.GameObject.transform.FindChild("bgLiaoTian/bgRegion").GetComponent<UIScrollView>().ResetPosition();
			        break;
            }
        }

		/// <summary>
		///打开表情界面
		/// </summary>
		public void SetBiaoQingChoiceTable(GameObject go)
        {
            if (!mBeiJingBiaoQing.gameObject.activeSelf)
            {
                mBeiJingBiaoQing.gameObject.SetActive(true);
            }
            else
            {
                mBeiJingBiaoQing.gameObject.SetActive(false);
            }
        }

		/// <summary>
		///返回ChatType用于字符串合并
		/// </summary>
		public NetProto.EChatType GetChatType()
        {
			NetProto.EChatType type = NetProto.EChatType.ECT_DEBUG;
			// The friend panel takes precedence: while it is open everything counts as private.
			// Otherwise the first checked toggle in the order world, guild, team, cross-server,
			// region wins, and none checked means the combined tab (ECT_DEBUG).
			if(Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<FriendSystem>().mState == UIModulesState.open)
            {
				type = NetProto.EChatType.ECT_SINGLE;
			}else if (mWorldToogle.value)
			{
				type = NetProto.EChatType.ECT_WORLD;
			}
			else if(mGuildToogle.value)
			{
				type = NetProto.EChatType.ECT_UNION;
			}
			else if(mTeamToogle.value)
			{
				type = NetProto.EChatType.ECT_TEAM;
			}
            else if(mKuaFuToogle.value)
            {
                type = NetProto.EChatType.ECT_KUAFU;
            }
			else if(mRegionToogle.value)
			{
				type = NetProto.EChatType.ECT_REGION;
			}
            else
            {
                type = NetProto.EChatType.ECT_DEBUG;
            }
           
			return type;
		}

        /// <summary>
        ///隐藏表情界面。
        /// </summary>
        /// <param name="go"></param>
        private void HideBiaoQingTable(GameObject go)
        {
            if (mBeiJingBiaoQing.gameObject.activeSelf)
            {
                mBeiJingBiaoQing.gameObject.SetActive(false);
            }
        }

		/// <summary>
		///标签的切换
		/// </summary>
		public void OnLoadChatTitle()
        {
            // Hides and unchecks every tab first, then shows and checks only what the current
            // region allows.
            PublicEnum.ERegionType regionType = Region.getRegionType(PlayState.regionResId) ;

            mUI2DBase.GameObject.transform.FindChild(tabZongHe).gameObject.SetActive(false);
            mUI2DBase.GameObject.transform.FindChild(tabKuaFu).gameObject.SetActive(false);
            mUI2DBase.GameObject.transform.FindChild(tabShiJie).gameObject.SetActive(false);
            mUI2DBase.GameObject.transform.FindChild(tabGongHui).gameObject.SetActive(false);
            mUI2DBase.GameObject.transform.FindChild(tabZuDui).gameObject.SetActive(false);
            mUI2DBase.GameObject.transform.FindChild(tabRegion).gameObject.SetActive(false);

            CommonUtils.ForceCancelToggle(mZongHeToogle);
            CommonUtils.ForceCancelToggle(mWorldToogle);
            CommonUtils.ForceCancelToggle(mGuildToogle);
            CommonUtils.ForceCancelToggle(mTeamToogle);
            CommonUtils.ForceCancelToggle(mRegionToogle);
            CommonUtils.ForceCancelToggle(mKuaFuToogle);

            //主城
            if (PublicEnum.ERegionType.ERT_MainCity == regionType)
            {
                // Main city: combined, cross-server, world and guild tabs are shown; the team tab
                // only while MultiPlayerHouseUI is open. The region tab is never shown here.
                mUI2DBase.GameObject.transform.FindChild(tabZongHe).gameObject.SetActive(true);
                mUI2DBase.GameObject.transform.FindChild(tabKuaFu).gameObject.SetActive(true);
                mUI2DBase.GameObject.transform.FindChild(tabShiJie).gameObject.SetActive(true);
                mUI2DBase.GameObject.transform.FindChild(tabGongHui).gameObject.SetActive(true);

                if (UIModulesState.open == Singleton< NewUIModulesManager >.GetSingleton().GetUIModules<MultiPlayerHouseUI>().mState )
                {
                    mUI2DBase.GameObject.transform.FindChild(tabZuDui).gameObject.SetActive(true);
                }
                
                // Restores the stored tab. A team or region choice whose tab is hidden checks
                // world instead, while mCurSelect itself keeps the old value.
                switch (mCurSelect)
                {
                    case EChatType.ECT_DEBUG:
                        mZongHeToogle.value = true;
                        break;
                    case EChatType.ECT_KUAFU:
                        mKuaFuToogle.value = true;
                        break;
                    case EChatType.ECT_WORLD:
                        mWorldToogle.value = true;
                        break;
                    case EChatType.ECT_UNION:
                        mGuildToogle.value = true;
                        break;
                    case EChatType.ECT_TEAM:
                        if(mUI2DBase.GameObject.transform.FindChild(tabZuDui).gameObject.activeSelf)
                        {
                              mTeamToogle.value = true;
                        }
                        else
                        {
                            mWorldToogle.value = true;
                        }
                        break;
                    case EChatType.ECT_REGION:
                        if( mUI2DBase.GameObject.transform.FindChild( tabRegion ).gameObject.activeSelf )
                        {
                            mRegionToogle.value = true;
                        }
                        else
                        {
                            mWorldToogle.value = true;
                        }
                        break;
                    default:
                        break;
                }

            }
            else //PVE PVP
            {
                ChatSceneDisCfg sceneCfg = null;
                // Lookup key is region type * 10 + isTeamFB, where the suffix is 0 outside
                // dungeons, 1 for team dungeons and 2 for other dungeons. A region type with value
                // 3 that is a team dungeon looks up 31.
                int isTeamFB = 0;

                if (PublicEnum.ERegionType.ERT_FB == regionType)
                {
                    if (Singleton<RelicCfgManager>.GetSingleton().IsRT_TEAMFB((int)PlayState.regionResId))
                    {
                        isTeamFB = 1;
                    }
                    else
                    {
                        isTeamFB = 2;
                    }
                }
                //获取配置面板显示的数字
                if (!Singleton<ChatSceneDisProperty>.GetSingleton().dicChatScene.TryGetValue((int)regionType * 10 + isTeamFB, out sceneCfg))
                {
                    // Without a config entry, every tab stays hidden and unchecked.
                    Debug.LogError("这个玩法没有加入 SceneChat.txt 配置，找策划。  场景ID   ：   " + (int)regionType );
                }
                else
                {
                // The first listed channel becomes the selected tab and mCurSelect; an empty list
                // makes pindaolist[0] throw. Ids 1 to 6 map to combined, world, guild, team,
                // region and cross-server, and any other id is only logged.
                List<int> pindaolist = sceneCfg.GetNowDisplayPinDao();
                int defaultShowPindao = pindaolist[0];

                foreach (int it in pindaolist)
                {
                    switch (it)
                    {
                        case 1:
                            {
                                mUI2DBase.GameObject.transform.FindChild(tabZongHe).gameObject.SetActive(true);
                                if (defaultShowPindao == it)
                                {
                                    mZongHeToogle.value = true;
                                    mCurSelect = EChatType.ECT_DEBUG;
                                }
                            }
                            break;
                        case 2:
                           {
                                mUI2DBase.GameObject.transform.FindChild(tabShiJie).gameObject.SetActive(true);
                                if (defaultShowPindao == it)
                                {
                                    mWorldToogle.value = true;
                                    mCurSelect = EChatType.ECT_WORLD;
                                }
                            }
                            break;
                        case 3:
                            {
                                mUI2DBase.GameObject.transform.FindChild(tabGongHui).gameObject.SetActive(true);
                                if (defaultShowPindao == it)
                                {
                                    mGuildToogle.value = true;
                                    mCurSelect = EChatType.ECT_UNION;
                                }
                            }
                            break;
                        case 4:
                            {
                                mUI2DBase.GameObject.transform.FindChild(tabZuDui).gameObject.SetActive(true);
                                if (defaultShowPindao == it)
                                {
                                   mTeamToogle.value = true;
                                    mCurSelect = EChatType.ECT_TEAM;
                                }
                            }
                            break;
                        case 5:
                            {
                                mUI2DBase.GameObject.transform.FindChild(tabRegion).gameObject.SetActive(true);
                                if (defaultShowPindao == it)
                                {
                                    mRegionToogle.value = true;
                                    mCurSelect = EChatType.ECT_REGION;
                                }
                            }
                            break;
                        case 6:
                            {
                                mUI2DBase.GameObject.transform.FindChild(tabKuaFu).gameObject.SetActive(true);
                                if (defaultShowPindao == it)
                                {
                                    mKuaFuToogle.value = true;
                                    mCurSelect = EChatType.ECT_KUAFU;
                                }
                            }
                            break;
                        default:
                            Debug.LogError("没有找到这个频道对应的ID，检查配置。 场景ID ：  " + (int)regionType);
                            break;
                    }
                }
                }

            }

            // Asks the tab bar to lay out again so the visible tabs are rearranged.
            mUI2DBase.GameObject.transform.FindChild(pindaoTable).gameObject.GetComponent<UITable>().repositionNow = true;

        }
		
		/// <summary>
		/// 重新设置表情按钮的位置
		/// </summary>
		private void OnResetBiaoQingButtonPos()
        {
            // May be called before Open, where there is no panel; it returns early then.
            if (mUI2DBase == null) return;

            UISprite tabBiaoQing = mUI2DBase.GameObject.transform.FindChild(btnBiaoQing).GetComponent<UISprite>();

            tabBiaoQing.leftAnchor.target = mUI2DBase.GameObject.transform.FindChild("bgLiaoTian").transform;
            tabBiaoQing.rightAnchor.target = mUI2DBase.GameObject.transform.FindChild("bgLiaoTian").transform;
            tabBiaoQing.bottomAnchor.target = mUI2DBase.GameObject.transform.FindChild("bgLiaoTian").transform;
            tabBiaoQing.topAnchor.target = mUI2DBase.GameObject.transform.FindChild("bgLiaoTian").transform;
            // All four anchors are relative to bgLiaoTian. On the cross-server tab the left edge
            // sits 193 px right of the panel's centre and the right edge 183 px in from its right
            // side. The bottom edge is 21 px and the top edge 69 px above the panel's bottom,
            // giving a height of 48.
            if (mKuaFuToogle.value)
            {
                tabBiaoQing.leftAnchor.absolute = 193;
                tabBiaoQing.leftAnchor.relative = 0.5f;
                tabBiaoQing.rightAnchor.absolute = -183;
                tabBiaoQing.rightAnchor.relative = 1f;
                tabBiaoQing.topAnchor.absolute = 69;
                tabBiaoQing.topAnchor.relative = 0;
                tabBiaoQing.bottomAnchor.absolute = 21;
                tabBiaoQing.bottomAnchor.relative = 0;
                mBtnBiaoQing.gameObject.SetActive(true);
                return;
            }

            // The combined tab has no emote button.
            if (mZongHeToogle.value)
            {
                mBtnBiaoQing.gameObject.SetActive(false);
                return;
            }
           
            
            // Other tabs: both edges are measured from the right side, -182 and -134, giving a 48
            // px wide button in the bottom-right corner.
            tabBiaoQing.leftAnchor.absolute = -182;
            tabBiaoQing.leftAnchor.relative = 1f;
            tabBiaoQing.rightAnchor.absolute = -134;
            tabBiaoQing.rightAnchor.relative = 1;
            tabBiaoQing.topAnchor.absolute = 69;
            tabBiaoQing.topAnchor.relative = 0;
            tabBiaoQing.bottomAnchor.absolute = 21;
            tabBiaoQing.bottomAnchor.relative = 0;
            mBtnBiaoQing.gameObject.SetActive(true);
            return;
        }
		
        /// <summary>
		///刷新跨服聊天花费
		/// </summary>
		public void UpdateKuafuChatCost()
        {
            // Labels are null until Open, so this is a no-op before the panel is first built or
            // without a main player.
            if (null == mKuaFuChatLaBaCostLabel || null == mKuaFuChatRMBCostLabel || PlayState.mainPlayer == null)
            {
                return;
            }

            // Decides by the count of item "jys1". Without it, the RMB label shows the configured
            // cost.
            if (GetGoodsCount("jys1") > 0)
            {
                mKuaFuChatLaBaCostLabel.transform.gameObject.SetActive(true);
                mKuaFuChatRMBCostLabel.transform.gameObject.SetActive(false);
            }
            else
            {
                mKuaFuChatLaBaCostLabel.transform.gameObject.SetActive(false);
                mKuaFuChatRMBCostLabel.transform.gameObject.SetActive(true);
                mKuaFuChatRMBCostLabel.text = string.Format(needMoney, mChatConfig.kuaFuChatCost);
            } 

		}

        /// <summary>
        /// Missing goods count as 0.
        /// </summary>
        private int GetGoodsCount(string goodname)
        {
            MainPlayerGoodsInfo goodsinfo = null;
            PlayState.mainPlayer.Attribute.mGoodsList.TryGetValue(goodname, out goodsinfo);
            if (goodsinfo != null)
                return goodsinfo.mCount;

            return 0;
        }

        /// <summary>
		///点击表情图标。
		/// </summary>
		public void SendBiaoQing(string biaoqing,NetProto.EChatType type)
		{
			Singleton<UISoundManager>.GetSingleton().PlayUISound( "UISounds/UIS_001", UISoundManager.UISoundType._force );
			
			//检查表情贴图是否展示和世界频道cd
			if (mBeiJingBiaoQing.gameObject.activeSelf) mBeiJingBiaoQing.gameObject.SetActive(false);

            // Sends the emote code as the message text on the given channel; only the cooldown
            // applies, with no level or debug checks.
            if (!CalulateChatCD(type)) return;		

            mWorldChatInputLabel.text = CommonUtils.WordFilter(mWorldChatInputLabel.text);
			NetProto.CCMsgChatToSvr msgChatToSvr = new NetProto.CCMsgChatToSvr();
			msgChatToSvr.type = type;
			msgChatToSvr.Text = biaoqing;
			msgChatToSvr.TargetGuid = 0;
			Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgChatToSvr, msgChatToSvr, ENetSession.ENS_C2S);
            //发送完之后再清除标识
            RecordChatCD(type);
		}
		
		#region   公用函数     管理LogicPersistenMember + OpenMsg  

		/// <summary>
		/// 读取当前的聊天信息并添加到聊天系统总逻辑成员中
		/// </summary>
		private void AddNewChatMsgInfo( ChatContentProp chatInfo )
		{			
			// Routes a stored record through the same capped insertion used for live messages.
			AddChatContent(chatInfo);
		}
		
		/// <summary>
		/// 打开聊天UI再添加信息
		/// </summary>
		private void OpenChatUIAddMsg()
		{         
			// Creates one ChatContent per stored entry, each bound to its tab's table. Called once
			// from Open after the replay, and only while open.
			if ( mState == UIModulesState.open )
			{
				if( mNonPersistenLogicMember.mZongHeChatContents.Count != 0 )
				{
					foreach ( ChatContentProp item in mNonPersistenLogicMember.mZongHeChatContents)
					{                      			
						mNonPersistenLogicMember.mListZongHeChatItem.Add( new ChatContent( mZongHeChatTable,item ) );						               
					}

				}
				
				if( mNonPersistenLogicMember.mWorldChatContents.Count != 0 )
				{
					foreach ( ChatContentProp item in mNonPersistenLogicMember.mWorldChatContents )
					{                       
						mNonPersistenLogicMember.mListWorldChatItem.Add( new ChatContent( mWorldChatTable,item ) );			                
					}
				}

                if (mNonPersistenLogicMember.mKuaFuChatContents.Count != 0)
                {
                    foreach (ChatContentProp item in mNonPersistenLogicMember.mKuaFuChatContents)
                    {
                        mNonPersistenLogicMember.mListKuaFuChatItem.Add(new ChatContent(mKuaFuChatTable, item));
                    }
                }

				if( mNonPersistenLogicMember.mTeamChatContents.Count != 0 )
				{
					foreach ( ChatContentProp item in mNonPersistenLogicMember.mTeamChatContents )
					{                       
						mNonPersistenLogicMember.mListTeamChatItem.Add( new ChatContent( mTeamChatTable,item ) );			                
					}
				}
				
				if( mNonPersistenLogicMember.mGuildChatContents.Count != 0 )
				{
					foreach ( ChatContentProp item in mNonPersistenLogicMember.mGuildChatContents )
					{                      
						mNonPersistenLogicMember.mListGuildChatItem.Add( new ChatContent( mGuildChatTable,item ) );			                
					}
				}
				
				if( mNonPersistenLogicMember.mRegionChatContents.Count != 0 )
				{
					foreach ( ChatContentProp item in mNonPersistenLogicMember.mRegionChatContents )
					{                      
						mNonPersistenLogicMember.mListRegionChatItem.Add( new ChatContent( mRegionChatTable,item ) );			                
					}
				}
			}
		}
		
		//单条往对应当前item界面添加
		private void OpenChatUIAddOneMsg( ChatContentProp chatcontent )
		{
			// Private messages are never shown here. Every other message gets a combined-tab item
			// plus an item on its own tab; ECT_DEBUG messages appear only on the combined tab.
			if ( mState == UIModulesState.open && chatcontent.Type != NetProto.EChatType.ECT_SINGLE )
			{
				// Read before the items are added; it repositions the tab the player sees, not
				// necessarily the message's tab.
				NetProto.EChatType chattype = GetChatType();
				mNonPersistenLogicMember.mListZongHeChatItem.Add( new ChatContent( mZongHeChatTable,chatcontent ) );						               
				
				if ( chatcontent.Type == NetProto.EChatType.ECT_WORLD )
				{						
					mNonPersistenLogicMember.mListWorldChatItem.Add( new ChatContent( mWorldChatTable,chatcontent ) );			                                
				}
                else if(chatcontent.Type == NetProto.EChatType.ECT_KUAFU)
                {
                    mNonPersistenLogicMember.mListKuaFuChatItem.Add(new ChatContent(mKuaFuChatTable, chatcontent));
                }
				else if (chatcontent.Type == NetProto.EChatType.ECT_TEAM)
				{						
					mNonPersistenLogicMember.mListTeamChatItem.Add( new ChatContent( mTeamChatTable,chatcontent ) );			                                
				}
				else if ( chatcontent.Type == NetProto.EChatType.ECT_UNION)
				{					
					mNonPersistenLogicMember.mListGuildChatItem.Add( new ChatContent( mGuildChatTable,chatcontent ) );			                                
				}
				else if ( chatcontent.Type == NetProto.EChatType.ECT_REGION)
				{					
					mNonPersistenLogicMember.mListRegionChatItem.Add( new ChatContent( mRegionChatTable,chatcontent ) );			                                
				}
			
				ResetScrollViewPos(chattype);
			}
		}
			
		#endregion
		

        #region LZ工具函数  如  编码格式改变  vip设置个人信息玩家名称颜色

        /// <summary>
        /// 设置vip聊天的格式   后期收费功能的时候需要启用
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public string SetVipTxetColor(string text)
        {                      
            // Returns the text unchanged.
            return text;
        }
        #endregion


		private void PressOnSay(GameObject obj, bool state)
		{
			// Taken on both press and release. A release that completes a recording then resets it
			// to zero.
			inputPos = Input.mousePosition;
			Debug.Log("inputPos:x:"+inputPos.x+"y:"+inputPos.y);
			if(state)
			{		
				recording = true;
				mRecordNode.SetActive(true);
				PressSaySomething();
				
			}else
			{
				// A release sends only if the recording was not cancelled by dragging, so a
				// cancelled press is never uploaded.
				if(recording)
				{
					recording = false;
					inputPos = new Vector2(0, 0);
					mRecordNode.SetActive(false);	
					StopRecording();
					
					//发送步骤
					SendVoiceToGVoice();
				}
			}
		}

	    #region 语音功能


		/// <summary>
		/// 关系链系统界面打开的时候
		/// </summary>
        public void PressSaySomething()
	    {
			// If a message is playing, playback is stopped and the recording deferred:
			// isPlayingAndReadtoRecord makes OnPlayRecordFilComplete start recording once the
			// play-done callback arrives. Otherwise the volume is lowered, Messages mode is set,
			// the key is ensured and recording starts.
			if(isCloseYuYin)
				return;
			ReduceVoice();
			if(isPlaying)
			{
				isPlayingAndReadtoRecord = true;
				StopPlayFile();
				return;
			}
			isRecording = true;
			SetYYMode(gcloud_voice.GCloudVoiceMode.Messages);
			ApplyMessageKey();
			StartRecording();
	    }

        /// <summary>
        /// 关系链系统界面打开的时候
        /// </summary>
        public void StopRecording()
		{
			if(isCloseYuYin)
				return;
			// Ends the recording and restores the volume lowered when it started.
			m_voiceengine.StopRecording();
			RestroeVoice();
			isRecording = false;
		}

        private bool isPlaying=false;
        private bool isRecording = false;
        private bool isPlayingAndReadtoRecord = false;

        /// <summary>
        /// 关系链系统界面打开的时候
        /// param:id 文件id
        /// </summary>
        public void PlayVoice(string id)
		{
			if(isCloseYuYin)
				return;
			SetYYMode(gcloud_voice.GCloudVoiceMode.Messages);
			// Stored even when this tap only stops the current playback. If A is playing and B is
			// tapped, the completion of A sees B != A and plays B. Tapping A again while A plays
			// stops it and leaves it stopped.
			curFileId = id;
			Debug.Log("id：" + id);
            if (isPlaying)
            {
                StopPlayFile();
                return;
            }
            isPlaying = true;
			// Known ids play from the cached file; unknown ids are downloaded first, and
			// OnDownloadRecordFileComplete then plays them.
			if (!mYYRecord.ContainsKey(id))
			{
				DownloadRecordedFile(id);
			}else
			{
				if(mYYRecord.ContainsKey(id))
				PlayRecordedFile(mYYRecord[id], id);
			}
		}

		/// <summary>
		/// 录完音后可发送的时候
		/// </summary>
		public void SendVoiceToGVoice()
		{
			if(isCloseYuYin)
				return;
		   // The upload result arrives in OnUploadRecordFileComplete, which turns it into a chat
		   // message.
		   UploadRecordedFile();
		   isRecording = false;
		}
		#endregion



        #region  语音RoomJoin
        /// <summary>
		/// 进入房间，房间名称使用userID+时间
		/// </summary>
		public void JoinYYRoom(string name="")
		{
			if(isCloseYuYin)
				return;
            // Ignored while a room this client created is active. An empty name creates a new
            // room.
            if (icreateroom)
                return;
			if(curVoiceMode != gcloud_voice.GCloudVoiceMode.RealTime)
			{
				SetYYMode(gcloud_voice.GCloudVoiceMode.RealTime);
			}
			JoinTeamRoom(name);
		}

		/// <summary>
		/// 退出房间，队伍解散或脱离
		/// </summary>
		public void ExitYYRoom()
		{
			if(isCloseYuYin)
				return;
		   // Restores the volume before leaving the room.
		   RestroeVoice();
		   QuitRoom();
		}

		public void OpenMic()
		{
			if(isCloseYuYin)
				return;
			m_voiceengine.OpenMic();
		}
		
		public void CloseMic()
		{
			if(isCloseYuYin)
				return;
			m_voiceengine.CloseMic();
		}

		public void OpenSpeaker()
		{
			if(isCloseYuYin)
				return;
			m_voiceengine.OpenSpeaker();
		}

		
		public void CloseSpeaker()
		{
			if(isCloseYuYin)
				return;
			m_voiceengine.CloseSpeaker();
		}
		#endregion


		#region 内部函数


        private int curdownloadTime=0;
		/// <summary>
		/// Recreates the voice file directory empty on every call. The engine and its callbacks are
		/// set up only once, because m_voiceengine is never set back to null.
		/// </summary>
		private void YYInit()
		{
			if(isCloseYuYin)
				return;
			uniteFilePath =ResourceControl.ResourceManager.GetUserPersistentDataPath("chatVoiceRecord");


            //删除目录
            if (Directory.Exists(uniteFilePath))
            {
                // Deletes recordings and downloads left from earlier sessions.
                Directory.Delete(uniteFilePath, true);
                Debug.Log("存在目录：" + uniteFilePath);
            }

            if (!Directory.Exists(uniteFilePath))
            {
             
                Directory.CreateDirectory(uniteFilePath);
                Debug.Log("不存在目录：" + uniteFilePath);
            }
                
		    if(m_voiceengine ==null)
		    {
			    m_voiceengine = GCloudVoice.GetEngine();
                TimeSpan ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
				// Open id for the engine: the Unix time in whole seconds, as text.
				String openid = Convert.ToInt64(ts.TotalSeconds).ToString();
				m_voiceengine.SetAppInfo(appid, appkey, openid);
				m_voiceengine.Init();
				// 60000 ms passes the maxMessageLength check of 120000, so the engine receives
				// this limit.
				SetMaxMessageLength(60000);
				// Subscribed only alongside engine creation, so later Init calls do not add
				// duplicate handlers.
				m_voiceengine.OnApplyMessageKeyComplete += OnApplyMessageKeyComplete;
				SetYYMode(gcloud_voice.GCloudVoiceMode.Messages);
				ApplyMessageKey();
				//录音上传的回调
				m_voiceengine.OnUploadReccordFileComplete += OnUploadRecordFileComplete;
				//录音下载的回调
				m_voiceengine.OnDownloadRecordFileComplete += OnDownloadRecordFileComplete;
				//录音播放的回调
				m_voiceengine.OnPlayRecordFilComplete += OnPlayRecordFilComplete;
				//加入房间的回调
				m_voiceengine.OnJoinRoomComplete += OnJoinRoomComplete;
				//退出房间的回调
				m_voiceengine.OnQuitRoomComplete += OnQuitRoomComplete;
                //说话的人
                m_voiceengine.OnMemberVoice += OnMemberVoice;
		    }

		}


		/// <summary>
		/// Clears cached files, ids, room state and flags, and returns to Messages mode. The
		/// engine, its handlers and applyMessageKeyOK are kept.
		/// </summary>
		private void YYUnInit()
		{
			if(isCloseYuYin)
				return;
			mYYRecord.Clear();
			curFilePath = "";
			lastFileId = "";
			curFileId = "";
			curRoomName = "";
			curRoomMemberId = -1;
            curdownloadTime = 0;

            joinRoomErrorExitAndRejoin = false;
            icreateroom = false;
            isRecording = false;
            isPlaying = false;
            isPlayingAndReadtoRecord = false;
            SetYYMode(gcloud_voice.GCloudVoiceMode.Messages);
		}

		private void StopPlayFile()
		{
			if(isCloseYuYin)
				return;
			m_voiceengine.StopPlayFile();
		}

		/// <summary>
		/// 业务层Update的更新,底层需要切换线层的回调
		/// </summary>
		public void Poll()
		{		
			if(isCloseYuYin)
				return;
			// Lets the engine deliver its pending callbacks; skipped until YYInit has created it.
			if(m_voiceengine!=null)
			m_voiceengine.Poll();   
		}
		
		/// <summary>
		/// 设置语音的类型，上传语音和实时语音都是类型不一样，上传/下载必须用到消息类
		/// </summary>
		/// <param name="mode">Mode.</param>
		private void SetYYMode(gcloud_voice.GCloudVoiceMode mode)
		{
			if(isCloseYuYin)
				return;
			// Calls the engine only when the mode differs from curVoiceMode.
			if(curVoiceMode != mode)
			{
				m_voiceengine.SetMode(mode);
			}
		}
		
		/// <summary>
		/// 当前语音模式是消息模式下使用申请使用权和开始录音
		/// </summary>
        private bool applyMessageKeyOK = false;
		private void ApplyMessageKey()
		{
			if(isCloseYuYin)
				return;
            // Applies only until one call returns 0. After that, every later call is skipped. A
            // nonzero return shows notice 100460 with the code appended.
            if (!applyMessageKeyOK)
            {
                int ret = -1;
                ret = m_voiceengine.ApplyMessageKey(applyMessageKeyTimeOutms);
                if (ret == 0)
                {
                    applyMessageKeyOK = true;
                    return;
                }

                CommonUtils.SortMessageTips(StrTable.getStr(100460,"Code.txt") + ret);
            }
		}
/// <summary>
/// 点击录音开始的时候
/// </summary>
		private void StartRecording()
		{
			if(isCloseYuYin)
				return;
			// Without the message key, the method retries applying, shows a notice and does not
			// record; the player has to press again.
			if(!applyMessageKeyOK)
			{
                ApplyMessageKey();
				CommonUtils.SortMessageTips(StrTable.getStr(100461,"Code.txt"));
				Debug.Log("StartRecording:applyMessageKeyOK is false!");
				return;
			}
			// The file is named from the current time text with slashes, spaces and colons
			// removed, plus ".dat".
			curFilePath = uniteFilePath + "/" + CommonUtils.TimeNow.ToString().Replace("/", "").Replace(" ", "").Replace(":", "") + ".dat";
			m_voiceengine.StartRecording(curFilePath);
		}

		/// <summary>
		/// 点击录音结束上传服务器
		/// </summary>
		private void UploadRecordedFile()
		{
			if(isCloseYuYin)
				return;
			int[] outBytesLength = new int[1];
			outBytesLength[0] = 0;
			float[] outFileSeconds = new float[1];
			outFileSeconds[0] = 0;
			m_voiceengine.GetFileParam(curFilePath, outBytesLength, outFileSeconds);
            Debug.Log(string.Format("{0}bytes:{1} seconds:{2}", curFilePath, outBytesLength[0], outFileSeconds[0]));
            // The cast truncates the length, so a 0.9 second recording counts as 0; anything under
            // one whole second shows notice 100462 and is not uploaded.
            if ((int)outFileSeconds[0] < 1)
            {
                CommonUtils.SortMessageTips(StrTable.getStr(100462, "Code.txt"));
                return;
            }
			m_voiceengine.UploadRecordedFile(curFilePath, uploadTimeOut);
		}
	
		/// <summary>
		/// 初始化语音的回调
		/// </summary>
		private void OnApplyMessageKeyComplete(IGCloudVoice.GCloudVoiceCompleteCode code)
		{
			// Only logs the result; readiness is tracked by applyMessageKeyOK from the synchronous
			// call instead.
			if(isCloseYuYin)
				return;
			Debug.Log("OnApplyMessageKeyComplete c# callback");
			//申请到使用权限的初始化的时候的回调
			if (code == IGCloudVoice.GCloudVoiceCompleteCode.GV_ON_MESSAGE_KEY_APPLIED_SUCC)
			{
				Debug.Log("ApplyMessageKey succ11");
			}
			else
			{
				Debug.Log("ApplyMessageKey error:" + code.ToString());
			}
		}
		
		/// <summary>
		/// 语音上传的回调
		/// </summary>
		/// <param name="code">Code.</param>
		/// <param name="filepath">Filepath.</param>
		/// <param name="fileid">Fileid.</param>
		private void OnUploadRecordFileComplete(IGCloudVoice.GCloudVoiceCompleteCode code, string filepath, string fileid)
		{
			if(isCloseYuYin)
				return;
			Debug.Log("OnUploadReccordFileComplete c# callback");
			if (code == IGCloudVoice.GCloudVoiceCompleteCode.GV_ON_UPLOAD_RECORD_DONE)
			{
				Debug.Log("UploadRecordedFile succ11");
				// Caches the uploaded file under its new id, so the sender can replay it without a
				// download.
				if (!mYYRecord.ContainsKey(fileid))
				{
					mYYRecord.Add(fileid, filepath);
				}
				int[] outBytesLength = new int[1];
				outBytesLength[0] = 0;
				float[] outFileSeconds = new float[1];
				outFileSeconds[0] = 0;
				m_voiceengine.GetFileParam(filepath, outBytesLength, outFileSeconds);
                Debug.Log(string.Format("{0}bytes:{1} seconds:{2}", filepath, outBytesLength[0], outFileSeconds[0])); 
                // The length is checked again on the uploaded file, and short files send no chat
                // message.
                if ((int)outFileSeconds[0] < 1)
                {
                    CommonUtils.SortMessageTips(StrTable.getStr(100462, "Code.txt"));
                    return;
                }
                // Length travels in whole seconds: 3.7 s becomes 3, and SendYYMsg puts it into
                // SoundLen.
                Event evtNetAck = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SEND_YY);
                evtNetAck.AddParam("id", fileid);
                evtNetAck.AddParam("length", (int)outFileSeconds[0]);
                Singleton<EventManager>.GetSingleton().SendEvent(evtNetAck);
			}
			else
			{
				Debug.Log("UploadRecordedFile error:" + code.ToString());
			}
		}
		
		/// <summary>
		/// 语音下载的回调
		/// </summary>
		private void OnDownloadRecordFileComplete(IGCloudVoice.GCloudVoiceCompleteCode code, string filepath, string fileid)
		{	
			if(isCloseYuYin)
				return;
			// A completed download is cached and played at once.
			if (code == IGCloudVoice.GCloudVoiceCompleteCode.GV_ON_DOWNLOAD_RECORD_DONE)
			{
				Debug.Log("DownloadRecordedFile succ11");
                mYYRecord.Add(fileid, filepath);
				PlayRecordedFile(filepath, fileid);
			}
			else
			{
				Debug.Log("DownloadRecordedFile error:" + code.ToString());
				// Each download failure ends the playback request, raises the counter and shows a
				// notice; nothing here starts the download again, and the counter is reset only in YYUnInit.
				isPlaying = false;
				// With downloadTime 3, the first three failures show the numbered notice with 1, 2
				// and 3; from the fourth failure on, notice 100464 is shown.
				if(curdownloadTime<downloadTime)
				{
					curdownloadTime++;
				    CommonUtils.SortMessageTips(string.Format(StrTable.getStr(100463,"Code.txt"),curdownloadTime));
				}else
				{
					CommonUtils.SortMessageTips(StrTable.getStr(100464,"Code.txt"));
				}
			}			
		}


		/// <summary>
		/// 语音播放完成的回调
		/// </summary>
		private void OnPlayRecordFilComplete(IGCloudVoice.GCloudVoiceCompleteCode code, string filepath)
		{
            if (isCloseYuYin)
                return;

			// Restores the volume, clears isPlaying and finds the finished id by searching
			// mYYRecord for its path; the id stays empty if the path is not cached.
			if (code == IGCloudVoice.GCloudVoiceCompleteCode.GV_ON_PLAYFILE_DONE)
			{
				RestroeVoice();
                isPlaying = false;
				Debug.Log("PlayRecordedFile succ:");
				
				string id = "";
				foreach( KeyValuePair<string,string> pair in mYYRecord)
				{
					if(filepath == pair.Value)
					{
						id = pair.Key;
						break;
					}
				}
                
                Event evtNetAck = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_PLAY_YY_END);
                evtNetAck.AddParam("id", id);
                Singleton<EventManager>.GetSingleton().SendEvent(evtNetAck);
                // A recording requested during playback takes priority over any pending playback
                // switch.
                if (isPlayingAndReadtoRecord)
                {
                    //开始录音
                    ReduceVoice();
                    isPlayingAndReadtoRecord = false;
                    isRecording = true;
                    SetYYMode(gcloud_voice.GCloudVoiceMode.Messages);
                    ApplyMessageKey();
                    StartRecording();
                    return;
                }
				// The finished file was the last one requested, so nothing more plays. The engine
				// returns to RealTime mode unless a recording is running.
				if(curFileId == id)
				{
                    Debug.Log("播放相同的正在播放的，停止播放！");
					if (!isRecording)
					{
						SetYYMode(gcloud_voice.GCloudVoiceMode.RealTime);
					}
					return;
				}
				
                // The player tapped another message meanwhile, so that one plays from the cache or
                // is downloaded first.
                isPlaying = true;
				if(mYYRecord.ContainsKey(curFileId))
				{
					PlayRecordedFile(mYYRecord[curFileId], curFileId);
				}else
                {
					DownloadRecordedFile(curFileId);
				}
			}else
			{
                
				Debug.Log("PlayRecordedFile error:" + code.ToString());
			}
		}
        /// <summary>   
        /// 加入房间的回调
        /// </summary>
        /// <param name="code"></param>
        /// <param name="roomName"></param>
        /// <param name="memberID"></param>
		private void OnJoinRoomComplete(IGCloudVoice.GCloudVoiceCompleteCode code, string roomName, int memberID)
		{
			if(isCloseYuYin)
				return;
			// Remembers the joined room and saves its name in the user config. JoinTeamRoom uses
			// that saved name to leave a stale room when a later join fails.
			if (code == IGCloudVoice.GCloudVoiceCompleteCode.GV_ON_JOINROOM_SUCC)
			{
				Debug.Log("JoinTeamRoom succ11");
				curRoomName = roomName;
				curRoomMemberId = memberID;
                UserCfgManager.GetSingleton().YYRoomName = roomName;
                // A room this client created is reported to the server by its generated id.
                if (icreateroom)
                {
                    NetProto.CCMsgChatRoomId chatRecord = new CCMsgChatRoomId();
                    chatRecord.roomid = curRoomName;
                    Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2S_ChatCreateRoom, chatRecord, ENetSession.ENS_C2S);
                }

                Singleton< EventManager >.GetSingleton().PostEvent( Singleton< EventManager >.GetSingleton().CreateEvent( EEventName.EN_JION_ROOM ) );
			}else
			{
                Debug.Log("JoinTeamRoom error:" + code.ToString());
			}
		}

        /// <summary>
        /// 谁在说话的回调，可能需要加入队列
        /// </summary>
        /// <param name="members"></param>
        /// <param name="count"></param>
        private void OnMemberVoice( int[] members, int count)
        {
            bool isOpenSky = false;
            // Steps through the array two entries at a time, testing the second of each pair. With
            // members {7,0,9,1} and count 4, i=0 reads 0 and i=2 reads 1, so someone is speaking.
            for( int i=0; i<count && i+1<members.Length; ++i, ++i)
            {               
                if (members[i + 1] != 0)
                {
                    isOpenSky = true;
                    break;
                }
            }

            //1个人以下有回调解音操作，就什么都不做，最后没有人的话才会恢复音量
            SetBackgroundSound( isOpenSky );
        }


		/// <summary>
		/// 退出房间的回调
		/// </summary>
		/// <param name="code"></param>
		/// <param name="roomName"></param>
		/// <param name="memberID"></param>
		private void OnQuitRoomComplete(IGCloudVoice.GCloudVoiceCompleteCode code, string roomName, int memberID)
		{          
			if(isCloseYuYin)
				return;
			if (code == IGCloudVoice.GCloudVoiceCompleteCode.GV_ON_QUITROOM_SUCC)
			{
				Debug.Log("QuitRoom succ11");
				// The name to rejoin is taken before the state is cleared. A created room rejoins
				// with "", which makes JoinTeamRoom generate a new name and create a room again.
				string rejoinName = icreateroom ? "" : curRoomName;
				curRoomName = "";
				curRoomMemberId = -1;
				icreateroom = false;
                if (joinRoomErrorExitAndRejoin)
                {
                    // A named room is joined again by its name; a room this client created is
                    // created anew.
                    JoinTeamRoom(rejoinName);
                    joinRoomErrorExitAndRejoin = false;
                }
			}else
			{
                Debug.Log("QuitRoom error:" + code.ToString());
			}
		}

		/// <summary>
		/// 语音下载的函数
		/// </summary>
		private void DownloadRecordedFile(string id)
		{
			if(isCloseYuYin)
				return;
			// Download target named from the current time, like recordings; it overwrites
			// curFilePath.
			curFilePath = uniteFilePath + "/" + CommonUtils.TimeNow.ToString().Replace("/", "").Replace(" ", "").Replace(":", "") + ".dat";
			m_voiceengine.DownloadRecordedFile(id, curFilePath, downloadTimeOut);
		}

		/// <summary>
		/// 语音播放的函数
		/// </summary>
		private void PlayRecordedFile(string path, string id)
		{
			if(isCloseYuYin)
				return;
			// Without the message key, the method retries applying, shows a notice and does not
			// play.
			if(!applyMessageKeyOK)
			{
                ApplyMessageKey();
				CommonUtils.SortMessageTips(StrTable.getStr(100461,"Code.txt"));
				Debug.Log("PlayRecordedFile:applyMessageKeyOK is false!");
				return;
			}
			// Game volume is lowered before playback; OnPlayRecordFilComplete restores it.
			ReduceVoice();
			m_voiceengine.PlayRecordedFile(path);
		}

		/// <summary>
		/// 设置录音最大便捷数
		/// </summary>
		/// <param name="msTime">Ms time.</param>
		private void SetMaxMessageLength(int msTime)
		{
			if(isCloseYuYin)
				return;
			// Passes the limit to the engine only if it does not exceed maxMessageLength; larger
			// values are only logged.
			if(maxMessageLength >=msTime)
			{
				m_voiceengine.SetMaxMessageLength(msTime);
			}else
			{
				Debug.Log("超出语音消息最大长度限制");
			}
		}
		

        /// <summary>
        /// 加入房间的内部函数
        /// </summary>
        /// <param name="name"></param>
		private void JoinTeamRoom(string name="")
		{
			if(isCloseYuYin)
				return;
            curRoomName = name;
			// An empty name creates a room named from the player's guid plus the time text, and
			// marks it as created by this client.
			if (curRoomName == "")
			{
			    icreateroom = true;   
				curRoomName = PlayState.mainPlayer.Attribute.mGuid.ToString()+ CommonUtils.TimeNow.ToString().Replace("/", "").Replace(" ", "").Replace(":", "");
                Debug.Log("<color=red>创建房间</color>");
			}else
			{
				icreateroom = false;
				Debug.Log("<color=green>加入房间</color>");
			}
			int ret = -1;
            
			ret = m_voiceengine.JoinTeamRoom(curRoomName, applyMessageKeyTimeOutms);
            Debug.Log("<color=green>JoinTeamRoom:curRoomName = " + curRoomName + "</color>");	
            Debug.Log("<color=red>JoinTeamRoom:ret = " + ret + "</color>");

            // A failed join first tries to leave the room saved in the user config. If that quit
            // call returns 0, the rejoin flag is set and OnQuitRoomComplete joins again;
            // curRoomName keeps the attempted name for that.
            if (ret != 0)
			{
                Debug.Log("<color=green>JoinTeamRoom:UserCfgManager.GetSingleton().YYRoomName = " + UserCfgManager.GetSingleton().YYRoomName + "</color>");	
                if (m_voiceengine.QuitRoom(UserCfgManager.GetSingleton().YYRoomName, applyMessageKeyTimeOutms) == 0)
                {
                    joinRoomErrorExitAndRejoin = true;
                }
                else
                {
                    Debug.Log("<color=red>JoinTeamRoom,QuitRoom:ret = " + ret + "</color>");
                }
                return;
			} 		    
			// Success notice, shown once the join request was accepted.
			CommonUtils.SortMessageTips(StrTable.getStr(100465,"Code.txt"));
		}

		/// <summary>
		/// 退出房间的内部函数
		/// </summary>
		private void QuitRoom()
		{
			if(isCloseYuYin)
				return;
			// No room joined, so there is nothing to leave.
			if (curRoomName == "")
			{        
				return;
			}
			m_voiceengine.QuitRoom(curRoomName, applyMessageKeyTimeOutms);
		}


		#endregion

		

		#region 多TIPS功能用到的函数

		/// <summary>
		/// 降低音量
		/// </summary>
		bool isDefSoundLevel=false;
		private void ReduceVoice()
		{
			if(isCloseYuYin)
				return;
			// Idempotent: only the first call lowers effects and music to 0.1 until RestroeVoice
			// runs.
			if(isDefSoundLevel)
			{
				return;
			}
			isDefSoundLevel = true;
			Singleton<SoundManager>.GetSingleton().SetSoundEffectVolume(0.1f);
			Singleton<SoundManager>.GetSingleton().SetBackgroundMusicVolume(0.1f);
			
		}

		/// <summary>
		///  恢复音量
		/// </summary>
		private void RestroeVoice()
		{
			if(isCloseYuYin)
				return;
			// Restores both volumes to 1.0, a fixed value, only if ReduceVoice lowered them.
			if(!isDefSoundLevel)
			{
				return;
			}
			isDefSoundLevel = false;
			Singleton<SoundManager>.GetSingleton().SetSoundEffectVolume(1f);
			Singleton<SoundManager>.GetSingleton().SetBackgroundMusicVolume(1.0f);
		}
		#endregion

        #region 发送语音聊天

		private void SendYYMsg(string id,int length)
		{		
			if(isCloseYuYin)
				return;
			// Voice chat is not sent from here while the friend panel is open.
			if(Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<FriendSystem>().mState == UIModulesState.open)
			{			
				return;
			}
			Debug.Log("语音id：" + id+"长度:"+length);
			
			NetProto.EChatType curneedtype = mCurSelect;

			// The cooldown is checked before the channel rule, so a blocked world or cross-server
			// message can show the cooldown notice instead.
			if(!CalulateChatCD(mCurSelect))
			{
				return;
			}

            // World and cross-server refuse voice messages with a notice and an error sound.
            if( mCurSelect == NetProto.EChatType.ECT_WORLD || mCurSelect == NetProto.EChatType.ECT_KUAFU)
            {
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt.AddParam("MSG", StrTable.getStr(100466,"Code.txt"));
                Singleton<EventManager>.GetSingleton().PostEvent(evt);
                Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_05", UISoundManager.UISoundType._force);
                return;
            }

			// Voice messages carry the file id and length with empty text. On the combined tab
			// this sends with type ECT_DEBUG, which has no cooldown.
			NetProto.CCMsgChatToSvr msgChatToSvr = new NetProto.CCMsgChatToSvr();
			msgChatToSvr.type = curneedtype;
			msgChatToSvr.SoundData = id;
			msgChatToSvr.SoundLen = length;
			msgChatToSvr.TargetGuid = 0;
			msgChatToSvr.Text = "";
			Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgChatToSvr, msgChatToSvr, ENetSession.ENS_C2S);		
			//发送完之后再清除标识
			RecordChatCD(mCurSelect);
		}

		#endregion
		#region 频道CD功能

		private void RecordChatCD(NetProto.EChatType type)
		{
			// Cooldowns are recorded whether or not voice is disabled.
			switch(type)
			{
			// Stamps the channel's last-send time with Time.fixedTime; types without a case, such
			// as combined or private, are ignored.
			case NetProto.EChatType.ECT_WORLD:
				mLastWorldChat = Time.fixedTime;
				break;
            case NetProto.EChatType.ECT_KUAFU:
                mLastKuaFuChat = Time.fixedTime;
                break;
			case NetProto.EChatType.ECT_UNION:
				mLastGuildChat = Time.fixedTime;
				break;
			case NetProto.EChatType.ECT_TEAM:
				mLastTeamChat = Time.fixedTime;
				break;
			case EChatType.ECT_REGION:
			    mLastRegionChat = Time.fixedTime;
			break;
			}
		}



		private bool CalulateChatCD( NetProto.EChatType ChatType )
		{
			// Channels without a case keep 0 for both values and always pass.
			float needChatTime = 0;
			float lastChatTime = 0;
			
			switch( ChatType )
			{
                case NetProto.EChatType.ECT_KUAFU:
                    needChatTime = mChatConfig.kuaFuCD;
                    lastChatTime = mLastKuaFuChat;
                break;
			case NetProto.EChatType.ECT_WORLD:
				needChatTime = mChatConfig.worldCD;
				lastChatTime = mLastWorldChat;
				break;
			case NetProto.EChatType.ECT_UNION:
				needChatTime = mChatConfig.guildCD;
				lastChatTime = mLastGuildChat;
				break;
			case NetProto.EChatType.ECT_TEAM:
				needChatTime = mChatConfig.teamCD;
				lastChatTime = mLastTeamChat;
				break;
			case EChatType.ECT_REGION:
				needChatTime = mChatConfig.regionCD;
			    lastChatTime = mLastRegionChat;
				break;
			}
			
			// With worldCD 5 and a last send at 100.0, a send at 103 is refused with a notice,
			// while one at 105 passes, because 105 is not below 105.
			if(lastChatTime != 0 && Time.fixedTime < lastChatTime + needChatTime)
			{            
				Event evt = Singleton<EventManager>.GetSingleton().CreateEvent( EEventName.EN_SHORTPROMPT_SHOW_MSG );
				evt.AddParam( "MSG", tooShortChatTime );
				Singleton<EventManager>.GetSingleton().PostEvent( evt );
				return false;
			}
			return true;
		}

		#endregion
		#region 语音结束停止播放

		private void SetNowStopYuYin( string Id )
		{
			if(isCloseYuYin)
				return;
			// Stops the playing animation on every item with this sound id in the team, combined,
			// guild and region lists, which are the tabs that accept voice.
			foreach ( ChatContent it in mNonPersistenLogicMember.mListTeamChatItem)
			{
				if(it.ContentProp.soundID == Id)
				{
					it.SetAnimation(Id);
				}
			}
			
			
			foreach ( ChatContent it in mNonPersistenLogicMember.mListZongHeChatItem)
			{
				if(it.ContentProp.soundID == Id)
				{
					it.SetAnimation(Id);
				}
			}
			
			
			foreach ( ChatContent it in mNonPersistenLogicMember.mListGuildChatItem)
			{
				if(it.ContentProp.soundID == Id)
				{
					it.SetAnimation(Id);
				}
			}
			
			
			
			
			foreach ( ChatContent it in mNonPersistenLogicMember.mListRegionChatItem)
			{
				if(it.ContentProp.soundID == Id)
				{
					it.SetAnimation(Id);
				}
			}
			

		}
		
		private void SetBackgroundSound( bool state )
		{
			// Acts only when the speaking state changes, lowering or restoring volume once per
			// change.
			if (isSoundNormal == state)
			{
				return;
			}

			if (state)
			{
				ReduceVoice();
			}
			else
			{
				RestroeVoice();
			}
			
			isSoundNormal = state;
		}
		
		#endregion
		/// <summary>
		/// Per-open store, rebuilt by Open and dropped by Close. The ChatContentProp lists hold
		/// message data capped by CheckChatTableSize; the ChatContent lists hold the display items
		/// built from them. OnDestroy clears only the data lists.
		/// </summary>
		private class NonPersistenLogicMember
		{
            public UITable mLiaoTianPinDaoTable = null;

            //每次打开都创建的类型
            public List<ChatContentProp> mWorldChatContents = new List<ChatContentProp>();
            public List<ChatContentProp> mKuaFuChatContents = new List<ChatContentProp>();
            public List<ChatContentProp> mGuildChatContents = new List<ChatContentProp>();
            public List<ChatContentProp> mZongHeChatContents = new List<ChatContentProp>();
            public List<ChatContentProp> mTeamChatContents = new List<ChatContentProp>();
			public List<ChatContentProp> mRegionChatContents = new List<ChatContentProp>();
			
            //该类的内容信息总集合.
            public List<ChatContent> mListWorldChatItem = new List<ChatContent>();
            public List<ChatContent> mListKuaFuChatItem = new List<ChatContent>();
            public List<ChatContent> mListGuildChatItem = new List<ChatContent>();
            public List<ChatContent> mListZongHeChatItem = new List<ChatContent>();
            public List<ChatContent> mListTeamChatItem = new List<ChatContent>();
			public List<ChatContent> mListRegionChatItem = new List<ChatContent>();
			
        
			
            public void OnDestroy()
            {
                if (mWorldChatContents.Count != 0)
                {
                    mWorldChatContents.Clear();
                }
                
				if (mKuaFuChatContents.Count != 0)
                {
                    mKuaFuChatContents.Clear();
                }
                
				if (mGuildChatContents.Count != 0)
                {
                    mGuildChatContents.Clear();
                }
                
				if (mZongHeChatContents.Count != 0)
                {
                    mZongHeChatContents.Clear();
                }
                
				if (mTeamChatContents.Count != 0)
                {
                    mTeamChatContents.Clear();
                }
			
				if (mRegionChatContents.Count != 0)
				{
					mRegionChatContents.Clear();
				}
            }
		}


		/// <summary>
		/// 持久性logic成员.数据只来自于Systeminit时候加载!!!!!!!!!!  切场景 关闭等等所有ui操作都不允许改变！！！  用法是不断接收消息!!!
		/// </summary>
		public class PersistenLogicMember
		{            
            /// <summary>
            /// Lives from Init for the module's lifetime: every accepted record is appended here,
            /// and nothing in this class trims it. mNotReadYuYinMsg maps a sound id to its read
            /// flag.
            /// </summary>
            public List<ChatContentProp> mAllChatInfoList = new List<ChatContentProp>();
			public Dictionary<string,bool> mNotReadYuYinMsg = new Dictionary<string, bool>();
            public PersistenLogicMember()
            {
            }
		}
	}
}
