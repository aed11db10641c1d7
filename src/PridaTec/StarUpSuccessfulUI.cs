/*
 * Shows a result popup for one character: four attribute values and a star count are computed from
 * the main player's record and printed as before-and-after pairs, and up to two skill cards are
 * filled from active or passive skill configs and revealed by timed tween coroutines. Open builds
 * a fresh NonPersistenLogicMember, creates the 2D UI and calls RefreshShuXing, which fills every
 * label and starts the coroutines on the GameManager singleton. With two skill ids, PlayAnimation3
 * stops after the first card and waits for JiXu to start PlayAnimation4. Close stops the stored
 * coroutines and destroys the UI.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

namespace PridaTec
{

    /// <summary>
    /// Popup module driven through the BaseUI lifecycle: Init once, then Open and Close any number
    /// of times, then UnInit. mState gates Open and Close, so a second Open while open does
    /// nothing, and so does a Close while not open.
    /// </summary>
    internal class StarUpSuccessfulUI : BaseUI
    {
        /// <summary>
        /// Keyed by the character config uId. Each value is a four-slot flag array that
        /// RefreshShuXing sets to 1 when a card shows mSkillA[0] (slot 0), mSkillB[0] (slot 1), a
        /// passive-only id (slot 2) or mMingJiang[0] (slot 3). Because the dictionary is static,
        /// every instance shares it. Nothing in this class removes keys or resets flags, so the
        /// marks survive Close and later openings.
        /// </summary>
        public static Dictionary<uint, int[]> mLockSkilIndex = new Dictionary<uint, int[]>();
        /// <summary>
        /// Prefab name passed to Create2DUI. The other path strings are transform paths below that
        /// prefab's root.
        /// </summary>
        string mUIName = "StarUpSuccess";
        string mShuXingmianban = "ShuxingMianban";
        /// <summary>
        /// mKillEvent is the click target that only the two-skill flow wires to JiXu, and
        /// mJiXuLabel is the prompt faded in with it.
        /// </summary>
        string mKillEvent = "KillEvent";
        string mJiXuLabel = "Label";
        /// <summary>
        /// Each two-element path array is indexed by the skill's position in SkillId: 0 for the
        /// first card and 1 for the second. The code therefore supports at most two skill ids,
        /// because a third would index past the end of these arrays.
        /// </summary>
        string[] mSkillLock = new string[] { "SkillLock", "SkillLock1" };
        string[] mSkillIcon = new string[] { "SkillLock/Icon", "SkillLock1/Icon" };
        string[] mSkillName = new string[] { "SkillLock/Icon/Name", "SkillLock1/Icon/Name" };
        string[] mSkillJieshao = new string[] { "SkillLock/SkillJieShao", "SkillLock1/SkillJieShao" };
        string[] mSkillLableJieshao = new string[] { "SkillLock/Lablejieshao", "SkillLock1/Lablejieshao" };
        string[] mSkillJiantou = new string[] { "SkillLock/Jiantou", "SkillLock1/Jiantou" };
        string[] mSkillDengji = new string[] { "SkillLock/SkillDengji", "SkillLock1/SkillDengji" };
        string[] mSkillDengjiDangqian = new string[] { "SkillLock/SkillDengjiDangqian", "SkillLock1/SkillDengjiDangqian" };
        /// <summary>
        /// Each attribute row path holds a label that RefreshShuXing fills with the value before
        /// growth, and its ShuXing child holds the current value.
        /// </summary>
        string mManLi = "ShuxingMianban/ManLi";
        string mManLiShuxing = "ShuxingMianban/ManLi/ShuXing";
        string mLingWu = "ShuxingMianban/LingWu";
        string mLingWuShuxing = "ShuxingMianban/LingWu/ShuXing";
        string mJianRen = "ShuxingMianban/JianRen";
        string mJianRenShuxing = "ShuxingMianban/JianRen/ShuXing";
        string mMinRui = "ShuxingMianban/MinRui";
        string mMinRuiShuxing = "ShuxingMianban/MinRui/ShuXing";
        /// <summary>
        /// Wired to CloseThis, made transparent while skill cards animate, and faded back in at the
        /// end of the reveal sequence.
        /// </summary>
        string mCheckButton = "Button";
       
        /// <summary>
        /// Rebuilt on each Open and set to null on Close, so any method reading it is valid only
        /// while the popup is open.
        /// </summary>
        NonPersistenLogicMember mNonPersistenLogicMember;
        PersistenLogicMember mPersistenLogicMember;
        EventReceiver mEventReceiver; 

        /// <summary>
        /// Per-opening state. Its lists are parallel to SkillId: index i of skillprocfg and
        /// skillbeidong belongs to SkillId[i], holding null where that id has no config of that
        /// kind.
        /// </summary>
        class NonPersistenLogicMember
        {
            public List<SkillPropertyCfg> skillprocfg = new List<SkillPropertyCfg>();
            public List<SkillBeiDongPropertyCfg> skillbeidong = new List<SkillBeiDongPropertyCfg>();
            public List<uint> SkillId = new List<uint>();
            public WuJiangInfo wujInfo;
            /// <summary>
            /// Filled in Open from CallSuccessUI.GetATTAndMagc. Index 0 scales the attack
            /// coefficients and index 1 the magic coefficients when skill and buff descriptions are
            /// formatted.
            /// </summary>
            public float[] att = new float[2];
            /// <summary>
            /// Indexes 0 to 3 hold the four computed attributes in the row order ManLi, LingWu,
            /// JianRen, MinRui, and index 4 holds the star count.
            /// </summary>
            public float[] mShuXing = new float[5];
            /// <summary>
            /// Coroutine handles kept so that Destory can stop them through the GameManager
            /// singleton that started them.
            /// </summary>
            public Coroutine mRefresh;
            public Coroutine mRefresh2;
            /// <summary>
            /// Index of the skill currently being filled in RefreshShuXing's loop. PlayAnimation1
            /// tests it before its first yield, and StartCoroutine runs an iterator up to its first
            /// yield straight away. The test therefore sees the value at the moment of the call.
            /// </summary>
            public int JiNengCiShu;

            /// <summary>
            /// Called by Close before the object is dropped. Stopping the coroutines matters
            /// because they read mUI2DBase and mNonPersistenLogicMember, and Close sets both to
            /// null right after this call.
            /// </summary>
            public void Destory()
            {
                wujInfo = null;
                if (this.mRefresh != null)
                {
                    GameManager.GetSingleton().StopCoroutine(this.mRefresh);
                    this.mRefresh = null;
                }
                if (this.mRefresh2 != null)
                {
                    GameManager.GetSingleton().StopCoroutine(this.mRefresh2);
                    this.mRefresh2 = null;
                }
            }
        }

        /// <summary>
        /// Holder for state that lives from Init to UnInit. Init creates it, and it has no members.
        /// </summary>
        class PersistenLogicMember
        {

        }

        /// <summary>
        /// Open calls this last, and Close calls UnRegistNonPersistenEvent first. Init and UnInit
        /// pair the persistent versions in the same way. All four bodies are empty.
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
        /// Runs once before any Open. The receiver wraps OnEvent. Setting the state to init lets
        /// Open's guard pass, since that guard rejects only the open state.
        /// </summary>
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(OnEvent);
            RegistPersistenEvent();
            mState = UIModulesState.init;
        }

        /// <summary>
        /// Counterpart of Init. It neither hides nor destroys the 2D UI, so tearing down an open
        /// popup is left to Close.
        /// </summary>
        public override void UnInit()
        {
            UnRegistPersistenEvent();
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// Entry point. wujianginfo supplies only its WuJiangCfg, which provides the uId used to
        /// look up the player's own record and the config passed to GetATTAndMagc. The skillid list
        /// is stored by reference, so the coroutines see the caller's list object. The order
        /// matters: values are computed first, the UI is created and marked open, and only then
        /// does RefreshShuXing write into mUI2DBase.
        /// </summary>
        public void Open(WuJiangInfo wujianginfo, List<uint> skillid)
        {
            // A second Open while already open is ignored, which keeps the existing UI and
            // coroutines.
            if (this.mState == UIModulesState.open)
            {
                return;
            }

            // A fresh state object per opening means the lists, JiNengCiShu and the coroutine
            // handles start empty or zero.
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mNonPersistenLogicMember.wujInfo = PlayState.mainPlayer.GetWuJiangDataByID((int)wujianginfo.WuJiangCfg.uId);

            mNonPersistenLogicMember.SkillId = skillid;

            // Computed from the player's record. RefreshShuXing later shows each value as the
            // current value, next to that value minus the config growth.
            mNonPersistenLogicMember.mShuXing[0] = WuJiang.CalculateManLi(mNonPersistenLogicMember.wujInfo);
            mNonPersistenLogicMember.mShuXing[1] = WuJiang.CalculateLingWu(mNonPersistenLogicMember.wujInfo);
            mNonPersistenLogicMember.mShuXing[2] = WuJiang.CalculateJianRen(mNonPersistenLogicMember.wujInfo);
            mNonPersistenLogicMember.mShuXing[3] = WuJiang.CalculateMinRui(mNonPersistenLogicMember.wujInfo);
            mNonPersistenLogicMember.mShuXing[4] = mNonPersistenLogicMember.wujInfo.Stars;

            // Creates the popup at a fixed depth level. Every component lookup below resolves its
            // path against this instance.
            mUI2DBase = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1910);

            mUI2DBase.Show();
            // Marked open before the refresh, so a Close triggered at any point afterwards tears
            // the UI down.
            this.mState = UIModulesState.open;

            // Must be set before RefreshShuXing runs, because that method multiplies it into the
            // description text.
            mNonPersistenLogicMember.att = CallSuccessUI.GetATTAndMagc(wujianginfo.WuJiangCfg);
            UISoundManager.GetSingleton().PlayUISound("UISounds/UIS_036", UISoundManager.UISoundType._force, 0f);

            this.RefreshShuXing();
            this.RegistNonPersistenEvent();
        }

        /// <summary>
        /// Does all the drawing for one opening. It wires the close button, writes each attribute's
        /// old and new value, hides rows whose growth is zero and repacks the rest. It then fills
        /// one card per skill id from its active or passive config and starts PlayAnimation3. It
        /// needs both mUI2DBase and mNonPersistenLogicMember, so it works only after Open has set
        /// them.
        /// </summary>
        private void RefreshShuXing()
        {
            UIEventListener.Get(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mCheckButton).gameObject).onClick = this.CloseThis;
            // The row label shows the value before growth, computed as the current value minus the
            // config growth. The ShuXing child shows the current value inside NGUI's green colour
            // tag. Example: mShuXing[0] = 120 and fManLiGrow = 8 put the string-table text
            // followed by 112 on the row, with a green 120 beside it.
            CommonUtils.GetComponent<UILabel>(mUI2DBase, this.mManLi).text = StrTable.getStr(100995) + (mNonPersistenLogicMember.mShuXing[0] - mNonPersistenLogicMember.wujInfo.WuJiangCfg.fManLiGrow);
            CommonUtils.GetComponent<UILabel>(mUI2DBase, this.mManLiShuxing).text = "[00ff00]" +mNonPersistenLogicMember.mShuXing[0];
            CommonUtils.GetComponent<UILabel>(mUI2DBase, this.mLingWu).text = StrTable.getStr(100996) + (mNonPersistenLogicMember.mShuXing[1] - mNonPersistenLogicMember.wujInfo.WuJiangCfg.fLingWuGrow);
            CommonUtils.GetComponent<UILabel>(mUI2DBase, this.mLingWuShuxing).text = "[00ff00]" + mNonPersistenLogicMember.mShuXing[1];
            CommonUtils.GetComponent<UILabel>(mUI2DBase, this.mJianRen).text = StrTable.getStr(100997) + (mNonPersistenLogicMember.mShuXing[2] - mNonPersistenLogicMember.wujInfo.WuJiangCfg.fJianRenGrow);
            CommonUtils.GetComponent<UILabel>(mUI2DBase, this.mJianRenShuxing).text = "[00ff00]" + mNonPersistenLogicMember.mShuXing[2];
            CommonUtils.GetComponent<UILabel>(mUI2DBase, this.mMinRui).text = StrTable.getStr(100998) + (mNonPersistenLogicMember.mShuXing[3] - mNonPersistenLogicMember.wujInfo.WuJiangCfg.fMinRuiGrow);
            CommonUtils.GetComponent<UILabel>(mUI2DBase, this.mMinRuiShuxing).text = "[00ff00]" + mNonPersistenLogicMember.mShuXing[3];
            // Row paths and growth values are built in the same order, so index i in one list
            // belongs to index i in the other.
            List<string> mMyShuXingList = new List<string>();
            mMyShuXingList.Add(this.mManLi);
            mMyShuXingList.Add(this.mLingWu);
            mMyShuXingList.Add(this.mJianRen);
            mMyShuXingList.Add(this.mMinRui);
            List<string> mMyList = mMyShuXingList;
            List<float> mMyFloat = new List<float>();
            mMyFloat.Add(mNonPersistenLogicMember.wujInfo.WuJiangCfg.fManLiGrow);
            mMyFloat.Add(mNonPersistenLogicMember.wujInfo.WuJiangCfg.fLingWuGrow);
            mMyFloat.Add(mNonPersistenLogicMember.wujInfo.WuJiangCfg.fJianRenGrow);
            mMyFloat.Add(mNonPersistenLogicMember.wujInfo.WuJiangCfg.fMinRuiGrow);
            List<float> mMyFloatList = mMyFloat;
            // myleixing counts rows with zero growth. mMyShuNum counts the visible rows already
            // placed and picks the next free slot.
            int myleixing = 0;
            int mMyShuNum = 0;
            // Uses exact float equality, so only a growth of exactly zero hides a row.
            for (int mMyFloatIndex = 0; mMyFloatIndex < mMyFloatList.Count; mMyFloatIndex++)
            {
                if (mMyFloatList[mMyFloatIndex] == 0)
                {
                    myleixing++;
                }
            }
            // Three slots are used when one row is hidden, and two when two rows are hidden. With
            // no zero growth, or with three or four, neither branch runs: no row is moved or
            // hidden and the prefab layout stays as it is.
            List<Vector3> mMyVector = new List<Vector3>();
            mMyVector.Add(new Vector3(-280, 32, 0));
            mMyVector.Add(new Vector3(-280, -21, 0));
            mMyVector.Add(new Vector3(-280, -73, 0));
            List<Vector3> mMyVectoraaa = mMyVector;
            List<Vector3> mMyaavector = new List<Vector3>();
            mMyaavector.Add(new Vector3(-280, -6, 0));
            mMyaavector.Add(new Vector3(-280, -53, 0));
            List<Vector3> mMyaaVectorList = mMyaavector;
            // Example: growth values {5, 0, 3, 2} give myleixing = 1. Row 0 goes to y 32, row 1 is
            // hidden, row 2 goes to y -21 and row 3 to y -73, so the visible rows close the gap.
            if (myleixing == 1)
            {
                for (int i = 0; i < mMyFloatList.Count; i++)
                {
                    if (mMyFloatList[i] != 0)
                    {
                        // mMyShuNum advances only for visible rows, so slots fill in row order
                        // whichever row was hidden.
                        CommonUtils.GetComponent<Transform>(mUI2DBase, mMyList[i]).localPosition = mMyVectoraaa[mMyShuNum];
                        mMyShuNum++;
                    }
                    else
                    {
                        // Zero-growth rows are deactivated, not moved.
                        CommonUtils.GetComponent<Transform>(mUI2DBase, mMyList[i]).gameObject.SetActive(false);
                    }
                }
            }
            else if (myleixing == 2)
            {
                // With two zero rows, the two remaining rows take y -6 and y -53 in their original
                // order.
                for (int i = 0; i < mMyFloatList.Count; i++)
                {
                    if (mMyFloatList[i] != 0)
                    {
                        CommonUtils.GetComponent<Transform>(mUI2DBase, mMyList[i]).localPosition = mMyaaVectorList[mMyShuNum];
                        mMyShuNum++;
                    }
                    else
                    {
                        CommonUtils.GetComponent<Transform>(mUI2DBase, mMyList[i]).gameObject.SetActive(false);
                    }
                }
            }
            // JiNengCiShu is still 0 on a fresh state object. This run therefore waits 0.3 s and
            // then plays the arrow particles of all four attribute rows.
            this.mNonPersistenLogicMember.mRefresh = GameManager.GetSingleton().StartCoroutine(this.PlayAnimation1());
            // Ensures the character has a flag array before the loop writes into it. A missing key
            // gets a zeroed int[4]. An existing array is kept, so flags from earlier openings for
            // the same character stay set.
            if (mNonPersistenLogicMember.SkillId.Count > 0)
            {
                int[] tempArr = new int[4];
                if (!mLockSkilIndex.TryGetValue(mNonPersistenLogicMember.wujInfo.WuJiangCfg.uId, out tempArr))
                    mLockSkilIndex.Add(mNonPersistenLogicMember.wujInfo.WuJiangCfg.uId, new int[4]);
            }
            // One pass per skill id. i picks both the config list entries and the card paths, so
            // Count must not exceed two.
            for (int i = 0; i < mNonPersistenLogicMember.SkillId.Count; i++)
            {
                // Set before PlayAnimation1 is started further down in this pass.
                mNonPersistenLogicMember.JiNengCiShu = i;
                // 技能
                if (Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mNonPersistenLogicMember.SkillId[i]) != null)
                {
                    mNonPersistenLogicMember.skillprocfg.Add(Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mNonPersistenLogicMember.SkillId[i]));
                }
                else
                {
                    // Adding null instead of skipping keeps skillprocfg index-aligned with
                    // SkillId, which later code reads by i.
                    mNonPersistenLogicMember.skillprocfg.Add(null);
                }

                // 被动技能
                if (Singleton<SkillBeiDongPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mNonPersistenLogicMember.SkillId[i]) != null)
                {
                    mNonPersistenLogicMember.skillbeidong.Add(Singleton<SkillBeiDongPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mNonPersistenLogicMember.SkillId[i]));
                }
                else
                {
                    // The same alignment rule applies to the passive list.
                    mNonPersistenLogicMember.skillbeidong.Add(null);
                }

                // Ends up holding either description text used as a format string or a number read
                // as a buff template id. If no branch below matches, it stays empty.
                string szSkillJieU = "";
                // True only when the id has an active config at index i. Otherwise the id is treated
                // as passive, and skillbeidong[i] is then read at the same index.
                if (mNonPersistenLogicMember.skillprocfg[i] != null)
                {
                    // Matches the id against the config's slots in this order: mSkillA 0 to 2,
                    // mMingJiang 0 and 1, then mSkillB 0 to 2. The first match wins. Slot 0 ids
                    // hide the level labels and arrow and take their text from strSkillDesc1. Slot
                    // 1 and 2 ids show the level labels and arrow and take their text from
                    // upStarupDes. An id that matches no slot leaves this card's labels as they
                    // were.
                    if (mNonPersistenLogicMember.SkillId[i] == mNonPersistenLogicMember.wujInfo.WuJiangCfg.mSkillA[0])
                    {
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, this.mSkillLableJieshao[i]).text = StrTable.getStr(100999);
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, this.mSkillDengji[i]).gameObject.SetActive(false);
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, this.mSkillDengjiDangqian[i]).gameObject.SetActive(false);
                        CommonUtils.GetComponent<UISprite>(mUI2DBase, this.mSkillJiantou[i]).gameObject.SetActive(false);
                        // Takes the second entry when there are two or more, otherwise the first.
                        // The list needs at least one entry.
                        if (mNonPersistenLogicMember.skillprocfg[i].strSkillDesc1.Count < 2)
                        {
                            szSkillJieU = mNonPersistenLogicMember.skillprocfg[i].strSkillDesc1[0];
                        }
                        else
                        {
                            szSkillJieU = mNonPersistenLogicMember.skillprocfg[i].strSkillDesc1[1];
                        }

                        // Marks slot 0 of this character's flag array. The entry was created
                        // before the loop.
                        mLockSkilIndex[mNonPersistenLogicMember.wujInfo.WuJiangCfg.uId][0] = 1;
                    }
                    else if (mNonPersistenLogicMember.SkillId[i] == mNonPersistenLogicMember.wujInfo.WuJiangCfg.mSkillA[1])
                    {
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, this.mSkillLableJieshao[i]).text = StrTable.getStr(101000);
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, this.mSkillDengji[i]).gameObject.SetActive(true);
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, this.mSkillDengjiDangqian[i]).gameObject.SetActive(true);
                        CommonUtils.GetComponent<UISprite>(mUI2DBase, this.mSkillJiantou[i]).gameObject.SetActive(true);
                        // The slot 1 and slot 2 branches use different string-table ids for the
                        // two level labels. Slot 2 shows in mSkillDengji the id that slot 1 shows
                        // in mSkillDengjiDangqian.
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, this.mSkillDengjiDangqian[i]).text = StrTable.getStr(101001);
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, this.mSkillDengji[i]).text = StrTable.getStr(101002);

                        // Slot 1 takes the first upgrade description without checking the count,
                        // so upStarupDes needs at least one entry.
                        szSkillJieU = mNonPersistenLogicMember.skillprocfg[i].upStarupDes[0];
                    }
                    else if (mNonPersistenLogicMember.SkillId[i] == mNonPersistenLogicMember.wujInfo.WuJiangCfg.mSkillA[2])
                    {
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, this.mSkillLableJieshao[i]).text = StrTable.getStr(101000);
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, this.mSkillDengji[i]).gameObject.SetActive(true);
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, this.mSkillDengjiDangqian[i]).gameObject.SetActive(true);
                        CommonUtils.GetComponent<UISprite>(mUI2DBase, this.mSkillJiantou[i]).gameObject.SetActive(true);
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, this.mSkillDengjiDangqian[i]).text = StrTable.getStr(101003);
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, this.mSkillDengji[i]).text = StrTable.getStr(101001);

                        // Slot 2 prefers the second upgrade description and falls back to the
                        // first when there is only one.
                        if (mNonPersistenLogicMember.skillprocfg[i].upStarupDes.Count < 2)
                        {
                            szSkillJieU = mNonPersistenLogicMember.skillprocfg[i].upStarupDes[0];
                        }
                        else
                        {
                            szSkillJieU = mNonPersistenLogicMember.skillprocfg[i].upStarupDes[1];
                        }
                    }
                    else if (mNonPersistenLogicMember.SkillId[i] == mNonPersistenLogicMember.wujInfo.WuJiangCfg.mMingJiang[0])
                    {

                        // mMingJiang[0] sets flag slot 3 and otherwise uses the same layout as
                        // mSkillA[0].
                        mLockSkilIndex[mNonPersistenLogicMember.wujInfo.WuJiangCfg.uId][3] = 1;
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, this.mSkillLableJieshao[i]).text = StrTable.getStr(100999);
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, this.mSkillDengji[i]).gameObject.SetActive(false);
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, this.mSkillDengjiDangqian[i]).gameObject.SetActive(false);
                        CommonUtils.GetComponent<UISprite>(mUI2DBase, this.mSkillJiantou[i]).gameObject.SetActive(false);

                        if (mNonPersistenLogicMember.skillprocfg[i].strSkillDesc1.Count < 2)
                        {
                            szSkillJieU = mNonPersistenLogicMember.skillprocfg[i].strSkillDesc1[0];
                        }
                        else
                        {
                            szSkillJieU = mNonPersistenLogicMember.skillprocfg[i].strSkillDesc1[1];
                        }
                    }
                    else if (mNonPersistenLogicMember.SkillId[i] == mNonPersistenLogicMember.wujInfo.WuJiangCfg.mMingJiang[1])
                    {
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, this.mSkillLableJieshao[i]).text = StrTable.getStr(101000);
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, this.mSkillDengji[i]).gameObject.SetActive(true);
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, this.mSkillDengjiDangqian[i]).gameObject.SetActive(true);
                        CommonUtils.GetComponent<UISprite>(mUI2DBase, this.mSkillJiantou[i]).gameObject.SetActive(true);
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, this.mSkillDengjiDangqian[i]).text = StrTable.getStr(101001);
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, this.mSkillDengji[i]).text = StrTable.getStr(101002);
                        szSkillJieU = mNonPersistenLogicMember.skillprocfg[i].upStarupDes[0];
                    }
                    else if (mNonPersistenLogicMember.SkillId[i] == mNonPersistenLogicMember.wujInfo.WuJiangCfg.mSkillB[0])
                    {
                        // mSkillB[0] sets flag slot 1 and uses the same layout as mSkillA[0].
                        mLockSkilIndex[mNonPersistenLogicMember.wujInfo.WuJiangCfg.uId][1] = 1;
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, this.mSkillLableJieshao[i]).text = StrTable.getStr(100999);
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, this.mSkillDengji[i]).gameObject.SetActive(false);
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, this.mSkillDengjiDangqian[i]).gameObject.SetActive(false);
                        CommonUtils.GetComponent<UISprite>(mUI2DBase, this.mSkillJiantou[i]).gameObject.SetActive(false);
                        if (mNonPersistenLogicMember.skillprocfg[i].strSkillDesc1.Count < 2)
                        {
                            szSkillJieU = mNonPersistenLogicMember.skillprocfg[i].strSkillDesc1[0];
                        }
                        else
                        {
                            szSkillJieU = mNonPersistenLogicMember.skillprocfg[i].strSkillDesc1[1];
                        }
                    }
                    else if (mNonPersistenLogicMember.SkillId[i] == mNonPersistenLogicMember.wujInfo.WuJiangCfg.mSkillB[1])
                    {
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, this.mSkillLableJieshao[i]).text = StrTable.getStr(101000);
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, this.mSkillDengji[i]).gameObject.SetActive(true);
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, this.mSkillDengjiDangqian[i]).gameObject.SetActive(true);
                        CommonUtils.GetComponent<UISprite>(mUI2DBase, this.mSkillJiantou[i]).gameObject.SetActive(true);
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, this.mSkillDengjiDangqian[i]).text = StrTable.getStr(101001);
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, this.mSkillDengji[i]).text = StrTable.getStr(101002);

                        szSkillJieU = mNonPersistenLogicMember.skillprocfg[i].upStarupDes[0];
                    }
                    else if (mNonPersistenLogicMember.SkillId[i] == mNonPersistenLogicMember.wujInfo.WuJiangCfg.mSkillB[2])
                    {
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, this.mSkillLableJieshao[i]).text = StrTable.getStr(101000);
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, this.mSkillDengji[i]).gameObject.SetActive(true);
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, this.mSkillDengjiDangqian[i]).gameObject.SetActive(true);
                        CommonUtils.GetComponent<UISprite>(mUI2DBase, this.mSkillJiantou[i]).gameObject.SetActive(true);
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, this.mSkillDengjiDangqian[i]).text = StrTable.getStr(101003);
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, this.mSkillDengji[i]).text = StrTable.getStr(101001);

                        if (mNonPersistenLogicMember.skillprocfg[i].upStarupDes.Count < 2)
                        {
                            szSkillJieU = mNonPersistenLogicMember.skillprocfg[i].upStarupDes[0];
                        }
                        else
                        {
                            szSkillJieU = mNonPersistenLogicMember.skillprocfg[i].upStarupDes[1];
                        }
                        
                    }
                }
                else
                {
                    // Reached when the id has no active config. The id is treated as passive and
                    // sets flag slot 2. skillbeidong[i] must then be non-null, so an id with
                    // neither kind of config is not supported.
                    mLockSkilIndex[mNonPersistenLogicMember.wujInfo.WuJiangCfg.uId][2] = 1;
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, this.mSkillLableJieshao[i]).text = StrTable.getStr(100999);
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, this.mSkillDengji[i]).gameObject.SetActive(false);
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, this.mSkillDengjiDangqian[i]).gameObject.SetActive(false);
                    CommonUtils.GetComponent<UISprite>(mUI2DBase, this.mSkillJiantou[i]).gameObject.SetActive(false);

                    // Prefers the second passive description when there are two or more, otherwise
                    // the first.
                    szSkillJieU = mNonPersistenLogicMember.skillbeidong[i].mStrSkillDesc2.Count > 1 ? mNonPersistenLogicMember.skillbeidong[i].mStrSkillDesc2[1] : mNonPersistenLogicMember.skillbeidong[i].mStrSkillDesc2[0];
                }
                // Started again on each pass. JiNengCiShu equals i when this starts, so only the
                // pass with i = 0 plays the attribute particles again, and the pass with i = 1
                // just yields one frame.
                mNonPersistenLogicMember.mRefresh = GameManager.GetSingleton().StartCoroutine(PlayAnimation1());
                // A zero id means an empty card: the else branch hides it and snaps the attribute
                // panel to x 200.
                if (mNonPersistenLogicMember.SkillId[i] != 0)
                {
                    // Makes the close button transparent while the cards animate. A TweenAlpha in
                    // PlayAnimation3 or PlayAnimation4 later brings it back from 0 to 1.
                    mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mCheckButton).alpha = 0; ;
                    // Removes a TweenRotation already on the card, so the one added later by the
                    // animation coroutines is the only rotation tween there. DestroyImmediate
                    // takes effect at once, not at the end of the frame.
                    GameObject.DestroyImmediate(CommonUtils.GetGameObject(mUI2DBase, this.mSkillLock[i]).GetComponent<TweenRotation>()); ;
                    CommonUtils.GetComponent<Transform>(mUI2DBase, this.mSkillLock[i]).gameObject.SetActive(true);


                    // The count test holds whenever this pass has run, because entry i was just
                    // added. The null test is what chooses between the active and passive layouts.
                    if (mNonPersistenLogicMember.skillprocfg.Count >= 1 && mNonPersistenLogicMember.skillprocfg[i] !=null)
                    {
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, this.mSkillName[i]).text = mNonPersistenLogicMember.skillprocfg[i].strSkillName;
                        CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, this.mSkillIcon[i]), mNonPersistenLogicMember.skillprocfg[i].uIconAtlasName, mNonPersistenLogicMember.skillprocfg[i].uIconSpriteName);
                        // int.TryParse leaves 0 on failure. Text that is not a number, and the
                        // literal 0, therefore both go to the format branch, while any other
                        // integer is looked up as a buff template id.
                        string mExpl = szSkillJieU;
                        int mExplnumber = 0;
                        int.TryParse(mExpl, out mExplnumber);
                        if (mExplnumber == 0)
                        {
                            // Format arguments 0 to 3 are attack times inc_1, magic times inc_1,
                            // attack times inc_2 and magic times inc_2. Each is cast to int, which
                            // truncates toward zero, and then made positive. Example: att[0] = 250
                            // and mAttackPowerInc_1 = -0.35 give -87.5, which casts to -87 and
                            // shows as 87.
                            CommonUtils.GetComponent<UILabel>(mUI2DBase, this.mSkillJieshao[i]).text = MovieManager.MovieTextFormatConvertToView(string.Format(mExpl, Mathf.Abs((int)(mNonPersistenLogicMember.att[0] * mNonPersistenLogicMember.skillprocfg[i].mAttackPowerInc_1)), Mathf.Abs((int)(mNonPersistenLogicMember.att[1] * mNonPersistenLogicMember.skillprocfg[i].mMagicPowerInc_1)), Mathf.Abs((int)(mNonPersistenLogicMember.att[0] * mNonPersistenLogicMember.skillprocfg[i].mAttackPowerInc_2)), Mathf.Abs((int)(mNonPersistenLogicMember.att[1] * mNonPersistenLogicMember.skillprocfg[i].mMagicPowerInc_2))));
                        }
                        else
                        {
                            // The buff's description takes two arguments: attack times attackxishu
                            // and magic times magicxishu, truncated and made positive the same
                            // way.
                            Buff mBuff = BuffManager.GetSingleton().GetBuffTemplate((uint)mExplnumber);
                            CommonUtils.GetComponent<UILabel>(mUI2DBase, this.mSkillJieshao[i]).text = MovieManager.MovieTextFormatConvertToView(string.Format(mBuff.mBuffDesc, Mathf.Abs((int)(mNonPersistenLogicMember.att[0] * mBuff.attackxishu)), Mathf.Abs((int)(mNonPersistenLogicMember.att[1] * mBuff.magicxishu))));
                        }
                    }
                    else
                    {
                        // Passive card: the name and icon come from the passive config. Unlike the
                        // active branch, any text that parses as an integer, 0 included, is looked
                        // up as a buff. Other text is shown without string.Format.
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, this.mSkillName[i]).text = mNonPersistenLogicMember.skillbeidong[i].mStrSkillName;
                        CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, this.mSkillIcon[i]), mNonPersistenLogicMember.skillbeidong[i].mIconAtlasName, mNonPersistenLogicMember.skillbeidong[i].mIconSpriteName);
                        int mExplnumber = 0;
                        if (int.TryParse(szSkillJieU, out mExplnumber))
                        {
                            Buff mBuff = BuffManager.GetSingleton().GetBuffTemplate((uint)mExplnumber);
                            CommonUtils.GetComponent<UILabel>(mUI2DBase, this.mSkillJieshao[i]).text = MovieManager.MovieTextFormatConvertToView(string.Format(mBuff.mBuffDesc, Mathf.Abs((int)(mNonPersistenLogicMember.att[0] * mBuff.attackxishu)), Mathf.Abs((int)(mNonPersistenLogicMember.att[1] * mBuff.magicxishu))));
                        }
                        else
                        {
                            CommonUtils.GetComponent<UILabel>(mUI2DBase, this.mSkillJieshao[i]).text = MovieManager.MovieTextFormatConvertToView(szSkillJieU);
                        }
                    }
                }
                else
                {
                    // Empty card: it is hidden, and the attribute panel is placed at x 200, the
                    // same start position that PlayAnimation3 sets.
                    CommonUtils.GetComponent<Transform>(mUI2DBase, this.mSkillLock[i]).gameObject.SetActive(false);
                    CommonUtils.GetComponent<Transform>(mUI2DBase, this.mShuXingmianban).localPosition = new Vector3(200, 0, 0);
                }
            }
            // Started once after the loop. With an empty SkillId list, no card animation runs and
            // no flag entry is created. The close button also keeps its prefab alpha, because the
            // loop never made it transparent.
            if (mNonPersistenLogicMember.SkillId.Count > 0)
                mNonPersistenLogicMember.mRefresh = GameManager.GetSingleton().StartCoroutine(PlayAnimation3());

        }

        #region 向右3个
        /// <summary>
        /// Plays the arrow particle on each attribute row 0.3 s of real time after starting, but
        /// only when JiNengCiShu was 0 at the start. Otherwise it yields one frame and ends.
        /// WaitForSecondsRealtime ignores Time.timeScale, so the timing holds while the game is
        /// paused.
        /// </summary>
        private IEnumerator PlayAnimation1()
        {
            if (mNonPersistenLogicMember.JiNengCiShu == 0)
            {

                yield return new WaitForSecondsRealtime(0.3f);
                CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mShuXingmianban + "/ManLi/Jiantou/Particle").HandleCreate(null);
                CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mShuXingmianban + "/LingWu/Jiantou/Particle").HandleCreate(null);
                CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mShuXingmianban + "/JianRen/Jiantou/Particle").HandleCreate(null);
                CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mShuXingmianban + "/MinRui/Jiantou/Particle").HandleCreate(null);
            }

            yield return null;
        }

        /// <summary>
        /// 背景卡片动画播放
        /// </summary>
        /// <returns></returns>
        private IEnumerator PlayAnimation()
        {

            // Per-card sequence keyed on JiNengCiShu. For card 0, the panel is snapped to x 200
            // and slid to 0 after 0.6 s. The card then flips in from 90 degrees on Y and a
            // particle plays. The button fades in here only when there is at most one skill.
            if (mNonPersistenLogicMember.JiNengCiShu == 0)
            {

                CommonUtils.GetComponent<Transform>(mUI2DBase, this.mShuXingmianban).localPosition = new Vector3(200, 0, 0);
                yield return new WaitForSecondsRealtime(0.6f);
                TweenPosition mMytp1 = CommonUtils.GetComponent<Transform>(mUI2DBase, this.mShuXingmianban).gameObject.AddComponent<TweenPosition>();
                mMytp1.enabled = true;
                mMytp1.from = new Vector3(200, 0, 0);
                mMytp1.to = new Vector3(0, 0, 0);
                mMytp1.duration = 0.2f;
                mMytp1.animationCurve = new AnimationCurve(new Keyframe[2]
                {
                    new Keyframe(0, 0, 0, 0),
                    new Keyframe(1, 1, 0, 0)
                });
                yield return new WaitForSecondsRealtime(0.1f);
                TweenRotation mMytr2 = CommonUtils.GetComponent<Transform>(mUI2DBase, this.mSkillLock[mNonPersistenLogicMember.JiNengCiShu]).gameObject.AddComponent<TweenRotation>();
                mMytr2.enabled = true;
                mMytr2.from = new Vector3(0, 90, 0);
                mMytr2.to = new Vector3(0, 0, 0);
                mMytr2.duration = 0.2f;
                mMytr2.animationCurve = new AnimationCurve(new Keyframe[2]
                {
                new Keyframe(0, 0, 0, 0),
                new Keyframe(1, 1, 0, 0)
                });

                yield return new WaitForSecondsRealtime(0.1f);
                if (mNonPersistenLogicMember.skillprocfg[0] != null)
                {
                    // Ids in slot 1 or 2 of mSkillA or mSkillB, and mMingJiang[1], count as
                    // upgrades. For these, the arrow and current-level label slide 17 units right
                    // over 0.1 s and the arrow particle plays. Any other id plays the icon
                    // particle instead.
                    if (mNonPersistenLogicMember.SkillId[mNonPersistenLogicMember.JiNengCiShu] == mNonPersistenLogicMember.wujInfo.WuJiangCfg.mSkillA[1] || mNonPersistenLogicMember.SkillId[mNonPersistenLogicMember.JiNengCiShu] == mNonPersistenLogicMember.wujInfo.WuJiangCfg.mSkillB[1] || mNonPersistenLogicMember.SkillId[mNonPersistenLogicMember.JiNengCiShu] == mNonPersistenLogicMember.wujInfo.WuJiangCfg.mMingJiang[1] || mNonPersistenLogicMember.SkillId[mNonPersistenLogicMember.JiNengCiShu] == mNonPersistenLogicMember.wujInfo.WuJiangCfg.mSkillA[2] || mNonPersistenLogicMember.SkillId[mNonPersistenLogicMember.JiNengCiShu] == mNonPersistenLogicMember.wujInfo.WuJiangCfg.mSkillB[2])
                    {
                        TweenPosition mJian = CommonUtils.GetComponent<Transform>(mUI2DBase, this.mSkillJiantou[mNonPersistenLogicMember.JiNengCiShu]).gameObject.AddComponent<TweenPosition>();
                        mJian.enabled = true;
                        mJian.from = new Vector3(203, 4, 0);
                        mJian.to = new Vector3(220, 4, 0);
                        mJian.duration = 0.1f;
                        mJian.animationCurve = new AnimationCurve(new Keyframe[2]
                        {
                    new Keyframe(0, 0, 0, 0),
                    new Keyframe(1, 1, 0, 0)
                        });
                        TweenPosition mDengJi = CommonUtils.GetComponent<Transform>(mUI2DBase, this.mSkillDengjiDangqian[mNonPersistenLogicMember.JiNengCiShu]).gameObject.AddComponent<TweenPosition>();
                        mDengJi.enabled = true;
                        mDengJi.from = new Vector3(247, 2, 0);
                        mDengJi.to = new Vector3(264, 2, 0);
                        mDengJi.duration = 0.1f;
                        mDengJi.animationCurve = new AnimationCurve(new Keyframe[2]
                        {
                    new Keyframe(0, 0, 0, 0),
                    new Keyframe(1, 1, 0, 0)
                        });
                        CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, this.mSkillJiantou[mNonPersistenLogicMember.JiNengCiShu] + "/Particle").HandleCreate(null);
                        yield return new WaitForSecondsRealtime(0.2f);
                    }
                    else
                    {
                        CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, this.mSkillIcon[mNonPersistenLogicMember.JiNengCiShu] + "/Particle").HandleCreate(null);
                        yield return new WaitForSecondsRealtime(0.2f);
                    }
                }
                else
                {
                    CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, this.mSkillIcon[mNonPersistenLogicMember.JiNengCiShu] + "/Particle").HandleCreate(null);
                    yield return new WaitForSecondsRealtime(0.2f);
                }

                // Fades the button in only for a single-skill opening. With two skills, the button
                // waits for the second card.
                if (mNonPersistenLogicMember.SkillId.Count <= 1)
                {
                    TweenAlpha mImage = CommonUtils.GetComponent<Transform>(mUI2DBase, this.mCheckButton).gameObject.AddComponent<TweenAlpha>();
                    mImage.from = 0;
                    mImage.to = 1;
                    mImage.style = UITweener.Style.Once;
                    mImage.duration = 0.3f;
                    mImage.animationCurve = new AnimationCurve(new Keyframe[2]
                    {
                    new Keyframe(0, 0, 0, 0),
                    new Keyframe(1, 1, 0, 0)
                    });
                    yield return new WaitForSecondsRealtime(0.2f);
                }
            }

            // Second-card sequence. After 0.6 s the panel slides from 0 to x -600 and card 0 moves
            // from 0 to x -450. Card 1 then flips in from 90 degrees and plays its particle, after
            // which the button fades in.
            if (mNonPersistenLogicMember.JiNengCiShu == 1)
            {
                yield return new WaitForSecondsRealtime(0.6f);
                TweenPosition mMytp1 = CommonUtils.GetComponent<Transform>(mUI2DBase, this.mShuXingmianban).gameObject.AddComponent<TweenPosition>();
                mMytp1.enabled = true;
                mMytp1.from = new Vector3(0, 0, 0);
                mMytp1.to = new Vector3(-600, 0, 0);
                mMytp1.duration = 0.2f;
                mMytp1.animationCurve = new AnimationCurve(new Keyframe[2]
                {
                    new Keyframe(0, 0, 0, 0),
                    new Keyframe(1, 1, 0, 0)
                });
                yield return new WaitForSecondsRealtime(0.1f);

                TweenPosition mMyTweenPosition1 = CommonUtils.GetComponent<Transform>(mUI2DBase, this.mSkillLock[0]).gameObject.AddComponent<TweenPosition>();
                mMyTweenPosition1.enabled = true;
                mMyTweenPosition1.from = new Vector3(0, 0, 0);
                mMyTweenPosition1.to = new Vector3(-450, 0, 0);
                mMyTweenPosition1.duration = 0.2f;
                mMyTweenPosition1.animationCurve = new AnimationCurve(new Keyframe[2]
                {
                    new Keyframe(0, 0, 0, 0),
                    new Keyframe(1, 1, 0, 0)
                });
                yield return new WaitForSecondsRealtime(0.1f);
                TweenRotation mMyTweenRotation1 = CommonUtils.GetComponent<Transform>(mUI2DBase, this.mSkillLock[mNonPersistenLogicMember.JiNengCiShu]).gameObject.AddComponent<TweenRotation>();
                mMyTweenRotation1.enabled = true;
                mMyTweenRotation1.from = new Vector3(0, 90, 0);
                mMyTweenRotation1.to = new Vector3(0, 0, 0);
                mMyTweenRotation1.duration = 0.2f;
                mMyTweenRotation1.animationCurve = new AnimationCurve(new Keyframe[2]
                {
                    new Keyframe(0, 0, 0, 0),
                    new Keyframe(1, 1, 0, 0)
                });

                yield return new WaitForSecondsRealtime(0.1f);
                if (mNonPersistenLogicMember.skillprocfg[1] != null)
                {
                    if (mNonPersistenLogicMember.SkillId[mNonPersistenLogicMember.JiNengCiShu] == mNonPersistenLogicMember.wujInfo.WuJiangCfg.mSkillA[1] || mNonPersistenLogicMember.SkillId[mNonPersistenLogicMember.JiNengCiShu] == mNonPersistenLogicMember.wujInfo.WuJiangCfg.mSkillB[1] || mNonPersistenLogicMember.SkillId[mNonPersistenLogicMember.JiNengCiShu] == mNonPersistenLogicMember.wujInfo.WuJiangCfg.mMingJiang[1] || mNonPersistenLogicMember.SkillId[mNonPersistenLogicMember.JiNengCiShu] == mNonPersistenLogicMember.wujInfo.WuJiangCfg.mSkillA[2] || mNonPersistenLogicMember.SkillId[mNonPersistenLogicMember.JiNengCiShu] == mNonPersistenLogicMember.wujInfo.WuJiangCfg.mSkillB[2])
                    {
                        TweenPosition mJian = CommonUtils.GetComponent<Transform>(mUI2DBase, this.mSkillJiantou[mNonPersistenLogicMember.JiNengCiShu]).gameObject.AddComponent<TweenPosition>();
                        mJian.enabled = true;
                        mJian.from = new Vector3(203, 4, 0);
                        mJian.to = new Vector3(220, 4, 0);
                        mJian.duration = 0.1f;
                        mJian.animationCurve = new AnimationCurve(new Keyframe[2]
                        {
                    new Keyframe(0, 0, 0, 0),
                    new Keyframe(1, 1, 0, 0)
                        });
                        TweenPosition mDengJi = CommonUtils.GetComponent<Transform>(mUI2DBase, this.mSkillDengjiDangqian[mNonPersistenLogicMember.JiNengCiShu]).gameObject.AddComponent<TweenPosition>();
                        mDengJi.enabled = true;
                        mDengJi.from = new Vector3(247, 2, 0);
                        mDengJi.to = new Vector3(264, 2, 0);
                        mDengJi.duration = 0.1f;
                        mDengJi.animationCurve = new AnimationCurve(new Keyframe[2]
                        {
                    new Keyframe(0, 0, 0, 0),
                    new Keyframe(1, 1, 0, 0)
                        });
                        CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, this.mSkillJiantou[mNonPersistenLogicMember.JiNengCiShu] + "/Particle").HandleCreate(null);
                        yield return new WaitForSecondsRealtime(0.2f);
                    }
                    else
                    {
                        CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, this.mSkillIcon[mNonPersistenLogicMember.JiNengCiShu] + "/Particle").HandleCreate(null);
                        yield return new WaitForSecondsRealtime(0.2f);
                    }
                }
                else
                {
                    CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, this.mSkillIcon[mNonPersistenLogicMember.JiNengCiShu] + "/Particle").HandleCreate(null);
                    yield return new WaitForSecondsRealtime(0.2f);
                }

                // Fades the button from alpha 0 to 1 over 0.3 s, once.
                TweenAlpha mImage = CommonUtils.GetComponent<Transform>(mUI2DBase, this.mCheckButton).gameObject.AddComponent<TweenAlpha>();

                mImage.from = 0;
                mImage.to = 1;
                mImage.style = UITweener.Style.Once;
                mImage.duration = 0.3f;
                mImage.animationCurve = new AnimationCurve(new Keyframe[2]
                {
                    new Keyframe(0, 0, 0, 0),
                    new Keyframe(1, 1, 0, 0)
                });
                yield return new WaitForSecondsRealtime(0.2f);
            }

            yield return null;
        }

        private IEnumerator PlayAnimation2()
        {

            // Runs both cards in one sequence chosen by SkillId.Count, with no pause for a click
            // between them. Counts other than 1 and 2 go straight to the button fade at the end.
            if (mNonPersistenLogicMember.SkillId.Count == 1)
            {

                CommonUtils.GetComponent<Transform>(mUI2DBase, this.mShuXingmianban).localPosition = new Vector3(200, 0, 0);
                yield return new WaitForSecondsRealtime(0.6f);
                TweenPosition mMytp1 = CommonUtils.GetComponent<Transform>(mUI2DBase, this.mShuXingmianban).gameObject.AddComponent<TweenPosition>();
                mMytp1.enabled = true;
                mMytp1.from = new Vector3(200, 0, 0);
                mMytp1.to = new Vector3(0, 0, 0);
                mMytp1.duration = 0.2f;
                mMytp1.animationCurve = new AnimationCurve(new Keyframe[2]
                {
                    new Keyframe(0, 0, 0, 0),
                    new Keyframe(1, 1, 0, 0)
                });
                yield return new WaitForSecondsRealtime(0.1f);
                TweenRotation mMytr2 = CommonUtils.GetComponent<Transform>(mUI2DBase, this.mSkillLock[0]).gameObject.AddComponent<TweenRotation>();
                mMytr2.enabled = true;
                mMytr2.from = new Vector3(0, 90, 0);
                mMytr2.to = new Vector3(0, 0, 0);
                mMytr2.duration = 0.2f;
                mMytr2.animationCurve = new AnimationCurve(new Keyframe[2]
                {
                    new Keyframe(0, 0, 0, 0),
                    new Keyframe(1, 1, 0, 0)
                });

                yield return new WaitForSecondsRealtime(0.1f);
                if (mNonPersistenLogicMember.skillprocfg[0] != null)
                {
                    if (mNonPersistenLogicMember.SkillId[0] == mNonPersistenLogicMember.wujInfo.WuJiangCfg.mSkillA[1] || mNonPersistenLogicMember.SkillId[0] == mNonPersistenLogicMember.wujInfo.WuJiangCfg.mSkillB[1] || mNonPersistenLogicMember.SkillId[0] == mNonPersistenLogicMember.wujInfo.WuJiangCfg.mMingJiang[1] || mNonPersistenLogicMember.SkillId[0] == mNonPersistenLogicMember.wujInfo.WuJiangCfg.mSkillA[2] || mNonPersistenLogicMember.SkillId[0] == mNonPersistenLogicMember.wujInfo.WuJiangCfg.mSkillB[2])
                    {
                        TweenPosition mJian = CommonUtils.GetComponent<Transform>(mUI2DBase, this.mSkillJiantou[0]).gameObject.AddComponent<TweenPosition>();
                        mJian.enabled = true;
                        mJian.from = new Vector3(203, 4, 0);
                        mJian.to = new Vector3(220, 4, 0);
                        mJian.duration = 0.1f;
                        mJian.animationCurve = new AnimationCurve(new Keyframe[2]
                        {
                    new Keyframe(0, 0, 0, 0),
                    new Keyframe(1, 1, 0, 0)
                        });
                        TweenPosition mDengJi = CommonUtils.GetComponent<Transform>(mUI2DBase, this.mSkillDengjiDangqian[0]).gameObject.AddComponent<TweenPosition>();
                        mDengJi.enabled = true;
                        mDengJi.from = new Vector3(247, 2, 0);
                        mDengJi.to = new Vector3(264, 2, 0);
                        mDengJi.duration = 0.1f;
                        mDengJi.animationCurve = new AnimationCurve(new Keyframe[2]
                        {
                    new Keyframe(0, 0, 0, 0),
                    new Keyframe(1, 1, 0, 0)
                        });
                        CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, this.mSkillJiantou[0] + "/Particle").HandleCreate(null);
                        yield return new WaitForSecondsRealtime(0.2f);
                    }
                    else
                    {
                        CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, this.mSkillIcon[0] + "/Particle").HandleCreate(null);
                        yield return new WaitForSecondsRealtime(0.2f);
                    }
                }
                else
                {
                    CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, this.mSkillIcon[0] + "/Particle").HandleCreate(null);
                    yield return new WaitForSecondsRealtime(0.2f);
                }
            }
            // Two skills: card 0 is revealed as in the one-skill case. The panel then moves to x
            // -600 and card 0 to x -450 before card 1 flips in.
            if (mNonPersistenLogicMember.SkillId.Count == 2)
            {


                CommonUtils.GetComponent<Transform>(mUI2DBase, this.mShuXingmianban).localPosition = new Vector3(200, 0, 0);
                yield return new WaitForSecondsRealtime(0.6f);
                TweenPosition mMytp1 = CommonUtils.GetComponent<Transform>(mUI2DBase, this.mShuXingmianban).gameObject.AddComponent<TweenPosition>();
                mMytp1.enabled = true;
                mMytp1.from = new Vector3(200, 0, 0);
                mMytp1.to = new Vector3(0, 0, 0);
                mMytp1.duration = 0.2f;
                mMytp1.animationCurve = new AnimationCurve(new Keyframe[2]
                {
                    new Keyframe(0, 0, 0, 0),
                    new Keyframe(1, 1, 0, 0)
                });
                yield return new WaitForSecondsRealtime(0.1f);
                TweenRotation mMytr2 = CommonUtils.GetComponent<Transform>(mUI2DBase, this.mSkillLock[0]).gameObject.AddComponent<TweenRotation>();
                mMytr2.enabled = true;
                mMytr2.from = new Vector3(0, 90, 0);
                mMytr2.to = new Vector3(0, 0, 0);
                mMytr2.duration = 0.2f;
                mMytr2.animationCurve = new AnimationCurve(new Keyframe[2]
                {
                    new Keyframe(0, 0, 0, 0),
                    new Keyframe(1, 1, 0, 0)
                });

                yield return new WaitForSecondsRealtime(0.1f);


                if (mNonPersistenLogicMember.skillprocfg[1] != null)
                {
                    if (mNonPersistenLogicMember.SkillId[0] == mNonPersistenLogicMember.wujInfo.WuJiangCfg.mSkillA[1] || mNonPersistenLogicMember.SkillId[0] == mNonPersistenLogicMember.wujInfo.WuJiangCfg.mSkillB[1] || mNonPersistenLogicMember.SkillId[0] == mNonPersistenLogicMember.wujInfo.WuJiangCfg.mMingJiang[1] || mNonPersistenLogicMember.SkillId[0] == mNonPersistenLogicMember.wujInfo.WuJiangCfg.mSkillA[2] || mNonPersistenLogicMember.SkillId[0] == mNonPersistenLogicMember.wujInfo.WuJiangCfg.mSkillB[2])
                    {
                        TweenPosition mJian = CommonUtils.GetComponent<Transform>(mUI2DBase, this.mSkillJiantou[0]).gameObject.AddComponent<TweenPosition>();
                        mJian.enabled = true;
                        mJian.from = new Vector3(203, 4, 0);
                        mJian.to = new Vector3(220, 4, 0);
                        mJian.duration = 0.1f;
                        mJian.animationCurve = new AnimationCurve(new Keyframe[2]
                        {
                    new Keyframe(0, 0, 0, 0),
                    new Keyframe(1, 1, 0, 0)
                        });
                        TweenPosition mDengJi = CommonUtils.GetComponent<Transform>(mUI2DBase, this.mSkillDengjiDangqian[0]).gameObject.AddComponent<TweenPosition>();
                        mDengJi.enabled = true;
                        mDengJi.from = new Vector3(247, 2, 0);
                        mDengJi.to = new Vector3(264, 2, 0);
                        mDengJi.duration = 0.1f;
                        mDengJi.animationCurve = new AnimationCurve(new Keyframe[2]
                        {
                    new Keyframe(0, 0, 0, 0),
                    new Keyframe(1, 1, 0, 0)
                        });
                        CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, this.mSkillJiantou[0] + "/Particle").HandleCreate(null);
                        yield return new WaitForSecondsRealtime(0.2f);
                    }
                    else
                    {
                        CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, this.mSkillIcon[0] + "/Particle").HandleCreate(null);
                        yield return new WaitForSecondsRealtime(0.2f);
                    }
                }
                else
                {
                    CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, this.mSkillIcon[0] + "/Particle").HandleCreate(null);
                    yield return new WaitForSecondsRealtime(0.2f);
                }



                // Clears the stage for card 1: the panel slides 600 units left over 0.2 s, then
                // card 0 moves to x -450.
                TweenPosition mMyy = CommonUtils.GetComponent<Transform>(mUI2DBase, this.mShuXingmianban).gameObject.AddComponent<TweenPosition>();
                mMyy.enabled = true;
                mMyy.from = new Vector3(0, 0, 0);
                mMyy.to = new Vector3(-600, 0, 0);
                mMyy.duration = 0.2f;
                mMyy.animationCurve = new AnimationCurve(new Keyframe[2]
                {
                    new Keyframe(0, 0, 0, 0),
                    new Keyframe(1, 1, 0, 0)
                });
                yield return new WaitForSecondsRealtime(0.2f);

                TweenPosition mMyTweenPosition1 = CommonUtils.GetComponent<Transform>(mUI2DBase, this.mSkillLock[0]).gameObject.AddComponent<TweenPosition>();
                mMyTweenPosition1.enabled = true;
                mMyTweenPosition1.from = new Vector3(0, 0, 0);
                mMyTweenPosition1.to = new Vector3(-450, 0, 0);
                mMyTweenPosition1.duration = 0.2f;
                mMyTweenPosition1.animationCurve = new AnimationCurve(new Keyframe[2]
                {
                    new Keyframe(0, 0, 0, 0),
                    new Keyframe(1, 1, 0, 0)
                });
                yield return new WaitForSecondsRealtime(0.2f);

                TweenRotation mMyTweenRotation1 = CommonUtils.GetComponent<Transform>(mUI2DBase, this.mSkillLock[1]).gameObject.AddComponent<TweenRotation>();
                mMyTweenRotation1.enabled = true;
                mMyTweenRotation1.from = new Vector3(0, 90, 0);
                mMyTweenRotation1.to = new Vector3(0, 0, 0);
                mMyTweenRotation1.duration = 0.2f;
                mMyTweenRotation1.animationCurve = new AnimationCurve(new Keyframe[2]
                {
                    new Keyframe(0, 0, 0, 0),
                    new Keyframe(1, 1, 0, 0)
                });

                yield return new WaitForSecondsRealtime(0.1f);
                if (mNonPersistenLogicMember.skillprocfg[1] != null)
                {
                    if (mNonPersistenLogicMember.SkillId[1] == mNonPersistenLogicMember.wujInfo.WuJiangCfg.mSkillA[1] || mNonPersistenLogicMember.SkillId[1] == mNonPersistenLogicMember.wujInfo.WuJiangCfg.mSkillB[1] || mNonPersistenLogicMember.SkillId[1] == mNonPersistenLogicMember.wujInfo.WuJiangCfg.mMingJiang[1] || mNonPersistenLogicMember.SkillId[1] == mNonPersistenLogicMember.wujInfo.WuJiangCfg.mSkillA[2] || mNonPersistenLogicMember.SkillId[1] == mNonPersistenLogicMember.wujInfo.WuJiangCfg.mSkillB[2])
                    {
                        TweenPosition mJian = CommonUtils.GetComponent<Transform>(mUI2DBase, this.mSkillJiantou[1]).gameObject.AddComponent<TweenPosition>();
                        mJian.enabled = true;
                        mJian.from = new Vector3(203, 4, 0);
                        mJian.to = new Vector3(220, 4, 0);
                        mJian.duration = 0.1f;
                        mJian.animationCurve = new AnimationCurve(new Keyframe[2]
                        {
                    new Keyframe(0, 0, 0, 0),
                    new Keyframe(1, 1, 0, 0)
                        });
                        TweenPosition mDengJi = CommonUtils.GetComponent<Transform>(mUI2DBase, this.mSkillDengjiDangqian[1]).gameObject.AddComponent<TweenPosition>();
                        mDengJi.enabled = true;
                        mDengJi.from = new Vector3(247, 2, 0);
                        mDengJi.to = new Vector3(264, 2, 0);
                        mDengJi.duration = 0.1f;
                        mDengJi.animationCurve = new AnimationCurve(new Keyframe[2]
                        {
                    new Keyframe(0, 0, 0, 0),
                    new Keyframe(1, 1, 0, 0)
                        });
                        CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, this.mSkillJiantou[1] + "/Particle").HandleCreate(null);
                        yield return new WaitForSecondsRealtime(0.2f);
                    }
                    else
                    {
                        CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, this.mSkillIcon[1] + "/Particle").HandleCreate(null);
                        yield return new WaitForSecondsRealtime(0.2f);
                    }
                }
                else
                {
                    CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, this.mSkillIcon[1] + "/Particle").HandleCreate(null);
                    yield return new WaitForSecondsRealtime(0.2f);
                }
            }

            // Reached for every count, so the button always fades in at the end of this sequence.
            TweenAlpha mImage = CommonUtils.GetComponent<Transform>(mUI2DBase, this.mCheckButton).gameObject.AddComponent<TweenAlpha>();

            mImage.from = 0;
            mImage.to = 1;
            mImage.style = UITweener.Style.Once;
            mImage.duration = 0.3f;
            mImage.animationCurve = new AnimationCurve(new Keyframe[2]
            {
                new Keyframe(0, 0, 0, 0),
                new Keyframe(1, 1, 0, 0)
            });
            yield return new WaitForSecondsRealtime(0.2f);
            yield return null;
        }

        /// <summary>
        /// 背景卡片动画播放
        /// </summary>
        /// <returns></returns>
        private IEnumerator PlayAnimation3()
        {

            // Reveals the first card and then decides what comes next. The panel is snapped to x
            // 200 and, after 0.6 s, slides to x 0 over 0.2 s. 0.1 s later, card 0 turns from 90
            // degrees on Y to 0 over 0.2 s. 0.1 s after that its particle plays. After a further
            // 0.2 s and 0.1 s, the button or the continue prompt fades in, about 1.1 s after the
            // start.
            CommonUtils.GetComponent<Transform>(mUI2DBase, this.mShuXingmianban).localPosition = new Vector3(200, 0, 0);
            yield return new WaitForSecondsRealtime(0.6f);
            TweenPosition mMytp1 = CommonUtils.GetComponent<Transform>(mUI2DBase, this.mShuXingmianban).gameObject.AddComponent<TweenPosition>();
            mMytp1.enabled = true;
            mMytp1.from = new Vector3(200, 0, 0);
            mMytp1.to = new Vector3(0, 0, 0);
            mMytp1.duration = 0.2f;
            mMytp1.animationCurve = new AnimationCurve(new Keyframe[2]
            {
                    new Keyframe(0, 0, 0, 0),
                    new Keyframe(1, 1, 0, 0)
            });
            yield return new WaitForSecondsRealtime(0.1f);
            TweenRotation mMytr2 = CommonUtils.GetComponent<Transform>(mUI2DBase, this.mSkillLock[0]).gameObject.AddComponent<TweenRotation>();
            mMytr2.enabled = true;
            mMytr2.from = new Vector3(0, 90, 0);
            mMytr2.to = new Vector3(0, 0, 0);
            mMytr2.duration = 0.2f;
            mMytr2.animationCurve = new AnimationCurve(new Keyframe[2]
            {
                    new Keyframe(0, 0, 0, 0),
                    new Keyframe(1, 1, 0, 0)
            });

            yield return new WaitForSecondsRealtime(0.1f);
            // Also checks for null, because a passive-only first skill leaves a null active
            // entry.
            if (mNonPersistenLogicMember.skillprocfg.Count >= 1 && mNonPersistenLogicMember.skillprocfg[0] != null)
            {
                // The same upgrade test used in the other sequences, applied to SkillId[0].
                if (mNonPersistenLogicMember.SkillId[0] == mNonPersistenLogicMember.wujInfo.WuJiangCfg.mSkillA[1] || mNonPersistenLogicMember.SkillId[0] == mNonPersistenLogicMember.wujInfo.WuJiangCfg.mSkillB[1] || mNonPersistenLogicMember.SkillId[0] == mNonPersistenLogicMember.wujInfo.WuJiangCfg.mMingJiang[1] || mNonPersistenLogicMember.SkillId[0] == mNonPersistenLogicMember.wujInfo.WuJiangCfg.mSkillA[2] || mNonPersistenLogicMember.SkillId[0] == mNonPersistenLogicMember.wujInfo.WuJiangCfg.mSkillB[2])
                {
                    TweenPosition mJian = CommonUtils.GetComponent<Transform>(mUI2DBase, this.mSkillJiantou[0]).gameObject.AddComponent<TweenPosition>();
                    mJian.enabled = true;
                    mJian.from = new Vector3(203, 4, 0);
                    mJian.to = new Vector3(220, 4, 0);
                    mJian.duration = 0.1f;
                    mJian.animationCurve = new AnimationCurve(new Keyframe[2]
                    {
                    new Keyframe(0, 0, 0, 0),
                    new Keyframe(1, 1, 0, 0)
                    });
                    TweenPosition mDengJi = CommonUtils.GetComponent<Transform>(mUI2DBase, this.mSkillDengjiDangqian[0]).gameObject.AddComponent<TweenPosition>();
                    mDengJi.enabled = true;
                    mDengJi.from = new Vector3(247, 2, 0);
                    mDengJi.to = new Vector3(264, 2, 0);
                    mDengJi.duration = 0.1f;
                    mDengJi.animationCurve = new AnimationCurve(new Keyframe[2]
                    {
                    new Keyframe(0, 0, 0, 0),
                    new Keyframe(1, 1, 0, 0)
                    });
                    CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, this.mSkillJiantou[0] + "/Particle").HandleCreate(null);
                    yield return new WaitForSecondsRealtime(0.2f);
                }
                else
                {
                    CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, this.mSkillIcon[0] + "/Particle").HandleCreate(null);
                    yield return new WaitForSecondsRealtime(0.2f);
                }
            }
            else
            {
                CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, this.mSkillIcon[0] + "/Particle").HandleCreate(null);
                yield return new WaitForSecondsRealtime(0.2f);
            }
            // The extra 0.1 s wait separates the card particle from the fade that follows.
            yield return new WaitForSecondsRealtime(0.1f);

            // One skill: the sequence ends by fading the close button back in.
            if (mNonPersistenLogicMember.SkillId.Count == 1)
            {
                TweenAlpha mImage = CommonUtils.GetComponent<Transform>(mUI2DBase, this.mCheckButton).gameObject.AddComponent<TweenAlpha>();

                mImage.from = 0;
                mImage.to = 1;
                mImage.style = UITweener.Style.Once;
                mImage.duration = 0.3f;
                mImage.animationCurve = new AnimationCurve(new Keyframe[2]
                {
                    new Keyframe(0, 0, 0, 0),
                    new Keyframe(1, 1, 0, 0)
                });
                yield return new WaitForSecondsRealtime(0.2f);
            }
            // Two skills: the close button stays transparent. Instead, the continue target is
            // wired to JiXu and its label fades in, so the second card waits for a click.
            if (mNonPersistenLogicMember.SkillId.Count == 2)
            {
                yield return new WaitForSecondsRealtime(0.1f);
                // This class wires the continue target only here.
                UIEventListener.Get(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mKillEvent).gameObject).onClick = this.JiXu;
                TweenAlpha mAlpha = CommonUtils.GetComponent<Transform>(mUI2DBase, this.mJiXuLabel).gameObject.AddComponent<TweenAlpha>();

                mAlpha.from = 0;
                mAlpha.to = 1;
                mAlpha.style = UITweener.Style.Once;
                mAlpha.duration = 0.3f;
                mAlpha.animationCurve = new AnimationCurve(new Keyframe[2]
                {
                    new Keyframe(0, 0, 0, 0),
                    new Keyframe(1, 1, 0, 0)
                });
                yield return new WaitForSecondsRealtime(0.2f);
            }

            yield return null;
        }

        /// <summary>
        /// Started only by JiXu, after PlayAnimation3 has shown card 0. With two skills, it slides
        /// the panel to x -600 and card 0 to x -450, flips card 1 in, plays its particle, and then
        /// fades the close button in. With any other count, it only fades the button in.
        /// </summary>
        private IEnumerator PlayAnimation4()
        {

            if (mNonPersistenLogicMember.SkillId.Count == 2)
            {

                TweenPosition mMyy = CommonUtils.GetComponent<Transform>(mUI2DBase, this.mShuXingmianban).gameObject.AddComponent<TweenPosition>();
                mMyy.enabled = true;
                mMyy.from = new Vector3(0, 0, 0);
                mMyy.to = new Vector3(-600, 0, 0);
                mMyy.duration = 0.2f;
                mMyy.animationCurve = new AnimationCurve(new Keyframe[2]
                {
                    new Keyframe(0, 0, 0, 0),
                    new Keyframe(1, 1, 0, 0)
                });
                yield return new WaitForSecondsRealtime(0.2f);

                TweenPosition mMyTweenPosition1 = CommonUtils.GetComponent<Transform>(mUI2DBase, this.mSkillLock[0]).gameObject.AddComponent<TweenPosition>();
                mMyTweenPosition1.enabled = true;
                mMyTweenPosition1.from = new Vector3(0, 0, 0);
                mMyTweenPosition1.to = new Vector3(-450, 0, 0);
                mMyTweenPosition1.duration = 0.2f;
                mMyTweenPosition1.animationCurve = new AnimationCurve(new Keyframe[2]
                {
                    new Keyframe(0, 0, 0, 0),
                    new Keyframe(1, 1, 0, 0)
                });
                yield return new WaitForSecondsRealtime(0.2f);

                TweenRotation mMyTweenRotation1 = CommonUtils.GetComponent<Transform>(mUI2DBase, this.mSkillLock[1]).gameObject.AddComponent<TweenRotation>();
                mMyTweenRotation1.enabled = true;
                mMyTweenRotation1.from = new Vector3(0, 90, 0);
                mMyTweenRotation1.to = new Vector3(0, 0, 0);
                mMyTweenRotation1.duration = 0.2f;
                mMyTweenRotation1.animationCurve = new AnimationCurve(new Keyframe[2]
                {
                    new Keyframe(0, 0, 0, 0),
                    new Keyframe(1, 1, 0, 0)
                });
                yield return new WaitForSecondsRealtime(0.1f);
                // The null check covers a second skill that is passive-only, which leaves a null
                // active entry.
                if (mNonPersistenLogicMember.skillprocfg.Count >= 2 && mNonPersistenLogicMember.skillprocfg[1] != null)
                {
                    if (mNonPersistenLogicMember.SkillId[1] == mNonPersistenLogicMember.wujInfo.WuJiangCfg.mSkillA[1] || mNonPersistenLogicMember.SkillId[1] == mNonPersistenLogicMember.wujInfo.WuJiangCfg.mSkillB[1] || mNonPersistenLogicMember.SkillId[1] == mNonPersistenLogicMember.wujInfo.WuJiangCfg.mMingJiang[1] || mNonPersistenLogicMember.SkillId[1] == mNonPersistenLogicMember.wujInfo.WuJiangCfg.mSkillA[2] || mNonPersistenLogicMember.SkillId[1] == mNonPersistenLogicMember.wujInfo.WuJiangCfg.mSkillB[2])
                    {
                        TweenPosition mJian = CommonUtils.GetComponent<Transform>(mUI2DBase, this.mSkillJiantou[1]).gameObject.AddComponent<TweenPosition>();
                        mJian.enabled = true;
                        mJian.from = new Vector3(203, 4, 0);
                        mJian.to = new Vector3(220, 4, 0);
                        mJian.duration = 0.1f;
                        mJian.animationCurve = new AnimationCurve(new Keyframe[2]
                        {
                    new Keyframe(0, 0, 0, 0),
                    new Keyframe(1, 1, 0, 0)
                        });
                        TweenPosition mDengJi = CommonUtils.GetComponent<Transform>(mUI2DBase, this.mSkillDengjiDangqian[1]).gameObject.AddComponent<TweenPosition>();
                        mDengJi.enabled = true;
                        mDengJi.from = new Vector3(247, 2, 0);
                        mDengJi.to = new Vector3(264, 2, 0);
                        mDengJi.duration = 0.1f;
                        mDengJi.animationCurve = new AnimationCurve(new Keyframe[2]
                        {
                    new Keyframe(0, 0, 0, 0),
                    new Keyframe(1, 1, 0, 0)
                        });
                        CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, this.mSkillJiantou[1] + "/Particle").HandleCreate(null);
                        yield return new WaitForSecondsRealtime(0.2f);
                    }
                    else
                    {
                        CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, this.mSkillIcon[1] + "/Particle").HandleCreate(null);
                        yield return new WaitForSecondsRealtime(0.2f);
                    }
                }
                else
                {
                    CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, this.mSkillIcon[1] + "/Particle").HandleCreate(null);
                    yield return new WaitForSecondsRealtime(0.2f);
                }
            }

            // Ends both paths, so after this step the popup can be dismissed with the now visible
            // button.
            TweenAlpha mImage = CommonUtils.GetComponent<Transform>(mUI2DBase, this.mCheckButton).gameObject.AddComponent<TweenAlpha>();

            mImage.from = 0;
            mImage.to = 1;
            mImage.style = UITweener.Style.Once;
            mImage.duration = 0.3f;
            mImage.animationCurve = new AnimationCurve(new Keyframe[2]
            {
                new Keyframe(0, 0, 0, 0),
                new Keyframe(1, 1, 0, 0)
            });
            yield return new WaitForSecondsRealtime(0.2f);
            yield return null;
        }
        #endregion

        /// <summary>
        /// Click handler for the continue target. Hiding the label and disabling its BoxCollider
        /// before starting PlayAnimation4 stops a second click from starting the sequence again.
        /// The handle is stored so that Close can stop it.
        /// </summary>
        private void JiXu(GameObject go)
        {
            CommonUtils.GetComponent<Transform>(mUI2DBase, this.mJiXuLabel).gameObject.SetActive(false);
            CommonUtils.GetComponent<BoxCollider>(mUI2DBase, this.mKillEvent).enabled = false;
            this.mNonPersistenLogicMember.mRefresh = GameManager.GetSingleton().StartCoroutine(this.PlayAnimation4());
        }
        /// <summary>
        /// Adapter from UIEventListener's GameObject callback to Close. The argument is ignored.
        /// </summary>
        private void CloseThis(GameObject go)
        {
            this.Close();
        }

        /// <summary>
        /// Acts only while open, so repeated calls have no effect and a later Open builds
        /// everything again. The coroutines are stopped before the state and UI are released,
        /// because they read both.
        /// </summary>
        public override void Close()
        {
            if (this.mState == UIModulesState.open)
            {
                this.UnRegistNonPersistenEvent();

                this.mNonPersistenLogicMember.Destory();
                this.mNonPersistenLogicMember = null;

                // The UI is hidden first and then handed back to UIManager for destruction. The
                // field is cleared so nothing keeps using the destroyed UI.
                this.mUI2DBase.Hide();
                UIManager.GetSingleton().Destory2DUI(mUI2DBase);
                this.mUI2DBase = null;
                this.mState = UIModulesState.close;
            }
        }

        /// <summary>
        /// Callback given to the EventReceiver in Init. It handles nothing and returns false for
        /// every event.
        /// </summary>
        private bool OnEvent(Event evt)
        {

            return false;
        }

    }
}
