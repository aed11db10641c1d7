/*
 * Shows a result panel for a daily activity run: Open builds the 2D UI from the NELYFail prefab,
 * binds its two buttons and caches its labels, and refresh or refresh1 then fill it from server
 * messages. Both refresh methods call Open first, so they work whether or not the panel is already
 * up. Init must run before Open, because Open registers BASECONTROLLEREVENT on the receiver that
 * Init creates. Close undoes Open and does nothing unless the panel is open. The shared static
 * flag NELYSystemUI.mIsSaoDang hides one button and changes what the other does.
 */
using NetProto;
using System;
using UnityEngine;

namespace PridaTec
{
    public class NELYFailUI : BaseUI
    {
        string mUIName = "NELYFail";
        /// <summary>
        /// Transform paths under the created prefab root, resolved with GetTransform or
        /// GetComponent each time they are used.
        /// </summary>
        private string mFenShu = "CenTer/beMaster/FenShuLabel/FenShu";
        private string mJiangLi = "CenTer/beMaster/JiangLilabel/Jiangli";
        private string mPoJiLu = "CenTer/PoJiLu";
        private string mPoJiLuLabel = "CenTer/PoJiLu/Label";
        private string mJiXu = "CenTer/ConTinue";
        private string mNandu = "CenTer/NanDu/Label";
        private string mZhanBao = "CenTer/ZhanBao";

        /// <summary>
        /// Holds the widget references for one open cycle; Open creates it and Close drops it, so
        /// none of its fields are valid while the panel is closed.
        /// </summary>
        private class NonPersistenLogicMember
        {
            public UILabel JiangLi;
            public UILabel PoJilu;
            /// <summary>
            /// Set by refresh from msg.Mark, not by Open.
            /// </summary>
            public TexNumberUI texNumber;
            public UILabel Nandu;


            public void Destory()
            {
                
            }
        };
        private NonPersistenLogicMember mNonPersistenLogicMember;


        private class PersistenLogicMember
        {
        };
        /// <summary>
        /// Created in Init and kept across open and close cycles; it declares no members.
        /// </summary>
        private PersistenLogicMember mPersistenLogicMember;
        private EventReceiver mEventReceiver;

        /// <summary>
        /// Registered in Open and unregistered in Close, so OnEvent only receives
        /// BASECONTROLLEREVENT while the panel exists.
        /// </summary>
        private void RegistNonPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.BASECONTROLLEREVENT);
            
        }
        private void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.BASECONTROLLEREVENT);
            
        }
        private void RegistPersistenEvent()
        {
            
        }
        private void UnRegistPersistenEvent()
        {
            
        }

        //2DUI的初始化
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(OnEvent);
            RegistPersistenEvent();
            mState = UIModulesState.init;
        }
        //2DUI的反初始化
        public override void UnInit()
        {
            UnRegistPersistenEvent();
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }
        public void Open()
        {
            // Returning early keeps refresh and refresh1 from rebuilding the panel or counting
            // another entry when it is already shown.
            if (mState == UIModulesState.open)
            { return; }
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mUI2DBase = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1910, UI2DBase.IntractiveWhitSceneType.Default);
            mUI2DBase.Show("");
            mState = UIModulesState.open;
            UIButtonDelayMgr.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mJiXu).gameObject, 4, new UIEventListener.VoidDelegate[] { JiXu });
            UIButtonDelayMgr.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mZhanBao).gameObject, 4, new UIEventListener.VoidDelegate[] { ZhanBao});
            // The ZhanBao button is hidden whenever mIsSaoDang is set; refresh shows it again only
            // for E_DAT_DAZHUANG results when that flag is clear.
            if (NELYSystemUI.mIsSaoDang)
            {
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mZhanBao).gameObject.SetActive(false);
            }


            mNonPersistenLogicMember.JiangLi = mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mJiangLi);
           mNonPersistenLogicMember.PoJilu = mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mPoJiLuLabel);
           mNonPersistenLogicMember.Nandu = mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mNandu);
            RegistNonPersistenEvent();
            // Runs once per actual opening, since repeated Open calls return before reaching it.
            PlayState.mainPlayer.Attribute.EnterDailyActCount += 1;
        }
        public void refresh(CCMsgResultDailyActToclinet msg, DailyActivityType leixing)
        {
            // Ensures the panel and mNonPersistenLogicMember exist before the labels below are
            // written.
            Open();
            if (leixing == DailyActivityType.E_DAT_DAZHUANG)
            {
                if (!NELYSystemUI.mIsSaoDang)
                {
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mZhanBao).gameObject.SetActive(true);
                }
                NewUIModulesManager.GetSingleton().GetUIModules<DaZhuangBattleUI>().refreshFenShu(msg.Mark);
            }
            // With an extra score the label shows both parts, e.g. Score 120 and ExScore 30 give
            // "120 [00FF00FF]+30"; a zero or negative ExScore shows only the score.
            if (msg.ExScore > 0)
            {
                mNonPersistenLogicMember.JiangLi.text = msg.Score.ToString() + " [00FF00FF]+" + msg.ExScore.ToString();
            }
            else
            {
                mNonPersistenLogicMember.JiangLi.text = msg.Score.ToString();
            }
            // A new TexNumberUI is made on each call and replaces the previous reference.
            mNonPersistenLogicMember.texNumber = new TexNumberUI(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mFenShu).gameObject, msg.Mark);
            // The level table is indexed by the activity type's integer value minus one, so a type
            // whose value is 2 reads element 1.
            DailyActivityLevel d = (DailyActivityLevel)PlayState.mainPlayer.Attribute.CurDailyActLevel[(int)leixing - 1];
            string str = "";
            // NONE and NOMRAL share one string; any level not listed leaves str empty, which
            // clears the label.
            switch (d)
            {
                case DailyActivityLevel.E_DAL_NONE:
                case DailyActivityLevel.E_DAL_NOMRAL:
                    str = StrTable.getStr(100743);
                    break;
                case DailyActivityLevel.E_DAL_DIFFICULTY:
                    str = StrTable.getStr(100744);
                    break;
                case DailyActivityLevel.E_DAL_NIGHTMARE:
                    str = StrTable.getStr(100774);
                    break;
                case DailyActivityLevel.E_DAL_FOUR:
                    str = StrTable.getStr(100785);
                    break;
                case DailyActivityLevel.E_DAL_FIVE:
                    str = StrTable.getStr(100786);
                    break;
            }
            mNonPersistenLogicMember.Nandu.text = str;
        }

        public void refresh1(MsgDailyActOverRecord msg)
        {
            Open();
            // The PoJiLu node is shown only when overrecord is true; its label is a format string
            // filled with one per-type text, which stays empty for types other than the three
            // listed.
            if (msg.overrecord)
            {
                CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mPoJiLu).gameObject, true);
                string str = "";
                switch (msg.type)
                {
                    case DailyActivityType.E_DAT_PAOKU:
                        str = StrTable.getStr(100775);
                        break;
                    case DailyActivityType.E_DAT_DAZHUANG:
                        str = StrTable.getStr(100776);
                        break;
                    case DailyActivityType.E_DAT_ZHAOCHA:
                        str = StrTable.getStr(100777);
                        break;
                }
                mNonPersistenLogicMember.PoJilu.text = string.Format(StrTable.getStr(100778), str);
            }
        }
        private void ZhanBao(GameObject go)
        {
            // In real-PVP server mode the statistics are requested from the server with no
            // payload; otherwise ZhanDouTongJiUI opens at once in fail mode with the local list.
            if (GameManager.GetSingleton().IsServerRealPVP)
            {
                NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CSMsgRequestCombatStatisticsInfo, null, ENetSession.ENS_C2S);
            }
            else
            {
                NewUIModulesManager.GetSingleton().GetUIModules<ZhanDouTongJiUI>().Open(ZhanDouTongJiUI.WinFailType.fail, BaseController.listBattleTongJi);
            }
        }
        private void JiXu(GameObject go)
        {
            // In mIsSaoDang mode the panel closes, clears the flag and refreshes NELYSystemUI,
            // with no network request.
            if (NELYSystemUI.mIsSaoDang)
            {
                this.Close();
                NELYSystemUI.mIsSaoDang = false;
                NewUIModulesManager.GetSingleton().GetUIModules<NELYSystemUI>().Refresh();
                return;
            }
            // Otherwise the return target is recorded on PlayState before the back-to-main-city
            // request is sent, and then the panel closes.
            PlayState.mReturnMainCity = PlayState.returnMainCity.NELY;
            NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestBackMainCity, null, ENetSession.ENS_C2S);
            Close();

        }
        private void OnClickClose(GameObject go)
        {
            Close();
        }
        public override void Close()
        {
            // Teardown reverses Open: events first so OnEvent stops, then cached references, then
            // the UI object; the state check makes a second Close do nothing.
            if (mState == UIModulesState.open)
            {
                UnRegistNonPersistenEvent();
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;
                mUI2DBase.Hide();
                UIManager.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;
            }
        }
        private bool OnEvent(Event evt)
        {
            if (mState == UIModulesState.open)
            {
                if (evt.GetName() == EEventName.BASECONTROLLEREVENT)
                {
                    // Removes every entry whose mMonsterCfg is set, stepping i back after each
                    // removal because later items shift down; e.g. [A(cfg), B(cfg), C(null)]
                    // removes A at 0, then B, which has moved to 0, leaving [C].
                    for (int i = 0; i < BaseController.listBattleTongJi.Count; i++)
                    {
                        if (BaseController.listBattleTongJi[i].mMonsterCfg != null)
                        {
                            BaseController.listBattleTongJi.RemoveAt(i);
                            i--;
                        }
                    }
                    // The removals were made on the shared static list itself, so they remain
                    // after this call.
                    NewUIModulesManager.GetSingleton().GetUIModules<ZhanDouTongJiUI>().Open(ZhanDouTongJiUI.WinFailType.fail, BaseController.listBattleTongJi);
                }
               
            }
            // Always returns false, whatever the event.
            return false;
        }
        public override void Update(float deltaTime)
        {
        }
    }
}
