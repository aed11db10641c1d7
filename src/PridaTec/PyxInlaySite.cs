/*
 * Drives one slot widget: Refresh reads the job's slot data and the unlock level to pick a display
 * state, and SetContenByState shows the matching child objects and, if present, updates a separate
 * skill-effect node. A click opens KengWeiPyxInlayInfo for this job and position. State 0 means
 * locked, 1 means unlocked but empty, and 2 means filled. mCurState keeps the state for OnClick,
 * and mOriName keeps the item name passed on when the slot is filled.
 */
using System.Collections.Generic;
using UnityEngine;
using NetProto;

namespace PridaTec
{
    public class PyxInlaySite : SubBaseUI
	{
        static string mIcon = "Icon";
        static string mLevel = "Level";
        static string mAdd = "Add";
        static string mEffect = "Effect";
        static string mTiShi = "TiShi";
        static string mLock = "Lock";
        static string mOpenTiShi = "OpenTiShi";
        static string mActive = "Active";
        static string mEffLabel = "Label";

        /// <summary>
        /// An optional skill-effect node outside the slot widget; when it is null, every effect
        /// update is skipped.
        /// </summary>
        Transform mSkillEffRoot;
        
        int mCurState;
        eFormationJob mJob;
        int mPos;
        string mOriName;
        
        /// <summary>
        /// The position is fixed at construction; the job is supplied later by each Refresh.
        /// </summary>
        public PyxInlaySite(BaseUI baseUI, GameObject root, Transform trans, int pos):base(baseUI, root)
        {
            mSkillEffRoot = trans;
            mPos = pos;

            UIEventListener.Get(mRoot).onClick = OnClick;
        }

        public void Refresh(eFormationJob job)
        {
            mJob = job;
            
            KengWeiInfo info = PlayState.mainPlayer.GetKengWeiInfoByJob(job);
            if(info != null)
            {
                if(info.mCurPyxInlay.ContainsKey(mPos))
                {
                    // mOriName is only replaced when the slot has an entry, so a slot without one
                    // keeps the name from an earlier Refresh.
                    mOriName = info.mCurPyxInlay[mPos];
                }

                KWPyxOpenPropery cfg = Singleton<KengWeiPyxPropertyMgr>.GetSingleton().GetKWFuMoOpen((int)job, mPos);
                // Locked while the player's level is below the config's kwBigJinJie. For example,
                // level 30 against 40 gives -10, which is below 0, so the slot is locked.
                if(0 > PlayState.mainPlayer.Attribute.mLevel - cfg.kwBigJinJie)
                {
                    SetContenByState(0);
                }
                else
                {
                    // An entry holding an empty string counts as an empty slot.
                    if(info.mCurPyxInlay.ContainsKey(mPos) && info.mCurPyxInlay[mPos] != "")
                    {
                        SetContenByState(2);
                    }
                    else
                    {
                        SetContenByState(1);
                    }
                }
            }
            else
            {
                // A job with no slot info is always shown as locked.
                SetContenByState(0);
            }
        }

        /// <summary>
        /// Shows the child objects for state 0, 1 or 2; any other value only stores mCurState and
        /// changes nothing on screen.
        /// </summary>
        public void SetContenByState(int state)
        {
            mCurState = state;
            if(state == 0)
            {
                mRoot.transform.FindChild(mIcon).gameObject.SetActive(false);
                mRoot.transform.FindChild(mLevel).gameObject.SetActive(false);
                mRoot.transform.FindChild(mEffect).gameObject.SetActive(false);
                mRoot.transform.FindChild(mAdd).gameObject.SetActive(false);
                mRoot.transform.FindChild(mTiShi).gameObject.SetActive(false);
                mRoot.transform.FindChild(mLock).gameObject.SetActive(true);
                mRoot.transform.FindChild(mOpenTiShi).gameObject.SetActive(true);
                KWPyxOpenPropery cfg = Singleton<KengWeiPyxPropertyMgr>.GetSingleton().GetKWFuMoOpen((int)mJob, mPos);
                // The unlock hint takes the quality from the unlock entry for kwBigJinJie, and the
                // colour type from the jinjie entry that unlock entry points to.
                KengWeiUnlock unlockInfo = Singleton<KengWeiUnlockMrg>.GetSingleton().GetKengWeiUnlockDictInfo(cfg.kwBigJinJie, 1);
                KengWeiJinJie jinjie = Singleton<KengWeiJinJieMrg>.GetSingleton().GetKengWeiJinJieInfo(unlockInfo.jie);
                mRoot.transform.FindChild(mOpenTiShi).gameObject.GetComponent<UILabel>().text = string.Format(StrTable.getStr(100680), CommonUtils.TianFuTextColor(unlockInfo.quality, (uint)jinjie.colortype));
                if(mSkillEffRoot != null)
                {
                    mSkillEffRoot.FindChild(mActive).gameObject.SetActive(false);
                    mSkillEffRoot.FindChild(mEffLabel).gameObject.GetComponent<UILabel>().text = StrTable.getStr(100681);
                }
            }
            else if(state == 1)
            {
                mRoot.transform.FindChild(mIcon).gameObject.SetActive(false);
                mRoot.transform.FindChild(mLevel).gameObject.SetActive(false);
                mRoot.transform.FindChild(mAdd).gameObject.SetActive(true);
                mRoot.transform.FindChild(mTiShi).gameObject.SetActive(false);
                mRoot.transform.FindChild(mLock).gameObject.SetActive(false);
                mRoot.transform.FindChild(mOpenTiShi).gameObject.SetActive(false);
                mRoot.transform.FindChild(mEffect).gameObject.SetActive(true);
                if(mSkillEffRoot != null)
                {
                    mSkillEffRoot.FindChild(mActive).gameObject.SetActive(false);
                    mSkillEffRoot.FindChild(mEffLabel).gameObject.GetComponent<UILabel>().text = StrTable.getStr(100682);
                }
                // On an open slot, the TiShi marker appears when PyxInfo reports an item that can
                // be inlaid at this job and position.
                if(PyxInfo.IsHasPyxCanInlay(mJob, mPos))
                {
                    mRoot.transform.FindChild(mTiShi).gameObject.SetActive(true);
                }
            }
            else if(state == 2)
            {
                mRoot.transform.FindChild(mIcon).gameObject.SetActive(true);
                mRoot.transform.FindChild(mLevel).gameObject.SetActive(true);
                mRoot.transform.FindChild(mAdd).gameObject.SetActive(false);
                mRoot.transform.FindChild(mTiShi).gameObject.SetActive(false);
                mRoot.transform.FindChild(mLock).gameObject.SetActive(false);
                mRoot.transform.FindChild(mOpenTiShi).gameObject.SetActive(false);
                mRoot.transform.FindChild(mEffect).gameObject.SetActive(false);
                GoodsPropertyCfg goodsC = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mOriName);
                // The effect text uses the passive skill of the first entry in the item's mBeiDong
                // list.
                SkillBeiDongPropertyCfg cfg = Singleton<SkillBeiDongPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)goodsC.mMoYinCfg.mBeiDong[0]);
                CommonUtils.SetIcon(mRoot.transform.FindChild(mIcon).gameObject.GetComponent<UISprite>(), goodsC.mIconAtlasName, goodsC.mIconSpriteName);
                mRoot.transform.FindChild(mLevel).gameObject.GetComponent<UILabel>().text = string.Format("Lv.{0}", goodsC.mMoYinCfg.level);
                if(mSkillEffRoot != null)
                {
                    mSkillEffRoot.FindChild(mActive).gameObject.SetActive(true);
                    // A limit of 0 shows only the skill text. Any other limit adds the count of
                    // this item, summed over every job for the current formation page, and the
                    // limit itself.
                    if(goodsC.mMoYinCfg.limit != 0)
                    {
                        int inlayCount = 0;
                        foreach(KeyValuePair<eFormationJob, KengWei> kengweiKv in PlayState.mainPlayer.mCompleteMember.KengWeiData)
                        {
                            inlayCount += kengweiKv.Value.KengWeiInfo.GetPyxInlayNum(mOriName, PlayState.CurZhenRong);
                        }
                        mSkillEffRoot.FindChild(mEffLabel).gameObject.GetComponent<UILabel>().text = string.Format(StrTable.getStr(100440), 
                            cfg.GetSkillDesc(),
                            inlayCount, goodsC.mMoYinCfg.limit);
                    }
                    else
                    {
                        mSkillEffRoot.FindChild(mEffLabel).gameObject.GetComponent<UILabel>().text = cfg.GetSkillDesc();
                    }
                }
                if(PyxInfo.IsHasPyxCanInlay(mJob, mPos))
                {
                    mRoot.transform.FindChild(mTiShi).gameObject.SetActive(true);
                }
            }
        }

        /// <summary>
        /// A locked slot ignores clicks. An empty slot opens the window with no name, and a filled
        /// slot passes mOriName, which the window's detail panel sends back to the server.
        /// </summary>
        void OnClick(GameObject go)
        {
            if (mCurState == 1)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<KengWeiPyxInlayInfo>().Open(mJob, mPos);
            }
            else if(mCurState == 2)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<KengWeiPyxInlayInfo>().Open(mJob, mPos, mOriName);
            }
        }
    }
}
