/*
 * Creates one physics trigger volume, either a box or a sphere, for a region and turns colliders
 * touching it into region events. init instantiates a prefab, sizes and places its collider,
 * routes the enter and exit callbacks of a RegionTriggerScripts component to this object, and can
 * attach a visual effect; Valid and EffectValid switch the collider and the effect later.
 * OnTriggerEnter filters the touching unit by type against mTargetType, posts
 * EN_REGIONTRIGGER_ENTER and, for once-only triggers, asks the owning Region to uninit this ID. In
 * real-time team or parkour battles it also queues a sync message to the server. OnTriggerExit
 * posts EN_REGIONTRIGGER_EXIT only for generals.
 */
using UnityEngine;
using System;
using ResourceControl;
using NetProto;

namespace PridaTec
{
    public class RegionTrigger
    {
        public int mId = -1;
        public Region mRegion;
        public bool mStartState = true;
        public float mYaw = 0.0f;
        public Vector3 mPos = Vector3.zero;
        /// <summary>
        /// Only Box and Sphere are handled by init and Valid.
        /// </summary>
        public string mType = "Sphere";
        public float mRadius = 1.0f;
        public Vector3 mSize = Vector3.one;
        public string mEffect = "";
        public bool mEffectStartState = true;
        /// <summary>
        /// OnTriggerEnter matches units against this value: WuJiang, MainPlayer, or Monster_
        /// followed by a numeric global ID.
        /// </summary>
        public string mTargetType = "WuJiang";
        /// <summary>
        /// When true, the first accepted entry makes the region uninit this trigger.
        /// </summary>
        public bool mOnceTime = true;
        public float mRealTimeWaitTime = 0;//秒 用于实时对战检测怪物死亡 (单位已死亡之前，该trigger保留真实时间的一段时间)
        public bool mJustLocal = false;//玩家双星模式 区域触发 只留本地

        private bool mInit = false;
        public GameObject mTrigger = null;
        public BoxCollider mTriggerBoxCollider = null;
        public SphereCollider mTriggerSphereCollider = null;

        /// <summary>
        /// Shared by all triggers and incremented before each use, so each queued enter message in
        /// the process gets a new GUID, starting from 2.
        /// </summary>
        private static ulong IsRealTimeTeamTriggerEnterMsgGUIDCreate = 1;
        private ulong mIsRealTimeTeamTriggerEnterMsgGUID = 0;//实时组队模式 怪物碰撞传送门 使用的msgguid
        private GameObject mEffectGameObject = null;

        public RegionTrigger(Region region)
        {
            mRegion = region;
        }

        public void init()
        {
            // Repeated init calls are ignored until unInit clears the flag.
            if (mInit)
            {
                return;
            }
            mInit = true;

            if (mType.Equals("Box"))
            {
                // The object's name embeds mId; for example, ID 7 gives BoxTrigger_7.
                mTrigger = GameObject.Instantiate<GameObject>(ResourceManager.LoadPrefab("RegionBoxTrigger"));
                mTrigger.name = string.Format("BoxTrigger_{0}", mId);
                mTriggerBoxCollider = mTrigger.GetComponent<BoxCollider>();
                mTriggerBoxCollider.enabled = mStartState;
                mTriggerBoxCollider.size = mSize;
                // Only the box uses mYaw; a sphere looks the same at any rotation.
                mTriggerBoxCollider.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, mYaw, 0.0f));
                mTriggerBoxCollider.transform.localPosition = mPos;

                // The added component's enter and exit events are routed to this object's
                // handlers.
                RegionTriggerScripts trigger = mTrigger.AddComponent<RegionTriggerScripts>();
                trigger.TriggerEnterEvent += OnTriggerEnter;
                trigger.TriggerExitEvent += OnTriggerExit;
            }
            else if (mType.Equals("Sphere"))
            {
                mTrigger = GameObject.Instantiate<GameObject>(ResourceManager.LoadPrefab("RegionSphereTrigger"));
                mTrigger.name = string.Format("SphereTrigger_{0}", mId);
                mTriggerSphereCollider = mTrigger.GetComponent<SphereCollider>();
                mTriggerSphereCollider.enabled = mStartState;
                mTriggerSphereCollider.transform.localPosition = mPos;
                mTriggerSphereCollider.radius = mRadius;

                RegionTriggerScripts trigger = mTrigger.AddComponent<RegionTriggerScripts>();
                trigger.TriggerEnterEvent += OnTriggerEnter;
                trigger.TriggerExitEvent += OnTriggerExit;
            }

			var dontDestoryRootNode = GameManager.GetSingleton().DontDestroyOnLoadRootNode;
            // Assigning parent keeps the world position. mPos was set as a local position while
            // the object was still at the root, so it ends up as the trigger's world position.
            mTrigger.transform.parent = dontDestoryRootNode.transform;

            if (!mEffect.Equals(""))
            {
                var effectPrefab = ResourceManager.LoadPrefab(mEffect);
                mEffectGameObject = GameObject.Instantiate(effectPrefab);
                // The effect sits at the trigger's origin with the trigger's rotation, and
                // mEffectStartState decides whether it starts shown.
                mEffectGameObject.transform.parent = mTrigger.transform;
                mEffectGameObject.transform.localPosition = Vector3.zero;
                mEffectGameObject.transform.localRotation = Quaternion.identity;
                mEffectGameObject.SetActive(mEffectStartState);
            }
        }

        public void unInit()
        {
            mRegion = null;
            mInit = false;
            // Destroy is deferred to the end of the frame, but mInit is already false, so
            // callbacks that arrive before then are ignored.
            GameObject.Destroy(mTrigger);
            mTrigger = null;
        }

        public void dispose()
        {
            unInit();
        }

        protected void OnTriggerEnter(Collider collider)
        {
            // Any exception, such as a non-numeric Monster_ suffix, is logged instead of escaping
            // the physics callback.
            try
            {
                if (!mInit)
                {
                    return;
                }
                // Inactive objects and disabled colliders are skipped, so hidden units cannot fire
                // the trigger.
                if (!collider.gameObject.activeSelf || !collider.enabled)
                {
                    return;
                }

                GameObjectHolder gameObjectHolder = collider.gameObject.GetComponent<GameObjectHolder>();

                if (null == gameObjectHolder)
                {
                    return;
                }

                // Only live units reached through a GameObjectHolder model count.
                if (null == gameObjectHolder.model || null == gameObjectHolder.model.mUnit || true == gameObjectHolder.model.mUnit.IsDie)
                {
                    return;
                }
                


                if (gameObjectHolder.model.mUnit.GetType() == UnitType.UT_WuJiang)
                {
                    WuJiang wuJiang = (gameObjectHolder.model.mUnit as WuJiang);

                    // The general must belong to the local main player; otherwise the robot branch
                    // below is tried.
                    if (mTargetType.Equals("WuJiang") && wuJiang.ParentPlayerGUID == PlayState.mainPlayer.Attribute.mGuid)
                    {
                        PlayState playState = GameStateManager.GetSingleton().getState(GameStateType.GS_Play) as PlayState;
                        // Fires only for the main commander, or for any of the player's generals
                        // once the main commander is dead.
                        if (playState.BattleController.GetMyWuJiang(eFormationJob.EFJ_MainCommander).IsDie || playState.BattleController.GetMyWuJiang(eFormationJob.EFJ_MainCommander) == wuJiang)
                        {

                            // mJustLocal suppresses the server sync, so the entry stays on this
                            // client.
                            if (!mJustLocal)
                            {
                                //实时组队模式 区域触发传送门产生需要向server发送消息 将区域触发以及怪物信息发送到server server响应组队内的其他玩家的触发
                                if (Region.IsRealTimeTeam || playState.BattleController.GetType() == BattleType.BTTYPE_PARKOUR)
                                {
                                    // The new GUID is stored on the instance so that the reply
                                    // predicate can match the server's MsgCommonRet to this
                                    // message.
                                    ++IsRealTimeTeamTriggerEnterMsgGUIDCreate;
                                    mIsRealTimeTeamTriggerEnterMsgGUID = IsRealTimeTeamTriggerEnterMsgGUIDCreate;
                                    // The first delegate builds and sends the sync message; the
                                    // second accepts only EN_NET_CCMsgCommonRet replies whose GUID
                                    // matches.
                                    DelegateSendNetMsgManager.GetSingleton().Register(delegate()
                                    {
                                        CCMsgSyncEvent syncEvethandler = new CCMsgSyncEvent();
                                        syncEvethandler.region_trigger = new CCMsgRegionTrigger();
                                        syncEvethandler.region_trigger.guid = mIsRealTimeTeamTriggerEnterMsgGUID;
                                        syncEvethandler.region_trigger.trigger_id = mId;
                                        syncEvethandler.event_type = (int)(eRegionType.ERT_RealTimeTeamTriggerEnter);
                                        NetworkManager.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgSyncEvent, syncEvethandler, ENetSession.ENS_C2S);
                                    }, delegate(Event _evt) { return mIsRealTimeTeamTriggerEnterMsgGUID == (_evt.GetParam("info") as MsgCommonRet).guid; }, EEventName.EN_NET_CCMsgCommonRet);
                                }                   
                            }                                                  

                            //可能本地行为，也可能是网络同步来的
                            Event evt = EventManager.GetSingleton().CreateEvent(EEventName.EN_REGIONTRIGGER_ENTER);
                            evt.AddParam("TriggerId", mId);
                            // Every branch in this method posts local as true.
                            evt.AddParam("local", true);
                            evt.AddParam("TriggeredUnit", gameObjectHolder.model.mUnit);//数据层单位
                            EventManager.GetSingleton().PostEvent(evt);

                            if (mOnceTime)
                            {
                                // The Region removes this trigger, so a once-only trigger cannot
                                // fire twice.
                                mRegion.UninitRegionTrigger(mId);
                            }
                        }
                    }
                    else if (gameObjectHolder.model.mUnit.GetType() == UnitType.UT_WuJiang && (gameObjectHolder.model.mUnit as WuJiang).mIsRobotWuJiang)
                    {
                        // Robot generals, including ones not owned by the main player, fire the
                        // trigger only in BTTYPE_DUOQI battles, and mTargetType is not checked for
                        // them.
                        if ((GameStateManager.GetSingleton().getState(GameStateType.GS_Play) as PlayState).BattleController.GetType() == BattleType.BTTYPE_DUOQI)
                        {
                            //可能本地行为，也可能是网络同步来的
                            Event evt = EventManager.GetSingleton().CreateEvent(EEventName.EN_REGIONTRIGGER_ENTER);
                            evt.AddParam("TriggerId", mId);
                            evt.AddParam("local", true);
                            evt.AddParam("TriggeredUnit", gameObjectHolder.model.mUnit);//数据层单位
                            EventManager.GetSingleton().PostEvent(evt);

                            if (mOnceTime)
                            {
                                mRegion.UninitRegionTrigger(mId);
                            }
                        }
                    }
                }
                else if (gameObjectHolder.model.mUnit.GetType() == UnitType.UT_Monster)
                {
                    if (mTargetType.Contains("Monster_"))
                    {
                        // The suffix is parsed as the monster's global ID; for example,
                        // Monster_1203 matches only a monster whose mGKGlobalID is 1203.
                        if (Convert.ToInt32(mTargetType.Replace("Monster_", "")) == (gameObjectHolder.model.mUnit as Monster).mGKGlobalID)
                        {
                            //可能本地行为，也可能是网络同步来的
                            Event evt = EventManager.GetSingleton().CreateEvent(EEventName.EN_REGIONTRIGGER_ENTER);
                            evt.AddParam("TriggerId", mId);
                            evt.AddParam("local", true);
                            evt.AddParam("TriggeredUnit", gameObjectHolder.model.mUnit);//数据层单位
                            EventManager.GetSingleton().PostEvent(evt);

                            if (mOnceTime)
                            {
                                mRegion.UninitRegionTrigger(mId);
                            }
                        }
                    }
                }
                else if (gameObjectHolder.model.mUnit.GetType() == UnitType.UT_MainPlayer || gameObjectHolder.model.mUnit.GetType() == UnitType.UT_RemotePlayer)
                {
                    // A MainPlayer target accepts both the local and the remote player unit types.
                    if (mTargetType.Equals("MainPlayer"))
                    {
                        //可能本地行为，也可能是网络同步来的
                        Event evt = EventManager.GetSingleton().CreateEvent(EEventName.EN_REGIONTRIGGER_ENTER);
                        evt.AddParam("TriggerId", mId);
                        evt.AddParam("local", true);
                        evt.AddParam("TriggeredUnit", gameObjectHolder.model.mUnit);//数据层单位
                        EventManager.GetSingleton().PostEvent(evt);

                        if (mOnceTime)
                        {
                            mRegion.UninitRegionTrigger(mId);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.LogError(CommonUtils.GetExceptionFormat(ex));
            }
        }

        protected void OnTriggerExit(Collider collider)
        {
            // These checks mirror enter, except that a disabled collider still counts and no
            // exception is caught here.
            if (!mInit)
            {
                return;
            }
            if (!collider.gameObject.activeSelf)
            {
                return;
            }

            GameObjectHolder gameObjectHolder = collider.gameObject.GetComponent<GameObjectHolder>();

            if (null == gameObjectHolder)
            {
                return;
            }

            if (null == gameObjectHolder.model.mUnit || true == gameObjectHolder.model.mUnit.IsDie)
            {
                return;
            }

            // Only generals raise exits, and unlike enter, the owner is not compared with the main
            // player.
            if (gameObjectHolder.model.mUnit.GetType() == UnitType.UT_WuJiang && mTargetType.Equals("WuJiang"))
            {
                WuJiang wuJiang = (gameObjectHolder.model.mUnit as WuJiang);

                PlayState playState = GameStateManager.GetSingleton().getState(GameStateType.GS_Play) as PlayState;
                if (playState.BattleController.GetMyWuJiang(eFormationJob.EFJ_MainCommander).IsDie || playState.BattleController.GetMyWuJiang(eFormationJob.EFJ_MainCommander) == wuJiang)
                {
                    //可能本地行为，也可能是网络同步来的
                    Event evt = EventManager.GetSingleton().CreateEvent(EEventName.EN_REGIONTRIGGER_EXIT);
                    evt.AddParam("TriggerId", mId);
                    // The exit event carries only the trigger ID.
                    EventManager.GetSingleton().PostEvent(evt);
                }
            }
        }

        public void Valid(bool value)
        {
            // The collider matching mType is switched. With no trigger object nothing changes, but
            // the warning below is still logged.
            if (null != mTrigger)
            {
                if (mType.Equals("Box"))
                {
                    mTriggerBoxCollider.enabled = value;
                }
                else if (mType.Equals("Sphere"))
                {
                    mTriggerSphereCollider.enabled = value;
                }
            }

            Debug.LogWarning(string.Format("trigger id : {0} state : {1}", mId, value));
        }
        public void EffectValid(bool value)
        {
            // Does nothing when no effect was configured.
            if (null != mEffectGameObject)
            {
                mEffectGameObject.SetActive(value);
            }
        }
    }
}
