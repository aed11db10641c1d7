/*
 * Shows a reward popup for a character (the WuJiang config) read from SecondLoginDaySetup, with a
 * rotatable 3D model rendered to a texture, four skill slots, a countdown and a claim button. Init
 * sets the state, Open creates the 2D UI, wires its click and drag handlers, fills it through
 * Refresh and spawns a scene prefab, and Close releases all of these. Refresh selects SkillA
 * through OnSkillButtonClicked, which sets mCurSkillIndex, the index the preview button and the
 * description label read from the prize arrays. Update must be called every frame; while the popup
 * is open it greys the claim button and shows the remaining time until that time runs out.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ResourceControl;

namespace PridaTec
{
    public class SecondLoginDay
    {
        /// <summary>
        /// Used both as the preloaded prefab name and as the UI name given to Create2DUI, so the
        /// two must stay the same.
        /// </summary>
        private string mUIName = "SecondLoginDay";

        /// <summary>
        /// Gates the lifecycle: Open does nothing when already open, and Close and Update act only
        /// while open, because mUI2DBase is null at other times.
        /// </summary>
        private UIModulesState mState;
        private EventReceiver mEventHandle;

        private UI2DBase mUI2DBase;
        public WuJiangPropertyCfg mWuJiangCfg;
        public PrizeInfo mPrizeInfo;
        /// <summary>
        /// Indexes both mPrizeInfo.strSkillsDesc and mPrizeInfo.strSkillsMovie, so both arrays need
        /// an entry for every slot that can be selected.
        /// </summary>
        private EUNIT_SKILL_INDEX mCurSkillIndex;
        private UIModel mUIWuJiangModel;
        /// <summary>
        /// Position in arrAni for the next model click; it wraps back to 0 after the last entry.
        /// </summary>
        private int aniIndex;
        private GameObject mSceneObj;

        #region UINameConfig
        /// <summary>
        /// Paths are relative to the root of the created UI; renaming a node in the prefab makes
        /// transform.Find return null, and the chained .gameObject or GetComponent call then
        /// throws.
        /// </summary>
        private string mQuanPingZhuDang = "QuanPingZhuDang";
        private string mClose = "XianShi_5_20/GuanBi";
        private string mRoleName = "XianShi_5_20/LeftDiBan/RoleName";
        private string mRoleModel = "XianShi_5_20/LeftDiBan/RoleModel";
        private string mRoleModelRotateArea = "XianShi_5_20/LeftDiBan/RoleModelRotateArea";
        private string mSkillMJ = "XianShi_5_20/RightDiBan/Top/SkillMJ";
        private string mSkillA = "XianShi_5_20/RightDiBan/Top/SkillA";
        private string mSkillB = "XianShi_5_20/RightDiBan/Top/SkillB";
        private string mSkillBD = "XianShi_5_20/RightDiBan/Top/SkillBD";
        private string mSkillDesc = "XianShi_5_20/RightDiBan/Top/SkillDesc";
        private string mSkillName = "XianShi_5_20/RightDiBan/Top/SkillName";
        private string mPreViewButton = "XianShi_5_20/RightDiBan/Top/PreViewButton";
        private string mRoleDesc = "XianShi_5_20/RightDiBan/Bottom/RoleDesc";
        private string mTimeLabel = "XianShi_5_20/RightDiBan/Bottom/TimeLabel";
        private string mTime = "XianShi_5_20/RightDiBan/Bottom/Time";
        private string mGetButton = "XianShi_5_20/RightDiBan/Bottom/GetButton";
        #endregion

        /// <summary>
        /// Played in turn on each click on the model area.
        /// </summary>
        private string[] arrAni = new string[] { "LJ_Attack_1", "Victory" };
        /// <summary>
        /// Appends this UI's prefab name to the caller's list so it can be loaded before Open
        /// creates it.
        /// </summary>
        public void GetPreLoadPrefab(ref List<string> allPrefabsName)
        {
            allPrefabsName.Add(mUIName);
        }

        public void Init()
        {
            mEventHandle = new EventReceiver(onEvent);
            mUI2DBase = null;

            mState = UIModulesState.init;
        }

        public void UnInit()
        {
            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// The early return keeps handlers from being added twice to the same UI objects.
        /// </summary>
        public void Open()
        {
            if (mState == UIModulesState.open)
            {
                return;
            }
            // A new UI instance is created on each open; Close destroys the previous one, so the
            // handlers below attach to fresh objects.
            mUI2DBase = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
            mUI2DBase.Show();
            UIEventListener.Get(mUI2DBase.GameObject.transform.Find(mClose).gameObject).onClick += OnCloseClicked;
            UIEventListener.Get(mUI2DBase.GameObject.transform.Find(mQuanPingZhuDang).gameObject).onClick += OnCloseClicked;
            // The rotate area takes both a drag handler (rotation) and a click handler
            // (animation).
            UIEventListener.Get(mUI2DBase.GameObject.transform.Find(mRoleModelRotateArea).gameObject).onDrag += UI3DModelDrag;
            UIEventListener.Get(mUI2DBase.GameObject.transform.Find(mRoleModelRotateArea).gameObject).onClick += UI3DModelClicked;

            UIEventListener.Get(mUI2DBase.GameObject.transform.Find(mSkillMJ).gameObject).onClick += OnSkillButtonClicked;
            UIEventListener.Get(mUI2DBase.GameObject.transform.Find(mSkillA).gameObject).onClick += OnSkillButtonClicked;
            UIEventListener.Get(mUI2DBase.GameObject.transform.Find(mSkillB).gameObject).onClick += OnSkillButtonClicked;
            UIEventListener.Get(mUI2DBase.GameObject.transform.Find(mSkillBD).gameObject).onClick += OnSkillButtonClicked;

            UIEventListener.Get(mUI2DBase.GameObject.transform.Find(mPreViewButton).gameObject).onClick += OnPreViewButtonClicked;
            UIEventListener.Get(mUI2DBase.GameObject.transform.Find(mGetButton).gameObject).onClick += OnGetButtonClicked;

            // Refresh reads from mUI2DBase, so it must run after the UI is created above.
            this.Refresh();
            mState = UIModulesState.open;

            mSceneObj = UnityEngine.Object.Instantiate(ResourceManager.LoadPrefab("Scene_ZhanShi")) as GameObject;
        }

        public void Close()
        {
            if (mState == UIModulesState.open)
            {
                // Teardown order: hide and destroy the UI, drop the reference, release the model
                // render, destroy the scene object, then unload assets that are no longer
                // referenced.
                mUI2DBase.Hide();

                UIManager.GetSingleton().Destory2DUI(mUI2DBase);

                mUI2DBase = null;

                mState = UIModulesState.close;

                // The model is null if Refresh never created one.
                if (mUIWuJiangModel != null)
                {
                    UIModelManager.GetSingleton().RemoveUIRender(mUIWuJiangModel);
                    mUIWuJiangModel = null;
                }

                UnityEngine.Object.DestroyImmediate(mSceneObj);
                Resources.UnloadUnusedAssets();
            }
        }

        public void OnCloseClicked(GameObject go)
        {
            this.Close();
        }
        public void Refresh()
        {
            // The prize's uResId selects the character config that drives the name, model and
            // skill ids below.
            mPrizeInfo = SecondLoginDaySetup.GetSingleton().PrizeInfoItems;
            mWuJiangCfg = WuJiangPropertyCfgMgr.GetSingleton().GetPropertyCfg(mPrizeInfo.uResId);
            mUIWuJiangModel = UIModelManager.GetSingleton().CreateUIModel(mWuJiangCfg.strModel, null, 1024, 1f, true);
            // The model's render texture is shown through the UITexture on the left panel.
            mUI2DBase.GameObject.transform.Find(mRoleModel).GetComponent<UITexture>().mainTexture = mUIWuJiangModel.renderTexture;
            mUI2DBase.GameObject.transform.Find(mRoleName).GetComponent<UILabel>().text = mWuJiangCfg.strName;
            mUI2DBase.GameObject.transform.Find(mRoleDesc).GetComponent<UILabel>().text = mPrizeInfo.strRoleDesc;


            {
                // Appended to each slot path, for example mSkillA + "/Icon" gives
                // "XianShi_5_20/RightDiBan/Top/SkillA/Icon".
                string icon = "/Icon";
                UISprite spriteIcon = null;
                uint uSkillID = 0;
                SkillPropertyCfg itemSkillPropertyCfg = null;

                spriteIcon = mUI2DBase.GameObject.transform.Find(mSkillMJ + icon).GetComponent<UISprite>();
                // Only the first id of each skill array is shown.
                uSkillID = mWuJiangCfg.mMingJiang[0];
                itemSkillPropertyCfg = SkillPropertyCfgMgr.GetSingleton().GetPropertyCfg(uSkillID);
                CommonUtils.SetIcon(spriteIcon, itemSkillPropertyCfg.GetIconAtlasName(), itemSkillPropertyCfg.GetIconSpriteName());

                spriteIcon = mUI2DBase.GameObject.transform.Find(mSkillA + icon).GetComponent<UISprite>();
                uSkillID = mWuJiangCfg.mSkillA[0];
                itemSkillPropertyCfg = SkillPropertyCfgMgr.GetSingleton().GetPropertyCfg(uSkillID);
                CommonUtils.SetIcon(spriteIcon, itemSkillPropertyCfg.GetIconAtlasName(), itemSkillPropertyCfg.GetIconSpriteName());

                spriteIcon = mUI2DBase.GameObject.transform.Find(mSkillB + icon).GetComponent<UISprite>();
                uSkillID = mWuJiangCfg.mSkillB[0];
                itemSkillPropertyCfg = SkillPropertyCfgMgr.GetSingleton().GetPropertyCfg(uSkillID);
                CommonUtils.SetIcon(spriteIcon, itemSkillPropertyCfg.GetIconAtlasName(), itemSkillPropertyCfg.GetIconSpriteName());


                spriteIcon = mUI2DBase.GameObject.transform.Find(mSkillBD + icon).GetComponent<UISprite>();
                uSkillID = mWuJiangCfg.mBeiDongs[0];
                SkillBeiDongPropertyCfg itembdSkillPropertyCfg = SkillBeiDongPropertyCfgMgr.GetSingleton().GetPropertyCfg(uSkillID);
                // A missing passive config hides the icon's parent, the SkillBD slot, instead of
                // reading from a null config.
                if (itembdSkillPropertyCfg != null)
                {
                    CommonUtils.SetIcon(spriteIcon, itembdSkillPropertyCfg.GetIconAtlasName(), itembdSkillPropertyCfg.GetIconSpriteName());
                }
                else
                {
                    spriteIcon.transform.parent.gameObject.SetActive(false);
                }
                // Selects SkillA by default, so mCurSkillIndex and the skill name and description
                // labels are set before the first preview click.
                OnSkillButtonClicked(mUI2DBase.GameObject.transform.Find(mSkillA).gameObject);
            }
        }
        void UI3DModelDrag(GameObject obj, Vector2 delta)
        {
            // Horizontal drag turns the model by minus half the pixel delta: dragging 20 pixels
            // right rotates by -10.
            mUIWuJiangModel.RotateAroundY(-delta.x * 0.5f);
        }
        void UI3DModelClicked(GameObject obj)
        {
            // First click plays "LJ_Attack_1", the second "Victory", and the third wraps back to
            // "LJ_Attack_1".
            mUIWuJiangModel.PlayAnimation(arrAni[aniIndex]);
            ++aniIndex;
            if (aniIndex >= arrAni.Length)
                aniIndex = 0;
        }

        void OnPreViewButtonClicked(GameObject go)
        {
            // Plays the movie stored for the selected slot; mCurSkillIndex is cast to int to index
            // the array.
            MovieScriptManager.GetSingleton().Play(mPrizeInfo.strSkillsMovie[(int)mCurSkillIndex], true);
        }
        void OnGetButtonClicked(GameObject go)
        {
            // Same threshold Update uses to grey the button: the claim request is sent only once
            // the remaining time is at most 0.001.
            if (PlayState.mainPlayer.Attribute.mLeftTimeToSecondLoginDay > 0.001)
                return;
            NetworkManager.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgPrizeSecondLoginDayWJ);
        }
        public void OnSkillButtonClicked(GameObject go)
        {
            // All four highlights are cleared first, so only the chosen slot's highlight ends up
            // enabled.
            string select = "/Selected";
            mUI2DBase.GameObject.transform.Find(mSkillMJ + select).GetComponent<UISprite>().enabled = false;
            mUI2DBase.GameObject.transform.Find(mSkillA + select).GetComponent<UISprite>().enabled = false;
            mUI2DBase.GameObject.transform.Find(mSkillB + select).GetComponent<UISprite>().enabled = false;
            mUI2DBase.GameObject.transform.Find(mSkillBD + select).GetComponent<UISprite>().enabled = false;


            // Preview is re-shown on every click; only the SkillBD branch hides it again, so the
            // passive slot has no preview.
            mUI2DBase.GameObject.transform.Find(mPreViewButton).gameObject.SetActive(true);
            // Dispatch is by GameObject name, which must match the last segment of the path
            // constants; any other name leaves every highlight off and mCurSkillIndex unchanged.
            if (go.name == "SkillMJ")
            {
                mCurSkillIndex = EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG;

                uint uSkillID = mWuJiangCfg.mMingJiang[0];
                mUI2DBase.GameObject.transform.Find(mSkillName).GetComponent<UILabel>().text = SkillPropertyCfgMgr.GetSingleton().GetPropertyCfg(uSkillID).GetSkillName();
                mUI2DBase.GameObject.transform.Find(mSkillDesc).GetComponent<UILabel>().text = mPrizeInfo.strSkillsDesc[(int)mCurSkillIndex];
                mUI2DBase.GameObject.transform.Find(mSkillMJ + select).GetComponent<UISprite>().enabled = true;
            }
            else if (go.name == "SkillA")
            {
                mCurSkillIndex = EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLA;

                uint uSkillID = mWuJiangCfg.mSkillA[0];
                mUI2DBase.GameObject.transform.Find(mSkillName).GetComponent<UILabel>().text = SkillPropertyCfgMgr.GetSingleton().GetPropertyCfg(uSkillID).GetSkillName();
                mUI2DBase.GameObject.transform.Find(mSkillDesc).GetComponent<UILabel>().text = mPrizeInfo.strSkillsDesc[(int)mCurSkillIndex];
                mUI2DBase.GameObject.transform.Find(mSkillA + select).GetComponent<UISprite>().enabled = true;
            }
            else if (go.name == "SkillB")
            {
                mCurSkillIndex = EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLB;

                uint uSkillID = mWuJiangCfg.mSkillB[0];
                mUI2DBase.GameObject.transform.Find(mSkillName).GetComponent<UILabel>().text = SkillPropertyCfgMgr.GetSingleton().GetPropertyCfg(uSkillID).GetSkillName();
                mUI2DBase.GameObject.transform.Find(mSkillDesc).GetComponent<UILabel>().text = mPrizeInfo.strSkillsDesc[(int)mCurSkillIndex];
                mUI2DBase.GameObject.transform.Find(mSkillB + select).GetComponent<UISprite>().enabled = true;
            }
            else if (go.name == "SkillBD")
            {
                mCurSkillIndex = EUNIT_SKILL_INDEX.EUNIT_SKILL_BEIDONG;

                uint uSkillID = mWuJiangCfg.mBeiDongs[0];
                // Passive skills are looked up in SkillBeiDongPropertyCfgMgr, not
                // SkillPropertyCfgMgr.
                mUI2DBase.GameObject.transform.Find(mSkillName).GetComponent<UILabel>().text = SkillBeiDongPropertyCfgMgr.GetSingleton().GetPropertyCfg(uSkillID).GetSkillName();
                mUI2DBase.GameObject.transform.Find(mSkillDesc).GetComponent<UILabel>().text = mPrizeInfo.strSkillsDesc[(int)mCurSkillIndex];
                mUI2DBase.GameObject.transform.Find(mSkillBD + select).GetComponent<UISprite>().enabled = true;
                mUI2DBase.GameObject.transform.Find(mPreViewButton).gameObject.SetActive(false);
            }
        }

        public void Update()
        {
            // Skips all work while not open, since mUI2DBase is null then.
            if (mState != UIModulesState.open)
                return;
            if (PlayState.mainPlayer.Attribute.mLeftTimeToSecondLoginDay > 0.001)
            {
                UISprite spriteIcon = mUI2DBase.GameObject.transform.Find(mGetButton).GetComponent<UISprite>();
                // Greys the button by switching to the atlas named with "Grey" appended, such as
                // "Btn" to "BtnGrey"; the Contains check stops the suffix being added again on
                // every frame.
                if (!spriteIcon.atlas.name.Contains("Grey"))
                {
                    CommonUtils.SetIcon(spriteIcon, spriteIcon.atlas.name + "Grey", spriteIcon.spriteName);
                }
                // Visibility is changed only when it differs, so SetActive is not called on every
                // frame.
                if (!mUI2DBase.GameObject.transform.Find(mTimeLabel).gameObject.activeSelf)
                {
                    mUI2DBase.GameObject.transform.Find(mTimeLabel).gameObject.SetActive(true);
                    mUI2DBase.GameObject.transform.Find(mTime).gameObject.SetActive(true);
                }
            }
            else
            {
                UISprite spriteIcon = mUI2DBase.GameObject.transform.Find(mGetButton).GetComponent<UISprite>();
                if (spriteIcon.atlas.name.Contains("Grey"))
                {
                    // Removing "Grey" from the atlas name restores the normal atlas, reversing the
                    // switch made while time remained.
                    CommonUtils.SetIcon(spriteIcon, spriteIcon.atlas.name.Replace("Grey", ""), spriteIcon.spriteName);
                }
                if (mUI2DBase.GameObject.transform.Find(mTimeLabel).gameObject.activeSelf)
                {
                    mUI2DBase.GameObject.transform.Find(mTimeLabel).gameObject.SetActive(false);
                    mUI2DBase.GameObject.transform.Find(mTime).gameObject.SetActive(false);
                }
            }
            // The cast applies before the division, so the time is truncated to whole seconds
            // first; 3725 seconds gives 1, 2 and 5, shown as "01:02:05". Hours are not wrapped at
            // 24, and D2 only pads, so 100 hours shows as "100".
            int hour = (int)PlayState.mainPlayer.Attribute.mLeftTimeToSecondLoginDay / 3600;
            int minute = (int)PlayState.mainPlayer.Attribute.mLeftTimeToSecondLoginDay % 3600 / 60;
            int second = (int)PlayState.mainPlayer.Attribute.mLeftTimeToSecondLoginDay % 60;

            mUI2DBase.GameObject.transform.Find(mTime).GetComponent<UILabel>().text = hour.ToString("D2") + ":" + minute.ToString("D2") + ":" + second.ToString("D2");
        }

        /// <summary>
        /// Every event is reported as not handled.
        /// </summary>
        bool onEvent(Event evt)
        {
            return false;
        }
    }
}
