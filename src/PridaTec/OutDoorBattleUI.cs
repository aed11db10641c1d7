using UnityEngine;
using System;
using System.Collections.Generic;
using NetProto;

namespace PridaTec
{
    /// <summary>
    /// State lives in two places: fields on this object, such as the countdowns, mHaveBoos and the
    /// task rows, stay across sessions, while everything built by Open lives in
    /// mNonPersistenLogicMember and is discarded by Close.
    /// </summary>
    public class OutDoorBattleUI : BaseUI
    {
        /// <summary>
        /// Countdown filled by ShiJian as a total and its hour, minute and second split; Update
        /// ticks it down once per second while mHaveBoos is false and writes it to mBoosTimeLabel.
        /// </summary>
        public int mRestHour;
        public int mRestMinute;
        public int mRestSecond;
        public int mRestTotalSecond;
        /// <summary>
        /// Second countdown, filled by XiaoShiShiJian and ticked by Update only while mHaveBoos is
        /// true, written to mBoosXiaoShiTimeLabel.
        /// </summary>
        public int mRestHour1;
        public int mRestMinute1;
        public int mRestSecond1;
        public int mRestTotalSecond1;
        /// <summary>
        /// Unscaled-time accumulator shared by both countdowns; the two tick branches in Update are
        /// exclusive on mHaveBoos, so only one countdown consumes it in a frame.
        /// </summary>
        float mTimeDelta = 0.0f;
        public Unit mLastTaskTarget;
        public static bool isUseChangeWujiang;
        /// <summary>
        /// Prefab name passed to UIManager.Create2DUI in Open; the path strings below are resolved
        /// against the root of that UI.
        /// </summary>
        private string mUIName = "YWBattle";
        private string mPause = "LeftUp/LeftUp/PauseBtn";
        private string mAuto = "LeftUp/LeftUp/SwitchBattleModel";
        private string mCountDown = "LeftUp/LeftUp/CountDown";
        private string mNormalAttack = "RightDown/RightDown/NormalAttack";
        private string mSkillA = "RightDown/RightDown/SkillA";
        private string mSkillB = "RightDown/RightDown/SkillB";
        /// <summary>
        /// Format string filled with the panel index, so panel 0 is found at RightCenter/WuJiang/0.
        /// </summary>
        private string mWuJiangUI = "RightCenter/WuJiang/{0}";
        private string mFeiContainerName = "RightCenter/FeiContainer/FeiContainer";
        private string m321FightName = "321Fight";
        private string mWuJiang = "RightCenter/WuJiang";
        private string mShangHai = "ShangHai/Label";
        private string mWuJiangBackup = "Backup";
        private string mRoomName = "RightUP/RightUP/Name/Label";
        private string mZhaoJiBtn = "RightUP/RightUP/ZhaoJi";
        private string mChangeBtn = "RightUP/RightUP/Change";
        private string mChangeLabel = "RightUP/RightUP/Change/Label";
        private string caijitiao = "CaijiTiao/CaijiTiao";
        private string dikuang = "CaijiTiao/CaijiTiao/dikuang";
        private string caijiJindu = "CaijiTiao/CaijiTiao/dikuang/jindulabel";
        private string TaskFollowUI = "TaskFollow";
        private string TaskFollowTableUI = "TaskFollow/Scroll View/Table";
        private string mQieHuanYingXiong = "RightDown/RightDown/QieHuanYingXiong";
        private string mQieHuanGuaiWu = "RightDown/RightDown/QieHuanGuaiWu";
        private string mBoosTiShi = "BoosTiShi/BoosTiShi";
        private string mBoosName = "BoosTiShi/BoosTiShi/Name";
        private string mBoosTime = "BoosTiShi/BoosTiShi/Time";
        private string mBoosXiaoShi = "BoosXiaoShi";
        private string mBoosXiaoShiTime = "BoosXiaoShi/Time";
        private string mJiNengXiangXiBtn = "JiNengXiangXiBtn/JiNengXiangXiBtn";
        private string mWiff = "Line/Panel/Wiff";
        private string mSkillTips = "Tips";
        /// <summary>
        /// Child whose press state Open copies into the static SelectTargetComponet.mIsRaySelect.
        /// </summary>
        private string mPress = "ExceptFromNGUI";
        private string mAttackRoot = "RightDown/RightDown";
        /// <summary>
        /// Task rows built by the EN_UPDATE_UNIONTASK handler; rebuilt from scratch on each list
        /// update and matched by GameObject name on single-task updates.
        /// </summary>
        private List<UnionTaskFollow> listUnionTaskFollow = new List<UnionTaskFollow>();

        /// <summary>
        /// Holds every object created in Open for one session. Close calls Destory and drops the
        /// holder and the next Open builds a new one, so nothing in it outlives a session.
        /// </summary>
        public class NonPersistenLogicMember
        {

            public WuJiang[] wjs;

            /// <summary>
            /// Set to START or END only by EN_START_CAIJI and EN_END_CAIJI for the player's own
            /// WuJiang; Update shows and fills the progress bar while START and resets it while
            /// END.
            /// </summary>
            public eCaiJiZhuangTai CaiJi;

            /// <summary>
            /// Unscaled seconds since the progress slider was last advanced; the slider takes one
            /// step each time this passes 0.1.
            /// </summary>
            public float time = 0.0f;

            public PauseBtn mPauseBtn;
            public BattleCountDownUI mCountDownUI;

            /// <summary>
            /// Length 1, so Open, BeginBattle and RefreshWuJiang handle only wjs[0]; wjs must have
            /// at least as many entries as this array.
            /// </summary>
            public BattleWuJiangUI[] mBattleWuJiangUI = new BattleWuJiangUI[1];
            public FeiContainerUI mFeiContainerUI;
            public ThreeTwoOneFightUI m321FightUI;
            public GoodHPUI mGoodHPUI;
            public SwitchBattleModelUI mSwitchBattleModelUI;
            public UILabel ShangHai;
            public Transform FeiContainer;
            public Transform WuJiang;
            public Transform Auto;
            public UITable TaskFollowTable;
            /// <summary>
            /// Toggled by ChangeMoshi between 0 and 1 and shown by SetMoshi; starts at 1 to match
            /// the SetMoshi(1) call in Open.
            /// </summary>
            public int Moshi = 1;
            /// <summary>
            /// Guids queued for removal from mCaiJiBtns, filled by destroyOne and by
            /// ReFreshCaiJiBtn's own checks, and drained by ReFreshCaiJiBtn.
            /// </summary>
            public List<int> destoryList = new List<int>();
            /// <summary>
            /// Scene goods currently paired with a pooled widget; each entry's GameName holds the
            /// pool index of its widget so CaiJiBtn can match the clicked one.
            /// </summary>
            public List<CaiJiPos> mCaiJiBtns = new List<CaiJiPos>();
            /// <summary>
            /// The ten widgets UIPool/0 to UIPool/9; a widget counts as free when inactive, which
            /// is the only test ReFreshCaiJiBtn uses to pick one.
            /// </summary>
            public List<GameObject> mCaiJiBtnGameObject = new List<GameObject>();
            /// <summary>
            /// Region object name whose caijitime sets the progress speed; empty means the default
            /// speed. SetCaiJiName leaves it unchanged while CaiJi is START.
            /// </summary>
            public string mCiJiName = "";
            /// <summary>
            /// One flag per task id 0 to 4; the single-task handler sets a flag after posting the
            /// completion prompt so that prompt appears once per session. Index 0 is never read
            /// there.
            /// </summary>
            public List<bool> mRenwuIsOver = new List<bool> { false, false, false, false, false };
            public Region mRegion;
            public GameObject mBoosGameObj;
            public GameObject mBoosXiaoShiGameObj;
            public int mRefreshBoosTime;
            public UILabel mBoosTimeLabel;
            public UILabel mBoosXiaoShiTimeLabel;
            public UISprite Wiff;
            public SkillTipsUI mSkillTipsUI;
            /// <summary>
            /// Unscaled seconds since the last delay-icon refresh; Update subtracts 2 each time it
            /// passes 2, keeping the leftover so the interval does not drift.
            /// </summary>
            public float control;
            /// <summary>
            /// True between the death of wjs[0] and the opening of OutDoorDieUI; Update counts
            /// FuhuoTime down only while it is set.
            /// </summary>
            public bool InFuhuo = false;
            /// <summary>
            /// Delay before OutDoorDieUI opens. Open replaces this default with a value parsed from
            /// the scene config, and Update sets it back to 2 after each use.
            /// </summary>
            public float FuhuoTime = 2.0f;
            public float oldchangetargettime = 0.0f;
            public List<int> oldTargetlist = new List<int>();
            public AttackControlUI mAttackControlUI;
            public ChangeTargetUI mChangeTargetUI;
            /// <summary>
            /// Releases what Open created. Each pooled entry is unlinked from its goods and widget
            /// and given GameName "0" before the list is cleared, and each sub-panel gets its own
            /// Destory call and is nulled; the null checks let this run on a holder with unset
            /// parts. Widgets are not deactivated here, since Close destroys the whole 2D UI right
            /// after.
            /// </summary>
            public void Destory()
            {
                for (int i = 0; i < mCaiJiBtns.Count; i++)
                {
                    if (mCaiJiBtns[i] != null)
                    {
                        mCaiJiBtns[i].goods = null;
                        mCaiJiBtns[i].mGameObject = null;
                        mCaiJiBtns[i].GameName = "0";
                        mCaiJiBtns[i] = null;
                    }
                }
                mCaiJiBtns.Clear();
                if (mPauseBtn != null)
                {
                    mPauseBtn.Destory();
                    mPauseBtn = null;
                }

                if (mSwitchBattleModelUI != null)
                {
                    mSwitchBattleModelUI.Destory();
                    mSwitchBattleModelUI = null;
                }

                if (mCountDownUI != null)
                {
                    mCountDownUI.Destory();
                    mCountDownUI = null;
                }

                if (mSkillTipsUI != null)
                {
                    mSkillTipsUI.Destory();
                    mSkillTipsUI = null;
                }

                for (int i = 0; i < mBattleWuJiangUI.Length; i++)
                {
                    if (mBattleWuJiangUI[i] != null)
                    {
                        mBattleWuJiangUI[i].Destory();
                        mBattleWuJiangUI[i] = null;
                    }
                }
                if (mFeiContainerUI != null)
                {
                    mFeiContainerUI.Destory();
                    mFeiContainerUI = null;
                }

                if (mGoodHPUI != null)
                {
                    mGoodHPUI.Destory();
                    mGoodHPUI = null;
                }

                if (mChangeTargetUI != null)
                {
                    mChangeTargetUI.Destory();
                    mChangeTargetUI = null;
                }

                if (mAttackControlUI != null)
                {
                    mAttackControlUI.Destory();
                    mAttackControlUI = null;
                }

                wjs = null;
            }

            /// <summary>
            /// Per-frame forwarding to the sub-panels, called from the outer Update. The countdown,
            /// FeiContainer, 321 and attack panels are called without null checks, so this must
            /// only run after Open has set them; mGoodHPUI and the battle panels are null-checked.
            /// </summary>
            public void Update(float deltaTime)
            {
                mCountDownUI.Update(true);
                for (int i = 0; i < mBattleWuJiangUI.Length; i++)
                {
                    if (mBattleWuJiangUI[i] != null)
                        mBattleWuJiangUI[i].Update();
                }
                mFeiContainerUI.Update();
                m321FightUI.Update(deltaTime);

                if (mGoodHPUI != null)
                {
                    mGoodHPUI.Update();
                }
                mAttackControlUI.Update();
            }
        }
        /// <summary>
        /// Null outside an open session; members that use it either check mState first or run only
        /// while registered between Open and Close.
        /// </summary>
        public NonPersistenLogicMember mNonPersistenLogicMember = null;

        /// <summary>
        /// Empty holder created by Init and never read.
        /// </summary>
        private class PersistenLogicMember
        {
        }
        private PersistenLogicMember mPersistenLogicMember = null;

        /// <summary>
        /// Created in Init with OnEvent as its callback, so every registered event lands in
        /// OnEvent; UnInit drops it.
        /// </summary>
        private EventReceiver mEventReceiver = null;

        /// <summary>
        /// 隐藏Boss生命条
        /// </summary>
        public void DestroyBossHP()
        {
            // Acts only when a session is open and the boss HP panel exists; otherwise the call
            // does nothing.
            if (mState == UIModulesState.open &&
                mNonPersistenLogicMember != null && mNonPersistenLogicMember.mGoodHPUI != null)
            {
                mNonPersistenLogicMember.mGoodHPUI.mRoot.SetActive(false);
            }
        }

        /// <summary>
        /// 显示Boss生命条
        /// </summary>
        public void RestroyBossHp()
        {
            // Counterpart of DestroyBossHP with the same guards; it reactivates the existing root
            // without rebuilding the panel.
            if (mState == UIModulesState.open &&
                mNonPersistenLogicMember != null && mNonPersistenLogicMember.mGoodHPUI != null)
            {
                mNonPersistenLogicMember.mGoodHPUI.mRoot.SetActive(true);
            }
        }


        /// <summary>
        /// Events handled by OnEvent during a session. Called last in Open and undone first in
        /// Close, so OnEvent never meets a missing holder; the list must stay in step with
        /// UnRegistNonPersistenEvent.
        /// </summary>
        private void RegistNonPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.EN_CAN_FIGHT);
            mEventReceiver.RegisterEvent(EEventName.EN_START_CAIJI);
            mEventReceiver.RegisterEvent(EEventName.EN_END_CAIJI);
          
            mEventReceiver.RegisterEvent(EEventName.EN_WUJIANG_DIED);
            mEventReceiver.RegisterEvent(EEventName.EN_UPDATE_ROOMID);
            mEventReceiver.RegisterEvent(EEventName.EN_UPDATE_UNIONTASK);
            mEventReceiver.RegisterEvent(EEventName.EN_UPDATE_ONE_UNIONTASK);
            mEventReceiver.RegisterEvent(EEventName.EN_PICK_SCENE_POS_CAIJIWU);
            mEventReceiver.RegisterEvent(EEventName.EN_BEKILL_INFO);
            mEventReceiver.RegisterEvent(EEventName.EN_NET_RECONNECT_SUCCESS_SERVER);
         
        }

        /// <summary>
        /// Removes the same ten events RegistNonPersistenEvent adds, in a different order.
        /// </summary>
        private void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_UPDATE_ROOMID);
            mEventReceiver.UnregisterEvent(EEventName.EN_WUJIANG_DIED);
            mEventReceiver.UnregisterEvent(EEventName.EN_CAN_FIGHT);
            mEventReceiver.UnregisterEvent(EEventName.EN_START_CAIJI);
            mEventReceiver.UnregisterEvent(EEventName.EN_END_CAIJI);
            mEventReceiver.UnregisterEvent(EEventName.EN_UPDATE_UNIONTASK);
            mEventReceiver.UnregisterEvent(EEventName.EN_UPDATE_ONE_UNIONTASK);
            mEventReceiver.UnregisterEvent(EEventName.EN_PICK_SCENE_POS_CAIJIWU);
            mEventReceiver.UnregisterEvent(EEventName.EN_BEKILL_INFO);
            mEventReceiver.UnregisterEvent(EEventName.EN_NET_RECONNECT_SUCCESS_SERVER);
        }

        private void RegistPersistenEvent()
        {

        }

        private void UnRegistPersistenEvent()
        {

        }

        /// <summary>
        /// Must run before Open, because it creates mEventReceiver, which RegistNonPersistenEvent
        /// uses. The state becomes init, not open, so the state-guarded members stay inert until
        /// Open.
        /// </summary>
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(OnEvent);
            RegistPersistenEvent();
            mState = UIModulesState.init;
        }

        /// <summary>
        /// Open needs a new Init after this, since event registration goes through the receiver
        /// nulled here.
        /// </summary>
        public override void UnInit()
        {
            UnRegistPersistenEvent();
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }

        public void OpenJindu()
        { 
        }
        /// <summary>
        /// Builds one session. wjs[0] must be the player's own WuJiang, since its head label, fight
        /// requests, distance checks and death handling all use index 0.
        /// </summary>
        public void Open(WuJiang[] wjs, Region region)
        {
            // A second Open while open is ignored, keeping the existing session and its
            // sub-panels.
            if (mState == UIModulesState.open)
            {
                return;
            }

            // 非常驻数据
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            // float.Parse throws on a config value that is not a number, which would stop Open
            // before the 2D UI is created.
            mNonPersistenLogicMember.FuhuoTime = float.Parse(YWChangJingMgr.GetSingleton().xinxi[9]);
            mUI2DBase = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.InValid);
            mNonPersistenLogicMember.wjs = wjs;

            // Names are wrapped in NGUI color markup; the union label is written only for a player
            // in a union and left as it was otherwise.
            mNonPersistenLogicMember.wjs[0]._headHp.HeadName.text = string.Format("[FFFFFFFF]{0}[-]", PlayState.mainPlayer.Attribute.mName);
            if (PlayState.mainPlayer.Attribute.mHaveUnion)
            {
                mNonPersistenLogicMember.wjs[0]._headHp.UnionName.text = string.Format("[02E3FFFF]<{0}>[-]", PlayState.mainPlayer.Attribute.UnionName);
            }

            mNonPersistenLogicMember.mPauseBtn = new PauseBtn(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mPause).gameObject, false);

            mNonPersistenLogicMember.mCountDownUI = new BattleCountDownUI(
                this,
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mCountDown).gameObject,
                BattleCountDownUI.CountDownState.Pause,
                1500,
                false);

            // The starting mode follows the player's AutoBattleEnable flag.
            mNonPersistenLogicMember.mSwitchBattleModelUI = new SwitchBattleModelUI(
                this,
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mAuto).gameObject,
                (SwitchBattleModelUI.BattleModel)(PlayState.mainPlayer.mCompleteMember.AutoBattleEnable ? (int)SwitchBattleModelUI.BattleModel.AutoModel : (int)SwitchBattleModelUI.BattleModel.ManualModel));

            mNonPersistenLogicMember.mSkillTipsUI = new SkillTipsUI(this, CommonUtils.GetGameObject(mUI2DBase, mSkillTips));

            mNonPersistenLogicMember.mChangeTargetUI = new ChangeTargetUI(this, mUI2DBase.FindChild(mAttackRoot).gameObject, mNonPersistenLogicMember.wjs);

            mNonPersistenLogicMember.m321FightUI = new ThreeTwoOneFightUI(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, m321FightName).gameObject);
            // Runs once because the array has length 1: panel 0 is bound to wjs[0], gets slot
            // number 1 from i + 1, and receives the array itself through mParentArray.
            for (int i = 0; i < mNonPersistenLogicMember.mBattleWuJiangUI.Length; i++)
            {
                mNonPersistenLogicMember.mBattleWuJiangUI[i] = new BattleWuJiangUI(this,
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mWuJiangUI, i)).gameObject,
                    mNonPersistenLogicMember.wjs[i],
                    i + 1,
                    false,
                    null,
                    BattleType.BTTYPE_NONE);
                mNonPersistenLogicMember.mBattleWuJiangUI[i].mParentArray = mNonPersistenLogicMember.mBattleWuJiangUI;
            }

          
            
            mNonPersistenLogicMember.mFeiContainerUI = new FeiContainerUI(this,
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mFeiContainerName).gameObject);

            mNonPersistenLogicMember.mGoodHPUI = new GoodHPUI(this, null);
            mNonPersistenLogicMember.ShangHai = mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mShangHai);
            mNonPersistenLogicMember.FeiContainer = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mFeiContainerName);
            mNonPersistenLogicMember.WuJiang = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mWuJiang);
            mNonPersistenLogicMember.Auto = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mAuto);

            // The task list starts hidden; only the EN_UPDATE_UNIONTASK handler turns it on.
            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, TaskFollowUI).gameObject.SetActive(false);
            mNonPersistenLogicMember.TaskFollowTable = mUI2DBase.GetComponent<UITable>(mUI2DBase.GameObject.transform, TaskFollowTableUI);

            // Wires the ten pooled widgets. Their names are the digits 0 to 9, which CaiJiBtn
            // compares with CaiJiPos.GameName; the count 10 must match the pool loops in
            // ReFreshCaiJiBtn.
            for (int i = 0; i < 10; i++)
            {
                mNonPersistenLogicMember.mCaiJiBtnGameObject.Add(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, "UIPool/" + i).gameObject);
                UIEventListener.Get(mNonPersistenLogicMember.mCaiJiBtnGameObject[i]).onClick += CaiJiBtn;
            }

            // The call button is shown and bound only for a player in a union; otherwise it stays
            // hidden and unbound.
            if (PlayState.mainPlayer.Attribute.mHaveUnion)
            {
                CommonUtils.GetTransform(mUI2DBase.GameObject, mZhaoJiBtn).gameObject.SetActive(true);
                UIButtonDelayMgr.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mZhaoJiBtn).gameObject, 4, ZhaoJiHuoBan);
            }
            else
            {
                CommonUtils.GetTransform(mUI2DBase.GameObject, mZhaoJiBtn).gameObject.SetActive(false);
            }

            UIButtonDelayMgr.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mChangeBtn).gameObject, 4, ChangeMoshi);

            UIButtonDelayMgr.GetSingleton().Bind(this, CommonUtils.GetGameObject(mUI2DBase, mJiNengXiangXiBtn), 0, JiNengXiangXiBtnOnClick);

            WuJiangPropertyCfg wjCfg = WuJiangPropertyCfgMgr.GetSingleton().GetPropertyCfgMine(wjs[0].ResId);
            mNonPersistenLogicMember.mRegion = region;
            // Every boss in the region config overwrites the label, so with several bosses the
            // last one listed is shown.
            for (int i = 0; i < mNonPersistenLogicMember.mRegion.mAllRegionMonster.Count; i++)
            {
                MonsterPropertyCfg moncfg = MonsterPropertyCfgMgr.GetSingleton().GetMonsterProperty(mNonPersistenLogicMember.mRegion.mAllRegionMonster[i].mOriName, true);
                if (moncfg.IsBoss)
                {
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, mBoosName).text = moncfg.ShowName;
                }
            }
            // While the ExceptFromNGUI area is held the static SelectTargetComponet.mIsRaySelect
            // is true, and releasing sets it false; any code reading that static sees this state.
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mPress).gameObject).onPress = (GameObject go, bool state) =>
            {
                    SelectTargetComponet.mIsRaySelect = state;
            };
            // The attack panel receives the skill tips panel created above, so mSkillTipsUI must
            // exist before this line.
            mNonPersistenLogicMember.mAttackControlUI = AddComponent<AttackControlUI>(new AttackControlUI(this, mUI2DBase.FindChild(mAttackRoot).FindChild("Hand").gameObject, mNonPersistenLogicMember.wjs, false, mNonPersistenLogicMember.mSkillTipsUI));
            mNonPersistenLogicMember.mBoosTimeLabel = CommonUtils.GetComponent<UILabel>(mUI2DBase, mBoosTime);
            mNonPersistenLogicMember.mBoosXiaoShiTimeLabel = CommonUtils.GetComponent<UILabel>(mUI2DBase, mBoosXiaoShiTime);
            // Syncs the label and icon with Moshi's starting value of 1.
            SetMoshi(1);
            
           YWChangJing yw = null;
          

           yw = YWChangJingMgr.GetSingleton().GetByID(PlayState.CurRoomType);
            // Room ids are left-padded to three digits, so room 7 reads 007 followed by a dot and
            // the scene name; ids with three or more digits stay as they are.
            string roomName = PlayState.CurRoomID.ToString().PadLeft(3, '0') + "." + yw.name;

            SetRoomName(roomName);
            mUI2DBase.Show("");
            NewUIModulesManager.GetSingleton().GetUIModules<ChatButtonAndTipsUI>().Open(UINodeTpye.ZhanChang);
            // Marked open before the boss banners and Wiff are looked up; this works because
            // update and event registration still come after them.
            mState = UIModulesState.open;

            // Both banners start hidden; HaveBoss or BossDie decides which one shows.
            mNonPersistenLogicMember.mBoosGameObj = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBoosTiShi).gameObject;
            mNonPersistenLogicMember.mBoosGameObj.SetActive(false);
            mNonPersistenLogicMember.mBoosXiaoShiGameObj = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBoosXiaoShi).gameObject;
            mNonPersistenLogicMember.mBoosXiaoShiGameObj.SetActive(false);

            mNonPersistenLogicMember.Wiff = mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mWiff);
            // Registered last so that Update and OnEvent only ever see a fully built holder.
            RegistUpdate();
            RegistNonPersistenEvent();
        }

        /// <summary>
        /// Picks one of three icons from NetworkManager's mDelay and is called every two seconds by
        /// Update. The ranges cover every value: below 200 gives the first icon, 200 to 350
        /// inclusive the second, and above 350 the third, so 350 gives the second and 351 the
        /// third.
        /// </summary>
        public void updateDelay()
        {

            if (mState == UIModulesState.open)
            {
                if (NetworkManager.GetSingleton().mDelay < 200)
                {
                    CommonUtils.SetIcon(mNonPersistenLogicMember.Wiff, "JiChuTuBiao", "TY_wifi01");
                }

                if (NetworkManager.GetSingleton().mDelay <= 350 && ((NetworkManager.GetSingleton().mDelay) >= 200))
                {
                    CommonUtils.SetIcon(mNonPersistenLogicMember.Wiff, "JiChuTuBiao", "TY_wifi02");
                }

                if (NetworkManager.GetSingleton().mDelay > 350)
                {
                    CommonUtils.SetIcon(mNonPersistenLogicMember.Wiff, "JiChuTuBiao", "TY_wifi03");
                }
            }

        }


        private void JiNengXiangXiBtnOnClick(GameObject obj)
        {
            NewUIModulesManager.GetSingleton().GetUIModules<JiNengXiangXiUI>().Open(mNonPersistenLogicMember.wjs);
        }



        /// <summary>
        /// Writes the given text as it is; calls made while not open are dropped.
        /// </summary>
        public void refreshShangHai(string num)
        {
            if (mState == UIModulesState.open)
            {
                mNonPersistenLogicMember.ShangHai.text = num;
            }
        }

        /// <summary>
        /// Slides three groups in over 0.2 seconds by adding a new TweenPosition to each on every
        /// call. FeiContainer moves 155 units left (192 to 37), WuJiang 155 left (155 to 0) and
        /// Auto 74 right (-90 to -16); keys at (0,0) and (1,1) with zero tangents give an
        /// ease-in-out curve.
        /// </summary>
        public void DongHua()
        {
            if (mState == UIModulesState.open)
            {
                TweenPosition tp = mNonPersistenLogicMember.FeiContainer.gameObject.AddComponent<TweenPosition>();
                tp.from = new Vector3(192f, 27f, 0f);
                tp.to = new Vector3(37f, 27f, 0f);
                tp.duration = .2f;
                tp.animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 0f), new Keyframe(1f, 1f, 0f, 0f));


                TweenPosition tp1 = mNonPersistenLogicMember.WuJiang.gameObject.AddComponent<TweenPosition>();
                tp1.from = new Vector3(155f, 0f, 0f);
                tp1.to = new Vector3(0, 0f, 0f);
                tp1.duration = .2f;
                tp1.animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 0f), new Keyframe(1f, 1f, 0f, 0f));

                TweenPosition tp2 = mNonPersistenLogicMember.Auto.gameObject.AddComponent<TweenPosition>();
                tp2.from = new Vector3(-90, -70f, 0f);
                tp2.to = new Vector3(-16f, -70f, 0f);
                tp2.duration = .2f;
                tp2.animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 0f), new Keyframe(1f, 1f, 0f, 0f));

            }
        }

        /// <summary>
        /// true starts the countdown and enables the energy particle flag on every battle panel;
        /// false only pauses the countdown and leaves that flag as it was.
        /// </summary>
        public void BeginBattle(bool begin)
        {
            if (mState != UIModulesState.open)
            {
                return;
            }
            if (begin)
            {
                mNonPersistenLogicMember.mCountDownUI.State = BattleCountDownUI.CountDownState.Normal;
                for (int i = 0; i < mNonPersistenLogicMember.mBattleWuJiangUI.Length; i++)
                {
                    mNonPersistenLogicMember.mBattleWuJiangUI[i].mIsCanShowEnergyParticle = true;
                }
            }
            else
                mNonPersistenLogicMember.mCountDownUI.State = BattleCountDownUI.CountDownState.Pause;
        }

        /// <summary>
        /// Restarts the 321 animation, passing 4.0 to ResetAndPlay; does nothing when not open or
        /// when the panel is missing.
        /// </summary>
        public void Play321()
        {
            if (mState != UIModulesState.open)
            {
                return;
            }
            if (mNonPersistenLogicMember.m321FightUI != null)
            {
                mNonPersistenLogicMember.m321FightUI.ResetAndPlay(4.0f);
            }
        }


        /// <summary>
        /// Has no open check, so callers must hold an open session, as Open and the
        /// EN_UPDATE_ROOMID handler do.
        /// </summary>
        public void SetRoomName(string name)
        {
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mRoomName).text = name;
        }

        /// <summary>
        /// Toggles Moshi: from 0 it shows prompt 100866 and sets 1, and from any other value it
        /// shows prompt 100867 and sets 0. The label is then refreshed, and EN_CHANGE_MOSHI is
        /// posted with the new value under "info".
        /// </summary>
        private void ChangeMoshi(GameObject go)
        {
            if (mNonPersistenLogicMember.Moshi == 0)
            {
                Event evt_ = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt_.AddParam("MSG", StrTable.getStr(100866u, "Code.txt"));
                EventManager.GetSingleton().PostEvent(evt_);
                mNonPersistenLogicMember.Moshi = 1;
            }
            else
            {
                Event evt_ = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt_.AddParam("MSG", StrTable.getStr(100867u, "Code.txt"));
                EventManager.GetSingleton().PostEvent(evt_);
                mNonPersistenLogicMember.Moshi = 0;
            }
            SetMoshi(mNonPersistenLogicMember.Moshi);
            Event evt = EventManager.GetSingleton().CreateEvent(EEventName.EN_CHANGE_MOSHI);
            evt.AddParam("info", mNonPersistenLogicMember.Moshi);
            EventManager.GetSingleton().PostEvent(evt);
        }

        /// <summary>
        /// Only 1 selects the first label and icon pair; every other value, including 0, selects
        /// the second pair.
        /// </summary>
        public void SetMoshi(int moshi)
        {
            if (moshi == 1)
            {
                mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mChangeLabel).text = StrTable.getStr(100868u, "Code.txt");
                CommonUtils.SetIcon(mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mChangeBtn), "JiChuTuBiao3", "fanjimoshi");
            }
            else
            {
                mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mChangeLabel).text = StrTable.getStr(100869u, "Code.txt");
                CommonUtils.SetIcon(mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mChangeBtn), "JiChuTuBiao3", "gonghuimoshi");
            }
        }

       

        /// <summary>
        /// Handles a gather button click. It walks every tracked button, but only a button whose
        /// pool index (its GameObject name) matches the clicked one sends a request. The state
        /// checks and prompts for other states run for every tracked entry, except the union
        /// checks of type 3, which run only for the clicked one.
        /// </summary>
        private void CaiJiBtn(GameObject go)
        {
            string btnName = go.name;
            for (int i = 0; i < mNonPersistenLogicMember.mCaiJiBtns.Count; i++)
            {
                // One request per entry: a sent request is serialized later (on the send thread)
                // and the chest dialog keeps its own, so later entries must not overwrite it.
                CMsgRequestGetRegionObject request = new CMsgRequestGetRegionObject();
                request.id = mNonPersistenLogicMember.mCaiJiBtns[i].goods.guid;
                request.type = (eRegionObjectType)mNonPersistenLogicMember.mCaiJiBtns[i].goods.type;
                // ROS_NOMRAL entries act only when they belong to the clicked widget; other
                // entries in this state are passed over.
                if (mNonPersistenLogicMember.mCaiJiBtns[i].goods.mState == RegionObjectState.ROS_NOMRAL)
                {
                    if (btnName == mNonPersistenLogicMember.mCaiJiBtns[i].GameName)
                    {
                        request.type = (eRegionObjectType)mNonPersistenLogicMember.mCaiJiBtns[i].goods.type;
                        if (request.type == eRegionObjectType.eRot_PermanentBaoXiang)
                        {
                            // eRot_PermanentBaoXiang requests carry the negated guid, so guid 42
                            // is sent as id -42; every other type sends the guid unchanged.
                            request.id = -mNonPersistenLogicMember.mCaiJiBtns[i].goods.guid;
                        }
                        else
                        {
                            request.id = mNonPersistenLogicMember.mCaiJiBtns[i].goods.guid;

                        }
                        if (request.type == eRegionObjectType.eRot_PermanentBaoXiang)
                        {
                            YWRegionObject regionPro = YWRegionObjectMgr.GetSingleton().GetByName(mNonPersistenLogicMember.mCaiJiBtns[i].goods.oriName);
                            // A jiesuoxiaohao other than the string "0" hands the prepared
                            // request, with its fighter set to wjs[0], to OutDoorRewardUI instead
                            // of sending it here, and SetCaiJiName is not called on that path.
                            if (regionPro.jiesuoxiaohao != "0")
                            {
                                CCMsgFightWJ fightwj = new CCMsgFightWJ();
                                fightwj.fighter_guid = mNonPersistenLogicMember.wjs[0].GuidFromServer;
                                request.fighterid = fightwj;
                                NewUIModulesManager.GetSingleton().GetUIModules<OutDoorRewardUI>().Open(regionPro, request, mNonPersistenLogicMember.wjs[0]);
                            }
                            else
                            {
                                CCMsgFightWJ fightwj = new CCMsgFightWJ();
                                fightwj.fighter_guid = mNonPersistenLogicMember.wjs[0].GuidFromServer;
                                request.fighterid = fightwj;
                                // Sent directly, then the object's name is recorded so the
                                // progress bar can use its caijitime.
                                NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestGetRegionObject, request, ENetSession.ENS_C2S);
                                SetCaiJiName(mNonPersistenLogicMember.mCaiJiBtns[i].goods.oriName);
                            }
                        }
                        else
                        {
                            CCMsgFightWJ fightwj = new CCMsgFightWJ();
                            fightwj.fighter_guid = mNonPersistenLogicMember.wjs[0].GuidFromServer;
                            request.fighterid = fightwj;
                            NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestGetRegionObject, request, ENetSession.ENS_C2S);
                            SetCaiJiName(mNonPersistenLogicMember.mCaiJiBtns[i].goods.oriName);
                        }
                    }
                }
                else if (mNonPersistenLogicMember.mCaiJiBtns[i].goods.mState == RegionObjectState.ROS_GETING)
                {
                    Event evt_ = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                    evt_.AddParam("MSG", StrTable.getStr(100870u, "Code.txt"));
                    EventManager.GetSingleton().PostEvent(evt_);
                }
                else
                {
                    // Type 3 entries that are not the clicked one are skipped; for the clicked one
                    // every branch returns, ending the scan.
                    if (mNonPersistenLogicMember.mCaiJiBtns[i].goods.type == 3)
                    {
                        if (btnName != mNonPersistenLogicMember.mCaiJiBtns[i].GameName)
                        {
                            continue;
                        }
                        if (PlayState.mainPlayer.Attribute.mHaveUnion)
                        {
                            // A request is sent when unionid is 0 or equals the player's union
                            // guid. Any other owner produces a prompt carrying that owner's
                            // unionname, and a player with no union gets prompt 100872.
                            if (mNonPersistenLogicMember.mCaiJiBtns[i].goods.unionid == 0 || mNonPersistenLogicMember.mCaiJiBtns[i].goods.unionid == PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.Guid)
                            {
                                CCMsgFightWJ fightwj = new CCMsgFightWJ();
                                fightwj.fighter_guid = mNonPersistenLogicMember.wjs[0].GuidFromServer;
                                request.fighterid = fightwj;
                                NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestGetRegionObject, request, ENetSession.ENS_C2S);
                                SetCaiJiName(mNonPersistenLogicMember.mCaiJiBtns[i].goods.oriName);
                                return;
                            }
                            else
                            {
                                Event evt = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                                evt.AddParam("MSG", string.Format(StrTable.getStr(100871u, "Code.txt"), mNonPersistenLogicMember.mCaiJiBtns[i].goods.unionname));
                                EventManager.GetSingleton().PostEvent(evt);
                                return;
                            }
                        }
                        else
                        {
                            Event evt = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                            evt.AddParam("MSG", StrTable.getStr(100872u, "Code.txt"));
                            EventManager.GetSingleton().PostEvent(evt);
                            return;
                        }
                    }
                    else
                    {
                        Event evt_ = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                        evt_.AddParam("MSG", StrTable.getStr(100873u, "Code.txt"));
                        EventManager.GetSingleton().PostEvent(evt_);
                    }
                }
            }
        }

        /// <summary>
        /// Shows prompt 100874 and sends an invite request with a null body; nothing here waits for
        /// a reply.
        /// </summary>
        private void ZhaoJiHuoBan(GameObject go)
        {
            Event evt_ = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
            evt_.AddParam("MSG", StrTable.getStr(100874u, "Code.txt"));
            EventManager.GetSingleton().PostEvent(evt_);
            NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestInviteIntoOutDoorRoom, null, ENetSession.ENS_C2S);
        }

        /// <summary>
        /// Acts only when open. Update and events are removed before the holder is destroyed, so
        /// neither can run against its nulled members.
        /// </summary>
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                UnRegistUpdate();
                UnRegistNonPersistenEvent();
                listUnionTaskFollow.Clear();
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;
                mUI2DBase.Hide();
                UIManager.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;
            }
        }

        /// <summary>
        /// 查看event是否受理
        /// </summary>
        private bool OnEvent(Event evt)
        {
            // Ignores everything while not open. Every path returns false, whether or not the
            // event was handled.
            if (mState != UIModulesState.open)
            {
                return false;
            }

            EEventName nName = evt.GetName();
            switch (nName)
            {
                case EEventName.EN_NET_RECONNECT_SUCCESS_SERVER:
                    // After a reconnect every pooled button is released, so ReFreshCaiJiBtn
                    // rebuilds them from the current scene goods.
                    ShouDongJieBang();
                    break;
                case EEventName.EN_BEKILL_INFO:
                    {
                        CCMsgKIllerInfo info = evt.GetParam("info") as CCMsgKIllerInfo;
                        NewUIModulesManager.GetSingleton().GetUIModules<OutDoorDieUI>().RefreshKillName(info);
                    }
                    break;
                case EEventName.EN_CAN_FIGHT:
                    {
                        // Unpauses the countdown like BeginBattle(true), but without setting the
                        // energy particle flag.
                        mNonPersistenLogicMember.mCountDownUI.State = BattleCountDownUI.CountDownState.Normal;
                    }
                    break;
                case EEventName.EN_START_CAIJI:
                    {
                        // Events for other players are ignored; only wjs[0] drives the progress
                        // bar.
                        if((evt.GetParam("info") as Player).GuidFromServer == mNonPersistenLogicMember.wjs[0].GuidFromServer)
                        mNonPersistenLogicMember.CaiJi = eCaiJiZhuangTai.START;

                    }
                    break;
                case EEventName.EN_END_CAIJI:
                    {
                        if ((evt.GetParam("info") as Player).GuidFromServer == mNonPersistenLogicMember.wjs[0].GuidFromServer)
                        {
                            mNonPersistenLogicMember.CaiJi = eCaiJiZhuangTai.END;
                        }

                    }
                    break;
                case EEventName.EN_WUJIANG_DIED:
                    // Only the death of wjs[0] starts the delay. A second death event while
                    // InFuhuo is set changes nothing, and FuhuoTime is not reset here, so a
                    // running countdown is not restarted.
                    if ((evt.GetParam("DeathUnit") as Player).mGuidFromServer == mNonPersistenLogicMember.wjs[0].mGuidFromServer)
                    {
                        if (mNonPersistenLogicMember.InFuhuo == false)
                        {
                             mNonPersistenLogicMember.InFuhuo = true;
                        }
                       
                    }
                    break;

                case EEventName.EN_UPDATE_ROOMID:
                    {
                        // Same room label format as Open, built from the message's roomtype and
                        // roomid.
                        MsgOneRoomInfo info = evt.GetParam("info") as MsgOneRoomInfo;
                        YWChangJing yw = null;
                        yw = YWChangJingMgr.GetSingleton().GetByID(info.roomtype);
                        string roomName = info.roomid.ToString().PadLeft(3, '0') + "." + yw.name;
                        SetRoomName(roomName);
                    }
                    break;
                case EEventName.EN_UPDATE_UNIONTASK:
                    {
                        CMsgUnionTaskList taskinfo = evt.GetParam("info") as CMsgUnionTaskList;
                        // Destroys every existing row before rebuilding, so rows are not
                        // duplicated across list updates.
                        for (int k = 0; k < listUnionTaskFollow.Count; k++)
                        {
                            GameObject.Destroy(listUnionTaskFollow[k].taskItem.gameObject);
                        }
                        listUnionTaskFollow.Clear();
                        for (int i = 0; i < taskinfo.tasklist.Count; i++)
                        {
                            // The config key is id * 10 + roomtype, so id 3 with roomtype 2 gives
                            // 32. A task gets a row unless its count equals the required count and
                            // its prize is taken; the index passed is i + 1, counting every task,
                            // listed or not.
                            if (taskinfo.tasklist[i].count != UnionTaskContentCfgMgr.GetSingleton().mUnionTaskContentCfgMgr[taskinfo.tasklist[i].id * 10 + taskinfo.tasklist[i].roomtype].mNecessaryCount || !taskinfo.tasklist[i].getprize)
                            {
                                              listUnionTaskFollow.Add(new UnionTaskFollow(mNonPersistenLogicMember.TaskFollowTable, taskinfo.tasklist[i], i + 1));
                                    }
                                   
                                }

                        // Shown only with at least one row and a union; this handler never hides
                        // it, so an update with no rows leaves the list as it was.
                        if (listUnionTaskFollow.Count != 0 && PlayState.mainPlayer.Attribute.mHaveUnion)
                        {
                            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, TaskFollowUI).gameObject.SetActive(true);
                        }

                        // Asks the NGUI table to lay out the rebuilt rows.
                        mNonPersistenLogicMember.TaskFollowTable.repositionNow = true;
                    }



                    break;
                case EEventName.EN_UPDATE_ONE_UNIONTASK:
                    {
                        CMsgUoionTask taskone = evt.GetParam("info") as CMsgUoionTask;
                        if (listUnionTaskFollow.Count != 0)
                        {
                            for (int i = 0; i < listUnionTaskFollow.Count; i++)
                            {
                                // Each row's GameObject name is read as id|roomtype|source name; a
                                // name with fewer than three parts or non-numeric ids throws here.
                                string[] ids = listUnionTaskFollow[i].taskItem.name.Split('|');
                                int id = Convert.ToInt32(ids[0]);
                                int roomtype = Convert.ToInt32(ids[1]);
                                string souceName = ids[2];
                                if (taskone.id == id && taskone.roomtype == roomtype)
                                {
                                    listUnionTaskFollow[i].SetTaskCompleteInfo(taskone);
                                    // For ids 1 and 2, when the static
                                    // UnionTaskFollow.isUnionTaskFollow is on, a pick event with
                                    // the source name is sent; that event type is registered by
                                    // this class and handled further down to find the nearest
                                    // matching object.
                                    if (taskone.id == 1 || taskone.id == 2)
                                    {
                                        if (UnionTaskFollow.isUnionTaskFollow)
                                        {
                                            Event pos = EventManager.GetSingleton().CreateEvent(EEventName.EN_PICK_SCENE_POS_CAIJIWU);
                                            pos.AddParam("type", id);
                                            pos.AddParam("goods", souceName);
                                            EventManager.GetSingleton().SendEvent(pos);
                                            Debug.Log("现在是去采集");
                                            continue;
                                        }                                                     
                                    }
                                }
                            }
                        }
                        // Looked up on every update, whether or not a row matched.
                        UnionTaskContentCfg task = UnionTaskContentCfgMgr.GetSingleton().mUnionTaskContentCfgMgr[taskone.id * 10 + taskone.roomtype];
                        // Progress prompts are only for ids other than 1 and 2 whose target is a
                        // monster; counts above the required count give no prompt.
                        if (taskone.id != 1 && taskone.id != 2)
                        {
                            if (MonsterPropertyCfgMgr.GetSingleton().GetMonsterProperty(task.mTargetID, false) != null)
                            {
                                if (taskone.count <= task.mNecessaryCount)
                                {
                                    if (taskone.count == task.mNecessaryCount)
                                    {
                                        // Scans ids 1 to 4, and only i equal to the task id can
                                        // match; the flag makes the completion prompt show once
                                        // per session. Ids 1 and 2 never reach this loop and ids
                                        // of 5 or more never match.
                                        for (int i = 1; i < mNonPersistenLogicMember.mRenwuIsOver.Count; i++)
                                        {
                                            if (taskone.id == i && !mNonPersistenLogicMember.mRenwuIsOver[i])
                                            {
                                                Event msgEvt = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                                                msgEvt.AddParam("MSG", string.Format(StrTable.getStr(100875u, "Code.txt"), CommonUtils.MonsterColorText(task.mTargetID), taskone.count, task.mNecessaryCount));

                                                EventManager.GetSingleton().PostEvent(msgEvt);
                                                mNonPersistenLogicMember.mRenwuIsOver[i] = true;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Below the required count a prompt with the count and the
                                        // target is shown on every update, for example 3 of 10.
                                        Event msgEvt = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                                        msgEvt.AddParam("MSG", string.Format(StrTable.getStr(100876u, "Code.txt"), CommonUtils.MonsterColorText(task.mTargetID), taskone.count, task.mNecessaryCount));

                                        EventManager.GetSingleton().PostEvent(msgEvt);
                                    }
                                }
                            }
                        }

                        // Once the task is done, every scene good whose oriName is the task's
                        // source loses its name label and has the particle systems under mCaiJi
                        // switched off.
                        if (taskone.count >= task.mNecessaryCount)
                        {
                            for (int i = 0; i < SceneGoodsManager.GetSingleton().allGoods.Count; i++)
                            {
                                if (SceneGoodsManager.GetSingleton().allGoods[i].oriName == task.mSourceID)
                                {
                                    SceneGoodsManager.GetSingleton().allGoods[i].HideName(false);
                                    if (SceneGoodsManager.GetSingleton().allGoods[i].mCaiJi != null)
                                    {
                                        ParticleSystem[] pss = SceneGoodsManager.GetSingleton().allGoods[i].mCaiJi.GetComponentsInChildren<ParticleSystem>();
                                        foreach (ParticleSystem ps in pss)
                                        { ps.gameObject.SetActive(false); }
                                    }                                                                                                     
                                }
                            }
                        }
                    }







                    break;
                case EEventName.EN_PICK_SCENE_POS_CAIJIWU:
                    {
                        // Only types 1 and 2 start a search; any other value does nothing. The
                        // previous choice is cleared first, so it stays null when no object
                        // qualifies.
                        int roomtype = Convert.ToInt32(evt.GetParam("type"));
                        if (roomtype == 1 || roomtype == 2 )
                        {
                            UnionTaskFollow.UnionTaskFollowCaiJiGood = null;
                            string oriname = evt.GetParam("goods").ToString();
                            List<SceneGoods> sceneGoos = SceneGoodsManager.GetSingleton().allGoods;
                            // -1 marks no match yet: the first match sets the best distance, and
                            // <= lets a later object at an equal distance win.
                            float dis = -1;
                            Vector3 Position = new Vector3();
                            foreach (SceneGoods s in sceneGoos)
                            {
                               
                                if (s.oriName == oriname && s.mState == RegionObjectState.ROS_NOMRAL)
                                {
                                    Vector3 pos = s.mCaiJi.transform.position;
                                    Vector3 WujiangPos = mNonPersistenLogicMember.wjs[0].GetPosition();
                                    float distance = Vector3.Distance(pos, WujiangPos);
                                    if (dis == -1)
                                    {
                                        dis = distance;
                                    }
                                    if (distance <= dis)
                                    {
                                        dis = distance;
                                        Position = pos;
                                        UnionTaskFollow.UnionTaskFollowCaiJiGood = s;
                                    }
                                }                               

                            }

                            // Vector3.zero stands for no match; otherwise a move command carrying
                            // the position goes to the event receiver of wjs[0].
                            if (Position != Vector3.zero)
                            {
                                Debug.Log(string.Format("Next Pos :   {0},{1},{2}", Position.x, Position.y, Position.z));
                                Event navItemEvent = EventManager.GetSingleton().CreateEvent(EEventName.EN_NAVI_TO_PICKPOS_CMD);
                                navItemEvent.AddParam("Destination", Position);
                                EventManager.GetSingleton().PostEvent(navItemEvent, mNonPersistenLogicMember.wjs[0].eventReceiver);
                            }

                        }
                    }
                    break;
            }
            return false;
        }

        /// <summary>
        /// Re-binds panel i to wjs[i]; with the one-panel array only wjs[0] is used.
        /// </summary>
        public void RefreshWuJiang()
        {
            if (UIModulesState.open == mState)
            {
                for (int i = 0; i < mNonPersistenLogicMember.mBattleWuJiangUI.Length; i++)
                {
                    mNonPersistenLogicMember.mBattleWuJiangUI[i].RefreshWJ(mNonPersistenLogicMember.wjs[i]);
                }
            }
        }

        /// <summary>
        /// Queues a guid; the matching button is removed on the next ReFreshCaiJiBtn, which Update
        /// calls each frame. There is no open check, so callers need an open session.
        /// </summary>
        public void destroyOne(int guid)
        {
            mNonPersistenLogicMember.destoryList.Add(guid);
        }

        /// <summary>
        /// Releases every pooled entry and deactivates its widget so the pool slot is free again,
        /// then empties the list; ReFreshCaiJiBtn recreates entries for goods still in range.
        /// </summary>
        public void ShouDongJieBang()
        {
            for (int i = 0; i < mNonPersistenLogicMember.mCaiJiBtns.Count; i++)
            {
                mNonPersistenLogicMember.mCaiJiBtns[i].goods = null;
                mNonPersistenLogicMember.mCaiJiBtns[i].mGameObject.SetActive(false);
                mNonPersistenLogicMember.mCaiJiBtns[i].mGameObject = null;
                mNonPersistenLogicMember.mCaiJiBtns[i].GameName = "0";
                mNonPersistenLogicMember.mCaiJiBtns[i] = null;
            }
            mNonPersistenLogicMember.mCaiJiBtns.Clear();
        }

        /// <summary>
        /// Called by Update every frame, in stages: collect names to drop, turn them into guids in
        /// destoryList, remove queued entries, reposition the rest and drop those out of range,
        /// then add entries for newly eligible goods in range. Range is a squared distance of 16,
        /// meaning 4 world units from the model of wjs[0].
        /// </summary>
        public void ReFreshCaiJiBtn()
        {
           
            Vector3 pos1 = Vector3.zero;

            List<string> ID = new List<string>();
            for (int i = 0; i < mNonPersistenLogicMember.mCaiJiBtns.Count; i++)
            {
                              
                if (mNonPersistenLogicMember.mCaiJiBtns[i] != null)
                {
                    if (mNonPersistenLogicMember.mCaiJiBtns[i] != null && mNonPersistenLogicMember.mCaiJiBtns[i].goods != null && mNonPersistenLogicMember.mCaiJiBtns[i].goods.mCaiJi != null)
                    {
                        // For each tracked entry, the source names of every task with count >=
                        // maxcount are added, so a finished task removes all buttons for its
                        // sources; the names repeat once per entry.
                        CMsgUnionTaskList taskinfo = NewUIModulesManager.GetSingleton().GetUIModules<OutDoorMainUI>().mPersistenLogicMember.mTask;
                        List<PrizeDialog.PrizeItemInfo> list = mNonPersistenLogicMember.mCaiJiBtns[i].goods.goodsPropertyCfg;
                        for (int j = 0; j < taskinfo.tasklist.Count; j++)
                        {
                            if (taskinfo.tasklist[j].count >= taskinfo.tasklist[j].maxcount)
                            {
                                ID.AddRange(taskinfo.tasklist[j].sourceName);
                            }
                        }
                        // A type 4 object that has left ROS_NOMRAL also loses its button.
                        if (mNonPersistenLogicMember.mCaiJiBtns[i].goods.type == 4 && mNonPersistenLogicMember.mCaiJiBtns[i].goods.mState != RegionObjectState.ROS_NOMRAL)
                        {
                            ID.Add(mNonPersistenLogicMember.mCaiJiBtns[i].goods.oriName);
                        }
                    }
                    if (mNonPersistenLogicMember.mCaiJiBtns[i] != null && mNonPersistenLogicMember.mCaiJiBtns[i].goods != null && mNonPersistenLogicMember.mCaiJiBtns[i].goods.mModel != null)
                    {

                        CMsgUnionTaskList taskinfo = NewUIModulesManager.GetSingleton().GetUIModules<OutDoorMainUI>().mPersistenLogicMember.mTask;
                        List<PrizeDialog.PrizeItemInfo> list = mNonPersistenLogicMember.mCaiJiBtns[i].goods.goodsPropertyCfg;
                        for (int j = 0; j < taskinfo.tasklist.Count; j++)
                        {
                            if (taskinfo.tasklist[j].count >= taskinfo.tasklist[j].maxcount)
                            {
                                ID.AddRange(taskinfo.tasklist[j].sourceName);
                            }
                        }
                    }
                }
            }
            // Every tracked entry whose oriName is in ID has its guid queued.
            for (int i = 0; i < ID.Count; i++)
            {
                for (int j = 0; j < mNonPersistenLogicMember.mCaiJiBtns.Count; j++)
                {
                    if (ID[i] == mNonPersistenLogicMember.mCaiJiBtns[j].goods.oriName)
                    {                     
                        mNonPersistenLogicMember.destoryList.Add(mNonPersistenLogicMember.mCaiJiBtns[j].goods.guid);
                    }
                }
            }
            // Drains destoryList. When entry j matches guid i, the guid is removed, the widget
            // deactivated and the entry removed, and i steps back so the element now at i is
            // checked; a guid with no tracked entry stays queued for later frames.
            for (int i = 0; i < mNonPersistenLogicMember.destoryList.Count; i++)
            {
                for (int j = 0; j < mNonPersistenLogicMember.mCaiJiBtns.Count; j++)
                {
                    if (mNonPersistenLogicMember.destoryList[i] == mNonPersistenLogicMember.mCaiJiBtns[j].goods.guid)
                    {
                        mNonPersistenLogicMember.destoryList.RemoveAt(i);
                        mNonPersistenLogicMember.mCaiJiBtns[j].goods = null;
                        mNonPersistenLogicMember.mCaiJiBtns[j].mGameObject.SetActive(false);
                        mNonPersistenLogicMember.mCaiJiBtns[j].mGameObject = null;
                        mNonPersistenLogicMember.mCaiJiBtns[j].GameName = "0";
                        mNonPersistenLogicMember.mCaiJiBtns[j] = null;
                        mNonPersistenLogicMember.mCaiJiBtns.Remove(mNonPersistenLogicMember.mCaiJiBtns[j]);
                        i--;
                        break;
                    }
                }
            }

           


            #region w

            // Places each button above its object: the world y is raised by 2.7 plus half the
            // BoxCollider height, projected to screen pixels, scaled by the UI's active size over
            // the camera's pixel size, and shifted by half the active size.
            for (int i = 0; i < mNonPersistenLogicMember.mCaiJiBtns.Count; i++)
            {
                if (mNonPersistenLogicMember.mCaiJiBtns[i] != null && mNonPersistenLogicMember.mCaiJiBtns[i].goods != null && mNonPersistenLogicMember.mCaiJiBtns[i].goods.mCaiJi != null)
                {
                    pos1 = mNonPersistenLogicMember.mCaiJiBtns[i].goods.mCaiJi.transform.position;
                    pos1.y = pos1.y + 2.7f + mNonPersistenLogicMember.mCaiJiBtns[i].goods.mCaiJi.GetComponent<BoxCollider>().size.y / 2;
                    pos1 = Singleton<CameraManager>.GetSingleton().Camera.WorldToScreenPoint(pos1);
                    pos1.x *= UIManager.GetSingleton().activeWidth / Singleton<CameraManager>.GetSingleton().Camera.pixelWidth;
                    pos1.x -= UIManager.GetSingleton().activeWidth / 2f;
                    pos1.y *= UIManager.GetSingleton().activeHeight / Singleton<CameraManager>.GetSingleton().Camera.pixelHeight;
                    pos1.y -= UIManager.GetSingleton().activeHeight / 2f;
                    mNonPersistenLogicMember.mCaiJiBtns[i].mGameObject.transform.localPosition = pos1;

                    // Beyond 4 units, a squared distance over 16, the entry is dropped and its
                    // widget freed.
                    if ((mNonPersistenLogicMember.wjs[0].GetDynamicModel().GetTransform().position - mNonPersistenLogicMember.mCaiJiBtns[i].goods.mCaiJi.transform.position).sqrMagnitude > 16)
                    {
                        mNonPersistenLogicMember.mCaiJiBtns[i].goods = null;
                        mNonPersistenLogicMember.mCaiJiBtns[i].mGameObject.SetActive(false);
                        mNonPersistenLogicMember.mCaiJiBtns[i].mGameObject = null;
                        mNonPersistenLogicMember.mCaiJiBtns[i].GameName = "0";
                        mNonPersistenLogicMember.mCaiJiBtns.Remove(mNonPersistenLogicMember.mCaiJiBtns[i]);
                    }
                }
            }
            // Same placement and range check for goods shown through mModel instead of mCaiJi.
            for (int i = 0; i < mNonPersistenLogicMember.mCaiJiBtns.Count; i++)
            {
                if (mNonPersistenLogicMember.mCaiJiBtns[i] != null && mNonPersistenLogicMember.mCaiJiBtns[i].goods != null && mNonPersistenLogicMember.mCaiJiBtns[i].goods.mModel != null && mNonPersistenLogicMember.mCaiJiBtns[i].goods.mModel.mGameObject != null)
                {
                    pos1 = mNonPersistenLogicMember.mCaiJiBtns[i].goods.mModel.GetTransform().position;
                    pos1.y = pos1.y + 2.7f + mNonPersistenLogicMember.mCaiJiBtns[i].goods.mModel.GetGameObject().GetComponent<BoxCollider>().size.y / 2;
                    pos1 = Singleton<CameraManager>.GetSingleton().Camera.WorldToScreenPoint(pos1);
                    pos1.x *= UIManager.GetSingleton().activeWidth / Singleton<CameraManager>.GetSingleton().Camera.pixelWidth;
                    pos1.x -= UIManager.GetSingleton().activeWidth / 2f;
                    pos1.y *= UIManager.GetSingleton().activeHeight / Singleton<CameraManager>.GetSingleton().Camera.pixelHeight;
                    pos1.y -= UIManager.GetSingleton().activeHeight / 2f;
                    mNonPersistenLogicMember.mCaiJiBtns[i].mGameObject.transform.localPosition = pos1;

                    if ((mNonPersistenLogicMember.wjs[0].GetDynamicModel().GetTransform().position - mNonPersistenLogicMember.mCaiJiBtns[i].goods.mModel.GetTransform().position).sqrMagnitude > 16)
                    {
                        mNonPersistenLogicMember.mCaiJiBtns[i].goods = null;
                        mNonPersistenLogicMember.mCaiJiBtns[i].mGameObject.SetActive(false);
                        mNonPersistenLogicMember.mCaiJiBtns[i].mGameObject = null;
                        mNonPersistenLogicMember.mCaiJiBtns[i].GameName = "0";
                        mNonPersistenLogicMember.mCaiJiBtns.Remove(mNonPersistenLogicMember.mCaiJiBtns[i]);
                    }
                }
            }

            // Adds entries for goods within 4 units, a squared distance of at most 16. For mCaiJi
            // goods, type 3 is refused only when owned by another union, type 4 only when not in
            // ROS_NOMRAL, and type 2 is always taken; any other type needs a prize id equal to the
            // targetName of a task still below maxcount.
            for (int i = 0; i < SceneGoodsManager.GetSingleton().allGoods.Count; i++)
            {

                if (SceneGoodsManager.GetSingleton().allGoods[i].mCaiJi != null)
                {

                    if ((mNonPersistenLogicMember.wjs[0].GetDynamicModel().GetTransform().position - SceneGoodsManager.GetSingleton().allGoods[i].mCaiJi.transform.position).sqrMagnitude <= 16)
                    {
                        bool isTrueCaiJi = true;

                        if (SceneGoodsManager.GetSingleton().allGoods[i].type == 3)
                        {
                            if (SceneGoodsManager.GetSingleton().allGoods[i].unionid != 0 && SceneGoodsManager.GetSingleton().allGoods[i].unionid != PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.Guid)
                            {
                                isTrueCaiJi = false;
                            }
                        }
                        else if (SceneGoodsManager.GetSingleton().allGoods[i].type == 4)//采集物
                        {
                            if (SceneGoodsManager.GetSingleton().allGoods[i].mState != RegionObjectState.ROS_NOMRAL)
                            {
                                isTrueCaiJi = false;
                            }
                        }
                        else if (SceneGoodsManager.GetSingleton().allGoods[i].type == 2)
                        { }
                        else
                        {
                            bool iscancaiji = false;
                            CMsgUnionTaskList taskinfo = NewUIModulesManager.GetSingleton().GetUIModules<OutDoorMainUI>().mPersistenLogicMember.mTask;
                            List<PrizeDialog.PrizeItemInfo> list = SceneGoodsManager.GetSingleton().allGoods[i].goodsPropertyCfg;
                            for (int j = 0; j < list.Count; j++)
                            {
                                for (int k = 0; k < taskinfo.tasklist.Count; k++)
                                {
                                    if (list[j].mID == taskinfo.tasklist[k].targetName && taskinfo.tasklist[k].count < taskinfo.tasklist[k].maxcount)
                                    {
                                        iscancaiji = true;
                                    }
                                }
                            }
                            isTrueCaiJi = iscancaiji;

                        }


                        // Goods already paired with a button are not added twice.
                        for (int j = 0; j < mNonPersistenLogicMember.mCaiJiBtns.Count; j++)
                        {
                            if (SceneGoodsManager.GetSingleton().allGoods[i].guid == mNonPersistenLogicMember.mCaiJiBtns[j].goods.guid)
                            {
                                isTrueCaiJi = false;
                            }
                        }
                        if (isTrueCaiJi)
                        {


                            CaiJiPos caiji = new CaiJiPos();
                            caiji.goods = SceneGoodsManager.GetSingleton().allGoods[i];
                            // The first inactive pool widget is taken. If all 10 are in use, the
                            // entry is not added.
                            for (int j = 0; j < 10; j++)
                            {
                                if (mNonPersistenLogicMember.mCaiJiBtnGameObject[j].activeSelf == false)
                                {
                                    caiji.mGameObject = mNonPersistenLogicMember.mCaiJiBtnGameObject[j].gameObject;
                                    caiji.mGameObject.SetActive(true);
                                    caiji.GameName = j.ToString();
                                    break;
                                }
                            }
                            // An entry that found no free widget is dropped, so at most ten goods
                            // have buttons at a time.
                            if (caiji.mGameObject != null)
                                mNonPersistenLogicMember.mCaiJiBtns.Add(caiji);
                        }
                    }
                }
                // The mModel pass repeats the test with a stricter type 3 rule: the prize check
                // must pass and unionid must be 0 or the player's union guid. The guid check keeps
                // a good seen by both passes to one button.
                if (SceneGoodsManager.GetSingleton().allGoods[i].mModel != null)
                {

                    if ((mNonPersistenLogicMember.wjs[0].GetDynamicModel().GetTransform().position - SceneGoodsManager.GetSingleton().allGoods[i].mModel.GetTransform().position).sqrMagnitude <= 16)
                    {
                        bool isTrueCaiJi = true;

                        if (SceneGoodsManager.GetSingleton().allGoods[i].type == 3)
                        {
                            if (SceneGoodsManager.GetSingleton().allGoods[i].unionid == 0)
                            {
                                bool iscancaiji = false;
                                CMsgUnionTaskList taskinfo = NewUIModulesManager.GetSingleton().GetUIModules<OutDoorMainUI>().mPersistenLogicMember.mTask;
                                List<PrizeDialog.PrizeItemInfo> list = SceneGoodsManager.GetSingleton().allGoods[i].goodsPropertyCfg;
                                for (int j = 0; j < list.Count; j++)
                                {
                                    for (int k = 0; k < taskinfo.tasklist.Count; k++)
                                    {
                                        if (list[j].mID == taskinfo.tasklist[k].targetName && taskinfo.tasklist[k].count < taskinfo.tasklist[k].maxcount)
                                        {
                                            iscancaiji = true;
                                        }
                                    }
                                }
                                isTrueCaiJi = iscancaiji;
                            }
                            else
                            {
                                if (SceneGoodsManager.GetSingleton().allGoods[i].unionid == PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.Guid)
                                {
                                    bool iscancaiji = false;
                                    CMsgUnionTaskList taskinfo = NewUIModulesManager.GetSingleton().GetUIModules<OutDoorMainUI>().mPersistenLogicMember.mTask;
                                    List<PrizeDialog.PrizeItemInfo> list = SceneGoodsManager.GetSingleton().allGoods[i].goodsPropertyCfg;
                                    for (int j = 0; j < list.Count; j++)
                                    {
                                        for (int k = 0; k < taskinfo.tasklist.Count; k++)
                                        {
                                            if (list[j].mID == taskinfo.tasklist[k].targetName && taskinfo.tasklist[k].count < taskinfo.tasklist[k].maxcount)
                                            {
                                                iscancaiji = true;
                                            }
                                        }
                                    }
                                    isTrueCaiJi = iscancaiji;
                                }
                                else
                                {
                                    isTrueCaiJi = false;
                                }

                            }
                        }
                        else if (SceneGoodsManager.GetSingleton().allGoods[i].type == 4)//采集物
                        {
                            if (SceneGoodsManager.GetSingleton().allGoods[i].mState != RegionObjectState.ROS_NOMRAL)
                            {
                                isTrueCaiJi = false;
                            }
                        }
                        else if (SceneGoodsManager.GetSingleton().allGoods[i].type == 2)
                        {
                        }
                        else
                        {
                            bool iscancaiji = false;
                            CMsgUnionTaskList taskinfo = NewUIModulesManager.GetSingleton().GetUIModules<OutDoorMainUI>().mPersistenLogicMember.mTask;
                            List<PrizeDialog.PrizeItemInfo> list = SceneGoodsManager.GetSingleton().allGoods[i].goodsPropertyCfg;
                            for (int j = 0; j < list.Count; j++)
                            {
                                for (int k = 0; k < taskinfo.tasklist.Count; k++)
                                {
                                    if (list[j].mID == taskinfo.tasklist[k].targetName && taskinfo.tasklist[k].count < taskinfo.tasklist[k].maxcount)
                                    {
                                        iscancaiji = true;
                                    }
                                }

                            }
                            isTrueCaiJi = iscancaiji;

                        }

                        for (int j = 0; j < mNonPersistenLogicMember.mCaiJiBtns.Count; j++)
                        {
                            if (SceneGoodsManager.GetSingleton().allGoods[i].guid == mNonPersistenLogicMember.mCaiJiBtns[j].goods.guid)
                            {
                                isTrueCaiJi = false;
                            }
                        }
                        if (isTrueCaiJi)
                        {


                            CaiJiPos caiji = new CaiJiPos();
                            caiji.goods = SceneGoodsManager.GetSingleton().allGoods[i];
                            for (int j = 0; j < 10; j++)
                            {
                                if (mNonPersistenLogicMember.mCaiJiBtnGameObject[j].activeSelf == false)
                                {
                                    caiji.mGameObject = mNonPersistenLogicMember.mCaiJiBtnGameObject[j].gameObject;
                                    caiji.mGameObject.SetActive(true);
                                    caiji.GameName = j.ToString();
                                    break;
                                }
                            }
                            if (caiji.mGameObject != null)
                                mNonPersistenLogicMember.mCaiJiBtns.Add(caiji);
                        }
                    }

                }

            }
           #endregion
        }

        /// <summary>
        /// Days from today to the next listed day of dayCfg: the entry after today's (flag), or,
        /// when today is not listed (flag -1), the first listed day after today, else the first one
        /// of next week.
        /// </summary>
        private static int DaysToNextListedDay(string[] dayCfg, int flag, int nowtime)
        {
            // Starts from the entry after today; when flag is -1 this reads dayCfg[0], the
            // fallback for next week.
            int nextDay = int.Parse(dayCfg[flag + 1]);
            // Runs only when today is not listed. Walking from the end, the last assignment is the
            // earliest index whose day is later than today, which for an ascending list is the
            // smallest such day: with 1_3_5 on Thursday (4) it picks 5.
            for (int k = dayCfg.Length - 1; flag == -1 && k >= 0; k--)
            {
                if (int.Parse(dayCfg[k]) > nowtime)
                {
                    nextDay = int.Parse(dayCfg[k]);
                }
            }
            // Maps the weekday gap into 1 to 7: Thursday 4 to Friday 5 gives (1 + 6) % 7 + 1 = 1,
            // Saturday 6 to Monday 1 gives (1 - 6 + 6) % 7 + 1 = 2, and the same day gives 7.
            return (nextDay - nowtime + 6) % 7 + 1;
        }

        /// <summary>
        /// Computes mRestTotalSecond1 and its hour, minute and second split: the seconds from now
        /// to the next clock time of list 2 for the current room type or, when today's times are
        /// past, to the first time on the next day allowed by UpdateDay.
        /// </summary>
        public void XiaoShiShiJian()
        {
            int tomorrow = 0;

            System.Collections.Generic.List<String> ShiJianYangList = YWChangJingMgr.GetSingleton().GetTimeByID(PlayState.CurRoomType, 2);

            // UpdateDay holds weekday numbers separated by underscores, such as 1_3_5.
            string[] dayCfg = YWChangJingMgr.GetSingleton().GetByID(PlayState.CurRoomType).UpdateDay.Split('_');


            System.Collections.Generic.List<int> dianList = new System.Collections.Generic.List<int>();

            // Turns each HH:MM entry into seconds after midnight, so 12:30 gives 45000; the times
            // must be ascending, because the search below takes the first one later than now.
            for (int i = 0; i < ShiJianYangList.Count; i++)
            {
                for (int j = 0; j < ShiJianYangList[i].Split(':').Length; j++)
                {
                    int pxd = int.Parse(ShiJianYangList[i].Split(':')[0]) * 3600 + int.Parse(ShiJianYangList[i].Split(':')[1]) * 60;
                    dianList.Add(pxd);
                }
            }

            // The current time of day as seconds after midnight.
            int jintianyi = CommonUtils.TimeNow.Hour * 3600 + CommonUtils.TimeNow.Minute * 60 + CommonUtils.TimeNow.Second;

            // 1000 is a sentinel meaning no time is left today.
            int minshiyipian = 1000;
            int shengxialode = 0;
            for (int i = 0; i < dianList.Count; i++)
            {
                if (jintianyi < dianList[i])
                {
                    shengxialode = dianList[i];
                    minshiyipian = i;
                    break;
                }
            }
            if (minshiyipian == 1000)//今天的已经舞执勤完了
            {
                shengxialode = dianList[0];//让他变成第二天的时间吧
                // A first UpdateDay entry of 0 waits exactly one day; otherwise today's weekday,
                // with Sunday as 0 in DayOfWeek, is looked up in the list.
                if (int.Parse(dayCfg[0]) == 0)
                {
                    tomorrow = (int)24 * 3600;
                }
                else
                {

                    // Today's index in dayCfg, or -1 when today is not listed.
                    int flag = -1;
                    int nowtime = (int)CommonUtils.TimeNow.DayOfWeek;
                    for (int i = 0; i < dayCfg.Length; i++)
                    {
                        if (nowtime == int.Parse(dayCfg[i]))
                        {
                            flag = i;
                        }
                    }
                    // Today is the last listed day, so the wait wraps to the first listed day of
                    // next week: 1_3_5 on Friday gives 1 + 7 - 5 = 3 days.
                    if (flag == dayCfg.Length - 1)
                    {
                        tomorrow = (int.Parse(dayCfg[0]) + 7 - int.Parse(dayCfg[dayCfg.Length - 1])) * 24 * 3600;
                    }
                    else
                    {
                        // Gap to the next listed day. With "1_3_5" on Wednesday (3), flag is 1 and
                        // the gap is 5 - 3 = 2 days. If today is not listed, flag stays -1 and
                        // the first listed day after today is used, or else the first one of
                        // next week.
                        tomorrow = DaysToNextListedDay(dayCfg, flag, nowtime) * 24 * 3600;
                    }
                }
            }

            // At 23:00 (82800) with a first time of 10:00 (36000) and one day added, this gives
            // 36000 - 82800 + 86400 = 39600 seconds, which splits into 11 hours, 0 minutes and 0
            // seconds.
            int chazhi = shengxialode - jintianyi + tomorrow;

            mRestTotalSecond1 = chazhi;
            mRestHour1 = mRestTotalSecond1 / 3600;
            mRestMinute1 = (mRestTotalSecond1 - mRestHour1 * 3600) / 60;
            mRestSecond1 = mRestTotalSecond1 - mRestHour1 * 3600 - mRestMinute1 * 60;

        }

        /// <summary>
        /// Same computation as XiaoShiShiJian but with time list 1, writing mRestTotalSecond and
        /// its split.
        /// </summary>
        public void ShiJian()
        {
            int tomorrow = 0;

            System.Collections.Generic.List<String> ShiJianYangList = YWChangJingMgr.GetSingleton().GetTimeByID(PlayState.CurRoomType, 1);

            string[] dayCfg = YWChangJingMgr.GetSingleton().GetByID(PlayState.CurRoomType).UpdateDay.Split('_');


            System.Collections.Generic.List<int> dianList = new System.Collections.Generic.List<int>();

            for (int i = 0; i < ShiJianYangList.Count; i++)
            {
                for (int j = 0; j < ShiJianYangList[i].Split(':').Length; j++)
                {
                    int pxd = int.Parse(ShiJianYangList[i].Split(':')[0]) * 3600 + int.Parse(ShiJianYangList[i].Split(':')[1]) * 60;
                    dianList.Add(pxd);
                }
            }

            int jintianyi = CommonUtils.TimeNow.Hour * 3600 + CommonUtils.TimeNow.Minute * 60 + CommonUtils.TimeNow.Second;

            int minshiyipian = 1000;
            int shengxialode = 0;
            for (int i = 0; i < dianList.Count; i++)
            {
                if (jintianyi < dianList[i])
                {
                    shengxialode = dianList[i];
                    minshiyipian = i;
                    break;
                }
            }
            if (minshiyipian == 1000)//今天的已经舞执勤完了
            {

                shengxialode = dianList[0];//让他变成第二天的时间吧

                if (int.Parse(dayCfg[0]) == 0)
                {
                    tomorrow = (int)24 * 3600;
                }
                else
                {

                    int flag = -1;
                    int nowtime = (int)CommonUtils.TimeNow.DayOfWeek;
                    for (int i = 0; i < dayCfg.Length; i++)
                    {
                        if (nowtime == int.Parse(dayCfg[i]))
                        {
                            flag = i;
                        }
                    }
                    if (flag == dayCfg.Length - 1)
                    {
                        tomorrow = (int.Parse(dayCfg[0]) + 7 - int.Parse(dayCfg[dayCfg.Length - 1])) * 24 * 3600;
                    }
                    else
                    {
                        tomorrow = DaysToNextListedDay(dayCfg, flag, nowtime) * 24 * 3600;
                    }

                }
            }

            int chazhi = shengxialode - jintianyi + tomorrow;

            mRestTotalSecond = chazhi;
            mRestHour = mRestTotalSecond / 3600;
            mRestMinute = (mRestTotalSecond - mRestHour * 3600) / 60;
            mRestSecond = mRestTotalSecond - mRestHour * 3600 - mRestMinute * 60;
        }

       /// <summary>
       /// Chooses which countdown Update ticks: true runs the second one, false the first. It
       /// starts true, and since both countdowns start at zero nothing ticks until HaveBoss or
       /// BossDie fills them.
       /// </summary>
       public bool mHaveBoos = true;
        /// <summary>
        /// Looks for any monster unit marked as a boss. When one exists, the first banner is hidden
        /// and the second shown, the second countdown is computed only at the moment that banner
        /// becomes visible, and mHaveBoos is set true.
        /// </summary>
        public void HaveBoss()
        {
            if (mState != UIModulesState.open)
            {
                return;
            }

            foreach (KeyValuePair<int, Unit> keyvalue in Singleton<UnitManager>.GetSingleton().unitListByFighterGuid)
            {
                if (keyvalue.Value.GetType() == UnitType.UT_Monster)
                {
                    if (((MonsterAttribute)keyvalue.Value.Attribute).mMonsterProperty.IsBoss == true)
                    {
                        if (mNonPersistenLogicMember.mBoosGameObj.activeSelf)
                        {
                            mNonPersistenLogicMember.mBoosGameObj.SetActive(false);
                        }

                        if (!mNonPersistenLogicMember.mBoosXiaoShiGameObj.activeSelf)
                        {
                            mNonPersistenLogicMember.mBoosXiaoShiGameObj.SetActive(true);
                            XiaoShiShiJian();

                        }
                        mHaveBoos = true;

                        return;
                    }
                }
            }

            // No boss: the first banner is shown and the second hidden. Both countdowns are
            // recomputed on every call, and mHaveBoos becomes false only when one of the banners
            // changes visibility.
            if (!mNonPersistenLogicMember.mBoosGameObj.activeSelf)
            {
                ShiJian();
                XiaoShiShiJian();
                mHaveBoos = false;
                mNonPersistenLogicMember.mBoosGameObj.SetActive(true);
            }
            else
            {
                XiaoShiShiJian();
                ShiJian();
            }

            if (mNonPersistenLogicMember.mBoosXiaoShiGameObj.activeSelf)
            {
                ShiJian();
                XiaoShiShiJian();
                mHaveBoos = false;
                mNonPersistenLogicMember.mBoosXiaoShiGameObj.SetActive(false);
            }
            else
            {
                XiaoShiShiJian();
                ShiJian();
            }

           
        }

        /// <summary>
        /// Same switch as the no-boss path of HaveBoss, but the countdowns are recomputed only when
        /// a banner changes visibility.
        /// </summary>
        public void BossDie()
        {
            if (mState != UIModulesState.open)
            {
                return;
            }

            if (!mNonPersistenLogicMember.mBoosGameObj.activeSelf)
            {
                ShiJian();
                XiaoShiShiJian();
                mHaveBoos = false;
                mNonPersistenLogicMember.mBoosGameObj.SetActive(true);
            }


            if (mNonPersistenLogicMember.mBoosXiaoShiGameObj.activeSelf)
            {
                ShiJian();
                XiaoShiShiJian();
                mHaveBoos = false;
                mNonPersistenLogicMember.mBoosXiaoShiGameObj.SetActive(false);

            }
        }
        /// <summary>
        /// Registered by Open and removed by Close. It runs the revive delay, the delay icon every
        /// 2 seconds, the selected countdown, the sub-panel updates, the progress bar and then
        /// ReFreshCaiJiBtn; all timers use unscaled time, so they keep running when timeScale
        /// changes.
        /// </summary>
        public override void Update(float deltaTime)
        {
            if (mNonPersistenLogicMember != null&&mNonPersistenLogicMember.InFuhuo== true)
            {
                 // With a configured FuhuoTime of 3, OutDoorDieUI opens about 3 seconds after the
                 // death; after that FuhuoTime is 2 for the next death.
                 mNonPersistenLogicMember.FuhuoTime = mNonPersistenLogicMember.FuhuoTime - Time.unscaledDeltaTime;
                if (mNonPersistenLogicMember.FuhuoTime <= 0.0f)
                {
                      NewUIModulesManager.GetSingleton().GetUIModules<OutDoorDieUI>().Open(mNonPersistenLogicMember.wjs[0]);
                     mNonPersistenLogicMember.InFuhuo = false;
                    mNonPersistenLogicMember.FuhuoTime = 2.0f;
                    
                }
            }
                // Only the block above checks the holder for null; everything from here on assumes
                // an open session.
                mNonPersistenLogicMember.control=mNonPersistenLogicMember.control + Time.unscaledDeltaTime;

                if (mNonPersistenLogicMember.control > 2.0f)
                {
                    mNonPersistenLogicMember.control -= 2.0f;
                    updateDelay();
                }

            if (!mHaveBoos)
            {
                // Stops at 00:00:00 and ticks once per accumulated second, so 01:00:00 becomes
                // 00:59:59 and 00:05:00 becomes 00:04:59. Each part of the label is padded to two
                // digits.
                if (mRestHour != 0 || mRestMinute != 0 || mRestSecond != 0)
                {
                    mTimeDelta += Time.unscaledDeltaTime;
                    if (mTimeDelta > 1.0f)
                    {
                        mTimeDelta -= 1.0f;

                        //时间检测                    
                        if (mRestSecond == 0)
                        {
                            if (mRestMinute == 0)
                            {
                                mRestHour--;
                                mRestMinute = 59;
                                mRestSecond = 59;
                            }
                            else
                            {
                                mRestMinute--;
                                mRestSecond = 59;
                            }
                        }
                        else
                        {
                            mRestSecond--;
                        }

                        mRestTotalSecond--;

                        mNonPersistenLogicMember.mBoosTimeLabel.text = mRestHour.ToString().PadLeft(2, '0') + ":" + mRestMinute.ToString().PadLeft(2, '0') + ":" + mRestSecond.ToString().PadLeft(2, '0');

                    }
                }
            }



            // Same tick for the second countdown, written to mBoosXiaoShiTimeLabel.
            if (mHaveBoos)
            {
                if (mRestHour1 != 0 || mRestMinute1 != 0 || mRestSecond1 != 0)
                {
                    mTimeDelta += Time.unscaledDeltaTime;
                    if (mTimeDelta > 1.0f)
                    {
                        mTimeDelta -= 1.0f;

                        //时间检测                    
                        if (mRestSecond1 == 0)
                        {
                            if (mRestMinute1 == 0)
                            {
                                mRestHour1--;
                                mRestMinute1 = 59;
                                mRestSecond1 = 59;
                            }
                            else
                            {
                                mRestMinute1--;
                                mRestSecond1 = 59;
                            }
                        }
                        else
                        {
                            mRestSecond1--;
                        }

                        mRestTotalSecond1--;

                        mNonPersistenLogicMember.mBoosXiaoShiTimeLabel.text = mRestHour1.ToString().PadLeft(2, '0') + ":" + mRestMinute1.ToString().PadLeft(2, '0') + ":" + mRestSecond1.ToString().PadLeft(2, '0');

                    }
                }
            }
            mNonPersistenLogicMember.Update(deltaTime);
            // While collecting, the bar is shown and its label reads the slider as a percentage,
            // so 0.456 shows 46%.
            if (mNonPersistenLogicMember.CaiJi == eCaiJiZhuangTai.START)
            {
                CommonUtils.GetTransform(mUI2DBase, caijitiao).gameObject.SetActive(true);
                CommonUtils.GetComponent<UILabel>(mUI2DBase, caijiJindu).text = (CommonUtils.GetComponent<AutoGrowSlider>(mUI2DBase, dikuang).mUISlider.value * 100).ToString("0") + "%";

                if (mNonPersistenLogicMember.mCiJiName != "")
                {
                    YWRegionObject caijiwu = YWRegionObjectMgr.GetSingleton().GetByName(mNonPersistenLogicMember.mCiJiName);
                    if (caijiwu != null)
                    {
                        int shijian = caijiwu.caijitime;
                        // Each step, taken every 0.1 seconds, adds 0.013 * 10 / caijitime:
                        // caijitime 5 gives 0.026 and fills the slider in 39 steps, about 3.9
                        // seconds. This is float division, so a caijitime of 0 gives an infinite
                        // step rather than an exception. Unknown or empty names use 0.013, which
                        // takes 77 steps, about 7.7 seconds.
                        float f = (float)((float)10 / ((float)shijian));
                        mNonPersistenLogicMember.time = mNonPersistenLogicMember.time + Time.unscaledDeltaTime;
                        if (mNonPersistenLogicMember.time > 0.1)
                        {
                            CommonUtils.GetComponent<UISlider>(mUI2DBase, dikuang).value = CommonUtils.GetComponent<UISlider>(mUI2DBase, dikuang).value + 0.013f * f;
                            mNonPersistenLogicMember.time = 0;
                        }
                    }
                    else
                    {
                        mNonPersistenLogicMember.time = mNonPersistenLogicMember.time + Time.unscaledDeltaTime;
                        if (mNonPersistenLogicMember.time > 0.1)
                        {
                            CommonUtils.GetComponent<UISlider>(mUI2DBase, dikuang).value = CommonUtils.GetComponent<UISlider>(mUI2DBase, dikuang).value + 0.013f;
                            mNonPersistenLogicMember.time = 0;
                        }
                    }
                }
                else
                {
                    mNonPersistenLogicMember.time = mNonPersistenLogicMember.time + Time.unscaledDeltaTime;
                    if (mNonPersistenLogicMember.time > 0.1)
                    {
                        CommonUtils.GetComponent<UISlider>(mUI2DBase, dikuang).value = CommonUtils.GetComponent<UISlider>(mUI2DBase, dikuang).value + 0.013f;
                        mNonPersistenLogicMember.time = 0;

                    }
                }

            }
            // END stays set, so every frame keeps the slider at 0 and the bar hidden until the
            // next START.
            if (mNonPersistenLogicMember.CaiJi == eCaiJiZhuangTai.END)
            {
                mNonPersistenLogicMember.time = 0;
                CommonUtils.GetComponent<UISlider>(mUI2DBase, dikuang).value = 0;
                CommonUtils.GetTransform(mUI2DBase, caijitiao).gameObject.SetActive(false);
            }
            ReFreshCaiJiBtn();
        }

        /// <summary>
        /// Ignored while collecting, so the speed used by the bar cannot change mid-progress.
        /// </summary>
        public void SetCaiJiName(string name)
        {

            if (mNonPersistenLogicMember.CaiJi != eCaiJiZhuangTai.START)
            {
                mNonPersistenLogicMember.mCiJiName = name;
            }
        }

    }
}
