/*
 * Represents one candidate item row in a list for inlaying into a selected slot, given by job and
 * position. Refresh fills the row from the item's configs, and the isInlay flag chooses between
 * the layout for an item already inlaid in some slot and the layout for a bag item with its
 * category usage. RefreshSelect re-highlights the row when the selection changes. OnClickInlay
 * checks the category cap and same-category rules against the player's slot data. It then sends a
 * put-on message to the server with the target slot and, for an item that is already inlaid, its
 * source slot. The selected slot is set by the constructor and by RefreshSelect, and it is read by
 * both Refresh and OnClickInlay.
 */
using System;
using ProtoBuf;
using System.Xml.Serialization;
using UnityEngine;

namespace PridaTec
{
    public class KengWeiPyxInlayInfoItem : SubBaseUI
    {
        /// <summary>
        /// Background sprites given as atlas and sprite name pairs: row 0 is the normal row
        /// background and row 1 is used when the row's source slot is the selected slot.
        /// </summary>
        public static string[,] DiBanName = new string[,] { { "JiChuTuBiao", "YXLB_diban" }, { "JiChuTuBiao3", "MW_diban" } };

        private static string mLevel = "Level";
        private static string mIcon = "Icon";
        private static string mName = "Name";
        private static string mNum = "Num";
        private static string mInfo = "Info";

        private static string mType1 = "Type1";
        private static string mInlay = "Inlay";
        private static string mInlayLabel = "Inlay/Label";

        private static string mType2 = "Type2";
        private static string mLimit = "XianDin";
        private static string mLimitShadow = "XianDin/Shadow";

        private static string mInlayedLabel = "Inlayed";

        public delegate void OnClickDiBan(KengWeiPyxInlayInfoItem item);
        private OnClickDiBan mOnClick;
        public NetProto.eFormationJob mJob;
        public int mPos;

        /// <summary>
        /// Item name used for config lookups and sent as the item name in the put-on message.
        /// </summary>
        public string mOriName = "";

        /// <summary>
        /// Shared by every row; holds the instance id of the last inlay button whose click sent a
        /// request.
        /// </summary>
        public static int mInlayInstanceID = 0;

        private NetProto.eFormationJob mSelectJob;
        private int mSelectPos;

        private bool isReplace;

        public KengWeiPyxInlayInfoItem(BaseUI baseUI, GameObject root, NetProto.eFormationJob selectJob,int selectPos)
            : base(baseUI, root)
        {
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(mBaseUI, mRoot.transform.FindChild(mInlay).gameObject, 1, new UIEventListener.VoidDelegate[] { OnClickInlay }, null);
            mSelectJob = selectJob;
            mSelectPos = selectPos;

            // If the selected slot is already filled, the button text is switched to a replace
            // label.
            if (PlayState.mainPlayer.GetKengWeiInfoByJob(mSelectJob).mCurPyxInlay.ContainsKey(mSelectPos))
            {
                mRoot.transform.FindChild(KengWeiPyxInlayInfoItem.mInlayLabel).gameObject.GetComponent<UILabel>().text = StrTable.getStr(100670);
                isReplace = true;
            }

            // Clicks on the row itself are forwarded to mOnClick, which Refresh sets only for
            // already-inlaid items.
            UIEventListener.Get(mRoot).onClick = OnClick;
        }

        public override void Destory()
        {
            UnityEngine.Object.DestroyImmediate(mRoot);
            base.Destory();
        }

        void OnClick(GameObject go)
        {
            if (mOnClick != null)
            {
                mOnClick(this);
            }
        }

        /// <summary>
        /// Stores the new selection and swaps the background, without touching the texts or buttons
        /// that Refresh sets.
        /// </summary>
        public void RefreshSelect(NetProto.eFormationJob job,int pos)
        {
            mSelectJob = job;
            mSelectPos = pos;

            if (mJob == mSelectJob && mPos == mSelectPos)
            {
                CommonUtils.SetIcon(mRoot.GetComponent<global::UISprite>(), DiBanName[1, 0], DiBanName[1, 1]);
            }
            else
            {
                CommonUtils.SetIcon(mRoot.GetComponent<global::UISprite>(), DiBanName[0, 0], DiBanName[0, 1]);
            }
        }

        /// <summary>
        /// Runs two client-side checks before sending; either failure posts a short prompt and
        /// returns without sending.
        /// </summary>
        void OnClickInlay(GameObject go)
        {
            KengWeiInfo kengweiInfo = PlayState.mainPlayer.GetKengWeiInfoByJob(mSelectJob);
            GoodsPropertyCfg propertyCfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mOriName);
            // The category cap is checked only when the item has a limit and the selected slot is
            // empty; filling an occupied slot skips this check.
            if (propertyCfg != null && propertyCfg.mMoYinCfg.limit != 0 && !kengweiInfo.mCurPyxInlay.ContainsKey(mSelectPos))
            {
                int count = 0;
                foreach (var pKengWeiInfo in PlayState.mainPlayer.mCompleteMember.KengWeiData)
                {
                    // The usage count is by category, summed over every slot entry of the player,
                    // and is not restricted to this item's name.
                    count += pKengWeiInfo.Value.KengWeiInfo.GetPyxInlayNumByType(propertyCfg.mMoYinCfg.category);
                }

                if (kengweiInfo.mCurPyxInlay.ContainsKey(mSelectPos) &&
                    Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(kengweiInfo.mCurPyxInlay[mSelectPos]).mMoYinCfg.category == propertyCfg.mMoYinCfg.category)
                {
                    count = count - 1;
                }

                // For example, with limit 2 and two same-category items already inlaid, count is
                // 2, so the request is blocked with message 100671.
                if (count >= propertyCfg.mMoYinCfg.limit)
                {
                    Event eve = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                    eve.AddParam("MSG", StrTable.getStr(100671));
                    Singleton<EventManager>.GetSingleton().PostEvent(eve);
                    return;
                }
            }

            if (kengweiInfo != null && propertyCfg != null)
            {
                // A slot entry may hold only one item per category: another position with the same
                // category blocks the request, while the selected position itself may be replaced.
                foreach (var pNowWen in kengweiInfo.mCurPyxInlay)
                {
                    GoodsPropertyCfg canInlayPropertyCfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(pNowWen.Value);
                    if (canInlayPropertyCfg != null && propertyCfg.mMoYinCfg.category == canInlayPropertyCfg.mMoYinCfg.category && pNowWen.Key != mSelectPos)
                    {
                        Event eve = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                        eve.AddParam("MSG", StrTable.getStr(100672));
                        Singleton<EventManager>.GetSingleton().PostEvent(eve);
                        return;
                    }
                }
            }

            NetProto.MsgMoWenPutOn putOn = new NetProto.MsgMoWenPutOn();
            putOn.mw_index = new NetProto.MsgMoWenPosIndex();
            putOn.mw_index.kw_index = mSelectJob;
            putOn.mw_index.mw_pos = mSelectPos;
            // The target index carries the current formation page along with job and position.
            putOn.mw_index.page_idx = (int)PlayState.CurZhenRong;
            putOn.mw_name = mOriName;

            // A row built from an already-inlaid item has a job and a non-zero position, so the
            // request also names the source slot and the server gets a move instead of a placement
            // from the bag.
            if (mJob != NetProto.eFormationJob.EFJ_NONE && mPos != 0)
            {
                putOn.mw_src_index = new NetProto.MsgMoWenPosIndex();
                putOn.mw_src_index.kw_index = mJob;
                putOn.mw_src_index.mw_pos = mPos;
                putOn.mw_src_index.page_idx = (int)PlayState.CurZhenRong;
            }

            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CSMsgMoWenPutOn, putOn, ENetSession.ENS_C2S);
            mInlayInstanceID = go.GetInstanceID();
        }

        /// <summary>
        /// Returns true only when the row's source slot is the selected slot; it returns false
        /// early, leaving the row's visuals unchanged, if the item has no goods config or no inlay
        /// config.
        /// </summary>
        public bool Refresh(string oriName, int count, bool isInlay,NetProto.eFormationJob job = NetProto.eFormationJob.EFJ_NONE,int pos = 0,OnClickDiBan onClick = null)
        {
            bool isNowInlay = false;
            mJob = job;
            mPos = pos;
            mOriName = oriName;

            GoodsPropertyCfg propertyCfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(oriName);
            if (propertyCfg == null || propertyCfg.mMoYinCfg == null)
            {
                return isNowInlay;
            }

            SkillBeiDongPropertyCfg beiDongPropertyCfg = Singleton<SkillBeiDongPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)propertyCfg.mMoYinCfg.mBeiDong[0]);

            if (mPos == mSelectPos && mJob == mSelectJob)
            {
                CommonUtils.SetIcon(mRoot.GetComponent<global::UISprite>(), DiBanName[1, 0], DiBanName[1, 1]);
                isNowInlay = true;
            }
            else
            {
                CommonUtils.SetIcon(mRoot.GetComponent<global::UISprite>(), DiBanName[0, 0], DiBanName[0, 1]);
            }

            CommonUtils.SetIcon(mRoot.transform.FindChild(KengWeiPyxInlayInfoItem.mIcon).gameObject.GetComponent<UISprite>(), propertyCfg.mIconAtlasName, propertyCfg.mIconSpriteName);
            // The limit marker shows only for a positive limit, while the other limit checks here
            // use a non-zero test.
            if (propertyCfg.mMoYinCfg.limit > 0)
            {
                mRoot.transform.FindChild(PyxInlaySiteNew.mLimitEffectName).gameObject.SetActive(true);
            }
            else
            {
                mRoot.transform.FindChild(PyxInlaySiteNew.mLimitEffectName).gameObject.SetActive(false);
            }

            mRoot.transform.FindChild(KengWeiPyxInlayInfoItem.mName).gameObject.GetComponent<UILabel>().text = propertyCfg.mDisplayName;
            mRoot.transform.FindChild(KengWeiPyxInlayInfoItem.mLevel).gameObject.GetComponent<UILabel>().text = string.Format("Lv.{0}", propertyCfg.mMoYinCfg.level);
            mRoot.transform.FindChild(KengWeiPyxInlayInfoItem.mNum).gameObject.GetComponent<UILabel>().text =
                string.Format(StrTable.getStr(100673), count);
            mRoot.transform.FindChild(KengWeiPyxInlayInfoItem.mInfo).gameObject.GetComponent<UILabel>().text = beiDongPropertyCfg.GetSkillDesc();
            
            // Layout for an item already inlaid somewhere: the category and limit widgets are
            // hidden, and the inlaid label is shown but cleared.
            if (isInlay)
            {
                mOnClick = onClick;
                CommonUtils.VisableByRot(mRoot.transform.FindChild(KengWeiPyxInlayInfoItem.mType1).gameObject, false);
                CommonUtils.VisableByRot(mRoot.transform.FindChild(KengWeiPyxInlayInfoItem.mType2).gameObject, false);
                CommonUtils.VisableByRot(mRoot.transform.FindChild(KengWeiPyxInlayInfoItem.mLimit).gameObject, false);

                CommonUtils.VisableByRot(mRoot.transform.FindChild(KengWeiPyxInlayInfoItem.mInlayedLabel).gameObject, true);

                KengWeiInfo kengweiInfo = PlayState.mainPlayer.GetKengWeiInfoByJob(mJob);
                KengWeiJinJie kengWeiJinJieCfg = Singleton<KengWeiJinJieMrg>.GetSingleton().GetKengWeiJinJieInfo(Convert.ToInt32(kengweiInfo.mJinJieLevel));
                KengWeiPropertyCfg propertyKengweiCfg = Singleton<KengWeiPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mJob);

                mRoot.transform.FindChild(KengWeiPyxInlayInfoItem.mInlayedLabel).gameObject.GetComponent<UILabel>().text = string.Empty;
                // The item already in the selected slot cannot be inlaid onto itself, so its
                // button is made unclickable and grey.
                if (mPos == mSelectPos && mJob == mSelectJob)
                {
                    mRoot.transform.FindChild(KengWeiPyxInlayInfoItem.mInlay).gameObject.GetComponent<BoxCollider>().enabled = false;
                    CommonUtils.NewGreyIcon(mRoot.transform.FindChild(KengWeiPyxInlayInfoItem.mInlay).gameObject.GetComponent<UISprite>());
                }
                else
                {
                    mRoot.transform.FindChild(KengWeiPyxInlayInfoItem.mInlay).gameObject.GetComponent<BoxCollider>().enabled = true;
                    CommonUtils.NewBrightIcon(mRoot.transform.FindChild(KengWeiPyxInlayInfoItem.mInlay).gameObject.GetComponent<UISprite>());
                }

                mRoot.transform.FindChild("TiShi").gameObject.SetActive(false);
            }
            else
            {
                // Layout for a bag item: row clicks are turned off, and the limit label shows
                // category usage.
                mOnClick = null;
                CommonUtils.VisableByRot(mRoot.transform.FindChild(KengWeiPyxInlayInfoItem.mInlayedLabel).gameObject, false);
                CommonUtils.VisableByRot(mRoot.transform.FindChild(KengWeiPyxInlayInfoItem.mLimit).gameObject, true);
                if (propertyCfg.mMoYinCfg.limit != 0)
                {
                    int count1 = 0;
                    foreach (var pKengWeiInfo in PlayState.mainPlayer.mCompleteMember.KengWeiData)
                    {
                        count1 += pKengWeiInfo.Value.KengWeiInfo.GetPyxInlayNumByType(propertyCfg.mMoYinCfg.category);
                    }

                    string str;
                    // For example, limit 2 with one same-category item inlaid gives a green "1/2"
                    // (NGUI colour tag); at 2 or more it turns red.
                    if (propertyCfg.mMoYinCfg.limit > count1)
                    {
                        str = "[00FF00]{0}/{1}";
                    }
                    else
                    {
                        str = "[FF0000]{0}/{1}";
                    }

                    mRoot.transform.FindChild(KengWeiPyxInlayInfoItem.mLimit).gameObject.GetComponent<UILabel>().text = string.Format(str, count1, propertyCfg.mMoYinCfg.limit);
                    mRoot.transform.FindChild(KengWeiPyxInlayInfoItem.mLimitShadow).gameObject.GetComponent<UILabel>().text = string.Format(str, count1, propertyCfg.mMoYinCfg.limit);
                }
                else
                {
                    mRoot.transform.FindChild(KengWeiPyxInlayInfoItem.mLimit).gameObject.GetComponent<UILabel>().text = "";
                    mRoot.transform.FindChild(KengWeiPyxInlayInfoItem.mLimitShadow).gameObject.GetComponent<UILabel>().text = "";
                }

                // Type1 is shown for items without a limit and Type2 for items with one, so
                // exactly one of them is visible.
                CommonUtils.VisableByRot(mRoot.transform.FindChild(KengWeiPyxInlayInfoItem.mType1).gameObject, propertyCfg.mMoYinCfg.limit == 0);
                CommonUtils.VisableByRot(mRoot.transform.FindChild(KengWeiPyxInlayInfoItem.mType2).gameObject, propertyCfg.mMoYinCfg.limit != 0);

                mRoot.transform.FindChild(KengWeiPyxInlayInfoItem.mInlay).gameObject.GetComponent<BoxCollider>().enabled = true;
                CommonUtils.NewBrightIcon(mRoot.transform.FindChild(KengWeiPyxInlayInfoItem.mInlay).gameObject.GetComponent<UISprite>());

                KengWeiInfo kengweiInfo = PlayState.mainPlayer.GetKengWeiInfoByJob(mSelectJob);
                mRoot.transform.FindChild("TiShi").gameObject.SetActive(false);
                // The hint is shown only when the selected slot already holds an item of the same
                // category with a lower level, for example level 2 there against this row's level
                // 3.
                if (kengweiInfo.mCurPyxInlay.ContainsKey(mSelectPos))
                {
                    GoodsPropertyCfg nowPropertyCfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(kengweiInfo.mCurPyxInlay[mSelectPos]);
                    if (nowPropertyCfg != null && nowPropertyCfg.mMoYinCfg != null && nowPropertyCfg.mMoYinCfg.category == propertyCfg.mMoYinCfg.category && nowPropertyCfg.mMoYinCfg.level < propertyCfg.mMoYinCfg.level)
                    {
                        mRoot.transform.FindChild("TiShi").gameObject.SetActive(true);
                    }
                }
            }

            return isNowInlay;
        }
    }
}
