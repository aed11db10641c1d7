/*
 * Shows a window for editing the guild's join rules: a join type stepped through three values and
 * a minimum join level stepped in fives. Open creates the 2D UI, finds its two labels, binds the
 * buttons and sets the pending values from the main player's cached union details. The step
 * handlers change those pending values and update their labels. Confirming sends the values to the
 * server, copies them into the cached union details, posts a change event and closes the window.
 * The static helper that holds the join-type step index exists only from Open until Close.
 */
using System;

using NetProto;
using UnityEngine;
namespace PridaTec
{
    public class SetUnionLimitUI : BaseUI
    {
        /// <summary>
        /// Name passed to Create2DUI; the path strings below are looked up relative to the root
        /// GameObject of the UI it creates.
        /// </summary>
        private string mUIName = "GongHuiShengQingXianZhiSheZhi";
        private string mKillEvent = "KillEvent";
        private string mBack = "Back/Close";
        private string mQueDing = "Back/QueRen";
        private string mQuXiao = "Back/QuXiao";
        private string mShenqing = "Back/XianZhiLeiXing/Des";
        private string mLevelLimit = "Back/XianZhiDengJi/Des";
        private string msqtyLeft = "Back/XianZhiLeiXing/Left";
        private string msqtyRight = "Back/XianZhiLeiXing/Right";
        private string mLevelLeft = "Back/XianZhiDengJi/Left";
        private string mLevelRight = "Back/XianZhiDengJi/Right";

        private UILabel Sqty;
        private UILabel LeveltLimt;

        private bool Shenqing = false;
        /// <summary>
        /// Pending minimum join level, set from the cached limit in Open, changed in steps of 5 by
        /// LevelLeft and LevelRight, and sent on confirm.
        /// </summary>
        private int XinzhiLevle;

        /// <summary>
        /// Pending join type, rebuilt from the step index zhi by the join-type step handlers and
        /// sent on confirm.
        /// </summary>
        private EUnionJoinType limitType;

        /// <summary>
        /// Static, so every instance of this class shares it; it is null until Open creates it and
        /// is set back to null by Close.
        /// </summary>
        public static NonPersistenLogicMember mNonPersistenLogicMember;

        private EventReceiver mEventReceiver;

        private void RegistNonPersistenEvent()
        {
           
        }

        private void UnRegistNonPersistenEvent()
        {
            
        }

        public override void Init()
        {
            // Only creates the event receiver; no UI objects exist until Open runs.
            mEventReceiver = new EventReceiver(new LogicEventHandler(OnEvent));
            mState = UIModulesState.init;
        }

        public override void UnInit()
        {
            UnRegistUpdate();
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }

        public override void Close()
        {
            // Does nothing unless the window is open, so a second Close does not call Destory on
            // the helper after it has been nulled.
            if (mState == UIModulesState.open)
            {
                UnRegistUpdate();
                UnRegistNonPersistenEvent();
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;
            }
        }
        /// <summary>
        /// Reads the event name and returns false for every event.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            evt.GetName();

            return false;
        }

        public override void Update(float deltaTime)
        {

        }

        public void Open()
        {
            // Prevents a second Open from creating another 2D UI and replacing the shared helper.
            if (mState == UIModulesState.open)
                return;

            mNonPersistenLogicMember = new NonPersistenLogicMember();

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1910, UI2DBase.IntractiveWhitSceneType.Default);
            mState = UIModulesState.open;
            RegistNonPersistenEvent();
            mUI2DBase.Show("");

            // These lookups must come after Create2DUI, because they search under its GameObject;
            // the step handlers write to both labels.
            Sqty = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mShenqing).GetComponent<UILabel>();
            LeveltLimt = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mLevelLimit).GetComponent<UILabel>();

            // The kill-event area, the close button and the cancel button all close without
            // sending anything; only the confirm button sends the new limits.
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mKillEvent).gameObject, 4, new UIEventListener.VoidDelegate[] { new UIEventListener.VoidDelegate(CloseClick) }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBack).gameObject, 4, new UIEventListener.VoidDelegate[] { new UIEventListener.VoidDelegate(CloseClick) }, null, null, false);

            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mQuXiao).gameObject, 4, new UIEventListener.VoidDelegate[] { new UIEventListener.VoidDelegate(CloseClick) }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mQueDing).gameObject, 4, new UIEventListener.VoidDelegate[] { new UIEventListener.VoidDelegate(SendChangeLimit) }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, msqtyLeft).gameObject, 4, new UIEventListener.VoidDelegate[] { new UIEventListener.VoidDelegate(SqLimitLeft) }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, msqtyRight).gameObject, 4, new UIEventListener.VoidDelegate[] { new UIEventListener.VoidDelegate(SqLimitRight) }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mLevelLeft).gameObject, 4, new UIEventListener.VoidDelegate[] { new UIEventListener.VoidDelegate(LevelLeft) }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mLevelRight).gameObject, 4, new UIEventListener.VoidDelegate[] { new UIEventListener.VoidDelegate(LevelRight) }, null, null, false);

            // The join-type label and limitType start from the join type the guild already has,
            // and the level starts from the stored limit.
            Sqty.text = StrTable.getStr((uint)100482,"Code.txt");
            limitType = PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.JoinType;
            if (limitType == EUnionJoinType.EUJT_NONE)
            {
                Sqty.text = StrTable.getStr((uint)100485, "Code.txt");
            }
            if (limitType == EUnionJoinType.EUJT_Verify)
            {
                Sqty.text = StrTable.getStr((uint)100975, "Code.txt");
            }

            // The step index starts at the stored join type and is cast back to EUnionJoinType,
            // so the enum values are assumed to be 1 to 3.
            mNonPersistenLogicMember.zhi = (int)limitType;

            // The level starts from the stored limit, so pressing right from 0 gives 5 and
            // pressing left from 30 gives 25.
            XinzhiLevle = PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.JoinLevelLimit;

            OpeningCondition mJinru = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(14);

            // A stored limit of zero or less shows string 100482 and returns before any number is
            // printed; otherwise the value is prefixed to string 100974, so 30 shows "30" followed
            // by that text.
            if (XinzhiLevle <= 0)
            {
                LeveltLimt.text = StrTable.getStr((uint)100482, "Code.txt");
                return;
            }

            LeveltLimt.text = PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.JoinLevelLimit + StrTable.getStr((uint)100974, "Code.txt");
        }

        void SqLimitLeft(GameObject obj)
        {
            // Steps the join type down with a floor of 1: from 2 it becomes 1, and further presses
            // leave it at 1. Each of the three enum values then selects its label string.
            mNonPersistenLogicMember.zhi--;
            if (mNonPersistenLogicMember.zhi <= 1)
            {
                mNonPersistenLogicMember.zhi = 1;
            }
            limitType = (EUnionJoinType) mNonPersistenLogicMember.zhi;
            
            if (limitType == EUnionJoinType.EUJT_NONE)
            {
                Sqty.text = StrTable.getStr((uint)100485, "Code.txt");
            }

            if (limitType == EUnionJoinType.EUJT_Verify)
            {
                Sqty.text = StrTable.getStr((uint)100975, "Code.txt");
            }

            if (limitType == EUnionJoinType.EUJT_ALL)
            {
                Sqty.text = StrTable.getStr((uint)100482, "Code.txt");
            }
        }

        void SqLimitRight(GameObject obj)
        {
            // Mirrors SqLimitLeft with a cap of 3: from 2 a press gives 3, and further presses
            // stay at 3.
            mNonPersistenLogicMember.zhi++;
            if (mNonPersistenLogicMember.zhi >= 3)
            {
                mNonPersistenLogicMember.zhi = 3;
            }
            limitType = (EUnionJoinType)mNonPersistenLogicMember.zhi;
            if (limitType == EUnionJoinType.EUJT_NONE)
            {
                Sqty.text = StrTable.getStr((uint)100485, "Code.txt");
            }

            if (limitType == EUnionJoinType.EUJT_Verify)
            {
                Sqty.text = StrTable.getStr((uint)100975, "Code.txt");
            }

            if (limitType == EUnionJoinType.EUJT_ALL)
            {
                Sqty.text = StrTable.getStr((uint)100482, "Code.txt");
            }
        }
        void LevelLeft(GameObject obj)
        {
            OpeningCondition mJinru = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(14);
            // Steps down by 5, so 12 becomes 7; from 3 the result would be -2, so the value is set
            // to 1 and the label shows string 100482 instead of a number.
            XinzhiLevle -= 5;
            if (XinzhiLevle <= 0)
            {
                XinzhiLevle = 1 ;
                LeveltLimt.text = StrTable.getStr((uint)100482, "Code.txt");
                return;
            }
            LeveltLimt.text = string.Format(StrTable.getStr((uint)100491, "Code.txt"), XinzhiLevle);
        }
        void LevelRight(GameObject obj)
        {

            OpeningCondition mJinru = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(14);
            // A non-positive level is reset to 0 first, so the step below lands on exactly 5.
            if (XinzhiLevle <= 0)
            {
                XinzhiLevle = 0 ;
            }
            XinzhiLevle += 5;
            // Capped at the number of entries in the role level-up table; with 100 entries, 98
            // becomes 103, is set back to 100, and a message box is shown.
            if (XinzhiLevle >= Singleton<RoleLevelUpgradeCfgMgr>.GetSingleton().mRoleLevelUpgradeCfg.Count)
            {
                XinzhiLevle = Singleton<RoleLevelUpgradeCfgMgr>.GetSingleton().mRoleLevelUpgradeCfg.Count;
                HunsiEnterUI.BoxMsg(StrTable.getStr((uint)100976, "Code.txt"));
            }
            LeveltLimt.text = string.Format(StrTable.getStr((uint)100491, "Code.txt"), XinzhiLevle);
        }


        void SendChangeLimit(GameObject obj)
        {
            // Carries the pending join type and level as they are when confirm is clicked.
            CCMsgModifyUnionJoinLimit mMsgMdfUnionJinLimit =new CCMsgModifyUnionJoinLimit();
            mMsgMdfUnionJinLimit.JoinType = limitType;
            mMsgMdfUnionJinLimit.JoinLevel = XinzhiLevle;
            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgModifyUnionJoinLimit, mMsgMdfUnionJinLimit, ENetSession.ENS_C2S);
            // The cached union details are overwritten right after sending, so reopening the
            // window starts from these values. The posted event lets other listeners refresh
            // before Close tears down the UI.
            PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.JoinType = limitType;
            PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.JoinLevelLimit = XinzhiLevle;
            Event e2 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_CHANGEINONLIMIT);
            Singleton<EventManager>.GetSingleton().PostEvent(e2);
            
            Close();
        }

        void CanleClick(GameObject obj)
        {
            Close();
        }
        void CloseClick(GameObject obj)
        {
            Close();
        }


        /// <summary>
        /// Holds the join-type step index zhi. Open overwrites its default of 2 with the stored
        /// join type, and the step handlers clamp with the literals 1 and 3 rather than reading min
        /// and max.
        /// </summary>
        public class NonPersistenLogicMember
        {
            public int min = 1;
            public int max = 3;
            public int zhi =2 ;
            public void Destory()
            {
                
            }
        }

    }
}
