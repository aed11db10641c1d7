/*
 * Shows a region map panel on the 2D UI. Open builds it from the region's MapData, converts world
 * positions to map texture positions, and lets other code register game objects as map units,
 * which are ticked each frame. Per-open state lives in NonPersistenLogicMember: Open creates it
 * and Close destroys it, so the public unit methods check mState before touching it. The module
 * also plays a TiaoJian banner when EN_MAP_TIAOJIAN arrives, and handles DuanYu talk. Clicks send
 * a MsgMiniMapTalk to the server, received messages are queued, and Update starts one
 * DuanYuAnimation coroutine at a time on GameManager to show each queued message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using NetProto;

namespace PridaTec
{
    public class MapUI : BaseUI
    {
        /// <summary>
        /// Hierarchy paths, resolved against mUI2DBase through CommonUtils, so they only resolve
        /// between Open and Close while the 2D UI exists.
        /// </summary>
        string mUIName = "MapUI";
        string mRoot = "Root";
        string mBack = "Root/Panel/Back";
        string mMapTexture = "Root/Panel/Back/MapTexture";
        string mTiaoJianIcon = "Root/Panel/Back/TiaoJian/Icon";
        string mTiaoJianValue = "Root/Panel/Back/TiaoJian/Value";
        string mDuanYu = "Root/Up/DuanYu";
        string mDuanYuMan = "Root/Up/DuanYu/Man";
        string mDuanYuManTouXiang = "Root/Up/DuanYu/Man/TouXiang";
        string mDuanYuManWord = "Root/Up/DuanYu/Man/Value";
        string mDuanYuWordRoot = "Root/Up/DuanYuWord";
        /// <summary>
        /// Format string for the talk word slots. Open fills slots 1 to 6, and DuanYuWordOnClick
        /// parses each slot node's name back into an index, so those node names must stay plain
        /// integers.
        /// </summary>
        string mDuanYuWord = "Root/Up/DuanYuWord/{0}/Value";
            
        string mCloseBtn = "Root/Up/Close";


        static MapUI mInstance;
        /// <summary>
        /// Fetched from NewUIModulesManager on the first call and cached in mInstance after that.
        /// </summary>
        public static MapUI GetInstance()
        {
            if (mInstance == null)
            {
                mInstance = NewUIModulesManager.GetSingleton().GetUIModules<MapUI>();
            }
            return mInstance;
        }

        /// <summary>
        /// Null until Open and again after Close. Update, the unit methods and both coroutines read
        /// it, which is why they are gated on mState or run only while registered during the open
        /// state.
        /// </summary>
        public NonPersistenLogicMember mNonPersistenLogicMember;
        public class NonPersistenLogicMember
        {
            public MapData mMapData;
            
            /// <summary>
            /// Reciprocals of the map's world extent in x and z, set in Open so GetMapPos can
            /// multiply instead of divide.
            /// </summary>
            public float mMapWroldWeight;
            public float mMapWroldHeight;

            /// <summary>
            /// Map texture size in pixels, truncated to whole numbers in Open before it is stored.
            /// </summary>
            public float mMapTextureWeight;
            public float mMapTextureHeight;

            public GameObject mMapUnitRoot;

            public MapTipMgr mMapTipMgr;

            /// <summary>
            /// The dictionary looks units up by GameObject instance ID, and the list gives Update
            /// an ordered pass. Register and UnRegister change both together, so they always hold
            /// the same units.
            /// </summary>
            public Dictionary<int, MapBaseUnit> mAllMapUnits = new Dictionary<int, MapBaseUnit>();
            public List<MapBaseUnit> mAllMapUnitList = new List<MapBaseUnit>();

            public Coroutine mTiaoJianAnimation;

            /// <summary>
            /// Realtime second of the last successful talk send. It starts at zero, so the first
            /// send is allowed once three realtime seconds have passed since startup.
            /// </summary>
            public float mDuanYuMsgSendTimeFlag;
            /// <summary>
            /// The head of this queue is the message being shown or about to be shown.
            /// DuanYuAnimation peeks it and dequeues it only when it finishes.
            /// </summary>
            public Queue<MsgMiniMapTalk> mMsgMiniMapTalks = new Queue<MsgMiniMapTalk>();
            public Coroutine mMsgMiniMapTalkAnimation;

            /// <summary>
            /// Flips on each close-button click and picks which TweenAlpha delay CloseToggleBtn
            /// sets.
            /// </summary>
            public Boolean mCloseToggleTemp;

            /// <summary>
            /// Tears down what one Open created: each registered unit, the tip manager, and both
            /// coroutines, which run on GameManager and must be stopped explicitly. It then clears
            /// the static sprite and particle pools that Open filled.
            /// </summary>
            public void Destory()
            {
                for (int i = 0; i < mAllMapUnitList.Count; i++)
                {
                    mAllMapUnitList[i].Destory();
                }

                mMapTipMgr.Destory();
                mMapTipMgr = null;

                if(mTiaoJianAnimation != null)
                {
                    GameManager.GetSingleton().StopCoroutine(mTiaoJianAnimation);
                    mTiaoJianAnimation = null;
                }

                if (mMsgMiniMapTalkAnimation != null)
                {
                    GameManager.GetSingleton().StopCoroutine(mMsgMiniMapTalkAnimation);
                    mMsgMiniMapTalkAnimation = null;
                }

                MapBaseUnit.ClearUISpritePool();
                MapTipMgr.ClearParticlePool();
            }
        }

        private PersistenLogicMember mPersistenLogicMember;
        private class PersistenLogicMember
        {
        }

        /// <summary>
        /// Created in Init with OnEvent as its handler and nulled in UnInit, so Open's event
        /// registration needs Init to have run first.
        /// </summary>
        private EventReceiver mEventReceiver;

        #region 私有方法
        /// <summary>
        /// Only EN_MAP_TIAOJIAN depends on the open state. It is registered at the end of Open and
        /// dropped at the start of Close.
        /// </summary>
        void RegistNonPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.EN_MAP_TIAOJIAN);
        }

        void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_MAP_TIAOJIAN);
        }

        void RegistPersistenEvent()
        {

        }

        void UnRegistPersistenEvent()
        {

        }
        #endregion

        // 公共方法
        #region 公共方法  
        public override void Init()
        {
            // The receiver must exist before Open runs, because RegistNonPersistenEvent and
            // UnRegistNonPersistenEvent call into it.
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
        /// Builds the panel for one region. A call while already open returns at once without
        /// rebuilding, so showing another region needs Close first.
        /// </summary>
        public void Open(int regionID)
        {
            if(mState == UIModulesState.open)
            {
                return;
            }

            // Fresh per-open state. It has to exist before the pools, tip manager, anchors and
            // units are set up on it.
            mNonPersistenLogicMember = new NonPersistenLogicMember();

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1500);

            mNonPersistenLogicMember.mMapData = Singleton<MapDataMgr>.GetSingleton().GetMapData(regionID);

            mNonPersistenLogicMember.mMapUnitRoot = CommonUtils.GetGameObject(mUI2DBase, mMapTexture);
            // Both static pools are filled under the map texture node, where units are parented.
            // Destory clears them again on Close.
            MapBaseUnit.IncreaseUISpritePool(mNonPersistenLogicMember.mMapUnitRoot, 10);

            MapTipMgr.InCreaseUIParticlePool(mNonPersistenLogicMember.mMapUnitRoot, 10);
            mNonPersistenLogicMember.mMapTipMgr = new MapTipMgr(this);

            //配置Root
            UIWidget rootWidget = CommonUtils.GetComponent<UIWidget>(mUI2DBase, mRoot);
            rootWidget.transform.localPosition = mNonPersistenLogicMember.mMapData.mRootPos;
            // The root is anchored on all four sides to the UI's own GameObject. Offsets come from
            // mRootAnchors in absolute/relative pairs: indices 0-1 for left, 2-3 right, 4-5 top
            // and 6-7 bottom. Each absolute value is cast to int, so 12.8 becomes 12.
            rootWidget.leftAnchor.target = mUI2DBase.GameObject.transform;
            rootWidget.rightAnchor.target = mUI2DBase.GameObject.transform;
            rootWidget.bottomAnchor.target = mUI2DBase.GameObject.transform;
            rootWidget.topAnchor.target = mUI2DBase.GameObject.transform;
            rootWidget.leftAnchor.absolute = (int)mNonPersistenLogicMember.mMapData.mRootAnchors[0];
            rootWidget.leftAnchor.relative = mNonPersistenLogicMember.mMapData.mRootAnchors[1];
            rootWidget.rightAnchor.absolute = (int)mNonPersistenLogicMember.mMapData.mRootAnchors[2];
            rootWidget.rightAnchor.relative = mNonPersistenLogicMember.mMapData.mRootAnchors[3];
            rootWidget.topAnchor.absolute = (int)mNonPersistenLogicMember.mMapData.mRootAnchors[4];
            rootWidget.topAnchor.relative = mNonPersistenLogicMember.mMapData.mRootAnchors[5];
            rootWidget.bottomAnchor.absolute = (int)mNonPersistenLogicMember.mMapData.mRootAnchors[6];
            rootWidget.bottomAnchor.relative = mNonPersistenLogicMember.mMapData.mRootAnchors[7];

            //配置Back
            UISprite back = CommonUtils.GetComponent<UISprite>(mUI2DBase, mBack);
            back.width = (int)mNonPersistenLogicMember.mMapData.mBackSize.x;
            back.height = (int)mNonPersistenLogicMember.mMapData.mBackSize.y;
            TweenHeight tweenHeight = CommonUtils.GetComponent<TweenHeight>(mUI2DBase, mBack);
            // The TweenHeight on Back starts from the configured height, so a height tween begins
            // at this size.
            tweenHeight.from = (int)back.height;
                
            //配置MapTexture
            UITexture mapTexture = CommonUtils.GetComponent<UITexture>(mUI2DBase, mMapTexture);
            mapTexture.transform.localPosition = mNonPersistenLogicMember.mMapData.mMapTexturePos;
            CommonUtils.SetUIMainTexture(mapTexture, mNonPersistenLogicMember.mMapData.mTextureName);
            // These stored sizes are truncated, so a configured width of 512.6 is used as 512 both
            // by GetMapPos and for the texture widget.
            mNonPersistenLogicMember.mMapTextureWeight = (int)mNonPersistenLogicMember.mMapData.mTextureSize.x;
            mNonPersistenLogicMember.mMapTextureHeight = (int)mNonPersistenLogicMember.mMapData.mTextureSize.y;
            mapTexture.width = (int)mNonPersistenLogicMember.mMapData.mTextureSize.x;
            mapTexture.height = (int)mNonPersistenLogicMember.mMapData.mTextureSize.y;

            //根据大地图显示范围预算好100%的世界坐标到地图坐标系的系数
            mNonPersistenLogicMember.mMapWroldWeight = 1.0f / (mNonPersistenLogicMember.mMapData.mMapRightTop.x - mNonPersistenLogicMember.mMapData.mMapLeftButtom.x);
            // Example: if x runs from 0 to 200 and z from 0 to 100, the weights are 1/200 and
            // 1/100.
            mNonPersistenLogicMember.mMapWroldHeight = 1.0f / (mNonPersistenLogicMember.mMapData.mMapRightTop.z - mNonPersistenLogicMember.mMapData.mMapLeftButtom.z);

            //规则匹配
            if (!mNonPersistenLogicMember.mMapData.mTiaoJian.Equals("0"))
            {
                // A mTiaoJian of "0" skips the banner. Any other value is posted as
                // EN_MAP_TIAOJIAN, which OnEvent turns into TiaoJianAnimation. The post happens
                // before RegistNonPersistenEvent is called further down in Open.
                Event oEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MAP_TIAOJIAN);
                oEvent.AddParam("Value", Convert.ToString(mNonPersistenLogicMember.mMapData.mTiaoJian));
                Singleton<EventManager>.GetSingleton().PostEvent(oEvent);
            }

            //段语按钮
            if (mNonPersistenLogicMember.mMapData.mDuanYuID.Count > 0)
            {
                // The DuanYu toggle button is activated only when the region lists at least one
                // talk ID.
                GameObject goDuanYu = CommonUtils.GetGameObject(mUI2DBase, mDuanYu);
                goDuanYu.SetActive(true);
                Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, goDuanYu, 4, new UIEventListener.VoidDelegate[] { DuanYuOnClick });     

                // There are at most six word slots. With eight IDs only the first six get a slot;
                // with three IDs only slots 1 to 3 are filled and activated.
                int count = mNonPersistenLogicMember.mMapData.mDuanYuID.Count <= 6 ? mNonPersistenLogicMember.mMapData.mDuanYuID.Count : 6;
                for (int i = 1; i <= count; i++)
                {
                    UILabel lbWord = CommonUtils.GetComponent<UILabel>(mUI2DBase, string.Format(mDuanYuWord, i));
                    lbWord.text = Singleton<MapDataMgr>.GetSingleton().GetDuanYu(mNonPersistenLogicMember.mMapData.mDuanYuID[i - 1]);
                    lbWord.transform.parent.gameObject.SetActive(true);

                    // The click is bound on the label's parent, the slot node. DuanYuWordOnClick
                    // turns that node's name back into an index into mDuanYuID.
                    Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, lbWord.transform.parent.gameObject, 4, new UIEventListener.VoidDelegate[] { DuanYuWordOnClick });

                }
            }

            UIEventListener.Get(CommonUtils.GetGameObject(mUI2DBase, mCloseBtn)).onClick = CloseToggleBtn;

            mUI2DBase.Show();

            mState = UIModulesState.open;

            // Update and the event are registered only after mState is open and all per-open state
            // is ready, because Update reads mNonPersistenLogicMember without checking for null.
            RegistUpdate();
            RegistNonPersistenEvent();

            OpenPost();
        }

        public override void Close()
        {
            // Close does nothing unless the map is open. Update and the event are dropped before
            // Destory nulls the member object, so no callback reaches it, and the 2D UI is
            // destroyed last.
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

                ClosePost("");
            }
        }

        /// <summary>
        /// Each EN_MAP_TIAOJIAN restarts the banner. A running TiaoJianAnimation is stopped first,
        /// so only one coroutine drives the icon and label. The handler returns false for every
        /// event.
        /// </summary>
        bool OnEvent(Event evt)
        {
            EEventName eEventName = evt.GetName();

            if (eEventName == EEventName.EN_MAP_TIAOJIAN)
            {
                if (mNonPersistenLogicMember.mTiaoJianAnimation != null)
                {
                    GameManager.GetSingleton().StopCoroutine(mNonPersistenLogicMember.mTiaoJianAnimation);
                    mNonPersistenLogicMember.mTiaoJianAnimation = null;
                }

                mNonPersistenLogicMember.mTiaoJianAnimation = GameManager.GetSingleton().StartCoroutine(TiaoJianAnimation(Convert.ToString(evt.GetParam("Value"))));
            }

            return false;
        }

        /// <summary>
        /// Ticks each registered unit in list order, starts a talk animation when none is running
        /// and a message is waiting, then ticks the tip manager.
        /// </summary>
        public override void Update(float deltaTime) 
        {
            for (int i = 0; i < mNonPersistenLogicMember.mAllMapUnitList.Count; i++)
            {
                mNonPersistenLogicMember.mAllMapUnitList[i].Update();
            }

            // DuanYuAnimation clears mMsgMiniMapTalkAnimation when it finishes, which is what lets
            // this check start the next queued message on a later frame.
            if (mNonPersistenLogicMember.mMsgMiniMapTalkAnimation == null && mNonPersistenLogicMember.mMsgMiniMapTalks.Count > 0)
            {
                mNonPersistenLogicMember.mMsgMiniMapTalkAnimation = GameManager.GetSingleton().StartCoroutine(DuanYuAnimation());
            }

            mNonPersistenLogicMember.mMapTipMgr.Update();
        }

        /// <summary>
        /// Converts world x and z into fractions of the map's world extent, then scales them by the
        /// texture size. World y is ignored and the result has z 0. Example: with x 0..200, z
        /// 0..100 and a 400 by 200 texture, world (50, y, 25) gives fractions 0.25 and 0.25 and map
        /// position (100, 50, 0). Points outside the extent give values below 0 or beyond the
        /// texture size.
        /// </summary>
        public Vector3 GetMapPos(Vector3 worldPos)
        {
            float x_Weight = (worldPos.x - mNonPersistenLogicMember.mMapData.mMapLeftButtom.x) * mNonPersistenLogicMember.mMapWroldWeight;
            float y_Weight = (worldPos.z - mNonPersistenLogicMember.mMapData.mMapLeftButtom.z) * mNonPersistenLogicMember.mMapWroldHeight;

            return new Vector3(x_Weight * mNonPersistenLogicMember.mMapTextureWeight, y_Weight * mNonPersistenLogicMember.mMapTextureHeight, 0.0f);
        }

        /// <summary>
        /// Shows or hides the sprite of the unit registered for this GameObject. A closed map or an
        /// unregistered object leaves everything unchanged.
        /// </summary>
        public void YinChangUnit(GameObject gameObject, bool change)
        {
            if (mState != UIModulesState.open)
            {
                return;
            }

            if (mNonPersistenLogicMember.mAllMapUnits.ContainsKey(gameObject.GetInstanceID()))
            {
                MapBaseUnit mapUnit = null;
                if (mNonPersistenLogicMember.mAllMapUnits.TryGetValue(gameObject.GetInstanceID(), out mapUnit))
                {
                    mapUnit.mSprite.gameObject.SetActive(change);
                }
            }

        }

        /// <summary>
        /// Creates the map unit for a game object, choosing the subclass by unitType (any type not
        /// listed becomes a plain MapBaseUnit), and records it under the object's instance ID.
        /// Returns null when the map is closed or the object is already registered, so a caller
        /// gets a unit only on the first call.
        /// </summary>
        public MapBaseUnit Register(GameObject gameObject, MapUnitType unitType)
        {
            if (mState != UIModulesState.open)
            {
                return null;
            }
            
            if (mNonPersistenLogicMember.mAllMapUnits.ContainsKey(gameObject.GetInstanceID()))
            {
                return null;
            }

            MapBaseUnit mapUnit = null;

            switch (unitType)
            {
                case MapUnitType.judian_yellow:
                case MapUnitType.judian_bule:
                case MapUnitType.judian_red:
                    {
                        mapUnit = new MapJuDianUnit(this, mNonPersistenLogicMember.mMapUnitRoot, gameObject, unitType);
                    }
                    break;
                case MapUnitType.zhongli_yellow:
                case MapUnitType.difang_red:
                case MapUnitType.youfang_bule:
                case MapUnitType.ziji_green:
                    {
                        mapUnit = new MapPlayerUnit(this, mNonPersistenLogicMember.mMapUnitRoot, gameObject, unitType);
                    }
                    break;
                case MapUnitType.kongqiqiang:
                    {
                        mapUnit = new MapKongQiQiangUnit(this, mNonPersistenLogicMember.mMapUnitRoot, gameObject, unitType);
                    }
                    break;
                default:
                    {
                        mapUnit = new MapBaseUnit(this, mNonPersistenLogicMember.mMapUnitRoot, gameObject, unitType);
                    }
                    break;
            }

            // The ContainsKey check earlier in Register keeps Dictionary.Add from throwing on a
            // duplicate ID.
            mNonPersistenLogicMember.mAllMapUnits.Add(gameObject.GetInstanceID(), mapUnit);
            mNonPersistenLogicMember.mAllMapUnitList.Add(mapUnit);

            return mapUnit;
        }

        /// <summary>
        /// Removes the unit from both collections before calling its Destory, so Update never ticks
        /// a destroyed unit. A closed map or an unknown ID is ignored.
        /// </summary>
        public void UnRegister(int instanceID)
        {
            if (mState != UIModulesState.open)
            {
                return;
            }

            MapBaseUnit baseUnit = null;
            if (mNonPersistenLogicMember.mAllMapUnits.TryGetValue(instanceID, out baseUnit))
            {
                mNonPersistenLogicMember.mAllMapUnits.Remove(instanceID);
                mNonPersistenLogicMember.mAllMapUnitList.Remove(baseUnit);

                baseUnit.Destory();
            }
        }

        /// <summary>
        /// Returns the unit registered under the instance ID, or null when the map is closed or the
        /// ID is unknown.
        /// </summary>
        public MapBaseUnit GetMapUnit(int instanceID)
        {
            if (mState != UIModulesState.open)
            {
                return null;
            }

           MapBaseUnit baseUnit;
           if (mNonPersistenLogicMember.mAllMapUnits.TryGetValue(instanceID, out baseUnit))
            {
                return baseUnit;
            }
           return null;
        }

        /// <summary>
        /// Alternates the delay of the TweenAlpha on Back. The first click, with the flag false,
        /// sets 0.2 seconds, the next sets 0, and so on. Only the delay is changed here.
        /// </summary>
        void CloseToggleBtn(GameObject obj)
        {
            if (mNonPersistenLogicMember.mCloseToggleTemp)
            {
                TweenAlpha tweenAlpha = CommonUtils.GetComponent<TweenAlpha>(mUI2DBase, mBack);
                tweenAlpha.delay = 0.0f;
            }
            else
            {
                TweenAlpha tweenAlpha = CommonUtils.GetComponent<TweenAlpha>(mUI2DBase, mBack);
                tweenAlpha.delay = 0.2f;
            }

            mNonPersistenLogicMember.mCloseToggleTemp = !mNonPersistenLogicMember.mCloseToggleTemp;
        }
        #endregion

        /// <summary>
        /// If value parses as an unsigned integer, it is treated as an ID in RegionLogic.txt and
        /// replaced by that text; otherwise it is shown as given. The icon pulses with a ping-pong
        /// alpha tween while the label fades in over 0.5 seconds. After 2.5 realtime seconds both
        /// are left fully visible with their tweens removed. Each phase runs only while the map is
        /// open.
        /// </summary>
        IEnumerator TiaoJianAnimation(string value)
        {
            if (mState == UIModulesState.open)
            {
                UIWidget icon = CommonUtils.GetComponent<UIWidget>(mUI2DBase, mTiaoJianIcon);
                icon.alpha = 0.0f;
                TweenAlpha tweenAlpha = icon.GetComponent<TweenAlpha>();
                if (null != tweenAlpha)
                {
                    // The old tween is removed immediately and a new one added, so each banner
                    // fades from 0 instead of continuing an earlier tween.
                    GameObject.DestroyImmediate(tweenAlpha);
                }
                tweenAlpha = icon.gameObject.AddComponent<TweenAlpha>();
                tweenAlpha.from = 0.0f;
                tweenAlpha.to = 1.0f;
                tweenAlpha.duration = 0.5f;
                tweenAlpha.style = UITweener.Style.PingPong;
                tweenAlpha.animationCurve = new AnimationCurve(new Keyframe(0, 0, 0, 1), new Keyframe(1, 1, 1, 0));

                UILabel label = CommonUtils.GetComponent<UILabel>(mUI2DBase, mTiaoJianValue);
                label.alpha = 0.0f;
                uint stringTableID = 0;
                if (UInt32.TryParse(value, out stringTableID))
                {
                    value = StrTable.getStr(stringTableID, "RegionLogic.txt");
                }
                label.text = value;
                tweenAlpha = CommonUtils.GetComponent<TweenAlpha>(mUI2DBase, mTiaoJianValue);
                if (null != tweenAlpha)
                {
                    GameObject.DestroyImmediate(tweenAlpha);
                }
                tweenAlpha = label.gameObject.AddComponent<TweenAlpha>();
                tweenAlpha.from = 0.0f;
                tweenAlpha.to = 1.0f;
                tweenAlpha.duration = 0.5f;
                tweenAlpha.animationCurve = new AnimationCurve(new Keyframe(0, 0, 0, 1), new Keyframe(1, 1, 1, 0));

                // WaitForSecondsRealtime ignores Time.timeScale, so the banner holds for 2.5
                // seconds even when game time is slowed or paused.
                yield return new WaitForSecondsRealtime(2.5f);
            }

            if (mState == UIModulesState.open)
            {
                UIWidget icon = CommonUtils.GetComponent<UIWidget>(mUI2DBase, mTiaoJianIcon);
                icon.alpha = 1.0f;
                TweenAlpha tweenAlpha = CommonUtils.GetComponent<TweenAlpha>(mUI2DBase, mTiaoJianIcon);
                if (null != tweenAlpha)
                {
                    GameObject.DestroyImmediate(tweenAlpha);
                }
                UILabel label = CommonUtils.GetComponent<UILabel>(mUI2DBase, mTiaoJianValue);
                label.alpha = 1.0f;
                tweenAlpha = CommonUtils.GetComponent<TweenAlpha>(mUI2DBase, mTiaoJianValue);
                if (null != tweenAlpha)
                {
                    GameObject.DestroyImmediate(tweenAlpha);
                }
            }
        }

        

        /// <summary>
        /// Shows or hides the panel of talk word slots.
        /// </summary>
        void DuanYuOnClick(GameObject obj)
        {
            GameObject wordRoot = CommonUtils.GetGameObject(mUI2DBase, mDuanYuWordRoot);
            wordRoot.SetActive(!wordRoot.activeSelf);
        }

        /// <summary>
        /// Sends the clicked talk word at most once per three realtime seconds. The slot name gives
        /// the index: slot "2" sends mDuanYuID[1]. The sender GUID comes from the first entry of
        /// the current PlayState's myWuJiang. A send hides the word panel; a click within the wait
        /// posts a short prompt with a Code.txt string instead.
        /// </summary>
        void DuanYuWordOnClick(GameObject obj)
        {
            if (Time.realtimeSinceStartup - mNonPersistenLogicMember.mDuanYuMsgSendTimeFlag > 3.0f)
            {
                int DuanYuID = mNonPersistenLogicMember.mMapData.mDuanYuID[Convert.ToInt32(obj.name) - 1];

                MsgMiniMapTalk zc2c = new MsgMiniMapTalk();
                zc2c.guid = (GameStateManager.GetSingleton().CurrentState as PlayState).BattleController.myWuJiang[0].mGuidFromServer;
                zc2c.talkid = DuanYuID;

                NetworkManager.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgMiniMapTalk, zc2c);

                // The time is recorded only on a send, so rejected clicks do not extend the wait.
                mNonPersistenLogicMember.mDuanYuMsgSendTimeFlag = Time.realtimeSinceStartup;

                CommonUtils.GetGameObject(mUI2DBase, mDuanYuWordRoot).SetActive(false);
            }
            else
            {
                Event oEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                oEvent.AddParam("MSG", StrTable.getStr(100720u, "Code.txt"));
                Singleton<EventManager>.GetSingleton().PostEvent(oEvent);
            }
        }

        /// <summary>
        /// Handles a talk message from the network. A message whose talkid has no text is dropped.
        /// A message from the local player's first WuJiang interrupts any running talk animation
        /// and starts a new one at once. A message from another sender is queued only if that
        /// sender is a WuJiang on MAINPLAYER_TEAM found in GetAllUnits or GetAddedUnit, and it then
        /// waits for Update; otherwise it is ignored.
        /// </summary>
        public void DuanYuRecived(NetProto.MsgMiniMapTalk msg)
        {
            if (mState != UIModulesState.open)
            {
                return;
            }
            if (!Singleton<MapDataMgr>.GetSingleton().GetDuanYu(msg.talkid).Equals(""))
            {

                BaseController BattleController = (GameStateManager.GetSingleton().CurrentState as PlayState).BattleController;
                 
                if (msg.guid == BattleController.myWuJiang[0].mGuidFromServer)
                {
                    if (mNonPersistenLogicMember.mMsgMiniMapTalkAnimation != null)
                    {
                        GameManager.GetSingleton().StopCoroutine(mNonPersistenLogicMember.mMsgMiniMapTalkAnimation);
                        // The stopped coroutine never reached its own Dequeue, so the message it
                        // was showing is removed here. The restarted animation then shows the new
                        // head, which is the local player's message only if nothing else was
                        // already waiting.
                        mNonPersistenLogicMember.mMsgMiniMapTalks.Dequeue();
                    }

                    mNonPersistenLogicMember.mMsgMiniMapTalks.Enqueue(msg);
                    mNonPersistenLogicMember.mMsgMiniMapTalkAnimation = GameManager.GetSingleton().StartCoroutine(DuanYuAnimation());
                }
                else
                {
                    // GetAllUnits is searched first, then GetAddedUnit. The first match enqueues
                    // the message and returns.
                    foreach (var temp in Singleton<UnitManager>.GetSingleton().GetAllUnits())
                    {
                        if (temp.Value.GetType() == UnitType.UT_WuJiang)
                        {
                            WuJiang wuJiang = temp.Value as WuJiang;
                            if (wuJiang.GuidFromServer == msg.guid && wuJiang.mTeam == UNIT_TEAM.MAINPLAYER_TEAM)
                            {
                                mNonPersistenLogicMember.mMsgMiniMapTalks.Enqueue(msg);
                                return;
                            }
                        }
                    }

                    foreach (var temp in Singleton<UnitManager>.GetSingleton().GetAddedUnit())
                    {
                        if (temp.Value.GetType() == UnitType.UT_WuJiang)
                        {
                            WuJiang wuJiang = temp.Value as WuJiang;
                            if (wuJiang.GuidFromServer == msg.guid && wuJiang.mTeam == UNIT_TEAM.MAINPLAYER_TEAM)
                            {
                                mNonPersistenLogicMember.mMsgMiniMapTalks.Enqueue(msg);
                                return;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows the head of the queue without removing it. It sets the text, finds the sender's
        /// config the same way DuanYuRecived finds the sender, sets the small head icon, and posts
        /// EN_MAP_PLAYER_TALK with the GUID. The Man panel fades in over 0.5 seconds and holds for
        /// 2.5 realtime seconds, then a fade-out starts and the coroutine waits one more second.
        /// Only after that is the message dequeued, so each message holds the panel for about 3.5
        /// realtime seconds.
        /// </summary>
        IEnumerator DuanYuAnimation()
        {
            if (mState == UIModulesState.open)
            {
                NetProto.MsgMiniMapTalk msg = mNonPersistenLogicMember.mMsgMiniMapTalks.Peek();
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mDuanYuManWord).text = Singleton<MapDataMgr>.GetSingleton().GetDuanYu(msg.talkid);

                WuJiangPropertyCfg wuJiangCfg = null;

                if (msg.guid == (GameStateManager.GetSingleton().CurrentState as PlayState).BattleController.myWuJiang[0].mGuidFromServer)
                {
                    if((GameStateManager.GetSingleton().CurrentState as PlayState).BattleController.myWuJiang.Length > 0)
                    {
                         wuJiangCfg = (GameStateManager.GetSingleton().CurrentState as PlayState).BattleController.myWuJiang[0].WuJiangInfo.WuJiangCfg;
                    }                          
                }
                else
                {
                    foreach (var temp in Singleton<UnitManager>.GetSingleton().GetAllUnits())
                    {
                        if (temp.Value.GetType() == UnitType.UT_WuJiang)
                        {
                            WuJiang wuJiang = temp.Value as WuJiang;
                            if (wuJiang.GuidFromServer == msg.guid && wuJiang.mTeam == UNIT_TEAM.MAINPLAYER_TEAM)
                            {
                                wuJiangCfg = wuJiang.WuJiangInfo.WuJiangCfg;
                                break;
                            }
                        }
                    }

                    if (wuJiangCfg == null)
                    {
                        foreach (var temp in Singleton<UnitManager>.GetSingleton().GetAddedUnit())
                        {
                            if (temp.Value.GetType() == UnitType.UT_WuJiang)
                            {
                                WuJiang wuJiang = temp.Value as WuJiang;
                                if (wuJiang.GuidFromServer == msg.guid && wuJiang.mTeam == UNIT_TEAM.MAINPLAYER_TEAM)
                                {
                                    wuJiangCfg = wuJiang.WuJiangInfo.WuJiangCfg;
                                    break;
                                }
                            }
                        }
                    }
                }

                // If no config was found, the head icon keeps whatever it showed before.
                if (wuJiangCfg != null)
                {
                    //icon
                    CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, mDuanYuManTouXiang), wuJiangCfg.uSmallHeadAtalsName, wuJiangCfg.uSmallHeadSpriteName);
                }

                Event oEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MAP_PLAYER_TALK);
                oEvent.AddParam("GUID", msg.guid);
                Singleton<EventManager>.GetSingleton().PostEvent(oEvent);
            }

            if (mState == UIModulesState.open)
            {
                UISprite manSprite = CommonUtils.GetComponent<UISprite>(mUI2DBase, mDuanYuMan);
                manSprite.alpha = 0.0f;
                TweenAlpha tweenAlpha = manSprite.gameObject.GetComponent<TweenAlpha>();
                if (null != tweenAlpha)
                {
                    GameObject.DestroyImmediate(tweenAlpha);
                }
                tweenAlpha = manSprite.gameObject.AddComponent<TweenAlpha>();
                tweenAlpha.from = 0.0f;
                tweenAlpha.to = 1.0f;
                tweenAlpha.duration = 0.5f;
                tweenAlpha.animationCurve = new AnimationCurve(new Keyframe(0, 0, 0, 1), new Keyframe(1, 1, 1, 0));

                yield return new WaitForSecondsRealtime(2.5f);
            }

            if (mState == UIModulesState.open)
            {
                UISprite manSprite = CommonUtils.GetComponent<UISprite>(mUI2DBase, mDuanYuMan);
                manSprite.alpha = 1.0f;
                TweenAlpha tweenAlpha = manSprite.gameObject.GetComponent<TweenAlpha>();
                if (null != tweenAlpha)
                {
                    GameObject.DestroyImmediate(tweenAlpha);
                }
                // A fresh tween from 1 to 0 replaces any earlier one, so the fade-out always
                // starts from full alpha.
                tweenAlpha = manSprite.gameObject.AddComponent<TweenAlpha>();
                tweenAlpha.from = 1.0f;
                tweenAlpha.to = 0.0f;
                tweenAlpha.duration = 0.5f;
                tweenAlpha.animationCurve = new AnimationCurve(new Keyframe(0, 0, 0, 1), new Keyframe(1, 1, 1, 0));

                yield return new WaitForSecondsRealtime(1.0f);

                // Clearing the field after the dequeue is what lets Update start the next message.
                mNonPersistenLogicMember.mMsgMiniMapTalks.Dequeue();
                mNonPersistenLogicMember.mMsgMiniMapTalkAnimation = null;
            }
        }
    }
}
