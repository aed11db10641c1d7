/*
 * Runs the main player panel: it shows the player's profile and opens gift-code, nickname and
 * game-setting sub-panels that all live inside one 2D UI instance. Init subscribes to three
 * events. Open creates the UI, finds child nodes by slash-separated paths, wires click and slider
 * handlers, and fills the labels through Refresh. Close destroys the UI. mState gates Open, Close
 * and OnEvent, so server replies that arrive while the panel is closed are ignored. Gift-code and
 * nickname requests go out through NetworkManager, and their replies come back as events to
 * OnEvent, which re-enables the confirm buttons the senders disabled.
 */
using NetProto;
using UnityEngine;
using System.Collections.Generic;
using System;

using NetProto;

namespace PridaTec
{
    /// <summary>
    /// Holds at most one panel instance, in mUI2DBase. Every click and slider handler below
    /// dereferences it or mNonPersistenLogicMember, so they only work between Open and Close.
    /// </summary>
    public class MainPlayerSystem
    {
        /// <summary>
        /// 界面UI名字
        /// </summary>
        private string mUIName = "ZhuWanJiaMianBan";

        /// <summary>
        /// Init sets this to init, Open to open, Close to close and UnInit to unInit. Open returns
        /// early when it is already open, and OnEvent and Close act only in the open state.
        /// </summary>
        private UIModulesState mState;

        private string mRec = "XianShi_5_20/DiBan1/Rec";
        /// <summary>
        /// The tips and tipsRecServer overlays are hidden by their Confirm buttons through
        /// ConfirmOnClick and ServerConfirmOnClick.
        /// </summary>
        private string mTips = "tips";
        private string mTipsConfirm = "tips/DiBan1/Confirm";

        private string mTipsServer = "tipsRecServer";
        private string mTipsServerConfirm = "tipsRecServer/DiBan1/Confirm";
        private int closeTips = 0;

        /// <summary>
        /// OnConfirmLiBao sends a gift code only when the input text is exactly this many
        /// characters. An 11- or 13-character entry gets prompt 101319 and no request.
        /// </summary>
        private const int mGiftKeyLength = 12;
        /// <summary>
        /// Nickname length bound checked in OnConfirmNickName: 15 characters pass and 16 are
        /// rejected. The check uses string Length, so it counts UTF-16 code units.
        /// </summary>
        private const int mMaxNickCount = 15;

        /// <summary>
        /// Cached in Open because OnHiddenRemoteOnOff and OnHiddenRecOnOff read these sliders
        /// directly instead of UIProgressBar.current.
        /// </summary>
        private UISlider mGameSettingHiddenRemoteOnOffSlider = null;
        private UISlider mGameSettingHiddenRecOnOffSlider = null;
        /// <summary>
        /// Assigned in Open before Refresh runs. Refresh and PhotoCameraOnClick rewrite its "Label"
        /// and "Label/Label" children, so it must be set first.
        /// </summary>
        public GameObject mPaiZhaoMoShiButton = null;
        /// <summary>
        /// Root and background node names passed to PlayBornAniFadeIn when the panel first appears.
        /// </summary>
        private string mRootName = "XianShi_5_20";
        private string mBeiJing = "BeiJing";
        /// <summary>
        /// Each path here is looked up under the panel's root GameObject. Open reads .gameObject or
        /// GetComponent straight off each FindChild result, so every path must exist in the prefab.
        /// </summary>
        private string mLiBaoDuiHuanBtn = "XianShi_5_20/DiBan1/LiBaoDuiHuan";
        private string mXiuGaiNiChengBtn = "XianShi_5_20/DiBan1/xiugainicheng";
        private string mHeadIconSprite = "XianShi_5_20/DiBan1/touxiang";
        private string mExchangePlayerModelButton = "XianShi_5_20/DiBan1/genghuanmoxing";
        private string mCloseButton = "XianShi_5_20/Close";
        /// <summary>
        /// Clicking this node closes the whole panel, the same as mCloseButton.
        /// </summary>
        private string mZhuWanJiaMianBanQPZD = "quanpingzhudang";
        private string mBlackList = "XianShi_5_20/DiBan1/BlackList";

        string mQuitUnionButton = "XianShi_5_20/DiBan1/tuichugonghui";
        private string mUserInfo = "XianShi_5_20/DiBan1/userInfo";
        private string mUserInfoLabel = "XianShi_5_20/DiBan1/userInfo/Label";
        private string mUserInfoLabelShadow = "XianShi_5_20/DiBan1/userInfo/Label/Label";
        private string mPaiZhaoMoShiButtonStr = "XianShi_5_20/DiBan1/paizhaomoshi";
        private string mChangeToLogin = "XianShi_5_20/DiBan1/fanhuidenglu";
        private string mXiTongSheZhi = "XianShi_5_20/DiBan1/xitongshezhi";

        private string mName = "XianShi_5_20/DiBan1/mingzi";
        private string mAccountId = "XianShi_5_20/DiBan1/zhanghao";
        private string mGongHui = "XianShi_5_20/DiBan1/gonghui";
        private string mYingXiongDengJi = "XianShi_5_20/DiBan1/yingxiongdengji";
        private string mGongLueZuDengJi = "XianShi_5_20/DiBan1/gongluezudengji";
        private string mGongLueZuJingYan = "XianShi_5_20/DiBan1/gongluezujingyan";

        /// <summary>
        /// Points at the Label inside the gift-code input. OnCloseLiBao reaches the UIInput through
        /// this label's parent to clear it.
        /// </summary>
        private string mLiBaoInput = "LiBaoDuiHuanMianBan/XianShi/LiBaoInput/Label";
        private string mConfirmLiBao = "LiBaoDuiHuanMianBan/XianShi/queDing";
        private string mCloseLiBao = "LiBaoDuiHuanMianBan/XianShi/guanBiAnNiu";
        private string mLiBaoQPZD = "LiBaoDuiHuanMianBan/XianShi/quanpingzhudang";
        private string mLiBaoRoot = "LiBaoDuiHuanMianBan/XianShi";
        private string mLiBiao = "LiBaoDuiHuanMianBan";

        /// <summary>
        /// As with the gift-code input, this is the Label under the input, and OnCloseNickName
        /// clears the UIInput on its parent.
        /// </summary>
        private string mNickNameInput = "ChangeNickName/DiBan1/NickNameInput/Label";
        private string mNickNameConfirm = "ChangeNickName/DiBan1/Confirm";
        private string mNickNameClose = "ChangeNickName/DiBan1/Close";
        private string mNickNameQPZD = "ChangeNickName/quanpingzhudang";
        private string mNickNameRandom = "ChangeNickName/DiBan1/RandomName";
        private string mNickNameRoot = "ChangeNickName";
        private string mNickNameXianShi = "ChangeNickName/DiBan1";
        /// <summary>
        /// Same path as mNickNameRoot. XiuGaiNiChengOnClick uses this field to show the sub-panel,
        /// while OnCloseNickName and the EN_NICKNAME_RET branch use mNickNameRoot to hide it.
        /// </summary>
        private string mNickName = "ChangeNickName";

        /// <summary>
        /// Game-setting sub-panel. GameSetting activates it and loads current values into the
        /// controls, and OnCloseGameSetting hides it and stores the sound settings.
        /// </summary>
        private string mGameSetting = "GameSetting";
        private string mGameSettingXianShi = "GameSetting/DiBan1";
        private string mGameSettingConfirm = "GameSetting/DiBan1/Confirm";
        private string mGameSettingClose = "GameSetting/DiBan1/Close";

        private string mGameSettingMusicOnOff = "GameSetting/DiBan1/MusicOnOff";
        private string mGameSettingSoundEffectOnOff = "GameSetting/DiBan1/SoundEffectOnOff";
        private string mGameSettingVolumeSlider = "GameSetting/DiBan1/VolumeSlider";
        /// <summary>
        /// Each quality toggle path ends in WeiXuanZhong under a parent named Gao, Zhong or Di.
        /// HuaZhiOnClick chooses the quality from that parent's name, so renaming a parent node
        /// stops its toggle from doing anything.
        /// </summary>
        private string mGameSettingHuaZhi_High = "GameSetting/DiBan1/HuaZhi/Gao/WeiXuanZhong";
        private string mGameSettingHuaZhi_Zhong = "GameSetting/DiBan1/HuaZhi/Zhong/WeiXuanZhong";
        private string mGameSettingHuaZhi_Low = "GameSetting/DiBan1/HuaZhi/Di/WeiXuanZhong";
        private string mGameSettingHiddenRemoteOnOff = "GameSetting/DiBan1/HiddenRemoteOnOff";
        private string mGameSettingHiddenRecOnOff = "GameSetting/DiBan1/HiddenRecOnOff";
        private string mShadowOnOff = "GameSetting/DiBan1/ShadowOnOff";
        private string mPostEffect = "GameSetting/DiBan1/PostEffect";

        /// <summary>
        /// Records the UI objects that PhotoCamera(true) switched off, so that PhotoCamera(false)
        /// turns back on exactly those and leaves alone any that were already inactive.
        /// </summary>
        private List<GameObject> mHidenUIs = new List<GameObject>();

        /// <summary>
        /// Setup阶段临时对象
        /// </summary>
        private NonPersistenLogicMember mNonPersistenLogicMember;
        /// <summary>
        /// Created fresh in each Open and set to null in Close, so the cached labels belong to the
        /// current UI instance only.
        /// </summary>
        private class NonPersistenLogicMember
        {
            public UILabel mLiBaoInputLabel;
            public UILabel mNickNameInputLabel;
        }
        /// <summary>
        /// Parameter key under which EN_GIFT_PACK_RET carries the integer result code.
        /// </summary>
        public static string mGiftRetFlag = "GiftRet";
        /// <summary>
        /// Indexed by the gift result code: codes 0 to 3 each select one message. The strings are
        /// looked up once, when the static fields are initialized, not on every result.
        /// </summary>
        private static string[] mGiftRetStr = {
            StrTable.getStr(101308,"Code.txt"),
            StrTable.getStr(101309,"Code.txt"),
            StrTable.getStr(101310,"Code.txt"),
            StrTable.getStr(101311,"Code.txt"),
        };

        /// <summary>
        /// Created by Open and destroyed and set to null by Close. Handlers fired on a closed panel
        /// would find it null.
        /// </summary>
        private UI2DBase mUI2DBase;
        /// <summary>
        /// Created in Init and set to null in UnInit. UnInit dereferences it, so it must not run
        /// before Init.
        /// </summary>
        private EventReceiver mEventReceiver;
        /// <summary>
        /// Static copy of SoundManager.MuteSoundEffect, updated each time the sound-effect slider
        /// changes.
        /// </summary>
        static public bool mCloseAreaUIUpdate = false;
        /// <summary>
        /// Instance fields rather than UI state, so the shadow and post-effect choices survive
        /// Close and Open. GameSetting uses them to restore the slider positions, and both start as
        /// on.
        /// </summary>
        private bool mOnShadowOnOff=true;
        private bool mOnPostEffectOnOff=true;

        /// <summary>
        /// Subscribes OnEvent to union-quit, gift-pack-result and nickname-result events and marks
        /// the module initialized. It does not create any UI.
        /// </summary>
        public void Init()
        {
            mEventReceiver = new EventReceiver(OnEvent);
            mEventReceiver.RegisterEvent(EEventName.EN_UNION_QUIT);
            mEventReceiver.RegisterEvent(EEventName.EN_GIFT_PACK_RET);
            mEventReceiver.RegisterEvent(EEventName.EN_NICKNAME_RET);
            mState = UIModulesState.init;
        }
        /// <summary>
        /// Unsubscribes the same three event names that Init registered.
        /// </summary>
        public void UnInit()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_UNION_QUIT);
            mEventReceiver.UnregisterEvent(EEventName.EN_GIFT_PACK_RET);
            mEventReceiver.UnregisterEvent(EEventName.EN_NICKNAME_RET);
            mEventReceiver = null;

            mState = UIModulesState.unInit;
        }
        /// <summary>
        /// Builds the panel. The order is: create the UI, wire the handlers, cache the labels,
        /// Refresh, Show, and only then set the open state. After that come the visibility tweaks
        /// that depend on SDK or account flags, and finally the fade-in.
        /// </summary>
        public void Open()
        {
            if (UIModulesState.open == mState)
                return;

            // A new holder is created on each open because Close drops the previous one.
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            // Create UI
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);


            // Some nodes are wired in pairs: the close button and full-screen node both go to
            // CloseButtonOnClick, and the setting Close and Confirm both go to OnCloseGameSetting.
            // The gift-code and nickname sub-panels likewise have two nodes each leading to their
            // close handler.
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mCloseButton).gameObject).onClick += CloseButtonOnClick;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mTipsConfirm).gameObject).onClick += ConfirmOnClick;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mTipsServerConfirm).gameObject).onClick += ServerConfirmOnClick;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mZhuWanJiaMianBanQPZD).gameObject).onClick += CloseButtonOnClick;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mExchangePlayerModelButton).gameObject).onClick += ExchangePlayerModelButtonOnClick;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mQuitUnionButton).gameObject).onClick += QuitUnionOnClick;

            mPaiZhaoMoShiButton = mUI2DBase.GameObject.transform.FindChild(mPaiZhaoMoShiButtonStr).gameObject;
            UIEventListener.Get(mPaiZhaoMoShiButton).onClick += PhotoCameraOnClick;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mChangeToLogin).gameObject).onClick += ChangeToLogin;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mXiTongSheZhi).gameObject).onClick += GameSetting;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mGameSettingClose).gameObject).onClick += OnCloseGameSetting;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mGameSettingConfirm).gameObject).onClick += OnCloseGameSetting;
            // Slider switches use the NGUI EventDelegate onChange list. Their handlers read
            // UIProgressBar.current to find the value of the slider that fired.
            EventDelegate.Add(mUI2DBase.GameObject.transform.FindChild(mGameSettingMusicOnOff).GetComponent<UISlider>().onChange, OnMusicOnOff);
            EventDelegate.Add(mUI2DBase.GameObject.transform.FindChild(mGameSettingSoundEffectOnOff).GetComponent<UISlider>().onChange, OnSoundEffectOnOff);
            EventDelegate.Add(mUI2DBase.GameObject.transform.FindChild(mGameSettingVolumeSlider).GetComponent<UISlider>().onChange, OnVolumeChange);
            EventDelegate.Add(mUI2DBase.GameObject.transform.FindChild(mGameSettingHiddenRemoteOnOff).GetComponent<UISlider>().onChange, OnHiddenRemoteOnOff);
            // Cached after the handler is added. OnHiddenRemoteOnOff reads this field, and Close
            // removes the handler through the same path.
            mGameSettingHiddenRemoteOnOffSlider = mUI2DBase.GameObject.transform.FindChild(mGameSettingHiddenRemoteOnOff).GetComponent<UISlider>();
            EventDelegate.Add(mUI2DBase.GameObject.transform.FindChild(mShadowOnOff).GetComponent<UISlider>().onChange, OnShadowOnOff);
            EventDelegate.Add(mUI2DBase.GameObject.transform.FindChild(mPostEffect).GetComponent<UISlider>().onChange, OnPostEffectOnOff);
            mGameSettingHiddenRecOnOffSlider = mUI2DBase.GameObject.transform.FindChild(mGameSettingHiddenRecOnOff).GetComponent<UISlider>();
            EventDelegate.Add(mGameSettingHiddenRecOnOffSlider.onChange, OnHiddenRecOnOff);
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mBlackList).gameObject).onClick += BlackListOnClick;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mCloseLiBao).gameObject).onClick += OnCloseLiBao;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mLiBaoQPZD).gameObject).onClick += OnCloseLiBao;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mConfirmLiBao).gameObject).onClick += OnConfirmLiBao;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mNickNameClose).gameObject).onClick += OnCloseNickName;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mNickNameQPZD).gameObject).onClick += OnCloseNickName;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mNickNameConfirm).gameObject).onClick += OnConfirmNickName;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mNickNameRandom).gameObject).onClick += OnRandomNickName;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mLiBaoDuiHuanBtn).gameObject).onClick += LiBaoDuiHuanOnClick;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mXiuGaiNiChengBtn).gameObject).onClick += XiuGaiNiChengOnClick;
            // All three quality toggles share one handler, which tells them apart by their
            // parent's name.
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mGameSettingHuaZhi_High).gameObject).onClick += HuaZhiOnClick;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mGameSettingHuaZhi_Zhong).gameObject).onClick += HuaZhiOnClick;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mGameSettingHuaZhi_Low).gameObject).onClick += HuaZhiOnClick;

            // The input labels are cached here so the confirm, random-name and close handlers can
            // read and clear the typed text.
            mNonPersistenLogicMember.mLiBaoInputLabel = mUI2DBase.GameObject.transform.FindChild(mLiBaoInput).GetComponent<UILabel>();
            mNonPersistenLogicMember.mNickNameInputLabel = mUI2DBase.GameObject.transform.FindChild(mNickNameInput).GetComponent<UILabel>();
            Refresh();
            mUI2DBase.Show("");
            mState = UIModulesState.open;

            // When the player's EnableLiBaoMa flag is false, the gift-code button is hidden, so
            // its sub-panel cannot be opened from here.
            if (PlayState.mainPlayer.Attribute.EnableLiBaoMa == false)
            {
                mUI2DBase.GameObject.transform.FindChild(mLiBaoDuiHuanBtn).gameObject.SetActive(false);
            }

            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mUserInfo).gameObject).onClick += OnClickShowUserCenter;
            // The user-center entry is wired on every open, but it is visible only when
            // AndroidSdkConnector.isCanShowUserCenter is true.
            mUI2DBase.GameObject.transform.FindChild(mUserInfo).gameObject.SetActive(AndroidSdkConnector.isCanShowUserCenter);

            // For one specific SDK name, both the label and its shadow copy get string 101312 in
            // place of the prefab text.
            if (AndroidSdkConnector.g_SdkName == "GooglePlay_TW")
            {
                mUI2DBase.GameObject.transform.FindChild(mUserInfoLabel).gameObject.GetComponent<UILabel>().text = StrTable.getStr(101312, "Code.txt");
                mUI2DBase.GameObject.transform.FindChild(mUserInfoLabelShadow).gameObject.GetComponent<UILabel>().text = StrTable.getStr(101312, "Code.txt");
                
            }

            Singleton<TweenAniUtils>.GetSingleton().PlayBornAniFadeIn(mUI2DBase, mRootName, mBeiJing);
        }
        /// <summary>
        /// Handles the three registered events only while the panel is open, and returns true
        /// whether or not it acted.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            if (UIModulesState.open == mState)
            {

                switch (evt.GetName())
                {
                    case EEventName.EN_GIFT_PACK_RET:
                        {
                            // Reads the result code from the event. A code below the table length,
                            // for example 2, posts mGiftRetStr[2] as a short prompt and re-enables
                            // the confirm button that OnConfirmLiBao disabled.
                            int retFlag = Convert.ToInt32(evt.GetParam(mGiftRetFlag));
                            if (retFlag < mGiftRetStr.Length)
                            {
                                Event cevt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);

                                cevt.AddParam("MSG", mGiftRetStr[retFlag]);

                                Singleton<EventManager>.GetSingleton().PostEvent(cevt);
                                // Restoring the confirm button here lets the player submit another
                                // code after each answered request.
                                mUI2DBase.GameObject.transform.FindChild(mConfirmLiBao).gameObject.SetActive(true);
                            }
                        }
                        break;
                    // Shows prompt 101313 and then closes the whole panel.
                    case EEventName.EN_UNION_QUIT:
                        {
                            {
                                Event cevt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);

                                cevt.AddParam("MSG", StrTable.getStr(101313, "Code.txt"));

                                Singleton<EventManager>.GetSingleton().PostEvent(cevt);
                            }
                            Close();

                        }
                        break;
                    case EEventName.EN_NICKNAME_RET:
                        {
                            // On any reply, the nickname confirm button is re-enabled and the name
                            // label is reloaded from the player attributes. The sub-panel is
                            // hidden only when RetCode equals ERROR_SUCCESSED, so after a failure
                            // it stays open for another try.
                            mUI2DBase.GameObject.transform.FindChild(mNickNameConfirm).gameObject.SetActive(true);
                            mUI2DBase.GameObject.transform.FindChild(mName).GetComponent<UILabel>().text = PlayState.mainPlayer.Attribute.mName;
                            if ((int)evt.GetParam("RetCode") == (int)Errors.ERROR_SUCCESSED)
                            {
                                mUI2DBase.GameObject.transform.FindChild(mNickNameRoot).gameObject.SetActive(false);
                            }

                        }
                        break;
                    default:
                        break;
                }
            }
            return true;
        }
        /// <summary>
        /// Tears the panel down only when it is open. It drops the label holder, detaches the
        /// remote-player slider handler, hides and destroys the UI, and then marks the state
        /// closed, so calling it a second time does nothing.
        /// </summary>
        public void Close()
        {
            if (UIModulesState.open == mState)
            {
                mNonPersistenLogicMember = null;
                EventDelegate.Remove(mUI2DBase.GameObject.transform.FindChild(mGameSettingHiddenRemoteOnOff).GetComponent<UISlider>().onChange, OnHiddenRemoteOnOff);
                // 隐藏
                mUI2DBase.Hide();

                // Destroy 2d控件
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;

                mState = UIModulesState.close;
            }
        }
        /// <summary>
        /// Fills the profile from PlayState.mainPlayer: head icon, name, guid and union name. The
        /// level is written twice, for example level 30 appears as "30" and as "Lv.30".
        /// </summary>
        private void Refresh()
        {
            UISprite s = (UISprite)mUI2DBase.GameObject.transform.FindChild(mHeadIconSprite).gameObject.GetComponent<UISprite>();
            PlayerHeadImg head = PlayState.mainPlayer.GetSmallHeadImg();
            CommonUtils.SetIcon(s, head.headImgAltas, head.headImg);

            mUI2DBase.GameObject.transform.FindChild(mName).GetComponent<UILabel>().text = PlayState.mainPlayer.Attribute.mName;
            mUI2DBase.GameObject.transform.FindChild(mAccountId).GetComponent<UILabel>().text = Convert.ToString(PlayState.mainPlayer.Attribute.mGuid);
            mUI2DBase.GameObject.transform.FindChild(mGongHui).GetComponent<UILabel>().text = PlayState.mainPlayer.Attribute.UnionName;
            mUI2DBase.GameObject.transform.FindChild(mYingXiongDengJi).GetComponent<UILabel>().text = PlayState.mainPlayer.Attribute.mLevel.ToString();
            mUI2DBase.GameObject.transform.FindChild(mGongLueZuDengJi).GetComponent<UILabel>().text = "Lv." + PlayState.mainPlayer.Attribute.mLevel.ToString();
            // The photo button shows string 101314 only when the current camera controller is a
            // CameraSmoothTrackCtrl with mPhotoCamera set. Any other controller, or a set flag
            // that is off, shows 101315.
            var curController = Singleton<CameraManager>.GetSingleton().CurController as CameraSmoothTrackCtrl;
            if (curController != null)
            {
                if (curController.mPhotoCamera)
                {
                    mPaiZhaoMoShiButton.transform.FindChild("Label").GetComponent<UILabel>().text = StrTable.getStr(101314,"Code.txt");
                    mPaiZhaoMoShiButton.transform.FindChild("Label/Label").GetComponent<UILabel>().text = StrTable.getStr(101314, "Code.txt");
                }
                else
                {
                    mPaiZhaoMoShiButton.transform.FindChild("Label").GetComponent<UILabel>().text = StrTable.getStr(101315, "Code.txt");
                    mPaiZhaoMoShiButton.transform.FindChild("Label/Label").GetComponent<UILabel>().text = StrTable.getStr(101315, "Code.txt");
                }
            }
            else
            {
                mPaiZhaoMoShiButton.transform.FindChild("Label").GetComponent<UILabel>().text = StrTable.getStr(101315, "Code.txt");
                mPaiZhaoMoShiButton.transform.FindChild("Label/Label").GetComponent<UILabel>().text = StrTable.getStr(101315, "Code.txt");
            }


        }

        /// <summary>
        /// Posts an event to open the player container UI. This panel stays open.
        /// </summary>
        void ExchangePlayerModelButtonOnClick(GameObject obj)
        {
            Event ev = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_PLAYERCONTAINER_UI);
            Singleton<EventManager>.GetSingleton().PostEvent(ev);
        }
        void ConfirmOnClick(GameObject go)
        {
            mUI2DBase.GameObject.transform.FindChild(mTips).gameObject.SetActive(false);

        }
        void ServerConfirmOnClick(GameObject go)
        {
            mUI2DBase.GameObject.transform.FindChild(mTipsServer).gameObject.SetActive(false);

        }
        /// <summary>
        /// Resets closeTips and then closes the panel through the same path as the union-quit
        /// event.
        /// </summary>
        void CloseButtonOnClick(GameObject obj)
        {
            closeTips = 0;
            Close();
        }
        void BlackListOnClick(GameObject go)
        {
            Event ev = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_TOOGLE_BLACK_LIST_UI);
            Singleton<EventManager>.GetSingleton().PostEvent(ev);
        }
        /// <summary>
        /// Activates the gift-code sub-panel if it is inactive, then plays the fade-in on its
        /// XianShi root.
        /// </summary>
        void LiBaoDuiHuanOnClick(GameObject go)
        {
            GameObject g = mUI2DBase.GameObject.transform.FindChild(mLiBiao).gameObject;
            if (g != null)
            {
                if (g.activeSelf == false)
                {
                    g.SetActive(true);
                }
            }

            Singleton<TweenAniUtils>.GetSingleton().PlayBornAniFadeIn(mUI2DBase, mLiBaoRoot, mBeiJing);
        }
        /// <summary>
        /// Activates the nickname sub-panel and fades in its DiBan1 node.
        /// </summary>
        void XiuGaiNiChengOnClick(GameObject go)
        {
            GameObject g = mUI2DBase.GameObject.transform.FindChild(mNickName).gameObject;
            if (g != null)
            {
                if (g.activeSelf == false)
                {
                    g.SetActive(true);
                }
            }
            Singleton<TweenAniUtils>.GetSingleton().PlayBornAniFadeIn(mUI2DBase, mNickNameXianShi, mBeiJing);
        }
        /// <summary>
        /// Switches photo mode. When enabling, it sets the photo camera and hides every active
        /// child of DaTingUI except the node named ZhuWanJiaMianBan, plus ChatButtonAndTipsUI if it
        /// is active. When disabling, it resets the camera and reactivates only the recorded
        /// objects.
        /// </summary>
        public void PhotoCamera(bool enable)
        {
            if (enable)
            {
                mHidenUIs.Clear();
                Singleton<CameraManager>.GetSingleton().SetPhotoCamera();

                if (Singleton<UIManager>.GetSingleton().UIRoot2D != null)
                {
                    Transform hideNode = Singleton<UIManager>.GetSingleton().UIRoot2D.transform.Find("DaTingUI");
                    if (hideNode != null)
                    {
                        //UI  
                        for (int i = 0; i < hideNode.childCount; i++)
                        {
                            // The literal matches mUIName, so this panel stays visible while the
                            // rest of the lobby UI is hidden.
                            if (hideNode.GetChild(i).name != "ZhuWanJiaMianBan" && hideNode.GetChild(i).gameObject.activeSelf)
                            {
                                hideNode.GetChild(i).gameObject.SetActive(false);
                                mHidenUIs.Add(hideNode.GetChild(i).gameObject);
                            }
                        }
                    }

                    hideNode = Singleton<UIManager>.GetSingleton().UIRoot2D.transform.Find("ChatButtonAndTipsUI");
                    if (hideNode != null && hideNode.gameObject.activeSelf)
                    {
                        hideNode.gameObject.SetActive(false);
                        mHidenUIs.Add(hideNode.gameObject);
                    }
                }
            }
            else
            {
                Singleton<CameraManager>.GetSingleton().ResetCameraSetup();

                for (int i = 0; i < mHidenUIs.Count; i++)
                {
                    // Skips entries that Unity reports as null, which covers objects destroyed
                    // while photo mode was on.
                    if (mHidenUIs[i] != null)
                    {
                        mHidenUIs[i].SetActive(true);
                    }
                }
                mHidenUIs.Clear();
            }
        }
        /// <summary>
        /// Photo mode can only be toggled in a main-city region while the camera controller is a
        /// CameraSmoothTrackCtrl. In that case it flips mPhotoCamera, rewrites both button labels
        /// and calls PhotoCamera with the new flag. Otherwise it only shows prompt 101316.
        /// </summary>
        void PhotoCameraOnClick(GameObject go)
        {
            PublicEnum.ERegionType regionType = Region.getRegionType(PlayState.regionResId);
            var curController = Singleton<CameraManager>.GetSingleton().CurController as CameraSmoothTrackCtrl;
            if (regionType == PublicEnum.ERegionType.ERT_MainCity && curController != null)
            {
                curController.mPhotoCamera = !curController.mPhotoCamera;
                if (curController.mPhotoCamera)
                {
                    mPaiZhaoMoShiButton.transform.FindChild("Label").GetComponent<UILabel>().text = StrTable.getStr(101314, "Code.txt");
                    mPaiZhaoMoShiButton.transform.FindChild("Label/Label").GetComponent<UILabel>().text = StrTable.getStr(101314, "Code.txt");
                }
                else
                {
                    mPaiZhaoMoShiButton.transform.FindChild("Label").GetComponent<UILabel>().text = StrTable.getStr(101315, "Code.txt");
                    mPaiZhaoMoShiButton.transform.FindChild("Label/Label").GetComponent<UILabel>().text = StrTable.getStr(101315, "Code.txt");
                }
                PhotoCamera(curController.mPhotoCamera);
                
            }
            else
            {
                Event ev = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                ev.AddParam("MSG", StrTable.getStr(101316,"Code.txt"));
                Singleton<EventManager>.GetSingleton().PostEvent(ev);
            }
         }

        /// <summary>
        /// Only posts a prompt: 101317 when mHaveUnion is true, 101318 otherwise. No request is
        /// sent from here.
        /// </summary>
        void QuitUnionOnClick(GameObject go)
        {
            if (PlayState.mainPlayer.Attribute.mHaveUnion)
            {
                Event ev = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                ev.AddParam("MSG", StrTable.getStr(101317,"Code.txt"));
                Singleton<EventManager>.GetSingleton().PostEvent(ev);
            }
            else
            {
                Event ev = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                ev.AddParam("MSG", StrTable.getStr(101318,"Code.txt"));
                Singleton<EventManager>.GetSingleton().PostEvent(ev);
            }
        }

        /// <summary>
        /// Asks the AndroidSdkConnector component on the GameManager object to show the SDK user
        /// center.
        /// </summary>
        void OnClickShowUserCenter(GameObject go)
        {
            //Call sdk api.
            GameManager.GetSingleton().gameObject.GetComponent<AndroidSdkConnector>().ShowUserCenter();
        }

        /// <summary>
        /// Sets isFirstLogin on the activity property manager before asking the game state manager
        /// to enter its default state.
        /// </summary>
        void ChangeToLogin(GameObject go)
        {
            Singleton<ActivityPropertyMgr>.GetSingleton().isFirstLogin = true;
            Singleton<GameStateManager>.GetSingleton().EnterDefaultState();
        }

        /// <summary>
        /// Opens the setting sub-panel, then copies the current settings into the controls. The
        /// on/off sliders use 1 for on and 0 for off, and the music and sound-effect sliders show 1
        /// when not muted.
        /// </summary>
        void GameSetting(GameObject go)
        {
            GameObject g = mUI2DBase.GameObject.transform.FindChild(mGameSetting).gameObject;
            if (g != null)
            {
                if (g.activeSelf == false)
                {
                    g.SetActive(true);
                }
            }
            Singleton<TweenAniUtils>.GetSingleton().PlayBornAniFadeIn(mUI2DBase, mGameSettingXianShi, mBeiJing);
            mUI2DBase.GameObject.transform.FindChild(mGameSettingMusicOnOff).GetComponent<UISlider>().value = Singleton<SoundManager>.GetSingleton().MuteBackgroundMusic ? 0 : 1;
            mUI2DBase.GameObject.transform.FindChild(mGameSettingSoundEffectOnOff).GetComponent<UISlider>().value = Singleton<SoundManager>.GetSingleton().MuteSoundEffect ? 0 : 1;
            mUI2DBase.GameObject.transform.FindChild(mGameSettingVolumeSlider).GetComponent<UISlider>().value = Singleton<SoundManager>.GetSingleton().GetUserSettingVolume();
            // HuaZhi 1, 2 and 3 map to Di, Zhong and Gao. For example, HuaZhi 2 sets startsActive
            // only on the Zhong toggle.
            mUI2DBase.GameObject.transform.FindChild(mGameSettingHuaZhi_Low).GetComponent<UIToggle>().startsActive = (Singleton<UserCfgManager>.GetSingleton().HuaZhi == 1) ? true : false;
            mUI2DBase.GameObject.transform.FindChild(mGameSettingHuaZhi_Zhong).GetComponent<UIToggle>().startsActive = (Singleton<UserCfgManager>.GetSingleton().HuaZhi == 2) ? true : false;
            mUI2DBase.GameObject.transform.FindChild(mGameSettingHuaZhi_High).GetComponent<UIToggle>().startsActive = (Singleton<UserCfgManager>.GetSingleton().HuaZhi == 3) ? true : false;
            mUI2DBase.GameObject.transform.FindChild(mGameSettingHiddenRemoteOnOff).GetComponent<UISlider>().value = Singleton<UserCfgManager>.GetSingleton().HiddenRemote ? 1 : 0;
            mUI2DBase.GameObject.transform.FindChild(mGameSettingHiddenRecOnOff).GetComponent<UISlider>().value = Singleton<UserCfgManager>.GetSingleton().HiddenRec? 1 : 0;
            // Shadow and post effect are restored from this object's fields rather than from
            // UserCfgManager.
            mUI2DBase.GameObject.transform.FindChild(mShadowOnOff).GetComponent<UISlider>().value = mOnShadowOnOff ? 1 : 0;
            mUI2DBase.GameObject.transform.FindChild(mPostEffect).GetComponent<UISlider>().value = mOnPostEffectOnOff ? 1 : 0;
        }
        /// <summary>
        /// Hides the setting sub-panel and copies the music mute, sound-effect mute and volume from
        /// SoundManager into UserCfgManager. HiddenRemote, HiddenRec and HuaZhi are already written
        /// by their own handlers as they change.
        /// </summary>
        void OnCloseGameSetting(GameObject go)
        {
            mUI2DBase.GameObject.transform.FindChild(mGameSetting).gameObject.SetActive(false);
            Singleton<UserCfgManager>.GetSingleton().MusicMuted = Singleton<SoundManager>.GetSingleton().MuteBackgroundMusic;
            Singleton<UserCfgManager>.GetSingleton().SoundEffectMuted = Singleton<SoundManager>.GetSingleton().MuteSoundEffect;
            Singleton<UserCfgManager>.GetSingleton().Volume = Singleton<SoundManager>.GetSingleton().GetUserSettingVolume();
        }
        /// <summary>
        /// A slider value above 0 means music plays. Only exactly 0 mutes it.
        /// </summary>
        void OnMusicOnOff()
        {
            Singleton<SoundManager>.GetSingleton().MuteBackgroundMusic = UIProgressBar.current.value > 0 ? false : true;
        }
        /// <summary>
        /// Stores the switch state for the next GameSetting and turns bloom on or off to match.
        /// </summary>
        void OnPostEffectOnOff()
        {
            mOnPostEffectOnOff = UIProgressBar.current.value > 0 ? true : false;
            Singleton<SceneEffectManager>.GetSingleton().EnableBloomEffect(mOnPostEffectOnOff);
        }
        /// <summary>
        /// Shadow on selects quality level 0 and off selects level 1, so this switch changes the
        /// whole Unity quality level, not a single shadow option.
        /// </summary>
        void OnShadowOnOff()
        {
            mOnShadowOnOff = UIProgressBar.current.value > 0 ? true : false;
            QualitySettings.SetQualityLevel(mOnShadowOnOff ? 0 : 1);
        }
        /// <summary>
        /// Mutes sound effects only at slider value 0 and mirrors the result into the static
        /// mCloseAreaUIUpdate.
        /// </summary>
        void OnSoundEffectOnOff()
        {
            Singleton<SoundManager>.GetSingleton().MuteSoundEffect = UIProgressBar.current.value > 0 ? false : true;
            mCloseAreaUIUpdate = Singleton<SoundManager>.GetSingleton().MuteSoundEffect;
        }
        void OnVolumeChange()
        {
            // The slider value is passed to SoundManager unchanged as the user volume. GameSetting
            // later reads it back with GetUserSettingVolume.
            Singleton<SoundManager>.GetSingleton().SetUserSettingVolume(UIProgressBar.current.value);
        }
        void OnHiddenRemoteOnOff()
        {
            // Reads the cached slider: any value above 0 hides remote players at once and also
            // records HiddenRemote in the user config.
            Singleton<UnitManager>.GetSingleton().SetHiddenRemotePlayer((mGameSettingHiddenRemoteOnOffSlider.value > 0 )? true:false);
            Singleton<UserCfgManager>.GetSingleton().HiddenRemote = mGameSettingHiddenRemoteOnOffSlider.value > 0 ? true : false;           
        }
        void OnHiddenRecOnOff()
        {
            // Only records HiddenRec in the user config. Nothing is applied here.
            Singleton<UserCfgManager>.GetSingleton().HiddenRec = mGameSettingHiddenRecOnOffSlider.value > 0 ? true : false;
        }
        /// <summary>
        /// Chooses quality from the clicked toggle's parent name: Gao gives 3 and HIGHT, Zhong
        /// gives 2 and Middle, Di gives 1 and LOW. It stores the number in UserCfgManager.HuaZhi
        /// and applies the quality with the second argument true. Any other parent name changes
        /// nothing.
        /// </summary>
        void HuaZhiOnClick(GameObject obj)
        {
            if (obj.transform.parent.gameObject.name == "Gao")
            {
                Singleton<UserCfgManager>.GetSingleton().HuaZhi = 3;
                Singleton<SystemOptimizationManager>.GetSingleton().SetGameQuality(GameQuality.HIGHT, true);
            }
            else if (obj.transform.parent.gameObject.name == "Zhong")
            {
                Singleton<UserCfgManager>.GetSingleton().HuaZhi = 2;
                Singleton<SystemOptimizationManager>.GetSingleton().SetGameQuality(GameQuality.Middle, true);
            }
            else if (obj.transform.parent.gameObject.name == "Di")
            {
                Singleton<UserCfgManager>.GetSingleton().HuaZhi = 1;
                Singleton<SystemOptimizationManager>.GetSingleton().SetGameQuality(GameQuality.LOW, true);
            }
        }
        void OnConfirmLiBao(GameObject go)
        {
            // Rejects any code whose length is not mGiftKeyLength with prompt 101319, without
            // contacting the server.
            if(mNonPersistenLogicMember.mLiBaoInputLabel.text.Length != mGiftKeyLength)
            {
                Event cevt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);

                cevt.AddParam("MSG", StrTable.getStr(101319, "Code.txt"));

                Singleton<EventManager>.GetSingleton().PostEvent(cevt);
            }
            else
            {
                // Hides the confirm button before sending, so the same code cannot be sent again
                // until EN_GIFT_PACK_RET or OnCloseLiBao re-enables it.
                mUI2DBase.GameObject.transform.FindChild(mConfirmLiBao).gameObject.SetActive(false);
                CMsgRequestGiftPack msg = new CMsgRequestGiftPack();
                msg.key = mNonPersistenLogicMember.mLiBaoInputLabel.text;
                Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsg_RequestGiftPack, msg, ENetSession.ENS_C2S);
            }
        }
        void OnCloseLiBao(GameObject go)
        {
            // Clears the typed code through the UIInput, restores the confirm button and hides the
            // gift-code sub-panel.
            mNonPersistenLogicMember.mLiBaoInputLabel.transform.parent.GetComponent<UIInput>().value = "";
            mUI2DBase.GameObject.transform.FindChild(mConfirmLiBao).gameObject.SetActive(true);
            GameObject g = mUI2DBase.GameObject.transform.FindChild(mLiBiao).gameObject;
            if (g != null)
            {
                if (g.activeSelf == true)
                {
                    g.SetActive(false);
                }
            }
        }
        void OnRandomNickName(GameObject go)
        {
            // Writes a generated name into the input label. The player must still press confirm to
            // send it.
            mNonPersistenLogicMember.mNickNameInputLabel.text = Singleton<CreateRandomNameMgr>.GetSingleton().CreateRandomName();
        }
        void OnConfirmNickName(GameObject go)
        {
            // Checks run in order and the first match wins: same as the current name, empty,
            // longer than 15 characters, contains a filtered word, then not enough currency. For
            // example, a valid 16-character name stops at the length check with prompt 101208, and
            // the currency check is never reached.
            if(mNonPersistenLogicMember.mNickNameInputLabel.text == PlayState.mainPlayer.Attribute.mName)
            {
                Event cevt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);

                cevt.AddParam("MSG", StrTable.getStr(101206,"Code.txt"));

                Singleton<EventManager>.GetSingleton().PostEvent(cevt);
            }
            else if (mNonPersistenLogicMember.mNickNameInputLabel.text.Length == 0)
            {
                Event cevt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);

                cevt.AddParam("MSG",StrTable.getStr(101207,"Code.txt"));

                Singleton<EventManager>.GetSingleton().PostEvent(cevt);
            }
            else if (mNonPersistenLogicMember.mNickNameInputLabel.text.Length > mMaxNickCount)
            {
                Event cevt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);

                cevt.AddParam("MSG", StrTable.getStr(101208,"Code.txt"));

                Singleton<EventManager>.GetSingleton().PostEvent(cevt);
            }
            else if(CommonUtils.ContainsDirtyWord(mNonPersistenLogicMember.mNickNameInputLabel.text))
            {
                Event cevt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);

                cevt.AddParam("MSG", StrTable.getStr(101209,"Code.txt"));

                Singleton<EventManager>.GetSingleton().PostEvent(cevt);
            }
            else if (PlayState.mainPlayer.Attribute.mCurRMB < Singleton<GlobalSetup>.GetSingleton().mMainPlayerChangeNameCostRMB)
            {
                Singleton<MsgBox>.GetSingleton().ShowOneButtonCancle(StrTable.getStr(100026,"Code.txt"),
                    StrTable.getStr(101210,"Code.txt"),
                    "",
                    StrTable.getStr(100361,"Code.txt"),
                    (e) =>
                    {
                        Event vipEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_VIP_UI);
                        vipEvent.AddParam("type", VIPUIType.PAY);
                        Singleton<EventManager>.GetSingleton().PostEvent(vipEvent);
                        Singleton<MsgBox>.GetSingleton().Hide(e);
                    },
                    (e) =>
                    {
                        Singleton<MsgBox>.GetSingleton().Hide(e);
                    },
                    null, 
                    false, 
                    UI2DBase.DepthLevel.Level_5000, 
                    NGUIText.Alignment.Left, 
                    "");
            }
            else
            {
                // Hides the confirm button while the rename request is in flight. The
                // EN_NICKNAME_RET branch of OnEvent shows it again.
                mUI2DBase.GameObject.transform.FindChild(mNickNameConfirm).gameObject.SetActive(false);
                var msg = new CCMsgPlayerName();
                msg.PlayerName = mNonPersistenLogicMember.mNickNameInputLabel.text;
                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgModifyRoleName, msg, ENetSession.ENS_C2S);
            }
        }
        void OnCloseNickName(GameObject go)
        {
            // Clears the typed name, restores the confirm button and hides the nickname sub-panel.
            mNonPersistenLogicMember.mNickNameInputLabel.transform.parent.GetComponent<UIInput>().value = "";
            mUI2DBase.GameObject.transform.FindChild(mNickNameConfirm).gameObject.SetActive(true);
            mUI2DBase.GameObject.transform.FindChild(mNickNameRoot).gameObject.SetActive(false);
        }
    }

}
