/*
 * Fills one row of a union member list and drives a shared action panel that pops up from that
 * row. Refresh copies a UnionMemberInfo into labels and sprites found by child path under mRoot,
 * and keeps both the info and the panel for later clicks. Clicking another player's row fills the
 * panel with that member's details, shows the kick and appoint buttons according to the viewer's
 * permissions, and binds every panel button to XinXiClick, which sends the matching network
 * request or opens the appointment module. While the row lives, a UNION_RENMING event rewrites its
 * job label; Destory unregisters that event and destroys the row.
 */
using System;
using UnityEngine;

namespace PridaTec
{
    class UnionChengYuanItem : SubBaseUI
    {
        /// <summary>
        /// Shared action panel passed in by Refresh; OnClick and XinXiClick use it without a null
        /// check, so Refresh must run before any click.
        /// </summary>
        private GameObject mCaoZuo;
        /// <summary>
        /// The member shown in this row; set only by Refresh and read by the event handler and both
        /// click handlers.
        /// </summary>
        private UnionMemberInfo mInfo;
        private EventReceiver mEventReceiver;

        /// <summary>
        /// These strings are child paths relative to mRoot, looked up through mUI2DBase on every
        /// write; renaming a node in the prefab means changing the matching path here.
        /// </summary>
        private string mIcon = "Icon";//头像
        private string mLevel = "Level/Label";//成员等级
        private string mName = "Name"; //成员名字
        private string mVip = "Name/VipLevel";//VIP等级
        private string mVipIcon = "Name/Vip";//VIP图标
        private string mZhanLi = "ZhanLi"; //战力
        private string mZhiWei = "ZhiWei";//职位
        private string mJinRiGH = "JinRiGongXian";//今日贡献
        private string mLeiJiGH = "LeiJiGongXian";//累计贡献
        private string mLiXianShiJian = "LiXianShiJian";//离线时间

        public UnionChengYuanItem(BaseUI baseUI, GameObject root)
            : base(baseUI, root)
        {
            // Registering here pairs with the unregister in Destory; a row that is dropped without
            // calling Destory stays subscribed.
            mEventReceiver = new EventReceiver(OnEvent);
            mEventReceiver.RegisterEvent(EEventName.UNION_RENMING);
        }
        public override void Destory()
        {
            // Unregisters before destroying mRoot, since OnEvent writes to a label under mRoot.
            mEventReceiver.UnregisterEvent(EEventName.UNION_RENMING);
            GameObject.DestroyImmediate(mRoot);
            base.Destory();
        }

        private bool OnEvent(Event evt)
        {
            EEventName name = evt.GetName();
            if ( name == EEventName.UNION_RENMING)
            {
                NetProto.MsgUnionJobList tempInfo;
                // The event carries a MsgUnionJobList under the key "info"; each entry pairs a
                // player guid with a new job.
                tempInfo = evt.GetParam("info") as NetProto.MsgUnionJobList;
                
                for ( int i =0; i < tempInfo.job_list.Count; i++)
                {
                    // Only entries whose guid matches this row's member change the label.
                    // mInfo.Job itself is not updated, so OnClick's permission checks keep using
                    // the stored job until the next Refresh.
                    if ((long)tempInfo.job_list[i].player_guid == mInfo.Guid)
                    {
                        if (tempInfo.job_list[i].newJob == NetProto.EUnionJob.EUJ_Leader)
                        {
                            // Same four job-to-string mapping as in Refresh; any other job value
                            // leaves the label as it was.
                            mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mZhiWei).text = StrTable.getStr(101053);
                        }
                        if (tempInfo.job_list[i].newJob == NetProto.EUnionJob.EUJ_CoLeader)
                        {
                            mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mZhiWei).text = StrTable.getStr(101054);
                        }
                        if (tempInfo.job_list[i].newJob == NetProto.EUnionJob.EUJ_Elder)
                        {
                            mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mZhiWei).text = StrTable.getStr(100102);
                        }
                        if (tempInfo.job_list[i].newJob == NetProto.EUnionJob.EUJ_Member)
                        {
                            mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mZhiWei).text = StrTable.getStr(101055);
                        }
                    }
                    
                }
              
            }
            // Returns false in every case, including for the UNION_RENMING event it handles.
            return false;
        }
        public void Refresh(UnionMemberInfo info , GameObject caozuo)
        {
            
            mCaoZuo = caozuo;
            mInfo = info;
          
            //头像
            PlayerHeadImg t = Player.GetHeadImg((uint)mInfo.ResId);
            // Looks up the head image by the member's ResId and sets both the atlas and the sprite
            // of the Icon child.
            CommonUtils.SetIcon(mBaseUI.mUI2DBase.GetComponent<UISprite>(mRoot.transform, mIcon), t.headImgAltas, t.headImg);
            //头像框
            ArenaRankListItem.RefreshTouXiangKuang(mRoot, info.touxiangkuangid);
            //玩家当前职业
            if (info.Job == NetProto.EUnionJob.EUJ_Leader)
            {
                // Four independent checks map Leader, CoLeader, Elder and Member to their string
                // table entries; any other job, such as EUJ_NONE, leaves the label unchanged.
                mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mZhiWei).text = StrTable.getStr(101053);
            }
            if (info.Job == NetProto.EUnionJob.EUJ_CoLeader)
            {
                mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mZhiWei).text = StrTable.getStr(101054);
            }
            if (info.Job == NetProto.EUnionJob.EUJ_Elder)
            {
                mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mZhiWei).text = StrTable.getStr(100102);
            }
            if (info.Job == NetProto.EUnionJob.EUJ_Member)
            {
                mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mZhiWei).text = StrTable.getStr(101055);
            }

            //item 颜色
            if (mInfo.Guid == PlayState.mainPlayer.Attribute.mGuid)
            {
                // The viewer's own row gets the PHB_liebiao02 background and every other row gets
                // PHB_liebiao01, so a reused row is repainted whenever its member changes.
                CommonUtils.SetIcon(mRoot.GetComponent<UISprite>(), "JiChuTuBiao", "PHB_liebiao02");
            }
            else
            {
                CommonUtils.SetIcon(mRoot.GetComponent<UISprite>(), "JiChuTuBiao", "PHB_liebiao01");
            }

            //战力
            mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mZhanLi).text = info.Fight_power.ToString();
            //等级
            mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mLevel).text = info.Level.ToString();
            //名字
            mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mName).text = info.Name;
            //vip
            if (info.Vip > 0)
            {
                // With a VIP level above zero, both the number and the VIP icon are shown; at zero
                // both are hidden and the number is not written.
                mBaseUI.mUI2DBase.GetTransform(mRoot.transform, mVip).gameObject.SetActive(true);
                mBaseUI.mUI2DBase.GetTransform(mRoot.transform, mVipIcon).gameObject.SetActive(true);
                mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mVip).text = info.Vip.ToString();
            }else
            {
                mBaseUI.mUI2DBase.GetTransform(mRoot.transform, mVip).gameObject.SetActive(false);
                mBaseUI.mUI2DBase.GetTransform(mRoot.transform, mVipIcon).gameObject.SetActive(false);
            }

            //今日贡献
            mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mJinRiGH).text = info.ContriToDay.ToString();
            //累计
            mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mLeiJiGH).text = info.Contri.ToString();

            //设置时间以及展现
            if (info.IsOnline)
            {
                mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mLiXianShiJian).text = StrTable.getStr(101056);
            }
            else
            {
                // Elapsed offline time is CommonUtils.TimeNow minus OfflineTime parsed with
                // Convert.ToDateTime.
                TimeSpan tempTimeOffLine = CommonUtils.TimeNow - System.Convert.ToDateTime(info.OfflineTime);
                double tempSec = tempTimeOffLine.TotalSeconds;

                string tempStr = "";
                int tempHour = 0;
                int tempMin = 0;

                // The seconds are truncated to an int before dividing, so both values are whole
                // numbers. For 3700 seconds, tempHour is 1 and tempMin is (3700 - 3600) / 60 = 1.
                tempHour = (int)tempSec / 3600;
                tempMin = (int)(tempSec - tempHour * 3600) / 60;

                //大于24小时显示几天前，否则显示小时或分钟
                if (tempHour > 24)
                {
                    int tDay = tempHour / 24;
                    tempStr = string.Format( StrTable.getStr(101057),tDay);
                }
                else if (tempHour != 0)
                {
                    tempStr = string.Format(StrTable.getStr(101058),tempHour);
                }
                else if (tempMin > 0)
                {
                    tempStr = string.Format(StrTable.getStr(101059),tempMin);
                }
                else
                {
                    tempStr = StrTable.getStr(101060);
                }

                mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mLiXianShiJian).text = tempStr;
            }

            UIEventListener.Get(mRoot).onClick += OnClick;
            // Hides the panel only when it is showing, this row is inactive, and mRoot has a child
            // named GongHuiDaTing_ChengYuanLieBiao_CaoZuoKuang.
            if (mCaoZuo != null && mCaoZuo.activeSelf == true)
            {
                if (mRoot.activeSelf == false)
                    if(mRoot.transform.FindChild("GongHuiDaTing_ChengYuanLieBiao_CaoZuoKuang"))
                        mCaoZuo.SetActive(false);
            }
        }

        public void OnClick(GameObject obj)
        {
            // Clicking the viewer's own row opens no panel.
            if (mInfo.Guid == PlayState.mainPlayer.Attribute.mGuid)
            {
                return;
            }

            // Deactivating before moving and reactivating ensures the panel is freshly shown even
            // if it was already open for another row. Its y position is 0.3 times the clicked
            // row's world y.
            mCaoZuo.SetActive(false);
            mCaoZuo.transform.position = new UnityEngine.Vector3(0, 0.3f * obj.transform.position.y ,0);
            mCaoZuo.SetActive(true);
            mCaoZuo.transform.FindChild("MingCheng").GetComponent<UILabel>().text = mInfo.Name;
            mCaoZuo.transform.FindChild("Level/Label").GetComponent<UILabel>().text = mInfo.Level.ToString();
            ArenaRankListItem.RefreshTouXiangKuang(mCaoZuo, mInfo.touxiangkuangid);

            PlayerHeadImg t = Player.GetHeadImg((uint)mInfo.ResId);
            CommonUtils.SetIcon(mCaoZuo.transform.FindChild("Icon").GetComponent<UISprite>(), t.headImgAltas, t.headImg);
            if (mInfo.Job == NetProto.EUnionJob.EUJ_Leader)
            {
                mCaoZuo.transform.FindChild("ZhiWei").GetComponent<UILabel>().text = StrTable.getStr(101053);
            }
            if (mInfo.Job == NetProto.EUnionJob.EUJ_CoLeader)
            {
                mCaoZuo.transform.FindChild("ZhiWei").GetComponent<UILabel>().text = StrTable.getStr(101054);
            }
            if (mInfo.Job == NetProto.EUnionJob.EUJ_Elder)
            {
                mCaoZuo.transform.FindChild("ZhiWei").GetComponent<UILabel>().text = StrTable.getStr(100102);
            }
            if (mInfo.Job == NetProto.EUnionJob.EUJ_Member)
            {
                mCaoZuo.transform.FindChild("ZhiWei").GetComponent<UILabel>().text = StrTable.getStr(101055);
            }
            mCaoZuo.transform.FindChild("ID").GetComponent<UILabel>().text = mInfo.Guid.ToString();
            mCaoZuo.transform.FindChild("ZhanLi").GetComponent<UILabel>().text = mInfo.Fight_power.ToString();
            //自己的职位
            NetProto.EUnionJob tEUnionJob = NetProto.EUnionJob.EUJ_NONE;
            // Finds the viewer's own job by matching the main player's guid against the union
            // member list. If no entry matches, tEUnionJob stays EUJ_NONE.
            for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo.Count; i++)
            {
                if (PlayState.mainPlayer.Attribute.mGuid == PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo[i].Guid)
                {
                    tEUnionJob = PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo[i].Job;
                }
            }
            UnionQuanXian temp = UnionQuanXianMgr.GetSingleton().GetQuanXianByZhiWei((int)tEUnionJob);
            //是否有踢外权限
            if (temp.TiRen ==1 && (int)tEUnionJob > (int)mInfo.Job)
            {
                mCaoZuo.transform.FindChild("TiChuGongHui").gameObject.SetActive(true);
            }
            else
            {
                mCaoZuo.transform.FindChild("TiChuGongHui").gameObject.SetActive(false);
            }
            
            // The appoint button uses the same job comparison but accepts any GengGaiZhiWei value
            // of 1 or more.
            if (temp.GengGaiZhiWei >= 1 && (int)tEUnionJob > (int)mInfo.Job)
            {
                mCaoZuo.transform.FindChild("RenMingZhiWei").gameObject.SetActive(true);
            }
            else
            {
                mCaoZuo.transform.FindChild("RenMingZhiWei").gameObject.SetActive(false);
            }
            //绑定事件
            UIButtonDelayMgr.GetSingleton().Bind(mBaseUI, mCaoZuo.transform.FindChild("XinXi").gameObject,
                4,
                XinXiClick);
            // All seven panel buttons are bound to XinXiClick with the same delay argument; the
            // handler tells them apart by GameObject name, so the button names in the panel must
            // match the strings checked there.
            UIButtonDelayMgr.GetSingleton().Bind(mBaseUI, mCaoZuo.transform.FindChild("QieCuo").gameObject,
                4,
                XinXiClick);
            UIButtonDelayMgr.GetSingleton().Bind(mBaseUI, mCaoZuo.transform.FindChild("JiaWeiHaoYou").gameObject,
                4,
                XinXiClick);
            UIButtonDelayMgr.GetSingleton().Bind(mBaseUI, mCaoZuo.transform.FindChild("LaiHei").gameObject,
                4,
                XinXiClick);
            UIButtonDelayMgr.GetSingleton().Bind(mBaseUI, mCaoZuo.transform.FindChild("RenMingZhiWei").gameObject,
               4,
               XinXiClick);
            UIButtonDelayMgr.GetSingleton().Bind(mBaseUI, mCaoZuo.transform.FindChild("TiChuGongHui").gameObject,
                4,
                XinXiClick);
            UIButtonDelayMgr.GetSingleton().Bind(mBaseUI, mCaoZuo.transform.FindChild("Kill").gameObject,
               4,
               XinXiClick);
        }

        public void XinXiClick(GameObject obj)
        {
            // Every button closes the panel first, whatever its name.
            mCaoZuo.SetActive(false);
            if (obj.name == "XinXi")
            {
                UnionMemberInfo temp = mInfo;
                NetProto.MsgInt msgInt = new NetProto.MsgInt();
                msgInt.value = temp.Guid;
                // Info, spar, add-friend and blacklist requests each send the member's guid in a
                // MsgInt under their own message id.
                NetworkManager.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_C2SMsgGetFriendInfo, msgInt);
            }
            if (obj.name == "QieCuo")
            {
                NetProto.MsgInt msgInt = new NetProto.MsgInt();
                msgInt.value = mInfo.Guid;
                NetworkManager.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_C2SMsgReqQieCuo, msgInt);
            }
            if (obj.name == "JiaWeiHaoYou")
            {
                NetProto.MsgInt msgInt = new NetProto.MsgInt();
                msgInt.value = mInfo.Guid;
                NetworkManager.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_C2SMsgReqAddFriend, msgInt);
            }
            if (obj.name == "LaiHei")
            {
                NetProto.MsgInt msgInt = new NetProto.MsgInt();
                msgInt.value = mInfo.Guid;
                NetworkManager.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_C2SMsgAddBlackList, msgInt);
            }
            if (obj.name == "RenMingZhiWei")
            {

                // Appointment opens the UnionRenMing module with this row's member; any resulting
                // job change returns to the rows as a UNION_RENMING event.
                NewUIModulesManager.GetSingleton().GetUIModules<UnionRenMing>().Open(mInfo);
            }
            if (obj.name == "TiChuGongHui")
            {
                // The kick path checks permissions again, this time against Attribute.mEUnionJob
                // rather than the member-list job used in OnClick. It sends the kick only if TiRen
                // is 1 and the viewer's job value is strictly greater than the target's.
                if (UnionQuanXianMgr.GetSingleton().GetQuanXianByZhiWei((int)PlayState.mainPlayer.Attribute.mEUnionJob).TiRen == 1)
                {
                    if ((int)PlayState.mainPlayer.Attribute.mEUnionJob > (int)mInfo.Job)
                    {
                        NetProto.CCMsgPlayerGuid tempPlayerGuid = new NetProto.CCMsgPlayerGuid();
                        tempPlayerGuid.PlayerGuid = mInfo.Guid;
                        NetworkManager.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgKickMemberOutUnion, tempPlayerGuid);
                    }
                    else
                    {
                        // When the job comparison fails, the same short prompt (string 101061) is
                        // posted as when the permission is missing.
                        Event tevent = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                        tevent.AddParam("MSG", StrTable.getStr(101061));
                        EventManager.GetSingleton().PostEvent(tevent);
                    }
                    
                }
                else
                {
                    Event tevent = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                    tevent.AddParam("MSG", StrTable.getStr(101061));
                    EventManager.GetSingleton().PostEvent(tevent);
                }
            }
        }
        
    }
}
