/*
 * Draws edge-of-screen markers that point toward registered units that are off screen. Units come
 * from region-monster create events, which register non-player-team monsters as red, and from
 * Register calls; destroy events remove them by Id. Each Update projects every active, rendered
 * but invisible unit through a hidden orthographic copy of the main camera. It then pushes the
 * point out to the panel border and rotates a marker toward it. Markers are pooled in two lists,
 * red and blue, reused in order, and the leftovers are hidden each frame. A grey background screen
 * pauses the per-frame refresh while it is shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ResourceControl;

namespace PridaTec
{
    public class IndicateUI : BaseUI
    {
        /// <summary>
        /// Pairs a tracked unit with its marker colour: true uses the red pool and sprite, false
        /// the blue one.
        /// </summary>
        struct UnitInfo
        {
            public Unit mUnit;
            public bool mRed;

            public UnitInfo(Unit unit, bool red)
            {
                mUnit = unit;
                mRed = red;
            }
        }

        private class NonPersistenLogicMember
        {
            /// <summary>
            /// Shows or hides every pooled marker, but only when the value actually changes.
            /// </summary>
            public bool Enable
            {
                set
                {
                    if (mEnable != value)
                    {
                        mEnable = value;
                        for (int i = 0; i < mIndicateObjs.Length; i++)
                        {
                            for (int j = 0; j < mIndicateObjs[i].Count; j++)
                            { 
                                mIndicateObjs[i][j].SetActive(mEnable);
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Clears the camera's target texture, destroys its GameObject and every pooled marker,
            /// then drops the pool arrays; it must run only after Update has stopped using them.
            /// </summary>
            public void Destory()
            {
                ScreenDetectCamera.targetTexture = null;
                UnityEngine.Object.DestroyImmediate(ScreenDetectCamera.gameObject);
                ScreenDetectCamera = null;

                for (int i = 0; i < mIndicateObjs.Length; i++)
                {
                    for (int j = 0; j < mIndicateObjs[i].Count; j++)
                    {
                        GameObject.DestroyImmediate(mIndicateObjs[i][j]);
                    }
                    mIndicateObjs[i].Clear();
                }
                mIndicateObjs = null;
            }
            // 0 red 1 blue 
            public List<GameObject>[] mIndicateObjs = new List<GameObject>[] { new List<GameObject>(), new List<GameObject>() };
            /// <summary>
            /// Hidden camera used only for WorldToScreenPoint; it is disabled so it never renders.
            /// </summary>
            public UnityEngine.Camera ScreenDetectCamera;
            /// <summary>
            /// Units currently tracked, in registration order; duplicates are not filtered, so
            /// registering a unit twice tracks it twice.
            /// </summary>
            public List<UnitInfo> mUnits = new List<UnitInfo>();

            /// <summary>
            /// When false, Update returns at once; the grey screen handlers write this field
            /// directly, so markers keep whatever active state they had.
            /// </summary>
            public bool mEnable = true;
        }

        private class PersistenLogicMember
        {

        }

        private NonPersistenLogicMember mNonPersistenLogicMember = null;
        private PersistenLogicMember mPersistenLogicMember = null;

        private const string mUIName = "Indicate";
        private const string mIndicateItemName = "IndicateItem";

        private EventReceiver mEventReceiver = null;


        #region responber

        #region event

        private void RegistNonPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.EN_REGIONMONSTER_CREATE);
            mEventReceiver.RegisterEvent(EEventName.EN_REGIONMONSTER_DESTORY);
        }

        private void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_REGIONMONSTER_CREATE);
            mEventReceiver.UnregisterEvent(EEventName.EN_REGIONMONSTER_DESTORY);
        }

        private void RegistPersistenEvent()
        {

        }

        private void UnRegistPersistenEvent()
        {

        }

        #endregion

        #region evtHandle


        #endregion

        #endregion

        #region base

        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(new LogicEventHandler(OnEvent));

            RegistPersistenEvent();

            mState = UIModulesState.init;
        }

        public override void UnInit()
        {
            UnRegistPersistenEvent();

            mEventReceiver = null;

            mState = UIModulesState.unInit;
        }

        public void Open()
        {
            if (mState == UIModulesState.open)
            {
                return;
            }

            mNonPersistenLogicMember = new NonPersistenLogicMember();

            mUI2DBase = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.InValid);

            mUI2DBase.Show("");

            // Builds a separate camera that copies the main camera's settings but is forced
            // orthographic; Update keeps it at the main camera's position.
            GameObject cameraObject = new GameObject("ScreenDetectCamera", typeof(UnityEngine.Camera));
            mNonPersistenLogicMember.ScreenDetectCamera = cameraObject.GetComponent<UnityEngine.Camera>();
            mNonPersistenLogicMember.ScreenDetectCamera.CopyFrom(CameraManager.GetSingleton().Camera);
            mNonPersistenLogicMember.ScreenDetectCamera.enabled = false;
            mNonPersistenLogicMember.ScreenDetectCamera.orthographic = true;
            

            // Subscribes to the grey background screen so indicators pause while it is visible;
            // Close must remove these same handlers.
            GreyBackScreenControl.mOnEnableHandle += new GreyBackScreenControl.VoidDelegate(PlaneOnEnable);
            GreyBackScreenControl.mOnDisableHandle += new GreyBackScreenControl.VoidDelegate(PlaneOnDisable);

            mState = UIModulesState.open;

            // Per-frame updates and monster events start only after the state is open, because
            // Register ignores calls in any other state.
            RegistUpdate();
            RegistNonPersistenEvent();
        }

        public override void Close()
        {
            if (mState == UIModulesState.open)
            {               
                // Removing a new delegate built from the same instance method detaches the one
                // added in Open, since delegates with the same target and method compare equal.
                GreyBackScreenControl.mOnEnableHandle -= new GreyBackScreenControl.VoidDelegate(PlaneOnEnable);
                GreyBackScreenControl.mOnDisableHandle -= new GreyBackScreenControl.VoidDelegate(PlaneOnDisable);

                // Update and events stop before the members are destroyed, so no callback touches
                // the released camera or marker lists.
                UnRegistUpdate();
                UnRegistNonPersistenEvent();

                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;

                mUI2DBase.Hide();
                UIManager.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;

                mState = UIModulesState.close;
            }
        }

        #region event

        private bool OnEvent(Event evt)
        {
            EEventName eventName = evt.GetName();

            switch (eventName)
            {
                case EEventName.EN_REGIONMONSTER_CREATE:
                    {
                        // Newly created region monsters are tracked as red (pool 0).
                        Unit unit = evt.GetParam("Monster") as Unit;
                        // 召唤怪不需要坐标指示
                        if(unit.mTeam != UNIT_TEAM.MAINPLAYER_TEAM)
                        {
                            Register(unit, true);
                        }
                    }
                    break;

                case EEventName.EN_REGIONMONSTER_DESTORY:
                    {
                        Unit unit = evt.GetParam("Monster") as Unit;
                        // Removal matches by unit Id, so it finds the entry even when a different
                        // Unit reference is passed.
                        UnRegister(unit);
                    }
                    break;

                default:
                    { }
                    break;
            }

            return true;
        }

        #endregion

        #region  update

        public override void Update(float deltaTime)
        {
            if (!mNonPersistenLogicMember.mEnable)
            {
                return;
            }

            // 假摄像机 跟着真的摄像机挪动
            if (mNonPersistenLogicMember.mUnits.Count > 0)
            { 
                // The hidden camera follows only the main camera's position, not its rotation; the
                // rotation is whatever was copied in Open.
                mNonPersistenLogicMember.ScreenDetectCamera.transform.position = CameraManager.GetSingleton().Camera.transform.position;
            }

            // 每次循环结束隐藏多余的脚标
            int[] start = new int[] { 0, 0 };

            // Skips units that are inactive, have no skinned mesh renderer, or whose renderer is
            // visible, so only off-screen rendered units get a marker.
            for(int i = 0; i < mNonPersistenLogicMember.mUnits.Count; i++)
            {
                //激活的 || 非渲染
                if (!mNonPersistenLogicMember.mUnits[i].mUnit.GetActive() || mNonPersistenLogicMember.mUnits[i].mUnit.GetDynamicModel().mPreGameObj.SkinmeshRender == null || mNonPersistenLogicMember.mUnits[i].mUnit.GetDynamicModel().mPreGameObj.SkinmeshRender.isVisible)
                {
                    continue;
                }

                int redOrBlue = mNonPersistenLogicMember.mUnits[i].mRed ? 0 : 1;

                // 仿摄像机计算怪物坐标
                Vector3 screenPos = mNonPersistenLogicMember.ScreenDetectCamera.WorldToScreenPoint(mNonPersistenLogicMember.mUnits[i].mUnit.GetPosition());

                // Grows the pool by one instantiated marker when every existing marker of that
                // colour is already used this frame; the sprite is chosen by colour once, at
                // creation.
                if (mNonPersistenLogicMember.mIndicateObjs[redOrBlue].Count <= start[redOrBlue])
                {
                    // 新建添加                  
                    GameObject marker = (GameObject)GameObject.Instantiate(ResourceManager.LoadPrefabCareLocal(mIndicateItemName));
                    CommonUtils.GetComponent<UISprite>(marker, "UI").spriteName = mNonPersistenLogicMember.mUnits[i].mRed ? "ZD_gwmb" : "ZD_dymb";
                    CommonUtils.AddChild(mUI2DBase.GameObject, marker);
                    mNonPersistenLogicMember.mIndicateObjs[redOrBlue].Add(marker);
                }

                GameObject indicateObj = mNonPersistenLogicMember.mIndicateObjs[redOrBlue][start[redOrBlue]];
                start[mNonPersistenLogicMember.mUnits[i].mRed ? 0 : 1]++;

                indicateObj.SetActive(true);

                // Converts to viewport space, then recentres it so (0,0) is the panel centre, in
                // the panel's active width and height units.
                Vector3 pos = UIManager.GetSingleton()._2DCamera.ScreenToViewportPoint(screenPos);
                pos.x = (pos.x - 0.5f) * UIManager.GetSingleton().activeWidth;
                pos.y = (pos.y - 0.5f) * UIManager.GetSingleton().activeHeight;


                // Zero counts as negative here, so a point exactly on an axis gets sign -1.
                int signCoordX = pos.x > 0 ? 1 : -1;
                int signCoordY = pos.y > 0 ? 1 : -1;

                float hafWidth = UIManager.GetSingleton().activeWidth * 0.5f;
                float hafHeight = UIManager.GetSingleton().activeHeight * 0.5f;
                // Projects the direction onto the border: coordX holds the vertical edge value and
                // coordY the horizontal one. Example with a 1280x720 active size and pos (640,
                // 72): ratio 0.1125, coordX 72, coordY 3200, which is clamped to 640, so the
                // marker sits at (640, 72) on the right edge.
                float coordRatio = Math.Abs(pos.y / pos.x);
                float coordX = coordRatio * hafWidth * signCoordY;
                float coordY = hafHeight / coordRatio * signCoordX;

                // Each value is clamped to the half-size of the axis it ends up on: coordX to half
                // the height, coordY to half the width.
                if (Math.Abs(coordX) > hafHeight)
                {
                    coordX = hafHeight * signCoordY;
                }

                if (Math.Abs(coordY) > hafWidth)
                {
                    coordY = hafWidth * signCoordX;
                }

                // Places the marker only when both values are nonzero and under the screen pixel
                // size; for a point straight above or below, pos.x is 0, coordY becomes 0 and the
                // marker is left where it was, though still active.
                if (Math.Abs(coordY) > 0 && Math.Abs(coordY) < Screen.width && Math.Abs(coordX) > 0 && Math.Abs(coordX) < Screen.height)
                {
                    indicateObj.transform.localPosition = new Vector3(coordY, coordX, 0);

                    Vector2 direction = new Vector2(coordY, coordX);

                    direction.Normalize();

                    // Math.Abs(y)/y gives the sign of the y direction, so the acos angle is
                    // mirrored below the horizontal; the angle is scaled by 52.72 and offset by
                    // -90 degrees.
                    indicateObj.transform.localRotation = Quaternion.Euler(0, 0, Math.Abs(direction.y) / direction.y * ((float)Math.Acos(direction.x) * 52.72f) - 90);
                }
            }

            // 隐藏多余的脚标(pool)
            for(int i = 0; i < start.Length; i++)
            {
                for (int j = start[i]; j < mNonPersistenLogicMember.mIndicateObjs[i].Count; j++)
                { 
                    mNonPersistenLogicMember.mIndicateObjs[i][j].SetActive(false);
                }
            }
            
        }
        #endregion

        #region event

        /// <summary>
        /// Ignored unless the panel is open, because the unit list exists only between Open and
        /// Close.
        /// </summary>
        public void Register(Unit unit, bool red)
        {
            if (mState != UIModulesState.open)
            {
                return;
            }
            
            mNonPersistenLogicMember.mUnits.Add(new UnitInfo(unit, red));
        }

        /// <summary>
        /// Removes only the first entry with a matching Id and does nothing when none matches or
        /// the panel is closed.
        /// </summary>
        public void UnRegister(Unit unit)
        {
            if (mState != UIModulesState.open)
            {
                return;
            }
            for (int i = 0; i < mNonPersistenLogicMember.mUnits.Count; i++)
            {
                if (mNonPersistenLogicMember.mUnits[i].mUnit.Id == unit.Id)
                {
                    mNonPersistenLogicMember.mUnits.RemoveAt(i);
                    break;
                }
            }
        }

        /// <summary>
        /// Fired when the grey background screen appears; both audio flags are ignored.
        /// </summary>
        private void PlaneOnEnable(bool openAudio, bool closeAudio)
        {
            mNonPersistenLogicMember.mEnable = false;
        }

        private void PlaneOnDisable(bool openAudio, bool closeAudio)
        {
            mNonPersistenLogicMember.mEnable = true;
        }
        #endregion
        #endregion
    }
}
