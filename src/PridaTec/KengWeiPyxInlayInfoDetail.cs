/*
 * Shows the details of one inlay slot in a sub-panel and offers a button that removes what is
 * inlaid there. Refresh either fills the panel from the goods and passive-skill configs of the
 * given item name or resets it to an empty-slot look. It also records the slot's job and position
 * in mJob and mPos. Clicking the remove button passes that recorded slot to the callback given to
 * the constructor. The caller must call Refresh with a non-null item first so that the callback
 * receives the right slot.
 */
using ProtoBuf;
using System.Xml.Serialization;
using UnityEngine;

namespace PridaTec
{
    public class KengWeiPyxInlayInfoDetail : SubBaseUI
    {
        private static string mName = "Name";
        private static string mIcon = "Icon";
        private static string mLevel = "Level";
        private static string mInfo = "EffectInfo";
        private static string mUnInlay = "UnInlay";

        public delegate void UnInlayForDetail(GameObject go, NetProto.eFormationJob job, int pos);
        private UnInlayForDetail mOnClickUnInlay;

        /// <summary>
        /// Slot shown by the panel; written only when Refresh gets a non-null item, so after an
        /// empty Refresh these keep the previous slot, but the remove button is hidden then.
        /// </summary>
        public NetProto.eFormationJob mJob;
        public int mPos;

        public KengWeiPyxInlayInfoDetail(BaseUI baseUI, GameObject root, UnInlayForDetail onClick = null)
            : base(baseUI, root)
        {
            mOnClickUnInlay = onClick;
            // The remove button's clicks go through the delay manager to OnClickUnInlay, which
            // does nothing if no callback was supplied.
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(mBaseUI, mRoot.transform.FindChild(mUnInlay).gameObject, 1, new UIEventListener.VoidDelegate[] { OnClickUnInlay }, null);
        }

        public override void Destory()
        {
            base.Destory();
        }

        void OnClickUnInlay(GameObject go)
        {
            if (mOnClickUnInlay != null)
            {
                mOnClickUnInlay(go,mJob,mPos);
            }
        }

        /// <summary>
        /// A null inlayGoods means the slot is empty; job and pos are only used when an item name
        /// is given.
        /// </summary>
        public void Refresh(string inlayGoods = null,NetProto.eFormationJob job = NetProto.eFormationJob.EFJ_NONE,int pos = 0)
        {
            if (inlayGoods != null)
            {
                mJob = job;
                mPos = pos;
                GoodsPropertyCfg goodsPropertyCfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(inlayGoods);
                // The effect text comes from the first passive-skill id listed on the item's inlay
                // config, so that list must not be empty.
                SkillBeiDongPropertyCfg beiDongPropertyCfg = Singleton<SkillBeiDongPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)goodsPropertyCfg.mMoYinCfg.mBeiDong[0]);
                mRoot.transform.FindChild(KengWeiPyxInlayInfoDetail.mName).gameObject.SetActive(true);
                mRoot.transform.FindChild(KengWeiPyxInlayInfoDetail.mName).gameObject.GetComponent<UILabel>().text = goodsPropertyCfg.mDisplayName;
                CommonUtils.SetIcon(mRoot.transform.FindChild(KengWeiPyxInlayInfoDetail.mIcon).gameObject.GetComponent<UISprite>(), goodsPropertyCfg.mIconAtlasName, goodsPropertyCfg.mIconSpriteName);
                mRoot.transform.FindChild(KengWeiPyxInlayInfoDetail.mLevel).gameObject.GetComponent<UILabel>().text = string.Format("Lv. {0}", goodsPropertyCfg.mMoYinCfg.level);

                // A limit of zero means the item has no inlay cap: the plain skill text is shown
                // and the limit effect is hidden.
                if (goodsPropertyCfg.mMoYinCfg.limit != 0)
                {
                    int count = 0;
                    // Counts how many copies of this exact item name are inlaid across every slot
                    // entry of the player, on the current formation page.
                    foreach (var pKengWeiInfo in PlayState.mainPlayer.mCompleteMember.KengWeiData)
                    {
                        count += pKengWeiInfo.Value.KengWeiInfo.GetPyxInlayNum(inlayGoods,PlayState.CurZhenRong);
                    }

                    string str;
                    // For example, with limit 3 and count 2 the under-limit text 100674 is used;
                    // at count 3 or more it switches to 100675; both are formatted with the skill
                    // text, the count and the limit.
                    if (goodsPropertyCfg.mMoYinCfg.limit > count)
                    {
                        str = StrTable.getStr(100674);
                    }
                    else
                    {
                        str = StrTable.getStr(100675);
                    }
                    mRoot.transform.FindChild(KengWeiPyxInlayInfoDetail.mInfo).gameObject.GetComponent<UILabel>().text = string.Format(str, beiDongPropertyCfg.GetSkillDesc(), count, goodsPropertyCfg.mMoYinCfg.limit);
                    mRoot.transform.FindChild(PyxInlaySiteNew.mLimitEffectName).gameObject.SetActive(true);
                }
                else
                {
                    mRoot.transform.FindChild(KengWeiPyxInlayInfoDetail.mInfo).gameObject.GetComponent<UILabel>().text = beiDongPropertyCfg.GetSkillDesc();
                    mRoot.transform.FindChild(PyxInlaySiteNew.mLimitEffectName).gameObject.SetActive(false);
                }
                mRoot.transform.FindChild(KengWeiPyxInlayInfoDetail.mUnInlay).gameObject.SetActive(true);
            }
            else
            {
                // The empty state hides the name and remove button, shows the configured
                // empty-slot icon resized to its source at the current height, and clears the
                // texts and limit effect.
                mRoot.transform.FindChild(KengWeiPyxInlayInfoDetail.mName).gameObject.SetActive(false);
                mRoot.transform.FindChild(KengWeiPyxInlayInfoDetail.mUnInlay).gameObject.SetActive(false);

                var icon =  mRoot.transform.FindChild(KengWeiPyxInlayInfoDetail.mIcon).gameObject.GetComponent<UISprite>();
                CommonUtils.SetIcon(icon,Singleton<PublicIconPropertyCfg>.GetSingleton().mPyxEmptyIcon[0],Singleton<PublicIconPropertyCfg>.GetSingleton().mPyxEmptyIcon[1]);
                CommonUtils.AdjustSizeByResoruce(icon,0,icon.height);
                mRoot.transform.FindChild(KengWeiPyxInlayInfoDetail.mInfo).gameObject.GetComponent<UILabel>().text = "";
                mRoot.transform.FindChild(KengWeiPyxInlayInfoDetail.mLevel).gameObject.GetComponent<UILabel>().text = "";
                mRoot.transform.FindChild(PyxInlaySiteNew.mLimitEffectName).gameObject.SetActive(false);
            }
        }
    }
}
