/*
 * Builds the inlay configuration panel for the five formation jobs and keeps it in step with the
 * formation held in the static PlayState.CurZhenRong. The constructor wires the package, compose
 * and auto-replace buttons. In OnlyPyx mode it also shows three formation toggles gated by opening
 * conditions. It creates one JobPyxConfigUI per job 1 to 5 and greys out those that are empty or
 * beyond mLimit. A toggle change sets CurZhenRong and calls Refresh, which updates each job only
 * while the owning UI is open. Auto-replace sends a request, and on the server reply the panel
 * refreshes and plays the inlay effect on each returned slot.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using NetProto;
using ProtoBuf;

namespace PridaTec
{
    public class PyxConfigUI : SubBaseUI
    {
        /// <summary>
        /// Child paths under the root, resolved with FindChild.
        /// </summary>
        private string mPyxPackageBtn = "PyxPackage";
        private string mPyxComposeBtn = "PyxCompose";
        private string mDetailPanel = "DetailPanel/ScrollView/Table";
        private string mAutoReplace = "AutoReplace";

        public eFormationJob mCurSelectJob = eFormationJob.EFJ_MainCommander;

        public Dictionary<eFormationJob, JobPyxConfigUI> mJobConfigUI = new Dictionary<eFormationJob, JobPyxConfigUI>();
        public static bool[] mInitOpenTiShi;

        public int mLimit;

        private PyxAndFuWenConfigUI.ConfigName mConfigName;

         

        public PyxConfigUI(BaseUI baseUI, GameObject root, int limit, PyxAndFuWenConfigUI.ConfigName configName)
            : base(baseUI, root)
        {
            mConfigName = configName;
            mLimit = limit;
            UIEventListener.Get(root.transform.FindChild(mPyxPackageBtn).gameObject).onClick = OnClickPyxPackage;
            UIEventListener.Get(root.transform.FindChild(mPyxComposeBtn).gameObject).onClick = OnClickPyxCompose;
            UIEventListener.Get(root.transform.FindChild(mAutoReplace).gameObject).onClick = OnClickAutoReplace;
            if (configName == PyxAndFuWenConfigUI.ConfigName.OnlyPyx)
            {
                Transform trans = root.transform.FindChild("Toggle/ScrollView/Table");
                // The table sits two levels below "Toggle", so its grandparent is the object that
                // gets switched on.
                trans.parent.parent.gameObject.SetActive(true);
                for (int i = 1; i <= 3; i++)
                {
                    // All three toggles route their changes to ToggleConfigChange, which filters
                    // out events that do not come from the active toggle.
                    trans.FindChild(i.ToString()).gameObject.GetComponent<UIToggle>().onChange.Add(new EventDelegate(ToggleConfigChange));
                }
                OpeningCondition condition = OpeningConditionProperty.GetSingleton().GetOpeningConditionById(31);
                // Toggles "2" and "3" are hidden when their opening conditions are not reached;
                // toggle "1" always stays visible.
                if (!CommonUtils.ReachCondition(condition.gKCondition, condition.levelCondition, condition.arenaStage, condition.victoryCount, true))
                {
                    trans.FindChild((2).ToString()).gameObject.SetActive(false);
                }
                condition = OpeningConditionProperty.GetSingleton().GetOpeningConditionById(30);
                if (!CommonUtils.ReachCondition(condition.gKCondition, condition.levelCondition, condition.arenaStage, condition.victoryCount, true))
                {
                    trans.FindChild((3).ToString()).gameObject.SetActive(false);
                }
                root.transform.FindChild(mPyxPackageBtn).gameObject.SetActive(false);
                root.transform.FindChild(mPyxComposeBtn).gameObject.SetActive(false);
            }

            //判断当前已装备穆阴数是否达到上限
            int allNum = 0;
            Transform content = root.transform.FindChild(mDetailPanel);
            EmBattleInfo embattleInfo = PlayState.mainPlayer.mCompleteMember.
                EmBattles[(int)
                PlayState.mainPlayer.mCompleteMember.GetFormationType(PlayState.CurZhenRong)];
            // Jobs 1 to 5 serve both as dictionary keys and as the child names "1" to "5" in the
            // root and in the detail table.
            for (int i = 1; i < 6; i++)
            {
                JobPyxConfigUI jobConfig = new JobPyxConfigUI(baseUI, root.transform.FindChild(i.ToString()).gameObject, content.FindChild(Convert.ToString(i)), (eFormationJob)i);
                mJobConfigUI.Add((eFormationJob)i, jobConfig);
                if (embattleInfo.mEmWuJiang[i] != 0)
                {
                    allNum++;
                }
                // allNum counts the occupied jobs seen so far, so only the first mLimit occupied
                // jobs stay lit. With mLimit 2, jobs 1, 2 and 3 occupied and job 4 empty: jobs 1
                // and 2 are normal, job 3 is grey because allNum is 3, and job 4 is grey because
                // it is empty.
                if (allNum <= mLimit && embattleInfo.mEmWuJiang[i] != 0)
                {
                    jobConfig.SetDiBanGrey(false);
                }
                else
                {
                    jobConfig.SetDiBanGrey(true);
                }
            }
        }

        public override void Destory()
        {
            foreach (KeyValuePair<eFormationJob, JobPyxConfigUI> item in mJobConfigUI)
            {
                item.Value.Destory();
            }
            base.Destory();
        }

        void OnClickAutoReplace(GameObject go)
        {
            MsgMoWenCopy msg = new MsgMoWenCopy();
            msg.type = PlayState.CurZhenRong;
            NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CSMsgMoWenAutoReplace, msg, ENetSession.ENS_C2S);
            // Puts the button into its waiting state until AutoReplaceReturn calls SeverReturn.
            go.GetComponent<UIWaitSeverButton>().WaitSever();
        }

        public void AutoReplaceReturn(MsgPutOnMoWenList info)
        {
            mRoot.transform.FindChild(mAutoReplace).gameObject.GetComponent<UIWaitSeverButton>().SeverReturn();
            // The button is released first. Only the first entry's page index is compared with the
            // current formation, and a reply for another formation is dropped.
            if (info.list.Count == 0 || info.list[0].index.page_idx != (int)PlayState.CurZhenRong)
            {
                return;
            }
            Refresh();
            for (int i = 0; i < info.list.Count; i++)
            {
                MsgPutOnFuWenInfo msg = info.list[i];
                // kw_index selects the job, and mw_pos is 1-based, so position 1 maps to array
                // index 0.
                mJobConfigUI[(eFormationJob)msg.index.kw_index].mPyxInlaySite[(int)msg.index.mw_pos - 1].PlayInlayEffect();
            }
        }

        public void Refresh()
        {
            for (int i = 1; i < 6; i++)
            {
                RefreshContent((eFormationJob)i);
            }
        }

        public void RefreshContent(eFormationJob job)
        {
            // Refreshes are skipped while the module is not open.
            if (mBaseUI.mState == UIModulesState.open)
            {
                mJobConfigUI[job].Refresh();
            }
        }

        void OnClickPyxPackage(GameObject go)
        {
            NewUIModulesManager.GetSingleton().GetUIModules<PyxSmeltUI>().Open(false);
        }

        void OnClickPyxCompose(GameObject go)
        {
            NewUIModulesManager.GetSingleton().GetUIModules<PyxComposeUI>().Open();
        }

        /// <summary>
        /// Counts accepted toggle changes; the first one plays no click sound, and every later one
        /// does.
        /// </summary>
        public int count = 0;
        private void ToggleConfigChange()
        {
            UIToggle toggle = UIToggle.GetActiveToggle(12);
            // Only the toggle that is now on is handled. Calls raised by a toggle turning off, or
            // by a different toggle while UIToggle.current is set, return early.
            if (toggle == null || !toggle.value || (UIToggle.current != toggle && UIToggle.current != null))
                return;
            count++;
            if (count != 1)
            {
                UISoundManager.GetSingleton().PlayUISound("UISounds/UIS_001", UISoundManager.UISoundType._force, 0f);
            }
            if (toggle.gameObject.name.Equals("1"))
            {
                PlayState.CurZhenRong = eFormationType.FORMATION_TYPE_NORMAL;
            }
            else if (toggle.gameObject.name.Equals("2"))
            {
                PlayState.CurZhenRong = eFormationType.FORAMTION_TYPE_ARENA_OFFLINE_DEF;
            }
            else if (toggle.gameObject.name.Equals("3"))
            {
                PlayState.CurZhenRong = eFormationType.FORMATION_TYPE_ARENA_1;
            }
            // Every job reads CurZhenRong, so all five are refreshed after it changes.
            Refresh();
        }
    }
}
