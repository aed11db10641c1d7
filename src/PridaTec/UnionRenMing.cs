/*
 * Shows a union appointment panel for one member and sends job-change requests for that member.
 * Open builds the 2D UI, stores the target's UnionMemberInfo in the static
 * NonPersistenLogicMember, binds the close and appointment buttons, then greys or hides buttons
 * based on the viewer's own job and the permission record for that job. Each appointment handler
 * either rejects the request with a short prompt when a cap is full, or edits the stored job,
 * sends MsgChangeUnionJob and calls Close. Close tears down the UI and nulls the shared logic
 * object, so every read of mInfo has to happen before it.
 */
using UnityEngine;
namespace PridaTec
{
    public class UnionRenMing : BaseUI
    {

        /// <summary>
        /// Prefab name passed to Create2DUI in Open.
        /// </summary>
        private string mUIName = "GongHuiRenMingZhiWei";
        private string mKillEvent = "KillEvent";

        /// <summary>
        /// Child paths under the UI root, resolved through GetTransform and GetComponent in Open,
        /// so they have to match the prefab's hierarchy.
        /// </summary>
        private string mQuXiao = "Back/QuXiao";
        private string mClose = "Back/Close";
        /// <summary>
        /// Each appointment button has QuanXian and Count children, which Open shows or hides
        /// according to the viewer's permission level.
        /// </summary>
        private string mHuiZhang = "Back/HuiZhang";
        private string mHuiZhangQuanXian = "Back/HuiZhang/QuanXian";
        private string mHuiZhangCount = "Back/HuiZhang/Count";
        private string mFuHuiZhang = "Back/FuHuiZhang";
        private string mFuHuiZhangQuanXian = "Back/FuHuiZhang/QuanXian";
        private string mFuHuiZhangCount = "Back/FuHuiZhang/Count";
        private string mJingYing = "Back/JingYing";
        private string mJingYingQuanXian = "Back/JingYing/QuanXian";
        private string mJingYingCount = "Back/JingYing/Count";
        private string mChengYuan = "Back/ChengYuan";
        private string mChengYuanQuanXian = "Back/JingYing/QuanXian";
        private string mChengYuanCount = "Back/JingYing/Count";
        private string mLeiRong = "Back/LeiRong/Label";
        private string mInPut = "Back/LeiRong";

        /// <summary>
        /// Static, so one instance is shared by every UnionRenMing object; Open creates it and
        /// Close destroys and nulls it, so it is non-null only while a panel is open.
        /// </summary>
        public static NonPersistenLogicMember mNonPersistenLogicMember;
        //事件监听
        private EventReceiver mEventReceiver;

        //注册全局事件
        private void RegistNonPersistenEvent()
        {

        }

        //注销全局事件
        private void UnRegistNonPersistenEvent()
        {
        }

        //资源初始化(加载资源)
        public override void Init()
        {
            // The receiver routes events to OnEvent.
            mEventReceiver = new EventReceiver(OnEvent);

            //状态初始化
            mState = UIModulesState.init;
        }

        //动态资源释放(释放资源)
        public override void UnInit()
        {
            // UnInit does not touch mUI2DBase; it only stops updates and drops the receiver.
            UnRegistUpdate();

            mEventReceiver = null;

            //状态初始化
            mState = UIModulesState.unInit;
        }

        //关闭操作
        public override void Close()
        {
            // Because of this guard a second Close does nothing, since the state is already close
            // after the first call; the appointment handlers rely on this when they call Close
            // after sending.
            if (mState == UIModulesState.open)
            {
                UnRegistUpdate();

                UnRegistNonPersistenEvent();


                // Once this is null, anything reading mNonPersistenLogicMember.mInfo would fail,
                // which is why each handler reads mInfo before it calls Close.
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;


                //关闭UI
                mUI2DBase.Hide();
                // The UI is hidden before it is destroyed, and the reference is cleared so that
                // the next Open creates a fresh one.
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;

                //状态修改
                mState = UIModulesState.close;
            }
        }

        //打开操作
        public void Open(UnionMemberInfo info)
        {
            // Opening while already open ignores the new info, so the panel keeps showing the
            // member it was first opened for.
            if (mState == UIModulesState.open)
            {
                return;
            }

            // Created before the UI and before the state flips to open.
            mNonPersistenLogicMember = new NonPersistenLogicMember();

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1910, UI2DBase.IntractiveWhitSceneType.Default);

            //状态修改
            mState = UIModulesState.open;

            //注册常规事件
            RegistNonPersistenEvent();

            mUI2DBase.Show("");

            // The button handlers bound below read this info only when clicked, but the permission
            // and layout code further down reads it immediately.
            mNonPersistenLogicMember.mInfo = info;

            Transform root = mUI2DBase.GameObject.transform;

            //关闭按钮
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(root, mKillEvent).gameObject, 0,
                new UIEventListener.VoidDelegate[1] { back }, null, null, false);
            // All three close controls (KillEvent, QuXiao, Close) share the back handler; they
            // pass 0 as the third Bind argument, while the appointment buttons pass 4.
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(root, mQuXiao).gameObject, 0,
                new UIEventListener.VoidDelegate[1] { back }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(root, mClose).gameObject, 0,
                new UIEventListener.VoidDelegate[1] { back }, null, null, false);
            //任命按钮
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(root, mHuiZhang).gameObject, 4,
                new UIEventListener.VoidDelegate[1] { RMhuizhang }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(root, mFuHuiZhang).gameObject, 4,
                new UIEventListener.VoidDelegate[1] { RMfuhuizhang }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(root, mJingYing).gameObject, 4,
                new UIEventListener.VoidDelegate[1] { RMjingying }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(root, mChengYuan).gameObject, 4,
                new UIEventListener.VoidDelegate[1] { RMChengYuan }, null, null, false);

            // The permission record is looked up by the viewer's own job cast to int. When the
            // viewer's job enum value is not greater than the target's (equal jobs, for example),
            // the three upper buttons are disabled, greyed and their counts hidden. Open then
            // returns early, skipping both the permission branch and the CoLeader/Elder layout
            // changes, and the ChengYuan button stays bound and untouched.
            UnionQuanXian quanxian = Singleton<UnionQuanXianMgr>.GetSingleton().GetQuanXianByZhiWei((int)PlayState.mainPlayer.Attribute.mEUnionJob);

            //管理层不可以操作
            if (PlayState.mainPlayer.Attribute.mEUnionJob <= mNonPersistenLogicMember.mInfo.Job)
            {
                mUI2DBase.GetTransform(root, mHuiZhangCount).gameObject.SetActive(false);
                mUI2DBase.GetTransform(root, mFuHuiZhangCount).gameObject.SetActive(false);
                mUI2DBase.GetTransform(root, mJingYingCount).gameObject.SetActive(false);

                mUI2DBase.GetComponent<BoxCollider>(root, mHuiZhang).enabled = false;
                mUI2DBase.GetComponent<BoxCollider>(root, mFuHuiZhang).enabled = false;
                mUI2DBase.GetComponent<BoxCollider>(root, mJingYing).enabled = false;

                CommonUtils.NewGreyIcon(mUI2DBase.GetComponent<UISprite>(root, mHuiZhang));
                CommonUtils.NewGreyIcon(mUI2DBase.GetComponent<UISprite>(root, mFuHuiZhang));
                CommonUtils.NewGreyIcon(mUI2DBase.GetComponent<UISprite>(root, mJingYing));
                return;
            }

            //权限判断
            if (quanxian.GengGaiZhiWei == 3)//会长权限
            {
                // When GengGaiZhiWei is 3, all three buttons stay enabled, the QuanXian markers
                // are hidden and the counts show current/cap; for example, one co-leader with a
                // cap of 2 gives "1/2", while the leader slot is always "1/1".
                mUI2DBase.GetTransform(root, mHuiZhangQuanXian).gameObject.SetActive(false);
                mUI2DBase.GetTransform(root, mFuHuiZhangQuanXian).gameObject.SetActive(false);
                mUI2DBase.GetTransform(root, mJingYingQuanXian).gameObject.SetActive(false);

                mUI2DBase.GetComponent<UILabel>(root, mHuiZhangCount).text = "1/1";
                mUI2DBase.GetComponent<UILabel>(root, mFuHuiZhangCount).text = PlayState.mainPlayer.mCompleteMember.GetFuHuiZhangCount() + "/" + Union.GetSingleton().FuHuiZhangCount;
                mUI2DBase.GetComponent<UILabel>(root, mJingYingCount).text = PlayState.mainPlayer.mCompleteMember.GetJingYingCount() + "/" + Union.GetSingleton().ZhangLaoCount;
            }
            else if (quanxian.GengGaiZhiWei == 1)//副会长权限
            {
                // When GengGaiZhiWei is 1, only JingYing stays clickable and shows its count; the
                // leader and co-leader buttons are disabled and greyed, with their counts hidden.
                mUI2DBase.GetTransform(root, mHuiZhangCount).gameObject.SetActive(false);
                mUI2DBase.GetTransform(root, mFuHuiZhangCount).gameObject.SetActive(false);

                mUI2DBase.GetComponent<BoxCollider>(root, mHuiZhang).enabled = false;
                mUI2DBase.GetComponent<BoxCollider>(root, mFuHuiZhang).enabled = false;

                CommonUtils.NewGreyIcon(mUI2DBase.GetComponent<UISprite>(root, mHuiZhang));
                CommonUtils.NewGreyIcon(mUI2DBase.GetComponent<UISprite>(root, mFuHuiZhang));

                mUI2DBase.GetTransform(root, mJingYingQuanXian).gameObject.SetActive(false);

                mUI2DBase.GetComponent<UILabel>(root, mJingYingCount).text = PlayState.mainPlayer.mCompleteMember.GetJingYingCount() + "/" + Union.GetSingleton().ZhangLaoCount;
            }
            else
            {
                // Any other value disables all three buttons just as the early-return branch does,
                // but here the layout step below still runs.
                mUI2DBase.GetTransform(root, mHuiZhangCount).gameObject.SetActive(false);
                mUI2DBase.GetTransform(root, mFuHuiZhangCount).gameObject.SetActive(false);
                mUI2DBase.GetTransform(root, mJingYingCount).gameObject.SetActive(false);

                mUI2DBase.GetComponent<BoxCollider>(root, mHuiZhang).enabled = false;
                mUI2DBase.GetComponent<BoxCollider>(root, mFuHuiZhang).enabled = false;
                mUI2DBase.GetComponent<BoxCollider>(root, mJingYing).enabled = false;

                CommonUtils.NewGreyIcon(mUI2DBase.GetComponent<UISprite>(root, mHuiZhang));
                CommonUtils.NewGreyIcon(mUI2DBase.GetComponent<UISprite>(root, mFuHuiZhang));
                CommonUtils.NewGreyIcon(mUI2DBase.GetComponent<UISprite>(root, mJingYing));
            }

            // If the target is already a co-leader, the co-leader button is hidden and ChengYuan
            // is shown, with JingYing and ChengYuan shifted into the freed slots; the positions
            // are local to the buttons' parent.
            if (mNonPersistenLogicMember.mInfo.Job == NetProto.EUnionJob.EUJ_CoLeader)
            {
                mUI2DBase.GetTransform(root, mFuHuiZhang).gameObject.SetActive(false);
                mUI2DBase.GetTransform(root, mChengYuan).gameObject.SetActive(true);
                //让精英移到副会长的位置
                mUI2DBase.GetTransform(root, mJingYing).localPosition = new Vector3(0.53f, 18f, 0f);
                //让成员移到精英的位置
                mUI2DBase.GetTransform(root, mChengYuan).localPosition = new Vector3(170.3f, 18f, 0f);
            }
            // For an Elder target, JingYing is hidden and ChengYuan takes its slot; both checks
            // test the same Job, so at most one of them runs.
            if (mNonPersistenLogicMember.mInfo.Job == NetProto.EUnionJob.EUJ_Elder)
            {
                mUI2DBase.GetTransform(root, mJingYing).gameObject.SetActive(false);
                mUI2DBase.GetTransform(root, mChengYuan).gameObject.SetActive(true);

                mUI2DBase.GetTransform(root, mChengYuan).localPosition = new Vector3(170.3f, 18f, 0f);
            }
        }

        //回调让会长成为会员
        public void huidiaoRMhuizhang()
        {
            // Runs only from the confirm callback in RMhuizhang. The local cache is updated first:
            // the viewer becomes Member, then every cached member entry whose job is Leader is
            // also set to Member.
            PlayState.mainPlayer.Attribute.mEUnionJob = NetProto.EUnionJob.EUJ_Member;

            // The loop scans the whole list; if no entry is Leader, nothing changes.
            for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo.Count; i++)
            {
                if (PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo[i].Job == NetProto.EUnionJob.EUJ_Leader)
                {
                    PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo[i].Job = NetProto.EUnionJob.EUJ_Member;
                }
            }

            // The target is set to Leader after the loop, so the loop's demotion cannot undo this
            // even if mInfo is one of the listed entries.
            mNonPersistenLogicMember.mInfo.Job = NetProto.EUnionJob.EUJ_Leader;

            // The request carries the target guid cast to uint, the new job and ret set to true;
            // all four handlers build the same shape.
            NetProto.MsgChangeUnionJob changejob = new NetProto.MsgChangeUnionJob();
            changejob.member_guid = (uint)mNonPersistenLogicMember.mInfo.Guid;
            changejob.new_job = NetProto.EUnionJob.EUJ_Leader;
            changejob.ret = true;

            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgUnionChangeMemberJob, changejob);



            // The prompt is posted right after sending, without waiting for any server reply.
            Event evt2 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
            evt2.AddParam("MSG", StrTable.getStr(100413, "Code.txt"));
            Singleton<EventManager>.GetSingleton().PostEvent(evt2);

            // Close comes last because it nulls mNonPersistenLogicMember, which the lines above
            // read.
            Close();

        }

        public void RMhuizhang(GameObject obj)
        {
            // Confirmation dialog whose title and message come from StrTable, with the message
            // formatted from the union name and the target's name. Of the three callbacks, only
            // the second performs the handover; the first and third only hide the box, so
            // dismissing it changes nothing.
            Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(StrTable.getStr(100026, "Code.txt"),
        string.Format(StrTable.getStr(100414, "Code.txt"),
                    PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.Name, mNonPersistenLogicMember.mInfo.Name), "", StrTable.getStr(100096, "Code.txt"), StrTable.getStr(100028, "Code.txt"),
           delegate (UI2DBase self)
           {
               Singleton<MsgBox>.GetSingleton().Hide(self);
           },
           delegate (UI2DBase self)
           {
               huidiaoRMhuizhang();
               Singleton<MsgBox>.GetSingleton().Hide(self);
           },
            delegate (UI2DBase self)
            {
                Singleton<MsgBox>.GetSingleton().Hide(self);
            });
        }


        public void RMfuhuizhang(GameObject obj)
        {
            // Cap check against locally cached counts: with FuHuiZhangCount 2 and two current
            // co-leaders, 2 >= 2 rejects the request with a prompt and returns, leaving the panel
            // open and the job unchanged.
            if (PlayState.mainPlayer.mCompleteMember.GetFuHuiZhangCount() >= Union.GetSingleton().FuHuiZhangCount)
            {
                Event evt1 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt1.AddParam("MSG", StrTable.getStr(100415, "Code.txt"));
                Singleton<EventManager>.GetSingleton().PostEvent(evt1);
                return;
            }
            // The stored info takes the new job before sending, so it shows the new job even
            // before the server responds.
            mNonPersistenLogicMember.mInfo.Job = NetProto.EUnionJob.EUJ_CoLeader;

            NetProto.MsgChangeUnionJob changejob = new NetProto.MsgChangeUnionJob();
            changejob.member_guid = (uint)mNonPersistenLogicMember.mInfo.Guid;
            changejob.new_job = NetProto.EUnionJob.EUJ_CoLeader;
            changejob.ret = true;

            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgUnionChangeMemberJob, changejob);
            Close();

        }

        public void RMjingying(GameObject obj)
        {
            // Same cap rule, with ZhangLaoCount as the limit on JingYing appointments.
            if (PlayState.mainPlayer.mCompleteMember.GetJingYingCount() >= Union.GetSingleton().ZhangLaoCount)
            {
                Event evt2 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt2.AddParam("MSG", StrTable.getStr(100416, "Code.txt"));
                Singleton<EventManager>.GetSingleton().PostEvent(evt2);
                return;
            }
            mNonPersistenLogicMember.mInfo.Job = NetProto.EUnionJob.EUJ_Elder;

            NetProto.MsgChangeUnionJob changejob = new NetProto.MsgChangeUnionJob();
            changejob.member_guid = (uint)mNonPersistenLogicMember.mInfo.Guid;
            changejob.new_job = NetProto.EUnionJob.EUJ_Elder;
            changejob.ret = true;

            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgUnionChangeMemberJob, changejob);

            Close();
        }

        public void RMChengYuan(GameObject obj)
        {
            // Demotion to member has no cap check and no confirmation dialog.
            mNonPersistenLogicMember.mInfo.Job = NetProto.EUnionJob.EUJ_Member;

            NetProto.MsgChangeUnionJob changejob = new NetProto.MsgChangeUnionJob();
            changejob.member_guid = (uint)mNonPersistenLogicMember.mInfo.Guid;
            changejob.new_job = NetProto.EUnionJob.EUJ_Member;
            changejob.ret = true;

            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgUnionChangeMemberJob, changejob);

            Close();
        }

        //关闭事件
        private void back(GameObject obj)
        {
            // Shared by all three close controls; the clicked object is ignored.
            Close();
        }

        //逻辑部分
        public class NonPersistenLogicMember
        {
            /// <summary>
            /// Starts as an empty UnionMemberInfo and is replaced in Open by the info that was
            /// passed in.
            /// </summary>
            public UnionMemberInfo mInfo = new UnionMemberInfo(); //记录信息

            //Label
            public UILabel LeiRong;               //类型

            //数据释放
            public void Destory()
            {

            }
        }


        /// <summary>
        /// Per-frame update has no work.
        /// </summary>
        public override void Update(float deltaTime)
        {

        }

        //事件
        private bool OnEvent(Event evt)
        {
            // Reads the event name and returns false for every event.
            EEventName EventName = evt.GetName();
            return false;
        }
    }
}
