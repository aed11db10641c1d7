using NetProto;
using UnityEngine;

namespace PridaTec
{
    /// <summary>
    /// Defeat screen of a stage fight, the counterpart of WinUI. Open takes the WinUI.ContinueType
    /// that the continue button follows: BackMainCity asks the server for the way back to town,
    /// OpenGuanKa returns to the stage (or trial) selection. The battle report button opens the
    /// statistics of the fight.
    /// </summary>
    public class FailUI : BaseUI
    {
        private string mUIName = "Fail";
        private string mContinue = "CenTer/ConTinue";
        private string mZhanBao = "CenTer/ZhanBao";

        private class NonPersistenLogicMember
        {
            public WinUI.ContinueType mContinueType = WinUI.ContinueType.BackMainCity;
        };
        private NonPersistenLogicMember mNonPersistenLogicMember;

        private EventReceiver mEventReceiver;

        /// <summary>
        /// The statistics the server sends back for the battle report arrive while open only.
        /// </summary>
        private void RegistNonPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.BASECONTROLLEREVENT);
        }

        private void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.BASECONTROLLEREVENT);
        }

        public override void Init()
        {
            mEventReceiver = new EventReceiver(OnEvent);
            mState = UIModulesState.init;
        }

        public override void UnInit()
        {
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// param[0] is the WinUI.ContinueType. A second Open while open is ignored.
        /// </summary>
        public void Open(params object[] param)
        {
            if (mState == UIModulesState.open)
            {
                return;
            }
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            if (param != null && param.Length > 0 && param[0] is WinUI.ContinueType)
            {
                mNonPersistenLogicMember.mContinueType = (WinUI.ContinueType)param[0];
            }

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1910, UI2DBase.IntractiveWhitSceneType.Default);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mContinue).gameObject, 4, new UIEventListener.VoidDelegate[] { ContinueOnClick }, null);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mZhanBao).gameObject, 4, new UIEventListener.VoidDelegate[] { ZhanBaoOnClick }, null);

            Singleton<RegionBackGroundMusic>.GetSingleton().StopSceneMusic();
            Singleton<SoundManager>.GetSingleton().PlayMusic("SceneMusic/Fail_01");

            mUI2DBase.Show("");
            mState = UIModulesState.open;
            RegistNonPersistenEvent();
        }

        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                UnRegistNonPersistenEvent();
                mNonPersistenLogicMember = null;
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;
            }
        }

        public override void Update(float deltaTime)
        {
        }

        private void ZhanBaoOnClick(GameObject obj)
        {
            // In server-side real PVP the statistics come from the server (BASECONTROLLEREVENT).
            if (GameManager.GetSingleton().IsServerRealPVP)
            {
                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CSMsgRequestCombatStatisticsInfo, null);
            }
            else
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ZhanDouTongJiUI>().Open(ZhanDouTongJiUI.WinFailType.fail, BaseController.listBattleTongJi);
            }
        }

        private void ContinueOnClick(GameObject obj)
        {
            if (mNonPersistenLogicMember.mContinueType == WinUI.ContinueType.OpenGuanKa && !API_Region.BackToDatingInNormalFB)
            {
                // Closed before the next screen opens, as WinUI does.
                Close();
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().Open();
                if (Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg(PlayState.regionResId).mType == PublicEnum.ERegionType.ETR_SHI_LIAN)
                {
                    ShiLianMainUI.Instance().Open();
                }
                else
                {
                    ChapterGuanKaControl.OpenGuanKa(ChapterGuanKaControl.OpenGuanKaType.Normal, 1, 1, EFBRegionLevel.EFBRL_NORMAL);
                }
                Singleton<RegionBackGroundMusic>.GetSingleton().PlayMainCityMusic();
            }
            else
            {
                // The screen stays up until the town scene replaces it.
                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestBackMainCity, null);
            }
        }

        private bool OnEvent(Event evt)
        {
            if (mState == UIModulesState.open && evt.GetName() == EEventName.BASECONTROLLEREVENT)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ZhanDouTongJiUI>().Open(ZhanDouTongJiUI.WinFailType.fail, BaseController.listBattleTongJi);
            }
            return true;
        }
    }
}
