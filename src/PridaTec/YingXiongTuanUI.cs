/*
 * Drives a player-profile panel. When opened it builds the panel, asks the server for union info,
 * fills labels from the main player's attributes, mirrors saved graphics, sound and shadow
 * settings into toggles, and lists one selectable head icon per entry in the player's WuJiangData.
 * Init must run first, because Open registers events on the receiver Init creates; Open and Close
 * then pair up, with mState blocking a second Open and any Close while not open. References found
 * during one Open live in a NonPersistenLogicMember that Open replaces and Close drops. Rename,
 * icon change and gift-code requests go to the server, and two event types carry results back into
 * OnEvent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ProtoBuf;
using NetProto;
using ResourceControl;

namespace PridaTec
{
    /// <summary>
    /// Panel module built on BaseUI; mUI2DBase and mState come from the base class, and every child
    /// lookup uses the path strings in the uiname region, relative to the created UI's root.
    /// </summary>
    class YingXiongTuanUI : BaseUI
    {
        /// <summary>
        /// Head-icon list item prefab, loaded again on every Open from mTouXiangUIName and
        /// instantiated once per WuJiangInfo.
        /// </summary>
        GameObject objTouXiangPerfab;
        NonPersistenLogicMember mNonPersistenLogicMember;
        PersistenLogicMember mPersistenLogicMember;
        /// <summary>
        /// Created in Init with OnEvent as its callback; the register methods decide which event
        /// names reach OnEvent.
        /// </summary>
        EventReceiver mEventReceiver;

        #region baseui overwrite
        
        /// <summary>
        /// Called at the end of Open and undone in Close, so these two events reach OnEvent only
        /// while the panel is open and the labels they update exist.
        /// </summary>
        void RegistNonPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.UPDATE_YINGXIONGTUAN_INFO);
            mEventReceiver.RegisterEvent(EEventName.EN_DuiHuanMa_RET);
        }

        void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.UPDATE_YINGXIONGTUAN_INFO);
            mEventReceiver.UnregisterEvent(EEventName.EN_DuiHuanMa_RET);
        }

        void RegistPersistenEvent()
        {
        }

        void UnRegistPersistenEvent()
        {
        }

        /// <summary>
        /// Open registers events on mEventReceiver, so this has to run before the first Open.
        /// </summary>
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(OnEvent);
            RegistPersistenEvent();
            mState = UIModulesState.init;
        }

        /// <summary>
        /// Only Close unregisters the non-persistent events, so an open panel should be closed
        /// before this runs.
        /// </summary>
        public override void UnInit()
        {
            UnRegistPersistenEvent();
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }

        public void Open()
        {
            // A repeated Open is a no-op, so buttons and toggles never get a second set of
            // handlers from it.
            if(mState == UIModulesState.open)
            {
                return;
            }
            // A fresh holder per open, because every reference it keeps points into the UI created
            // just below and destroyed in Close.
            mNonPersistenLogicMember = new NonPersistenLogicMember();

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1920, UI2DBase.IntractiveWhitSceneType.Default);
            mUI2DBase.Show("");
            mState = UIModulesState.open;

            //发送消息找服务器要工会信息
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestUnionBrefInfo, null, ENetSession.ENS_C2S);

            //系统设置
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject,mModifyNameBtn).gameObject, 1, new UIEventListener.VoidDelegate[] { ModifyName });
            // Each button is bound through UIButtonDelayMgr with argument 1 and a single handler.
            // The union info request above has a null body, and the union ID label is only filled
            // when UPDATE_YINGXIONGTUAN_INFO arrives.
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mReturnLogin).gameObject, 1, new UIEventListener.VoidDelegate[] { OnReturnLogin });
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mClose).gameObject, 1, new UIEventListener.VoidDelegate[] { OnClickClose });
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mCloseChangeNickName).gameObject, 1, new UIEventListener.VoidDelegate[] { OnCloseChangeNickName });
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mCloseGeXingHua).gameObject, 1, new UIEventListener.VoidDelegate[] { OnCloseTouXiangPanel });
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mConfirmChangeName).gameObject, 1, new UIEventListener.VoidDelegate[] { OnConfirmChangeName });
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mGeXingHuaBtn).gameObject, 1, new UIEventListener.VoidDelegate[] { OnSetNowTouXiang });
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mDuiHuanMaBtn).gameObject, 1, new UIEventListener.VoidDelegate[] { OnDuiHuan });

            // Clicking the BeiJing backdrop of either sub-panel hides just that sub-panel, while
            // the root BeiJing backdrop closes the whole panel, the same as the Close button.
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mChangeNickName + "/BeiJing").gameObject).onClick += OnCloseChangeNickName;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mGeXingHua + "/BeiJing").gameObject).onClick += OnCloseTouXiangPanel;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild("BeiJing").gameObject).onClick +=OnClickClose;

            // All four quality toggles share HuaZhiOnClick, which tells them apart by GameObject
            // name, so those names must stay "Perfect", "High", "Middle" and "Low", matching the
            // last segment of each path.
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mGameSettingHuaZhi_Perfect).gameObject).onClick += HuaZhiOnClick;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mGameSettingHuaZhi_High).gameObject).onClick += HuaZhiOnClick;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mGameSettingHuaZhi_Zhong).gameObject).onClick += HuaZhiOnClick;

            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mGameSettingHuaZhi_Low).gameObject).onClick += HuaZhiOnClick;
            // Same pattern here: SettingOnClick branches on "Sound", "SoundEffect" and "Shadow",
            // and a click on any other name does nothing.
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mGameSettingSound).gameObject).onClick += SettingOnClick;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mGameSettingSoundEffect).gameObject).onClick += SettingOnClick;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mGameSettingShadow).gameObject).onClick += SettingOnClick;

            // Caches the label under the input, not the UIInput itself; OnConfirmChangeName
            // validates this label's text and OnCloseChangeNickName clears the UIInput on its
            // parent.
            mNonPersistenLogicMember.mNickNameInputLabel = mUI2DBase.GameObject.transform.FindChild(mInputName).GetComponent<UILabel>();

            // A saved HuaZhi of 1 to 4 maps to Low, Middle, High, Perfect; with any other value no
            // quality toggle starts active.
            mUI2DBase.GameObject.transform.FindChild(mGameSettingHuaZhi_Low).GetComponent<UIToggle>().startsActive = (1 == Singleton<UserCfgManager>.GetSingleton().HuaZhi);
            mUI2DBase.GameObject.transform.FindChild(mGameSettingHuaZhi_Zhong).GetComponent<UIToggle>().startsActive = (2 == Singleton<UserCfgManager>.GetSingleton().HuaZhi);
            mUI2DBase.GameObject.transform.FindChild(mGameSettingHuaZhi_High).GetComponent<UIToggle>().startsActive = (3 == Singleton<UserCfgManager>.GetSingleton().HuaZhi);
            mUI2DBase.GameObject.transform.FindChild(mGameSettingHuaZhi_Perfect).GetComponent<UIToggle>().startsActive = (4 == Singleton<UserCfgManager>.GetSingleton().HuaZhi);

            // The sound toggles show the opposite of the muted flags, so on means audible; the
            // shadow toggle shows ShadowOpen directly.
            mUI2DBase.GameObject.transform.FindChild(mGameSettingSound).GetComponent<UIToggle>().startsActive = (!Singleton<UserCfgManager>.GetSingleton().MusicMuted);
            mUI2DBase.GameObject.transform.FindChild(mGameSettingSoundEffect).GetComponent<UIToggle>().startsActive = (!Singleton<UserCfgManager>.GetSingleton().SoundEffectMuted);
            mUI2DBase.GameObject.transform.FindChild(mGameSettingShadow).GetComponent<UIToggle>().startsActive = Singleton<UserCfgManager>.GetSingleton().ShadowOpen;


            mNonPersistenLogicMember.MainPlayerHeadSprite = mUI2DBase.GameObject.transform.FindChild(mTouXiang).gameObject.GetComponent<UISprite>();
            // The head shows the icon for the player's current mRes_id, the same id
            // TouXiangOnClick compares against before asking to change it.
            PlayerHeadImg playerheadimg = Player.GetHeadImg((uint)PlayState.mainPlayer.Attribute.mRes_id);
            CommonUtils.SetIcon(mNonPersistenLogicMember.MainPlayerHeadSprite,playerheadimg.headImgAltas,playerheadimg.headImg);
            mUI2DBase.GameObject.transform.FindChild(mDengji).GetComponent<UILabel>().text = PlayState.mainPlayer.Attribute.mLevel.ToString();
            mUI2DBase.GameObject.transform.FindChild(mName).GetComponent<UILabel>().text = PlayState.mainPlayer.Attribute.mName;
            mUI2DBase.GameObject.transform.FindChild(mPlayerID).GetComponent<UILabel>().text = PlayState.mainPlayer.Attribute.mGuid.ToString();
            // An empty union name falls back to string-table entry 101201 from "Code.txt".
            mUI2DBase.GameObject.transform.FindChild(mGongHuiName).GetComponent<UILabel>().text = (PlayState.mainPlayer.Attribute.UnionName == "") ? StrTable.getStr(101201,"Code.txt") : PlayState.mainPlayer.Attribute.UnionName;
            // Shows the same mMainPlayerChangeNameCostRMB that OnConfirmChangeName checks against
            // the player's balances.
            mUI2DBase.GameObject.transform.FindChild(mChangeNickNameSpend).GetComponent<UILabel>().text = Singleton<GlobalSetup>.GetSingleton().mMainPlayerChangeNameCostRMB.ToString();

            // Cached but not written here; OnEvent writes the union ID into it when
            // UPDATE_YINGXIONGTUAN_INFO arrives.
            mNonPersistenLogicMember.mUnionGuidLabel = mUI2DBase.GameObject.transform.FindChild(mGongHuiID).GetComponent<UILabel>();

            mNonPersistenLogicMember.mTouXiangTable = mUI2DBase.GameObject.transform.FindChild(mTableGeXingHua).GetComponent<UITable>();

            // Copies the WuJiangData entries into a local list, and the item loop below walks this
            // copy.
            List<WuJiangInfo> wuJiangList = new List<WuJiangInfo>();

            for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.WuJiangData.Count; i++)
            {
                WuJiangInfo tempwuJiangList = PlayState.mainPlayer.mCompleteMember.WuJiangData[i];
                wuJiangList.Add(tempwuJiangList);
            }
            
            objTouXiangPerfab = ResourceManager.LoadPrefabCareLocal(mTouXiangUIName);

            // If the table path finds nothing, no icons are built and the selection sub-panel
            // stays empty.
            if (mNonPersistenLogicMember.mTouXiangTable != null)
            {
                foreach (WuJiangInfo item in wuJiangList)
                {

                    GameObject gameObj = GameObject.Instantiate(objTouXiangPerfab) as GameObject;
                    // The config for the index supplies the big-head atlas and sprite, used both
                    // here and when the icon is picked.
                    WuJiangPropertyCfg cfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)item.Index);
                    // The item is named with its index as a decimal string, e.g. index 12 gives
                    // "12", which TouXiangOnClick parses back to look up the same config.
                    gameObj.name = item.Index.ToString();
                    CommonUtils.SetIcon(gameObj.transform.GetComponent<UISprite>(), cfg.uBigHeadAtalsName, cfg.uBigHeadSpriteName);
                    UIEventListener.Get(gameObj).onClick += TouXiangOnClick;
                    CommonUtils.AddChild(mNonPersistenLogicMember.mTouXiangTable.gameObject, gameObj);
                }
            }

            // Events are registered last, after mUnionGuidLabel and the other references are
            // cached, so an arriving event finds the labels it writes already in place.
            RefreshVipKuang();
            RefreshLevelAndSlider();
            RegistNonPersistenEvent();
            OpenPost();
        }

        /// <summary>
        /// Shows exactly one of two frames. A sprite name other than "0" from
        /// NewDaTingMainUISystem.VipIconSprName turns on the VIP frame with that sprite and hides
        /// the plain one; "0" does the reverse.
        /// </summary>
        void RefreshVipKuang()
        {
            VipCfg vipCfg = Singleton<VipManager>.GetSingleton().GetVIPCfg(PlayState.mainPlayer.Attribute.mVIPLevel);
            UISprite UISpriteHead = CommonUtils.GetComponent<UISprite>(mUI2DBase, mTouXiangDiKuang);
            UISprite UISpriteHeadVip = CommonUtils.GetComponent<UISprite>(mUI2DBase, mTouXiangVipDiKuang);
            string vipicon = NewDaTingMainUISystem.VipIconSprName();
            if (vipicon != "0")
            {
                UISpriteHeadVip.spriteName = vipicon;
                UISpriteHeadVip.gameObject.SetActive(true);
                UISpriteHead.gameObject.SetActive(false);
            }
            else
            {
                UISpriteHeadVip.gameObject.SetActive(false);
                UISpriteHead.gameObject.SetActive(true);
            }
        }


        /// <summary>
        /// Does nothing unless open. Events are unregistered before the UI is destroyed, so a late
        /// event cannot write into its labels; mUI2DBase and the holder become null, so handlers
        /// that use them must not run after this.
        /// </summary>
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                UnRegistNonPersistenEvent();
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;

                ClosePost("");
            }
        }

        /// <summary>
        /// Handles both non-persistent events and returns false for each. Gift-code results OK,
        /// OutOfDate, KeyUsed and AlreadyGet map to string-table entries 101202 to 101205, any
        /// other result to 100353, and the text is posted as a short prompt.
        /// </summary>
        bool OnEvent(Event evt)
        {
            EEventName name = evt.GetName();
            switch (name)
            {
                case EEventName.UPDATE_YINGXIONGTUAN_INFO:
                    // The union ID is read from the player's attributes when the event arrives,
                    // not from the event's parameters.
                    mNonPersistenLogicMember.mUnionGuidLabel.text = PlayState.mainPlayer.Attribute.mUnionID.ToString();
                    break;
                case EEventName.EN_DuiHuanMa_RET:
                    // The "info" parameter is cast straight to CMsgGiftPackRet, so the sender must
                    // put that type there.
                    NetProto.CMsgGiftPackRet netGetCode = (NetProto.CMsgGiftPackRet)evt.GetParam("info");
                    string tipStr = "";
                    if (netGetCode.ret == GIFT_PACK_RET.GIFT_PACK_RET_OK)
                    {
                        tipStr = StrTable.getStr(101202);
                    }
                    else if (netGetCode.ret == GIFT_PACK_RET.GIFT_PACK_RET_OutOfDate)
                    {              
                        tipStr = StrTable.getStr(101203);
                    }
                    else if (netGetCode.ret == GIFT_PACK_RET.GIFT_PACK_RET_KeyUsed)
                    {
                        tipStr = StrTable.getStr(101204);
                    }
                    else if (netGetCode.ret == GIFT_PACK_RET.GIFT_PACK_RET_AlreadyGet)
                    {
                        tipStr = StrTable.getStr(101205);
                    }
                    else
                    {
                        tipStr = StrTable.getStr(100353);
                    }

                    Event NetOpenMsgNetBox = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);

                    NetOpenMsgNetBox.AddParam("MSG", tipStr);
                    Singleton<EventManager>.GetSingleton().PostEvent(NetOpenMsgNetBox);
                 
                    break;
            }
            return false;
        }

        public override void Update(float deltaTime)
        {
          
        }
        #endregion

        #region 界面逻辑
        void ModifyName(GameObject go)
        {
            // Only shows the rename sub-panel; all checks happen when Confirm is pressed.
            mUI2DBase.GameObject.transform.FindChild(mChangeNickName).gameObject.SetActive(true);
        }

        void OnCloseChangeNickName(GameObject go)
        {
            // Clears the input's value as well as hiding the sub-panel, so reopening it starts
            // empty.
            mNonPersistenLogicMember.mNickNameInputLabel.transform.parent.GetComponent<UIInput>().value = "";
            mUI2DBase.GameObject.transform.FindChild(mChangeNickName).gameObject.SetActive(false);
        }

        void OnClickClose(GameObject go)
        {
            Close();
        }

        void OnReturnLogin(GameObject go)
        {
            // Switches to the default game state; the panel itself is not closed here.
            Singleton<GameStateManager>.GetSingleton().EnterDefaultState();
        }

        /// <summary>
        /// Turns all four toggles off, then turns back on only the clicked one and stores 1 to 4 in
        /// HuaZhi, the mapping Open reads. For example, clicking "High" stores 3 and calls
        /// SetGameQuality with HIGHT. An unknown name leaves all four off and the settings
        /// unchanged.
        /// </summary>
        void HuaZhiOnClick(GameObject go)
        {
            mUI2DBase.GameObject.transform.FindChild(mGameSettingHuaZhi_Low).GetComponent<UIToggle>().value = false;
            mUI2DBase.GameObject.transform.FindChild(mGameSettingHuaZhi_Zhong).GetComponent<UIToggle>().value = false;
            mUI2DBase.GameObject.transform.FindChild(mGameSettingHuaZhi_High).GetComponent<UIToggle>().value = false;
            mUI2DBase.GameObject.transform.FindChild(mGameSettingHuaZhi_Perfect).GetComponent<UIToggle>().value = false;

            if(go.name == "Perfect")
            {
                Singleton<UserCfgManager>.GetSingleton().HuaZhi = 4;
                Singleton<SystemOptimizationManager>.GetSingleton().SetGameQuality(GameQuality.PERFECT, true);
                mUI2DBase.GameObject.transform.FindChild(mGameSettingHuaZhi_Perfect).GetComponent<UIToggle>().value = true;
            }
            else if(go.name == "High")
            {
                Singleton<UserCfgManager>.GetSingleton().HuaZhi = 3;
                Singleton<SystemOptimizationManager>.GetSingleton().SetGameQuality(GameQuality.HIGHT, true);
                mUI2DBase.GameObject.transform.FindChild(mGameSettingHuaZhi_High).GetComponent<UIToggle>().value = true;
            }
            else if(go.name == "Middle")
            {
                Singleton<UserCfgManager>.GetSingleton().HuaZhi = 2;
                Singleton<SystemOptimizationManager>.GetSingleton().SetGameQuality(GameQuality.Middle, true);
                mUI2DBase.GameObject.transform.FindChild(mGameSettingHuaZhi_Zhong).GetComponent<UIToggle>().value = true;
            }
            else if(go.name == "Low")
            {
                Singleton<UserCfgManager>.GetSingleton().HuaZhi = 1;
                Singleton<SystemOptimizationManager>.GetSingleton().SetGameQuality(GameQuality.LOW, true);
                mUI2DBase.GameObject.transform.FindChild(mGameSettingHuaZhi_Low).GetComponent<UIToggle>().value = true;
            }

            // Re-reads ShadowOpen after the quality change and pushes it into the shadow toggle,
            // so the toggle matches whatever the config holds now.
            mUI2DBase.GameObject.transform.FindChild(mGameSettingShadow).GetComponent<UIToggle>().value = Singleton<UserCfgManager>.GetSingleton().ShadowOpen;

        }

        void ToggleChangeArenaSetting()
        {
            UIToggle activeToggle = UIToggle.GetActiveToggle(8);
            if (activeToggle == null)
            {
                return;
            }
            if(!activeToggle.value)
            {
                return;
            }
        }
        /// <summary>
        /// Reads each toggle's value as it stands after the click. The muted flags are its inverse:
        /// a Sound toggle now off sets MusicMuted true and mutes background music. Shadow follows
        /// the toggle directly and is applied through ShadowEnable.
        /// </summary>
        void SettingOnClick(GameObject go)
        {
            if (go.name == "Sound")
            {
                if (!mUI2DBase.GameObject.transform.FindChild(mGameSettingSound).GetComponent<UIToggle>().value)
                {
                    Singleton<UserCfgManager>.GetSingleton().MusicMuted = true;
                }
                else
                {
                    Singleton<UserCfgManager>.GetSingleton().MusicMuted = false;
                }
                Singleton<SoundManager>.GetSingleton().MuteBackgroundMusic = !mUI2DBase.GameObject.transform.FindChild(mGameSettingSound).GetComponent<UIToggle>().value;
            }
            else if (go.name == "SoundEffect")
            {
                if (!mUI2DBase.GameObject.transform.FindChild(mGameSettingSoundEffect).GetComponent<UIToggle>().value)
                {
                    Singleton<UserCfgManager>.GetSingleton().SoundEffectMuted = true;
                }
                else
                {
                    Singleton<UserCfgManager>.GetSingleton().SoundEffectMuted = false;
                }
                Singleton<SoundManager>.GetSingleton().MuteSoundEffect = !mUI2DBase.GameObject.transform.FindChild(mGameSettingSoundEffect).GetComponent<UIToggle>().value;
            }
            else if (go.name == "Shadow")
            {
                if (!mUI2DBase.GameObject.transform.FindChild(mGameSettingShadow).GetComponent<UIToggle>().value)
                {
                    Singleton<UserCfgManager>.GetSingleton().ShadowOpen = false;
                }
                else
                {
                    Singleton<UserCfgManager>.GetSingleton().ShadowOpen = true;
                }
                Singleton<SystemOptimizationManager>.GetSingleton().ShadowEnable(Singleton<UserCfgManager>.GetSingleton().ShadowOpen);
            }

        }

        /// <summary>
        /// 点击确定修改我的信息
        /// </summary>
        /// <param name="go"></param>
        void OnConfirmChangeName(GameObject go)
        {
            // The checks run in this order, and each failure posts a short prompt and stops: same
            // as the current name, empty, longer than 15 UTF-16 code units (16 is rejected), or a
            // dirty word.
            if (mNonPersistenLogicMember.mNickNameInputLabel.text == PlayState.mainPlayer.Attribute.mName)
            {
                Event openNetBox = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                openNetBox.AddParam("MSG", StrTable.getStr(101206));
                Singleton<EventManager>.GetSingleton().PostEvent(openNetBox);
                return;
            }
            if (mNonPersistenLogicMember.mNickNameInputLabel.text.Length == 0)
            {
                Event openNetBox = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                openNetBox.AddParam("MSG", StrTable.getStr(101207));
                Singleton<EventManager>.GetSingleton().PostEvent(openNetBox);
                return;
            }
            if (mNonPersistenLogicMember.mNickNameInputLabel.text.Length > 15)
            {
                Event openNetBox = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                openNetBox.AddParam("MSG", StrTable.getStr(101208));
                Singleton<EventManager>.GetSingleton().PostEvent(openNetBox);
                return;
            }
            if (CommonUtils.ContainsDirtyWord(mNonPersistenLogicMember.mNickNameInputLabel.text))
            {
                Event openNetBox = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                openNetBox.AddParam("MSG", StrTable.getStr(101209));
                Singleton<EventManager>.GetSingleton().PostEvent(openNetBox);
                return;
             }
           
            // If both balances together are below the cost, only a pay prompt appears. Example:
            // cost 100, mCurRMB 30, mCurRealRMB 50 gives 80, so the first button posts
            // EN_OPEN_VIP_UI with PAY and no rename is sent.
            if (PlayState.mainPlayer.Attribute.mCurRMB + PlayState.mainPlayer.Attribute.mCurRealRMB < Singleton<GlobalSetup>.GetSingleton().mMainPlayerChangeNameCostRMB)
            {
                Singleton<MsgBox>.GetSingleton().ShowOneButtonCancle(StrTable.getStr(100026), StrTable.getStr(101210),
                      "", StrTable.getStr(100361),
                      delegate(UI2DBase self)
                      {
                          Event openVipUI_Event = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_VIP_UI);
                          openVipUI_Event.AddParam("type", VIPUIType.PAY);
                          Singleton<EventManager>.GetSingleton().PostEvent(openVipUI_Event);

                          Singleton<MsgBox>.GetSingleton().Hide(self);
                      },
                      delegate (UI2DBase self)
                      {
                          Singleton<MsgBox>.GetSingleton().Hide(self);
                      }, null, false);
                return;
            }

            // When mCurRMB alone is short but GetAllRMB covers the cost and CurUsRDTips is set, a
            // confirm dialog shows the cost and the shortfall, e.g. 100 and 100 - 30 = 70. The
            // last delegate flips CurUsRDTips, and once it is off this branch is skipped and later
            // renames go straight to the send at the end.
            if (PlayState.mainPlayer.Attribute.mCurRMB < Singleton<GlobalSetup>.GetSingleton().mMainPlayerChangeNameCostRMB
                && PlayState.mainPlayer.Attribute.GetAllRMB() >= Singleton<GlobalSetup>.GetSingleton().mMainPlayerChangeNameCostRMB
                && PlayState.mainPlayer.mCompleteMember.CurUsRDTips)
            {
                Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancleAndBaoCunForBuyGoods(StrTable.getStr(100026),
                      (int)Singleton<GlobalSetup>.GetSingleton().mMainPlayerChangeNameCostRMB,
                      (int)Singleton<GlobalSetup>.GetSingleton().mMainPlayerChangeNameCostRMB - PlayState.mainPlayer.Attribute.mCurRMB,
                      StrTable.getStr(100096), StrTable.getStr(100176),
                      delegate (UI2DBase self)
                      {
                          Singleton<MsgBox>.GetSingleton().Hide(self);
                      },
                      delegate (UI2DBase self)
                      {
                          // Hides the rename sub-panel without clearing the input, unlike
                          // OnCloseChangeNickName.
                          mUI2DBase.GameObject.transform.FindChild(mChangeNickName).gameObject.SetActive(false);

                          NetProto.CCMsgPlayerName confirmPlayerName = new NetProto.CCMsgPlayerName();
                          confirmPlayerName.PlayerName = mNonPersistenLogicMember.mNickNameInputLabel.text;

                          // Sends the label text as it is when Confirm is pressed, not as it was
                          // when the dialog opened.
                          Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgModifyRoleName, confirmPlayerName, ENetSession.ENS_C2S);
                          Singleton<MsgBox>.GetSingleton().Hide(self);
                      },
                      delegate (UI2DBase self)
                      {
                          Singleton<MsgBox>.GetSingleton().Hide(self);
                      },
                      delegate (UI2DBase self)
                      {
                          PlayState.mainPlayer.mCompleteMember.CurUsRDTips = !PlayState.mainPlayer.mCompleteMember.CurUsRDTips;
                      }, true, null, true, UI2DBase.DepthLevel.Level_5000);
                return;
            }

            // Reached whenever neither prompt branch returns, for instance when mCurRMB alone
            // covers the cost. The name is sent without confirmation, and the name label on the
            // panel is not changed here; OnModifyNameOfPanle does that.
            mUI2DBase.GameObject.transform.FindChild(mChangeNickName).gameObject.SetActive(false);
            
            NetProto.CCMsgPlayerName msgPlayerName = new NetProto.CCMsgPlayerName();
            msgPlayerName.PlayerName = mNonPersistenLogicMember.mNickNameInputLabel.text;

            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgModifyRoleName, msgPlayerName, ENetSession.ENS_C2S);
                
        }

        void OnSetNowTouXiang(GameObject go)
        {
            // Only shows the selection sub-panel; its items were built during Open.
            mUI2DBase.GameObject.transform.FindChild(mGeXingHua).gameObject.SetActive(true);
        }

        void OnDuiHuan(GameObject go)
        {
            // The code is read from a label's text. An empty string sends nothing, and the result
            // arrives later as EN_DuiHuanMa_RET in OnEvent.
            string keyStr = mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mDuiHuanMaValue).text;
            if (keyStr != "")
            {
                NetProto.CMsgRequestGiftPack msgRequestGiftPack = new CMsgRequestGiftPack();
                msgRequestGiftPack.key = keyStr;
                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsg_RequestGiftPack, msgRequestGiftPack, ENetSession.ENS_C2S);
            }
        }

        void OnCloseTouXiangPanel(GameObject go)
        {
            mUI2DBase.GameObject.transform.FindChild(mGeXingHua).gameObject.SetActive(false);
        }

        /// <summary>
        /// Public so other code can refresh the name label; it goes through mUI2DBase, which is
        /// null outside the open state.
        /// </summary>
        public void OnModifyNameOfPanle()
        {
            mUI2DBase.GameObject.transform.FindChild(mName).GetComponent<UILabel>().text = PlayState.mainPlayer.Attribute.mName;
        }

        void OnOpenHunSiPanle(GameObject go)
        {
            Close();
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BuZhenUI>().Open(NetProto.eFormationType.FORMATION_TYPE_NORMAL,-1, null);
        }

        void TouXiangOnClick(GameObject go)
        {
            // Reverses the naming done in Open: Int32.Parse on the item name gives the index, and
            // a non-numeric name throws a FormatException.
            Int32 wujiangTouXiangIndex = Int32.Parse(go.name);
            WuJiangPropertyCfg cfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)wujiangTouXiangIndex);
            CommonUtils.SetIcon(mNonPersistenLogicMember.MainPlayerHeadSprite, cfg.uBigHeadAtalsName, cfg.uBigHeadSpriteName);
            mUI2DBase.GameObject.transform.FindChild(mGeXingHua).gameObject.SetActive(false);
            // The head sprite has already changed locally. Only a different index sends
            // NET_CCMsgRequestReplaceResID and closes the panel; picking the current icon just
            // hides the selection sub-panel.
            if (wujiangTouXiangIndex != PlayState.mainPlayer.Attribute.mRes_id)
            {
                NetProto.CCMsgWuJiangIndex msgWuJiangResId = new NetProto.CCMsgWuJiangIndex();
                msgWuJiangResId.WuJiangIndex = wujiangTouXiangIndex;

                Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestReplaceResID, msgWuJiangResId, ENetSession.ENS_C2S);
                Close();

            }
        }

        /// <summary>
        /// Fills the bar with current exp over the level's mExperience. Example: 250 of 1000 gives
        /// 0.25 and the label "250 / 1000".
        /// </summary>
        void RefreshLevelAndSlider()
        {
            uint curkLevel = PlayState.mainPlayer.Attribute.mLevel;

            RoleLevelUpgradeCfg leveltempfg = Singleton<RoleLevelUpgradeCfgMgr>.GetSingleton().mRoleLevelUpgradeCfg[curkLevel];

            int curkExperience = PlayState.mainPlayer.Attribute.mCurExp;

            CommonUtils.GetComponent<UISlider>(mUI2DBase, mJingYanTiao).value = (((float)curkExperience) / ((float)leveltempfg.mExperience));
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mJingYan).text = curkExperience + " / " + leveltempfg.mExperience;
        }
       
        
        
        #endregion

        #region uiname
        /// <summary>
        /// UI name passed to Create2DUI; the paths below are relative to the root it creates.
        /// </summary>
        string mUIName = "YingXiongTuan";

        string mClose = "Close";
        string mTouXiang = "DiBan/TouXiang";
        string mTouXiangDiKuang = "DiBan/TouXiang/DiKuang";
        string mTouXiangVipDiKuang = "DiBan/TouXiang/VipDiKuang";
        string mDengji = "DiBan/Dengji/Label";
        string mName = "DiBan/Name";
        string mGongHuiName = "DiBan/GongHuiName";
        string mGongHuiID = "DiBan/GongHuiID";
        string mPlayerID = "DiBan/PlayerID";
        string mReturnLogin = "DiBan/FanHuiDengLu";

        string mModifyNameBtn = "DiBan/ModifyNameBtn";
        string mGeXingHuaBtn = "DiBan/GeXingHua";

        /// <summary>
        /// The last segment of each path is the name HuaZhiOnClick compares; "Middle" belongs to
        /// mGameSettingHuaZhi_Zhong.
        /// </summary>
        string mGameSettingHuaZhi_Perfect = "graphics/Perfect";
        string mGameSettingHuaZhi_High = "graphics/High";
        string mGameSettingHuaZhi_Zhong = "graphics/Middle";
        string mGameSettingHuaZhi_Low = "graphics/Low";

        /// <summary>
        /// Likewise, SettingOnClick compares the last segments "Sound", "SoundEffect" and "Shadow".
        /// </summary>
        string mGameSettingSound = "Setting/Sound";
        string mGameSettingSoundEffect = "Setting/SoundEffect";

        string mGameSettingShadow = "Setting/Shadow";

        string mJingYanTiao = "JingYanTiao";
        string mJingYan = "JingYanTiao/Value";

        string mChangeNickName = "ChangeNickName";
        string mChangeNickNameSpend = "ChangeNickName/DiBan/ZuanShi";
        string mCloseChangeNickName = "ChangeNickName/DiBan/Close";
        string mConfirmChangeName = "ChangeNickName/DiBan/Confirm";
        /// <summary>
        /// Points at the input's label; its parent holds the UIInput that OnCloseChangeNickName
        /// clears.
        /// </summary>
        string mInputName = "ChangeNickName/DiBan/NickNameInput/Label";
        string mGeXingHua = "GeXingHua";
        string mCloseGeXingHua = "GeXingHua/DiBan/Close";
        string mTableGeXingHua = "GeXingHua/DiBan/Scroll View/Table";
        /// <summary>
        /// Prefab name passed to ResourceManager.LoadPrefabCareLocal for the head items.
        /// </summary>
        string mTouXiangUIName = "TouXiangListItem";

        string mDuiHuanMaValue = "DuiHuanMa/Label/Name";
        string mDuiHuanMaBtn = "DuiHuanMa/QueDing";

        Dictionary<UInt32, WuJiangPropertyCfg> DictTouXiang = new Dictionary<UInt32, WuJiangPropertyCfg>();
        List<AnyItemUI> listTouXiangItems = new List<AnyItemUI>();
        #endregion

        #region  建议不使用的变量
        /// <summary>
        /// Holds the component references found in one Open; Open builds a new one, and Close calls
        /// Destory and drops it.
        /// </summary>
        private class NonPersistenLogicMember
        {
            public UILabel mNickNameInputLabel;
            public UITable mTouXiangTable;
            public UISprite MainPlayerHeadSprite;
            public UILabel mUnionGuidLabel;
            public void Destory()
            {
            }
        }

        private class PersistenLogicMember
        {
       
        }
        #endregion
       
    }
}
