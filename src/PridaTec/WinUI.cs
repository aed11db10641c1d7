/*
 * Shows a post-battle victory panel in one of three layouts, chosen by the UIType in mParam[1]:
 * Star, Team or ShiLian. Open builds the 2D UI named by mParam[0] and binds two buttons, then
 * Refresh creates hidden drop-item widgets from the battle message in mParam[3] and starts a
 * coroutine that reveals the background, stars, gold, exp, items and finally the Continue button
 * step by step. The hero model from mParam[2] is built through the init queue and plays "Victory",
 * then "Idle" once that skill's end event arrives. Everything tied to one opening lives in a
 * NonPersistenLogicMember that Open creates and Close destroys, and every coroutine step rechecks
 * mState so a Close mid-animation ends the reveal. Init must run before Open, since it creates the
 * event receiver and queues the model creation.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using NetProto;
using ResourceControl;

namespace PridaTec
{
    /// <summary>
    /// Lifecycle is Init, then any number of Open/Close pairs, then UnInit, with mState tracking
    /// which phase the module is in.
    /// </summary>
    public class WinUI : BaseUI
    {
        /// <summary>
        /// Per-opening state: a fresh instance is made in every Open and torn down by Destory in
        /// Close, which nulls its lists, so an instance is never reused.
        /// </summary>
        private class NonPersistenLogicMember
        {
            public FxDynamicModel mRoleModel= null;

            /// <summary>
            /// Layout used by this class: [0] 2D UI name, [1] UIType, [2] WuJiangPropertyCfg, [3]
            /// battle message, [4] star count for Star or ContinueType for Team/ShiLian, [5]
            /// ContinueType for Star or a count that Team compares with 3.
            /// </summary>
            public object[] mParam = null;

            /// <summary>
            /// Only filled for Team; the Star and ShiLian layouts leave these lists empty.
            /// </summary>
            public List<AnyItemInfo> mExDropItemInfo = new List<AnyItemInfo>();

            public List<AnyItemUI> mExDropItemUI = new List<AnyItemUI>();

            /// <summary>
            /// Can hold more entries than mDropItemUI, because Refresh caps widgets at 10 while
            /// keeping every info; Destory deletes all infos regardless.
            /// </summary>
            public List<AnyItemInfo> mDropItemInfo = new List<AnyItemInfo>();

            public List<AnyItemUI> mDropItemUI = new List<AnyItemUI>();

            /// <summary>
            /// Runs on GameManager rather than on this UI, so it survives the panel unless stopped
            /// here explicitly.
            /// </summary>
            public Coroutine mStarAnimation=null;

            public void Destory()
            {
                // Stopped before the widgets below are destroyed, so the reveal coroutine cannot
                // resume and reach objects that no longer exist.
                if(mStarAnimation!=null)
                {
                    GameManager.GetSingleton().StopCoroutine(mStarAnimation);
                    mStarAnimation=null;
                }

                if(mRoleModel!=null)
                {
                    // Unparents the model so it no longer sits under the UI hierarchy that Close
                    // destroys right after this call.
                    mRoleModel.mGameObject.transform.parent=null;
                    FxDyanmcModelManager.Instance().RemoveDynamicModel(mRoleModel.mID);
                    FxDyanmcModelManager.Instance().Update(0);
                    mRoleModel=null;
                }


                // Infos came from AnyItemInfoManager (directly in the ShiLian path, through
                // PlayState otherwise) and are handed back to it one by one.
                for(int i = 0  ; i < mDropItemInfo.Count ; i ++)
                {
                    Singleton<AnyItemInfoManager>.GetSingleton().DeleteAnyItemInfo(mDropItemInfo[i]);
                }
                mDropItemInfo.Clear();
                mDropItemInfo=null;
                // Each AnyItemUI tears down its own widget; only the capped number of widgets
                // exists, so this loop can be shorter than the info loop above.
                for(int i = 0  ; i < mDropItemUI.Count ; i ++)
                {
                    mDropItemUI[i].Destory();
                }
                mDropItemUI.Clear();
                mDropItemUI  =null;
                

                for(int i = 0  ; i < mExDropItemInfo.Count ; i ++)
                {
                    Singleton<AnyItemInfoManager>.GetSingleton().DeleteAnyItemInfo(mExDropItemInfo[i]);
                }
                mExDropItemInfo.Clear();
                mExDropItemInfo =null;
                for(int i = 0  ; i < mExDropItemUI.Count ; i ++)
                {
                    mExDropItemUI[i].Destory();
                }
                mExDropItemUI.Clear();
                mExDropItemUI  =null;

                mParam=null;
            }

        }

        /// <summary>
        /// Null whenever the panel is not open; handlers that read mParam rely on being called only
        /// while open.
        /// </summary>
        private NonPersistenLogicMember mNonPersistenLogicMember=null;


        /// <summary>
        /// Paths are relative to the 2D UI root. mDropItemRoot equals this path, so drop widgets
        /// become children of the background and slide with it.
        /// </summary>
        private string mBeiJing = "Right/BeiJing";
        /// <summary>
        /// The {0} placeholders here and below are filled with star indexes 1 to 3.
        /// </summary>
        private string mBigStar = "Right/BeiJing/XinJi/{0}";
        private string mBigStarParticle = "Right/BeiJing/XinJi/Particle{0}";
        private string mBigStarParticle2 = "Right/BeiJing/StarParticle";
        private string mZhanBao = "Right/BeiJing/TongJi";
        
        private string mContinue = "Right/BeiJing/Continue";

        private string mSmallStar = "Right/BeiJing/XinJiShuoMing/{0}";
        private string mSmallStarDesc = "Right/BeiJing/XinJiShuoMing/{0}/Text";
        
        private string mHunShiEXPNode = "Right/BeiJing/Exp";
        private string mHunShiEXP = "Right/BeiJing/Exp/Value";
        private string mHunShiExpParticle = "Right/BeiJing/ExpParticle";
        private string mHunShiExpLable = "Right/BeiJing/Exp/Label";

        private string mJinBi = "Right/BeiJing/JinBi/Value";
        private string mJinBiParticle = "Right/BeiJing/JinBiParticle";

        private string mAddHunShiEXP = "Right/BeiJing/ExpAdd/Value";
        private string mAddJinBi = "Right/BeiJing/JinBiAdd/Value";

        private string mDropItemRoot = "Right/BeiJing";
        /// <summary>
        /// Prefab name, loaded and instantiated once per drop widget.
        /// </summary>
        private string mDropItemPrefab = "Win_HuoDe";
        
        private string mTeamAddPrompt = "Right/BeiJing/TeamAddPrompt";
        private string mWuPingPrompt = "Right/BeiJing/WuPingPrompt";
        
        private string mShiJianValue = "Right/BeiJing/ShiJian/Value";
        
        /// <summary>
        /// Empty holder, created in Init and kept across openings.
        /// </summary>
        public class PersistenLogicMember
        {
        }
        public PersistenLogicMember mPersistenLogicMember=null;

        /// <summary>
        /// Created in Init and dropped in UnInit; every registered event is delivered to OnEvent.
        /// </summary>
        private EventReceiver mEventReceiver=null;

        /// <summary>
        /// Read from mParam by ContinueOnClick to choose where the Continue button leads.
        /// </summary>
        public enum ContinueType:int
        {
            BackMainCity=0,
            OpenGuanKa,
        }


        /// <summary>
        /// Taken from mParam[1]; it selects the Refresh branch, the reveal coroutine and the mParam
        /// slots used elsewhere.
        /// </summary>
        public enum UIType :int
        {
            Star=0,Team,ShiLian
        }




        /// <summary>
        /// Registered at the end of Open and removed in Close, so skill-end and statistics events
        /// only reach this panel while it is open.
        /// </summary>
        void RegistNonPersistenEvent()
        {
            this.mEventReceiver.RegisterEvent(EEventName.EN_MOVIE_SkillEND_CMD);
            this.mEventReceiver.RegisterEvent(EEventName.BASECONTROLLEREVENT);
        }

        void UnRegistNonPersistenEvent()
        {
            this.mEventReceiver.UnregisterEvent(EEventName.EN_MOVIE_SkillEND_CMD);
            this.mEventReceiver.UnregisterEvent(EEventName.BASECONTROLLEREVENT);
        }


        /// <summary>
        /// Kept from Init to UnInit, so EN_CLOSE_WINUI can close the panel at any time.
        /// </summary>
        void RegistPersistenEvent()
        {
            this.mEventReceiver.RegisterEvent(EEventName.EN_CLOSE_WINUI);
        }

        void UnRegistPersistenEvent()
        {
            this.mEventReceiver.UnregisterEvent(EEventName.EN_CLOSE_WINUI);
        }

        /// <summary>
        /// The receiver must exist before any RegisterEvent call. The model creation is only queued
        /// here; Refresh starts the queue, so the model is built after the 2D UI exists.
        /// </summary>
        public override void Init()
        {
            mPersistenLogicMember=new PersistenLogicMember();
            
            this.mEventReceiver = new EventReceiver(OnEvent);
            
            RegistPersistenEvent();

            EnqueueInitQueue(InitQueueType.WinUI_WuJiangModel,CreateWuJiangModel,null,null,0.08f);

            mState = UIModulesState.init;
        }

        /// <summary>
        /// Removes only the persistent event; the non-persistent ones are removed by Close, so
        /// Close should come first if the panel is open.
        /// </summary>
        public override void UnInit()
        {
            UnRegistPersistenEvent();
            
            this.mEventReceiver = null;
            
            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// A second Open while already open is ignored and does not replace mParam.
        /// </summary>
        public void Open(params object[] param)
        {
            if (mState == UIModulesState.open)
            {
                return;
            }
            // Chat views are hidden so they do not sit over the victory panel.
            if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChatSystem>().mState == UIModulesState.open)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChatSystem>().Hide();
            }
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChatButtonAndTipsUI>().Hide();

            this.mNonPersistenLogicMember=new NonPersistenLogicMember();
            this.mNonPersistenLogicMember.mParam=param;

            // The 2D UI asset to create is named by the first parameter, so every caller must pass
            // a string in slot 0.
            this.mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(this.mNonPersistenLogicMember.mParam[0] as string);

            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mZhanBao).gameObject, 1, new UIEventListener.VoidDelegate[]{ZhanBaoOnClick});
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mContinue).gameObject, 9, new UIEventListener.VoidDelegate[]{ContinueOnClick});
            
            
            this.mUI2DBase.Show("");

            // Set before Refresh because StartCoroutine runs the coroutine synchronously up to its
            // first yield, and that first step only acts when mState is open.
            mState = UIModulesState.open;

            Refresh();

            // Registered last, so a skill-end or statistics event cannot arrive before the model
            // fields and params are in place.
            RegistNonPersistenEvent();
        }

        /// <summary>
        /// Builds the layout for the current UIType and starts its reveal coroutine. Any exception
        /// is logged and the panel stays in a partly built open state, which Close can still tear
        /// down.
        /// </summary>
        void Refresh()
        {
                try
            {
            UIType uiType=(UIType)(this.mNonPersistenLogicMember.mParam[1]);
            if( uiType== UIType.Star)
            {
                // Lets the queued CreateWuJiangModel run, so the model is created after this
                // branch's widgets.
                StartInitQueue(InitQueueType.WinUI_WuJiangModel);

                CCSMsgFBInfo fbInfo=(this.mNonPersistenLogicMember.mParam[3] as CCSMsgFBInfo);

                // Every role id in dropRoles is passed to NewZhangJieUI; this panel does not show
                // them itself.
                for (int i = 0 ; i < fbInfo.dropRoles.Count ; i++)
                {
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NewZhangJieUI>().PushNewShowWJ((uint)fbInfo.dropRoles[i].roleid);
                    
                }

                this.mNonPersistenLogicMember.mDropItemInfo=PlayState.GetItemInfoByFBInfo(fbInfo);
                
                GameObject goDropItemRoot = CommonUtils.GetGameObject(mUI2DBase.GameObject, mDropItemRoot);
                int iDropItemNum = this.mNonPersistenLogicMember.mDropItemInfo.Count;
                // At most 10 widgets in two rows of five. With 13 infos, widgets 0 to 9 are built,
                // and the other 3 infos stay in the list only to be deleted later.
                if(iDropItemNum>10)iDropItemNum=10;
                for(int i = 0 ; i  < iDropItemNum ; i ++)
                {
                    GameObject goAnyItemUI = GameObject.Instantiate(ResourceManager.LoadPrefabCareLocal(mDropItemPrefab)) as GameObject;
                    goAnyItemUI.transform.parent = goDropItemRoot.transform;
                    // Column x is -148.4 + 77.65 * (i % 5), so i = 0 sits at -148.4 and i = 4 at
                    // 162.2. Indexes 0 to 4 use row y -100.56 and 5 to 9 use row y -172.8.
                    goAnyItemUI.transform.localPosition = new Vector3(-148.4f+77.65f*(i%5), i<5?-100.56f:-172.8f, 0);
                    goAnyItemUI.transform.localScale = new Vector3(1, 1, 1);
                    this.mNonPersistenLogicMember.mDropItemUI.Add(new AnyItemUI(this, goAnyItemUI,this.mNonPersistenLogicMember.mDropItemInfo[i]));
                    
                    // Hidden now; the reveal coroutine scales each one in and activates it in
                    // order.
                    goAnyItemUI.SetActive(false);
                }
                
                

                // mParam[4] is the star count; the three small star icons are lit for indexes up
                // to it and greyed above it. A count of 2 lights icons 1 and 2 and greys icon 3.
                int iStarNum=System.Convert.ToInt32(this.mNonPersistenLogicMember.mParam[4]);
                for(int j=1;j<=3;j++)
                {
                    UISprite sprBigStar = CommonUtils.GetComponent<UISprite>(mUI2DBase.GameObject, string.Format(mSmallStar, j));
                    
                    CommonUtils.BrightGreyIcon(sprBigStar,j<=iStarNum);
                }

                // Continue stays hidden until the coroutine fades it in at the end, so the player
                // cannot leave mid-sequence.
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mContinue).gameObject.SetActive(false);
                
                // The exp block and its particle are shown only when Exp is above zero.
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mHunShiEXPNode).gameObject.SetActive(fbInfo.Exp>0);

                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mHunShiExpParticle).gameObject.SetActive(fbInfo.Exp>0);
                
                
                // mJJCJiaoXue is indexed by the current difficulty. When that entry is non-zero,
                // the three star description labels are replaced with string-table texts.
                RegionPropertyCfg regionInfo=Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)ChapterGuanKaControl.GetGlobalSelectedRegionID());
                if(regionInfo.mJJCJiaoXue[(int)ChapterGuanKaControl.mCurSelectNanDu]!=0)
                {
                    CommonUtils.GetComponent<UILabel>(mUI2DBase.GameObject, string.Format(mSmallStarDesc, 1)).text=StrTable.getStr(101168);
                    CommonUtils.GetComponent<UILabel>(mUI2DBase.GameObject, string.Format(mSmallStarDesc, 2)).text=StrTable.getStr(101169);
                    CommonUtils.GetComponent<UILabel>(mUI2DBase.GameObject, string.Format(mSmallStarDesc, 3)).text=StrTable.getStr(101170);
                }
                this.mNonPersistenLogicMember.mStarAnimation=GameManager.GetSingleton().StartCoroutine(StarAnimation());
            }
            else if( uiType== UIType.Team)
            {
                StartInitQueue(InitQueueType.WinUI_WuJiangModel);

                NetProto.CCSMsgTeamFBInfo fbInfo=(this.mNonPersistenLogicMember.mParam[3] as NetProto.CCSMsgTeamFBInfo);
                
                // Team shows two item groups: extra drops first, then regular drops from the same
                // message.
                this.mNonPersistenLogicMember.mExDropItemInfo=PlayState.GetExItemInfoByFBInfo(fbInfo);
                
                GameObject goDropItemRootA = CommonUtils.GetGameObject(mUI2DBase.GameObject, mDropItemRoot);
                int iDropItemNumA = this.mNonPersistenLogicMember.mExDropItemInfo.Count;
                // Extra drops are capped at 5, so i < 5 always holds and they all sit on one row
                // at y 15, above the regular rows.
                if(iDropItemNumA>5)iDropItemNumA=5;
                for(int i = 0 ; i  < iDropItemNumA ; i ++)
                {
                    GameObject goAnyItemUI = GameObject.Instantiate(ResourceManager.LoadPrefabCareLocal(mDropItemPrefab)) as GameObject;
                    goAnyItemUI.transform.parent = goDropItemRootA.transform;
                    goAnyItemUI.transform.localPosition = new Vector3(-148.4f+77.65f*(i%5), i<5?15f:-172.8f, 0);
                    goAnyItemUI.transform.localScale = new Vector3(1, 1, 1);
                    this.mNonPersistenLogicMember.mExDropItemUI.Add(new AnyItemUI(this, goAnyItemUI,this.mNonPersistenLogicMember.mExDropItemInfo[i]));
                    
                    goAnyItemUI.SetActive(false);
                }
                // The team prompt is shown only when mParam[5] is below 3 and there are no extra
                // drops. A value of 2 with an empty extra list shows it; a value of 3 hides it.
                CommonUtils.GetGameObject(this.mUI2DBase, mTeamAddPrompt).SetActive(System.Convert.ToInt32(this.mNonPersistenLogicMember.mParam[5])<3&&this.mNonPersistenLogicMember.mExDropItemInfo.Count==0);
                


                // Regular drops use the same 10-widget cap and two-row layout as the Star branch.
                this.mNonPersistenLogicMember.mDropItemInfo=PlayState.GetItemInfoByFBInfo(fbInfo);
                
                GameObject goDropItemRoot = CommonUtils.GetGameObject(mUI2DBase.GameObject, mDropItemRoot);
                int iDropItemNum = this.mNonPersistenLogicMember.mDropItemInfo.Count;
                if(iDropItemNum>10)iDropItemNum=10;
                for(int i = 0 ; i  < iDropItemNum ; i ++)
                {
                    GameObject goAnyItemUI = GameObject.Instantiate(ResourceManager.LoadPrefabCareLocal(mDropItemPrefab)) as GameObject;
                    goAnyItemUI.transform.parent = goDropItemRoot.transform;
                    goAnyItemUI.transform.localPosition = new Vector3(-148.4f+77.65f*(i%5), i<5?-100.56f:-172.8f, 0);
                    goAnyItemUI.transform.localScale = new Vector3(1, 1, 1);
                    this.mNonPersistenLogicMember.mDropItemUI.Add(new AnyItemUI(this, goAnyItemUI,this.mNonPersistenLogicMember.mDropItemInfo[i]));
                    
                    goAnyItemUI.SetActive(false);
                }
                // WuPingPrompt appears when the regular drop list is empty.
                CommonUtils.GetGameObject(this.mUI2DBase, mWuPingPrompt).SetActive(this.mNonPersistenLogicMember.mDropItemInfo.Count==0);
                

                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mContinue).gameObject.SetActive(false);
                
                this.mNonPersistenLogicMember.mStarAnimation=GameManager.GetSingleton().StartCoroutine(TeamStarAnimation());
            }
            else if(uiType == UIType.ShiLian)
            {
                StartInitQueue(InitQueueType.WinUI_WuJiangModel);

                Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_007");
                
                MsgShiLianResult barrierFBInfo=(this.mNonPersistenLogicMember.mParam[3] as MsgShiLianResult);
                
                // Items are shown only on the first pass in the cycle; otherwise both drop lists
                // stay empty and the coroutine skips straight from the time display to Continue.
                if(barrierFBInfo.pass_status.is_first_in_cycle)
                {
                    GameObject goDropItemRoot = CommonUtils.GetGameObject(mUI2DBase.GameObject, mDropItemRoot);
                    
                    if(barrierFBInfo.pass_status.first_in_cycle_goods_list!=null)
                    {
                        // At most 4 rewards, so all of them fall in the first row.
                        for(int i = 0 ;i < barrierFBInfo.pass_status.first_in_cycle_goods_list.award_list.Count&&i<4;i++)
                        {
                            GameObject goAnyItemUI = GameObject.Instantiate(ResourceManager.LoadPrefabCareLocal(mDropItemPrefab)) as GameObject;
                            goAnyItemUI.transform.parent = goDropItemRoot.transform;
                            goAnyItemUI.transform.localPosition = new Vector3(-148.4f+77.65f*(i%5), i<5?-100.56f:-172.8f, 0);
                            goAnyItemUI.transform.localScale = new Vector3(1, 1, 1);

                            MsgActGoodsCfg act=barrierFBInfo.pass_status.first_in_cycle_goods_list.award_list[i];

                            // Infos are created here directly and added to mDropItemInfo, so
                            // Destory returns them to the manager like the other branches' infos.
                            AnyItemInfo anyItem=Singleton<AnyItemInfoManager>.GetSingleton().CreateAnyItemInfo();
                            anyItem.FillData((RewardLibrary.AnyItemType)act.type,act.name, act.count);
                            anyItem.mDefaultOnPressEnable=true;
                            
                            AnyItemUI anyItemUI=new AnyItemUI(this, goAnyItemUI,anyItem);
                            anyItemUI.mRoot.SetActive(false);

                            this.mNonPersistenLogicMember.mDropItemInfo.Add(anyItem);
                            this.mNonPersistenLogicMember.mDropItemUI.Add(anyItemUI);
                        }
                    }
                }

                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mContinue).gameObject.SetActive(false);

                this.mNonPersistenLogicMember.mStarAnimation=GameManager.GetSingleton().StartCoroutine(ShiLianAnimation());
            }
             }
                catch(Exception e)
            {
                // A failure in any branch lands here; the coroutine may not have started and
                // Continue may stay hidden.
                Debug.LogError(CommonUtils.GetExceptionFormat(e));
            }

            }

        /// <summary>
        /// Invoked by the init queue after Refresh starts it. Each UIType takes the same path:
        /// build the model from mParam[2], register it for post-draw and play "Victory".
        /// </summary>
        private void CreateWuJiangModel(object userData)
        {
            UIType uiType=(UIType)(this.mNonPersistenLogicMember.mParam[1]);
            switch(uiType)
            {
                case UIType.Star:
                case UIType.Team:
                case UIType.ShiLian:
            {

                WuJiangPropertyCfg wuJiangCfg=(this.mNonPersistenLogicMember.mParam[2] as WuJiangPropertyCfg);

                // The model is stored before post-draw registration so Close and OnEvent can find
                // it by reference.
                this.mNonPersistenLogicMember.mRoleModel = FxDyanmcModelManager.Instance().CreateDynamicModel(UnitType.UT_WuJiang,
                                                                                                            wuJiangCfg.strModel, Vector3.zero, Quaternion.identity, Vector3.one, "");
                this.mNonPersistenLogicMember.mRoleModel.mIsUIDynamicModel = true;

                Vector3 modelScale = new Vector3(wuJiangCfg.mModelScale,wuJiangCfg.mModelScale,wuJiangCfg.mModelScale);
                // Placed at a fixed offset in front of the UI camera, turned 180 degrees around Y
                // and scaled evenly by the config's mModelScale.
                Singleton<UIPostDrawManager>.GetSingleton().AddModel(this.mNonPersistenLogicMember.mRoleModel.GetGameObject(),
             new Vector3(-0.85f, -1.07f, 3.7f), Quaternion.Euler(new Vector3(0, -180, 0)), modelScale);
                // AlwaysAnimate keeps the Animator running even when Unity would treat the model
                // as not visible.
                this.mNonPersistenLogicMember.mRoleModel.GetGameObject().GetComponent<Animator>().cullingMode = AnimatorCullingMode.AlwaysAnimate;
             
                // Any running skill is interrupted first so "Victory" starts cleanly; its end
                // event later triggers the switch to Idle in OnEvent.
                this.mNonPersistenLogicMember.mRoleModel.BreakCurSkillForMovie();
                FxSkillManager.Instance().PlaySkillForMovie("Victory", 1, SkillPhaseType.perform,this.mNonPersistenLogicMember.mRoleModel);
                break;
            }
            }
        }

        /// <summary>
        /// Does nothing unless open. The order matters: particles and the post-draw entry are
        /// released while mRoleModel and mUI2DBase still exist, events are unregistered, and only
        /// then are the per-opening state and the 2D UI destroyed.
        /// </summary>
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                // Stops the queued model creation in case it has not run yet.
                StopInitQueue(InitQueueType.WinUI_WuJiangModel);

                {
                    UIType uiType=(UIType)(this.mNonPersistenLogicMember.mParam[1]);

                    if( uiType== UIType.Star)
                    {
                        // Deletes the big-star particles for indexes 1 up to the star count,
                        // matching the ones StarAnimation can create.
                        int iStarNum=System.Convert.ToInt32(this.mNonPersistenLogicMember.mParam[4]);
                        for(int i=0;i<iStarNum;i++)
                        {
                            CommonUtils.GetComponent<NGUIParticle>(this.mUI2DBase, string.Format(mBigStarParticle, i+1)).HandleDelete();
                        }
                        CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mBigStarParticle2).HandleDelete();

                        CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mHunShiExpParticle).HandleDelete();
                        CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mJinBiParticle).HandleDelete();
                        
                    }

                    // The model is removed from post-draw for Star, Team and ShiLian.
                    if((uiType== UIType.Star || uiType== UIType.Team || uiType== UIType.ShiLian) && this.mNonPersistenLogicMember.mRoleModel!=null)
                        Singleton<UIPostDrawManager>.GetSingleton().RemoveModel(this.mNonPersistenLogicMember.mRoleModel.GetGameObject());
                }
                
                UnRegistNonPersistenEvent();
                
                // Must come after RemoveModel, because Destory clears mRoleModel.
                this.mNonPersistenLogicMember.Destory();
                this.mNonPersistenLogicMember=null;
                this.mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(this.mUI2DBase);
                this.mUI2DBase = null;
                mState = UIModulesState.close;
            }
        }



        /// <summary>
        /// Open-only events are handled first. EN_CLOSE_WINUI is handled in every state, which is
        /// harmless because Close ignores a panel that is not open. Always returns true.
        /// </summary>
        bool OnEvent(PridaTec.Event evt)
        {

            if (mState == UIModulesState.open)
            {
                EEventName eventName = evt.GetName();
                if (eventName == EEventName.EN_MOVIE_SkillEND_CMD)
                {
                    UIType uiType=(UIType)(this.mNonPersistenLogicMember.mParam[1]);
                    if( uiType== UIType.Star ||
                        uiType== UIType.Team ||
                        uiType== UIType.ShiLian
                        )
                    {
                        FxDynamicModel model=evt.GetParam("dynamicModel") as FxDynamicModel;
                        // Skill-end events come from every model, so only the one for this panel's
                        // model switches it to Idle.
                        if(model==this.mNonPersistenLogicMember.mRoleModel)
                        {
                            FxSkillManager.Instance().PlaySkillForMovie(SKILL_ACTION_TYPE.Idle.ToString(), 1, SkillPhaseType.perform, this.mNonPersistenLogicMember.mRoleModel);
                        }
                        
                    }
                }

                // Opens the same battle statistics view that the local path of ZhanBaoOnClick
                // opens.
                if(evt.GetName()==EEventName.BASECONTROLLEREVENT)
                {
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ZhanDouTongJiUI>().Open(ZhanDouTongJiUI.WinFailType.win, BaseController.listBattleTongJi,null);
                }
            }



            {
                EEventName eventName = evt.GetName();
                if (eventName == EEventName.EN_CLOSE_WINUI)
                {
                    Close();
                }
            }
            return true;
        }

        public override void Update(float deltaTime)
        {
        }
        
        

        /// <summary>
        /// In server real-PVP mode only a statistics request is sent; in other modes the statistics
        /// view opens at once with BaseController.listBattleTongJi.
        /// </summary>
        private void ZhanBaoOnClick(GameObject obj)
        {
            UIType uiType=(UIType)(mNonPersistenLogicMember.mParam[1]);
            switch(uiType)
            {
                case UIType.Star:
                case UIType.Team:
                case UIType.ShiLian:
                if(GameManager.GetSingleton().IsServerRealPVP)
                {
                    Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CSMsgRequestCombatStatisticsInfo, null);
                }
                else
                {
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ZhanDouTongJiUI>().Open(ZhanDouTongJiUI.WinFailType.win, BaseController.listBattleTongJi,null);
                }
                break;
            }
        }


        /// <summary>
        /// First resolves a ContinueType from mParam, then routes to the main city, a chapter-end
        /// panel or the stage selection. The type is read before any Close, since Close nulls
        /// mNonPersistenLogicMember.
        /// </summary>
        private void ContinueOnClick(GameObject obj)
        {
            // An unrecognised UIType leaves this default, so the button leads back to the main
            // city.
            ContinueType afterClickType=ContinueType.BackMainCity;

            UIType uiType=(UIType)(mNonPersistenLogicMember.mParam[1]);
            switch(uiType)
            {
                case UIType.Star:
                // Star keeps its ContinueType in slot 5 because slot 4 holds its star count; Team
                // and ShiLian use slot 4.
                afterClickType=(ContinueType)(mNonPersistenLogicMember.mParam[5]);
                    break;
                case UIType.Team:
                afterClickType=(ContinueType)(mNonPersistenLogicMember.mParam[4]);
                    break;
                case UIType.ShiLian:
                afterClickType=(ContinueType)(mNonPersistenLogicMember.mParam[4]);
                    break;
            }
            switch(afterClickType)
            {
                case ContinueType.BackMainCity:
                // Team dungeon regions mark MultiPlayerHouseUI as complete and send a back request
                // with isComplete set, and ShiLian regions send a plain back request. Neither path
                // closes this panel here.
                if(Singleton<RelicCfgManager>.GetSingleton().IsRT_TEAMFB((int)PlayState.regionResId))
                {
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<MultiPlayerHouseUI>().mPersistenLogicMember.mBackComplete=true;
                    CMsgBackToMainRegion back=new CMsgBackToMainRegion();
                    back.isComplete=true;
                    Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestBackMainCity, back);
                }
                else if(Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg(PlayState.regionResId).mType==PublicEnum.ERegionType.ETR_SHI_LIAN)
                {
                    Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestBackMainCity, null);
                }
                else
                {
                    int chapterNo=0;
                    // ZJJSJM holds the last chapter number for which the end panel was shown. When
                    // it is empty, chapterNo stays 0.
                    string chapterVar  =PlayState.mainPlayer.GetPlayerVaris("ZJJSJM");
                    if(!"".Equals(chapterVar))
                    {
                        chapterNo = System.Convert.ToInt32(chapterVar);
                    }
                    // Only in normal difficulty, it checks whether the last normal stage of the
                    // next chapter has been passed. The id is ((chapterNo + 1) * 1000 + stage
                    // count) * 10 + 1; chapterNo 0 with 12 stages gives (1000 + 12) * 10 + 1 =
                    // 10121.
                    if(ChapterGuanKaControl.mCurSelectNanDu == NetProto.EFBRegionLevel.EFBRL_NORMAL 
                        && ChapterGuanKaCommonInfo.GuanKaHasPassed((((chapterNo+1)*1000+Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPuTongGuanKaCount((chapterNo+1)))*10+1)))
                    {
                        // The panel closes before the variable is advanced and the chapter-end
                        // panel opens, so the end panel for that chapter is shown only once.
                        Close();
                        PlayState.mainPlayer.SetPlayerVaris("ZJJSJM",(chapterNo+1).ToString());
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ZhangeJieEndUI>().Open((chapterNo+1),ContinueType.BackMainCity);
                    }
                    else
                    {
                        // This path only sends the request and leaves the panel open.
                        Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestBackMainCity, null);
                    }
                }
                    break;
                case ContinueType.OpenGuanKa:
                {
                    if(!API_Region.BackToDatingInNormalFB)
                    {
                    // When the main commander's Equipments array exists but does not have 6
                    // entries, fresh KengWei info is requested before leaving.
                    if(PlayState.mainPlayer.GetKengWeiInfoByJob(eFormationJob.EFJ_MainCommander).Equipments != null && PlayState.mainPlayer.GetKengWeiInfoByJob(eFormationJob.EFJ_MainCommander).Equipments.Length != 6)
                    {
                        Debug.LogWarning("SendKengWeiInfo: OpenGuanKa");
                        Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgGetKengWeiInfo, null);
                    }


                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChatButtonAndTipsUI>().Close();

                    // After this Close, mNonPersistenLogicMember is null; nothing below reads it.
                    Close();

                    // ShiLian regions go back to ShiLianMainUI with the top bar and main-city
                    // music.
                    if(Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg(PlayState.regionResId).mType==PublicEnum.ERegionType.ETR_SHI_LIAN)
                    {
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().Open();
                        ShiLianMainUI.Instance().Open();

                        Singleton<RegionBackGroundMusic>.GetSingleton().PlayMainCityMusic();
                    }
                    else
                    {
                        int chapterNo=0;
                        string chapterVar  =PlayState.mainPlayer.GetPlayerVaris("ZJJSJM");
                        if(!"".Equals(chapterVar))
                        {
                            chapterNo = System.Convert.ToInt32(chapterVar);
                        }
                        // Same chapter check as in the BackMainCity case, but the end panel is
                        // told to continue to stage selection.
                        if(ChapterGuanKaControl.mCurSelectNanDu == NetProto.EFBRegionLevel.EFBRL_NORMAL
                            && ChapterGuanKaCommonInfo.GuanKaHasPassed((((chapterNo+1)*1000+Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPuTongGuanKaCount((chapterNo+1)))*10+1)))
                        {
                            PlayState.mainPlayer.SetPlayerVaris("ZJJSJM",(chapterNo+1).ToString());
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ZhangeJieEndUI>().Open((chapterNo+1), ContinueType.OpenGuanKa);
                            
                        }
                        else
                        {
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().Open();
                            // Without a finished chapter, the top bar opens and the stage
                            // selection opens in normal mode, along with the main-city music.
                            ChapterGuanKaControl.OpenGuanKa(ChapterGuanKaControl.OpenGuanKaType.Normal, 1, 1, NetProto.EFBRegionLevel.EFBRL_NORMAL);

                            Singleton<RegionBackGroundMusic>.GetSingleton().PlayMainCityMusic();
                        }
                    }
                    }
                    else
                    {
                    

                    // Taken when BackToDatingInNormalFB is set: the KengWei check and the chat
                    // button close are skipped, and the non-ShiLian paths return to the main city
                    // instead of stage selection.
                    Close();

                    // Unlike the branch above, no main-city music is started here.
                    if(Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg(PlayState.regionResId).mType==PublicEnum.ERegionType.ETR_SHI_LIAN)
                    {
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().Open();
                        ShiLianMainUI.Instance().Open();
                    }
                    else
                    {
                        int chapterNo=0;
                        string chapterVar  =PlayState.mainPlayer.GetPlayerVaris("ZJJSJM");
                        if(!"".Equals(chapterVar))
                        {
                            chapterNo = System.Convert.ToInt32(chapterVar);
                        }
                        if(ChapterGuanKaControl.mCurSelectNanDu == NetProto.EFBRegionLevel.EFBRL_NORMAL 
                            && ChapterGuanKaCommonInfo.GuanKaHasPassed((((chapterNo+1)*1000+Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPuTongGuanKaCount((chapterNo+1)))*10+1)))
                        {
                            PlayState.mainPlayer.SetPlayerVaris("ZJJSJM",(chapterNo+1).ToString());
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ZhangeJieEndUI>().Open((chapterNo+1), ContinueType.BackMainCity);
                        }
                        else
                        {
                            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestBackMainCity, null);
                        }
                    }
                    }
                    break;
                }
            }
            
        }






        /// <summary>
        /// Reveal sequence for Star: slide the background, drop in each earned star, count up gold,
        /// then exp, pop in items, then fade in Continue. With 3 stars, a gold wait of 0.4 s, an
        /// exp wait of 0.3 s and 5 items, the waits add up to 0.2 + 0.75 + 0.4 + 0.3 + 1.35 + 0.4 =
        /// 3.4 seconds.
        /// </summary>
        private IEnumerator StarAnimation()
        {
            if(mState==UIModulesState.open)
            {
                GameObject goBackGround=CommonUtils.GetGameObject(mUI2DBase, mBeiJing);
                
                // Moves the background from x 275 to -161 in 0.15 s; the drop widgets move with it
                // because they are its children.
                TweenPosition tweenToLeft = goBackGround.AddComponent<TweenPosition>();
                tweenToLeft.from = new Vector3(275, 0, 0);
                tweenToLeft.to = new Vector3(-161, 0, 0);
                tweenToLeft.style = UITweener.Style.Once;
                tweenToLeft.duration = 0.15f;
                // Keyframes are (time, value, in-slope, out-slope): slope 0 at the start and 2 at
                // the end, so the motion starts slow and finishes fast.
                tweenToLeft.animationCurve = new AnimationCurve(new Keyframe[]
                { 
                    new Keyframe(0f,0f,0f,0f),
                    new Keyframe(1,1f,2f,2f),
                });
                
                // Real-time waits ignore Time.timeScale, so the sequence runs at the same pace
                // even if game time is slowed or paused.
                yield return new WaitForSecondsRealtime(0.2f);
            }
            
            if(mState==UIModulesState.open)
            {
                int starCount = System.Convert.ToInt32(mNonPersistenLogicMember.mParam[4]);
                int curStarIndex = 1;
				// One pass per earned star, from index 1 up to the count. With 0 stars the loop is
				// skipped and no closing StarParticle plays.
				while (starCount>=curStarIndex)
				{
                    GameObject goBigStar = CommonUtils.GetGameObject(mUI2DBase, string.Format(mBigStar, curStarIndex));

                    // Each big star shrinks from width 320 to 74 in 0.22 s; the 0.25 s wait lets
                    // the shrink finish before the sound and particle.
                    TweenWidth tweenWidth = goBigStar.AddComponent<TweenWidth>();
                    tweenWidth.from = 320;
                    tweenWidth.to = 74;
                    tweenWidth.style = UITweener.Style.Once;
                    tweenWidth.duration = 0.22f;
                    tweenWidth.animationCurve = new AnimationCurve(new Keyframe[]
                    { 
                        new Keyframe(0f,0f,0f,0f),
                        new Keyframe(0.7398906f,0.2223683f,0.7075071f,0.7075071f),
                        new Keyframe(1f,1f,2f,2f),
                    });
                    goBigStar.SetActive(true);

				    yield return new WaitForSecondsRealtime(0.25f);
                    Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_066");
                    CommonUtils.GetComponent<NGUIParticle>(this.mUI2DBase, string.Format(mBigStarParticle, curStarIndex)).HandleCreate();

                                        
                    curStarIndex+=1;

					// After the last star, the shared star particle plays once.
					if (starCount<curStarIndex)
					{
                        CommonUtils.GetComponent<NGUIParticle>(this.mUI2DBase, mBigStarParticle2).HandleCreate();
					}
                }
			}
            

            if(mState==UIModulesState.open)
            {
                CCSMsgFBInfo fbInfo=(this.mNonPersistenLogicMember.mParam[3] as CCSMsgFBInfo);

                NumberTextGrowScript numberText = CommonUtils.GetGameObject(mUI2DBase.GameObject,mJinBi).AddComponent<NumberTextGrowScript>();
                numberText.Reset();
                numberText.value = fbInfo.JinBi;
                
                // The wait scales with CommonUtils.Getdigit of the gold value at 0.1 s per unit,
                // so a result of 4 waits 0.4 s before the gold particle.
                yield return new WaitForSecondsRealtime(CommonUtils.Getdigit(fbInfo.JinBi)*0.1f);
                
                CommonUtils.GetComponent<NGUIParticle>(this.mUI2DBase, mJinBiParticle).HandleCreate();
            }
            
            if(mState==UIModulesState.open)
            {

                CCSMsgFBInfo fbInfo=(this.mNonPersistenLogicMember.mParam[3] as CCSMsgFBInfo);

                CommonUtils.GetComponent<UILabel>(mUI2DBase.GameObject, this.mHunShiExpLable).text = "Exp";
                // Moves the Exp label right of the number: x = 84 + max(Getdigit - 1, 1) * 24. A
                // result of 5 gives 84 + 96 = 180, and results of 1 or 2 both give 108.
                CommonUtils.GetTransform(mUI2DBase.GameObject, this.mHunShiExpLable).localPosition = new Vector3( 84+Mathf.Max(CommonUtils.Getdigit(fbInfo.Exp)-1,1)*24,0,0);
                NumberTextGrowScript numberText = CommonUtils.GetGameObject(mUI2DBase.GameObject,mHunShiEXP).AddComponent<NumberTextGrowScript>();
                numberText.Reset();
                numberText.value = fbInfo.Exp;
                
                yield return new WaitForSecondsRealtime(CommonUtils.Getdigit(fbInfo.Exp)*0.1f);
                CommonUtils.GetComponent<NGUIParticle>(this.mUI2DBase, mHunShiExpParticle).HandleCreate();
            }
            
            if(mState==UIModulesState.open)
            {
                // Iterates the widget list, which holds at most 10 entries; each item scales from
                // 2.5 to 1 in 0.25 s, and the next starts 0.27 s later.
                for(int i = 0 ; i < this.mNonPersistenLogicMember.mDropItemUI.Count ; i ++)
                {
                    GameObject goAnyItemUI = this.mNonPersistenLogicMember.mDropItemUI[i].mRoot;

                    TweenScale yTS = goAnyItemUI.AddComponent<TweenScale>();
                    yTS.from = new Vector3(2.5f,2.5f, 1);
                    yTS.to = new Vector3(1, 1, 1);
                    yTS.style = UITweener.Style.Once;
                    yTS.duration = 0.25f;
                    yTS.animationCurve = new AnimationCurve(new Keyframe[]
                    { 
                        new Keyframe(0f,0f,0f,0f),
                        new Keyframe(1,1,2,2),
                    });

                    goAnyItemUI.SetActive(true);
                    yield return new WaitForSecondsRealtime(0.27f);
                    
                }
            }
            

            if(mState==UIModulesState.open)
            {
                GameObject goAnyItemUI = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mContinue).gameObject;

                TweenAlpha tweenAlphaAble = goAnyItemUI.AddComponent<TweenAlpha>();
                tweenAlphaAble.from = 0;
                tweenAlphaAble.to = 1;
                tweenAlphaAble.style = UITweener.Style.Once;
                tweenAlphaAble.duration = 0.5f;
                tweenAlphaAble.animationCurve = new AnimationCurve(new Keyframe[]
                { 
                    new Keyframe(0f,0f,0f,1f),
                    new Keyframe(1,1,1,0),
                });

                // Alpha is zeroed before activation so Continue does not flash fully opaque for a
                // frame before the fade starts.
                goAnyItemUI.GetComponent<UISprite>().alpha = 0f;
                goAnyItemUI.SetActive(true);

                
                yield return new WaitForSecondsRealtime(0.4f);
            }
            
            yield return null;
        }




        /// <summary>
        /// Team reveal: the same slide and gold steps as Star, no stars or exp, then extra drops,
        /// then regular drops, then Continue.
        /// </summary>
        private IEnumerator TeamStarAnimation()
        {
            if(mState==UIModulesState.open)
            {
                GameObject goBackGround=CommonUtils.GetGameObject(mUI2DBase, mBeiJing);
                
                TweenPosition tweenToLeft = goBackGround.AddComponent<TweenPosition>();
                tweenToLeft.from = new Vector3(275, 0, 0);
                tweenToLeft.to = new Vector3(-161, 0, 0);
                tweenToLeft.style = UITweener.Style.Once;
                tweenToLeft.duration = 0.15f;
                tweenToLeft.animationCurve = new AnimationCurve(new Keyframe[]
                { 
                    new Keyframe(0f,0f,0f,0f),
                    new Keyframe(1,1f,2f,2f),
                });
                
                yield return new WaitForSecondsRealtime(0.2f);
            }

            if(mState==UIModulesState.open)
            {
                NetProto.CCSMsgTeamFBInfo fbInfo=(this.mNonPersistenLogicMember.mParam[3] as NetProto.CCSMsgTeamFBInfo);

                NumberTextGrowScript numberText = CommonUtils.GetGameObject(mUI2DBase.GameObject,mJinBi).AddComponent<NumberTextGrowScript>();
                numberText.Reset();
                numberText.value = fbInfo.JinBi;
                
                yield return new WaitForSecondsRealtime(CommonUtils.Getdigit(fbInfo.JinBi)*0.1f);
                CommonUtils.GetComponent<NGUIParticle>(this.mUI2DBase, mJinBiParticle).HandleCreate();
            }
            
            
            
            if(mState==UIModulesState.open)
            {
                // Extra drops are revealed before the regular ones, matching their upper-row
                // placement.
                for(int i = 0 ; i < this.mNonPersistenLogicMember.mExDropItemUI.Count ; i ++)
                {
                    GameObject goAnyItemUI = this.mNonPersistenLogicMember.mExDropItemUI[i].mRoot;

                    TweenScale yTS = goAnyItemUI.AddComponent<TweenScale>();
                    yTS.from = new Vector3(2.5f,2.5f, 1);
                    yTS.to = new Vector3(1, 1, 1);
                    yTS.style = UITweener.Style.Once;
                    yTS.duration = 0.25f;
                    yTS.animationCurve = new AnimationCurve(new Keyframe[]
                    { 
                        new Keyframe(0f,0f,0f,0f),
                        new Keyframe(1,1,2,2),
                    });

                    goAnyItemUI.SetActive(true);
                    yield return new WaitForSecondsRealtime(0.27f);
                }
            }

				
            if(mState==UIModulesState.open)
            {
                for(int i = 0 ; i < this.mNonPersistenLogicMember.mDropItemUI.Count ; i ++)
                {

                    GameObject goAnyItemUI = this.mNonPersistenLogicMember.mDropItemUI[i].mRoot;

                    TweenScale yTS = goAnyItemUI.AddComponent<TweenScale>();
                    yTS.from = new Vector3(2.5f,2.5f, 1);
                    yTS.to = new Vector3(1, 1, 1);
                    yTS.style = UITweener.Style.Once;
                    yTS.duration = 0.25f;
                    yTS.animationCurve = new AnimationCurve(new Keyframe[]
                    { 
                        new Keyframe(0f,0f,0f,0f),
                        new Keyframe(1,1,2,2),
                    });

                    goAnyItemUI.SetActive(true);
                    yield return new WaitForSecondsRealtime(0.27f);
                }
            }

            
            if(mState==UIModulesState.open)
            {
                GameObject goAnyItemUI = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mContinue).gameObject;

                TweenAlpha tweenAlphaAble = goAnyItemUI.AddComponent<TweenAlpha>();
                tweenAlphaAble.from = 0;
                tweenAlphaAble.to = 1;
                tweenAlphaAble.style = UITweener.Style.Once;
                tweenAlphaAble.duration = 0.5f;
                tweenAlphaAble.animationCurve = new AnimationCurve(new Keyframe[]
                { 
                    new Keyframe(0f,0f,0f,1f),
                    new Keyframe(1,1,1,0),
                });

                goAnyItemUI.GetComponent<UISprite>().alpha = 0f;
                goAnyItemUI.SetActive(true);

                
                yield return new WaitForSecondsRealtime(0.4f);
            }
            
            yield return null;
        }
        
        
        /// <summary>
        /// ShiLian reveal: slide, first-cycle gold, pass time, reward items (if any), then
        /// Continue.
        /// </summary>
        private IEnumerator ShiLianAnimation()
        {
            if(mState==UIModulesState.open)
            {
                GameObject goBackGround=CommonUtils.GetGameObject(mUI2DBase, mBeiJing);
                
                TweenPosition tweenToLeft = goBackGround.AddComponent<TweenPosition>();
                tweenToLeft.from = new Vector3(275, 0, 0);
                tweenToLeft.to = new Vector3(-161, 0, 0);
                tweenToLeft.style = UITweener.Style.Once;
                tweenToLeft.duration = 0.15f;
                tweenToLeft.animationCurve = new AnimationCurve(new Keyframe[]
                { 
                    new Keyframe(0f,0f,0f,0f),
                    new Keyframe(1,1f,2f,2f),
                });
                
                yield return new WaitForSecondsRealtime(0.2f);
            }

            {
                if(mState==UIModulesState.open)
                {
                    MsgShiLianResult barrierFBInfo=(this.mNonPersistenLogicMember.mParam[3] as MsgShiLianResult);

                    NumberTextGrowScript numberText = CommonUtils.GetGameObject(mUI2DBase.GameObject,mJinBi).AddComponent<NumberTextGrowScript>();
                    numberText.Reset();
                    // Gold comes from the first-in-cycle field of the pass status, the same source
                    // the item list uses.
                    numberText.value = barrierFBInfo.pass_status.first_in_cycle_jin_bi;
                    
                    yield return new WaitForSecondsRealtime(CommonUtils.Getdigit(barrierFBInfo.pass_status.first_in_cycle_jin_bi)*0.1f);
                    CommonUtils.GetComponent<NGUIParticle>(this.mUI2DBase, mJinBiParticle).HandleCreate();
                }

                
                if(mState==UIModulesState.open)
                {
                    MsgShiLianResult barrierFBInfo=(this.mNonPersistenLogicMember.mParam[3] as MsgShiLianResult);

                    
                    
                    UILabel labelTime = CommonUtils.GetComponent<UILabel>(mUI2DBase, mShiJianValue);
                    // pass_time is turned into whole milliseconds before formatting; 83.456
                    // becomes 83456.
                    labelTime.text = CommonUtils.GetMillisecondTimeFormat((int)(barrierFBInfo.pass_time*1000));

                    TweenAlpha tweenAlphaAble = labelTime.gameObject.AddComponent<TweenAlpha>();
                    tweenAlphaAble.from = 0;
                    tweenAlphaAble.to = 1;
                    tweenAlphaAble.style = UITweener.Style.Once;
                    tweenAlphaAble.duration = 0.5f;
                    tweenAlphaAble.animationCurve = new AnimationCurve(new Keyframe[]
                    { 
                        new Keyframe(0f,0f,0f,1f),
                        new Keyframe(1,1,1,0),
                    });

                    // The 0.5 s wait matches the time label's fade duration.
                    yield return new WaitForSecondsRealtime(0.5f);
                }

            
                if(mState==UIModulesState.open)
                {
                    // Empty unless this was the first pass in the cycle, in which case it holds up
                    // to 4 widgets.
                    for(int i = 0 ; i < this.mNonPersistenLogicMember.mDropItemUI.Count ; i ++)
                    {

                        GameObject goAnyItemUI = this.mNonPersistenLogicMember.mDropItemUI[i].mRoot;

                        TweenScale yTS = goAnyItemUI.AddComponent<TweenScale>();
                        yTS.from = new Vector3(2.5f,2.5f, 1);
                        yTS.to = new Vector3(1, 1, 1);
                        yTS.style = UITweener.Style.Once;
                        yTS.duration = 0.25f;
                        yTS.animationCurve = new AnimationCurve(new Keyframe[]
                        { 
                            new Keyframe(0f,0f,0f,0f),
                            new Keyframe(1,1,2,2),
                        });

                        goAnyItemUI.SetActive(true);
                        yield return new WaitForSecondsRealtime(0.27f);
                    }
                }

                
                // Continue is faded in last, as in the other two sequences.
                if(mState==UIModulesState.open)
                {
                    GameObject goAnyItemUI = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mContinue).gameObject;

                    TweenAlpha tweenAlphaAble = goAnyItemUI.AddComponent<TweenAlpha>();
                    tweenAlphaAble.from = 0;
                    tweenAlphaAble.to = 1;
                    tweenAlphaAble.style = UITweener.Style.Once;
                    tweenAlphaAble.duration = 0.5f;
                    tweenAlphaAble.animationCurve = new AnimationCurve(new Keyframe[]
                    { 
                        new Keyframe(0f,0f,0f,1f),
                        new Keyframe(1,1,1,0),
                    });

                    goAnyItemUI.GetComponent<UISprite>().alpha = 0f;
                    goAnyItemUI.SetActive(true);

                    
                    yield return new WaitForSecondsRealtime(0.4f);
                }
            }
            
            // The final yield only ends the coroutine; mStarAnimation still holds its handle until
            // Destory clears it.
            yield return null;
        }
        
    }
}
