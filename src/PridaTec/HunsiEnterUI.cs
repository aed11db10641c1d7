/*
 * Runs a full-screen UI module that shows five kengwei entries over a small 3D scene built at a
 * far offset, lets the player pick one, and opens other modules for it. Init registers events and
 * queues two deferred scene-building steps. Open creates the 2D UI, hides the other UIs, binds the
 * buttons, moves the camera, builds the scene root and starts that queue, then fills the labels
 * through UiInit or asks the server for kengwei info first. The static mNonPersistenLogicMember,
 * XuanzhongEff and KengweiIndex are shared by the instance methods and the static helpers;
 * mNonPersistenLogicMember exists only between Open and Close. Close tears down the scene, camera
 * change and 2D UI, and resets the selection to 1.
 */
using ResourceControl;
using System;
using System.Collections.Generic;
using UnityEngine;
namespace PridaTec
{
    public class HunsiEnterUI : BaseUI
    {
        /// <summary>
        /// Holds the scene objects and camera change that exist only while the UI is open. Both
        /// arrays have 6 elements so that kengwei index 1..5 indexes them directly; element 0 is
        /// never filled because CreateAllHunShi starts at 1.
        /// </summary>
        public class NonPersistenLogicMember
        {
            public UILabel ShopCount;
            public CameraChangeMoudle mCameraChangeMoudle;
            public GameObject mSceneRoot;
            public GameObject mScene_Buzheng_plane;
            public GameObject mScene_Buzheng_di;
            public GameObject mScene_Buzheng_li;
            public GameObject[] mHunShiObj = new GameObject[6];
            public GameObject[] mHunShiEff = new GameObject[6];
            /// <summary>
            /// Only drops the camera module reference. Close calls this after DestoryScene has
            /// released the scene objects and after ResumeCamera has used the module.
            /// </summary>
            public void Destory()
            {
                this.mCameraChangeMoudle = null;
            }
        }
        /// <summary>
        /// Has no members; Init still creates an instance.
        /// </summary>
        private class PersistenLogicMember
        {
        }
        /// <summary>
        /// The numeric values match the opening-condition ids the click handlers query: 1 for
        /// Jinjie, 3 for Zhuangbei (HunsiEquipment), 5 for Shengji (HunsiLvelUp) and 9 for ShengQi.
        /// </summary>
        public enum OpenSys
        {
            HunsiJinjie = 1,
            HunsiEquipment = 3,
            HunsiLvelUp = 5,
            /// <summary>
            /// Implicit numbering continues from 5, so DayTask is 6, JingyingFB 7, NormalFB 8,
            /// ShengQi 9 and Fuwen 10.
            /// </summary>
            DayTask,
            JingyingFB,
            NormalFB,
            ShengQi,
            Fuwen,
            PaiHangBang = 28,

            /// <summary>
            /// Alias: PutongFB has the same value as NormalFB, 8.
            /// </summary>
            PutongFB = NormalFB
        }
        /// <summary>
        /// Name passed to Create2DUI in Open to build this module's 2D UI.
        /// </summary>
        public static string mUIName = "HunsiEnterUI";
        /// <summary>
        /// Child paths under the UI root. Open binds them by position, so the order matters: 0
        /// Jinjie, 1 Shengji, 2 Zhuangbei, 3 XiangxiAtt and 4 ShengQi.
        /// </summary>
        public static string[] mBtn = new string[]
        {
            "Btn/JinjieBtn",
            "Btn/ShengjiBtn",
            "Btn/ZhuangbeiBtn",
            "Btn/XiangxiAttBtn",
            "Btn/ShengqiBtn"
        };
        /// <summary>
        /// Label paths for the selected entry's stats. Element 0..4 receives attack, magic power,
        /// defense, magic defense and HP, in UiInit and in KengWeiBtnClick.
        /// </summary>
        public static string[] mAttValue = new string[]
        {
            "Value/attackvalue",
            "Value/spellvalue",
            "Value/armorvalue",
            "Value/spellresvalue",
            "Value/hpvalue"
        };
        /// <summary>
        /// Element i belongs to job i+1. UiInit appends "/name" for the position text and "/lock"
        /// for the lock marker.
        /// </summary>
        public static string[] mKengweiJob = new string[]
        {
            "KengweiJob/KengweiJob_1",
            "KengweiJob/KengweiJob_2",
            "KengweiJob/KengweiJob_3",
            "KengweiJob/KengweiJob_4",
            "KengweiJob/KengweiJob_5"
        };
        /// <summary>
        /// Element i shows the name of job i+1, with its colour and "+n" suffix, as set in UiInit.
        /// </summary>
        public static string[] mKengweiName = new string[]
        {
            "KengweiNameLevel/KengweiName_1",
            "KengweiNameLevel/KengweiName_2",
            "KengweiNameLevel/KengweiName_3",
            "KengweiNameLevel/KengweiName_4",
            "KengweiNameLevel/KengweiName_5"
        };
        /// <summary>
        /// Element i shows the "LV." text of job i+1.
        /// </summary>
        public static string[] mKengweiLevel = new string[]
        {
            "KengweiNameLevel/KengweiLevel_1",
            "KengweiNameLevel/KengweiLevel_2",
            "KengweiNameLevel/KengweiLevel_3",
            "KengweiNameLevel/KengweiLevel_4",
            "KengweiNameLevel/KengweiLevel_5"
        };
        /// <summary>
        /// The five entry buttons share KengWeiBtnClick. That handler parses the digits after the
        /// first underscore of the clicked object's name, so each name must end in _1 to _5.
        /// </summary>
        public static string[] mkengweiBtn = new string[]
        {
            "Btn/KengweiBtn_1",
            "Btn/KengweiBtn_2",
            "Btn/KengweiBtn_3",
            "Btn/KengweiBtn_4",
            "Btn/KengweiBtn_5"
        };
        /// <summary>
        /// Local positions under the scene root for entries 1..5; element 0 is a placeholder
        /// skipped by CreateAllHunShi. Entries 2 and 3 mirror each other at x ±1.7, and 4 and 5 at
        /// x ±3.3, each pair further back in z.
        /// </summary>
        private Vector3[] mHunShiPos = new Vector3[]
        {
            Vector3.zero,
            new Vector3(-2E-15f, -0.71f, -4.0216E-08f),
            new Vector3(-1.7f, -0.71f, 0.8563028f),
            new Vector3(1.7f, -0.71f, 0.8563028f),
            new Vector3(-3.3f, -0.71f, 1.963089f),
            new Vector3(3.3f, -0.71f, 1.963089f)
        };
        /// <summary>
        /// Rotation and scale applied to every entry object.
        /// </summary>
        private Vector3 mHunShiRot = new Vector3(0f, -180f, 0f);
        private Vector3 mHunShiScalet = new Vector3(1.2f, 1.2f, 1.2f);
        /// <summary>
        /// Position, rotation and scale of each entry's effect, relative to the first child of its
        /// entry object.
        /// </summary>
        private Vector3 mHunShiEffPos = new Vector3(0f, 0f, 0.5916667f);
        private Vector3 mHunShiEffRot = new Vector3(-90f, -180f, 0f);
        private Vector3 mHunShiEffScale = new Vector3(0.8333331f, 0.8333331f, 0.8333331f);
        /// <summary>
        /// Per-entry offset of the highlight effect inside the selected object's first child.
        /// Element 0 is unused, because the selection index runs from 1 to 5.
        /// </summary>
        private static Vector3[] mHunShiXuanzhongPos = new Vector3[]
        {
            Vector3.zero,
            new Vector3(0f, 0f, 0.59f),
            new Vector3(0.16f, 0.15f, 0.59f),
            new Vector3(-0.14f, 0.15f, 0.59f),
            new Vector3(0.049f, -0.34f, 0.706f),
            new Vector3(0.02f, -0.35f, 0.706f)
        };
        private static Vector3 mHunShiXuanzhongRot = new Vector3(-90f, -180f, 0f);
        private static Vector3 mHunShiXuanzhongSacle = new Vector3(0.8333331f, 0.8333331f, 0.8333331f);
        /// <summary>
        /// Null outside Open..Close. The static methods ShowXuanzhongEff and UiInit, and the
        /// EN_UPDATEKENGWEI handler, dereference it, so they must only run while the UI is open.
        /// </summary>
        public static HunsiEnterUI.NonPersistenLogicMember mNonPersistenLogicMember = null;
        /// <summary>
        /// A single highlight effect that is reparented onto whichever entry is selected.
        /// </summary>
        public static GameObject XuanzhongEff;
        /// <summary>
        /// The selected entry, 1..5, shared with static callers. UiInit and KengWeiBtnClick set it,
        /// Close resets it to 1, and CreateAllHunShi uses it to place the first highlight.
        /// </summary>
        public static int KengweiIndex = 1;
        /// <summary>
        /// Copy of the selection used by the action buttons. KengWeiBtnClick sets KengweiIndex
        /// before its existence check but sets this only when the clicked entry exists, so after a
        /// click on a missing entry the two values differ.
        /// </summary>
        public int CurKengweiIndex;
        /// <summary>
        /// FB, Le and JJCWin are filled in Open from GetHsOpen(1), (2) and (3). Each is indexed by
        /// KengweiIndex - 1 to build the prompt for an entry that does not exist yet, so each needs
        /// at least five elements.
        /// </summary>
        private List<int> FB = new List<int>();
        private List<int> Le = new List<int>();
        private List<int> JJCWin = new List<int>();
        private HunsiEnterUI.PersistenLogicMember mPersistenLogicMember;
        /// <summary>
        /// Created in Init with OnEvent as its handler and set to null in UnInit, so the register
        /// and unregister helpers only work between those two calls.
        /// </summary>
        private EventReceiver mEventReceiver;
        /// <summary>
        /// EN_UPDATEKENGWEI is registered only while the UI is open, because its handler UiInit
        /// writes into the 2D UI and into the static member holder.
        /// </summary>
        private void RegistNonPersistenEvent()
        {
            this.mEventReceiver.RegisterEvent(EEventName.EN_UPDATEKENGWEI);
        }
        private void UnRegistNonPersistenEvent()
        {
            this.mEventReceiver.UnregisterEvent(EEventName.EN_UPDATEKENGWEI);
        }
        /// <summary>
        /// EN_LEVEL_ALL_LOAD_FINISH stays registered from Init to UnInit, so OnEvent handles it
        /// even while the UI is closed.
        /// </summary>
        private void RegistPersistenEvent()
        {
            this.mEventReceiver.RegisterEvent(EEventName.EN_LEVEL_ALL_LOAD_FINISH);
        }
        private void UnRegistPersistenEvent()
        {
            this.mEventReceiver.UnregisterEvent(EEventName.EN_LEVEL_ALL_LOAD_FINISH);
        }
        /// <summary>
        /// The two queued steps do not run here; Open starts them with StartInitQueue after
        /// CreateScene1 has made the scene root they parent into.
        /// </summary>
        public override void Init()
        {
            this.mPersistenLogicMember = new HunsiEnterUI.PersistenLogicMember();
            this.mEventReceiver = new EventReceiver(new LogicEventHandler(this.OnEvent));
            this.mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_ADD_GOODS);
            this.mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_REMOVE_GOODS);
            this.RegistPersistenEvent();
            base.EnqueueInitQueue(BaseUI.InitQueueType.HunsiEnterUI, new BaseUI.VoidDelegate(this.CreateScene2), null, null, 0.08f);
            base.EnqueueInitQueue(BaseUI.InitQueueType.HunsiEnterUI, new BaseUI.VoidDelegate(this.CreateAllHunShi), null, null, 0.08f);
            this.mState = UIModulesState.init;
        }
        /// <summary>
        /// Unregisters everything before dropping the receiver, because the unregister calls go
        /// through mEventReceiver.
        /// </summary>
        public override void UnInit()
        {
            this.UnRegistUpdate();
            this.UnRegistPersistenEvent();
            this.mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_ADD_GOODS);
            this.mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_REMOVE_GOODS);
            this.mEventReceiver = null;
            this.mState = UIModulesState.unInit;
        }
        /// <summary>
        /// Acts only when open, so a second Close does nothing. The order matters: DestoryScene and
        /// ResumeCamera both read mNonPersistenLogicMember, and Destory then clears the camera
        /// module before the holder itself is set to null.
        /// </summary>
        public override void Close()
        {
            if (this.mState == UIModulesState.open)
            {
                this.DestoryScene();
                HunsiEnterUI.mNonPersistenLogicMember.mCameraChangeMoudle.ResumeCamera();
                this.UnRegistNonPersistenEvent();
                HunsiEnterUI.mNonPersistenLogicMember.Destory();
                HunsiEnterUI.mNonPersistenLogicMember = null;
                // Hides the 2D UI, then hands it to UIManager for destruction, and clears the
                // reference so that UiInit cannot reach it later.
                this.mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(this.mUI2DBase);
                this.mUI2DBase = null;
                this.mState = UIModulesState.close;
                // Undoes two steps from Open: the back handler registered on TopUI, and HideAll
                // over the other UIs.
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().UnRegisterBackEvent();
                Singleton<UIManager>.GetSingleton().RestoreHideAll();
                // Resets the selection so that the next Open starts on entry 1.
                HunsiEnterUI.KengweiIndex = 1;
                base.ClosePost("");
            }
        }
        /// <summary>
        /// For EN_UPDATEKENGWEI it refreshes the labels for the current selection. For
        /// EN_LEVEL_ALL_LOAD_FINISH it may request kengwei info and posts two red-point events.
        /// Every path returns false except the early exit at 194.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            EEventName name = evt.GetName();
            if (name != EEventName.EN_LEVEL_ALL_LOAD_FINISH)
            {
                if (name == EEventName.EN_UPDATEKENGWEI)
                {
                    HunsiEnterUI.UiInit(HunsiEnterUI.KengweiIndex);
                }
            }
            else
            {
                // Stops with true when there is no main player, or when EFJ_BackUp_2 has kengwei
                // info and GetKengweiEquipment returns true for it; otherwise the refresh below
                // runs.
                if (PlayState.mainPlayer == null || (PlayState.mainPlayer.GetKengWeiInfoByJob(NetProto.eFormationJob.EFJ_BackUp_2) != null && PlayState.mainPlayer.GetKengweiEquipment(NetProto.eFormationJob.EFJ_BackUp_2)))
                {
                    return true;
                }
                // Asks the server for kengwei info only when the previous region's type is ERT_FB.
                if (Region.getRegionType(PlayState.preRegionResId) == PublicEnum.ERegionType.ERT_FB)
                {
                    Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgGetKengWeiInfo, null, ENetSession.ENS_C2S);
                }
                // Both red-point events are posted whether or not the request above was sent.
                Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_LEVELUPREDPOINT));
                Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_JIEYINREDPOINT));
            }
            return false;
        }
        public override void Update(float deltaTime)
        {
        }
        /// <summary>
        /// A call while already open returns at once. Otherwise the steps below build the whole
        /// view in order, and the labels are filled at the end.
        /// </summary>
        public void Open()
        {
            if (this.mState == UIModulesState.open)
            {
                return;
            }
            // Each Open gets a new holder; Close destroys its scene and then drops it.
            HunsiEnterUI.mNonPersistenLogicMember = new HunsiEnterUI.NonPersistenLogicMember();
            this.mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(HunsiEnterUI.mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
            this.mState = UIModulesState.open;
            this.RegistNonPersistenEvent();
            this.mUI2DBase.Show("");
            // Hides every other 2D UI except this one. RestoreHideAll in Close reverses this.
            Singleton<UIManager>.GetSingleton().HideAll(new UI2DBase[]
            {
                this.mUI2DBase
            });
            // The top bar's back button closes this UI through CloseClick.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().RegisterBackEvent(new UIEventListener.VoidDelegate(this.CloseClick), StrTable.getStr(100616u, "Code.txt"), null);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, HunsiEnterUI.mBtn[0]).gameObject, UIButtonDelayMgr.UIButtonType.Tween, new UIEventListener.VoidDelegate[]
            {
                new UIEventListener.VoidDelegate(this.JinjieClick)
            }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, HunsiEnterUI.mBtn[1]).gameObject, UIButtonDelayMgr.UIButtonType.Tween, new UIEventListener.VoidDelegate[]
            {
                new UIEventListener.VoidDelegate(this.ShengjiClick)
            }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, HunsiEnterUI.mBtn[2]).gameObject, UIButtonDelayMgr.UIButtonType.Tween, new UIEventListener.VoidDelegate[]
            {
                new UIEventListener.VoidDelegate(this.ZhuangbeiClick)
            }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, HunsiEnterUI.mBtn[3]).gameObject, UIButtonDelayMgr.UIButtonType.Tween, new UIEventListener.VoidDelegate[]
            {
                new UIEventListener.VoidDelegate(this.XiangxiAttClick)
            }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, HunsiEnterUI.mBtn[4]).gameObject, UIButtonDelayMgr.UIButtonType.Tween, new UIEventListener.VoidDelegate[]
            {
                new UIEventListener.VoidDelegate(this.ShengQiClick)
            }, null, null, false);
            // All five entry buttons get the same handler, which identifies the entry from the
            // clicked object's name.
            for (int i = 0; i < HunsiEnterUI.mkengweiBtn.Length; i++)
            {
                Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, HunsiEnterUI.mkengweiBtn[i]).gameObject, UIButtonDelayMgr.UIButtonType.Defaule, new UIEventListener.VoidDelegate[]
                {
                    new UIEventListener.VoidDelegate(this.KengWeiBtnClick)
                }, null, null, false);
            }
            this.FB = Singleton<GlobalSetup>.GetSingleton().GetHsOpen(1);
            this.Le = Singleton<GlobalSetup>.GetSingleton().GetHsOpen(2);
            this.JJCWin = Singleton<GlobalSetup>.GetSingleton().GetHsOpen(3);
            // The camera sits at the scene root's offset (5000, -5000, 7000) plus a local (0,
            // 1.12, -4.55), which gives world (5000, -4998.88, 6995.45). Its -0.4 degree X tilt
            // matches the rotation of the plane made in CreateScene1.
            HunsiEnterUI.mNonPersistenLogicMember.mCameraChangeMoudle = new CameraChangeMoudle(new Vector3(0f, 1.12f, -4.55f) + new Vector3(5000f, -5000f, 7000f), Quaternion.Euler(new Vector3(-0.4f, 0f, 0f)), 45f, -1f);
            HunsiEnterUI.mNonPersistenLogicMember.mCameraChangeMoudle.ChangeCamera();
            // The action buttons start on the same entry as the static selection.
            this.CurKengweiIndex = HunsiEnterUI.KengweiIndex;
            // Must run before StartInitQueue, because CreateScene2 and CreateAllHunShi parent
            // their objects under the mSceneRoot created here.
            this.CreateScene1();
            this.StartInitQueue(BaseUI.InitQueueType.HunsiEnterUI);
            // If opening condition 3 is met (its stage passed and player level at least its level
            // condition, both widened to long for the comparison), the labels are filled now.
            // Otherwise the server is asked for kengwei info, and the labels are left to the
            // EN_UPDATEKENGWEI handler registered above.
            if (ChapterGuanKaCommonInfo.GuanKaHasPassed(Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(3).gKCondition) && (long)PlayState.mainPlayer.Attribute.mLevel >= (long)((ulong)Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(3).levelCondition))
            {
                HunsiEnterUI.UiInit(HunsiEnterUI.KengweiIndex);
            }
            else
            {
                Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgGetKengWeiInfo, null, ENetSession.ENS_C2S);
            }
            base.OpenPost();
        }
        /// <summary>
        /// Places the scene root at (5000, -5000, 7000), the same offset the camera uses in Open,
        /// and adds the plane under it.
        /// </summary>
        private void CreateScene1()
        {
            HunsiEnterUI.mNonPersistenLogicMember.mSceneRoot = new GameObject("HunsiEnterScene");
            HunsiEnterUI.mNonPersistenLogicMember.mSceneRoot.transform.localPosition = new Vector3(5000f, -5000f, 7000f);
            HunsiEnterUI.mNonPersistenLogicMember.mScene_Buzheng_plane = UnityEngine.Object.Instantiate<GameObject>(ResourceManager.LoadPrefab("Scene_Buzheng_plane"));
            HunsiEnterUI.mNonPersistenLogicMember.mScene_Buzheng_plane.transform.parent = HunsiEnterUI.mNonPersistenLogicMember.mSceneRoot.transform;
            HunsiEnterUI.mNonPersistenLogicMember.mScene_Buzheng_plane.transform.localPosition = new Vector3(0f, 1.2f, 13.56f);
            HunsiEnterUI.mNonPersistenLogicMember.mScene_Buzheng_plane.transform.localRotation = Quaternion.Euler(new Vector3(-0.4f, 0f, 0f));
            HunsiEnterUI.mNonPersistenLogicMember.mScene_Buzheng_plane.transform.localScale = new Vector3(1.68f, 1.68f, 1.68f);
        }
        /// <summary>
        /// Runs from the init queue and adds two more prefabs at the root's origin, each turned 180
        /// degrees about Y.
        /// </summary>
        private void CreateScene2(object userData)
        {
            HunsiEnterUI.mNonPersistenLogicMember.mScene_Buzheng_di = UnityEngine.Object.Instantiate<GameObject>(ResourceManager.LoadPrefab("Scene_Buzheng_di"));
            HunsiEnterUI.mNonPersistenLogicMember.mScene_Buzheng_di.transform.parent = HunsiEnterUI.mNonPersistenLogicMember.mSceneRoot.transform;
            HunsiEnterUI.mNonPersistenLogicMember.mScene_Buzheng_di.transform.localPosition = new Vector3(0f, 0f, 0f);
            HunsiEnterUI.mNonPersistenLogicMember.mScene_Buzheng_di.transform.localRotation = Quaternion.Euler(new Vector3(0f, -180f, 0f));
            HunsiEnterUI.mNonPersistenLogicMember.mScene_Buzheng_di.transform.localScale = new Vector3(1f, 1f, 1f);
            HunsiEnterUI.mNonPersistenLogicMember.mScene_Buzheng_li = UnityEngine.Object.Instantiate<GameObject>(ResourceManager.LoadPrefab("Scene_Buzheng_li"));
            HunsiEnterUI.mNonPersistenLogicMember.mScene_Buzheng_li.transform.parent = HunsiEnterUI.mNonPersistenLogicMember.mSceneRoot.transform;
            HunsiEnterUI.mNonPersistenLogicMember.mScene_Buzheng_li.transform.localPosition = new Vector3(0f, 0f, 0f);
            HunsiEnterUI.mNonPersistenLogicMember.mScene_Buzheng_li.transform.localRotation = Quaternion.Euler(new Vector3(0f, -180f, 0f));
            HunsiEnterUI.mNonPersistenLogicMember.mScene_Buzheng_li.transform.localScale = new Vector3(1f, 1f, 1f);
        }
        /// <summary>
        /// Runs from the init queue and creates the objects for entries 1..5, each with an effect
        /// under its first child, so the prefab needs at least one child. It then creates the
        /// highlight and places it on the current selection.
        /// </summary>
        private void CreateAllHunShi(object userData)
        {
            for (int i = 1; i < this.mHunShiPos.Length; i++)
            {
                HunsiEnterUI.mNonPersistenLogicMember.mHunShiObj[i] = UnityEngine.Object.Instantiate<GameObject>(ResourceManager.LoadPrefab("Scene_BuzhengUI_HS"));
                HunsiEnterUI.mNonPersistenLogicMember.mHunShiObj[i].transform.parent = HunsiEnterUI.mNonPersistenLogicMember.mSceneRoot.transform;
                HunsiEnterUI.mNonPersistenLogicMember.mHunShiObj[i].transform.localPosition = this.mHunShiPos[i];
                HunsiEnterUI.mNonPersistenLogicMember.mHunShiObj[i].transform.localRotation = Quaternion.Euler(this.mHunShiRot);
                HunsiEnterUI.mNonPersistenLogicMember.mHunShiObj[i].transform.localScale = this.mHunShiScalet;
                HunsiEnterUI.mNonPersistenLogicMember.mHunShiEff[i] = UnityEngine.Object.Instantiate<GameObject>(ResourceManager.LoadPrefab("eff_scenes_hx_hunsi_guangqiu"));
                HunsiEnterUI.mNonPersistenLogicMember.mHunShiEff[i].transform.parent = HunsiEnterUI.mNonPersistenLogicMember.mHunShiObj[i].transform.GetChild(0);
                HunsiEnterUI.mNonPersistenLogicMember.mHunShiEff[i].transform.localPosition = this.mHunShiEffPos;
                HunsiEnterUI.mNonPersistenLogicMember.mHunShiEff[i].transform.localRotation = Quaternion.Euler(this.mHunShiEffRot);
                HunsiEnterUI.mNonPersistenLogicMember.mHunShiEff[i].transform.localScale = this.mHunShiEffScale;
            }
            HunsiEnterUI.XuanzhongEff = UnityEngine.Object.Instantiate<GameObject>(ResourceManager.LoadPrefab("eff_scenes_hx_hunsi_xuanzhong"));
            HunsiEnterUI.ShowXuanzhongEff(HunsiEnterUI.KengweiIndex);
        }
        /// <summary>
        /// kengweiIndex must be 1..5, because mHunShiObj[0] is never created. KengWeiBtnClick
        /// repeats these four steps inline for CurKengweiIndex.
        /// </summary>
        public static void ShowXuanzhongEff(int kengweiIndex)
        {
            HunsiEnterUI.XuanzhongEff.transform.parent = HunsiEnterUI.mNonPersistenLogicMember.mHunShiObj[kengweiIndex].transform.GetChild(0);
            HunsiEnterUI.XuanzhongEff.transform.localPosition = HunsiEnterUI.mHunShiXuanzhongPos[kengweiIndex];
            HunsiEnterUI.XuanzhongEff.transform.localRotation = Quaternion.Euler(HunsiEnterUI.mHunShiXuanzhongRot);
            HunsiEnterUI.XuanzhongEff.transform.localScale = HunsiEnterUI.mHunShiXuanzhongSacle;
        }
        /// <summary>
        /// Clears the references, then destroys the root with DestroyImmediate. That also removes
        /// everything parented under it: the plane, the two other prefabs, the entry objects with
        /// their effects, and the highlight wherever it sits.
        /// </summary>
        private void DestoryScene()
        {
            HunsiEnterUI.mNonPersistenLogicMember.mScene_Buzheng_plane = null;
            HunsiEnterUI.mNonPersistenLogicMember.mScene_Buzheng_di = null;
            HunsiEnterUI.mNonPersistenLogicMember.mScene_Buzheng_li = null;
            for (int i = 0; i < HunsiEnterUI.mNonPersistenLogicMember.mHunShiObj.Length; i++)
            {
                HunsiEnterUI.mNonPersistenLogicMember.mHunShiObj[i] = null;
            }
            UnityEngine.Object.DestroyImmediate(HunsiEnterUI.mNonPersistenLogicMember.mSceneRoot);
            HunsiEnterUI.mNonPersistenLogicMember.mSceneRoot = null;
        }
        /// <summary>
        /// Static, so it reaches the live module's 2D UI through NewUIModulesManager. It stores the
        /// index as the new selection, then rewrites all five entries and the stats of the selected
        /// one.
        /// </summary>
        public static void UiInit(int kengweiIndex)
        {
            HunsiEnterUI.KengweiIndex = kengweiIndex;
            UI2DBase mUI2DBase = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<HunsiEnterUI>().mUI2DBase;
            // Forces the panel fully visible before the labels are written.
            if (mUI2DBase.GameObject.GetComponent<UIPanel>().alpha != 1f)
            {
                mUI2DBase.GameObject.GetComponent<UIPanel>().alpha = 1f;
            }
            // i runs 0..4 and job is i+1, matching the label path arrays. An entry with no info
            // shows its lock and "LV.1"; an existing one hides the lock and shows its own level.
            for (int i = 0; i < 5; i++)
            {
                KengWeiInfo kengWeiInfoByJob = PlayState.mainPlayer.GetKengWeiInfoByJob((NetProto.eFormationJob)(i + 1));
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, HunsiEnterUI.mKengweiJob[i] + "/name").GetComponent<UILabel>().text = Singleton<KengWeiPropertyCfgMgr>.GetSingleton().GetPropertyCfg((NetProto.eFormationJob)(i + 1)).Pos;
                if (kengWeiInfoByJob != null)
                {
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, HunsiEnterUI.mKengweiJob[i] + "/lock").gameObject.SetActive(false);
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, HunsiEnterUI.mKengweiLevel[i]).GetComponent<UILabel>().text = "LV." + kengWeiInfoByJob.mLevel.ToString();
                }
                else
                {
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, HunsiEnterUI.mKengweiJob[i] + "/lock").gameObject.SetActive(true);
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, HunsiEnterUI.mKengweiLevel[i]).GetComponent<UILabel>().text = "LV.1";
                }
                // Looked up by the player's level, not by the entry, so all five names get the
                // same colour and suffix. For example, titeNum 2 appends "+2", while titeNum 0
                // leaves the bare name.
                KengWeiJinJie kengWeiJinJieInfo = Singleton<KengWeiJinJieMrg>.GetSingleton().GetKengWeiJinJieInfo(Convert.ToInt32(PlayState.mainPlayer.Attribute.mLevel));
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, HunsiEnterUI.mKengweiName[i]).GetComponent<UILabel>().text = CommonUtils.TianFuTextColor(Singleton<KengWeiPropertyCfgMgr>.GetSingleton().GetPropertyCfg((NetProto.eFormationJob)(i + 1)).mName + ((kengWeiJinJieInfo.titeNum == 0) ? "" : ("+" + kengWeiJinJieInfo.titeNum.ToString())), Convert.ToUInt32(kengWeiJinJieInfo.colortype));
            }
            // Stats are shown only for the selected index. If that entry does not exist, the five
            // stat labels keep their previous text.
            KengWei kengweiByJob = PlayState.mainPlayer.GetKengWeiByJob((NetProto.eFormationJob)kengweiIndex);
            if (kengweiByJob != null)
            {
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, HunsiEnterUI.mAttValue[0]).GetComponent<UILabel>().text = ((int)KengWei.CalculateAttackPower(kengweiByJob.mKengWeiInfo, (int)PlayState.mainPlayer.Attribute.mLevel, false)).ToString();
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, HunsiEnterUI.mAttValue[1]).GetComponent<UILabel>().text = ((int)KengWei.CalculateMagicPower(kengweiByJob.mKengWeiInfo, (int)PlayState.mainPlayer.Attribute.mLevel, false)).ToString();
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, HunsiEnterUI.mAttValue[2]).GetComponent<UILabel>().text = ((int)KengWei.CalculateDefense(kengweiByJob.mKengWeiInfo, (int)PlayState.mainPlayer.Attribute.mLevel, false)).ToString();
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, HunsiEnterUI.mAttValue[3]).GetComponent<UILabel>().text = ((int)KengWei.CalculateMagicDefense(kengweiByJob.mKengWeiInfo, (int)PlayState.mainPlayer.Attribute.mLevel, false)).ToString();
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, HunsiEnterUI.mAttValue[4]).GetComponent<UILabel>().text = ((int)KengWei.CalculateHP(kengweiByJob.mKengWeiInfo, (int)PlayState.mainPlayer.Attribute.mLevel, false)).ToString();
            }
        }
        /// <summary>
        /// Gated by opening condition 1. At player level 18 or above, a prompt is shown instead.
        /// Otherwise each existing entry is checked at mFYUnlockPos[Count - 1] of the unlock list
        /// for the current level; for example, with 3 list items element 2 is checked. If none
        /// fails, JinjiePintuUI opens; otherwise JieyinUI opens for the current entry, if it
        /// exists.
        /// </summary>
        private void JinjieClick(GameObject obj)
        {
            OpeningCondition openingConditionById = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(1);
            if (!CommonUtils.ReachCondition(openingConditionById.gKCondition, openingConditionById.levelCondition, openingConditionById.arenaStage, openingConditionById.victoryCount, false, 0))
            {
                return;
            }
            if (PlayState.mainPlayer.Attribute.mLevel >= 18u)
            {
                HunsiEnterUI.BoxMsg(StrTable.getStr(100617u, "Code.txt"));
                return;
            }
            bool allSlotsUnlocked = true;
            List<KengWeiUnlock> kengWeiUnlockListInfo = Singleton<KengWeiUnlockMrg>.GetSingleton().GetKengWeiUnlockListInfo(PlayState.mainPlayer.Attribute.mLevel);
            for (int i = 1; i <= 5; i++)
            {
                if (PlayState.mainPlayer.GetKengWeiInfoByJob((NetProto.eFormationJob)i) != null && !PlayState.mainPlayer.GetKengWeiInfoByJob((NetProto.eFormationJob)i).mFYUnlockPos[kengWeiUnlockListInfo.Count - 1])
                {
                    allSlotsUnlocked = false;
                    break;
                }
            }
            if (allSlotsUnlocked)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<JinjiePintuUI>().Open();
            }
            else if (PlayState.mainPlayer.GetKengWeiByJob((NetProto.eFormationJob)this.CurKengweiIndex) != null)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<JieyinUI>().Open(this.CurKengweiIndex, 1);
            }
        }
        /// <summary>
        /// Gated by opening condition 5. Opens RoleLevelupUI for the current entry with the normal
        /// formation type, only if that entry exists.
        /// </summary>
        private void ShengjiClick(GameObject obj)
        {
            OpeningCondition openingConditionById = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(5);
            if (!CommonUtils.ReachCondition(openingConditionById.gKCondition, openingConditionById.levelCondition, openingConditionById.arenaStage, openingConditionById.victoryCount, false, 0))
            {
                return;
            }
            if (PlayState.mainPlayer.GetKengWeiByJob((NetProto.eFormationJob)this.CurKengweiIndex) != null)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<RoleLevelupUI>().Open(this.CurKengweiIndex, NetProto.eFormationType.FORMATION_TYPE_NORMAL);
            }
        }
        /// <summary>
        /// Gated by opening condition 3. Opens the equipment UI in QiangHua mode for the current
        /// entry, with the formation type obtained for FORMATION_TYPE_ARENA_1.
        /// </summary>
        private void ZhuangbeiClick(GameObject obj)
        {
            OpeningCondition openingConditionById = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(3);
            if (!CommonUtils.ReachCondition(openingConditionById.gKCondition, openingConditionById.levelCondition, openingConditionById.arenaStage, openingConditionById.victoryCount, false, 0))
            {
                return;
            }
            if (PlayState.mainPlayer.GetKengWeiByJob((NetProto.eFormationJob)this.CurKengweiIndex) != null)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<KengWeiEquipmentUI>().Open(PlayState.mainPlayer.mCompleteMember.GetFormationType(NetProto.eFormationType.FORMATION_TYPE_ARENA_1), this.CurKengweiIndex, 1, KengWeiEquipmentUI.EquipmentSystemType.QiangHua);
            }
        }
        /// <summary>
        /// Has no opening-condition check, unlike the other action buttons; it only needs the
        /// current entry to exist.
        /// </summary>
        private void XiangxiAttClick(GameObject obj)
        {
            if (PlayState.mainPlayer.GetKengWeiByJob((NetProto.eFormationJob)this.CurKengweiIndex) != null)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<KengweiAttriUI>().Open(this.CurKengweiIndex, PlayState.mainPlayer.mCompleteMember.GetFormationType(NetProto.eFormationType.FORMATION_TYPE_ARENA_1), false);
            }
        }
        /// <summary>
        /// Gated by opening condition 9. KengWeiPyxInlayUI is opened with the entry's job taken
        /// from its info, not with the index.
        /// </summary>
        private void ShengQiClick(GameObject obj)
        {
            OpeningCondition openingConditionById = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(9);
            if (!CommonUtils.ReachCondition(openingConditionById.gKCondition, openingConditionById.levelCondition, openingConditionById.arenaStage, openingConditionById.victoryCount, false, 0))
            {
                return;
            }
            KengWei kengweiByJob = PlayState.mainPlayer.GetKengWeiByJob((NetProto.eFormationJob)this.CurKengweiIndex);
            if (kengweiByJob != null)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<KengWeiPyxInlayUI>().Open(kengweiByJob.KengWeiInfo.mJob);
            }
        }
        /// <summary>
        /// Close runs first. The tween call follows only when the player variable "ArenaOut" is not
        /// empty.
        /// </summary>
        private void CloseClick(GameObject obj)
        {
            this.Close();
            if (PlayState.mainPlayer.GetPlayerVaris("ArenaOut") != "")
            {
                CommonUtils.IsPlayFristTween(false);
            }
        }
        /// <summary>
        /// Parses the index from the button name; for example, "KengweiBtn_3" gives 3. If that
        /// entry does not exist, a prompt is built from element index-1 of JJCWin, FB and Le, and
        /// CurKengweiIndex keeps its old value. Otherwise the stats are refreshed and the highlight
        /// moves to the new entry.
        /// </summary>
        private void KengWeiBtnClick(GameObject slotBtn)
        {
            HunsiEnterUI.KengweiIndex = int.Parse(slotBtn.name.Substring(slotBtn.name.IndexOf("_") + 1));
            KengWei kengweiByJob = PlayState.mainPlayer.GetKengWeiByJob((NetProto.eFormationJob)HunsiEnterUI.KengweiIndex);
            if (kengweiByJob == null)
            {
                HunsiEnterUI.BoxMsg(CommonUtils.KengweiOpenTiaojian(this.JJCWin[HunsiEnterUI.KengweiIndex - 1], this.FB[HunsiEnterUI.KengweiIndex - 1], this.Le[HunsiEnterUI.KengweiIndex - 1]));
                return;
            }
            this.CurKengweiIndex = HunsiEnterUI.KengweiIndex;
            UI2DBase mUI2DBase = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<HunsiEnterUI>().mUI2DBase;
            if (kengweiByJob != null)
            {
                // Logs the attribute's live attack power next to the computed value that is
                // written to the label below.
                Debug.LogWarning("AttackPower:" + (int)kengweiByJob.Attribute.mFightAttr.AttackPower);
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, HunsiEnterUI.mAttValue[0]).GetComponent<UILabel>().text = ((int)KengWei.CalculateAttackPower(kengweiByJob.mKengWeiInfo, (int)PlayState.mainPlayer.Attribute.mLevel, false)).ToString();
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, HunsiEnterUI.mAttValue[1]).GetComponent<UILabel>().text = ((int)KengWei.CalculateMagicPower(kengweiByJob.mKengWeiInfo, (int)PlayState.mainPlayer.Attribute.mLevel, false)).ToString();
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, HunsiEnterUI.mAttValue[2]).GetComponent<UILabel>().text = ((int)KengWei.CalculateDefense(kengweiByJob.mKengWeiInfo, (int)PlayState.mainPlayer.Attribute.mLevel, false)).ToString();
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, HunsiEnterUI.mAttValue[3]).GetComponent<UILabel>().text = ((int)KengWei.CalculateMagicDefense(kengweiByJob.mKengWeiInfo, (int)PlayState.mainPlayer.Attribute.mLevel, false)).ToString();
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, HunsiEnterUI.mAttValue[4]).GetComponent<UILabel>().text = ((int)KengWei.CalculateHP(kengweiByJob.mKengWeiInfo, (int)PlayState.mainPlayer.Attribute.mLevel, false)).ToString();
                // Same placement as ShowXuanzhongEff, applied to the newly selected entry.
                HunsiEnterUI.XuanzhongEff.transform.parent = HunsiEnterUI.mNonPersistenLogicMember.mHunShiObj[this.CurKengweiIndex].transform.GetChild(0);
                HunsiEnterUI.XuanzhongEff.transform.localPosition = HunsiEnterUI.mHunShiXuanzhongPos[this.CurKengweiIndex];
                HunsiEnterUI.XuanzhongEff.transform.localRotation = Quaternion.Euler(HunsiEnterUI.mHunShiXuanzhongRot);
                HunsiEnterUI.XuanzhongEff.transform.localScale = HunsiEnterUI.mHunShiXuanzhongSacle;
            }
        }
        /// <summary>
        /// Shows a short prompt by posting EN_SHORTPROMPT_SHOW_MSG with the text under the "MSG"
        /// parameter.
        /// </summary>
        public static void BoxMsg(string msg)
        {
            Event @event = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
            @event.AddParam("MSG", msg);
            Singleton<EventManager>.GetSingleton().PostEvent(@event);
        }
        /// <summary>
        /// Returns false when there is no main player; otherwise it returns the result of
        /// KengWeiEquipmentUI.IsShowRedPointByEnter.
        /// </summary>
        public static bool IsShowRedPointByDajiaotang()
        {
            return !(PlayState.mainPlayer == null) && KengWeiEquipmentUI.IsShowRedPointByEnter();
        }
    }
}
