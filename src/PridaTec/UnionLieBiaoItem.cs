/*
 * Fills one row of a paged union list from a server CUnionSimpleInfo record. Refresh sets the rank
 * number, the icon through the delayed icon loader, the names, and the member count against a
 * limit looked up from build config. It also sets the level-limit and join-type texts. It then
 * shows exactly one of three state markers: already requested, full, or join. Destory removes the
 * row's GameObject immediately before the base cleanup.
 */
using UnityEngine;

namespace PridaTec
{
    public class UnionLieBiaoItem : SubBaseUI
    {

        string mRank = "Rank";
        /// <summary>
        /// Replaced by a new TexRankNumberUI on each Refresh.
        /// </summary>
        TexRankNumberUI texNumber;
        string mTouXiang = "Icon";
        string mGongHuiName = "GongHuiMingCeng";
        string mHuiZhangName = "HuiZhangMingCheng";
        string mRenShu = "RenShu";
        string mXianZhi = "XianZhi";
        string mXuShenQing = "XuShengQing";
        string mYiManYuan = "YiManYuan";
        string mJiaRu = "JiaRu";

        string mYiShenQing = "YiShengQing";
   
        public UnionLieBiaoItem(BaseUI baseUI, GameObject root)
            : base(baseUI, root)
        {

        }

        public override void Destory()
        {
            GameObject.DestroyImmediate(this.mRoot);
            base.Destory();
        }

        /// <summary>
        /// paiming is the zero-based index within the page and yeshu the one-based page number.
        /// </summary>
        public void Refresh(NetProto.CUnionSimpleInfo info,int paiming,int yeshu)
        {
            // The rank assumes 20 rows per page: page 2, index 4 gives 20*(2-1)+(4+1) = 25.
            texNumber = new TexRankNumberUI(mBaseUI, this.mRoot.transform.FindChild(mRank).gameObject, 20*(yeshu-1)+(paiming+1));            

            UISprite icon = mBaseUI.mUI2DBase.GetComponent<UISprite>(this.mRoot.transform, mTouXiang);
            Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayIcon(mBaseUI, icon, Singleton<Union>.GetSingleton().Atlas, info.Icon, 2,null);

            mBaseUI.mUI2DBase.GetComponent<UILabel>(this.mRoot.transform, mGongHuiName).text = info.Name;
            mBaseUI.mUI2DBase.GetComponent<UILabel>(this.mRoot.transform, mHuiZhangName).text = info.owner_name;

            // The config key is the union level offset by 10, so level 3 reads the entry for 13;
            // its mParm is the member cap.
            GongHuiBuildCfg gongHuiBuildCfg = Singleton<GongHuiBuildCfgMgr>.GetSingleton().GetCfgByLevel(10+info.Level);

            // Full when count reaches the cap: 30 of 30 takes this branch. The bracketed hex
            // prefix is an NGUI color tag, so full and open counts differ only in color.
            if (info.MemberCount >= gongHuiBuildCfg.mParm)
            {
                mBaseUI.mUI2DBase.GetComponent<UILabel>(this.mRoot.transform, mRenShu).text = "[FC1400FF]" + info.MemberCount.ToString() + "/" + gongHuiBuildCfg.mParm;
            }
            else
            {
                mBaseUI.mUI2DBase.GetComponent<UILabel>(this.mRoot.transform, mRenShu).text = "[41FF00FF]" + info.MemberCount.ToString() + "/" + gongHuiBuildCfg.mParm;
            }
            if (info.JoinLevelLimit>0)
            {
                // Format string 100481 takes the level limit as {0}; a limit of 0 or below uses
                // the fixed text 100482 instead.
                mBaseUI.mUI2DBase.GetComponent<UILabel>(this.mRoot.transform, mXianZhi).text = string.Format(StrTable.getStr(100481, "Code.txt"), info.JoinLevelLimit.ToString());
            }
            else
            {
                mBaseUI.mUI2DBase.GetComponent<UILabel>(this.mRoot.transform, mXianZhi).text = StrTable.getStr(100482, "Code.txt");
            }

           // Three separate checks; a JoinType matching none of them leaves the label with
           // whatever text it had before.
           if (info.JoinType == NetProto.EUnionJoinType.EUJT_ALL)
           {
               mBaseUI.mUI2DBase.GetComponent<UILabel>(this.mRoot.transform, mXuShenQing).text =StrTable.getStr(100483, "Code.txt");
           }
           if (info.JoinType == NetProto.EUnionJoinType.EUJT_Verify)
           {
               mBaseUI.mUI2DBase.GetComponent<UILabel>(this.mRoot.transform, mXuShenQing).text = StrTable.getStr(100484, "Code.txt");
           }
           if (info.JoinType == NetProto.EUnionJoinType.EUJT_NONE)
           {
               mBaseUI.mUI2DBase.GetComponent<UILabel>(this.mRoot.transform, mXuShenQing).text = StrTable.getStr(100485, "Code.txt");
           }
          

            // A pending request overrides the full check, so a row can show "requested" even when
            // the union is full.
            if (info.IsRequest == true)
            {
                mBaseUI.mUI2DBase.GetTransform(this.mRoot.transform, mYiManYuan).gameObject.SetActive(false);
                mBaseUI.mUI2DBase.GetTransform(this.mRoot.transform, mJiaRu).gameObject.SetActive(false);
                mBaseUI.mUI2DBase.GetTransform(this.mRoot.transform, mYiShenQing).gameObject.SetActive(true);
            }
            else
            {
                if (info.MemberCount >= gongHuiBuildCfg.mParm)
                {
                    mBaseUI.mUI2DBase.GetTransform(this.mRoot.transform, mYiManYuan).gameObject.SetActive(true);
                    mBaseUI.mUI2DBase.GetTransform(this.mRoot.transform, mJiaRu).gameObject.SetActive(false);
                    mBaseUI.mUI2DBase.GetTransform(this.mRoot.transform, mYiShenQing).gameObject.SetActive(false);
                }
                else
                {
                    mBaseUI.mUI2DBase.GetTransform(this.mRoot.transform, mYiManYuan).gameObject.SetActive(false);
                    mBaseUI.mUI2DBase.GetTransform(this.mRoot.transform, mJiaRu).gameObject.SetActive(true);
                    mBaseUI.mUI2DBase.GetTransform(this.mRoot.transform, mYiShenQing).gameObject.SetActive(false);
                }
            }
     
        }

        public void update()
        {

        }
    }
}
