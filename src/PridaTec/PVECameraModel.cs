/*
 * Chooses how the battle camera follows the player's side in PVE. PVECameraModel normally leaves
 * single-unit tracking to BattleController and reacts to deaths. Outside team mode it switches to
 * a multi-target smooth-track controller once the main commander and both backups are gone but a
 * pioneer lives; in team mode it hands the camera to a live team member, and screen releases cycle
 * between members. PVECameraModel2 uses the multi-target controller from construction and rebuilds
 * its targets every frame from live, active own units plus monsters gathered from region events.
 */
using System.Collections.Generic;
using UnityEngine;
using NetProto;

namespace PridaTec
{
    /// <summary>
    /// Common shape that lets a battle hold either camera model and drive it with Update each frame
    /// and Destory at the end.
    /// </summary>
    public abstract class PVECameraModelBase
    {
        public abstract void Destory();
        public abstract void Update();
    }

    public class PVECameraModel : PVECameraModelBase
    {
        public PVECameraModel(BattleController controller)
        {
            mController = controller;

            mEventReceiver = new EventReceiver(OnEvent);
            mEventReceiver.RegisterEvent(EEventName.EN_WUJIANG_DIED);
        }
        public override void Destory()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_WUJIANG_DIED);
            mEventReceiver = null;
        }
        public override void Update()
        {
            // Rebuilds multi-track targets each frame; it does nothing until
            // SmoothToMultiTrackCamera has set mCameraMultiCtrl.
            CameraMultiTackNoDieWJ();
            // Reacts on the frame the left mouse button or first touch is released, so each tap in
            // team mode with a dead main commander can move the camera.
            if (Input.GetMouseButtonUp(0) || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended))
            {
                if(mController.IsTeam)
                {
                    if (mController.GetMyWuJiang(eFormationJob.EFJ_MainCommander).IsDie)
                    {
                        // The scan restarts at index 0 and takes the first live member that is not
                        // already tracked: with live A, B and C and A tracked, a tap selects B,
                        // and the next tap selects A again.
                        for (int i = 0; i < mController.teamWuJiang.Count; i++)
                        {//队伍中有人复活，镜头切换
                            if (mController.teamWuJiang[i] != null && mController.teamWuJiang[i].IsDie == false
                                && mController.teamWuJiang[i] != mCurrentTrackWJInTeam)
                            {
                                mCurrentTrackWJInTeam = mController.teamWuJiang[i];
                                mCurrentTrackWJInTeam.Track(ECameraControlType.ECCT_SMOOTHTRACK);
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the camera to single-unit tracking of wj. When the multi controller is active,
        /// its current look-at point and offset are passed on so the view continues from where it
        /// is. Dropping the reference then stops the per-frame target rebuild.
        /// </summary>
        public void ReturnSingleTrackNoDieWJ(WuJiang wj)
        {
            if (mCameraMultiCtrl != null)
            {
                mController.SetTrackWJ(wj, mCameraMultiCtrl.CurLookatPos, mCameraMultiCtrl.CurOffset);

                mCameraMultiCtrl = null;
            }
            else
            {
                mController.SetTrackWJ(wj);
            }
        }

        /// <summary>
        /// Activates the multi-target controller and seeds it from the main commander's model when
        /// one exists. Outside a shake it also copies the current controller's look-at and offset.
        /// It then clears BattleController's single target and fills the targets at once, so the
        /// first frame already has them.
        /// </summary>
        public  void SmoothToMultiTrackCamera()
        {
            CameraController ctrl = Singleton<CameraManager>.GetSingleton().CurController;
            mCameraMultiCtrl = CameraManager.GetSingleton().ActiveCtrl(ECameraControlType.ECCT_MULTISMOOTHTRACK) as CameraMultiSmoothTrackCtrl;
            if (ctrl != null && mController.GetMyWuJiang(eFormationJob.EFJ_MainCommander) != null && mController.GetMyWuJiang(eFormationJob.EFJ_MainCommander).GetDynamicModel() != null && ctrl.GetCtrlType() == ECameraControlType.ECCT_SHAKE)
            {//相机震动时，使用基类CameraController的数值
                mCameraMultiCtrl.Init(Singleton<CameraManager>.GetSingleton(), mController.GetMyWuJiang(eFormationJob.EFJ_MainCommander).GetDynamicModel().GetTransform());
            }
            else if (ctrl != null && mController.GetMyWuJiang(eFormationJob.EFJ_MainCommander) != null && mController.GetMyWuJiang(eFormationJob.EFJ_MainCommander).GetDynamicModel() != null)
            {
                mCameraMultiCtrl.Init(Singleton<CameraManager>.GetSingleton(), mController.GetMyWuJiang(eFormationJob.EFJ_MainCommander).GetDynamicModel().GetTransform(), ctrl.CurLookatPos, ctrl.CurOffset);
            }
            
            // Zero edge offset and centroid focus persist, because Update only rebuilds the target
            // list.
            mCameraMultiCtrl.edgeOffset = 0.0f;
            mCameraMultiCtrl.TrackFocusType = CameraMultiSmoothTrackCtrl.FocusType.centroid;
            mController.SetTrackWJ(null);
            CameraMultiTackNoDieWJ();
        }

        /// <summary>
        /// Clears the list, then re-adds every living unit from myWuJiang and teamWuJiang on each
        /// call, so a unit that dies drops out at the next call; each living entry must have a
        /// dynamic model.
        /// </summary>
        public void CameraMultiTackNoDieWJ()
        {
            if(mCameraMultiCtrl == null)
                return;

            mCameraMultiCtrl.ClearTarget();
            for (int i = 0; i < mController.myWuJiang.Length; i++)
            {
                if (mController.myWuJiang[i] != null && mController.myWuJiang[i].IsDie == false)
                {//加入"活着"的战将
                    mCameraMultiCtrl.AddTrackTarget(mController.myWuJiang[i].GetDynamicModel().GetTransform());
                }
            }
            for (int i = 0; i < mController.teamWuJiang.Count; i++)
            {
                if (mController.teamWuJiang[i] != null && mController.teamWuJiang[i].IsDie == false)
                {//加入"活着"的战将
                    mCameraMultiCtrl.AddTrackTarget(mController.teamWuJiang[i].GetDynamicModel().GetTransform());
                }
            }
        }

        private bool OnEvent(Event evt)
        {
            EEventName eventname = evt.GetName();
            switch (eventname)
            {
                case EEventName.EN_WUJIANG_DIED:
                    {
                        // Outside team mode, the switch can happen only while no multi controller
                        // exists, and only for the death of the main commander itself.
                        if (mController.IsTeam == false)
                        {
                            if (mCameraMultiCtrl == null)
                            {
                                WuJiang wujiang = (WuJiang)evt.GetParam("DeathUnit");
                                if (null != wujiang && wujiang == (WuJiang)mController.GetMyWuJiang(eFormationJob.EFJ_MainCommander))
                                {
                                    WuJiang myWuJiang1 = mController.GetMyWuJiang(eFormationJob.EFJ_BackUp_1);
                                    WuJiang myWuJiang2 = mController.GetMyWuJiang(eFormationJob.EFJ_BackUp_2);
                                    WuJiang myWuJiang3 = mController.GetMyWuJiang(eFormationJob.EFJ_PioneerCommander_1);
                                    WuJiang myWuJiang4 = mController.GetMyWuJiang(eFormationJob.EFJ_PioneerCommander_2);

                                    // Example: backup 1 dead, backup 2 absent and pioneer 2 alive
                                    // passes, so the camera goes multi-target; if either backup is
                                    // alive, or both pioneers are dead or absent, single tracking
                                    // stays.
                                    if ((myWuJiang1 == null || myWuJiang1.IsDie) &&
                                        (myWuJiang2 == null || myWuJiang2.IsDie) &&
                                        ((myWuJiang3 != null && !myWuJiang3.IsDie) || (myWuJiang4 != null && !myWuJiang4.IsDie)))
                                    {
                                        CameraManager.GetSingleton().EndResetCameraSetup();
                                        // Runs before SmoothToMultiTrackCamera, so the controller
                                        // it reads as current is the one left after this reset.
                                        CameraManager.GetSingleton().ResetCameraSetup();

                                        SmoothToMultiTrackCamera();
                                    }
                                }
                            }
                        }
                        else
                        {//发生死亡，执行的替代方案
                            // Team mode reacts to any death, not only the main commander's, but
                            // moves the camera only while the main commander is dead and the
                            // tracked member is missing or dead.
                            if (mController.GetMyWuJiang(eFormationJob.EFJ_MainCommander).IsDie)
                            {
                                if (mCurrentTrackWJInTeam == null || mCurrentTrackWJInTeam.IsDie)
                                {
                                    // Every live member is tracked in turn, so with live B and C
                                    // the camera ends on C, which stays in mCurrentTrackWJInTeam.
                                    for (int i = 0; i < mController.teamWuJiang.Count; i++)
                                    {
                                        if (mController.teamWuJiang[i] != null && mController.teamWuJiang[i].IsDie == false)
                                        {//队伍中有人复活，镜头切换
                                            mCurrentTrackWJInTeam = mController.teamWuJiang[i];
                                            mCurrentTrackWJInTeam.Track(ECameraControlType.ECCT_SMOOTHTRACK);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    break;
            }
            return true;
        }

        private EventReceiver mEventReceiver;
        private BattleController mController;
        /// <summary>
        /// Non-null only between SmoothToMultiTrackCamera and ReturnSingleTrackNoDieWJ; its
        /// presence decides whether Update and the death handler work in multi-track mode.
        /// </summary>
        private CameraMultiSmoothTrackCtrl mCameraMultiCtrl;
        /// <summary>
        /// Team member the camera follows after the main commander dies; null until the first
        /// hand-over.
        /// </summary>
        private WuJiang mCurrentTrackWJInTeam = null;
    };

    public class PVECameraModel2 : PVECameraModelBase
    {
        /// <summary>
        /// Registers for deaths and for region monster creation and removal, then builds the camera
        /// at once, so controller.myWuJiang[0] must already have a dynamic model.
        /// </summary>
        public PVECameraModel2(BattleController controller)
        {
            mController = controller;

            mEventReceiver = new EventReceiver(OnEvent);
            mEventReceiver.RegisterEvent(EEventName.EN_WUJIANG_DIED);
            mEventReceiver.RegisterEvent(EEventName.EN_REGIONMONSTER_CREATE);
            mEventReceiver.RegisterEvent(EEventName.EN_REGIONMONSTER_DESTORY);

            CreateBattleCamera();
        }
        public override void Destory()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_WUJIANG_DIED);
            mEventReceiver.UnregisterEvent(EEventName.EN_REGIONMONSTER_CREATE);
            mEventReceiver.UnregisterEvent(EEventName.EN_REGIONMONSTER_DESTORY);

            mEventReceiver = null;
            mAllMonster.Clear();
        }
        public override void Update()
        {
            UpdateMultiTrackCamera();
        }

        /// <summary>
        /// Starts the multi controller without an initial transform, aimed at the first own unit
        /// with edge offset 4, center focus and yaw 0. It also hides the scene object named
        /// canHidden2 when present.
        /// </summary>
        public void CreateBattleCamera()
        {
            mCameraMultiCtrl = CameraManager.GetSingleton().ActiveCtrl(ECameraControlType.ECCT_MULTISMOOTHTRACK) as CameraMultiSmoothTrackCtrl; ;
            mCameraMultiCtrl.Init(CameraManager.GetSingleton(), null);
            mCameraMultiCtrl.ClearTarget();
            mCameraMultiCtrl.AddTrackTarget(mController.myWuJiang[0].GetDynamicModel().GetTransform());
            mCameraMultiCtrl.edgeOffset = 4;
            mCameraMultiCtrl.TrackFocusType = CameraMultiSmoothTrackCtrl.FocusType.center;
            mCameraMultiCtrl.Refresh();
            mController.SetTrackWJ(null);
            mCameraMultiCtrl.setOffSetYaw(0.0f, true);

            GameObject go = GameObject.Find("canHidden2");
            if (go != null)
            {
                go.SetActive(false);
            }
        }

        /// <summary>
        /// Called every frame and on each event, it rebuilds the targets from scratch: own units
        /// that are alive and active, plus every monster in mAllMonster, each of which must have a
        /// dynamic model.
        /// </summary>
        public void UpdateMultiTrackCamera()
        {
            if (mCameraMultiCtrl == null)
                return;
            // Centroid focus and edge offset 1.2 are set on each call, replacing from the first
            // frame the values CreateBattleCamera used.
            mCameraMultiCtrl.TrackFocusType = CameraMultiSmoothTrackCtrl.FocusType.centroid;
            mCameraMultiCtrl.edgeOffset = 1.2f;
            mCameraMultiCtrl.ClearTarget();
            for (int i = 0; i < mController.myWuJiang.Length; i++)
            {
                if (mController.myWuJiang[i] != null && mController.myWuJiang[i].IsDie == false && mController.myWuJiang[i].GetActive() == true)
                {//加入"活着"的战将
                    mCameraMultiCtrl.AddTrackTarget(mController.myWuJiang[i].GetDynamicModel().GetTransform());
                }
            }
            for (int i = 0; i < mAllMonster.Count; i++)
            {
                mCameraMultiCtrl.AddTrackTarget(mAllMonster[i].GetDynamicModel().GetTransform());
            }
        }

        private bool OnEvent(Event evt)
        {
            EEventName eventname = evt.GetName();
            switch (eventname)
            {
                case EEventName.EN_WUJIANG_DIED:
                    {
                        UpdateMultiTrackCamera();
                    }
                    break;
                case EEventName.EN_REGIONMONSTER_CREATE:
                    {
                        Unit monster = evt.GetParam("Monster") as Unit;
                        // Adding does not check for an existing entry, so a monster created twice
                        // is listed twice and one destroy event removes only one copy.
                        mAllMonster.Add(monster);
                        UpdateMultiTrackCamera();
                    }
                    break;
                case EEventName.EN_REGIONMONSTER_DESTORY:
                    {
                        Unit monster = evt.GetParam("Monster") as Unit;
                        mAllMonster.Remove(monster);
                        UpdateMultiTrackCamera();
                    }
                    break;
            }
            return true;
        }

        private EventReceiver mEventReceiver;
        private BattleController mController;
        private CameraMultiSmoothTrackCtrl mCameraMultiCtrl;
        private List<Unit> mAllMonster = new List<Unit>(); //记录所有的怪物，注意管理
    };
}
