/*
 * Fills one row of an item list from one of three sources, which are a bag entry, a bare item name
 * or an item configuration. It records which source was used as mTab, along with the item's name.
 * Its button opens PyxMakingDialog with that name and with mTab passed as the dialog type, so tab
 * 2 opens the dialog in making mode and tabs 0 and 1 open a break mode.
 */
using UnityEngine;


namespace PridaTec
{
    public class PyxPackageItem : SubBaseUI
    {

        private static string mMakeBtn = "MakeBtn";
        private static string mMakeBtnLabel = "MakeBtn/Label";

        /// <summary>
        /// Stays null until one of the Refresh overloads runs, so a click before that does nothing.
        /// </summary>
        private string mOriName;
        private int mTab;  //0:魔印仓库，1：魔印炼成，2：魔印材料

        public PyxPackageItem(BaseUI baseUI, GameObject root)
            : base(baseUI, root)
        {
            // The button goes through the delay manager with the owning UI, not a plain click
            // listener.
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(baseUI, mRoot.transform.FindChild(mMakeBtn).gameObject, 1, new UIEventListener.VoidDelegate[] { OnClickMake });
        }

        /// <summary>
        /// Destroys the row's GameObject at once, before the base cleanup runs.
        /// </summary>
        public override void Destory()
        {
            GameObject.DestroyImmediate(mRoot);
            base.Destory();
        }

        private void OnClickMake(GameObject go)
        {
            GuideUI.Instance().GuideEnd(go.GetInstanceID());
            // The guide step is ended before the checks, so it finishes even when the click then
            // does nothing.
            if (mOriName == null)
            {
                return;
            }


            GoodsPropertyCfg info = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mOriName);
            // Items without a configuration, or whose configuration has no mMoYinCfg, do not open
            // the dialog.
            if (info == null || info.mMoYinCfg == null)
            {
                return;
            }

            // mTab becomes the dialog's type and chooses its mode.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PyxMakingDialog>().Open(mOriName, mTab);
        }

        /// <summary>
        /// Fills the row from a bag entry (tab 0) and shows the owned count from that entry.
        /// </summary>
        public void Refresh(MainPlayerGoodsInfo info)
        {
            mTab = 0;
            mOriName = info.mOriName;

            GoodsPropertyCfg info_r = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(info.mOriName);
            // The description comes from the passive skill listed first in mBeiDong.
            SkillBeiDongPropertyCfg mbinfo_r = Singleton<SkillBeiDongPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)info_r.mMoYinCfg.mBeiDong[0]);

            CommonUtils.SetIcon(mRoot.transform.FindChild("Icon").gameObject.GetComponent<UISprite>(), info_r.mIconAtlasName, info_r.mIconSpriteName);

            //名字
            mRoot.transform.FindChild("Name").gameObject.GetComponent<UILabel>().text = info_r.mDisplayName;

            //信息
            mRoot.transform.FindChild("Info").gameObject.GetComponent<UILabel>().text = mbinfo_r.GetSkillDesc();

            //数量
            mRoot.transform.FindChild("Num").gameObject.GetComponent<UILabel>().text = string.Format(StrTable.getStr(100944), info.mCount);

            mRoot.transform.FindChild(mMakeBtnLabel).gameObject.GetComponent<UILabel>().text = StrTable.getStr(100945);
            // Tabs 0 and 1 use this button sprite, while tab 2 uses a different one.
            CommonUtils.SetIcon(mRoot.transform.FindChild(mMakeBtn).gameObject.GetComponent<UISprite>(), "JiChuTuBiao", "TY_anniu02");

            // The limit effect is shown only for items whose limit is above 0, as in
            // PyxMakingDialog.
            if(info_r.mMoYinCfg.limit > 0)
            {
                mRoot.transform.FindChild(PyxInlaySiteNew.mLimitEffectName).gameObject.SetActive(true);
            }
            else
            {
                mRoot.transform.FindChild(PyxInlaySiteNew.mLimitEffectName).gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Fills the row from an item name alone (tab 1). The count line uses a fixed string,
        /// because no entry with a count is passed in.
        /// </summary>
        public void Refresh(string oriName)
        {
            mTab = 1;
            mOriName = oriName;

            GoodsPropertyCfg info = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(oriName);
            SkillBeiDongPropertyCfg mbinfo_r = Singleton<SkillBeiDongPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)info.mMoYinCfg.mBeiDong[0]);

            CommonUtils.SetIcon(mRoot.transform.FindChild("Icon").gameObject.GetComponent<UISprite>(), info.mIconAtlasName, info.mIconSpriteName);

            //名字
            mRoot.transform.FindChild("Name").gameObject.GetComponent<UILabel>().text = info.mDisplayName;

            //信息
            mRoot.transform.FindChild("Info").gameObject.GetComponent<UILabel>().text = mbinfo_r.GetSkillDesc();

            //数量
            mRoot.transform.FindChild("Num").gameObject.GetComponent<UILabel>().text = StrTable.getStr(100946);

            mRoot.transform.FindChild(mMakeBtnLabel).gameObject.GetComponent<UILabel>().text = StrTable.getStr(100945);
            CommonUtils.SetIcon(mRoot.transform.FindChild(mMakeBtn).gameObject.GetComponent<UISprite>(), "JiChuTuBiao", "TY_anniu02");

            if (info.mMoYinCfg.limit > 0)
            {
                mRoot.transform.FindChild(PyxInlaySiteNew.mLimitEffectName).gameObject.SetActive(true);
            }
            else
            {
                mRoot.transform.FindChild(PyxInlaySiteNew.mLimitEffectName).gameObject.SetActive(false);
            }

        }

        /// <summary>
        /// Fills the row from an item configuration (tab 2) and takes the name from mOriginalName.
        /// </summary>
        public void Refresh(GoodsPropertyCfg goodsCfg)
        {
            mTab = 2;
            mOriName = goodsCfg.mOriginalName;

            SkillBeiDongPropertyCfg mbinfo_r = Singleton<SkillBeiDongPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)goodsCfg.mMoYinCfg.mBeiDong[0]);
            CommonUtils.SetIcon(mRoot.transform.FindChild("Icon").gameObject.GetComponent<UISprite>(), goodsCfg.mIconAtlasName, goodsCfg.mIconSpriteName);

            //名字
            mRoot.transform.FindChild("Name").gameObject.GetComponent<UILabel>().text = goodsCfg.mDisplayName;

            //信息
            mRoot.transform.FindChild("Info").gameObject.GetComponent<UILabel>().text = mbinfo_r.GetSkillDesc();

            //数量
            mRoot.transform.FindChild("Num").gameObject.GetComponent<UILabel>().text = StrTable.getStr(100947);

            // Tab 2 gets its own button text and sprite.
            mRoot.transform.FindChild(mMakeBtnLabel).gameObject.GetComponent<UILabel>().text = StrTable.getStr(100948);
            CommonUtils.SetIcon(mRoot.transform.FindChild(mMakeBtn).gameObject.GetComponent<UISprite>(), "JiChuTuBiao", "TY_anniu01");

            if (goodsCfg.mMoYinCfg.limit > 0)
            {
                mRoot.transform.FindChild(PyxInlaySiteNew.mLimitEffectName).gameObject.SetActive(true);
            }
            else
            {
                mRoot.transform.FindChild(PyxInlaySiteNew.mLimitEffectName).gameObject.SetActive(false);
            }
        }
    }
}
