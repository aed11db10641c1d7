/*
 * Drives one inlay slot of a formation job through three display states. Refresh returns any
 * running inlay particle to the pool, reads the job's KengWeiInfo and the slot's opening level,
 * and picks LOCK, UNINLAY or INLAY. SetContenByState records that state and switches the slot's
 * children, its icon and the matching effect label under mSkillEffRoot. OnClick branches on the
 * recorded state to open the inlay panel, so Refresh has to run before a click does anything. The
 * inlay particle is shared by Refresh, PlayInlayEffect, ReleaseEffect and Destory; each one hands
 * a live instance back to the pool before dropping or replacing it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PridaTec
{
    public class PyxInlaySiteNew : SubBaseUI
    {
        /// <summary>
        /// Child names looked up under the slot root; "Active" and "Label" are looked up under
        /// mSkillEffRoot instead.
        /// </summary>
        private static string mIcon = "Icon";
        private static string mLevel = "Level";
        private static string mAdd = "Add";
        private static string mEffect = "Effect";
        private static string mTiShi = "TiShi";
        private static string mOpenTiShi = "OpenTiShi";
        private static string mActive = "Active";
        private static string mEffLabel = "Label";
        private static string mInlayEffectName = "InlayEffect";
        public static string mLimitEffectName = "LimitEffect";
        /// <summary>
        /// Atlas name and sprite name, in that order, for the icon of a locked slot.
        /// </summary>
        private static string[] mLockAlts = new string[]{"JiChuTuBiao6","MY_weijiesuo"};
        //0为未开放，1为无穆殷镶嵌，2为有穆阴镶嵌
        private Transform mSkillEffRoot;
        private int mCurState;
        public NGUIParticle mInlayEffect;
        public GameObject mLimitEffect;
        NetProto.eFormationJob mJob;
        /// <summary>
        /// Slot position, 1 to 3, used as the key into mCurPyxInlay and into the opening config.
        /// </summary>
        private int mPos;
        private string mOriName;//原始镶嵌穆阴

        public PyxInlaySiteNew(BaseUI baseUI, GameObject root, Transform trans, int pos)
            : base(baseUI, root)
        {
            mSkillEffRoot = trans;
            mPos = pos;
            UIEventListener.Get(mRoot).onClick = OnClick;
            // Both children must exist under the root, because the particle component is touched
            // on every refresh.
            mInlayEffect = mRoot.transform.FindChild(mInlayEffectName).gameObject.GetComponent<NGUIParticle>();
            mLimitEffect = mRoot.transform.FindChild(mLimitEffectName).gameObject;
        }

        public override void Destory()
        {
            if (mInlayEffect.mInstance != null)
            {
                // The running particle is handed back to the pool and detached from the component
                // before the references are cleared.
                ParticlePoolManager.GetSingleton().RetrieveInstant(mInlayEffect.mInstance);
                mInlayEffect.UnHandleMatche();
            }
            mInlayEffect = null;
            mLimitEffect = null;
            base.Destory();
        }

        public void ReleaseEffect()
        {
            // Only the particle is returned; the slot's display state is left as it is.
            if (mInlayEffect.mInstance != null)
            {
                ParticlePoolManager.GetSingleton().RetrieveInstant(mInlayEffect.mInstance);
                mInlayEffect.UnHandleMatche();
            }
        }

        public void Refresh(NetProto.eFormationJob job)
        {
            // Any running inlay particle is stopped on every refresh, so an effect started by
            // PlayInlayEffect lasts only until the next Refresh.
            if (mInlayEffect.mInstance != null)
            {
                ParticlePoolManager.GetSingleton().RetrieveInstant(mInlayEffect.mInstance);
                mInlayEffect.UnHandleMatche();
            }
            mJob = job;
            KengWeiInfo info = PlayState.mainPlayer.GetKengWeiInfoByJob(job);
            if (info != null)
            {
                if (info.mCurPyxInlay.ContainsKey(mPos))
                {
                    // mOriName is only overwritten when the position has an entry. INLAY below
                    // also requires that entry, so it always reads the freshly stored name.
                    mOriName = info.mCurPyxInlay[mPos];
                }
                KWPyxOpenPropery openCfg = KengWeiPyxPropertyMgr.GetSingleton().GetKWFuMoOpen((int)mJob, mPos);
                // The slot stays locked while the player's level is below its kwBigJinJie, even
                // when an item name is stored for it. For example, kwBigJinJie 30 with a level of
                // 25 gives LOCK.
                if ((long)PlayState.mainPlayer.Attribute.mLevel < openCfg.kwBigJinJie)
                {
                    SetContenByState((int)PX_SITE_STATE.LOCK);
                }
                else
                {
                    // An empty string in the map counts as no inlay.
                    if (info.mCurPyxInlay.ContainsKey(mPos) && info.mCurPyxInlay[mPos] != "")
                    {
                        SetContenByState((int)PX_SITE_STATE.INLAY);
                    }
                    else
                    {
                        SetContenByState((int)PX_SITE_STATE.UNINLAY);
                    }
                }
            }
            else
            {
                // With no KengWeiInfo for the job, every slot shows as locked.
                SetContenByState((int)PX_SITE_STATE.LOCK);
            }
        }

        public void PlayInlayEffect()
        {
            if (mInlayEffect.mInstance != null)
            {
                ParticlePoolManager.GetSingleton().RetrieveInstant(mInlayEffect.mInstance);
                mInlayEffect.UnHandleMatche();
            }
            // The previous instance is returned first, so repeated calls never stack two
            // particles.
            mInlayEffect.HandleMatche(ParticlePoolManager.GetSingleton().getParticleGameModelInstant("eff_ui_hx_gaojimoyin_02").ParticleGO);
        }

        public void SetContenByState(int state)
        {
            // OnClick branches on this stored value.
            mCurState = state;
            switch (state)
            {
                case (int)PX_SITE_STATE.LOCK:
                    {
                        UISprite sp = mRoot.transform.FindChild(mIcon).gameObject.GetComponent<UISprite>();
                        CommonUtils.SetIcon(sp, mLockAlts[0], mLockAlts[1]);
                        CommonUtils.AdjustSizeByResoruce(sp, 0, sp.height);
                        mLimitEffect.SetActive(false);
                        mRoot.transform.FindChild(mLevel).gameObject.SetActive(false);
                        mRoot.transform.FindChild(mEffect).gameObject.SetActive(false);
                        mRoot.transform.FindChild(mAdd).gameObject.SetActive(false);
                        mRoot.transform.FindChild(mTiShi).gameObject.SetActive(false);
                        bool isShowOpenTiShi = true;
                        // Slot 1 always shows its opening hint when locked; a later slot shows it
                        // only when the slot before it is already open. For example, if slot 2
                        // opens at level 40 and the player is at 35, slot 3 hides its hint and
                        // only slot 2 shows one.
                        if (mPos > 1)
                        {
                            KWPyxOpenPropery preOpenCfg = KengWeiPyxPropertyMgr.GetSingleton().GetKWFuMoOpen((int)mJob, mPos - 1);
                            if ((long)PlayState.mainPlayer.Attribute.mLevel < preOpenCfg.kwBigJinJie)
                            {
                                isShowOpenTiShi = false;
                            }
                        }
                        if (isShowOpenTiShi)
                        {
                            KWPyxOpenPropery openCfg = KengWeiPyxPropertyMgr.GetSingleton().GetKWFuMoOpen((int)mJob, mPos);
                            mRoot.transform.FindChild(mOpenTiShi).gameObject.SetActive(true);
                            // The format argument is this slot's required level.
                            mRoot.transform.FindChild(mOpenTiShi).gameObject.GetComponent<UILabel>().text = string.Format(StrTable.getStr(100930u, "Code.txt"), openCfg.kwBigJinJie);
                        }
                        else
                        {
                            mRoot.transform.FindChild(mOpenTiShi).gameObject.SetActive(false);
                        }
                        if (mSkillEffRoot != null)
                        {
                            mSkillEffRoot.FindChild(mActive).gameObject.SetActive(false);
                            mSkillEffRoot.FindChild(mEffLabel).gameObject.GetComponent<UILabel>().text = StrTable.getStr(100681u, "Code.txt");
                        }
                    }
                    break;
                case (int)PX_SITE_STATE.UNINLAY:
                    {
                        UISprite sp = mRoot.transform.FindChild(mIcon).gameObject.GetComponent<UISprite>();
                        CommonUtils.SetIcon(sp, "JiChuTuBiao3", "MW_kongkuang");
                        CommonUtils.AdjustSizeByResoruce(sp, 0, sp.height);
                        mLimitEffect.SetActive(false);
                        mRoot.transform.FindChild(mLevel).gameObject.SetActive(false);
                        mRoot.transform.FindChild(mAdd).gameObject.SetActive(true);
                        mRoot.transform.FindChild(mTiShi).gameObject.SetActive(false);
                        mRoot.transform.FindChild(mOpenTiShi).gameObject.SetActive(false);
                        mRoot.transform.FindChild(mEffect).gameObject.SetActive(true);
                        if (mSkillEffRoot != null)
                        {
                            mSkillEffRoot.FindChild(mActive).gameObject.SetActive(false);
                            mSkillEffRoot.FindChild(mEffLabel).gameObject.GetComponent<UILabel>().text = StrTable.getStr(100682u, "Code.txt");
                        }
                        // The hint appears only when some item can be inlaid into this job and
                        // position.
                        if (PyxInfo.IsHasPyxCanInlay(mJob, mPos))
                        {
                            mRoot.transform.FindChild(mTiShi).gameObject.SetActive(true);
                        }
                        break;
                    }
                case (int)PX_SITE_STATE.INLAY:
                    {
                        mRoot.transform.FindChild(mLevel).gameObject.SetActive(true);
                        mRoot.transform.FindChild(mAdd).gameObject.SetActive(false);
                        mRoot.transform.FindChild(mTiShi).gameObject.SetActive(false);
                        mRoot.transform.FindChild(mOpenTiShi).gameObject.SetActive(false);
                        mRoot.transform.FindChild(mEffect).gameObject.SetActive(false);
                        // mOriName is the item name stored by Refresh. Its config supplies the
                        // icon, level and limit, and its first passive-skill id supplies the
                        // description.
                        GoodsPropertyCfg itemCfg = GoodsPropertyCfgMgr.GetSingleton().GetPropertyCfg(mOriName);
                        SkillBeiDongPropertyCfg setCfg = SkillBeiDongPropertyCfgMgr.GetSingleton().GetPropertyCfg((uint)itemCfg.mMoYinCfg.mBeiDong[0]);
                        UISprite sp = mRoot.transform.FindChild(mIcon).gameObject.GetComponent<UISprite>();
                        CommonUtils.SetIcon(sp, itemCfg.mIconAtlasName, itemCfg.mIconSpriteName);
                        CommonUtils.AdjustSizeByResoruce(sp, 0, sp.height);
                        // A nonzero limit turns on the limit effect and switches the label to the
                        // counted format below.
                        if (itemCfg.mMoYinCfg.limit != 0)
                        {
                            mLimitEffect.SetActive(true);
                        }
                        else
                        {
                            mLimitEffect.SetActive(false);
                        }
                        mRoot.transform.FindChild(mLevel).gameObject.GetComponent<UILabel>().text = string.Format("Lv.{0}", itemCfg.mMoYinCfg.level);

                        if (mSkillEffRoot != null)
                        {
                            mSkillEffRoot.FindChild(mActive).gameObject.SetActive(true);

                            if (itemCfg.mMoYinCfg.limit != 0)
                            {
                                int inlayNum = 0;
                                // Sums the inlays of this same item across every job in the
                                // current formation. For example, with a limit of 3 and the item
                                // inlaid on two jobs, the label is formatted with 2 and 3.
                                foreach (KeyValuePair<NetProto.eFormationJob, KengWei> item in PlayState.mainPlayer.mCompleteMember.KengWeiData)
                                {
                                    inlayNum += item.Value.KengWeiInfo.GetPyxInlayNum(mOriName, PlayState.CurZhenRong);
                                }
                                mSkillEffRoot.FindChild(mEffLabel).gameObject.GetComponent<UILabel>().text = string.Format(StrTable.getStr(100440u, "Code.txt"), setCfg.GetSkillDesc(), inlayNum, itemCfg.mMoYinCfg.limit);
                            }
                            else
                            {
                                mSkillEffRoot.FindChild(mEffLabel).gameObject.GetComponent<UILabel>().text = setCfg.GetSkillDesc();
                            }

                        }
                        if (PyxInfo.IsHasPyxCanInlay(mJob, mPos))
                        {
                            mRoot.transform.FindChild(mTiShi).gameObject.SetActive(true);
                        }
                    }
                    break;
            }
        }

        private void OnClick(GameObject go)
        {
            // The guide is notified with the object's instance id before the state is checked, so
            // this happens even on a locked slot.
            GuideUI.Instance().GuideEnd(go.GetInstanceID());
            switch (mCurState)
            {
                case (int)PX_SITE_STATE.LOCK:
                    // Locked slots ignore clicks.
                    break;
                case (int)PX_SITE_STATE.UNINLAY:
                    {
                        // An empty slot opens the panel with a null item name.
                        NewUIModulesManager.GetSingleton().GetUIModules<KengWeiPyxInlayInfo>().Open(mJob, mPos, null);
                        // Rechecked after opening, so the hint is hidden once nothing can be
                        // inlaid.
                        if (!PyxInfo.IsHasPyxCanInlay(mJob, mPos))
                        {
                            mRoot.transform.FindChild(mTiShi).gameObject.SetActive(false);
                        }
                    }
                    break;
                case (int)PX_SITE_STATE.INLAY:
                    {
                        // Passes the current item name so the panel opens on the inlaid item.
                        NewUIModulesManager.GetSingleton().GetUIModules<KengWeiPyxInlayInfo>().Open(mJob, mPos, mOriName);
                    }
                    break;
            }
        }
    }
}
