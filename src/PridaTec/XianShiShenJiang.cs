/*
 * Drives a full-screen event window that shows a featured character, four text slots with
 * experience bars, single and ten-times draw buttons, four reward boxes and a countdown, all
 * filled from the shared static mInfo message. The owner calls Init to register three logic
 * events, Open to build the window, wire click, press and drag handlers and call Refresh, Update
 * every frame, and Close or UnInit to tear down. Refresh rebuilds every widget from mInfo, and
 * onEvent calls it again when the event data changes. Text-experience events start delayed
 * coroutines that spawn short-lived particle effects, and Update ticks and disposes them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using NetProto;
using UnityEngine;

namespace PridaTec
{
    /// <summary>
    /// 限时神将
    /// </summary>
    public class XianShiShenJiang
    {
        /// <summary>
        /// Wraps one short particle effect: it owns a rendered UI particle plus a cloned texture
        /// widget that displays the particle's render texture, and it counts down half a second
        /// before releasing the particle. The outer class keeps instances in particleCList, ticks
        /// them from Update, and disposes them when finished or on Close.
        /// </summary>
        class ParticleControl
        {
            /// <summary>
            /// Names of the template texture children under the window root; the constructor clones
            /// one of these for every effect.
            /// </summary>
            private static string mTexture1 = "Texture1";
            private static string mTexture2 = "Texture2";
            private static string mTexture3 = "Texture3";

            private UIParticle particle;

            private UITexture texture;

            /// <summary>
            /// Lifetime in seconds, counted down by Update; IsOver becomes true once it reaches
            /// zero or below.
            /// </summary>
            private float remainTime = 0.5f;

            /// <summary>
            /// The template is chosen by the last character of the effect name: "…_01" picks
            /// Texture1, "…_02" picks Texture2, and any other ending, such as the right-corner
            /// names ending in letters, picks Texture3.
            /// </summary>
            public ParticleControl(string name, UI2DBase ui2DBase)
            {
                particle = Singleton<UIModelManager>.GetSingleton().CreateUIParticle(name, 128, 5, 0, 0);
                //粒子
                GameObject tempGameObject = null;
                if (name.Substring(name.Length - 1, 1) == "1")
                {
                    tempGameObject = ui2DBase.GameObject.transform.FindChild(mTexture1).gameObject;
                }
                else if (name.Substring(name.Length - 1, 1) == "2")
                {
                    tempGameObject = ui2DBase.GameObject.transform.FindChild(mTexture2).gameObject;
                }
                else
                {
                    tempGameObject = ui2DBase.GameObject.transform.FindChild(mTexture3).gameObject;
                }

                // The template is cloned rather than reused, so several effects can show at once,
                // each on its own widget under the same parent with the template's local position
                // and scale.
                GameObject go = GameObject.Instantiate(tempGameObject) as GameObject;
                go.transform.parent = ui2DBase.GameObject.transform;
                go.transform.localPosition = tempGameObject.transform.localPosition;
                go.transform.localScale = tempGameObject.transform.localScale;

                texture = go.GetComponent<UITexture>();

                texture.mainTexture = particle.renderTexture;
            }

            /// <summary>
            /// Destroys the cloned widget, and releases the particle only if Update has not already
            /// done so; the null check keeps the render from being removed twice.
            /// </summary>
            public void Dispose()
            {
                GameObject.DestroyImmediate(texture.gameObject);

                texture.mainTexture = null;

                if (particle != null)
                {
                    Singleton<UIModelManager>.GetSingleton().RemoveUIRender(particle);
                    particle = null;
                }
            }

            /// <summary>
            /// Releases the particle render as soon as the lifetime runs out. The cloned widget
            /// stays until the owner calls Dispose.
            /// </summary>
            public void Update(float tick)
            {
                remainTime -= tick;

                if (IsOver() && particle != null)
                {
                    Singleton<UIModelManager>.GetSingleton().RemoveUIRender(particle);
                    particle = null;
                }
            }

            public bool IsOver()
            {
                return remainTime <= 0;
            }
        }

        /// <summary>
        /// Lifecycle state. Open, Close, Update, onEvent and the effect coroutines all check it, so
        /// work queued after Close does nothing.
        /// </summary>
        private UIModulesState mState;

        private EventReceiver mEventHandle;

        private UI2DBase mUI2DBase;

        /// <summary>
        /// Prefab name used both to create the window and for preloading.
        /// </summary>
        private string mUIName = "XianShiShenJiang";

        private string mQuanPingZhuDang = "QuanPingZhuDang";

        /// <summary>
        /// Child paths relative to the window root, looked up with FindChild each time they are
        /// needed. Templates with {0} take a slot index from 0 to 3.
        /// </summary>
        private string mClose = "XianShi_5_20/GuanBi";
        private string mHelp = "XianShi_5_20/Help";

        private string mStarPrefix = "XianShi_5_20/LeftDiBan/Star";
        private string mRoleName = "XianShi_5_20/LeftDiBan/RoleName";
        private string mRoleModel = "XianShi_5_20/LeftDiBan/RoleModel";
        private string mRoleModelRotateArea = "XianShi_5_20/LeftDiBan/RoleModelRotateArea";

        /// <summary>
        /// Per-slot text, bar and value label for the four text slots; Refresh fills slot i from
        /// mInfo.ImageName[i] and mInfo.WenZiExp[i].
        /// </summary>
        private string mTypeText = "XianShi_5_20/RightDiBan/Type{0}/Label";
        private string mTypeProgress = "XianShi_5_20/RightDiBan/Type{0}/SpriteProgressDiBan";
        private string mTypeProgressValue = "XianShi_5_20/RightDiBan/Type{0}/ProgressValue";

        private string mTryGoodLuckButton = "XianShi_5_20/RightDiBan/TryGoodLuckButton";
        private string mTryGoodLuckFree = "XianShi_5_20/RightDiBan/TryGoodLuckButton/Free";
        private string mTryGoodLuckCost = "XianShi_5_20/RightDiBan/TryGoodLuckButton/Cost";

        private string mTryGoodLuck10Button = "XianShi_5_20/RightDiBan/TryGoodLuck10Button";
        private string mTryGoodLuck10Cost = "XianShi_5_20/RightDiBan/TryGoodLuck10Button/Cost";

        private string mDesc = "XianShi_5_20/RightDiBan/Desc";

        /// <summary>
        /// Per-box widgets. OnGetReward and OnPressReward recover the box index from the seventh
        /// character of the parent name "Reward{0}".
        /// </summary>
        private string mReward = "XianShi_5_20/RightDiBan/Reward{0}/Reward";
        private string mRewardLabelAlreadyGet = "XianShi_5_20/RightDiBan/Reward{0}/LabelAlreadyGet";
        private string mRewardLabel = "XianShi_5_20/RightDiBan/Reward{0}/Label";

        private string mGetShenJiangButton = "XianShi_5_20/RightDiBan/GetShenJiangButton";
        private string mGetShenJiangLabel = "XianShi_5_20/RightDiBan/GetShenJiangButton/Label";

        private string mHuoDongShiJian = "XianShi_5_20/HuoDongShiJian";

        /// <summary>
        /// Icon names for the closed and opened box, set by Refresh from each box state.
        /// </summary>
        private string mBaoXiangGuan = "jingbaoxiang_guanbi";
        private string mBaoXiangKai = "jingbaoxiang_dakai";

        /// <summary>
        /// One row per text slot with two variants; PlayWenZiExpEffect alternates between the
        /// columns each time that slot fires.
        /// </summary>
        private string[,] particleNames = new string[4, 2]
        {
            {"eff_ui_shenjiang_guiji_jian_01","eff_ui_shenjiang_guiji_jian_02"},
            {"eff_ui_shenjiang_guiji_ji_01","eff_ui_shenjiang_guiji_ji_02"},
            {"eff_ui_shenjiang_guiji_wu_01","eff_ui_shenjiang_guiji_wu_02"},
            {"eff_ui_shenjiang_guiji_shuang_01","eff_ui_shenjiang_guiji_shuang_02"}
        };

        /// <summary>
        /// Effect names for the lower-right corner of each slot, started half a second after the
        /// slot's trajectory effect.
        /// </summary>
        private string[] rightParticleNames = new string[4]
        {
            "eff_ui_jjz_dj_lan",
            "eff_ui_jjz_dj_lv",
            "eff_ui_jjz_dj_zi",
            "eff_ui_jjz_dj_hong",
        };

        /// <summary>
        /// Last variant column used per slot. It starts at 1, so the first effect on a slot wraps
        /// to column 0, the next uses 1, then 0 again.
        /// </summary>
        int[] indexs = new int[4] { 1, 1, 1, 1 };

        /// <summary>
        /// Effects currently alive; Update removes finished ones and Close disposes all that
        /// remain.
        /// </summary>
        private List<ParticleControl> particleCList = new List<ParticleControl>();

        /// <summary>
        /// Latest event data, shared statically. Refresh closes the window when it is null or its
        /// ActiveID is 0, and onEvent writes box and character states into it before refreshing.
        /// </summary>
        public static CMsgUpdateLTSJInfo mInfo = null;

        private UIModel mUIWuJiangModel;

        /// <summary>
        /// Animations cycled by clicks on the model area; aniIndex is the next one to play.
        /// </summary>
        private string[] arrAni = new string[] { "LJ_Attack_1", "Victory" };
        private int aniIndex = 0;

        /// <summary>
        /// Whole seconds left at the last countdown redraw, so the label is rebuilt only when that
        /// value changes.
        /// </summary>
        int huoDongShiJian = 0;

        public XianShiShenJiang()
        {
        }

        /// <summary>
        /// Adds this window's prefab name to the caller's list.
        /// </summary>
        public void GetPreLoadPrefab(ref List<string> allPrefabsName)
        {
            allPrefabsName.Add(mUIName);
        }

        /// <summary>
        /// Registers for the info, text-experience and box-state events, all routed to onEvent.
        /// Must run before UnInit, which uses mEventHandle.
        /// </summary>
        public void Init()
        {
            mEventHandle = new EventReceiver(new LogicEventHandler(onEvent));
            mEventHandle.RegisterEvent(EEventName.EN_UpdateLTSJInfo);
            mEventHandle.RegisterEvent(EEventName.EN_UpdateLTSJWenZiExp);
            mEventHandle.RegisterEvent(EEventName.EN_UpdateLTSJBaoXiangState);

            mUI2DBase = null;

            mState = UIModulesState.init;
        }

        /// <summary>
        /// Unregisters the same three events and drops the receiver; the window itself is not
        /// closed here.
        /// </summary>
        public void UnInit()
        {
            mEventHandle.UnregisterEvent(EEventName.EN_UpdateLTSJInfo);
            mEventHandle.UnregisterEvent(EEventName.EN_UpdateLTSJWenZiExp);
            mEventHandle.UnregisterEvent(EEventName.EN_UpdateLTSJBaoXiangState);
            mEventHandle = null;

            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// A second Open while already open returns early, so handlers are not attached twice to
        /// the same widgets.
        /// </summary>
        public void Open()
        {
            //防止打开多次
            if (UIModulesState.open == mState)
            {
                return;
            }

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
            mUI2DBase.Show("");

            // Both the close button and the full-screen backdrop close the window.
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mClose).gameObject).onClick += OnCloseClicked;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mQuanPingZhuDang).gameObject).onClick += OnCloseClicked;

            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mHelp).gameObject).onClick += OnHelp;

            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mRoleModelRotateArea).gameObject).onDrag += UI3DModelDrag;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mRoleModelRotateArea).gameObject).onClick += UI3DModelClicked;

            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mGetShenJiangButton).gameObject).onClick += OnGetShenJiangButton;

            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mTryGoodLuckButton).gameObject).onClick += OnTryGoodLuckButton;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mTryGoodLuck10Button).gameObject).onClick += OnTryGoodLuck10Button;

            // The four reward boxes share the same handlers; each handler works out which box was
            // hit from the clicked object's parent name.
            UIEventListener eventListener1 = UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(string.Format(mReward, 0)).gameObject);
            eventListener1.onClick += OnGetReward;
            eventListener1.onPress += OnPressReward;

            UIEventListener eventListener2 = UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(string.Format(mReward, 1)).gameObject);
            eventListener2.onClick += OnGetReward;
            eventListener2.onPress += OnPressReward;

            UIEventListener eventListener3 = UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(string.Format(mReward, 2)).gameObject);
            eventListener3.onClick += OnGetReward;
            eventListener3.onPress += OnPressReward;

            UIEventListener eventListener4 = UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(string.Format(mReward, 3)).gameObject);
            eventListener4.onClick += OnGetReward;
            eventListener4.onPress += OnPressReward;

            // The state is set to open before Refresh because Refresh may call Close, which only
            // acts while open. When mInfo is missing the new window is torn down at once.
            mState = UIModulesState.open;

            Refresh();
        }

        public void Close()
        {
            //防止重复关闭
            if (UIModulesState.open == mState)
            {
                for (; particleCList.Count != 0; )
                {
                    particleCList[0].Dispose();
                    particleCList.RemoveAt(0);
                }

                if (mUIWuJiangModel != null)
                {
                    Singleton<UIModelManager>.GetSingleton().RemoveUIRender(mUIWuJiangModel);
                    mUIWuJiangModel = null;
                }

                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;

                mState = UIModulesState.close;
            }
        }

        public void OnCloseClicked(GameObject go)
        {
            Close();
        }

        public void OnHelp(GameObject go)
        {
            Singleton<UIModulesManager>.GetSingleton().CommonGuiZeShuoMing.ShowCommonGuiZeShuoMing("xianshishengjiang");
        }

        /// <summary>
        /// Rebuilds every widget from mInfo. Open and onEvent both call it, and it also re-enables
        /// the draw buttons' colliders that the draw handlers disabled after sending a request.
        /// </summary>
        public void Refresh()
        {
            if (mInfo == null || mInfo.ActiveID == 0)
            {
                Close();
                return;
            }

            // Without a config for the character ID the method stops here and leaves the rest of
            // the window as it was.
            WuJiangPropertyCfg cfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)mInfo.WuJiangID);
            if (cfg == null)
            {
                return;
            }

            //3D模型
            if (mUIWuJiangModel != null)
            {
                // Only runs when a model render exists; it points the model texture at that
                // render's output.
                mUI2DBase.GameObject.transform.FindChild(mRoleModel).GetComponent<UITexture>().mainTexture = mUIWuJiangModel.renderTexture;
            }

            //标题
            mUI2DBase.GameObject.transform.FindChild(mRoleName).GetComponent<UILabel>().text = cfg.strName;

            //5星
            for (int j = 1; j <= WuJiangUpStarProperty.GetStarViewCount(mInfo.WuJiangStar); j++)
            {
                // Star widgets are numbered from 1: with a view count of 3 the loop updates Star1,
                // Star2 and Star3.
                string ResPath = mStarPrefix + j.ToString();
                UISprite star = mUI2DBase.GameObject.transform.FindChild(ResPath).GetComponent<UISprite>();
                WuJiangUpStarProperty.UpdateWuJiangStarIcon(mInfo.WuJiangStar, j, star);
            }

            //四种文字
            {
                // A slot name of "NULL" is shown as an empty label. Each of the four slots is
                // handled the same way.
                string txt1 = mInfo.ImageName[0];
                if (txt1 == "NULL")
                {
                    txt1 = "";
                }
                mUI2DBase.GameObject.transform.FindChild(string.Format(mTypeText, 0)).GetComponent<UILabel>().text = txt1;

                string txt2 = mInfo.ImageName[1];
                if (txt2 == "NULL")
                {
                    txt2 = "";
                }
                mUI2DBase.GameObject.transform.FindChild(string.Format(mTypeText, 1)).GetComponent<UILabel>().text = txt2;

                string txt3 = mInfo.ImageName[2];
                if (txt3 == "NULL")
                {
                    txt3 = "";
                }
                mUI2DBase.GameObject.transform.FindChild(string.Format(mTypeText, 2)).GetComponent<UILabel>().text = txt3;

                string txt4 = mInfo.ImageName[3];
                if (txt4 == "NULL")
                {
                    txt4 = "";
                }
                mUI2DBase.GameObject.transform.FindChild(string.Format(mTypeText, 3)).GetComponent<UILabel>().text = txt4;
            }

            //四种文字进度条
            int maxWenZiExp = mInfo.WenZiMaxExp;
            // The bar value is exp divided by the maximum, e.g. 30 of 100 gives 0.3 and the label
            // "30/100"; at or above the maximum the label shows a fixed table string.
            for (int i = 0; i < mInfo.WenZiExp.Count; i++)
            {
                int exp = mInfo.WenZiExp[i];
                mUI2DBase.GameObject.transform.FindChild(string.Format(mTypeProgress, i)).GetComponent<UIProgressBar>().value = (float)exp / (float)maxWenZiExp;
                if (exp >= maxWenZiExp)
                {
                    mUI2DBase.GameObject.transform.FindChild(string.Format(mTypeProgressValue, i)).GetComponent<UILabel>().text = StrTable.getStr(100231);
                }
                else
                {
                    mUI2DBase.GameObject.transform.FindChild(string.Format(mTypeProgressValue, i)).GetComponent<UILabel>().text = string.Format("{0}/{1}", exp, maxWenZiExp);
                }
            }

            //刷新次数
            if (mInfo.FreeTimes == 0)
            {
                // With no free tries left the free marker is hidden and the cost is shown with
                // group separators, e.g. 1500 as "1,500" in an English culture.
                mUI2DBase.GameObject.transform.FindChild(mTryGoodLuckFree).gameObject.SetActive(false);
                mUI2DBase.GameObject.transform.FindChild(mTryGoodLuckCost).gameObject.SetActive(true);
                mUI2DBase.GameObject.transform.FindChild(mTryGoodLuckCost).GetComponent<UILabel>().text = mInfo.CostZuanShi.ToString("N0");
            }
            else
            {
                mUI2DBase.GameObject.transform.FindChild(mTryGoodLuckFree).gameObject.SetActive(true);
                mUI2DBase.GameObject.transform.FindChild(mTryGoodLuckCost).gameObject.SetActive(false);
            }

            mUI2DBase.GameObject.transform.FindChild(mTryGoodLuck10Cost).gameObject.SetActive(true);
            mUI2DBase.GameObject.transform.FindChild(mTryGoodLuck10Cost).GetComponent<UILabel>().text = mInfo.TenCostZuanShi.ToString("N0");

            // Re-enabling the colliders here lets the draw buttons be clicked again once new data
            // arrives after a request.
            mUI2DBase.GameObject.transform.FindChild(mTryGoodLuckButton).GetComponent<BoxCollider>().enabled = true;
            mUI2DBase.GameObject.transform.FindChild(mTryGoodLuck10Button).GetComponent<BoxCollider>().enabled = true;

            //传奇描述
            mUI2DBase.GameObject.transform.FindChild(mDesc).GetComponent<UILabel>().text = mInfo.Desc.Replace("\\n", "\n");

            //4个宝箱
            for (int i = 0; i < mInfo.PrizeGoodsState.Count; i++)
            {
                // State 0 shows the plain label and a closed, still box; state 1 shows a status
                // text and plays the rotation tween; state 2 shows the open box with the tween
                // reset. Only state 1 lets OnGetReward send a claim.
                int state = mInfo.PrizeGoodsState[i];
                if (state == 0)
                {
                    mUI2DBase.GameObject.transform.FindChild(string.Format(mRewardLabelAlreadyGet, i)).gameObject.SetActive(false);
                    mUI2DBase.GameObject.transform.FindChild(string.Format(mRewardLabel, i)).gameObject.SetActive(true);
                    CommonUtils.SetIcon(mUI2DBase.GameObject.transform.FindChild(string.Format(mReward, i)).GetComponent<UISprite>(), mBaoXiangGuan);
                    TweenRotation tween = mUI2DBase.GameObject.transform.FindChild(string.Format(mReward, i)).GetComponent<TweenRotation>();
                    tween.ResetToBeginning();
                    tween.enabled = false;
                }
                else if (state == 1)
                {
                    mUI2DBase.GameObject.transform.FindChild(string.Format(mRewardLabel, i)).gameObject.SetActive(false);
                    mUI2DBase.GameObject.transform.FindChild(string.Format(mRewardLabelAlreadyGet, i)).gameObject.SetActive(true);
                    mUI2DBase.GameObject.transform.FindChild(string.Format(mRewardLabelAlreadyGet, i)).GetComponent<UILabel>().text = StrTable.getStr(100360);
                    CommonUtils.SetIcon(mUI2DBase.GameObject.transform.FindChild(string.Format(mReward, i)).GetComponent<UISprite>(), mBaoXiangGuan);
                    TweenRotation tween = mUI2DBase.GameObject.transform.FindChild(string.Format(mReward, i)).GetComponent<TweenRotation>();
                    tween.enabled = true;
                    tween.PlayForward();
                }
                else if (state == 2)
                {
                    mUI2DBase.GameObject.transform.FindChild(string.Format(mRewardLabel, i)).gameObject.SetActive(false);
                    mUI2DBase.GameObject.transform.FindChild(string.Format(mRewardLabelAlreadyGet, i)).gameObject.SetActive(true);
                    mUI2DBase.GameObject.transform.FindChild(string.Format(mRewardLabelAlreadyGet, i)).GetComponent<UILabel>().text = StrTable.getStr(100243);
                    CommonUtils.SetIcon(mUI2DBase.GameObject.transform.FindChild(string.Format(mReward, i)).GetComponent<UISprite>(), mBaoXiangKai);
                    TweenRotation tween = mUI2DBase.GameObject.transform.FindChild(string.Format(mReward, i)).GetComponent<TweenRotation>();
                    tween.ResetToBeginning();
                    tween.enabled = false;
                }
            }

            //神将状态
            if (mInfo.WuJiangState == 1)
            {
                // In state 1 the draw buttons give way to the claim button, which is the only
                // state in which OnGetShenJiangButton sends a request.
                mUI2DBase.GameObject.transform.FindChild(mTryGoodLuckButton).gameObject.SetActive(false);
                mUI2DBase.GameObject.transform.FindChild(mTryGoodLuck10Button).gameObject.SetActive(false);
                mUI2DBase.GameObject.transform.FindChild(mGetShenJiangButton).gameObject.SetActive(true);

                mUI2DBase.GameObject.transform.FindChild(mGetShenJiangLabel).GetComponent<UILabel>().text = StrTable.getStr(100361);
            }
            else if (mInfo.WuJiangState == 2)
            {
                mUI2DBase.GameObject.transform.FindChild(mTryGoodLuckButton).gameObject.SetActive(false);
                mUI2DBase.GameObject.transform.FindChild(mTryGoodLuck10Button).gameObject.SetActive(false);
                mUI2DBase.GameObject.transform.FindChild(mGetShenJiangButton).gameObject.SetActive(true);

                mUI2DBase.GameObject.transform.FindChild(mGetShenJiangLabel).GetComponent<UILabel>().text = StrTable.getStr(100243);

                // Switches the button to the grey version of its atlas. "Grey" is stripped before
                // being appended, so refreshing twice still yields, e.g., "CommonGrey" and not
                // "CommonGreyGrey".
                UISprite mGetShenJiangSprite = mUI2DBase.GameObject.transform.FindChild(string.Format(mGetShenJiangButton)).GetComponent<UISprite>();
                string _atlas = mGetShenJiangSprite.atlas.name.Replace("Grey", "");
                _atlas += "Grey";
                CommonUtils.SetIcon(mGetShenJiangSprite, _atlas, mGetShenJiangSprite.spriteName);
            }
        }

        /// <summary>
        /// Rotates the model by half the horizontal drag, in the opposite direction: a 20-unit drag
        /// to the right turns it by -10.
        /// </summary>
        private void UI3DModelDrag(GameObject obj, Vector2 delta)
        {
            if (mUIWuJiangModel != null)
            {
                mUIWuJiangModel.RotateAroundY(-delta.x * 0.5f);
            }
        }

        /// <summary>
        /// Plays the next animation and wraps the index: 0, 1, 0 and so on. The index advances even
        /// when no model is present.
        /// </summary>
        private void UI3DModelClicked(GameObject obj)
        {
            if (mUIWuJiangModel != null)
            {
                mUIWuJiangModel.PlayAnimation(arrAni[aniIndex]);
            }
            aniIndex++;
            if (aniIndex >= arrAni.Length)
            {
                aniIndex = 0;
            }
        }

        /// <summary>
        /// Box position 4 stands for the character itself; the same value comes back in the
        /// box-state event and is handled there.
        /// </summary>
        private void OnGetShenJiangButton(GameObject go)
        {
            if (mInfo.WuJiangState == 1)
            {
                CMsgGetLTSJPrize cmd = new CMsgGetLTSJPrize();
                cmd.PrizePos = 4;
                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgGetLTSJPrize, cmd);
            }
        }

        /// <summary>
        /// With no free tries and less currency than the single cost, a message box offers to open
        /// the payment view and nothing is sent. Otherwise the request goes out and the button's
        /// collider stays off until the next Refresh.
        /// </summary>
        private void OnTryGoodLuckButton(GameObject go)
        {
            if (mInfo.FreeTimes == 0 && PlayState.mainPlayer.Attribute.mCurRMB < mInfo.CostZuanShi)
            {
                Singleton<MsgBox>.GetSingleton().ShowOneButtonCancle(StrTable.getStr(100026),
                                                                     StrTable.getStr(100362),
                                                                     "",
                                                                     StrTable.getStr(100361),
                                                                     (self) =>
                                                                     {
                                                                         Event evt1 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_VIP_UI);
                                                                         evt1.AddParam("type", VIPUIType.PAY);
                                                                         Singleton<EventManager>.GetSingleton().PostEvent(evt1);
                                                                         Singleton<MsgBox>.GetSingleton().Hide(self);
                                                                     },
                                                                     (self) =>
                                                                     {
                                                                         Singleton<MsgBox>.GetSingleton().Hide(self);
                                                                     });
                return;
            }

            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestLTSJExp);

            mUI2DBase.GameObject.transform.FindChild(mTryGoodLuckButton).GetComponent<BoxCollider>().enabled = false;
        }

        /// <summary>
        /// The ten-times draw ignores free tries and checks only the ten-times cost; after sending,
        /// its collider stays off until the next Refresh.
        /// </summary>
        private void OnTryGoodLuck10Button(GameObject go)
        {
            if (PlayState.mainPlayer.Attribute.mCurRMB < mInfo.TenCostZuanShi)
            {
                Singleton<MsgBox>.GetSingleton().ShowOneButtonCancle(StrTable.getStr(100026),
                                                                     StrTable.getStr(100362),
                                                                     "",
                                                                     StrTable.getStr(100361),
                                                                     (self) =>
                                                                     {
                                                                         Event evt1 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_VIP_UI);
                                                                         evt1.AddParam("type", VIPUIType.PAY);
                                                                         Singleton<EventManager>.GetSingleton().PostEvent(evt1);
                                                                         Singleton<MsgBox>.GetSingleton().Hide(self);
                                                                     },
                                                                     (self) =>
                                                                     {
                                                                         Singleton<MsgBox>.GetSingleton().Hide(self);
                                                                     });
                return;
            }
            
            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestLTSJExpTen);

            mUI2DBase.GameObject.transform.FindChild(mTryGoodLuck10Button).GetComponent<BoxCollider>().enabled = false;
        }

        private void OnGetReward(GameObject go)
        {
            // The parent is "Reward0" to "Reward3", so the character at position 6 is the box
            // index, e.g. "Reward2" gives 2. This only holds for single-digit indices.
            int rewardIndex = Convert.ToInt32(go.transform.parent.name.Substring(6, 1));
            if (mInfo.PrizeGoodsState[rewardIndex] == 1)
            {
                CMsgGetLTSJPrize cmd = new CMsgGetLTSJPrize();
                cmd.PrizePos = rewardIndex;
                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgGetLTSJPrize, cmd);
            }
        }

        /// <summary>
        /// On press, shows the tooltip for the box's goods at the mouse position when a goods name
        /// is set; on release, closes the tooltip.
        /// </summary>
        private void OnPressReward(GameObject go, bool state)
        {
            if (state)
            {
                int rewardIndex = Convert.ToInt32(go.transform.parent.name.Substring(6, 1));
                if (mInfo != null)
                {
                    string name = mInfo.PrizeGoodsName[rewardIndex];
                    if (!string.IsNullOrEmpty(name))
                    {
                        Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Show(name, new Vector2(Input.mousePosition.x, Input.mousePosition.y));
                    }
                }
            }
            else
            {
                Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Close();
            }
        }

        /* 第几个文字框,延时时间 */
        private IEnumerator PlayWenZiExpEffect(int pos, float timeDelay)
        {
            // Waits in real time, so the delay also passes when time scale is zero.
            yield return new WaitForSecondsRealtime(timeDelay);

            if (UIModulesState.open == mState)
            {
                // Alternates the variant column for this slot, starting from 0.
                if (++indexs[pos] > 1)
                {
                    indexs[pos] = 0;
                }

                particleCList.Add(new ParticleControl(particleNames[pos, indexs[pos]], mUI2DBase));

                // Half a second after the trajectory effect, the corner effect for the same slot
                // is spawned.
                GameManager.GetSingleton().StartCoroutine(PlayRightWenZiExpEffect(pos, 0.5f));
            }
        }

        /* 第几个文字框的右下角,延时时间 */
        private IEnumerator PlayRightWenZiExpEffect(int pos, float timeDelay)
        {
            yield return new WaitForSecondsRealtime(timeDelay);

            // The window may have closed during the wait, in which case no effect is created.
            if (UIModulesState.open == mState)
            {
                particleCList.Add(new ParticleControl(rightParticleNames[pos], mUI2DBase));
            }
        }

        /// <summary>
        /// Ticks effects and refreshes the countdown; it does nothing unless the window is open.
        /// </summary>
        public void Update(float delta)
        {
            if (UIModulesState.open != mState)
            {
                return;
            }

            // The loop breaks after removing an entry, so at most one finished effect is disposed
            // per call and the rest wait for later frames.
            for (int i = 0; i < particleCList.Count; i++)
            {
                particleCList[i].Update(delta);
                if (particleCList[i].IsOver())
                {
                    particleCList[i].Dispose();
                    particleCList.RemoveAt(i);
                    break;
                }
            }

            //倒计时
            if (mInfo != null)
            {
                if (!string.IsNullOrEmpty(mInfo.EndTime))
                {
                    DateTime dTimeNow = CommonUtils.TimeNow;
                    // EndTime must match "yyyy-MM-dd HH:mm:ss" exactly, or ParseExact throws.
                    DateTime dTimeEnd = DateTime.ParseExact(mInfo.EndTime, "yyyy-MM-dd HH:mm:ss", null);
                    float temp = (float)(dTimeEnd - dTimeNow).TotalSeconds;
                    // Remaining seconds are truncated to an int, so the label text is rebuilt
                    // about once per second.
                    if(huoDongShiJian != (int)temp)
                    {
                        huoDongShiJian = (int)temp;

                        //活动时间
                        if(huoDongShiJian <= 0)
                        {
                            mUI2DBase.GameObject.transform.FindChild(mHuoDongShiJian).GetComponent<UILabel>().text = StrTable.getStr(100285);
                        }
                        else
                        {
                            string result = StrTable.getStr(100284);
                            DateTime dt = CommonUtils.TimeNow;
                            if (dTimeEnd <= dt)
                            {
                                result = StrTable.getStr(100285);
                            }

                            TimeSpan ts = dTimeEnd - dt;
                            // The largest non-zero unit picks the format: 1 day 3 h 5 min uses the
                            // days form with (1, 3, 5); 0 days 2 h 10 min uses the hours form with
                            // (2, 10); under a minute only the seconds are shown.
                            if (ts.Days > 0)
                            {
                                result = string.Format(result, string.Format(StrTable.getStr(100065), ts.Days, ts.Hours, ts.Minutes));
                            }
                            else if (ts.Hours > 0)
                            {
                                result = string.Format(result, string.Format(StrTable.getStr(100066), ts.Hours, ts.Minutes));
                            }
                            else
                            {
                                if (ts.Minutes > 0)
                                {
                                    result = string.Format(result, string.Format(StrTable.getStr(100067), ts.Minutes));
                                }
                                else
                                {
                                    result = string.Format(result, string.Format(StrTable.getStr(100068), ts.Seconds));
                                }
                            }

                            mUI2DBase.GameObject.transform.FindChild(mHuoDongShiJian).GetComponent<UILabel>().text = result;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Ignores all events while the window is not open. It always returns false.
        /// </summary>
        private bool onEvent(Event evt)
        {
            if (UIModulesState.open == mState)
            {
                EEventName name = evt.GetName();
                if (name == EEventName.EN_UpdateLTSJInfo)
                {
                    Refresh();
                }
                else if (name == EEventName.EN_UpdateLTSJWenZiExp)
                {
                    CMsgUpdateLTSJWenZiExp cmd = (CMsgUpdateLTSJWenZiExp)evt.GetParam("CMsgUpdateLTSJWenZiExp");

                    // Slots fire 0.1 s apart in list order, e.g. positions [2, 0, 3] start after
                    // 0, 0.1 and 0.2 seconds.
                    for (int i = 0; i < cmd.WenZiPos.Count; i++)
                    {
                        float delay = i * 0.1f;
                        GameManager.GetSingleton().StartCoroutine(PlayWenZiExpEffect(cmd.WenZiPos[i], delay));
                    }
                }
                else if (name == EEventName.EN_UpdateLTSJBaoXiangState)
                {
                    CMsgUpdateLTSJBaoXiangState cmd = (CMsgUpdateLTSJBaoXiangState)evt.GetParam("CMsgUpdateLTSJBaoXiangState");

                    // Position 4 updates the character state. State 2 posts an event to open the
                    // character view, with fragment parameters added only when the fragment count
                    // is non-zero.
                    if (cmd.BaoXaingPos == 4)
                    {
                        mInfo.WuJiangState = cmd.BaoXaingState;

                        if (mInfo.WuJiangState == 2)
                        {
                            WuJiangPropertyCfg cfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)mInfo.WuJiangID);
                            //发事件打开刷新界面
                            Event evt1 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_SG_VIEW_WUJIANG_UI);
                            evt1.AddParam("Type", 1);
                            evt1.AddParam("DisPlayName", cfg.strName);
                            evt1.AddParam("ModeName", cfg.strModel);
                            if (mInfo.WuJiangSuiPianCount != 0)
                            {
                                evt1.AddParam("StarCount", mInfo.WuJiangStar);
                                evt1.AddParam("IsSuiPian", true);
                                evt1.AddParam("SuiPianCount", mInfo.WuJiangSuiPianCount);
                            }
                            else
                            {
                                evt1.AddParam("StarCount", mInfo.WuJiangStar);
                            }

                            evt1.AddParam("WuJiangCfg", cfg);
                            evt1.AddParam("HeroDingWei", cfg.mDingWeiDesc);
                            evt1.AddParam("HeroDesc", cfg.mLifeDesc);
                            Singleton<EventManager>.GetSingleton().PostEvent(evt1);
                        }
                    }
                    else
                    {
                        // Positions 0 to 3 update a box state. When a box turns to state 2, a
                        // short prompt shows the goods name and count, with a different message
                        // for character-fragment goods.
                        mInfo.PrizeGoodsState[cmd.BaoXaingPos] = cmd.BaoXaingState;
                        if (mInfo.PrizeGoodsState[cmd.BaoXaingPos] == 2)
                        {
                            string goodsName = mInfo.PrizeGoodsName[cmd.BaoXaingPos];
                            int goodsNum = mInfo.PrizeGoodsNum[cmd.BaoXaingPos];
                            GoodsPropertyCfg propertyCfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(goodsName);
                            if (propertyCfg != null)
                            {
                                Event msgEvt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                                if (propertyCfg.mAttribute == PublicEnum.EGoodsPropertyType.EPT_WUJIANG_SUIPIAN)
                                {
                                    msgEvt.AddParam("MSG", string.Format(StrTable.getStr(100190), CommonUtils.GoodsOrEquipColorText(goodsName), goodsNum.ToString()));
                                }
                                else
                                {
                                    msgEvt.AddParam("MSG", string.Format(StrTable.getStr(100036), CommonUtils.GoodsOrEquipColorText(goodsName), goodsNum.ToString()));
                                }
                                Singleton<EventManager>.GetSingleton().PostEvent(msgEvt);
                            }
                        }
                    }

                    // Redraws the whole window after either branch so the new states show at once.
                    Refresh();
                }
            }

            return false;
        }
    }
}
