/*
 * Shows the union log: it requests the log list when opened and builds one text row per message,
 * job change or support entry. Open creates the window, sends a request with no body and registers
 * for UNION_LOGLIST. The reply reaches OnEvent, which looks up the table and calls refresh. Close
 * unregisters the event and destroys the window. Init must run first to create the event receiver.
 */
using UnityEngine;
using System;
using NetProto;
using ProtoBuf;
using ResourceControl;

namespace PridaTec
{
    public class UnionRiZhi : BaseUI
    {
        /// <summary>
        /// Per-open state, created in Open and dropped in Close. mUITable stays null until the
        /// first log reply arrives.
        /// </summary>
        class NonPersistenLogicMember
        {
            public UITable mUITable = null;
            public void Destory()
            {

            }
        }
        class PersistenLogicMember
        {

        }

        /// <summary>
        /// mUIName and mItem are the window and row prefab names. The rest are child paths under
        /// the window root.
        /// </summary>
        private string mUIName = "GongHuiRiZhi";
        private string mTable = "Back/ScrollView/Table";
        private string mClose = "Back/Close";
        private string mKill = "KillEvent";
        private string mItem = "GongHuiRiZhiItem";
        private string mIsKong = "Back/IsEmpty";
        

        private NonPersistenLogicMember mNonPersistenLogicMember = null;
        private PersistenLogicMember mPersistenLogicMember = null;
        private EventReceiver mEventReceiver = null;

        private void RegistNonPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.UNION_LOGLIST);
        }

        private void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.UNION_LOGLIST);
        }

        private void RegistPersistenEvent()
        {
        }

        private void UnRegistPersistenEvent()
        {
        }
        
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(OnEvent);
            RegistPersistenEvent();
            mState = UIModulesState.init;
        }
        
        public override void UnInit()
        {
            UnRegistPersistenEvent();
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// Returns early if already open. It binds both the close button and the KillEvent object
        /// to guanbi, so either one closes the window.
        /// </summary>
        public void Open()
        {
            if (mState == UIModulesState.open)
            {
                return;
            }
            
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            // Created at depth 5000. Unlike some screens, it does not hide the other UIs.
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_5000, UI2DBase.IntractiveWhitSceneType.Default);
            mUI2DBase.Show();
            mState = UIModulesState.open;
            // The log request is sent with a null body.
            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CSMsgRequestUnionLog, null, ENetSession.ENS_C2S);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mClose).gameObject
                     , ButtonCustom.EType.Click, new UIEventListener.VoidDelegate[] { guanbi }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mKill).gameObject
                     , ButtonCustom.EType.None, new UIEventListener.VoidDelegate[] { guanbi }, null, null, false);
            RegistNonPersistenEvent();
        }

        public void guanbi(GameObject go)
        {
            Close();
        }

        /// <summary>
        /// Sorts the logs newest first, then adds rows to the table for each entry. One entry can
        /// yield up to three rows: a common message, a job change and a support record, each
        /// prefixed with its age text. It requires mUITable to be set, which OnEvent does before
        /// calling this.
        /// </summary>
        public void refresh(NetProto.MsgUnionLogList logList)
        {
            bool isEmpty = true;
            // The comparator returns -1 when a has the larger timestamp, so the order is
            // descending by log_time_stamp.
            logList.union_log_list.Sort((a, b) => a.log_time_stamp > b.log_time_stamp ? -1 : a.log_time_stamp == b.log_time_stamp ? 0 : 1);

            // The row prefab is loaded once and reused as the template for every row.
            GameObject objRiZhi = ResourceControl.ResourceManager.loadImmediateCareLocal(mItem,
                    typeof(GameObject), ResourceControl.ResourceType.PREFAB, "Resources", ResourceControl.AssetBundleFileExistLevel.Level1).Asset as GameObject;

            for (int i = 0; i < logList.union_log_list.Count; i++)
            {
                string times="";
                // The age is the current Unix seconds minus the log's timestamp.
                System.TimeSpan timeSpan = System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
                double margin = timeSpan.TotalSeconds - (double)logList.union_log_list[i].log_time_stamp;
                // For example, an age of 7300 seconds gives h=2, m=1, which selects the hours
                // format.
                int h = (int)(margin) / 3600;
                int m = (int)((margin - h * 3600))/60 ;
                // Ages over 24 hours show whole days. For example, 90000 seconds gives h=25 and
                // d=1. Ages under a minute, including negative ones, use the fixed string.
                if (h > 24)
                {
                    int d = h / 24;
                    times = string.Format(StrTable.getStr(101117), d);
                }
                else if (h != 0)
                {
                    times = string.Format(StrTable.getStr(101118), h);
                }
                else if (m > 0)
                {
                    times = string.Format(StrTable.getStr(101119), m);
                }
                else
                {
                    times = StrTable.getStr(101120);
                }

                // Only a non-empty common message produces a row.
                if (logList.union_log_list[i].common_msg != "")
                {
                    isEmpty = false;
                    GameObject row = global::NGUITools.AddChild(mNonPersistenLogicMember.mUITable.gameObject, objRiZhi);
                    row.GetComponent<UILabel>().text = times + logList.union_log_list[i].common_msg;
                    float height = row.GetComponent<UIWidget>().localSize.y;
                    // Sizes the collider from the label's measured height. It is centred halfway
                    // down the row and is 10 units taller than the text, with a fixed width of
                    // 337.
                    row.GetComponent<BoxCollider>().center = new Vector3(168, -height / 2, 0);
                    row.GetComponent<BoxCollider>().size = new Vector3(337, height + 10, 1);
                }
                
                if (logList.union_log_list[i].change_job != null)
                {
                    isEmpty = false;
                    GameObject row = global::NGUITools.AddChild(mNonPersistenLogicMember.mUITable.gameObject, objRiZhi);
                    string refreshJob = "";
                    // The new job maps to one of four strings. Any other value leaves the job text
                    // empty.
                    if (logList.union_log_list[i].change_job.new_job == EUnionJob.EUJ_Leader)
                    {
                        refreshJob = StrTable.getStr(101053);
                    }
                    if (logList.union_log_list[i].change_job.new_job == EUnionJob.EUJ_CoLeader)
                    {
                        refreshJob = StrTable.getStr(101054);
                    }
                    if (logList.union_log_list[i].change_job.new_job == EUnionJob.EUJ_Elder)
                    {
                        refreshJob = StrTable.getStr(101121);
                    }
                    if (logList.union_log_list[i].change_job.new_job == EUnionJob.EUJ_Member)
                    {
                        refreshJob = StrTable.getStr(101122);
                    }
                    row.GetComponent<UILabel>().text = string.Format(StrTable.getStr(101123), times + logList.union_log_list[i].change_job.src_player_name, logList.union_log_list[i].change_job.target_player_name, refreshJob);
                    float height = row.GetComponent<UIWidget>().localSize.y;
                    row.GetComponent<BoxCollider>().center = new Vector3(168, -height / 2, 0);
                    row.GetComponent<BoxCollider>().size = new Vector3(337, height + 10, 1);
                }
                
                if (logList.union_log_list[i].support != null)
                {
                    isEmpty = false;
                    GameObject row = global::NGUITools.AddChild(mNonPersistenLogicMember.mUITable.gameObject, objRiZhi);
                    // Looks up the supported card's name and quality so that the name is shown in
                    // its quality colour.
                    string name = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)logList.union_log_list[i].support.wj_index).strName;
                    PinZhi pz = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)logList.union_log_list[i].support.wj_index).mPinZhi;
                    row.GetComponent<UILabel>().text = string.Format(StrTable.getStr(101124),times + logList.union_log_list[i].support.supportor, logList.union_log_list[i].support.requester, logList.union_log_list[i].support.card_cnt, CommonUtils.QualityTextColor(name, pz));
                    float height = row.GetComponent<UIWidget>().localSize.y;
                    row.GetComponent<BoxCollider>().center = new Vector3(168, -height / 2, 0);
                    row.GetComponent<BoxCollider>().size = new Vector3(337, height + 10, 1);
                }
            }
            // The empty placeholder is shown only when no entry produced a row.
            if (isEmpty)
            {
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mIsKong).gameObject.SetActive(true);
            }
            else
            {
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mIsKong).gameObject.SetActive(false);
            }
            // Lays out the newly added rows in the table.
            mNonPersistenLogicMember.mUITable.Reposition();
        }
        
        /// <summary>
        /// Does nothing unless open. It unregisters the log event before dropping per-open state
        /// and destroying the window.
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
            }
        }
        
        //事件处理  
        //事件托管
        bool OnEvent(Event evt)
        {
            EEventName name = evt.GetName();
            switch (name)
            {
                case EEventName.UNION_LOGLIST:
                    MsgUnionLogList logList = evt.GetParam("info") as MsgUnionLogList;
                    // The table is found here, not in Open, and stored before refresh, which adds
                    // rows to it.
                    mNonPersistenLogicMember.mUITable = mUI2DBase.GetComponent<UITable>(mUI2DBase.GameObject.transform, mTable);
                    refresh(logList);
                    break;
            }
            return false;
        }

        public override void Update(float deltaTime)
        {

        }
    }
}
