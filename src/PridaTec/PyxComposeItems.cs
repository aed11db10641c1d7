/*
 * Defines the widgets of the compose screen. PyxComposeUIItem is one row of the package list and
 * reports clicks with its PyxGoodsInfo. PyxComposeTargetItem is the slot for the item being
 * upgraded and computes the exp preview and gold cost. PyxComposeSourceItem is one of four
 * material slots, each adding exp. Clicking a slot icon clears the slot and passes its index to
 * the remove callback: 0 for the target, 1 to 4 for the sources. The target's preview reads the
 * source slots through its owning PyxComposeUI, so it must be refreshed after any change to the
 * sources.
 */
using UnityEngine;
using NetProto;
namespace PridaTec
{
    public class PyxComposeUIItem : SubBaseUI
    {
        public delegate void OnClickDelegate(PyxGoodsInfo goodsInfo);

        public PyxGoodsInfo mGoodsInfo;

        OnClickDelegate mOnClick;

        string mSelect = "Select";

        /// <summary>
        /// Clicks go through UIButtonDelayMgr rather than a direct UIEventListener assignment.
        /// </summary>
        public PyxComposeUIItem(BaseUI baseUI, GameObject root , OnClickDelegate onClick = null)
            : base(baseUI, root)
        {
            mOnClick = onClick;
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(baseUI, mRoot, 1, new UIEventListener.VoidDelegate[] { OnClick });
        }

        public void Destroy()
        {
            GameObject.DestroyImmediate(mRoot);
        }

        /// <summary>
        /// Clicks are ignored until Refresh has set mGoodsInfo, and also when no callback was
        /// supplied.
        /// </summary>
        void OnClick(GameObject go)
        {
            if (mOnClick != null && mGoodsInfo != null)
            {
                mOnClick(mGoodsInfo);
            }
        }

        /// <summary>
        /// With inlayedCount 0, the Num label uses the count-only template. Any other value uses
        /// the template that also shows the inlaid count.
        /// </summary>
        public void Refresh(PyxGoodsInfo goodsInfo , int inlayedCount = 0)
        {
            mGoodsInfo = goodsInfo;
            GoodsPropertyCfg goodsCfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(goodsInfo.mOriName);
            // Only the first passive entry of the item's config is used, and its skill text fills
            // the Info label.
            SkillBeiDongPropertyCfg skillCfg = Singleton<SkillBeiDongPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)goodsCfg.mMoYinCfg.mBeiDong[0]);
            CommonUtils.SetIcon(mRoot.transform.FindChild("Icon").gameObject.GetComponent<UISprite>(), goodsCfg.mIconAtlasName, goodsCfg.mIconSpriteName);
            mRoot.transform.FindChild("Level").gameObject.GetComponent<UILabel>().text = string.Format("Lv.{0}", goodsCfg.mMoYinCfg.level);
            mRoot.transform.FindChild("Name").gameObject.GetComponent<UILabel>().text = goodsCfg.mDisplayName;
            if (inlayedCount == 0)
            {
                mRoot.transform.FindChild("Num").gameObject.GetComponent<UILabel>().text = string.Format(StrTable.getStr(100673), goodsInfo.mCount);
            }
            else
            {
                mRoot.transform.FindChild("Num").gameObject.GetComponent<UILabel>().text = string.Format(StrTable.getStr(100920), goodsInfo.mCount, inlayedCount);
            }
            // For limited items, inlaid copies of the same category are summed across every
            // KengWei entry. Example: with limit 2, one inlaid copy picks template 100674, while
            // two or more pick 100675. Both templates receive the skill text, the count and the
            // limit.
            if (goodsCfg.mMoYinCfg.limit > 0)
            {
                int equipInlayNum = 0;
                foreach (var v in PlayState.mainPlayer.mCompleteMember.KengWeiData)
                {
                    equipInlayNum += v.Value.KengWeiInfo.GetPyxInlayNumByType(goodsCfg.mMoYinCfg.category)
                        ;
                }
                string template;
                if (goodsCfg.mMoYinCfg.limit > equipInlayNum)
                {
                    template = StrTable.getStr(100674);
                }
                else
                {
                    template = StrTable.getStr(100675);
                }
                mRoot.transform.FindChild("Info").gameObject.GetComponent<UILabel>().text = string.Format(template
                    , skillCfg.GetSkillDesc(), equipInlayNum
                    , goodsCfg.mMoYinCfg.limit);
                mRoot.transform.FindChild(PyxInlaySiteNew.mLimitEffectName).gameObject.SetActive(true);
            }
            else
            {
                mRoot.transform.FindChild("Info").gameObject.GetComponent<UILabel>().text = skillCfg.GetSkillDesc();
                mRoot.transform.FindChild(PyxInlaySiteNew.mLimitEffectName).gameObject.SetActive(false);
            }

            //底板选中效果
            CommonUtils.SetIcon(mRoot.GetComponent<UISprite>(), KengWeiPyxInlayInfoItem.DiBanName[0, 0], KengWeiPyxInlayInfoItem.DiBanName[0, 1]);
            // mIndex is 0 or more only while the row's item sits in the target slot (0) or a
            // source slot (1 to 4). Such rows get the selected base sprite and the Select marker.
            if (goodsInfo.mIndex >= 0)
            {
                CommonUtils.SetIcon(mRoot.GetComponent<UISprite>(), KengWeiPyxInlayInfoItem.DiBanName[1, 0], KengWeiPyxInlayInfoItem.DiBanName[1, 1]);
                mRoot.transform.FindChild(mSelect).gameObject.SetActive(true);
            }
            else
            {
                CommonUtils.SetIcon(mRoot.GetComponent<UISprite>(), KengWeiPyxInlayInfoItem.DiBanName[0, 0], KengWeiPyxInlayInfoItem.DiBanName[0, 1]);
                mRoot.transform.FindChild(mSelect).gameObject.SetActive(false);
            }
            // The exp bar is stored exp divided by the current level's lostExp, with category 1
            // used when limit is 0 and 2 otherwise. Example: 30 exp against a lostExp of 120 fills
            // 0.25. Rows with isHasExp false show an empty bar.
            long expInfo = PlayState.mainPlayer.mCompleteMember.mPyxInfo.GetPyxExpInfo(goodsInfo.mOriName);
            if (expInfo > 0 && mGoodsInfo.isHasExp)
            {
                var cfg = Singleton<KengWeiPyxPropertyMgr>.GetSingleton().GetKWFuMoUpgradeProperty(goodsCfg.mMoYinCfg.limit == 0 ? 1 : 2, goodsCfg.mMoYinCfg.level);
                mRoot.transform.FindChild("Exp").gameObject.GetComponent<UISprite>().fillAmount = (float)expInfo / cfg.lostExp;
            }
            else
            {
                mRoot.transform.FindChild("Exp").gameObject.GetComponent<UISprite>().fillAmount = 0.0f;
            }
        }
    }

    public class PyxComposeTargetItem : SubBaseUI
    {
        static string mCurExp = "CurExpP";
        static string mNewExp = "NewExpP";
        static string mLightTex = "LightTex";
        static string mJianTou = "JianTou";
        public delegate void RemoveItem(int index);
        NGUIParticle mEffect;
        public string mOriName;
        public int mLostJinBi;
        RemoveItem mRemoveItem;
        /// <summary>
        /// Grabs the Effect particle holder and wires clicks on the Icon child to OnClick.
        /// </summary>
        public PyxComposeTargetItem(BaseUI baseUI, GameObject root , RemoveItem removeItemCallBack)
            : base(baseUI, root)
        {
            mEffect = root.transform.FindChild("Effect").gameObject.GetComponent<NGUIParticle>();
            mRemoveItem = removeItemCallBack;
            UIEventListener.Get(root.transform.FindChild("Icon").gameObject).onClick = OnClick;
        }
        /// <summary>
        /// Returns the attached particle instance to the pool, if there is one.
        /// </summary>
        public void Destroy()
        {
            if (mEffect.mInstance != null)
            {
                ParticlePoolManager.GetSingleton().RetrieveInstant(mEffect.mInstance, false);
                mEffect.UnHandleMatche();
            }
        }
        /// <summary>
        /// Clears the target, then reports index 0 so the owner can rebuild its lists.
        /// </summary>
        void OnClick(GameObject go)
        {
            mOriName = null;
            Refresh();
            if (mRemoveItem != null)
            {
                mRemoveItem(0);
            }
        }
        public void PutPyx(string oriName)
        {
            mOriName = oriName;
            Refresh();
        }
        public void RemovePyx()
        {
            mOriName = null;
            Refresh();
        }
        /// <summary>
        /// Returns 0 when the slot is empty. Otherwise it returns the configured level of the item
        /// in the slot.
        /// </summary>
        public int GetTargetPyxLevel()
        {
            if (string.IsNullOrEmpty(mOriName))
                return 0;
            return Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mOriName).mMoYinCfg.level;
        }
        /// <summary>
        /// An empty slot shows the placeholder icon and LightTex and clears every label and bar. A
        /// filled slot shows the item, an exp preview including source exp, the level-up range and
        /// the gold cost.
        /// </summary>
        public void Refresh()
        {
            if (string.IsNullOrEmpty(mOriName))
            {
                UIAssetDelayCommandMgr.GetSingleton().SetDelayIcon(mBaseUI, mRoot.transform.FindChild("Icon").gameObject.GetComponent<UISprite>(), PyxComposeUI.mNullIcon[0], PyxComposeUI.mNullIcon[1], 1, (sprite) => { CommonUtils.AdjustSizeByResoruce(sprite, 0, sprite.height); });
                mRoot.transform.FindChild("Level").gameObject.GetComponent<UILabel>().text = "";
                mRoot.transform.FindChild(mJianTou).gameObject.SetActive(false);
                mRoot.transform.FindChild("Name").gameObject.GetComponent<UILabel>().text = "";
                mRoot.transform.FindChild("TiShi").gameObject.SetActive(true);
                mRoot.transform.FindChild("Exp").gameObject.GetComponent<UILabel>().text = "";
                mRoot.transform.FindChild(mCurExp).gameObject.GetComponent<UISprite>().fillAmount = 0f;
                mRoot.transform.FindChild(mNewExp).gameObject.GetComponent<UISprite>().fillAmount = 0f;
                mRoot.transform.FindChild("JinBi").gameObject.GetComponent<UILabel>().text = "0";
                mRoot.transform.FindChild(PyxInlaySiteNew.mLimitEffectName).gameObject.SetActive(false);
                mRoot.transform.FindChild(mLightTex).gameObject.SetActive(true);
            }
            else
            {
                GoodsPropertyCfg goodsCfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mOriName);
                UIAssetDelayCommandMgr.GetSingleton().SetDelayIcon(mBaseUI, mRoot.transform.FindChild("Icon").gameObject.GetComponent<UISprite>(), goodsCfg.mIconAtlasName, goodsCfg.mIconSpriteName, 1, (sprite) => { CommonUtils.AdjustSizeByResoruce(sprite, 0, sprite.height); });
                mRoot.transform.FindChild("Name").gameObject.GetComponent<UILabel>().text = goodsCfg.mDisplayName;
                mRoot.transform.FindChild("TiShi").gameObject.SetActive(false);
                KWPyxUpgradeProperty curUpProperty = Singleton<KengWeiPyxPropertyMgr>.GetSingleton().GetKWFuMoUpgradeProperty((goodsCfg.mMoYinCfg.limit == 0?1:2), goodsCfg.mMoYinCfg.level);

                // At max level, exp from the sources is ignored and the Exp label is left blank.
                long deltaExp = goodsCfg.mMoYinCfg.level == Singleton<KengWeiPyxPropertyMgr>.GetSingleton().mMaxLevel? 0: GetTotalExpFromSource();
                long existsExp = PlayState.mainPlayer.mCompleteMember.mPyxInfo.GetPyxExpInfo(mOriName);
                if (goodsCfg.mMoYinCfg.level == Singleton<KengWeiPyxPropertyMgr>.GetSingleton().mMaxLevel)
                {
                    mRoot.transform.FindChild("Exp").gameObject.GetComponent<UILabel>().text = string.Format("");
                }
                else
                {
                    mRoot.transform.FindChild("Exp").gameObject.GetComponent<UILabel>().text = string.Format("Exp: {0}/{1} [F38700]+{2}", existsExp, curUpProperty.lostExp, deltaExp);
                }
                // Each fill maps a 0 to 1 ratio onto 0.09 to 0.91. Example: 50 of 100 exp gives
                // 0.5 × 0.82 + 0.09 = 0.5. The new-exp bar caps its ratio at 1.
                mRoot.transform.FindChild(mCurExp).gameObject.GetComponent<UISprite>().fillAmount = existsExp / (float)curUpProperty.lostExp * 0.82f + 0.09f;
                mRoot.transform.FindChild(mNewExp).gameObject.GetComponent<UISprite>().fillAmount = System.Math.Min((existsExp + deltaExp) / (float)curUpProperty.lostExp, 1f) * 0.82f + 0.09f;

                // Walks levels while the accumulated exp covers each level's lostExp. The first
                // stage charges gold only for the share still missing. Example: lostExp 100,
                // lostJinBi 200, existsExp 40 and deltaExp 150 give (60 / 100) × 200 = 120 gold,
                // leaving 90 exp at stage 1. If the next level needs 300 exp for 600 gold, the
                // loop stops, and the leftover adds (90 / 300) × 600 = 180, for a total of 300.
                mLostJinBi = 0;
                int levelUpStage = 0;
                while (true)
                {
                    if (levelUpStage == 0 && (deltaExp + existsExp) >= curUpProperty.lostExp)
                    {
                        mLostJinBi += (int)((float)(curUpProperty.lostExp - existsExp) / curUpProperty.lostExp * curUpProperty.lostJinBi);
                        deltaExp -= (curUpProperty.lostExp - existsExp);
                        levelUpStage++;
                        // Before moving on, the code looks up the property one level beyond the
                        // next. When that lookup returns null, the loop ends with curUpProperty
                        // null, so leftover exp adds no gold.
                        curUpProperty = Singleton<KengWeiPyxPropertyMgr>.GetSingleton().GetKWFuMoUpgradeProperty((goodsCfg.mMoYinCfg.limit == 0 ? 1 : 2), goodsCfg.mMoYinCfg.level + 2);
                        if (curUpProperty == null)
                            break;
                        curUpProperty = Singleton<KengWeiPyxPropertyMgr>.GetSingleton().GetKWFuMoUpgradeProperty((goodsCfg.mMoYinCfg.limit == 0 ? 1 : 2), goodsCfg.mMoYinCfg.level + 1);
                    }
                    else
                    {
                        if (deltaExp >= curUpProperty.lostExp)
                        {
                            mLostJinBi += curUpProperty.lostJinBi;
                            deltaExp -= curUpProperty.lostExp;
                            levelUpStage++;
                            curUpProperty = Singleton<KengWeiPyxPropertyMgr>.GetSingleton().GetKWFuMoUpgradeProperty((goodsCfg.mMoYinCfg.limit == 0 ? 1 : 2), goodsCfg.mMoYinCfg.level + levelUpStage + 1);
                            if (curUpProperty == null)
                                break;
                            curUpProperty = Singleton<KengWeiPyxPropertyMgr>.GetSingleton().GetKWFuMoUpgradeProperty((goodsCfg.mMoYinCfg.limit == 0 ? 1 : 2), goodsCfg.mMoYinCfg.level + levelUpStage);
                        }
                        else
                            break;
                    }
                }
                // Each partial charge is truncated to an int separately.
                if (curUpProperty != null)
                    mLostJinBi += (int)((float)deltaExp / curUpProperty.lostExp * curUpProperty.lostJinBi);

                if (levelUpStage == 0)
                {
                    mRoot.transform.FindChild("Level").gameObject.GetComponent<UILabel>().text = string.Format("Lv.{0}", goodsCfg.mMoYinCfg.level);
                    mRoot.transform.FindChild(mJianTou).gameObject.SetActive(false);
                }
                else
                {
                    mRoot.transform.FindChild("Level").gameObject.GetComponent<UILabel>().text = string.Format("Lv. {0}          [00FF00]Lv. {1}", goodsCfg.mMoYinCfg.level, goodsCfg.mMoYinCfg.level + levelUpStage);
                    mRoot.transform.FindChild(mJianTou).gameObject.SetActive(true);
                }

                // The cost stays in mLostJinBi, which OnClickPyxCompose checks against the
                // player's gold. Here it only decides whether the label turns red.
                if (PlayState.mainPlayer.Attribute.mCurJinBi >= mLostJinBi)
                {
                    mRoot.transform.FindChild("JinBi").gameObject.GetComponent<UILabel>().text = string.Format("{0}", mLostJinBi);
                }
                else
                {
                    mRoot.transform.FindChild("JinBi").gameObject.GetComponent<UILabel>().text = string.Format("[FF0000]{0}", mLostJinBi);
                }

                if (goodsCfg.mMoYinCfg.limit != 0)
                {
                    mRoot.transform.FindChild(PyxInlaySiteNew.mLimitEffectName).gameObject.SetActive(true);
                }
                else
                {
                    mRoot.transform.FindChild(PyxInlaySiteNew.mLimitEffectName).gameObject.SetActive(false);
                }
                mRoot.transform.FindChild(mLightTex).gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// Casts mBaseUI to PyxComposeUI, so this needs an owner of that type with
        /// mNonPersistenLogicMember set. Empty array entries are skipped.
        /// </summary>
        long GetTotalExpFromSource()
        {
            long deltaExp = 0;
            PyxComposeUI pyxComposeUI = mBaseUI as PyxComposeUI;
            for (int i = 0; i < pyxComposeUI.mNonPersistenLogicMember.mSourceItem.Length; i++)
            {
                if (pyxComposeUI.mNonPersistenLogicMember.mSourceItem[i] != null)
                {
                    deltaExp += pyxComposeUI.mNonPersistenLogicMember.mSourceItem[i].GetAddExp();
                }
            }
            return deltaExp;
        }
        /// <summary>
        /// 播放碰撞特效
        /// </summary>
        public void PlayComposeEffect()
        {
            // Any running instance is returned to the pool first, so only one effect stays
            // attached to the slot.
            if (mEffect.mInstance != null)
            {
                ParticlePoolManager.GetSingleton().RetrieveInstant(mEffect.mInstance, false);
                mEffect.UnHandleMatche();
            }
            mEffect.HandleMatche(ParticlePoolManager.GetSingleton().getParticleGameModelInstant("eff_ui_lw_myhc", false).ParticleGO, false);
        }
    }

    public class PyxComposeSourceItem : SubBaseUI
    {
        static string mLightTex = "LightTex";
        public delegate void RemoveItem(int index);
        public NGUIParticle mEffect;
        public string mOriName;
        /// <summary>
        /// The slot number, 1 to 4. It is passed to the remove callback and used in the effect
        /// name.
        /// </summary>
        public int mIndex;
        /// <summary>
        /// Set by PutPyx. When true, GetAddExp also counts the exp stored for this item name.
        /// </summary>
        bool mIsLastOne;
        RemoveItem mRemoveItem;
        public PyxComposeSourceItem(BaseUI baseUI, GameObject root, int index, RemoveItem removeItemCallBack):
            base(baseUI , root)
        {
            mEffect = root.transform.FindChild("Effect").gameObject.GetComponent<NGUIParticle>();
            mIndex = index;
            mRemoveItem = removeItemCallBack;
            UIEventListener.Get(root.transform.FindChild("Icon").gameObject).onClick = OnClick;
        }

        public void Destroy()
        {
            if (mEffect.mInstance != null)
            {
                ParticlePoolManager.GetSingleton().RetrieveInstant(mEffect.mInstance, false);
                mEffect.UnHandleMatche();
            }
        }
        /// <summary>
        /// Clears the slot, then reports mIndex so the owner can remove it from its lists.
        /// </summary>
        void OnClick(GameObject go)
        {
            mOriName = null;
            Refresh();
            if (mRemoveItem != null)
            {
                mRemoveItem(mIndex);
            }
        }
        /// <summary>
        /// 播放碰撞特效
        /// </summary>
        public void PlayComposeEffect()
        {
            // The slot number is formatted with two digits, so slot 3 gives "eff_ui_lw_myhc_03".
            string mAdditiveBonusEffName = string.Format("eff_ui_lw_myhc_{0:D2}", mIndex);
            if (mEffect.mInstance != null)
            {
                ParticlePoolManager.GetSingleton().RetrieveInstant(mEffect.mInstance, false);
                mEffect.UnHandleMatche();
            }
            mEffect.HandleMatche(ParticlePoolManager.GetSingleton().getParticleGameModelInstant(mAdditiveBonusEffName, false).ParticleGO, false);
        }
        /// <summary>
        /// An empty slot gives 0. Otherwise the result is the toExp of the item's level config,
        /// plus stored exp when this is the last copy. Example: toExp 50 with 30 stored exp gives
        /// 80.
        /// </summary>
        public long GetAddExp()
        {
            long deltaExp = 0;
            if (!string.IsNullOrEmpty(mOriName))
            {
                GoodsPropertyCfg goodsCfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mOriName);
                var cfg = Singleton<KengWeiPyxPropertyMgr>.GetSingleton().GetKWFuMoUpgradeProperty((goodsCfg.mMoYinCfg.limit == 0 ? 1 : 2), goodsCfg.mMoYinCfg.level);
                deltaExp += cfg.toExp;
                if (mIsLastOne)
                    deltaExp += PlayState.mainPlayer.mCompleteMember.mPyxInfo.GetPyxExpInfo(mOriName);
            }
            return deltaExp;
        }
        public void PutPyx(string oriName, bool isLastOne)
        {
            mOriName = oriName;
            mIsLastOne = isLastOne;
            Refresh();
        }
        public void RemovePyx()
        {
            mOriName = null;
            Refresh();
        }
        /// <summary>
        /// An empty slot shows the placeholder icon and LightTex. A filled slot shows the level,
        /// icon and limit effect.
        /// </summary>
        public void Refresh()
        {
            if (string.IsNullOrEmpty(mOriName))
            {
                mRoot.transform.FindChild("Level").gameObject.GetComponent<UILabel>().text = "";
                UIAssetDelayCommandMgr.GetSingleton().SetDelayIcon(mBaseUI,mRoot.transform.FindChild("Icon").gameObject.GetComponent<UISprite>(), PyxComposeUI.mNullIcon[0], PyxComposeUI.mNullIcon[1], 1, (sprite) => { CommonUtils.AdjustSizeByResoruce(sprite, 0, sprite.height); });
                mRoot.transform.FindChild(PyxInlaySiteNew.mLimitEffectName).gameObject.SetActive(false);
                mRoot.transform.FindChild(mLightTex).gameObject.SetActive(true);
            }
            else
            {
                GoodsPropertyCfg goodsCfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mOriName);
                mRoot.transform.FindChild("Level").gameObject.GetComponent<UILabel>().text = "Lv." + goodsCfg.mMoYinCfg.level;
                UIAssetDelayCommandMgr.GetSingleton().SetDelayIcon(mBaseUI, mRoot.transform.FindChild("Icon").gameObject.GetComponent<UISprite>(), goodsCfg.mIconAtlasName, goodsCfg.mIconSpriteName, 1, (sprite) => { CommonUtils.AdjustSizeByResoruce(sprite, 0, sprite.height); });
                if (goodsCfg.mMoYinCfg.limit != 0)
                {
                    mRoot.transform.FindChild(PyxInlaySiteNew.mLimitEffectName).gameObject.SetActive(true);
                }
                else
                {
                    mRoot.transform.FindChild(PyxInlaySiteNew.mLimitEffectName).gameObject.SetActive(false);
                }
                mRoot.transform.FindChild(mLightTex).gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// mIndex is -1 when the item is not placed, 0 when it is marked as the target, and 1 to 4 for
    /// a source slot number. isHasExp starts true and is set false on the leftover row that is
    /// split off when the target shares its name.
    /// </summary>
    public class PyxGoodsInfo
    {
        public int mIndex;
        public string mOriName;
        public int mCount;
        public bool isHasExp;
        public PyxGoodsInfo(string oriName , int count , int index = -1)
        {
            mIndex = index;
            mOriName = oriName;
            mCount = count;
            isHasExp = true;
        }
        public PyxGoodsInfo(MainPlayerGoodsInfo goodsInfo)
        {
            mIndex = -1;
            mOriName = goodsInfo.mOriName;
            mCount = goodsInfo.mCount;
            isHasExp = true;
        }
    }
}
