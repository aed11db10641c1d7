/*
 * Runs a six-piece puzzle screen built from the puzzle config for the main player's level: the
 * player turns a circle that snaps to 60-degree steps and drags fragments into slots on it. Open
 * reads the config into per-fragment data (slot position, circle angles that accept the fragment,
 * sprite, size and start rotation), places fragments the config marks as already put, and hooks
 * NGUI press, drag and tween callbacks. A fragment drag runs OnPress, OnDragStart, SuipianMove,
 * then OnDragEnd, which either tweens the fragment into its slot or sends it back. A circle drag
 * runs FazhenRot, OnFazhenDragEnd, then OnRotFinsh, which posts a hint event naming an unplaced
 * fragment that fits the current angle. The handlers share SpIsCure (fragment placed), IsEmbedDic
 * (slot filled) and PosDic, and OnFinsh sends the network request once slots one to five are
 * filled.
 */
using UnityEngine;
using NetProto;
using ProtoBuf;
using System.Collections.Generic;
using System;
namespace PridaTec
{
    /// <summary>
    /// UI module whose lifecycle runs Init, then any number of Open and Close pairs, then UnInit;
    /// every entry point checks or sets mState to keep that order.
    /// </summary>
    class JinjiePintuUI : BaseUI
    {
        #region 成员定义
        /// <summary>
        /// Scene references looked up in Open; a new holder is made on each Open and dropped on
        /// Close, so handlers that use it only work while the screen is open.
        /// </summary>
        private class NonPersistenLogicMember
        {
            /// <summary>
            /// Close calls this before dropping the holder; the body releases nothing itself.
            /// </summary>
            public void Destory()
            {
            }

            /// <summary>
            /// The "Container" root that is rotated as the circle and that receives circle drags.
            /// </summary>
            public GameObject Fazhen;
            /// <summary>
            /// Parent for placed and dragged fragments; slot positions in the config are local
            /// coordinates of this transform.
            /// </summary>
            public Transform Quna;
            /// <summary>
            /// Parent a fragment goes back to when its drop fails.
            /// </summary>
            public Transform FazhenQuan;
        }
        /// <summary>
        /// Created in Init and holds no members.
        /// </summary>
        private class PersistenLogicMember
        {
        }
        /// <summary>
        /// Drop data for one fragment, built in Open and looked up by fragment GameObject in
        /// OnDragEnd.
        /// </summary>
        private class PintuAttri
        {
            /// <summary>
            /// Circle angles in whole degrees, from the fragment's Pos string split on '_'; a drop
            /// is only accepted when the circle's integer z angle equals one of them.
            /// </summary>
            public float[] FazhenPos;
            /// <summary>
            /// Slot position in Quna local space; it is also the key into IsEmbedDic.
            /// </summary>
            public Vector3 CuntenCaowei;
            /// <summary>
            /// Maps each accepted angle to the slot; Open maps every angle to CuntenCaowei, and
            /// OnDragEnd reads it with the matched angle.
            /// </summary>
            public Dictionary<float, Vector3> embledPos = new Dictionary<float, Vector3>();
        }
        private NonPersistenLogicMember mNonPersistenLogicMember;
        private PersistenLogicMember mPersistenLogicMember;
        /// <summary>
        /// Lives from Init to UnInit and routes the two registered events to OnEvent.
        /// </summary>
        private EventReceiver mEventReceiver;
        #endregion
        #region Init Destroy
        /// <summary>
        /// Open and Close call the non-persistent pair, Init and UnInit the persistent pair; all
        /// four bodies are empty.
        /// </summary>
        private void RegistNonPersistenEvent()
        {
        }
        private void UnRegistNonPersistenEvent()
        {
        }
        private void RegistPersistenEvent()
        {
        }

        private void UnRegistPersistenEvent()
        {
        }

        /// <summary>
        /// Must run before Open, since Open only checks mState and UnInit uses the receiver made
        /// here.
        /// </summary>
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(new LogicEventHandler(OnEvent));
            mEventReceiver.RegisterEvent(EEventName.EN_KengWei_AttriUpdate_FYUnlock);
            mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_LEVELUP);
            RegistPersistenEvent();
            mState = UIModulesState.init;
        }
        /// <summary>
        /// Unregisters the same two events Init registered; the receiver is then null, so Init has
        /// to run again before another UnInit.
        /// </summary>
        public override void UnInit()
        {
            UnRegistPersistenEvent();
            mEventReceiver.UnregisterEvent(EEventName.EN_KengWei_AttriUpdate_FYUnlock);
            mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_LEVELUP);
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }
        /// <summary>
        /// Does nothing unless open. The 2D UI is hidden before it is destroyed, and the
        /// back-button handler on TopUI is removed so it no longer calls CloseClick.
        /// </summary>
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                UnRegistNonPersistenEvent();
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;
                mUI2DBase.Hide();
                UIManager.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;
                NewUIModulesManager.GetSingleton().GetUIModules<TopUI>().UnRegisterBackEvent();
                ClosePost("");
            }
        }
        /// <summary>
        /// Returns false for every event, so the two registered events have no effect here.
        /// </summary>
        bool OnEvent(Event evt)
        {
            return false;
        }
        #endregion
        #region Methods
        /// <summary>
        /// Static, so one value is shared by all instances; while true, FazhenRot ignores circle
        /// drags.
        /// </summary>
        public static bool KillFaZhenRot = false;
        private string mUIName = "JinjieUI";
        private string mFazhen = "Container";
        private string mQuna = "quan";
        private string mFazhenQuan = "Container/Fazhen/Quan";
        Dictionary<GameObject, PintuAttri> PosDic = new Dictionary<GameObject, PintuAttri>();
        /// <summary>
        /// Fragment paths; index i is fragment i+1 everywhere in this class, and SpIsCure, PosDic,
        /// TargetPosList and SuiPianWorldV3 use the same order.
        /// </summary>
        string[] suipian = new string[] { "Container/Fazhen/Quan/suipian1", "Container/Fazhen/Quan/suipian2",
             "Container/Fazhen/Quan/suipian3", "Container/Fazhen/Quan/suipian4",
              "Container/Fazhen/Quan/suipian5", "Container/Fazhen/Quan/suipian6" };
        string[] targetSp = new string[] { "quan/suipian1", "quan/suipian2", "quan/suipian3", "quan/suipian4", "quan/suipian5", "quan/suipian6" };
        /// <summary>
        /// Sprite name picked by the type number, the first part of a fragment's Name string; types
        /// 0 and 1 both give PT_01.
        /// </summary>
        string[] suipianName = new string[] { "PT_01", "PT_01", "PT_02", "PT_03", "PT_04", "PT_05" };
        /// <summary>
        /// Width by the same type number, paired with sizeHight; type 2 gives 70 by 26, and type 0
        /// gives 0 by 0.
        /// </summary>
        int[] sizeWeight = new int[] { 0,68,70,48,32,34 };
        int[] sizeHight = new int[] { 0, 68, 26, 48, 32, 34 };
        Vector3[] centre = new Vector3[] { new Vector3(-26, 31.9f, 0), new Vector3(23.5f, 31.9f, 0),
            new Vector3(-26, -16.7f, 0), new Vector3(23.5f, -16.7f, 0) };
        /// <summary>
        /// Six slot positions in Quna local space, refilled from the config on each Open.
        /// </summary>
        List<Vector3> TargetPosList = new List<Vector3>();
        /// <summary>
        /// World position of each fragment as Open found it, taken before already-put fragments are
        /// moved, so entry i is fragment i's start point.
        /// </summary>
        List<Vector3> SuiPianWorldV3 = new List<Vector3>();
        /// <summary>
        /// True once a fragment sits in its slot; OnRotFinsh skips such fragments when giving
        /// hints.
        /// </summary>
        Dictionary<GameObject, bool> SpIsCure = new Dictionary<GameObject, bool>();
        /// <summary>
        /// Slot filled flags keyed by Vector3 value, so two fragments whose config gives equal slot
        /// coordinates share one flag.
        /// </summary>
        Dictionary<Vector3, bool> IsEmbedDic = new Dictionary<Vector3, bool>();
        /// <summary>
        /// One delegate list that Open hands to all six fragment position tweens, so any fragment's
        /// drop tween ends in OnFinsh.
        /// </summary>
        List<EventDelegate> finsh = new List<EventDelegate>();
        /// <summary>
        /// Returns early if already open; otherwise builds the UI, reads the config and wires every
        /// handler before OpenPost.
        /// </summary>
        public void Open()
        {
            if (mState == UIModulesState.open)
            {
                return;
            }
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mUI2DBase = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
            mUI2DBase.Show("");
            mState = UIModulesState.open;
            RegistNonPersistenEvent();
            NewUIModulesManager.GetSingleton().GetUIModules<TopUI>().RegisterBackEvent(CloseClick, StrTable.getStr(100637, "Code.txt"));
            mNonPersistenLogicMember.Fazhen = CommonUtils.GetGameObject(mUI2DBase, mFazhen);
            mNonPersistenLogicMember.Quna = CommonUtils.GetGameObject(mUI2DBase, mQuna).transform;
            mNonPersistenLogicMember.FazhenQuan = CommonUtils.GetGameObject(mUI2DBase, mFazhenQuan).transform;
            // The collider lets NGUI deliver drag events to the circle; it is enlarged below to
            // 2000 by 2000 so drags far outside the drawn circle still turn it.
            NGUITools.AddWidgetCollider(mNonPersistenLogicMember.Fazhen);
            UIEventListener.Get(mNonPersistenLogicMember.Fazhen).onDrag = FazhenRot;
            UIEventListener.Get(mNonPersistenLogicMember.Fazhen).onDragEnd = OnFazhenDragEnd;
            UIEventListener.Get(mNonPersistenLogicMember.Fazhen).onDragStart = OnFazhenDragStart;
            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mFazhen).GetComponent<BoxCollider>().size = new Vector3(2000, 2000);
            // OnRotFinsh runs each time the snap tween started by OnFazhenDragEnd ends.
            UIEventListener.Get(mNonPersistenLogicMember.Fazhen).GetComponent<TweenRotation>().onFinished.Add(new EventDelegate(OnRotFinsh));

            // Config row chosen by the main player's level, cast to int.
            Puzzle puzzle = PuzzleMgr.GetSingleton().GetPuzzleInfo((int) PlayState.mainPlayer.Attribute.mLevel);
            List<int> name = new List<int>();
            List<int> pos = new List<int>();
            TargetPosList.Clear();
            TargetPosList.Add(new Vector3(puzzle.Sp1TagX, puzzle.Sp1TagY,0));
            TargetPosList.Add(new Vector3(puzzle.Sp2TagX, puzzle.Sp2TagY,0));
            TargetPosList.Add(new Vector3(puzzle.Sp3TagX, puzzle.Sp3TagY,0));
            TargetPosList.Add(new Vector3(puzzle.Sp4TagX, puzzle.Sp4TagY,0));
            TargetPosList.Add(new Vector3(puzzle.Sp5TagX, puzzle.Sp5TagY,0));
            TargetPosList.Add(new Vector3(puzzle.Sp6TagX, puzzle.Sp6TagY, 0));
            pos.Clear();
            // First accepted circle angle of fragments one to five, for example "60_180" gives 60;
            // it is added to the start rotation of already-put fragments one to four.
            pos.Add(int.Parse(puzzle.Sp1Pos.Split('_')[0]));
            pos.Add(int.Parse(puzzle.Sp2Pos.Split('_')[0]));
            pos.Add(int.Parse(puzzle.Sp3Pos.Split('_')[0]));
            pos.Add(int.Parse(puzzle.Sp4Pos.Split('_')[0]));
            pos.Add(int.Parse(puzzle.Sp5Pos.Split('_')[0]));
            SuiPianWorldV3.Clear();
            // A new dictionary, so entries keyed by GameObjects from an earlier Open are dropped
            // rather than carried over.
            SpIsCure = new Dictionary<GameObject, bool>();
            for (int i = 0; i < 6; i++)
            {
                SpIsCure[mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, suipian[i]).gameObject] = false;
            }
            name.Clear();
            for (int i = 0; i < suipian.Length; i++)
            {
                // Each fragment gets a 120 by 120 collider and the press and drag handlers.
                NGUITools.AddWidgetCollider(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, suipian[i]).gameObject);
                UIEventListener.Get(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, suipian[i]).gameObject).onDrag = SuipianMove;
                UIEventListener.Get(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, suipian[i]).gameObject).onDragEnd = OnDragEnd;
                UIEventListener.Get(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, suipian[i]).gameObject).onDragStart = OnDragStart;
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, suipian[i]).GetComponent<BoxCollider>().size = new Vector3(120, 120);
                UIEventListener.Get(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, suipian[i]).gameObject).onPress=OnPress;
            }
            // All slots are cleared first, then the Is*Put checks below mark the ones already
            // filled.
            for (int i = 0; i < TargetPosList.Count; i++)
            {
                IsEmbedDic[TargetPosList[i]] = false;
            }
             
            Transform Suipian1 = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, suipian[0]);
            // Name strings are "type_angle": the type picks sprite, width and height, and the
            // angle is the start z rotation. For example "3_90" gives PT_03, 48 by 48, turned 90
            // degrees.
            Suipian1.GetComponent<UISprite>().spriteName = suipianName[int.Parse(puzzle.Sp1Name.Split('_')[0])];
            Suipian1.GetComponent<UISprite>().width = sizeWeight[int.Parse(puzzle.Sp1Name.Split('_')[0])];
            Suipian1.GetComponent<UISprite>().height = sizeHight[int.Parse(puzzle.Sp1Name.Split('_')[0])];

            Suipian1.localRotation = Quaternion.Euler(new Vector3(0, 0, int.Parse(puzzle.Sp1Name.Split('_')[1])));
            // Read before the Is1Put branch can move the fragment, so the start point is kept.
            SuiPianWorldV3.Add(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, suipian[0]).position);
            name.Add(int.Parse(puzzle.Sp1Name.Split('_')[1]));
            // An already-put fragment is moved into its slot under Quna with rotation name angle
            // plus first circle angle (90 and 60 give 150), marked placed, and its collider
            // disabled so it can't be dragged.
            if (puzzle.Is1Put == 1)
            {
                Suipian1.parent = mNonPersistenLogicMember.Quna;
                Suipian1.localPosition = TargetPosList[0];
                Suipian1.localRotation = Quaternion.Euler(new Vector3(0, 0, name[0]) + new Vector3(0, 0, pos[0]));
                SpIsCure[mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, suipian[0]).gameObject] = true;
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, suipian[0]).GetComponent<BoxCollider>().enabled = false;
                IsEmbedDic[TargetPosList[0]] = true;
            }
            Transform Suipian2 = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, suipian[1]);
            Suipian2.GetComponent<UISprite>().spriteName = suipianName[int.Parse(puzzle.Sp2Name.Split('_')[0])];
            Suipian2.GetComponent<UISprite>().width = sizeWeight[int.Parse(puzzle.Sp2Name.Split('_')[0])];
            Suipian2.GetComponent<UISprite>().height = sizeHight[int.Parse(puzzle.Sp2Name.Split('_')[0])];
            Suipian2.localRotation = Quaternion.Euler(new Vector3(0, 0, int.Parse(puzzle.Sp2Name.Split('_')[1])));
            SuiPianWorldV3.Add(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, suipian[1]).position);
            name.Add(int.Parse(puzzle.Sp2Name.Split('_')[1]));
            if (puzzle.Is2Put == 1)
            {
                Suipian2.parent = mNonPersistenLogicMember.Quna;
                Suipian2.localPosition = TargetPosList[1];
                Suipian2.localRotation = Quaternion.Euler(new Vector3(0, 0, name[1]) + new Vector3(0, 0, pos[1]));
                SpIsCure[mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, suipian[1]).gameObject] = true;
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, suipian[1]).GetComponent<BoxCollider>().enabled = false;
                IsEmbedDic[TargetPosList[1]] = true;
            }
            Transform Suipian3 = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, suipian[2]);
            Suipian3.GetComponent<UISprite>().spriteName = suipianName[int.Parse(puzzle.Sp3Name.Split('_')[0])];
            Suipian3.GetComponent<UISprite>().width = sizeWeight[int.Parse(puzzle.Sp3Name.Split('_')[0])];
            Suipian3.GetComponent<UISprite>().height = sizeHight[int.Parse(puzzle.Sp3Name.Split('_')[0])];
            Suipian3.localRotation = Quaternion.Euler(new Vector3(0, 0, int.Parse(puzzle.Sp3Name.Split('_')[1])));
            SuiPianWorldV3.Add(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, suipian[2]).position);
            name.Add(int.Parse(puzzle.Sp3Name.Split('_')[1]));
            if (puzzle.Is3Put == 1)
            {
                Suipian3.parent = mNonPersistenLogicMember.Quna;
                Suipian3.localPosition = TargetPosList[2];
                Suipian3.localRotation = Quaternion.Euler(new Vector3(0, 0, name[2]) + new Vector3(0, 0, pos[2]));
                SpIsCure[mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, suipian[2]).gameObject] = true;
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, suipian[2]).GetComponent<BoxCollider>().enabled = false;
                IsEmbedDic[TargetPosList[2]] = true;
            }
            Transform Suipian4 = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, suipian[3]);
            Suipian4.GetComponent<UISprite>().spriteName = suipianName[int.Parse(puzzle.Sp4Name.Split('_')[0])];
            Suipian4.GetComponent<UISprite>().width = sizeWeight[int.Parse(puzzle.Sp4Name.Split('_')[0])];
            Suipian4.GetComponent<UISprite>().height = sizeHight[int.Parse(puzzle.Sp4Name.Split('_')[0])];
            Suipian4.localRotation = Quaternion.Euler(new Vector3(0, 0, int.Parse(puzzle.Sp4Name.Split('_')[1])));
            SuiPianWorldV3.Add(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, suipian[3]).position);
            name.Add(int.Parse(puzzle.Sp4Name.Split('_')[1]));
            if (puzzle.Is4Put == 1)
            {
                Suipian4.parent = mNonPersistenLogicMember.Quna;
                Suipian4.localPosition = TargetPosList[3];
                Suipian4.localRotation = Quaternion.Euler(new Vector3(0, 0, name[3]) + new Vector3(0, 0, pos[3]));
                SpIsCure[mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, suipian[3]).gameObject] = true;
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, suipian[3]).GetComponent<BoxCollider>().enabled = false;
                IsEmbedDic[TargetPosList[3]] = true;
            }
            Transform Suipian5 = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, suipian[4]);
            Suipian5.GetComponent<UISprite>().spriteName = suipianName[int.Parse(puzzle.Sp5Name.Split('_')[0])];
            Suipian5.GetComponent<UISprite>().width = sizeWeight[int.Parse(puzzle.Sp5Name.Split('_')[0])];
            Suipian5.GetComponent<UISprite>().height = sizeHight[int.Parse(puzzle.Sp5Name.Split('_')[0])];
            // The fifth fragment is flipped 180 degrees about Y; when already put, its rotation is
            // set to that flip alone.
            Suipian5.localRotation = Quaternion.Euler(new Vector3(0, 180f, int.Parse(puzzle.Sp5Name.Split('_')[1])));
            SuiPianWorldV3.Add(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, suipian[4]).position);
            name.Add(int.Parse(puzzle.Sp5Name.Split('_')[1]));
            if (puzzle.Is5Put == 1)
            {
                Suipian5.parent = mNonPersistenLogicMember.Quna;
                Suipian5.localPosition = TargetPosList[4];
                Suipian5.localRotation = Quaternion.Euler(new Vector3(0,180f,0));
                SpIsCure[mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, suipian[4]).gameObject] = true;
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, suipian[4]).GetComponent<BoxCollider>().enabled = false;
                IsEmbedDic[TargetPosList[4]] = true;
            }
            Transform Suipian6 = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, suipian[5]);
            Suipian6.GetComponent<UISprite>().spriteName = suipianName[int.Parse(puzzle.Sp6Name.Split('_')[0])];
            Suipian6.GetComponent<UISprite>().width = sizeWeight[int.Parse(puzzle.Sp6Name.Split('_')[0])];
            Suipian6.GetComponent<UISprite>().height = sizeHight[int.Parse(puzzle.Sp6Name.Split('_')[0])];
            // The sixth fragment has no Is*Put branch, so Open always leaves it unplaced.
            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, suipian[5]).localRotation = Quaternion.Euler(new Vector3(0, 0, int.Parse(puzzle.Sp6Name.Split('_')[1])));
            SuiPianWorldV3.Add(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, suipian[5]).position);
            name.Add(int.Parse(puzzle.Sp5Name.Split('_')[1]));
            // Each fragment's full Pos string becomes its accepted angles; "0_180" gives FazhenPos
            // {0, 180} and embledPos {0: slot, 180: slot}. int.Parse throws on any part that is
            // not a whole number.
            PintuAttri SuipianV1 = new PintuAttri();
            SuipianV1.FazhenPos = new float[puzzle.Sp1Pos.Split('_').Length];
            SuipianV1.CuntenCaowei = new Vector3(puzzle.Sp1TagX, puzzle.Sp1TagY, 0);
            for (int i = 0; i < puzzle.Sp1Pos.Split('_').Length; i++)
            {
                SuipianV1.FazhenPos[i] = int.Parse(puzzle.Sp1Pos.Split('_')[i]);
                SuipianV1.embledPos[SuipianV1.FazhenPos[i]] = SuipianV1.CuntenCaowei;
            }
            PosDic[mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, suipian[0]).gameObject] = SuipianV1;
            PintuAttri SuipianV2 = new PintuAttri();
            SuipianV2.FazhenPos = new float[puzzle.Sp2Pos.Split('_').Length];
            SuipianV2.CuntenCaowei = new Vector3(puzzle.Sp2TagX, puzzle.Sp2TagY, 0);
            for (int i = 0; i < puzzle.Sp2Pos.Split('_').Length; i++)
            {
                SuipianV2.FazhenPos[i] = int.Parse(puzzle.Sp2Pos.Split('_')[i]);
                SuipianV2.embledPos[SuipianV2.FazhenPos[i]] = SuipianV2.CuntenCaowei;
            }
            PosDic[mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, suipian[1]).gameObject] = SuipianV2;

            PintuAttri SuipianV3 = new PintuAttri();
            SuipianV3.FazhenPos = new float[puzzle.Sp3Pos.Split('_').Length];
            SuipianV3.CuntenCaowei = new Vector3(puzzle.Sp3TagX, puzzle.Sp3TagY, 0);
            for (int i = 0; i < puzzle.Sp3Pos.Split('_').Length; i++)
            {
                SuipianV3.FazhenPos[i] = int.Parse(puzzle.Sp3Pos.Split('_')[i]);
                SuipianV3.embledPos[SuipianV3.FazhenPos[i]] = SuipianV3.CuntenCaowei;
            }
            PosDic[mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, suipian[2]).gameObject] = SuipianV3;
            PintuAttri SuipianV4 = new PintuAttri();
            SuipianV4.FazhenPos = new float[puzzle.Sp4Pos.Split('_').Length];
            SuipianV4.CuntenCaowei = new Vector3(puzzle.Sp4TagX, puzzle.Sp4TagY, 0);
            for (int i = 0; i < puzzle.Sp4Pos.Split('_').Length; i++)
            {
                SuipianV4.FazhenPos[i] = int.Parse(puzzle.Sp4Pos.Split('_')[i]);
                SuipianV4.embledPos[SuipianV4.FazhenPos[i]] = SuipianV4.CuntenCaowei;
            }
            PosDic[mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, suipian[3]).gameObject] = SuipianV4;
            PintuAttri SuipianV5 = new PintuAttri();
            SuipianV5.FazhenPos = new float[puzzle.Sp5Pos.Split('_').Length];
            SuipianV5.CuntenCaowei = new Vector3(puzzle.Sp5TagX, puzzle.Sp5TagY, 0);
            for (int i = 0; i < puzzle.Sp5Pos.Split('_').Length; i++)
            {
                SuipianV5.FazhenPos[i] = int.Parse(puzzle.Sp5Pos.Split('_')[i]);
                SuipianV5.embledPos[SuipianV5.FazhenPos[i]] = SuipianV5.CuntenCaowei;
            }
            PosDic[mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, suipian[4]).gameObject] = SuipianV5;
            PintuAttri SuipianV6 = new PintuAttri();
            SuipianV6.FazhenPos = new float[puzzle.Sp6Pos.Split('_').Length];
            SuipianV6.CuntenCaowei = new Vector3(puzzle.Sp6TagX, puzzle.Sp6TagY, 0);
            for (int i = 0; i < puzzle.Sp6Pos.Split('_').Length; i++)
            {
                SuipianV6.FazhenPos[i] = int.Parse(puzzle.Sp6Pos.Split('_')[i]);
                SuipianV6.embledPos[SuipianV6.FazhenPos[i]] = SuipianV6.CuntenCaowei;
            }
            PosDic[mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, suipian[5]).gameObject] = SuipianV6;
            // The list is cleared and refilled rather than replaced, since all six tweens hold
            // this same list.
            finsh.Clear();
            finsh.Add(new EventDelegate(OnFinsh));
            for (int i = 0; i < suipian.Length; i++)
            {
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, suipian[i]).GetComponent<TweenPosition>().onFinished = finsh;
            }
            OpenPost();
        }
       
	   //  订阅  脚本要让 fazhen物体 加一个BoxCollider组件
        void FazhenRot(GameObject fazhenObj,Vector2 delta)  //拖动旋转的法阵
        {
            if (KillFaZhenRot)
            {
                return;
            }
            // Circle centre converted from world to viewport and then to screen pixels, to compare
            // with Input.mousePosition.
            Vector3 ObjCentrePos = UIManager.GetSingleton()._2DCamera.WorldToViewportPoint(fazhenObj.transform.position);
            Vector2 objcentre; objcentre.x = ObjCentrePos.x * Screen.width; objcentre.y = ObjCentrePos.y * Screen.height;
            Vector2 posindex = new Vector2(Input.mousePosition.x,Input.mousePosition.y) - objcentre;
            posindex.Normalize();
            // The turn in degrees is the 2D cross product of the unit direction from centre to
            // pointer and the drag delta, times 0.1. With the pointer right of the centre,
            // direction (1, 0), and a drag of (0, 10), the circle turns 1 degree about the forward
            // axis.
            mNonPersistenLogicMember.Fazhen.transform.Rotate(Vector3.forward, (-posindex.y*delta.x+posindex.x*delta.y)*0.1f);
        }

        /// <summary>
        /// Keeps the dragged fragment under the pointer, set 0.3 world units above it, and forces
        /// it active.
        /// </summary>
        void SuipianMove(GameObject fragment, Vector2 delta)
        {
            fragment.SetActive(true);
            Vector3 viewportPos = Vector3.zero;
            viewportPos.x = Input.mousePosition.x / Screen.width;
            viewportPos.y = Input.mousePosition.y / Screen.height;
            fragment.transform.position = UIManager.GetSingleton()._2DCamera.ViewportToWorldPoint(viewportPos)+new Vector3(0,0.3f,0);
           
        }


        /// <summary>
        /// Circle z angle at the start of a drag and after the snap; OnRotFinsh compares them to
        /// tell whether the circle moved.
        /// </summary>
        float Start;
        float Stop;
        void OnFazhenDragStart(GameObject fazhenObj)
        {
            Start = fazhenObj.transform.eulerAngles.z;
        }
        /// <summary>
        /// Snaps the circle with its TweenRotation from the current angle to the nearest multiple
        /// of 60. Above 330 the target is 360, for example 340 gives id 5, offset 40 and target
        /// 360. The offset is truncated, so 30.9 still rounds down. ResetToBeginning is needed
        /// before PlayForward so the tween replays from the new from value.
        /// </summary>
        void OnFazhenDragEnd(GameObject fazhenObj)  // 重置 法阵旋转
        {
            float angle = fazhenObj.transform.eulerAngles.z;
            // eulerAngles.z is in [0, 360), so id is the 60-degree sector and offset the angle
            // inside it. For example 95 gives id 1 and offset 35, so the circle snaps to 120. An
            // offset of exactly 30 rounds down, so 90 snaps to 60.
            int id=(int)angle/60;
            int offset = (int)angle % 60;
            TweenRotation tweenRotation = fazhenObj.GetComponent<TweenRotation>();
            tweenRotation.from = new Vector3(0, 0, fazhenObj.transform.eulerAngles.z);
            if (offset > 30)
            {
                tweenRotation.to = new Vector3(0, 0, (id + 1) * 60);
                tweenRotation.ResetToBeginning();
                tweenRotation.PlayForward();
            }
            else
            {
                tweenRotation.to = new Vector3(0, 0, (id) * 60);
                tweenRotation.ResetToBeginning();
                tweenRotation.PlayForward();
            }
        }

        /// <summary>
        /// Runs after the snap. It posts EN_PINTUY_END when the circle ended at least 0.1 degrees
        /// from where the drag started, then looks for an unplaced fragment that fits the current
        /// angle and posts EN_PINTUY_YINDAO naming it.
        /// </summary>
        void OnRotFinsh()
        {
            Stop = mNonPersistenLogicMember.Fazhen.transform.eulerAngles.z;
            int fragmentNo = 0;
            // Each entry of this list is a '_'-separated list of angles, in the same order as the
            // fragments.
            List<string> PosList = PuzzleMgr.GetSingleton().GetRotPos();
            if (Math.Abs(Stop- Start)>=0.1f)
            {
                Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_PINTUY_END));
            }
            // Rows are scanned in order, so when several unplaced fragments fit the angle the
            // lowest-numbered one is named.
            for (int i = 0; i < PosList.Count; i++)
            {
                if (fragmentNo != 0)
                {
                    break;
                }
                for (int p = 0; p < PosList[i].Split('_').Length; p++)
                {
                    if (int.Parse(PosList[i].Split('_')[p]) == (int)mNonPersistenLogicMember.Fazhen.transform.eulerAngles.z)
                    {
                        // Row i of the rotation config maps to fragment i. The value fragmentNo is that
                        // index plus one, so 0 means no fragment has been found yet.
                        fragmentNo = (i + 1);
                        
                        // A fragment that already sits in its slot is skipped. Clearing fragmentNo makes
                        // the outer loop go on to the next config row, because a row for a
                        // fragment already placed gives no hint.
                        if (SpIsCure.ContainsKey(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, suipian[fragmentNo - 1]).gameObject) && SpIsCure[mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, suipian[fragmentNo - 1]).gameObject])
                        {
                            
                            fragmentNo = 0;
                            continue;
                        }
                        else
                        {
                            break;
                        }
                    }
                    
                }
            }
            // No unplaced fragment fits the current angle, so no hint is posted.
            if (fragmentNo == 0)
            {
                return;
            }
            
            if(SpIsCure.ContainsKey(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, suipian[fragmentNo - 1]).gameObject) && SpIsCure[mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, suipian[fragmentNo - 1]).gameObject])
            {
                return;
            }

            // Maps the fragment to the index of the first recorded start point within 0.1 squared
            // distance of where it now is; a fragment still at its own start maps to itself, and
            // one matching no start point keeps its number.
            for (int i = 0; i < SuiPianWorldV3.Count; i++)
            {
                if (Vector3.SqrMagnitude(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, suipian[fragmentNo - 1]).position - SuiPianWorldV3[i]) < 0.1f)
                {
                    fragmentNo = i + 1;
                     
                    break;
                }
            }
            Event e = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_PINTUY_YINDAO);
            e.AddParam("SuiPian", fragmentNo);
            Singleton<EventManager>.GetSingleton().PostEvent(e);
        }

        /// <summary>
        /// Decides whether a released fragment fits in its slot. It must have drop data, the
        /// circle's integer angle must be one of its accepted angles, and its slot must be empty.
        /// </summary>
        void OnDragEnd(GameObject fragment)
        {
            // Clears any scale left from the drag before the result is chosen.
            fragment.transform.localScale = new Vector3(1, 1,1);
            bool canDrop = false;
            float angle=0;
            if (PosDic.ContainsKey(fragment))
            {
                for (int posIndex = 0; posIndex < PosDic[fragment].FazhenPos.Length; posIndex++)
                {
                    if ((int)mNonPersistenLogicMember.Fazhen.transform.eulerAngles.z == PosDic[fragment].FazhenPos[posIndex] && !IsEmbedDic[PosDic[fragment].CuntenCaowei])
                    {
                        canDrop = true;
                        angle = (int)mNonPersistenLogicMember.Fazhen.transform.eulerAngles.z;
                        break;
                    }
                }
            }
             
            if (canDrop)  // 判断是否放到了有效位置,是否有效
            {
                // The fragment is in Quna space after OnDragStart, and must lie strictly within 30
                // units of the slot on both axes, a 60 by 60 open box. For a slot at (100, 50), x
                // must be in (70, 130) and y in (20, 80).
                if ((fragment.transform.localPosition.x > PosDic[fragment].embledPos[angle].x + (-30)) && (fragment.transform.localPosition.x < PosDic[fragment].embledPos[angle].x + (30)) && (fragment.transform.localPosition.y > PosDic[fragment].embledPos[angle].y + (-30)) && (fragment.transform.localPosition.y < PosDic[fragment].embledPos[angle].y + (30)))  // 判断是否拖放到有效位置范围内
                {
                    // On success the fragment tweens into the slot; its collider is destroyed at
                    // once so it takes no further press or drag, and when the tween ends OnFinsh
                    // runs.
                    fragment.transform.parent = mNonPersistenLogicMember.Quna;
                    fragment.GetComponent<TweenPosition>().from = fragment.transform.localPosition;
                    fragment.GetComponent<TweenPosition>().to = PosDic[fragment].embledPos[angle];
                    fragment.GetComponent<TweenPosition>().ResetToBeginning();
                    fragment.GetComponent<TweenPosition>().PlayForward();
                    UnityEngine.Object.DestroyImmediate(fragment.GetComponent<BoxCollider>());
                    IsEmbedDic[PosDic[fragment].embledPos[angle]] = true;
                    SpIsCure[fragment] = true;
                    
                    Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_JINJIEPINTU_TUO_SUCCESS));
                }
                else
                {
                    // Out of range: the fragment goes back to its old parent at the local position
                    // OnDragStart recorded.
                    fragment.transform.parent = mNonPersistenLogicMember.FazhenQuan;
                    fragment.transform.localPosition = startposition;
                }
            }
            else
            {
                // Wrong angle, slot taken or no drop data: the same return as above.
                fragment.transform.parent = mNonPersistenLogicMember.FazhenQuan;
                fragment.transform.localPosition = startposition;
            }
            
        }
        /// <summary>
        /// Visible copy shown during a press; OnDragStart hides it and release destroys it.
        /// </summary>
        GameObject CloneObj;
        /// <summary>
        /// Hidden copy at the pointer position, used only as the target of the clone's tween.
        /// </summary>
        GameObject PosObj;
        /// <summary>
        /// On press, makes a copy that slides in 0.2 seconds from the fragment to the pointer and
        /// fades the fragment to alpha 0.02, so the piece looks picked up. On release both copies
        /// are destroyed and alpha goes back to 1.
        /// </summary>
        void OnPress(GameObject fragment,bool state)
        {
            if (state)
            {
                Vector3 pos;
                Vector3 viewportPos = Vector3.zero;
                viewportPos.x = Input.mousePosition.x / Screen.width;
                viewportPos.y = Input.mousePosition.y / Screen.height;
                pos = UIManager.GetSingleton()._2DCamera.ViewportToWorldPoint(viewportPos) + new Vector3(0, 0.3f, 0);
                PosObj = GameObject.Instantiate(fragment, pos, fragment.transform.localRotation) as GameObject;
                PosObj.transform.parent = fragment.transform.parent;
                PosObj.transform.localScale = Vector3.one;
                PosObj.SetActive(false);
                CloneObj = GameObject.Instantiate(fragment) as GameObject;
                CloneObj.transform.parent = fragment.transform.parent;
                CloneObj.transform.localScale = Vector3.one;
                CloneObj.transform.localRotation = fragment.transform.localRotation;
                // The clone already carries the fragment's TweenPosition, so the one added here is
                // index 1 in GetComponents.
                CloneObj.AddComponent<TweenPosition>();
                CloneObj.GetComponents<TweenPosition>()[1].from = fragment.transform.localPosition;
                CloneObj.GetComponents<TweenPosition>()[1].to = PosObj.transform.localPosition;
                CloneObj.GetComponents<TweenPosition>()[1].ResetToBeginning();
                CloneObj.GetComponents<TweenPosition>()[1].PlayForward();
                CloneObj.GetComponents<TweenPosition>()[1].duration = 0.2f;
                fragment.GetComponent<UISprite>().alpha = 0.02f;
            }
            else
            {
                GameObject.Destroy(CloneObj);
                GameObject.Destroy(PosObj);
                fragment.GetComponent<UISprite>().alpha = 1;
            }

        }
        Vector3 startposition;
        /// <summary>
        /// NGUI reports the press before the drag starts, so CloneObj is already set here.
        /// </summary>
        void OnDragStart(GameObject fragment)
        {
            // Recorded in the old parent's local space before reparenting, since OnDragEnd
            // restores it under FazhenQuan.
            startposition = fragment.transform.localPosition;
            fragment.transform.parent = mNonPersistenLogicMember.Quna;
            fragment.GetComponent<UISprite>().alpha = 1;
            CloneObj.SetActive(false);
        }

        /// <summary>
        /// Called when any fragment's drop tween ends; once the slots of fragments one to five are
        /// all filled it sends the request with no body.
        /// </summary>
        void OnFinsh()
        {
            if (IsEmbedDic[TargetPosList[0]] && IsEmbedDic[TargetPosList[1]] && IsEmbedDic[TargetPosList[2]] && IsEmbedDic[TargetPosList[3]] && IsEmbedDic[TargetPosList[4]])
            {
                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgKengWeiJinJie, null, ENetSession.ENS_C2S);
            }
        }
        /// <summary>
        /// Back-button handler; closes this screen and the JieyinUI module too.
        /// </summary>
        private void CloseClick(GameObject obj)
        {
            Close();
            NewUIModulesManager.GetSingleton().GetUIModules<JieyinUI>().Close();
        }
        /// <summary>
        /// Handles the reply to the request OnFinsh sends; it is ignored unless the screen is open,
        /// and only a nonzero ret has an effect, a short prompt.
        /// </summary>
        public void UpdateJin(MsgCommonRet info)
        {
            if (mState != UIModulesState.open)
            {
                return;
            }
            if (info == null)
            {
                Debug.LogError("RoleLevelUI info is null");
                return;
            }
            int ret = info.ret;
            if (ret != 0)
            {
                BoxMsg(StrTable.getStr(100353, "Code.txt"));
            }
        }
        /// <summary>
        /// Shows msg by posting the short-prompt event with it under the "MSG" parameter.
        /// </summary>
        private void BoxMsg(string msg)
        {
            Event e = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
            e.AddParam("MSG", msg);
            Singleton<EventManager>.GetSingleton().PostEvent(e);
        }
        #endregion
    }

}
