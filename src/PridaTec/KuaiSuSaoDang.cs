/*
 * Runs a panel for one stage, given by guanKaID and nandu, and one target item given by its name.
 * Open records these and the wanted count, takes a snapshot of the player's current holding of the
 * item, and builds up to five drop previews from the stage's RegionDropPropertyCfg. It also
 * restores a check toggle from a player variable. While open, events refresh the TiLi label, the
 * play-times label and the remaining wanted count, which shrinks by whatever the holding grows by.
 * SaoDangOnClick sends the request with a 3 second throttle. Close saves the toggle and frees
 * every item info and item UI.
 */
using NetProto;
using System;
using System.Collections.Generic;
using UnityEngine;


namespace PridaTec
{
	public class KuaiSuSaoDang : BaseUI
	{
		/// <summary>
		/// Prefab name. The remaining strings are child paths under its Back node.
		/// </summary>
		private string mUIName = "KuaiShuSaoDang";
		private string mTiLi = "Back/TiLi";
		private string mAddTiLi = "Back/AddTiLi";
		private string mCloseBtn = "Back/Close";
		private string mGoodsItem = "Back/Goods/Item";

		private string mSpecialGoods = "Back/SpecialGoods";
		private string mSpecialGoodsDes = "Back/SpecialGoodsDes";

		private string mMulitySaoDang = "Back/MulitySaoDang";
		private string mMulitySaoDangCheck = "Back/MulitySaoDang/Sprite";
		private string mMulitySaoDangLabel = "Back/MulitySaoDang/Label";
		private string mSaoDangBtn = "Back/SaoDang";

        /// <summary>
        /// Per-open state, created in Open and destroyed in Close.
        /// </summary>
        private class NonPersistenLogicMember
        {
            /// <summary>
            /// Filled by cfg.GetDropViewInfo. Each entry is returned to AnyItemInfoManager before
            /// the list is dropped.
            /// </summary>
            public List<AnyItemInfo> mDropItemInfo;
            /// <summary>
            /// Entry 0 wraps the Goods/Item template; later entries are clones made in Open.
            /// </summary>
            public List<AnyItemUI> mDropItemUI = new List<AnyItemUI>();
            public AnyItemInfo mSpecialDropItemInfo;
            public AnyItemUI mSpecialDropItemUI;
            public int mGuanKaID = 0;
            public int mNanDu = 0;
            /// <summary>
            /// Item key used for the goods-list lookup, the goods-event filter and the special item
            /// slot.
            /// </summary>
            public string mOriName = "";
            /// <summary>
            /// Amount still wanted. It drops as the holding grows and never goes below 0.
            /// </summary>
            public int mNeedCount = 0;
            /// <summary>
            /// Last observed holding of mOriName, the baseline for measuring the next gain.
            /// </summary>
            public int mOldHoldCount = 0;
            /// <summary>
            /// realtimeSinceStartup of the last accepted request. Starting at 0, it only blocks
            /// clicks in the first 3 seconds after startup.
            /// </summary>
            public float mSaoDangTime = 0;

            /// <summary>
            /// Returns each drop info to the manager and destroys every item UI, then frees the
            /// special item's info and UI. It expects RefreshCount to have created that special
            /// pair.
            /// </summary>
            public void Destory()
            {
                if (mDropItemInfo != null)
                {
                    for (int i = 0; i < mDropItemInfo.Count; i++)
                    {
                        Singleton<AnyItemInfoManager>.GetSingleton().DeleteAnyItemInfo(mDropItemInfo[i]);
                    }
                    mDropItemInfo.Clear();
                    mDropItemInfo = null;
                }
                for (int i = 0; i < mDropItemUI.Count; i++)
                {
                    mDropItemUI[i].Destory();
                }
                mDropItemUI.Clear();
                mDropItemUI = null;
                Singleton<AnyItemInfoManager>.GetSingleton().DeleteAnyItemInfo(mSpecialDropItemInfo);
                mSpecialDropItemInfo = null;
                mSpecialDropItemUI.Destory();
                mSpecialDropItemUI = null;
            }
        }

        private class PersistenLogicMember
        {
        }

        /// <summary>
        /// These subscriptions exist only while open, because every handler in OnEvent touches the
        /// per-open state.
        /// </summary>
        private void RegistNonPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_VP_UPDATE);
            mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_SET_GOODS);
            mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_ADD_GOODS);
            mEventReceiver.RegisterEvent(EEventName.EN_SAODANG_RET);
            mEventReceiver.RegisterEvent(EEventName.EN_FB_PLAY_TIMES_UPDATE);
        }

        private void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_VP_UPDATE);
            mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_SET_GOODS);
            mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_ADD_GOODS);
            mEventReceiver.UnregisterEvent(EEventName.EN_SAODANG_RET);
            mEventReceiver.UnregisterEvent(EEventName.EN_FB_PLAY_TIMES_UPDATE);
        }

        private void RegistPersistenEvent()
        {
        }

        private void UnRegistPersistenEvent()
        {
        }

        private NonPersistenLogicMember mNonPersistenLogicMember = null;
        private PersistenLogicMember mPersistenLogicMember = null;
        private EventReceiver mEventReceiver = null;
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

        /// <summary>
        /// Copies the player's count of mOriName into mOldHoldCount. If the item is missing from
        /// the goods list, the previous value stays, which is 0 on a fresh open.
        /// </summary>
        private void GetOldHoldCount()
        {
            MainPlayerGoodsInfo info = null;
            PlayState.mainPlayer.Attribute.mGoodsList.TryGetValue(mNonPersistenLogicMember.mOriName, out info);
            if (info != null)
            {
                mNonPersistenLogicMember.mOldHoldCount = info.mCount;
            }
        }
        //needCount 需要被记录的数量
        //保存当前的数量，不然扫荡结束之后所获取的数量就不知道了
        public void Open(int guanKaID, int nandu, string oriName, int needCount)
        {
            // Ignored while already open.
            if (mState == UIModulesState.open)
                return;

            // State is filled before any UI is built, because GetOldHoldCount and the refresh
            // helpers read it.
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mNonPersistenLogicMember.mGuanKaID = guanKaID;
            mNonPersistenLogicMember.mNanDu = nandu;
            mNonPersistenLogicMember.mOriName = oriName;
            mNonPersistenLogicMember.mNeedCount = needCount;
            // Snapshot taken before any request, so later goods events can measure the gain.
            GetOldHoldCount();

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1920, UI2DBase.IntractiveWhitSceneType.Default);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this,
                                                            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mCloseBtn).gameObject,
                                                            (int)UIButtonDelayMgr.ButtonType.BT_Normal,
                                                            this.CloseOnClick);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this,
                                                            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mAddTiLi).gameObject,
                                                            (int)UIButtonDelayMgr.ButtonType.BT_Normal,
                                                            this.AddTiLi);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this,
                                                            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mMulitySaoDang).gameObject,
                                                            (int)UIButtonDelayMgr.ButtonType.BT_Mask,
                                                            this.MulitySaoDangOnCheck);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this,
                                                            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mSaoDangBtn).gameObject,
                                                            (int)UIButtonDelayMgr.ButtonType.BT_Normal,
                                                            this.SaoDangOnClick);

            RefrehTiLi();
            // Config key combining stage and difficulty, e.g. guanKaID 12 with nandu 3 gives 123.
            // RefreshMulitySaoDangLabel uses the same formula.
            int fbID = guanKaID * 10 + nandu;
            RegionDropPropertyCfg cfg = Singleton<RegionDropPropertyCfgMgr>.GetSingleton().GetPropertyCfg(fbID);
            // The template becomes entry 0. The loop below adds clones only when the list is too
            // short.
            mNonPersistenLogicMember.mDropItemUI.Add(new AnyItemUI(this, CommonUtils.GetGameObject(mUI2DBase.GameObject, mGoodsItem), null));
            int count;
            if (mNonPersistenLogicMember.mDropItemInfo != null)
            {
                for (int i = 0; i < mNonPersistenLogicMember.mDropItemInfo.Count; i++)
                {
                    Singleton<AnyItemInfoManager>.GetSingleton().DeleteAnyItemInfo(mNonPersistenLogicMember.mDropItemInfo[i]);
                }
                mNonPersistenLogicMember.mDropItemInfo.Clear();
                mNonPersistenLogicMember.mDropItemInfo = null;
            }
            mNonPersistenLogicMember.mDropItemInfo = cfg.GetDropViewInfo();
            // At most five drops are shown, e.g. eight drop infos still fill only five slots.
            count = mNonPersistenLogicMember.mDropItemInfo.Count > 5 ? 5 : mNonPersistenLogicMember.mDropItemInfo.Count;
            for (int i = 0; i < count; i++)
            {
                // A missing slot is cloned from the template under the same parent, at x = -159.4
                // + 97.69 * i. For example, slot 2 sits at about 35.98.
                if (mNonPersistenLogicMember.mDropItemUI.Count <= i)
                {
                    GameObject temp = GameObject.Instantiate(mNonPersistenLogicMember.mDropItemUI[0].mRoot) as GameObject;
                    temp.transform.parent = mNonPersistenLogicMember.mDropItemUI[0].mRoot.transform.parent;
                    temp.transform.localPosition = new Vector3(-159.4f + 97.69f * i, 42.1f, 0);
                    temp.transform.localScale = new Vector3(1, 1, 1);
                    mNonPersistenLogicMember.mDropItemUI.Add(new AnyItemUI(this, temp, null));
                }
                mNonPersistenLogicMember.mDropItemUI[i].Refresh(mNonPersistenLogicMember.mDropItemInfo[i]);
                CommonUtils.VisableByRot(mNonPersistenLogicMember.mDropItemUI[i].mRoot, true);
            }
            // Hides any item UI past the number of drop infos.
            for (int i = mNonPersistenLogicMember.mDropItemInfo.Count; i < mNonPersistenLogicMember.mDropItemUI.Count; i++)
            {
                CommonUtils.VisableByRot(mNonPersistenLogicMember.mDropItemUI[i].mRoot, false);
            }
            // Builds the special item slot and its description.
            RefreshCount();
            // The toggle's check mark is shown only when the player variable equals "1".
            string varisStr = PlayState.mainPlayer.GetPlayerVaris("KSSDDC");
            CommonUtils.GetGameObject(mUI2DBase, mMulitySaoDangCheck).SetActive((varisStr.Equals("1")));
            RefreshMulitySaoDangLabel();

            mUI2DBase.Show("");


            mState = UIModulesState.open;

            RegistUpdate();
            RegistNonPersistenEvent();

			OpenPost ();
        }

        /// <summary>
        /// Creates a new AnyItemInfo and AnyItemUI for mOriName from its GoodsPropertyCfg, then
        /// writes the description. When mNeedCount is above 0 it uses string 100684 with the
        /// coloured name and the count; otherwise it uses string 100685 with the name only.
        /// </summary>
        private void RefreshCount()
        {
            GoodsPropertyCfg goodsPropertyCfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mNonPersistenLogicMember.mOriName);
            mNonPersistenLogicMember.mSpecialDropItemInfo = Singleton<AnyItemInfoManager>.GetSingleton().CreateAnyItemInfo();
            goodsPropertyCfg.ConvertBaseInfoToAnyItemInfo(mNonPersistenLogicMember.mSpecialDropItemInfo);
            mNonPersistenLogicMember.mSpecialDropItemUI = new AnyItemUI(this, CommonUtils.GetGameObject(mUI2DBase.GameObject, mSpecialGoods), mNonPersistenLogicMember.mSpecialDropItemInfo);
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mSpecialGoodsDes).text = mNonPersistenLogicMember.mNeedCount > 0 ?
                                                                                  string.Format(StrTable.getStr(100684, "Code.txt"), CommonUtils.GoodsOrEquipColorText(mNonPersistenLogicMember.mOriName), mNonPersistenLogicMember.mNeedCount) :
                                                                                  string.Format(StrTable.getStr(100685, "Code.txt"), CommonUtils.GoodsOrEquipColorText(mNonPersistenLogicMember.mOriName));
        }

        /// <summary>
        /// Formats string 100686 with GuanKaXiangXiUI.GetPlayTimes, using the same guanKaID * 10 +
        /// nandu key as Open.
        /// </summary>
        private void RefreshMulitySaoDangLabel()
        {
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mMulitySaoDangLabel).text = 
                string.Format(StrTable.getStr (100686,"Code.txt"), GuanKaXiangXiUI.GetPlayTimes(mNonPersistenLogicMember.mGuanKaID * 10 + mNonPersistenLogicMember.mNanDu));
        }

        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                // The check state is read and saved as "1" or "0" first, because the object that
                // holds it is destroyed further down.
                string varisStr = CommonUtils.GetGameObject(mUI2DBase, mMulitySaoDangCheck).activeSelf ?
                    "1" : "0";
                PlayState.mainPlayer.SetPlayerVaris("KSSDDC", varisStr);

                UnRegistUpdate();
                UnRegistNonPersistenEvent();

                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;

                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;

                mState = UIModulesState.close;
				ClosePost ("");
            }
        }

        bool OnEvent(Event evt)
        {
            // Returns false for every event.
            EEventName name = evt.GetName();
            switch (name)
            {
                case EEventName.EN_MAINPLAYER_VP_UPDATE:
                    RefrehTiLi();
                    RefreshMulitySaoDangLabel();
                    break;
                case EEventName.EN_MAINPLAYER_ADD_GOODS:
                // Only goods events for mOriName count. The gain since the last snapshot is taken
                // off mNeedCount: with holding 4 and need 10, a new count of 7 leaves need 7. Need
                // 2 with a gain of 3 is floored to 0. A fall in holding raises the need instead.
                case EEventName.EN_MAINPLAYER_SET_GOODS:
                    {
                        string oriName = Convert.ToString(evt.GetParam("oriName"));
                        Convert.ToInt32(evt.GetParam("count"));
                        if (mNonPersistenLogicMember.mOriName.Equals(oriName))
                        {
                            int oldCount = mNonPersistenLogicMember.mOldHoldCount;
                            GetOldHoldCount();
                            mNonPersistenLogicMember.mNeedCount -= mNonPersistenLogicMember.mOldHoldCount - oldCount;
                            if (mNonPersistenLogicMember.mNeedCount < 0)
                            {
                                mNonPersistenLogicMember.mNeedCount = 0;
                            }
                            RefreshCount();
                        }
                    }
                    break;
                case EEventName.EN_SAODANG_RET:
                    // A sweep result ends the guide step tied to the SaoDang button's instance id,
                    // then refreshes the play-times label.
                    GuideUI.Instance().GuideEnd(mUI2DBase.FindChild(mSaoDangBtn).gameObject.GetInstanceID());
                    RefreshMulitySaoDangLabel();
                    break;
                case EEventName.EN_FB_PLAY_TIMES_UPDATE:
                    RefreshMulitySaoDangLabel();
                    break;
            }
            return false;
        }

        public override void Update(float deltaTime)
        {

        }

        /// <summary>
        /// Shows current/limit against GlobalSetup.mJingLiCostumLimit. The current value is tinted
        /// [03B6FAFF] only when strictly above the limit, e.g. 120/100; otherwise it is white. The
        /// slash and the limit are always white.
        /// </summary>
        private void RefrehTiLi()
        {
            string colorStr = "";
            if (PlayState.mainPlayer.Attribute.mCurTiLi > Singleton<GlobalSetup>.GetSingleton().mJingLiCostumLimit)
            {
                colorStr = "[03B6FAFF]";
            }
            else
            {
                colorStr = "[FFFFFF]";
            }
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mTiLi).text = colorStr + PlayState.mainPlayer.Attribute.mCurTiLi.ToString() + "[FFFFFF]/" + Singleton<GlobalSetup>.GetSingleton().mJingLiCostumLimit.ToString();
        }

        private void CloseOnClick(GameObject obj)
        {
            if (mState != UIModulesState.open)
                return;

            Close();
        }

        /// <summary>
        /// Ignored while closed. Once today's purchases reach the VIP daily maximum, it shows a
        /// message box whose two callbacks both just hide it. Otherwise it opens BuyTiLiUI at depth
        /// Level_1920.
        /// </summary>
        private void AddTiLi(GameObject obj)
        {
            if (mState != UIModulesState.open)
                return;
            if (Singleton<VipManager>.GetSingleton().BuyVpMaxTimesEveryday <= PlayState.mainPlayer.Attribute.mBuyTiLiToday)
            {
                Singleton<MsgBox>.GetSingleton().ShowOneButtonCancle(StrTable.getStr(100026, "Code.txt"), StrTable.getStr(100500, "Code.txt"), "", StrTable.getStr(100363, "Code.txt"),
                    (UI2DBase self) =>
                    {
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                    },
                    (UI2DBase self) =>
                    {
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                    }, null);
                return;
            }
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BuyTiLiUI>().Open(UI2DBase.DepthLevel.Level_1920);
        }

        /// <summary>
        /// Turning the check on is refused below m10SaoDangOpenLevel and posts a short prompt
        /// naming that level. Turning it off is always allowed.
        /// </summary>
        private void MulitySaoDangOnCheck(GameObject obj)
        {
            if (mState != UIModulesState.open)
                return;
            GameObject multiSaoDangGO = CommonUtils.GetGameObject(mUI2DBase, mMulitySaoDangCheck);
            if (!multiSaoDangGO.activeSelf &&
                (float)PlayState.mainPlayer.Attribute.mLevel < Singleton<GlobalSetup>.GetSingleton().m10SaoDangOpenLevel)
            {
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt.AddParam("MSG", string.Format(StrTable.getStr(100585, "Code.txt"), Singleton<GlobalSetup>.GetSingleton().m10SaoDangOpenLevel));
                Singleton<EventManager>.GetSingleton().PostEvent(evt);
                return;
            }
            multiSaoDangGO.SetActive(!multiSaoDangGO.activeSelf);
        }

        /// <summary>
        /// Requests are sent only if more than 3 seconds have passed since the last accepted one.
        /// The timestamp moves only when RequstSaoDang returns true, so a refused request can be
        /// retried at once. The first argument passed is the negated check state.
        /// </summary>
        private void SaoDangOnClick(GameObject obj)
        {
            if (mState != UIModulesState.open)
                return;

            if (Time.realtimeSinceStartup - mNonPersistenLogicMember.mSaoDangTime > 3.0f && 
                GuanKaXiangXiUI.RequstSaoDang(!CommonUtils.GetGameObject(mUI2DBase, mMulitySaoDangCheck).activeSelf, 
                mNonPersistenLogicMember.mGuanKaID,
                (NetProto.EFBRegionLevel)mNonPersistenLogicMember.mNanDu,
                mNonPersistenLogicMember.mOriName,
                mNonPersistenLogicMember.mNeedCount))
            {
                mNonPersistenLogicMember.mSaoDangTime = Time.realtimeSinceStartup;
            }
        }
	}
}
