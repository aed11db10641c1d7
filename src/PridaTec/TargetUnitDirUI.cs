/*
 * Shows a marker for one monster while that monster is not visible: its head icon, an HP bar and
 * an arrow pointing the way to it. OnEvent latches onto the first created monster whose AI type is
 * EAI_5, and it closes the panel when the battle finishes. Update is registered only between Open
 * and Close; it refreshes HP and turns the arrow using a navmesh path from the hero, set through
 * ChangeWj, to the monster. A disabled orthographic copy of the scene camera is created in Open
 * and destroyed with the per-opening state in Close. It serves only to project world points to the
 * screen. When the tracked monster dies the slot is cleared, so a later monster can be taken.
 */
using System;
using NetProto;
using UnityEngine;

namespace PridaTec
{
    public class TargetUnitDirUI : BaseUI
    {
        #region Module members defines
        /// <summary>
        /// Per-opening state: the hero, the tracked monster, a reusable path buffer, the projection
        /// camera, and whether the low-HP look is on.
        /// </summary>
        private class NonPersistenLogicMember
        {
            public WuJiang mWJ = null;
            public NavMeshPath navMeshPath = new NavMeshPath();
            public Camera ScreenDetectCamera = null;//目标单位方位检测相机
            public Monster mMonster = null;
            /// <summary>
            /// Records whether the low-HP sprite and prompt are shown, so Update swaps them only
            /// when HP crosses the 20% line.
            /// </summary>
            public bool mInHpLowRadio = false;

            public void Destory()
            {
                // The camera's GameObject was created by Open, so it is destroyed here at once.
                ScreenDetectCamera.targetTexture = null;
                GameObject.DestroyImmediate(ScreenDetectCamera.gameObject);
                ScreenDetectCamera = null;

                navMeshPath = null;

                mWJ = null;
                
            }

        }

        private class PersistenLogicMember
        {
            public PersistenLogicMember()
            {
            }
        }



        #endregion

        #region Module methods defines

        /// <summary>
        /// These events are heard only while the panel is open, which is when the per-opening state
        /// they use exists.
        /// </summary>
        private void RegistNonPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.EN_REGIONMONSTER_CREATE);
            mEventReceiver.RegisterEvent(EEventName.EN_Battle_Finsh);
        }
        private void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_REGIONMONSTER_CREATE);
            mEventReceiver.UnregisterEvent(EEventName.EN_Battle_Finsh);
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

        public void Open()
        {
            if (mState == UIModulesState.open)
            {
                return;
            }

            mNonPersistenLogicMember = new NonPersistenLogicMember();

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.InValid);
            mUI2DBase.Show("");

            // The detection camera copies the main camera's settings but stays disabled, so it
            // renders nothing and serves only WorldToScreenPoint.
            GameObject _ScreenDetectCamera = new GameObject("ScreenDetectCameraTargetUnitDirUI", typeof(Camera));
            mNonPersistenLogicMember.ScreenDetectCamera = _ScreenDetectCamera.GetComponent<Camera>();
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

        private bool OnEvent(Event evt)
        {
            EEventName _eventName = evt.GetName();
            if (_eventName == EEventName.EN_REGIONMONSTER_CREATE)
            {
                // Only one monster is tracked. Later creations are ignored until Update clears the
                // slot on that monster's death.
                if (mNonPersistenLogicMember.mMonster == null)
                {
                    Monster _Monster = evt.GetParam("Monster") as Monster;
                    // The Monster parameter is cast with "as" and used directly, so the event must
                    // carry a Monster.
                    if (_Monster.GetAI().Type() == EAiType.EAI_5)
                    {
                        mNonPersistenLogicMember.mMonster = _Monster;
                        Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayIcon(this, mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mUnitItemHeadIcon), _Monster.Attribute.mMonsterProperty.SmallHeadIconAtlasName, _Monster.Attribute.mMonsterProperty.SmallHeadIconSpriteNmae, 2);
                    }
                }
            }
            else if (_eventName == EEventName.EN_Battle_Finsh)
            {
                // Finishing the battle closes the panel, which unregisters these events and
                // destroys the camera.
                Close();
            }
            return false;
        }

        public override void Update(float deltaTime)
        {
            // With no monster tracked, nothing on the panel is touched.
            if (mNonPersistenLogicMember.mMonster == null)
            {
                return;
            }
            Renderer _Renderer = mNonPersistenLogicMember.mMonster.GetDynamicModel().mPreGameObj.SkinmeshRender;
            // The marker shows only while the monster's skinned mesh is not rendered by any
            // camera. While the mesh is visible, the rest of this update is skipped, including the
            // death check at the end.
            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mmUnitItem).gameObject.SetActive(!_Renderer.isVisible);
            if (_Renderer.isVisible)
            {
                return;
            }
            // HP is turned into a 0 to 1 fill. For example, 150 of 1000 gives 0.15, which is below
            // 0.2 and switches on the low-HP sprite and prompt.
            float _HpRatio = mNonPersistenLogicMember.mMonster.Attribute.mCurHp * 1f / mNonPersistenLogicMember.mMonster.Attribute.mMaxHp;
            mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mUnitItemHP).fillAmount = _HpRatio;

            // The head icon's bright or grey look follows whether current HP is above 0.
            CommonUtils.BrightGreyIcon(mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mUnitItemHeadIcon), mNonPersistenLogicMember.mMonster.Attribute.mCurHp > 0);
            //hp低于20%
            if (_HpRatio < 0.2f && !mNonPersistenLogicMember.mInHpLowRadio)
            {
                mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mUnitItemHP).spriteName = "ZDFB_xuecao2";
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mUnitItemDeadPrompt).gameObject.SetActive(true);
                mNonPersistenLogicMember.mInHpLowRadio = true;
            }
            //从20%往上回羞了
            if (_HpRatio >= 0.2f && mNonPersistenLogicMember.mInHpLowRadio)
            {
                mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mUnitItemHP).spriteName = "ZDFB_xuecao1";
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mUnitItemDeadPrompt).gameObject.SetActive(false);
                mNonPersistenLogicMember.mInHpLowRadio = false;
            }

            // mWJ is read without a check, so ChangeWj must have set the hero before a monster is
            // tracked. The path from hero to monster is written into the reused buffer.
            NavMesh.CalculatePath(mNonPersistenLogicMember.mWJ.GetPosition(), mNonPersistenLogicMember.mMonster.GetPosition(), NavMesh.AllAreas, mNonPersistenLogicMember.navMeshPath);
            // corners[0] is the path start at the hero, so corners[1] is the first turn or the end
            // point. An incomplete path, or one with a single corner, leaves the arrow as it was.
            if (mNonPersistenLogicMember.navMeshPath.status == NavMeshPathStatus.PathComplete && mNonPersistenLogicMember.navMeshPath.corners.Length > 1)
            {
                Vector3 _CornerPos = mNonPersistenLogicMember.navMeshPath.corners[1];
                // Only the position is synced from the main camera here, once per frame.
                mNonPersistenLogicMember.ScreenDetectCamera.transform.position = Singleton<CameraManager>.GetSingleton().Camera.transform.position;
                Vector3 _cornerDir = _CornerPos - mNonPersistenLogicMember.mMonster.GetPosition();
                _cornerDir.Normalize();

                // The projected point lies 5 units from the monster, in the direction of the first
                // path corner.
                _CornerPos = mNonPersistenLogicMember.mMonster.GetPosition() + _cornerDir * 5;
                Vector3 _ScreenDetectPos = mNonPersistenLogicMember.ScreenDetectCamera.WorldToScreenPoint(_CornerPos);

                // The screen point is made relative to the centre, using UIManager's active width
                // and height, and then normalized so only its direction is kept.
                Vector2 _ScreenDetectTargetPos = new Vector2(_ScreenDetectPos.x - Singleton<UIManager>.GetSingleton().activeWidth * 0.5f, _ScreenDetectPos.y - Singleton<UIManager>.GetSingleton().activeHeight * 0.5f);
                _ScreenDetectTargetPos.Normalize();
                if (0 != _ScreenDetectTargetPos.y)
                {
                    // acos of the x part gives the angle from the right-hand side, between 0 and
                    // 180 degrees; the sign of y makes it negative below centre. The arrow is then
                    // turned 90 degrees less. For example, direction (0,1) gives 90 and a rotation
                    // of 0, while (0,-1) gives -90 and a rotation of -180.
                    float m_rotate = (float)(Math.Abs(_ScreenDetectTargetPos.y) / _ScreenDetectTargetPos.y * Math.Acos(_ScreenDetectTargetPos.x) * (180 / Math.PI));
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mUnitItemDir).localRotation = Quaternion.Euler(0, 0, m_rotate-90);
                }
                else
                {
                    // When y is 0 the sign cannot be taken, so the arrow is set to -90 whatever x
                    // is.
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mUnitItemDir).localRotation = Quaternion.Euler(0, 0, -90);
                }
                
            }

            if (mNonPersistenLogicMember.mMonster.IsDie)
            {
                // Clearing the monster lets OnEvent take the next EAI_5 monster that is created.
                mNonPersistenLogicMember.mMonster = null;
            }
        }

        /// <summary>
        /// Applies only while open, because the hero is stored in the per-opening state.
        /// </summary>
        public void ChangeWj(WuJiang wj)
        {
            if (mState == UIModulesState.open)
            {
                mNonPersistenLogicMember.mWJ = wj;
            }
        }
        #endregion

        #region Module memers

        private NonPersistenLogicMember mNonPersistenLogicMember = null;
        private PersistenLogicMember mPersistenLogicMember = null;
        EventReceiver mEventReceiver = null;
    
        private string mUIName = "TargetUnitDir";
        #region UI item

        private string mmUnitItem = "UnitItem";
        private string mUnitItemDeadPrompt = "UnitItem/DeadPrompt";
        private string mUnitItemHP = "UnitItem/HP";
        private string mUnitItemHeadIcon = "UnitItem/HeadIcon";
        private string mUnitItemDir = "UnitItem/Dir";
        #endregion

        #endregion
    }
}
