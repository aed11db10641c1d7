/*
 * Shows an on-screen arrow that points the current character toward the region's exit. Open builds
 * the UI, finds the arrow and notice objects and creates a disabled orthographic helper camera
 * that copies the main camera, used only to project world points. While open, Update computes a
 * NavMesh path from the character to the last region portal, or to the last area when there is
 * none, and turns the arrow toward the path's final corner. Region and portal events move a shared
 * counter that switches the arrow off while it is negative. A pause hides the arrow and restores
 * it afterwards, and a battle finish closes the UI.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

namespace PridaTec
{
    public class NaviUI : BaseUI
    {
        #region PrivateVar

        /// <summary>
        /// Prefab name passed to Create2DUI.
        /// </summary>
        private string mNameUI = "NewNaviUI";

        private NonPersistenLogicMember mNonPersistenLogicMember; 
        private PersistenLogicMember mPersistenLogicMember;

        private EventReceiver mEventReceiver;

        /// <summary>
        /// Per-open state: created in Open and dropped in Close after Destory has removed the
        /// helper camera.
        /// </summary>
        class NonPersistenLogicMember
        {
            /// <summary>
            /// Disabled, so it never renders; only its WorldToScreenPoint is used, after its
            /// position is synced to the main camera.
            /// </summary>
            public Camera ScreenDetectCamera;
            /// <summary>
            /// An integer counter despite the prefix, starting at 0. Region and portal enters
            /// subtract 1 and exits add 1, and Update shows the arrow only while it is ≥ 0.
            /// Example: one enter gives -1 and hides the arrow, and the matching exit gives 0 and
            /// shows it again.
            /// </summary>
            public int bShowNaviMark;
            /// <summary>
            /// The notice object's visibility recorded when a pause starts, so resuming shows the
            /// arrow only if it was visible before.
            /// </summary>
            public bool mNavEffectEnableBeforePause;
            public GameObject m_arrowGo = null;
            public GameObject m_noticeGo = null;
            public WuJiang mWJ;
            /// <summary>
            /// One path object reused by every CalculatePath call in Update.
            /// </summary>
            public UnityEngine.NavMeshPath navMeshPath = new UnityEngine.NavMeshPath();

            /// <summary>
            /// Clears the render target before destroying the camera's GameObject, then drops the
            /// references.
            /// </summary>
            public void Destory()
            {
                ScreenDetectCamera.targetTexture = null;
                UnityEngine.GameObject.DestroyImmediate(ScreenDetectCamera.gameObject);
                ScreenDetectCamera = null;
                m_arrowGo = null;
                m_noticeGo = null;
                navMeshPath = null;
            }

        }
        class PersistenLogicMember
        {

        }
        #endregion

        #region Register and Unregist

        /// <summary>
        /// These events reach OnEvent only between Open and Close.
        /// </summary>
        void RegistNonPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.EN_REGIONAREA_ENTER);
            mEventReceiver.RegisterEvent(EEventName.EN_REGIONAREA_EXIT);
            mEventReceiver.RegisterEvent(EEventName.EN_Battle_Pause);
            mEventReceiver.RegisterEvent(EEventName.EN_PORTAL_ENTER);
            mEventReceiver.RegisterEvent(EEventName.EN_PORTAL_EXIT);
            mEventReceiver.RegisterEvent(EEventName.EN_Battle_Finsh);
        }

        void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_REGIONAREA_ENTER);
            mEventReceiver.UnregisterEvent(EEventName.EN_REGIONAREA_EXIT);
            mEventReceiver.UnregisterEvent(EEventName.EN_Battle_Pause);
            mEventReceiver.UnregisterEvent(EEventName.EN_PORTAL_ENTER);
            mEventReceiver.UnregisterEvent(EEventName.EN_PORTAL_EXIT);
            mEventReceiver.UnregisterEvent(EEventName.EN_Battle_Finsh);
        }

        void RegistPersistenEvent()
        {

        }
        void UnRegistPersistenEvent()
        {
        }
        #endregion
        #region PublicFun
        /// <summary>
        /// Creates the event receiver used by every later register and unregister call.
        /// </summary>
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

        /// <summary>
        /// Ignored while already open; wj is the character whose position starts each path.
        /// </summary>
        public void Open(WuJiang wj)
        {
            if (mState == UIModulesState.open)
            {
                return;
            }

			mNonPersistenLogicMember = new NonPersistenLogicMember();

			mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mNameUI, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.InValid);
			mNonPersistenLogicMember.m_arrowGo = CommonUtils.GetGameObject(mUI2DBase, "Parent/ArrowGo");
            mNonPersistenLogicMember.m_noticeGo = CommonUtils.GetGameObject(mUI2DBase, "Parent/NoticeGo");
            mNonPersistenLogicMember.mWJ= wj;
            mUI2DBase.Show("");

            // CopyFrom takes the main camera's settings once, and orthographic is set after it so
            // the copy does not undo it; only the position is synced again later.
            GameObject cameraObj = new GameObject("ScreenDetectCameraNaviUI", typeof(Camera));
            mNonPersistenLogicMember.ScreenDetectCamera = cameraObj.GetComponent<Camera>();
            mNonPersistenLogicMember.ScreenDetectCamera.CopyFrom(Singleton<CameraManager>.GetSingleton().Camera);
            mNonPersistenLogicMember.ScreenDetectCamera.enabled = false;
            mNonPersistenLogicMember.ScreenDetectCamera.orthographic = true;

            mState = UIModulesState.open;
            RegistUpdate();
            RegistNonPersistenEvent();

            OpenPost();
        }

        public override void Close()
        {
            if (mState != UIModulesState.open)
            {
                return;
            }
            else
            {
                // Update is unregistered before the per-open state is nulled, because Update reads
                // that state without a null check.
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

        #endregion
        #region Event Handle
        /// <summary>
        /// Has no open-state check and returns true for every event.
        /// </summary>
        bool OnEvent(Event evt)
        {
            switch (evt.GetName())
            {
                case EEventName.EN_REGIONAREA_ENTER:
                    {
                        --mNonPersistenLogicMember.bShowNaviMark;
                    }
                    break;
                case EEventName.EN_REGIONAREA_EXIT:
                    {
                        ++mNonPersistenLogicMember.bShowNaviMark;
                    }
                    break;
                // Hides the arrow right away as well as lowering the counter; the exit case
                // restores both.
                case EEventName.EN_PORTAL_ENTER:
                    {
                        --mNonPersistenLogicMember.bShowNaviMark;
                        Visible(false);
                    }
                    break;
                case EEventName.EN_PORTAL_EXIT:
                    {
                        ++mNonPersistenLogicMember.bShowNaviMark;
                        Visible(true);
                    }
                    break;
                // The "Pause" parameter is converted to bool. True records the current visibility
                // and hides the arrow if it was shown; false shows it again only when the recorded
                // value is true.
                case EEventName.EN_Battle_Pause:
                    {
                        if (Convert.ToBoolean(evt.GetParam("Pause")))
                        {
                            // Uses the notice object's active state as the current visibility and
                            // keeps that value, so Visible(false) runs only in the branch
                            // where that value is true.
                            mNonPersistenLogicMember.mNavEffectEnableBeforePause = mNonPersistenLogicMember.m_noticeGo.activeSelf;
                            if (mNonPersistenLogicMember.mNavEffectEnableBeforePause)
                            {
                                Visible(false);
                            }
                        }
                        else
                        {
                            if (mNonPersistenLogicMember.mNavEffectEnableBeforePause)
                            {
                                Visible(true);
                            }
                        }
                    }
                    break;
                case EEventName.EN_Battle_Finsh:
                    {
                        Close();
                    }
                    break;
                default:
                    break;
            }
            return true;
        }
        #endregion

        /// <summary>
        /// Runs each frame while registered. When the path is not complete, nothing changes and the
        /// arrow keeps its last visibility.
        /// </summary>
        public override void Update(float deltaTime)
        {
            if (mNonPersistenLogicMember.bShowNaviMark >= 0)
            {
                #region 导航箭头指向最后一个各区域出口点
                Vector3 wjPosition = mNonPersistenLogicMember.mWJ.GetPosition();
                Vector3 lastArea = Vector3.zero;
                // Vector3.zero means "no target": the portal position is tried first, then the
                // last area, and the arrow hides if both are zero.
                lastArea = (Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState).Region.GetLastRegionPortal();
                if (lastArea.Equals(Vector3.zero))
                {
                    lastArea = (Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState).Region.getLastArea();
                }
                
                if (!lastArea.Equals(Vector3.zero))
                {
                    // An area mask of -1 has every bit set, so the path may cross any NavMesh
                    // area.
                    UnityEngine.NavMesh.CalculatePath(wjPosition, lastArea, -1, mNonPersistenLogicMember.navMeshPath);
                    if (mNonPersistenLogicMember.navMeshPath.status == UnityEngine.NavMeshPathStatus.PathComplete)
                    {
                        // The last corner is the path's end point, so the arrow aims at the
                        // destination. Fewer than 2 corners means there is no segment to point
                        // along.
                        if (mNonPersistenLogicMember.navMeshPath.corners.Length >= 2)
                        {
                            Vector3 nextCornerPoint = mNonPersistenLogicMember.navMeshPath.corners[mNonPersistenLogicMember.navMeshPath.corners.Length - 1];
                            UpdateArrow(wjPosition, nextCornerPoint);
                        }
                        else
                        {
                            Visible(false);
                        }
                    }
                }
                else
                {
                    Visible(false);
                }
                #endregion
            }
            else
            {
                Visible(false);
            }
        }

        /// <summary>
        /// Ignored unless open, because mWJ lives in the per-open state.
        /// </summary>
        public void ChangeWj(WuJiang wj)
        {
            if (mState == UIModulesState.open)
            {
                mNonPersistenLogicMember.mWJ = wj;
            }
        }

        void Visible(bool state)
        {
            mNonPersistenLogicMember.m_noticeGo.SetActive(state);
            mNonPersistenLogicMember.m_arrowGo.SetActive(state);
        }
        /// <summary>
        /// Projects both points to UI space and measures the angle of their difference from the +x
        /// axis. The arrow is shown only when that angle exists; a zero difference leaves
        /// visibility unchanged.
        /// </summary>
        public void UpdateArrow(Vector3 _pos, Vector3 _tarpos)
        {
            Vector3 _UISelfPos = Vector3.zero;
            WorldPosToUIScreenPos(_pos, out _UISelfPos);
            Vector3 _UITarPos = Vector3.zero;
            WorldPosToUIScreenPos(_tarpos, out _UITarPos);
            Vector3 target = _UITarPos- _UISelfPos;
            float angle;
            if (GetRotateAngle(1, 0, target.x, target.y, out angle))
            {
                RotateArrow(angle, target);
                Visible(true);
            }
        }

        /// <summary>
        /// Rotates the arrow about z, then places it on a circle around the notice object whose
        /// radius is their current planar distance. The UI root moves 0.52 units along the same
        /// direction. Example: a direction of (3,4) gives L=5; with R_dot=2 the arrow offset is
        /// (1.2,1.6) and the root goes to (0.312,0.416,0).
        /// </summary>
        void RotateArrow(float _angleZ, Vector3 _angle)
        {
            if (mState != UIModulesState.open)
            {
                return;
            }
            mNonPersistenLogicMember.m_arrowGo.transform.localRotation = Quaternion.AngleAxis(_angleZ - 0, Vector3.forward);
            Vector3 offest = mNonPersistenLogicMember.m_arrowGo.transform.position - mNonPersistenLogicMember.m_noticeGo.transform.position;
            float R_dot = Mathf.Sqrt(offest.x * offest.x + offest.y * offest.y);
            float L = Mathf.Sqrt(_angle.x * _angle.x + _angle.y * _angle.y);
            if (L > 0)
            {
                float x1 = _angle.x / L * R_dot;
                float y1 = _angle.y / L * R_dot;
                mNonPersistenLogicMember.m_arrowGo.transform.position = mNonPersistenLogicMember.m_noticeGo.transform.position + new Vector3(x1, y1, 0);
                float x2 = _angle.x / L * 0.52f;
                float y2 = _angle.y / L * 0.52f;

                mUI2DBase.GameObject.transform.position = new Vector3(x2, y2, 0);
            }
            else
            {
                Visible(false);
            }
        }

        /// <summary>
        /// Returns false with a zero vector when any camera is missing; UpdateArrow ignores the
        /// result. Otherwise the world point goes to screen pixels through the helper camera and
        /// back to world space through the UI camera, with z flattened to 0.
        /// </summary>
        bool WorldPosToUIScreenPos(Vector3 _worldPos, out Vector3 _UIScreenPos)
        {
            _UIScreenPos = Vector3.zero;
            if (null == mNonPersistenLogicMember.ScreenDetectCamera || null == Singleton<CameraManager>.GetSingleton().Camera || null == UICamera.currentCamera)
            {
                return false;
            }
            mNonPersistenLogicMember.ScreenDetectCamera.transform.position = Singleton<CameraManager>.GetSingleton().Camera.transform.position;
            Vector3 _ScreenPos = mNonPersistenLogicMember.ScreenDetectCamera.WorldToScreenPoint(_worldPos);
            _UIScreenPos = UICamera.currentCamera.ScreenToWorldPoint(_ScreenPos);
            _UIScreenPos.z = 0;
            return true;
        }
        /// <summary>
        /// 获得两向量的夹角（0到360度）
        /// </summary>
        private static bool GetRotateAngle(float _x1, float _y1, float _x2, float _y2, out float _angle)
        {
            // Normalizes both vectors, takes the acos of their dot product and uses the sign of
            // the cross product to pick the reflex side, so the result runs counterclockwise.
            // Example: (1,0) to (0,-1) gives cos 0 and π/2, the cross product is -1, so 3π/2,
            // which is 270 degrees. It returns false when either vector is zero.
            _angle = 0;
            // Acos(-1) is π.
            float PI = Mathf.Acos(-1f);
            if (_x1 == 0 && _y1 == 0 || _x2 == 0 && _y2 == 0)
            {
                return false;
            }
            float L1 = Mathf.Sqrt(_x1 * _x1 + _y1 * _y1);
            float L2 = Mathf.Sqrt(_x2 * _x2 + _y2 * _y2);
            _x1 /= L1;
            _y1 /= L1;
            _x2 /= L2;
            _y2 /= L2;

            float angle = 0f;
            float angel_cos = (_x1 * _x2 + _y1 * _y2);
            // A cosine within 1e-6 of ±1 is snapped to exactly 0 or π, so rounding just past ±1
            // never reaches Acos.
            if (Mathf.Abs(angel_cos - 1f) <= 0.000001f)
            {
                angle = 0;
            }
            else if (Mathf.Abs(angel_cos + 1f) <= 0.000001f)
            {
                angle = PI;
            }
            else
            {
                angle = Mathf.Acos(angel_cos);
                if ((_x1 * _y2 - _x2 * _y1) < 0)
                {
                    angle = 2 * PI - angle;
                }
            }
            _angle = angle * 180 / PI;
            return true;
        }
    }
}
